/*
 * Handles stop records in tb_Injection_DownRecord: a paged search by start time and station,
 * edits, lists of stop types and reasons, and UpdateData, which splits one stop into several. The
 * class is partial, and the stop report queries belong to the same class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;
using MESClassLibrary.Model;

namespace MESClassLibrary.BLL.Injection
{
    public partial class InjectionDownRecordBLL
    {
        public string SearchInfoAll(string page, string rows, string StartTime, string EndTime, string StationID)
        {
            // Both time filters compare StartTime only, so a stop that began before the range is
            // excluded even if it ran into it.
            string where = "FROM tb_Injection_DownRecord d LEFT JOIN tb_Station s ON s.StationID = d.StationID WHERE 1=1";
            if (!string.IsNullOrEmpty(StartTime)) where += " AND d.StartTime >= @StartTime";
            if (!string.IsNullOrEmpty(EndTime)) where += " AND d.StartTime <= @EndTime";
            if (!string.IsNullOrEmpty(StationID)) where += " AND d.StationID = @StationID";
            return DbHelper.QueryGrid("d.*, s.StationNo", where, "d.StartTime DESC", new { StartTime, EndTime, StationID }, page, rows);
        }

        public bool UpdateInfo(tb_Injection_DownRecord md) { return DbHelper.Update(md, "ID"); }

        public string GetComboboxDataByDownType()
        {
            return DbHelper.QueryJson("SELECT DownType FROM tb_DownType ORDER BY Sort");
        }

        public string GetComboboxDataByDownReason()
        {
            return DbHelper.QueryJson("SELECT DownReason FROM tb_DownReason ORDER BY Sort");
        }

        /// <summary>
        /// 把一条停机记录拆成几段: 第一段写回原记录, 其余段作为同一工位的新记录
        /// </summary>
        public string UpdateData(List<DownRecordVO> list, string DownRecordID)
        {
            // The original record supplies the station for every piece. An unknown ID or an empty
            // list returns "false" before anything is written.
            var old = DbHelper.Query<tb_Injection_DownRecord>("SELECT * FROM tb_Injection_DownRecord WHERE ID = @DownRecordID", new { DownRecordID }).FirstOrDefault();
            if (old == null || list.Count == 0) return "false";
            for (int i = 0; i < list.Count; i++)
            {
                // Piece 0 keeps the original ID and so overwrites the original record, while the
                // rest get new GUIDs. Example: three pieces give one update and two inserts.
                var md = new tb_Injection_DownRecord { ID = i == 0 ? DownRecordID : Guid.NewGuid().ToString(), StationID = old.StationID,
                    StartTime = list[i].StartTime, EndTime = list[i].EndTime, DownType = list[i].DownType, DownReason = list[i].DownReason,
                    Des = list[i].Des, Remark1 = list[i].Remark1 };
                // The first failed write stops the loop and returns "false", and writes already
                // made are not undone here.
                if (!(i == 0 ? DbHelper.Update(md, "ID") : DbHelper.Insert(md))) return "false";
            }
            return "true";
        }
    }
}
