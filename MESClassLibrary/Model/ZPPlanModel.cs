/*
 * One export row. Its counts are nullable, and OrderDate is a string, so the date is formatted
 * before the row is filled.
 */
namespace MESClassLibrary.Model
{
    /// <summary>
    /// 装配计划导出行
    /// </summary>
    public class ZPPlanModel
    {
        public string OrderNo { get; set; }
        public int? Item { get; set; }
        public string ProductName { get; set; }
        public string PartNo { get; set; }
        public int? OrderCount { get; set; }
        public int? ProductCount { get; set; }
        public string OrderDate { get; set; }
    }
}
