/*
 * Plain data holder for one item text under a KeepLevelID, with a nullable UpdateTime and no
 * logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_KeepItems
    {
        public string ID { get; set; }
        public string KeepLevelID { get; set; }
        public string KeepItems { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
        public System.DateTime? UpdateTime { get; set; }
    }
}
