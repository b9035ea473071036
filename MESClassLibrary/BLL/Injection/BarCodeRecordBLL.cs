/*
 * Queries tb_BarCode, the barcodes recorded at stations. It gives a filtered paged list with
 * station numbers, and a list of barcodes recorded more than once in a period with their count and
 * first and last times.
 */
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.Injection
{
    /// <summary>
    /// 工位打印/扫描的条码 (tb_BarCode)
    /// </summary>
    public class BarCodeRecordBLL
    {
        public string SearchInfoAll(string page, string rows, string StationID, string barcode, string startTime, string endTime)
        {
            // The start time is always part of the filter. End time, station and barcode are added
            // only when given.
            string where = "FROM tb_BarCode b LEFT JOIN tb_Station s ON s.StationID = b.StationID WHERE b.CreateTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND b.CreateTime <= @endTime";
            if (!string.IsNullOrEmpty(StationID)) where += " AND b.StationID = @StationID";
            if (!string.IsNullOrEmpty(barcode)) where += " AND b.BarCode LIKE CONCAT('%', @barcode, '%')";
            return DbHelper.QueryGrid("b.*, s.StationNo", where, "b.CreateTime DESC", new { StationID, barcode, startTime, endTime }, page, rows);
        }

        /// <summary>
        /// 下线查重: 时间段内出现不止一次的条码
        /// </summary>
        public string SearchInfoByRepeat(string page, string rows, string startTime, string endTime)
        {
            // Here the end bound is exclusive, unlike the inclusive one in SearchInfoAll. A
            // barcode recorded three times in range gives Times 3, and one recorded once is
            // dropped by HAVING.
            string where = "FROM (SELECT BarCode, COUNT(*) AS Times, MIN(CreateTime) AS FirstTime, MAX(CreateTime) AS LastTime FROM tb_BarCode"
                + " WHERE CreateTime >= @startTime" + (string.IsNullOrEmpty(endTime) ? "" : " AND CreateTime < @endTime")
                + " GROUP BY BarCode HAVING COUNT(*) > 1) r";
            return DbHelper.QueryGrid("r.*", where, "r.LastTime DESC", new { startTime, endTime }, page, rows);
        }
    }
}
