/*
 * Plain data holder for one inspection result of a barcode at a side and position; InspectTimes is
 * kept as a string, and only createTime is a DateTime.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_InspectResult
    {
        public string barcode { get; set; }
        public string side { get; set; }
        public string position { get; set; }
        public string productInfo { get; set; }
        public string inspectResult { get; set; }
        public string damnPosition { get; set; }
        public string reason { get; set; }
        public string InspectTimes { get; set; }
        public System.DateTime? createTime { get; set; }
    }
}
