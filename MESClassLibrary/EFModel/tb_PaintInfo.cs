/*
 * Plain data holder for one paint. IsUsing and IsPaint are nullable ints rather than bools, unlike
 * the short IsUsing of tb_BucketInfo, so casts differ between the two.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_PaintInfo
    {
        public string ID { get; set; }
        public string PaintCode { get; set; }
        public string PaintName { get; set; }
        public string PaintModel { get; set; }
        public string CarModelCode { get; set; }
        public int? IsUsing { get; set; }
        public int? IsPaint { get; set; }
        public System.DateTime? CreateTime { get; set; }
        public string UserID { get; set; }
    }
}
