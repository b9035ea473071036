/*
 * Plain data holder for one StockNo/PartNo setting on a StationID. Unlike most rows here, its
 * numbers are non-nullable ints, IsBackup included, so a new instance starts them at 0 rather than
 * null.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Plastic
    {
        public string ID { get; set; }
        public string StockNo { get; set; }
        public string PartNo { get; set; }
        public string StationID { get; set; }
        public int CycleTime { get; set; }
        public int IsBackup { get; set; }
        public int Weight { get; set; }
        public int OpenDebugTime { get; set; }
        public int PrinterNo { get; set; }
        public string UserID { get; set; }
    }
}
