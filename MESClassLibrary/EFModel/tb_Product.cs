/*
 * Plain data holder for one product, referring to a ProductTypeID and a CarTypeID and carrying
 * packing sizes, print and plating options, and codes. It has no logic. Its flag-like options are
 * split between nullable ints (isImport, IsSame) and strings (IsPrintOneTag, IsPrintPackList,
 * IsSupply, IsOneMore, IsPlating, IsHigh), so each must be compared in its own type.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Product
    {
        public string ProductID { get; set; }
        public string ProductTypeID { get; set; }
        public string CarTypeID { get; set; }
        public string StockNo { get; set; }
        public string PartName { get; set; }
        public string ProductName { get; set; }
        public string ColorName { get; set; }
        public string PartNo { get; set; }
        /// <summary>
        /// Rows, Cols and Layers are nullable, so C# lifted arithmetic makes their product null if
        /// any one of them is unset.
        /// </summary>
        public int? Rows { get; set; }
        public int? Cols { get; set; }
        public int? Layers { get; set; }
        public int? PackCount { get; set; }
        public string PackCountSize { get; set; }
        public string PicturePath { get; set; }
        public string Des { get; set; }
        public int? isImport { get; set; }
        public int? OpenFailNum { get; set; }
        public string QLevel { get; set; }
        public string IsPrintOneTag { get; set; }
        public string IsPrintPackList { get; set; }
        public string IsSupply { get; set; }
        public string IsOneMore { get; set; }
        public int? BackPlatingNum { get; set; }
        public string IsPlating { get; set; }
        public int? IsSame { get; set; }
        public string CustomerNo { get; set; }
        public string CarModelCode { get; set; }
        public string ColorCodeB { get; set; }
        public string IsHigh { get; set; }
        public string UserID { get; set; }
    }
}
