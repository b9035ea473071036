/*
 * Plain data holder for one StationID and StationNo snapshot; UseRate and PassRate are strings, so
 * any percentage arithmetic needs parsing first.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Report_FiveScreenLast
    {
        public string ID { get; set; }
        public string StationID { get; set; }
        public string StationNo { get; set; }
        public string UseRate { get; set; }
        public string PassRate { get; set; }
        public string Remark1 { get; set; }
        public System.DateTime? CreateTime { get; set; }
    }
}
