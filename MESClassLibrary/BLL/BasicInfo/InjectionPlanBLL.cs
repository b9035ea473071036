/*
 * Manages injection production plans per station: paged searches, create, update and delete keyed
 * on InjectionPlanID, and two scheduling helpers. GetStartTime proposes a start from the station's
 * latest plan end, and GetEndTime derives the end from the part's plastic settings. GetEndTime
 * needs BeginTime, StationID, PartNo and PlanCount already set on the model.
 */
using System;
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class InjectionPlanBLL
    {
        /// <summary>
        /// Shared base for both searches. The station join supplies StationNo, and the trailing 1=1
        /// lets filters append AND.
        /// </summary>
        private const string From = "FROM tb_InjectionPlan p LEFT JOIN tb_Station s ON s.StationID = p.StationID WHERE 1=1";

        private static string Where(string StationID, string StockNo)
        {
            string where = From;
            if (!string.IsNullOrEmpty(StationID)) where += " AND p.StationID = @StationID";
            if (!string.IsNullOrEmpty(StockNo)) where += " AND p.StockNo LIKE CONCAT('%', @StockNo, '%')";
            return where;
        }

        public string SearchInfoAll(string page, string rows, string StationID, string StockNo)
        {
            return DbHelper.QueryGrid("p.*, s.StationNo", Where(StationID, StockNo), "p.BeginTime DESC", new { StationID, StockNo }, page, rows);
        }

        /// <summary>
        /// 按开始时间段查询
        /// </summary>
        public string SearchInfoAll2(string page, string rows, string StationID, string StockNo, string StartTime, string EndTime)
        {
            string where = Where(StationID, StockNo);
            // These time bounds act on BeginTime, inclusive at both ends, on top of the station
            // and stock filters.
            if (!string.IsNullOrEmpty(StartTime)) where += " AND p.BeginTime >= @StartTime";
            if (!string.IsNullOrEmpty(EndTime)) where += " AND p.BeginTime <= @EndTime";
            return DbHelper.QueryGrid("p.*, s.StationNo", where, "p.BeginTime DESC", new { StationID, StockNo, StartTime, EndTime }, page, rows);
        }

        public bool AddInfo(tb_InjectionPlan md) { return DbHelper.Insert(md); }

        /// <summary>
        /// 只写计划维护的列, 完成数等由工位写入
        /// </summary>
        public bool UpdateInfo(tb_InjectionPlan md) { return DbHelper.Update(md, "InjectionPlanID"); }

        /// <summary>
        /// 只写班次与浇口、废料重量
        /// </summary>
        public bool UpdateInfo2(tb_InjectionPlan md) { return DbHelper.Update(md, "InjectionPlanID"); }

        public bool DeleteInfo(tb_InjectionPlan md) { return DbHelper.Delete(md, "InjectionPlanID"); }

        /// <summary>
        /// 结束时间 = 开始时间 + 开机调试时间 (分钟) + 计划数 × 节拍 (秒), 取该工位该零件的注塑件设置; 无设置时为空
        /// </summary>
        public string GetEndTime(tb_InjectionPlan md)
        {
            // When several settings rows match, the first one returned is used.
            var plastic = DbHelper.Query<tb_Plastic>("SELECT * FROM tb_Plastic WHERE StationID = @StationID AND PartNo = @PartNo",
                new { md.StationID, md.PartNo }).FirstOrDefault();
            DateTime begin;
            // Returns an empty string when no setting exists or BeginTime does not parse.
            if (plastic == null || !DateTime.TryParse(md.BeginTime, out begin)) return "";
            // Example: BeginTime 08:00:00, OpenDebugTime 30, PlanCount 100 and CycleTime 45 give
            // 08:00 + 30 min + 4500 s = 09:45:00.
            return begin.AddMinutes(plastic.OpenDebugTime).AddSeconds((double)md.PlanCount * plastic.CycleTime).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 开始时间 = 该工位最后一个计划的结束时间, 没有计划时为现在
        /// </summary>
        public string GetStartTime(string StationID)
        {
            // MAX yields one row even for a station with no plans, and its value is null then.
            var end = DbHelper.Query<DateTime?>("SELECT MAX(EndTime) FROM tb_InjectionPlan WHERE StationID = @StationID", new { StationID }).First();
            // A null end falls back to the current time, in the same format GetEndTime uses.
            return (end ?? DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
