/*
 * Read-only searches over tables that line stations fill: bucket states, paint-chain entries and
 * paint-chain exits. Each chain class has one Where builder shared by its paged grid search and
 * its unpaged Excel export, so the screen and the spreadsheet apply the same filters. The time
 * bounds are passed as strings and the database compares them against CreateTime.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.Painting
{
    /// <summary>
    /// 漆桶状态 (工位写入 tb_BucketState)
    /// </summary>
    public class BucketStateBLL
    {
        public string SearchInfo(string page, string rows, string bucketCode, string paintCode)
        {
            string where = "FROM tb_BucketState WHERE 1=1";
            // Both text filters are substring matches. An empty filter field adds no condition.
            if (!string.IsNullOrEmpty(bucketCode)) where += " AND BucketCode LIKE CONCAT('%', @bucketCode, '%')";
            if (!string.IsNullOrEmpty(paintCode)) where += " AND PaintCode LIKE CONCAT('%', @paintCode, '%')";
            return DbHelper.QueryGrid("*", where, "BucketCode", new { bucketCode, paintCode }, page, rows);
        }
    }

    /// <summary>
    /// 喷涂链上线记录 (工位写入 tb_ChainUpRecord), 按时间段、标记与条码
    /// </summary>
    public class ChaimUpRecordBll
    {
        /// <summary>
        /// Shared by the grid and the export; its three columns line up with the three export
        /// headers.
        /// </summary>
        private const string Columns = "BarCode, Flag, CreateTime";

        private static string Where(string startTime, string endTime, string barCode)
        {
            // Unlike the other filters, Flag is always a condition, so every search covers exactly
            // one flag value.
            string where = " WHERE Flag = @flag";
            if (!string.IsNullOrEmpty(startTime)) where += " AND CreateTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND CreateTime <= @endTime";
            if (!string.IsNullOrEmpty(barCode)) where += " AND BarCode LIKE CONCAT('%', @barCode, '%')";
            return where;
        }

        public string SearchInfoAll(string page, string rows, string startTime, string endTime, int flag, string barCode)
        {
            return DbHelper.QueryGrid(Columns, "FROM tb_ChainUpRecord" + Where(startTime, endTime, barCode), "CreateTime DESC",
                new { startTime, endTime, flag, barCode }, page, rows);
        }

        /// <summary>
        /// 导出全部符合条件的记录, 不分页
        /// </summary>
        public List<List<string>> SearchForExcel(string page, string rows, string startTime, string endTime, int flag, string barCode)
        {
            // page and rows do not enter the query. The export returns a header row followed by
            // every matching row.
            return DbHelper.QueryExcel("SELECT " + Columns + " FROM tb_ChainUpRecord" + Where(startTime, endTime, barCode) + " ORDER BY CreateTime DESC",
                new { startTime, endTime, flag, barCode }, "条码", "标记", "上线时间");
        }
    }

    /// <summary>
    /// 喷涂链下线记录 (工位写入 tb_ChainDownRecord), 按时间段与条码
    /// </summary>
    public class ChaimDownRecordBll
    {
        private static string Where(string startTime, string endTime, string barCode)
        {
            // No condition is mandatory here, so empty filters return the whole table.
            string where = " WHERE 1=1";
            if (!string.IsNullOrEmpty(startTime)) where += " AND CreateTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND CreateTime <= @endTime";
            if (!string.IsNullOrEmpty(barCode)) where += " AND BarCode LIKE CONCAT('%', @barCode, '%')";
            return where;
        }

        public string SearchInfoAll(string page, string rows, string startTime, string endTime, string barCode)
        {
            return DbHelper.QueryGrid("BarCode, CreateTime", "FROM tb_ChainDownRecord" + Where(startTime, endTime, barCode), "CreateTime DESC",
                new { startTime, endTime, barCode }, page, rows);
        }

        /// <summary>
        /// 导出全部符合条件的记录, 不分页
        /// </summary>
        public List<List<string>> SearchForExcel(string page, string rows, string startTime, string endTime, string barCode)
        {
            // The two headers match the two selected columns. QueryExcel turns the dates into
            // "yyyy-MM-dd HH:mm:ss" text.
            return DbHelper.QueryExcel("SELECT BarCode, CreateTime FROM tb_ChainDownRecord" + Where(startTime, endTime, barCode) + " ORDER BY CreateTime DESC",
                new { startTime, endTime, barCode }, "条码", "下线时间");
        }
    }
}
