/*
 * Paged search over 247-line packing records with an optional time range and substring filters on
 * box, both part numbers and order number, newest first.
 */
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.Record247
{
    /// <summary>
    /// 247 线装箱记录 (工位写入 tb_Record_247)
    /// </summary>
    public class Record247BLL
    {
        /// <summary>
        /// partNo2 comes before partNo1 in the parameter list, so callers must pass them in that
        /// order.
        /// </summary>
        public string SearchInfoAll(string page, string rows, string startTime, string endTime, string boxNo, string partNo2, string partNo1, string orderNo)
        {
            string where = "FROM tb_Record_247 WHERE 1=1";
            if (!string.IsNullOrEmpty(startTime)) where += " AND CreateTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND CreateTime <= @endTime";
            if (!string.IsNullOrEmpty(boxNo)) where += " AND BoxNo LIKE CONCAT('%', @boxNo, '%')";
            if (!string.IsNullOrEmpty(partNo1)) where += " AND PartNo1 LIKE CONCAT('%', @partNo1, '%')";
            if (!string.IsNullOrEmpty(partNo2)) where += " AND PartNo2 LIKE CONCAT('%', @partNo2, '%')";
            if (!string.IsNullOrEmpty(orderNo)) where += " AND OrderNo LIKE CONCAT('%', @orderNo, '%')";
            return DbHelper.QueryGrid("*", where, "CreateTime DESC", new { startTime, endTime, boxNo, partNo1, partNo2, orderNo }, page, rows);
        }
    }
}
