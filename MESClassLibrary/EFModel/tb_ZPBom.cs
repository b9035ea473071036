/*
 * Plain data holder pairing ProductID1 with ProductID2 at a StationID, with a MouldNo and a
 * nullable Step; IsScanCode and IsPhoto are nullable ints, not bools.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_ZPBom
    {
        public string ID { get; set; }
        public string StationID { get; set; }
        public string ProductID1 { get; set; }
        public string ProductID2 { get; set; }
        public string MouldNo { get; set; }
        public int? Step { get; set; }
        public int? IsScanCode { get; set; }
        public int? IsPhoto { get; set; }
        public string UserID { get; set; }
    }
}
