/*
 * Reports on plating inspections in tb_InspectResult, where one barcode may have several rows
 * numbered by InspectTimes. Groups pivots the first three inspections into one row per barcode for
 * the grid and the full list. Share gives per-product ratios of one result for the polish and
 * scrap reports. Trend gives daily first-pass rates as JSON and as a pivoted Excel sheet, and
 * Repair lists the later inspections. Each helper builds SQL text, and the caller passes the
 * matching parameter object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.Model;

namespace MESClassLibrary.BLL.Check
{
    /// <summary>
    /// 电镀检测结果 (检测工位写入 tb_InspectResult, 每次检测一行, InspectTimes 为第几次)
    /// </summary>
    public class InspectResultBLL
    {
        /// <summary>
        /// For inspection n it takes that row's result, defect position, reason and time into
        /// columns suffixed _n. MAX only pulls the single matching value out of the group, since
        /// the other rows yield NULL. Only n = 1, 2 and 3 are requested, so later inspections are
        /// not shown.
        /// </summary>
        private static string Nth(int n)
        {
            return string.Format(@", MAX(CASE WHEN InspectTimes = '{0}' THEN inspectResult END) AS inspectResult_{0},
                MAX(CASE WHEN InspectTimes = '{0}' THEN damnPosition END) AS damnPosition_{0}, MAX(CASE WHEN InspectTimes = '{0}' THEN reason END) AS reason_{0},
                DATE_FORMAT(MAX(CASE WHEN InspectTimes = '{0}' THEN createTime END), '%Y-%m-%d %H:%i:%s') AS createTime_{0}", n);
        }

        /// <summary>
        /// 每个条码一行, 带第一、二、三次检测; 检测结果条件: 任一次检测为该结果
        /// </summary>
        private static string Groups(string startTime, string endTime, string position, string inspectResult, string barCode)
        {
            // These filters act on single rows before grouping. A barcode whose later inspection
            // falls outside the time range therefore shows that inspection as empty.
            string where = "WHERE 1=1";
            if (!string.IsNullOrEmpty(startTime)) where += " AND createTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND createTime <= @endTime";
            if (!string.IsNullOrEmpty(position)) where += " AND position = @position";
            if (!string.IsNullOrEmpty(barCode)) where += " AND barcode LIKE CONCAT('%', @barCode, '%')";
            // Side, position and product come from MAX, so there is one value per barcode even if
            // rows differ. HAVING keeps a barcode when any of its kept rows has the result: the
            // comparison yields 1 or 0, and MAX is 1 if any row gives 1.
            return "SELECT barcode, MAX(side) AS side, MAX(position) AS position, MAX(workClass) AS workClass, MAX(productInfo) AS productInfo,"
                + " MAX(productOption) AS productOption" + Nth(1) + Nth(2) + Nth(3) + " FROM tb_InspectResult " + where + " GROUP BY barcode"
                + (string.IsNullOrEmpty(inspectResult) ? "" : " HAVING MAX(inspectResult = @inspectResult) = 1");
        }

        public string SearchInfo(string page, string rows, string startTime, string endTime, string position, string inspectResult, string barCode)
        {
            // The grouped query is wrapped as derived table g so the paging call can sort on
            // createTime_1, the first inspection's time.
            return DbHelper.QueryGrid("g.*", "FROM (" + Groups(startTime, endTime, position, inspectResult, barCode) + ") g", "g.createTime_1 DESC",
                new { startTime, endTime, position, inspectResult, barCode }, page, rows);
        }

        public List<InspectResultGroup> SearchInfoAll(string startTime, string endTime, string position, string inspectResult, string barCode)
        {
            return DbHelper.Query<InspectResultGroup>(Groups(startTime, endTime, position, inspectResult, barCode) + " ORDER BY createTime_1 DESC",
                new { startTime, endTime, position, inspectResult, barCode });
        }

        /// <summary>
        /// 按产品: 检测数 = 时间段内 (该侧) 检测过的条码数, 结果数 = 其中有一次检测为该结果的条码数, 比率 (%) = 结果数 / 检测数 × 100
        /// </summary>
        private static string Share(string side)
        {
            // Each barcode counts once, however often it was inspected. Example: 40 barcodes, 3 of
            // them with any row of the result, gives 3*100/40 = 7.50. The divisor is never zero
            // because every group holds at least one row.
            return @"SELECT productInfo, COUNT(DISTINCT barcode) AS InspectCount, COUNT(DISTINCT CASE WHEN inspectResult = @result THEN barcode END) AS ResultCount,
                CAST(COUNT(DISTINCT CASE WHEN inspectResult = @result THEN barcode END) * 100 / COUNT(DISTINCT barcode) AS DECIMAL(10,2)) AS Rate
                FROM tb_InspectResult WHERE createTime >= @startTime AND createTime <= @endTime"
                + (string.IsNullOrEmpty(side) ? "" : " AND side = @side") + " GROUP BY productInfo ORDER BY productInfo";
        }

        /// <summary>
        /// 抛光: 检测结果为"抛光"的条码占检测条码的比率
        /// </summary>
        public string SearchPlatingPolish(string startTime, string endTime, string side)
        {
            // The polish and scrap reports differ only in the value bound to @result and in their
            // Excel headers.
            return DbHelper.QueryJson(Share(side), new { startTime, endTime, side, result = "抛光" });
        }

        public List<List<string>> SearchPlatingPolishForExcel(string startTime, string endTime, string side)
        {
            return DbHelper.QueryExcel(Share(side), new { startTime, endTime, side, result = "抛光" }, "产品", "检测数", "抛光数", "抛光率(%)");
        }

        /// <summary>
        /// 报废: 检测结果为"报废"的条码占检测条码的比率
        /// </summary>
        public string SearchPlatingScrap(string startTime, string endTime, string side)
        {
            return DbHelper.QueryJson(Share(side), new { startTime, endTime, side, result = "报废" });
        }

        public List<List<string>> SearchPlatingScrapForExcel(string startTime, string endTime, string side)
        {
            return DbHelper.QueryExcel(Share(side), new { startTime, endTime, side, result = "报废" }, "产品", "检测数", "报废数", "报废率(%)");
        }

        /// <summary>
        /// 合格率趋势: 按产品按天, 一次合格率 (%) = 第一次检测为"合格"的条码数 / 第一次检测的条码数 × 100
        /// </summary>
        private static DataTable Trend(string startTime, string endTime, string side, string product)
        {
            // Only first inspections count. SUM of the comparison counts the passes, so 46 passes
            // out of 50 gives 92.00. An empty side or product applies no filter.
            return DbHelper.QueryTable(@"SELECT productInfo, DATE_FORMAT(createTime, '%Y-%m-%d') AS Day, COUNT(*) AS InspectCount,
                CAST(SUM(inspectResult = '合格') AS SIGNED) AS PassCount, CAST(SUM(inspectResult = '合格') * 100 / COUNT(*) AS DECIMAL(10,2)) AS Rate
                FROM tb_InspectResult WHERE InspectTimes = '1' AND createTime >= @startTime AND createTime <= @endTime
                AND (@side IS NULL OR @side = '' OR side = @side) AND (@product IS NULL OR @product = '' OR productInfo LIKE CONCAT('%', @product, '%'))
                GROUP BY productInfo, DATE_FORMAT(createTime, '%Y-%m-%d') ORDER BY productInfo, Day", new { startTime, endTime, side, product });
        }

        public string SearchQualifiedTrend(string startTime, string endTime, string side, string product)
        {
            return JSONTools.ScriptSerialize(Trend(startTime, endTime, side, product));
        }

        /// <summary>
        /// 表头为产品、项目与各天; 每个产品两行: 检测数与一次合格率
        /// </summary>
        public List<List<string>> SearchQualifiedTrendForExcel(string startTime, string endTime, string position, string product)
        {
            // position is passed on as Trend's side filter.
            var rows = Trend(startTime, endTime, position, product).Rows.Cast<DataRow>().ToList();
            // Days are yyyy-MM-dd text, so sorting them as strings puts them in date order. They
            // become the header columns after product and item.
            var days = rows.Select(r => (string)r["Day"]).Distinct().OrderBy(d => d).ToList();
            var list = new List<List<string>> { new[] { "产品", "项目" }.Concat(days).ToList() };
            foreach (var product1 in rows.GroupBy(r => Convert.ToString(r["productInfo"])))
            {
                // Trend groups by product and day, so each day appears once per product and
                // ToDictionary meets no duplicate key.
                var byDay = product1.ToDictionary(r => (string)r["Day"]);
                // A day without inspections for this product gets an empty cell. With days D1, D2
                // and D3 and data only for D1 and D3, the row reads product, 检测数, count, "",
                // count.
                list.Add(new[] { product1.Key, "检测数" }.Concat(days.Select(d => byDay.ContainsKey(d) ? Convert.ToString(byDay[d]["InspectCount"]) : "")).ToList());
                list.Add(new[] { product1.Key, "一次合格率(%)" }.Concat(days.Select(d => byDay.ContainsKey(d) ? Convert.ToString(byDay[d]["Rate"]) : "")).ToList());
            }
            return list;
        }

        /// <summary>
        /// 返修记录: 返修后的检测 (第二、三次), 按检测结果
        /// </summary>
        private static string Repair(string inspectResult)
        {
            // This takes every inspection other than the first. An empty result filter lists all
            // of them.
            return "FROM tb_InspectResult WHERE InspectTimes <> '1' AND createTime >= @startTime AND createTime <= @endTime"
                + (string.IsNullOrEmpty(inspectResult) ? "" : " AND inspectResult = @inspectResult");
        }

        /// <summary>
        /// The grid and the Excel export share these columns, so the export lines up with its nine
        /// headers.
        /// </summary>
        private const string RepairColumns = "barcode, side, position, productInfo, InspectTimes, inspectResult, damnPosition, reason, createTime";

        public string SearchInfoByRepair(string page, string rows, string startTime, string endTime, string inspectResult)
        {
            return DbHelper.QueryGrid(RepairColumns, Repair(inspectResult), "createTime DESC", new { startTime, endTime, inspectResult }, page, rows);
        }

        public List<List<string>> SearchInfoByRepairForExcel(string startTime, string endTime, string inspectResult)
        {
            return DbHelper.QueryExcel("SELECT " + RepairColumns + " " + Repair(inspectResult) + " ORDER BY createTime DESC", new { startTime, endTime, inspectResult },
                "条码", "A/B侧", "位置", "产品信息", "检测次数", "结果", "缺陷位置", "缺陷原因", "时间");
        }
    }
}
