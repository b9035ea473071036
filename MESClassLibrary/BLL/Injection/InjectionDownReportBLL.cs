/*
 * Builds stop reports over tb_Injection_DownRecord: minutes per station and stop type for a day or
 * a month, stop counts per month, and lists of repair and mould-change stops. DbHelper.Day and
 * DbHelper.Month supply the @from and @to window parameters. Each report is a constant query
 * returned either as JSON or as Excel rows under the headers given.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.Injection
{
    /// <summary>
    /// 停机报表
    /// </summary>
    public partial class InjectionDownRecordBLL
    {
        /// <summary>
        /// 停机时长 (分钟) = 各工位各停机类型的停机记录落在时间段内部分的时长之和, 保留一位小数
        /// </summary>
        private const string Duration = @"SELECT s.StationNo, IFNULL(d.DownType, '') AS DownType,
            ROUND(SUM(TIMESTAMPDIFF(SECOND, GREATEST(d.StartTime, @from), LEAST(d.EndTime, @to))) / 60, 1) AS DownMinutes
            FROM tb_Injection_DownRecord d LEFT JOIN tb_Station s ON s.StationID = d.StationID
            WHERE d.StartTime < @to AND d.EndTime > @from GROUP BY s.StationNo, d.DownType ORDER BY s.StationNo, d.DownType";

        /// <summary>
        /// 停机次数 = 各工位各停机类型在该月开始的停机记录条数
        /// </summary>
        private const string Times = @"SELECT s.StationNo, IFNULL(d.DownType, '') AS DownType, COUNT(*) AS DownTimes
            FROM tb_Injection_DownRecord d LEFT JOIN tb_Station s ON s.StationID = d.StationID
            WHERE d.StartTime >= @from AND d.StartTime < @to GROUP BY s.StationNo, d.DownType ORDER BY s.StationNo, d.DownType";

        public string SearchDay(string StartTime) { return DbHelper.QueryJson(Duration, DbHelper.Day(StartTime)); }

        public List<List<string>> SearchDayForExcel(string StartTime)
        {
            return DbHelper.QueryExcel(Duration, DbHelper.Day(StartTime), "工位", "停机类型", "停机时长(分钟)");
        }

        /// <summary>
        /// This is the same Duration query over a month window, so a stop crossing a month boundary
        /// is split between the two months.
        /// </summary>
        public string SearchMonth(string StartTime) { return DbHelper.QueryJson(Duration, DbHelper.Month(StartTime)); }

        public List<List<string>> SearchMonthForExcel(string StartTime)
        {
            return DbHelper.QueryExcel(Duration, DbHelper.Month(StartTime), "工位", "停机类型", "停机时长(分钟)");
        }

        /// <summary>
        /// Times counts stops that start in the month, so a stop begun in the previous month adds
        /// minutes to this month's Duration but not to its count.
        /// </summary>
        public string SearchMonthTimes(string StartTime) { return DbHelper.QueryJson(Times, DbHelper.Month(StartTime)); }

        public List<List<string>> SearchMonthTimesForExcel(string StartTime)
        {
            return DbHelper.QueryExcel(Times, DbHelper.Month(StartTime), "工位", "停机类型", "停机次数");
        }

        /// <summary>
        /// 维修记录 = 停机类型为"维修"、开始时间在时间段内的停机记录, 时长 (分钟) = 结束 - 开始
        /// </summary>
        private const string Repair = @"SELECT s.StationNo, d.StartTime, d.EndTime, ROUND(TIMESTAMPDIFF(SECOND, d.StartTime, d.EndTime) / 60, 1) AS DownMinutes,
            d.DownReason, d.Des, d.Remark1 FROM tb_Injection_DownRecord d LEFT JOIN tb_Station s ON s.StationID = d.StationID
            WHERE d.DownType = '维修' AND d.StartTime >= @StartTime AND d.StartTime <= @EndTime ORDER BY d.StartTime";

        /// <summary>
        /// Repair lists stops typed 维修 whose start lies within both inclusive bounds. It shows the
        /// whole stop length in minutes rounded to one place, so 95 seconds gives 1.6.
        /// </summary>
        public string SearchRepairRecord(string StartTime, string EndTime) { return DbHelper.QueryJson(Repair, new { StartTime, EndTime }); }

        public List<List<string>> SearchRepairRecordForExcel(string StartTime, string EndTime)
        {
            return DbHelper.QueryExcel(Repair, new { StartTime, EndTime }, "工位", "开始时间", "结束时间", "时长(分钟)", "原因", "描述", "备注");
        }

        /// <summary>
        /// 换模记录 = 停机类型为"换模"、开始时间在时间段内的停机记录; 换上的模具 = 该工位在换模开始之后的第一个注塑计划的产品所用的模具;
        /// 时长 (分钟) = 结束 - 开始, 标准时长 = 工位的换模时间
        /// </summary>
        private const string Change = @"SELECT s.StationNo, d.StartTime, d.EndTime, ROUND(TIMESTAMPDIFF(SECOND, d.StartTime, d.EndTime) / 60, 1) AS DownMinutes,
            s.ChangeMould, x.StockNo, m.ModelNo FROM tb_Injection_DownRecord d LEFT JOIN tb_Station s ON s.StationID = d.StationID
            LEFT JOIN tb_InjectionPlan x ON x.InjectionPlanID = (SELECT p.InjectionPlanID FROM tb_InjectionPlan p
                WHERE p.StationID = d.StationID AND p.BeginTime >= d.StartTime ORDER BY p.BeginTime LIMIT 1)
            LEFT JOIN tb_Product pr ON pr.StockNo = x.StockNo LEFT JOIN tb_Model_Product mp ON mp.ProuctID = pr.ProductID
            LEFT JOIN tb_ModelInfo m ON m.ID = mp.ModelID
            WHERE d.DownType = '换模' AND d.StartTime >= @StartTime AND d.StartTime <= @EndTime
            AND (@ModelId IS NULL OR @ModelId = '' OR mp.ModelID = @ModelId) ORDER BY d.StartTime";

        /// <summary>
        /// Change finds the mould through the earliest plan on the same station that begins at or
        /// after the stop start. A product tied to several moulds gives several rows, and an empty
        /// ModelId keeps all rows. Without a ModelId, a stop with no later plan still appears, with
        /// empty stock and mould.
        /// </summary>
        public string SearchChangeRecord(string StartTime, string EndTime, string ModelId)
        {
            return DbHelper.QueryJson(Change, new { StartTime, EndTime, ModelId });
        }

        public List<List<string>> SearchChangeRecordForExcel(string StartTime, string EndTime, string ModelId)
        {
            // The standard-duration column is the station's ChangeMould value.
            return DbHelper.QueryExcel(Change, new { StartTime, EndTime, ModelId }, "工位", "开始时间", "结束时间", "时长(分钟)", "标准时长(分钟)", "存货编码", "模具编号");
        }
    }
}
