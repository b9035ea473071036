/*
 * Plain data holder linking PartNo1 with PartNo2 under a BomID, with no logic of its own.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Bom
    {
        public string BomID { get; set; }
        public string PartNo1 { get; set; }
        public string PartNo2 { get; set; }
        public string UserID { get; set; }
    }
}
