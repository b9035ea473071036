/*
 * Pages through log entries newest first, with optional time and operation filters.
 */
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class LogBLL
    {
        /// <summary>
        /// 日志查询: 时间段与操作 (方法名) 为空时不过滤
        /// </summary>
        public string SearchSearchInfoAll(string page, string rows, string StartTime, string EndTime, string Op)
        {
            string where = "FROM tb_Log WHERE 1=1";
            if (!string.IsNullOrEmpty(StartTime)) where += " AND CreateTime >= @StartTime";
            // The whole end day is included: rows before the midnight that follows EndTime pass,
            // so a date-only end covers that entire day.
            if (!string.IsNullOrEmpty(EndTime)) where += " AND CreateTime < DATE_ADD(@EndTime, INTERVAL 1 DAY)";
            if (!string.IsNullOrEmpty(Op)) where += " AND Op LIKE CONCAT('%', @Op, '%')";
            return DbHelper.QueryGrid("ID, Op, Content, CreateTime", where, "CreateTime DESC", new { StartTime, EndTime, Op }, page, rows);
        }
    }
}
