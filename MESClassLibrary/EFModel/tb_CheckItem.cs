/*
 * Plain data holder for one check entry tied to a DeviceID; every field is free text, CheckVersion
 * and Cycle included.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_CheckItem
    {
        public string ID { get; set; }
        public string DeviceID { get; set; }
        public string CheckContent { get; set; }
        public string Standard { get; set; }
        public string Way { get; set; }
        public string Cycle { get; set; }
        public string CheckVersion { get; set; }
        public string UserID { get; set; }
    }
}
