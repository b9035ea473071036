/*
 * Plain data holder storing TableName, Categories and DataValue each as one string, with a
 * nullable CreateTime.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Report_FiveScreen
    {
        public string ID { get; set; }
        public string TableName { get; set; }
        public string Categories { get; set; }
        public string DataValue { get; set; }
        public System.DateTime? CreateTime { get; set; }
    }
}
