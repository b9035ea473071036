/*
 * Searches and edits two injection tables through one filter builder: tb_Injection_Record by
 * RecordDate and tb_Product_Injection_w by CreateTime, each joined to its station for the number.
 * Add, update and delete are single DbHelper calls keyed by ID. The report queries belong to the
 * same partial class.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.Injection
{
    public partial class InjectionRecordBLL
    {
        /// <summary>
        /// from and time are spliced into the SQL as text, and the callers here pass only fixed
        /// table and column names. The table must carry alias r, and empty filters are left out.
        /// </summary>
        private static string Where(string from, string time, string StartTime, string EndTime, string StationID)
        {
            string where = from + " LEFT JOIN tb_Station s ON s.StationID = r.StationID WHERE 1=1";
            if (!string.IsNullOrEmpty(StartTime)) where += " AND r." + time + " >= @StartTime";
            if (!string.IsNullOrEmpty(EndTime)) where += " AND r." + time + " <= @EndTime";
            if (!string.IsNullOrEmpty(StationID)) where += " AND r.StationID = @StationID";
            return where;
        }

        /// <summary>
        /// 注塑记录, 按记录日期与工位
        /// </summary>
        public string SearchInfoAll(string page, string rows, string StartTime, string EndTime, string StationID)
        {
            // Record dates are compared against both bounds inclusively.
            return DbHelper.QueryGrid("r.*, s.StationNo", Where("FROM tb_Injection_Record r", "RecordDate", StartTime, EndTime, StationID),
                "r.RecordDate DESC", new { StartTime, EndTime, StationID }, page, rows);
        }

        public bool AddInfo(tb_Injection_Record md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Injection_Record md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Injection_Record md) { return DbHelper.Delete(md, "ID"); }

        /// <summary>
        /// 产品注塑记录 (工位写入), 按时间与工位
        /// </summary>
        public string SearchInfo(string page, string rows, string StartTime, string EndTime, string StationID)
        {
            return DbHelper.QueryGrid("r.*, s.StationNo", Where("FROM tb_Product_Injection_w r", "CreateTime", StartTime, EndTime, StationID),
                "r.CreateTime DESC", new { StartTime, EndTime, StationID }, page, rows);
        }

        /// <summary>
        /// 修改实际节拍与浇口、废料重量
        /// </summary>
        public bool UpdateWasteInfo(tb_Product_Injection_w md) { return DbHelper.Update(md, "ID"); }
    }
}
