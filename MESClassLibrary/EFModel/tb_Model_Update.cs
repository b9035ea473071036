/*
 * Plain data holder for one entry against a ModelID, with Purpose, State, Supplier and Remarks as
 * free text and a nullable AddTime.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Model_Update
    {
        public string ID { get; set; }
        public string ModelID { get; set; }
        public string Purpose { get; set; }
        public string State { get; set; }
        public string Supplier { get; set; }
        public string Remarks { get; set; }
        public System.DateTime? AddTime { get; set; }
    }
}
