/*
 * Plain data holder linking a PaintID with a BucketID; it has no logic.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Paint_Bucket
    {
        public string ID { get; set; }
        public string PaintID { get; set; }
        public string BucketID { get; set; }
        public string UserID { get; set; }
    }
}
