/*
 * Manages 247-line plan rows: paged search, add and update, order-number lookups, and existence
 * checks used before saving. Prefix builds order numbers from a date, and QueryForComboboxOrderNo
 * proposes the next free one with a two-digit sequence. QueryForItem and the two existence checks
 * let a caller choose the next item number and avoid duplicate orders or parts.
 */
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.Plan247
{
    /// <summary>
    /// 247 线计划: 订单号以 yyyyMMdd 开头, 每个订单号下若干项次; 领用、返修、报废、完成数由 247 工位写入
    /// </summary>
    public class Plan247BLL
    {
        public string SearchInfoAll(string page, string rows, string startTime, string endTime, string orderNo)
        {
            string where = "FROM tb_Plan_247 WHERE 1=1";
            if (!string.IsNullOrEmpty(startTime)) where += " AND CreateTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND CreateTime <= @endTime";
            if (!string.IsNullOrEmpty(orderNo)) where += " AND OrderNo LIKE CONCAT('%', @orderNo, '%')";
            // Rows are ordered with the newest order number first, then by item within an order.
            return DbHelper.QueryGrid("*", where, "OrderNo DESC, Item", new { startTime, endTime, orderNo }, page, rows);
        }

        public bool AddInfo(tb_Plan_247 md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Plan_247 md) { return DbHelper.Update(md, "ID"); }

        /// <summary>
        /// 某天 (订单号日期) 的订单号
        /// </summary>
        public string SearchOrderNo(string startTime)
        {
            // The prefix is matched only at the start of OrderNo.
            return DbHelper.QueryJson("SELECT DISTINCT OrderNo FROM tb_Plan_247 WHERE OrderNo LIKE CONCAT(@prefix, '%') ORDER BY OrderNo", new { prefix = Prefix(startTime) });
        }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT ID, OrderNo, Item, PartNo FROM tb_Plan_247 ORDER BY OrderNo DESC, Item");
        }

        /// <summary>
        /// 不符数 = 领用数 - 完成数 - 返修数 - 报废数1 - 报废数2 (领用而未有去向的件数)
        /// </summary>
        public string GetMistake(string id)
        {
            // IFNULL makes a missing count act as 0. For example, received 10, completed 6,
            // repaired 1, ScrapCount1 1 and ScrapCount2 NULL give a Mistake of 2.
            return DbHelper.QueryJson(@"SELECT ID, OrderNo, Item, PartNo, LyCount, CompleteCount, RepairCount, ScrapCount1, ScrapCount2,
                IFNULL(LyCount, 0) - IFNULL(CompleteCount, 0) - IFNULL(RepairCount, 0) - IFNULL(ScrapCount1, 0) - IFNULL(ScrapCount2, 0) AS Mistake
                FROM tb_Plan_247 WHERE ID = @id", new { id });
        }

        private static string Prefix(string date)
        {
            System.DateTime d;
            // An empty or unparsable date falls back to the current day.
            return (System.DateTime.TryParse(date, out d) ? d : System.DateTime.Now).ToString("yyyyMMdd");
        }

        /// <summary>
        /// 该日已有的订单号与新订单号 (日期 + 两位流水号)
        /// </summary>
        public string QueryForComboboxOrderNo(string startTime)
        {
            string prefix = Prefix(startTime);
            var existing = DbHelper.Query<string>("SELECT DISTINCT OrderNo FROM tb_Plan_247 WHERE OrderNo LIKE CONCAT(@prefix, '%') ORDER BY OrderNo", new { prefix });
            // The text after the prefix in each existing number is read as an integer, and
            // non-numeric text counts as 0. With P01 and P02 existing the next number is 3; with
            // none it is 1.
            int next = existing.Select(o => { int n; return int.TryParse(o.Substring(prefix.Length), out n) ? n : 0; }).DefaultIfEmpty(0).Max() + 1;
            // The proposal is appended after the existing numbers. "00" pads to at least two
            // digits, so 3 becomes "03" and 100 stays "100".
            return JSONTools.ScriptSerialize(existing.Concat(new[] { prefix + next.ToString("00") }).Select(o => new { OrderNo = o }));
        }

        /// <summary>
        /// 订单号下项次的最大值 (无项次为 0)
        /// </summary>
        public string QueryForItem(string orderNo)
        {
            // MAX over no rows is NULL, so IFNULL guarantees the single row that First needs. An
            // unknown order gives "0".
            return DbHelper.Query<int>("SELECT IFNULL(MAX(Item), 0) FROM tb_Plan_247 WHERE OrderNo = @orderNo", new { orderNo }).First().ToString();
        }

        public bool QueryByOrderNo(string datePrefix, string partNo)
        {
            // Returns true when any order under that date prefix already has this part number.
            return DbHelper.QueryTable("SELECT ID FROM tb_Plan_247 WHERE OrderNo LIKE CONCAT(@datePrefix, '%') AND PartNo = @partNo", new { datePrefix, partNo }).Rows.Count > 0;
        }

        public bool QueryByOrderNoAndItem(string orderNo, int item)
        {
            return DbHelper.QueryTable("SELECT ID FROM tb_Plan_247 WHERE OrderNo = @orderNo AND Item = @item", new { orderNo, item }).Rows.Count > 0;
        }
    }
}
