/*
 * Plain data holder pairing a KeepLevelID with a DeviceID on a KeepDay; KeepDay, CreateTime and
 * UpdateTime are all nullable DateTime values.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_KeepPlan
    {
        public string ID { get; set; }
        public string KeepLevelID { get; set; }
        public string DeviceID { get; set; }
        public System.DateTime? KeepDay { get; set; }
        public string Des { get; set; }
        public System.DateTime? CreateTime { get; set; }
        public System.DateTime? UpdateTime { get; set; }
    }
}
