/*
 * Plain data holder for one color; ColorCode, ColorNo, ColorQQCode and ColorDQCode are separate
 * strings, and none is derived from another.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Color
    {
        public string ID { get; set; }
        public string ColorCode { get; set; }
        public string ColorNo { get; set; }
        public string ColorQQCode { get; set; }
        public string ColorDQCode { get; set; }
        public string Des { get; set; }
        public string UserID { get; set; }
    }
}
