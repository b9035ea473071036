/*
 * Plain data holder with RealCycle as a decimal but both weights as doubles, unlike the int
 * weights in other rows.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Product_Injection_w
    {
        public string ID { get; set; }
        public decimal? RealCycle { get; set; }
        public double? JK_Weight { get; set; }
        public double? Waste_Weight { get; set; }
    }
}
