/*
 * Plain data holder for the OrderCount of a PartNo on a nullable OrderDate.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_ZPPlan
    {
        public string ID { get; set; }
        public string PartNo { get; set; }
        public System.DateTime? OrderDate { get; set; }
        public int? OrderCount { get; set; }
    }
}
