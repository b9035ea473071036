/*
 * Plain data holder describing a stored file by fileName, fileUrl and fileType, with nullable
 * create and update times.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_ImgVideo
    {
        public string ID { get; set; }
        public string fileName { get; set; }
        public string fileUrl { get; set; }
        public string fileType { get; set; }
        public System.DateTime? CreateTime { get; set; }
        public System.DateTime? UpdateTime { get; set; }
    }
}
