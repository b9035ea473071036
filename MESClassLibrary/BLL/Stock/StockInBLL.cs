/*
 * Searches paint stock-in scans by optional time range, shift, color and product, returning either
 * paged grid JSON or a full StockInModel list. Where and Columns are shared by both paths, so both
 * return the same rows and fields.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;
using MESClassLibrary.Model;

namespace MESClassLibrary.BLL.Stock
{
    /// <summary>
    /// 喷涂入库 (入库工位扫描写入 tb_StockIn)
    /// </summary>
    public class StockInBLL
    {
        private static string Where(string startTime, string endTime, string workClass, string color, string productInfo)
        {
            // The clause starts with FROM because QueryGrid prefixes "SELECT COUNT(*) " and
            // SearchInfoAll prefixes "SELECT " plus the columns.
            string where = "FROM tb_StockIn WHERE 1=1";
            if (!string.IsNullOrEmpty(startTime)) where += " AND createTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND createTime <= @endTime";
            if (!string.IsNullOrEmpty(workClass)) where += " AND workClass = @workClass";
            if (!string.IsNullOrEmpty(color)) where += " AND color = @color";
            if (!string.IsNullOrEmpty(productInfo)) where += " AND productInfo LIKE CONCAT('%', @productInfo, '%')";
            return where;
        }

        /// <summary>
        /// createTime is returned as formatted text, so both the grid and StockInModel receive a
        /// string.
        /// </summary>
        private const string Columns = "barcode, workClass, productInfo, color, DATE_FORMAT(createTime, '%Y-%m-%d %H:%i:%s') AS createTime";

        public string SearchInfo(string page, string rows, string startTime, string endTime, string workClass, string color, string productInfo)
        {
            // The sort names the table column so that it uses the stored datetime rather than the
            // text alias of the same name.
            return DbHelper.QueryGrid(Columns, Where(startTime, endTime, workClass, color, productInfo), "tb_StockIn.createTime DESC",
                new { startTime, endTime, workClass, color, productInfo }, page, rows);
        }

        public List<StockInModel> SearchInfoAll(string startTime, string endTime, string workClass, string color, string productInfo)
        {
            return DbHelper.Query<StockInModel>("SELECT " + Columns + " " + Where(startTime, endTime, workClass, color, productInfo) + " ORDER BY tb_StockIn.createTime DESC",
                new { startTime, endTime, workClass, color, productInfo });
        }
    }
}
