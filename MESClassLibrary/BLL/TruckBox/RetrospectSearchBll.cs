/*
 * Shows a barcode's trace as one time-ordered list of events drawn from the moulding, paint-chain,
 * inspection and stock-in tables, paged and filterable by barcode and time.
 */
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.TruckBox
{
    /// <summary>
    /// 追溯: 一个条码经过的工序 (注塑打码, 喷涂上线/下线, 电镀检测, 入库), 按时间
    /// </summary>
    public class RetrospectSearchBll
    {
        /// <summary>
        /// The result column names come from the first SELECT, so e.BarCode, e.Process, e.Info and
        /// e.CreateTime cover every branch. Each branch must keep the same four columns in this
        /// order. UNION ALL keeps every event, including repeats.
        /// </summary>
        private const string Events = @"SELECT b.BarCode, '注塑' AS Process, s.StationNo AS Info, b.CreateTime FROM tb_BarCode b LEFT JOIN tb_Station s ON s.StationID = b.StationID
            UNION ALL SELECT BarCode, '喷涂上线', '', CreateTime FROM tb_ChainUpRecord
            UNION ALL SELECT BarCode, '喷涂下线', '', CreateTime FROM tb_ChainDownRecord
            UNION ALL SELECT barcode, CONCAT('电镀检测', InspectTimes), inspectResult, createTime FROM tb_InspectResult
            UNION ALL SELECT barcode, '入库', productInfo, createTime FROM tb_StockIn";

        public string SearchInfoAll(string page, string rows, string barcode, string startTime, string endTime)
        {
            // Filters are applied after the union, so the same barcode and time conditions hold
            // for every process.
            string where = "FROM (" + Events + ") e WHERE 1=1";
            if (!string.IsNullOrEmpty(barcode)) where += " AND e.BarCode LIKE CONCAT('%', @barcode, '%')";
            if (!string.IsNullOrEmpty(startTime)) where += " AND e.CreateTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND e.CreateTime <= @endTime";
            return DbHelper.QueryGrid("e.*", where, "e.BarCode, e.CreateTime", new { barcode, startTime, endTime }, page, rows);
        }
    }
}
