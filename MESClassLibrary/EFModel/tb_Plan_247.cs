/*
 * Plain data holder for one numbered Item of an OrderNo for a PartNo. Every count is a nullable
 * int, as is IsFinish, so sums over these fields need null handling, and IsFinish is compared as a
 * number, not a bool.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Plan_247
    {
        public string ID { get; set; }
        public string OrderNo { get; set; }
        public int? Item { get; set; }
        public string PartNo { get; set; }
        public int? OrderCount { get; set; }
        public string Des { get; set; }
        public int? LyCount { get; set; }
        public int? RepairCount { get; set; }
        public int? ScrapCount1 { get; set; }
        public int? ScrapCount2 { get; set; }
        public int? CompleteCount { get; set; }
        public int? IsFinish { get; set; }
        public System.DateTime? CreateTime { get; set; }
    }
}
