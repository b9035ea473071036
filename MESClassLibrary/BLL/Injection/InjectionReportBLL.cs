/*
 * Builds injection reports per station for a day or a month, with @from and @to supplied by
 * DbHelper.Day or DbHelper.Month. Material use and pass rate each come as JSON, bar-chart data and
 * Excel rows, plus a plain list of product injection records. Each Bar query wraps its report
 * query and keeps only station and rate, so the chart and the table come from the same figures.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;
using MESClassLibrary.Model;

namespace MESClassLibrary.BLL.Injection
{
    /// <summary>
    /// 注塑报表
    /// </summary>
    public partial class InjectionRecordBLL
    {
        /// <summary>
        /// 材料利用率 (%) = 制品重量 / (制品重量 + 浇口重量 + 废料重量) × 100, 按工位, 取时间段内的产品注塑记录;
        /// 制品重量 = 数量 × 该工位该存货的注塑件重量 (tb_Plastic.Weight), 重量单位一致
        /// </summary>
        private const string Material = @"SELECT s.StationNo, CAST(SUM(w.Qty) AS SIGNED) AS Qty, CAST(SUM(w.Qty * IFNULL(p.Weight, 0)) AS SIGNED) AS PartWeight,
            SUM(IFNULL(w.JK_Weight, 0)) AS JK_Weight, SUM(IFNULL(w.Waste_Weight, 0)) AS Waste_Weight,
            CAST(IFNULL(SUM(w.Qty * IFNULL(p.Weight, 0)) * 100 / NULLIF(SUM(w.Qty * IFNULL(p.Weight, 0) + IFNULL(w.JK_Weight, 0) + IFNULL(w.Waste_Weight, 0)), 0), 0) AS DECIMAL(10,2)) AS Rate
            FROM tb_Product_Injection_w w LEFT JOIN tb_Station s ON s.StationID = w.StationID
            LEFT JOIN tb_Plastic p ON p.StationID = w.StationID AND p.StockNo = w.StockNo
            WHERE w.CreateTime >= @from AND w.CreateTime < @to GROUP BY s.StationNo ORDER BY s.StationNo";

        /// <summary>
        /// Material works over the half-open window, and weights missing from tb_Plastic count as
        /// 0. Example: 100 parts of weight 50 give 5000; with runner 400 and waste 100 the rate is
        /// 5000*100/5500 = 90.91. NULLIF turns an all-zero total into rate 0 instead of a division
        /// error.
        /// </summary>
        private static readonly string[] MaterialHeaders = { "工位", "数量", "制品重量", "浇口重量", "废料重量", "利用率(%)" };

        /// <summary>
        /// QueryBar receives only StationNo and Rate, and the derived table t lets the full
        /// Material query be reused unchanged.
        /// </summary>
        private const string MaterialBar = "SELECT StationNo, Rate FROM (" + Material + ") t";

        public string SearchMaterialAvailabilityDay(string StartTime) { return DbHelper.QueryJson(Material, DbHelper.Day(StartTime)); }

        public EcharBarModel SearchMaterialAvailabilityDayBar(string StartTime)
        {
            // The chart label carries the requested date text exactly as given.
            return DbHelper.QueryBar(MaterialBar, DbHelper.Day(StartTime), "材料利用率", "利用率(%) " + StartTime);
        }

        public List<List<string>> SearchMaterialAvailabilityDayForExcel(string StartTime)
        {
            return DbHelper.QueryExcel(Material, DbHelper.Day(StartTime), MaterialHeaders);
        }

        public string SearchMaterialAvailabilityMonth(string StartTime) { return DbHelper.QueryJson(Material, DbHelper.Month(StartTime)); }

        public EcharBarModel SearchMaterialAvailabilityMonthBar(string StartTime)
        {
            return DbHelper.QueryBar(MaterialBar, DbHelper.Month(StartTime), "材料利用率", "利用率(%) " + StartTime);
        }

        public List<List<string>> SearchMaterialAvailabilityMonthForExcel(string StartTime)
        {
            return DbHelper.QueryExcel(Material, DbHelper.Month(StartTime), MaterialHeaders);
        }

        /// <summary>
        /// 合格率 (%) = (完成数 - 不良数) / 完成数 × 100, 按工位, 取开始时间在时间段内的注塑计划; 无完成数时为 0.00
        /// </summary>
        private const string Qualified = @"SELECT s.StationNo, CAST(SUM(p.CompleteCount) AS SIGNED) AS CompleteCount, CAST(SUM(p.BadCount) AS SIGNED) AS BadCount,
            ROUND(IFNULL((SUM(p.CompleteCount) - SUM(p.BadCount)) * 100 / NULLIF(SUM(p.CompleteCount), 0), 0), 2) AS Rate
            FROM tb_InjectionPlan p LEFT JOIN tb_Station s ON s.StationID = p.StationID
            WHERE p.BeginTime >= @from AND p.BeginTime < @to GROUP BY s.StationNo ORDER BY s.StationNo";

        /// <summary>
        /// Qualified picks plans by BeginTime in the half-open window. Example: 200 completed with
        /// 6 bad gives (200-6)*100/200 = 97.00, and a station with no completed count gets 0.
        /// </summary>
        private static readonly string[] QualifiedHeaders = { "工位", "完成数", "不良数", "合格率(%)" };

        /// <summary>
        /// Uses the same wrapping as MaterialBar, so the bar values match the Qualified table.
        /// </summary>
        private const string QualifiedBar = "SELECT StationNo, Rate FROM (" + Qualified + ") t";

        public string SearchQualifiedDay(string StartTime) { return DbHelper.QueryJson(Qualified, DbHelper.Day(StartTime)); }

        public EcharBarModel SearchQualifiedDayBar(string StartTime)
        {
            return DbHelper.QueryBar(QualifiedBar, DbHelper.Day(StartTime), "合格率", "合格率(%) " + StartTime);
        }

        public List<List<string>> SearchQualifiedDayForExcel(string StartTime)
        {
            return DbHelper.QueryExcel(Qualified, DbHelper.Day(StartTime), QualifiedHeaders);
        }

        public string SearchQualifiedMonth(string StartTime) { return DbHelper.QueryJson(Qualified, DbHelper.Month(StartTime)); }

        public EcharBarModel SearchQualifiedMonthBar(string StartTime)
        {
            return DbHelper.QueryBar(QualifiedBar, DbHelper.Month(StartTime), "合格率", "合格率(%) " + StartTime);
        }

        public List<List<string>> SearchQualifiedMonthForExcel(string StartTime)
        {
            return DbHelper.QueryExcel(Qualified, DbHelper.Month(StartTime), QualifiedHeaders);
        }

        /// <summary>
        /// 产品注塑记录: 时间段内工位写入的产品注塑记录与产品名称
        /// </summary>
        private const string Production = @"SELECT s.StationNo, w.StockNo, w.PartNo, pr.ProductName, w.Qty, w.RealCycle, w.JK_Weight, w.Waste_Weight, w.CreateTime
            FROM tb_Product_Injection_w w LEFT JOIN tb_Station s ON s.StationID = w.StationID LEFT JOIN tb_Product pr ON pr.StockNo = w.StockNo
            WHERE w.CreateTime >= @StartTime AND w.CreateTime <= @EndTime ORDER BY w.CreateTime";

        /// <summary>
        /// Production binds StartTime and EndTime directly as inclusive bounds instead of a day or
        /// month window. Rows without a matching product keep an empty name.
        /// </summary>
        public string SearchProductInjectionRecord(string StartTime, string EndTime)
        {
            return DbHelper.QueryJson(Production, new { StartTime, EndTime });
        }

        public List<List<string>> SearchProductInjectionRecordForExcel(string StartTime, string EndTime)
        {
            return DbHelper.QueryExcel(Production, new { StartTime, EndTime }, "工位", "存货编码", "零件号", "产品名称", "数量", "实际节拍", "浇口重量", "废料重量", "时间");
        }
    }
}
