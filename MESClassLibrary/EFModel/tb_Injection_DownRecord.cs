/*
 * Plain data holder for one down period of a StationID, with nullable StartTime and EndTime and
 * free-text DownType, DownReason, Des and Remark1.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Injection_DownRecord
    {
        public string ID { get; set; }
        public string StationID { get; set; }
        public System.DateTime? StartTime { get; set; }
        public System.DateTime? EndTime { get; set; }
        public string DownType { get; set; }
        public string DownReason { get; set; }
        public string Des { get; set; }
        public string Remark1 { get; set; }
    }
}
