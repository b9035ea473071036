/*
 * Plain data holder for one StationNo under a LineID; ChangeMould is a nullable int, not a bool.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Station
    {
        public string StationID { get; set; }
        public string LineID { get; set; }
        public string StationNo { get; set; }
        public string Des { get; set; }
        public int? ChangeMould { get; set; }
        public string UserID { get; set; }
    }
}
