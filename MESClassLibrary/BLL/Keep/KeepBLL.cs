/*
 * Maintenance data access covering levels, the items under each level, per-device plans, versioned
 * item sets per device, and the records filled in against a plan. Every method builds SQL text
 * with named parameters and hands it to DbHelper, which opens a fresh connection per call and
 * returns JSON, a DataTable or a success flag. A version's item links in tb_KeepItemsVersion tie
 * the classes together. KeepRecordBLL.GetDate and GetReportDate both return those link IDs as ID,
 * and AddInfo and UpdateInfo expect the same IDs back in their items JSON.
 */
using System.Data;
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.Keep
{
    public class KeepLevelBLL
    {
        public string GetComboboxData()
        {
            // Sort decides the order in which the levels appear in the dropdown.
            return DbHelper.QueryJson("SELECT ID, KeepLevelName FROM tb_KeepLevel ORDER BY Sort");
        }
    }

    public class KeepItemsBLL
    {
        public string SearchInfoAll(string page, string rows, string keepItems, string keepLevelID)
        {
            // The "WHERE 1=1" lets each optional filter be appended as a uniform " AND ..."
            // whichever filters are present.
            string where = "FROM tb_KeepItems i LEFT JOIN tb_KeepLevel l ON l.ID = i.KeepLevelID WHERE 1=1";
            if (!string.IsNullOrEmpty(keepItems)) where += " AND i.KeepItems LIKE CONCAT('%', @keepItems, '%')";
            if (!string.IsNullOrEmpty(keepLevelID)) where += " AND i.KeepLevelID = @keepLevelID";
            // Rows are ordered by level Sort, then by item name within a level. The LEFT JOIN
            // keeps items without a level, giving them a null KeepLevelName.
            return DbHelper.QueryGrid("i.*, l.KeepLevelName", where, "l.Sort, i.KeepItems", new { keepItems, keepLevelID }, page, rows);
        }

        public bool AddInfo(tb_KeepItems md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_KeepItems md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_KeepItems md) { return DbHelper.Delete(md, "ID"); }

        /// <summary>
        /// 保养项树: 保养级别下是其保养项 (叶子的 id 为保养项 ID)
        /// </summary>
        public string GetTreeData()
        {
            // Items are read once and grouped in memory per level, rather than with one query per
            // level. Ordering by name here carries over into each level's children.
            var items = DbHelper.QueryTable("SELECT ID, KeepLevelID, KeepItems FROM tb_KeepItems ORDER BY KeepItems").Rows.Cast<DataRow>().ToList();
            // A level with no items still appears, with an empty children list. An item whose
            // KeepLevelID matches no level is left out of the tree. The string casts require the
            // ID columns to come back as text.
            var tree = DbHelper.QueryTable("SELECT ID, KeepLevelName FROM tb_KeepLevel ORDER BY Sort").Rows.Cast<DataRow>().Select(l => new
            {
                id = (string)l["ID"], text = (string)l["KeepLevelName"],
                children = items.Where(i => Equals(i["KeepLevelID"], l["ID"])).Select(i => new { id = (string)i["ID"], text = (string)i["KeepItems"] }).ToList()
            });
            return JSONTools.ScriptSerialize(tree);
        }
    }

    public class KeepPlanBLL
    {
        /// <summary>
        /// 保养计划, 按设备、级别与保养日期段 (处理程序在日期后加上时分秒; 没有日期的一端不作条件)
        /// </summary>
        public string SearchInfoAll(string page, string rows, string deviceID, string keepLevelID, string startTime, string endTime)
        {
            // When a bound does not parse, its DateTime stays at the default value but is still
            // passed as a parameter. The SQL simply never references it.
            System.DateTime start, end;
            string where = "FROM tb_KeepPlan p LEFT JOIN tb_KeepLevel l ON l.ID = p.KeepLevelID LEFT JOIN tb_Device d ON d.ID = p.DeviceID WHERE 1=1";
            if (!string.IsNullOrEmpty(deviceID)) where += " AND p.DeviceID = @deviceID";
            if (!string.IsNullOrEmpty(keepLevelID)) where += " AND p.KeepLevelID = @keepLevelID";
            // Bound only accepts the full "yyyy-MM-dd HH:mm:ss" form, so a bare date drops that
            // end of the range.
            if (DbHelper.Bound(startTime, out start)) where += " AND p.KeepDay >= @start";
            if (DbHelper.Bound(endTime, out end)) where += " AND p.KeepDay <= @end";
            return DbHelper.QueryGrid("p.*, l.KeepLevelName, d.DeviceName", where, "p.KeepDay DESC", new { deviceID, keepLevelID, start, end }, page, rows);
        }

        public bool AddInfo(tb_KeepPlan md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_KeepPlan md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_KeepPlan md) { return DbHelper.Delete(md, "ID"); }
    }

    public class KeepVersionBLL
    {
        public string SearchInfo(string page, string rows, string deviceID)
        {
            // An empty deviceID makes the first test true and lists every device's versions; any
            // other value limits the list to that device.
            string where = "FROM tb_KeepVersion v LEFT JOIN tb_Device d ON d.ID = v.DeviceID WHERE @deviceID = '' OR v.DeviceID = @deviceID";
            return DbHelper.QueryGrid("v.*, d.DeviceName", where, "v.DeviceID, v.Version", new { deviceID }, page, rows);
        }

        /// <summary>
        /// 新版本及其保养项; 同一设备的版本号不可重复
        /// </summary>
        public bool AddInfo(tb_KeepVersion md, string keepItemsIDs)
        {
            // The duplicate check reads DeviceID and Version from the entity itself. A match
            // returns false before anything is written.
            if (DbHelper.QueryTable("SELECT ID FROM tb_KeepVersion WHERE DeviceID = @DeviceID AND Version = @Version", md).Rows.Count > 0) return false;
            // md.ID must already be set, because it becomes VersionID on every link row below.
            // Insert leaves null properties out of the statement.
            if (!DbHelper.Insert(md)) return false;
            // Empty entries are dropped, so "a,,b" gives two links and a null or empty list gives
            // none. Each link is written on its own connection and its result is not checked, so
            // true means the version row was written.
            foreach (string id in (keepItemsIDs ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                DbHelper.Execute("INSERT INTO tb_KeepItemsVersion (ID, VersionID, KeepItemsID, CreateUserID) VALUES (UUID(), @VersionID, @id, @CreateUserID)",
                    new { VersionID = md.ID, id, md.CreateUserID });
            return true;
        }

        /// <summary>
        /// 设备启用的版本
        /// </summary>
        public string GetComboboxData(string deviceID)
        {
            // Only versions flagged IsUseing = 1 are offered.
            return DbHelper.QueryJson("SELECT ID, Version FROM tb_KeepVersion WHERE DeviceID = @deviceID AND IsUseing = 1 ORDER BY Version", new { deviceID });
        }
    }

    /// <summary>
    /// 保养记录: 每个保养计划对版本中每个保养项一行结果
    /// </summary>
    public class KeepRecordBLL
    {
        /// <summary>
        /// 保养单: 版本中属于该保养级别的保养项
        /// </summary>
        public string GetDate(string versionID, string keepTime, string deviceID, string keepLevelID)
        {
            // Joining the version and checking its DeviceID means a version from another device
            // yields an empty array. A null or empty keepLevelID returns the items of every level.
            return DbHelper.QueryJson(@"SELECT iv.ID, i.KeepItems, i.Des FROM tb_KeepItemsVersion iv JOIN tb_KeepItems i ON i.ID = iv.KeepItemsID
                JOIN tb_KeepVersion v ON v.ID = iv.VersionID WHERE iv.VersionID = @versionID AND v.DeviceID = @deviceID
                AND (@keepLevelID IS NULL OR @keepLevelID = '' OR i.KeepLevelID = @keepLevelID) ORDER BY i.KeepItems", new { versionID, deviceID, keepLevelID });
        }

        /// <summary>
        /// 计划已有的保养记录 (空数组: 尚未保养)
        /// </summary>
        public string GetReportDate(string planID)
        {
            // KeepItemsVersionID is aliased to ID so these rows carry the same key as GetDate's,
            // and the client can send either set back unchanged.
            return DbHelper.QueryJson(@"SELECT r.KeepItemsVersionID AS ID, i.KeepItems, r.Result, r.CheckUserID, r.ConfirmUserID, r.CheckDate
                FROM tb_KeepRecord r JOIN tb_KeepItemsVersion iv ON iv.ID = r.KeepItemsVersionID JOIN tb_KeepItems i ON i.ID = iv.KeepItemsID
                WHERE r.KeepPlanID = @planID ORDER BY i.KeepItems", new { planID });
        }

        public bool AddInfo(string items, string checkUserID, string confirmUserID, string userID, string checkDate, string keepPlanID)
        {
            // Each element of items adds one row with its own NewID. If any insert affects no row,
            // the whole batch is rolled back and false is returned.
            return DbHelper.ExecuteItems(@"INSERT INTO tb_KeepRecord (ID, KeepPlanID, KeepItemsVersionID, Result, CheckUserID, ConfirmUserID, CheckDate, CreateUserID, CreateTime)
                VALUES (@NewID, @keepPlanID, @ID, @Result, @checkUserID, @confirmUserID, @checkDate, @userID, NOW())", items,
                new { keepPlanID, checkUserID, confirmUserID, checkDate, userID });
        }

        public bool UpdateInfo(string items, string checkUserID, string confirmUserID, string userID, string checkDate, string keepPlanID)
        {
            // Rows are matched by plan and item link. An item with no existing record updates
            // nothing, which makes ExecuteItems roll back every item and return false.
            return DbHelper.ExecuteItems(@"UPDATE tb_KeepRecord SET Result = @Result, CheckUserID = @checkUserID, ConfirmUserID = @confirmUserID,
                CheckDate = @checkDate, UpdateUserID = @userID, UpdateTime = NOW() WHERE KeepPlanID = @keepPlanID AND KeepItemsVersionID = @ID", items,
                new { keepPlanID, checkUserID, confirmUserID, checkDate, userID });
        }
    }
}
