/*
 * Plain data holder for one ManufacturerName with a description, keyed by ID.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Manufacturer
    {
        public string ID { get; set; }
        public string ManufacturerName { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
    }
}
