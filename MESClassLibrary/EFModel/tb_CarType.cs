/*
 * Plain data holder for one CarTypeName pointing at a ManufacturerID, with no behavior.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_CarType
    {
        public string ID { get; set; }
        public string CarTypeName { get; set; }
        public string ManufacturerID { get; set; }
        public string UserID { get; set; }
    }
}
