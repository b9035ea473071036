/*
 * Plain data holder for one line, keyed by LineID and placed under a PlaceID; it has no logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Line
    {
        public string LineID { get; set; }
        public string PlaceID { get; set; }
        public string LineName { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
    }
}
