/*
 * Plain data holder for one Version string of a DeviceID; IsUseing is a nullable int, not a bool,
 * so callers must compare numbers.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_KeepVersion
    {
        public string ID { get; set; }
        public string DeviceID { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public string CreateUserID { get; set; }
        public System.DateTime? CreateTime { get; set; }
        public int? IsUseing { get; set; }
    }
}
