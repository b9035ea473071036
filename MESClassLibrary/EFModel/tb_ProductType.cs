/*
 * Plain data holder for one product type, with ProductTypeNo and ProductTypeName kept apart; it
 * has no logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_ProductType
    {
        public string ProductTypeID { get; set; }
        public string ProductTypeNo { get; set; }
        public string ProductTypeName { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
    }
}
