/*
 * Plain data holder for one dated JK_Weight and Waste_Weight entry per StationID, workClass,
 * StockNo and PartNo; both weights are whole numbers.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Injection_Record
    {
        public string ID { get; set; }
        public string StationID { get; set; }
        public string workClass { get; set; }
        public int? JK_Weight { get; set; }
        public int? Waste_Weight { get; set; }
        public System.DateTime? RecordDate { get; set; }
        public string StockNo { get; set; }
        public string PartNo { get; set; }
    }
}
