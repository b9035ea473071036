/*
 * Plain data holder linking a ModelID with a ProuctID; it has no logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Model_Product
    {
        public string ID { get; set; }
        public string ProuctID { get; set; }
        public string ModelID { get; set; }
    }
}
