/*
 * Holds the product master. A paged grid and an export share one filter builder, create, update
 * and delete are keyed on ProductID, and a separate update stores the manual's PDF name. Drop-down
 * lists go through a private helper that appends a WHERE fragment and orders by stock number.
 * Exact lookups by part number or stock number return DataTables, and a row count checks whether a
 * stock/part pair exists.
 */
using System.Collections.Generic;
using System.Data;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class ProductBLL
    {
        /// <summary>
        /// The LEFT JOINs keep products with no type or car type, and the 1=1 lets Where append AND
        /// clauses.
        /// </summary>
        private const string From = @"FROM tb_Product p LEFT JOIN tb_ProductType t ON t.ProductTypeID = p.ProductTypeID
            LEFT JOIN tb_CarType c ON c.ID = p.CarTypeID WHERE 1=1";

        /// <summary>
        /// Stock number, name and part number match partially and the type ID matches exactly.
        /// Empty values add no clause.
        /// </summary>
        private static string Where(string stockNo, string productTypeID, string productName, string partNo)
        {
            string where = From;
            if (!string.IsNullOrEmpty(stockNo)) where += " AND p.StockNo LIKE CONCAT('%', @stockNo, '%')";
            if (!string.IsNullOrEmpty(productTypeID)) where += " AND p.ProductTypeID = @productTypeID";
            if (!string.IsNullOrEmpty(productName)) where += " AND p.ProductName LIKE CONCAT('%', @productName, '%')";
            if (!string.IsNullOrEmpty(partNo)) where += " AND p.PartNo LIKE CONCAT('%', @partNo, '%')";
            return where;
        }

        public string SearchInfoAll(string page, string rows, string stockNo, string productTypeID, string productName, string partNo)
        {
            return DbHelper.QueryGrid("p.*, t.ProductTypeName, c.CarTypeName", Where(stockNo, productTypeID, productName, partNo), "p.StockNo",
                new { stockNo, productTypeID, productName, partNo }, page, rows);
        }

        /// <summary>
        /// 导出全部符合条件的产品
        /// </summary>
        public List<List<string>> SearchForExcel(string page, string rows, string stockNo, string productTypeID, string productName, string partNo)
        {
            // The twelve captions must stay in the order of the twelve selected columns.
            return DbHelper.QueryExcel("SELECT t.ProductTypeName, p.StockNo, c.CarTypeName, p.isImport, p.ProductName, p.ColorName, p.PartNo, p.[Rows], p.Cols, p.Layers, p.Des, p.PackCount "
                + Where(stockNo, productTypeID, productName, partNo) + " ORDER BY p.StockNo", new { stockNo, productTypeID, productName, partNo },
                "产品类型", "存货编码", "车型", "是否注塑", "产品名称", "颜色", "零件号", "行数", "列数", "层数", "描述", "装箱数");
        }

        public bool AddInfo(tb_Product md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Product md) { return DbHelper.Update(md, "ProductID"); }

        public bool DeleteInfo(tb_Product md) { return DbHelper.Delete(md, "ProductID"); }

        /// <summary>
        /// 说明书 PDF 的文件名 (产品修改不写此列)
        /// </summary>
        public bool UpdatePDF(string productID, string fileName)
        {
            // Returns the result of DbHelper.Execute; the file name is stored as given.
            return DbHelper.Execute("UPDATE tb_Product SET PDFName = @fileName WHERE ProductID = @productID", new { fileName, productID });
        }

        /// <summary>
        /// fields and where go straight into the SQL text, so only constant fragments are passed
        /// here, and values go through param.
        /// </summary>
        private static string Combo(string fields, string where, object param = null)
        {
            return DbHelper.QueryJson("SELECT " + fields + " FROM tb_Product p LEFT JOIN tb_ProductType t ON t.ProductTypeID = p.ProductTypeID WHERE "
                + where + " ORDER BY p.StockNo", param);
        }

        /// <summary>
        /// A null or empty productTypeNo makes this condition true, so one statement lists either
        /// all products or those of one type.
        /// </summary>
        private const string ByTypeNo = "(@productTypeNo IS NULL OR @productTypeNo = '' OR t.ProductTypeNo = @productTypeNo)";

        /// <summary>
        /// 某产品类型 (编号, 空为全部) 的产品
        /// </summary>
        public string GetComboboxData(string productTypeNo)
        {
            return Combo("p.ProductID, p.ProductName", ByTypeNo, new { productTypeNo });
        }

        /// <summary>
        /// 某产品类型的产品, 显示存货编码与名称
        /// </summary>
        public string GetComboboxProduct(string productTypeNo)
        {
            // The display text joins stock number and name with a space: stock number S01 and name
            // Cap give "S01 Cap".
            return Combo("p.ProductID, CONCAT(p.StockNo, ' ', p.ProductName) AS ProductName", ByTypeNo, new { productTypeNo });
        }

        /// <summary>
        /// 某产品类型的产品, 值为存货编码
        /// </summary>
        public string GetComboboxDataForStockNo(string productTypeNo)
        {
            return Combo("p.StockNo, p.ProductName", ByTypeNo, new { productTypeNo });
        }

        public string GetComboboxProductAll()
        {
            return Combo("p.ProductID, p.StockNo, p.PartNo, p.ProductName", "1=1");
        }

        /// <summary>
        /// 注塑件
        /// </summary>
        public string GetComboboxProduct2()
        {
            return Combo("p.ProductID, p.StockNo, p.PartNo, p.ProductName", "p.isImport = 1");
        }

        /// <summary>
        /// 电镀件
        /// </summary>
        public string GetComboboxProduct3()
        {
            // IsPlating is compared with the string '1', while isImport is compared with numbers.
            return Combo("p.ProductID, p.StockNo, p.PartNo, p.ProductName", "p.IsPlating = '1'");
        }

        /// <summary>
        /// 非注塑件
        /// </summary>
        public string GetComboboxProduct4()
        {
            return Combo("p.ProductID, p.StockNo, p.PartNo, p.ProductName", "p.isImport = 0");
        }

        public string SearchInfoByIsOneMore(string isOneMore)
        {
            // isOneMore is matched exactly against IsOneMore.
            return Combo("p.ProductID, p.StockNo, p.PartNo, p.ProductName", "p.IsOneMore = @isOneMore", new { isOneMore });
        }

        public DataTable SearchInfoByPartNo(string partNo)
        {
            return DbHelper.QueryTable("SELECT * FROM tb_Product WHERE PartNo = @partNo", new { partNo });
        }

        public DataTable SearchInfoByStock(string stockNo)
        {
            return DbHelper.QueryTable("SELECT * FROM tb_Product WHERE StockNo = @stockNo", new { stockNo });
        }

        public int SearchIntByStockNoAndPartNo(string stockNo, string partNo)
        {
            // Returns the number of matching rows, which is 0 when the pair is absent.
            return DbHelper.QueryTable("SELECT ProductID FROM tb_Product WHERE StockNo = @stockNo AND PartNo = @partNo", new { stockNo, partNo }).Rows.Count;
        }
    }
}
