/*
 * Keeps assembly plans in tb_ZPPlan. AddInfo derives the plan number and the per-day sequence
 * itself. The shared Where clause drives both the paged grid and the full list, so both filter on
 * CreateTime and part number the same way.
 */
using System.Collections.Generic;
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;
using MESClassLibrary.Model;

namespace MESClassLibrary.BLL.BasicInfo
{
    /// <summary>
    /// 装配计划: 计划编号为装配日期 (yyyyMMdd), 序号为该日的第几个计划; 生产数由装配工位写入
    /// </summary>
    public class ZPPlanBLL
    {
        /// <summary>
        /// Filters on the record's CreateTime, not on OrderDate, and the part number is a
        /// contains-match. The leading space lets the clause follow a column list directly.
        /// </summary>
        private static string Where(string startTime, string endTime, string partNo)
        {
            string where = " FROM tb_ZPPlan z LEFT JOIN tb_Product p ON p.PartNo = z.PartNo WHERE 1=1";
            if (!string.IsNullOrEmpty(startTime)) where += " AND z.CreateTime >= @startTime";
            if (!string.IsNullOrEmpty(endTime)) where += " AND z.CreateTime <= @endTime";
            if (!string.IsNullOrEmpty(partNo)) where += " AND z.PartNo LIKE CONCAT('%', @partNo, '%')";
            return where;
        }

        public string SearchInfoAll(int page, int rows, string startTime, string endTime, string partNo)
        {
            return DbHelper.QueryGrid("z.*, p.ProductName", Where(startTime, endTime, partNo), "z.OrderNo DESC, z.Item", new { startTime, endTime, partNo },
                page.ToString(), rows.ToString());
        }

        /// <summary>
        /// 新计划: 自己的主键、计划编号与序号
        /// </summary>
        public bool AddInfo(tb_ZPPlan md)
        {
            // OrderDate must have a value, or Value throws before anything is written.
            string orderNo = md.OrderDate.Value.ToString("yyyyMMdd");
            // This is the next sequence within the day. With items 1 and 2 already under the
            // number it gives 3, and the first plan of a day gets 1 because IFNULL turns the empty
            // MAX into 0.
            int item = DbHelper.Query<int>("SELECT IFNULL(MAX(Item), 0) + 1 FROM tb_ZPPlan WHERE OrderNo = @orderNo", new { orderNo }).First();
            // Only PartNo, OrderDate and OrderCount are taken from md. ID and CreateTime come from
            // the database, and ProductCount is not set here.
            return DbHelper.Execute("INSERT INTO tb_ZPPlan (ID, OrderNo, Item, PartNo, OrderDate, OrderCount, CreateTime) VALUES (UUID(), @orderNo, @item, @PartNo, @OrderDate, @OrderCount, NOW())",
                new { orderNo, item, md.PartNo, md.OrderDate, md.OrderCount });
        }

        public bool UpdateInfo(tb_ZPPlan md, ref string message)
        {
            // message is set only on failure and is left untouched on success.
            if (DbHelper.Update(md, "ID")) return true;
            message = "计划不存在";
            return false;
        }

        public bool DeleteInfo(tb_ZPPlan md) { return DbHelper.Delete(md, "ID"); }

        public List<ZPPlanModel> SearchByCreateTime(string startTime, string endTime, string partNo)
        {
            return DbHelper.Query<ZPPlanModel>("SELECT z.OrderNo, z.Item, p.ProductName, z.PartNo, z.OrderCount, z.ProductCount, DATE_FORMAT(z.OrderDate, '%Y-%m-%d') AS OrderDate"
                + Where(startTime, endTime, partNo) + " ORDER BY z.OrderNo, z.Item", new { startTime, endTime, partNo });
        }
    }
}
