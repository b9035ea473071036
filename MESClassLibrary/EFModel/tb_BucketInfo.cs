/*
 * Plain data holder for one BucketCode and BucketName entry; IsUsing and CreateTime are nullable,
 * so unset values stay null.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_BucketInfo
    {
        public string ID { get; set; }
        public string BucketCode { get; set; }
        public string BucketName { get; set; }
        public short? IsUsing { get; set; }
        public System.DateTime? CreateTime { get; set; }
        public string UserID { get; set; }
    }
}
