/*
 * Plain data holder for one ModelInfo record. Every attribute is a string, including Tonnage,
 * ServiceLife, PartWeight, ModelWeight, InjectionPeriod and ModelCavityNo, so nothing here checks
 * units or numeric form, and any arithmetic needs the caller to parse the value first.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_ModelInfo
    {
        public string ID { get; set; }
        public string ModelName { get; set; }
        public string ModelNo { get; set; }
        public string PermanentAssetsNo { get; set; }
        public string Tonnage { get; set; }
        public string ServiceLife { get; set; }
        public string Supplier { get; set; }
        public string PartWeight { get; set; }
        public string InjectionPeriod { get; set; }
        public string LocatingRingSize { get; set; }
        public string OutForm { get; set; }
        public string ModelWeight { get; set; }
        public string RunnerForm { get; set; }
        public string ModelCavityNo { get; set; }
        public string ModelSize { get; set; }
        public string UserID { get; set; }
    }
}
