/*
 * Handles daily equipment checks. SearchInfo lists a device's active check versions with that
 * day's header, GetDate lists a version's items, and GetReportDate lists the results already saved
 * for a day. AddInfo and UpdateInfo write one result row per item per day. An empty GetReportDate
 * result means the day has no rows yet; otherwise UpdateInfo rewrites the rows that exist.
 */
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.Inspection
{
    /// <summary>
    /// 设备日常点检: 版本 (tb_CommonlyInspectionVersion) 的点检项 (tb_CommonlyInspection), 每天每项一行结果 (tb_CommonlyInspectionRecord)
    /// </summary>
    public class CommonlyInspectionBLL
    {
        /// <summary>
        /// 设备启用的点检版本及其当天的点检结果头 (检查人、确认人、类型、异常)
        /// </summary>
        public string SearchInfo(string deviceID, string checkDate)
        {
            // The LEFT JOINs keep a version with no results that day, with its header columns then
            // NULL. AddInfo writes the same header values on every item's row, so MAX returns that
            // one value.
            return DbHelper.QueryJson(@"SELECT v.ID AS VersionID, v.Version, v.Description, MAX(r.CheckUserID) AS CheckUserID, MAX(r.ConfirmUserID) AS ConfirmUserID,
                MAX(r.CheckType) AS CheckType, MAX(r.ErrMes) AS ErrMes FROM tb_CommonlyInspectionVersion v
                LEFT JOIN tb_CommonlyInspection c ON c.VersionID = v.ID LEFT JOIN tb_CommonlyInspectionRecord r ON r.CommonlyInspectionID = c.ID AND r.CheckDate = @checkDate
                WHERE v.DeviceID = @deviceID AND v.IsUseing = 1 GROUP BY v.ID, v.Version, v.Description", new { deviceID, checkDate });
        }

        /// <summary>
        /// 点检单: 版本的点检项, 检查类型为点检周期 (空为全部)
        /// </summary>
        public string GetDate(string versionID, string checkDate, string checkType)
        {
            // An empty checkType lists every item of the version, whatever its cycle.
            return DbHelper.QueryJson(@"SELECT c.ID, i.CheckContent, i.Standard, i.Way, i.Cycle FROM tb_CommonlyInspection c
                JOIN tb_CheckItem i ON i.ID = c.InspectionContentID WHERE c.VersionID = @versionID
                AND (@checkType IS NULL OR @checkType = '' OR i.Cycle = @checkType) ORDER BY i.CheckContent", new { versionID, checkType });
        }

        /// <summary>
        /// 当天已有的点检结果 (空数组: 尚未点检)
        /// </summary>
        public string GetReportDate(string versionID, string checkDate)
        {
            return DbHelper.QueryJson(@"SELECT c.ID, i.CheckContent, r.Result, r.CheckUserID, r.ConfirmUserID, r.CheckType, r.ErrMes
                FROM tb_CommonlyInspectionRecord r JOIN tb_CommonlyInspection c ON c.ID = r.CommonlyInspectionID JOIN tb_CheckItem i ON i.ID = c.InspectionContentID
                WHERE c.VersionID = @versionID AND r.CheckDate = @checkDate ORDER BY i.CheckContent", new { versionID, checkDate });
        }

        public bool AddInfo(string items, string checkUserID, string confirmUserID, string userID, string checkDate, string checkType, string errMes)
        {
            // The header fields are shared by all items. @NewID, @ID and @Result are not in that
            // object and must come from each entry of items.
            return DbHelper.ExecuteItems(@"INSERT INTO tb_CommonlyInspectionRecord (ID, CommonlyInspectionID, Result, CheckUserID, ConfirmUserID, CheckDate,
                CheckType, ErrMes, CreateUserID, CreateTime) VALUES (@NewID, @ID, @Result, @checkUserID, @confirmUserID, @checkDate, @checkType, @errMes, @userID, NOW())",
                items, new { checkUserID, confirmUserID, userID, checkDate, checkType, errMes });
        }

        public bool UpdateInfo(string items, string checkUserID, string confirmUserID, string userID, string checkDate, string checkType, string errMes)
        {
            // Rows are found by item and check date, so this rewrites the day's existing results,
            // and an item with no row that day is not inserted. The creator fields stay as first
            // written.
            return DbHelper.ExecuteItems(@"UPDATE tb_CommonlyInspectionRecord SET Result = @Result, CheckUserID = @checkUserID, ConfirmUserID = @confirmUserID,
                CheckType = @checkType, ErrMes = @errMes, UpdateUserID = @userID, UpdateTime = NOW() WHERE CommonlyInspectionID = @ID AND CheckDate = @checkDate",
                items, new { checkUserID, confirmUserID, userID, checkDate, checkType, errMes });
        }
    }
}
