/*
 * Plain data holder linking a ProductID with a ColorID; it has no logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Product_Color
    {
        public string ID { get; set; }
        public string ProductID { get; set; }
        public string ColorID { get; set; }
    }
}
