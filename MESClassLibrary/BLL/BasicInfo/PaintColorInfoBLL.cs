/*
 * Maintains the mapping between painted part numbers and plastic stock codes. Grid and export
 * share one filter builder, so both apply the same partial matches on stock code and paint number.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class PaintColorInfoBLL
    {
        private static string Where(string stockNo, string paintNo)
        {
            string where = "FROM tb_PaintColorInfo WHERE 1=1";
            if (!string.IsNullOrEmpty(stockNo)) where += " AND StockNo LIKE CONCAT('%', @stockNo, '%')";
            if (!string.IsNullOrEmpty(paintNo)) where += " AND Paint_No LIKE CONCAT('%', @paintNo, '%')";
            return where;
        }

        public string SearchInfoAll(string page, string rows, string stockNo, string paintNo)
        {
            return DbHelper.QueryGrid("*", Where(stockNo, paintNo), "Paint_No", new { stockNo, paintNo }, page, rows);
        }

        public List<List<string>> SearchForExcel(string paintNo, string stockNo)
        {
            // This method takes paintNo first while Where takes stockNo first; both receive the
            // arguments by name. The three captions follow the three columns.
            return DbHelper.QueryExcel("SELECT Color, Paint_No, StockNo " + Where(stockNo, paintNo) + " ORDER BY Paint_No", new { stockNo, paintNo },
                "颜色", "油漆件零件号", "塑件存货代码");
        }

        public bool AddInfo(tb_PaintColorInfo md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_PaintColorInfo md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_PaintColorInfo md) { return DbHelper.Delete(md, "ID"); }

        public bool IsExist(string paintNo)
        {
            // Exact match on Paint_No; true when any row has it.
            return DbHelper.QueryTable("SELECT ID FROM tb_PaintColorInfo WHERE Paint_No = @paintNo", new { paintNo }).Rows.Count > 0;
        }
    }
}
