/*
 * Plain data holder tying a Color and a Paint_No to a StockNo, with no logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_PaintColorInfo
    {
        public string ID { get; set; }
        public string Color { get; set; }
        public string Paint_No { get; set; }
        public string StockNo { get; set; }
        public string UserID { get; set; }
    }
}
