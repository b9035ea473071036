/*
 * Plain data holder for one PlaceName under a FactoryID, keyed by PlaceID.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Place
    {
        public string PlaceID { get; set; }
        public string FactoryID { get; set; }
        public string PlaceName { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
    }
}
