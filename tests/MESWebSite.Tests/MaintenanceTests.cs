/*
 * Integration tests for equipment maintenance: keep items grouped by level, keep plans, keep
 * versions that bundle items for a device, keep records, device check items, and daily
 * inspections. Each instance inserts its own device. The helpers NewItem and NewVersion create
 * rows through the handlers and read their generated IDs back with `Id`. Later calls refer to
 * those IDs, so creation must come before any edit, query or delete. Versions link items through
 * tb_KeepItemsVersion, and keep records point at those link rows. The version test therefore
 * checks how edits and deletes behave once such a record exists.
 */
using System;
using Xunit;

namespace MESWebSite.Tests
{
    public class MaintenanceTests
    {
        /// <summary>
        /// These are two fixed KeepLevelID values. Items and plans are filed under the first, then
        /// moved to the second, to check that level filters and the grouped tree follow the move.
        /// </summary>
        private const string Level1 = "7d0c1a9e-2b3f-4c5d-8e6f-000000000001", Level2 = "7d0c1a9e-2b3f-4c5d-8e6f-000000000002";
        private readonly Site site = Site.Admin();
        /// <summary>
        /// Each instance gets a new device ID and name, so plan, version and check-item queries by
        /// DeviceID only see this test's rows.
        /// </summary>
        private readonly string device = Guid.NewGuid().ToString(), deviceName = Site.Unique("D");

        public MaintenanceTests()
        {
            Site.Execute("INSERT INTO tb_Device (ID, DeviceNo, DeviceName) VALUES (@device, 'NO1', @deviceName)", new { device, deviceName });
        }

        /// <summary>
        /// This returns the first column of the first row, and that value becomes the key passed
        /// into later handler calls.
        /// </summary>
        private static string Id(string sql, object param) { return Site.Scalar<string>(sql, param); }

        /// <summary>
        /// NewItem saves a keep item under the given level with a name from `Site.Unique`, then
        /// finds it again by that name to get its ID.
        /// </summary>
        private string NewItem(string level)
        {
            string name = Site.Unique("I");
            Assert.Equal("true", site.Handler("KeepItemsHandler", "SaveInfo", new { ID = "0", KeepLevelID = level, KeepItems = name, Des = "" }));
            return Id("SELECT ID FROM tb_KeepItems WHERE KeepItems = @name", new { name });
        }

        /// <summary>
        /// NewVersion creates a version for this instance's device from a comma-separated list of
        /// item IDs. Here the insert marker is an empty ID, not "0". The version is then found
        /// again by device and version text.
        /// </summary>
        private string NewVersion(string version, string items)
        {
            Assert.Equal("true", site.Handler("KeepVersionHandler", "SaveInfo", new { ID = "", KeepItemsID = items, DeviceID = device, Version = version, Description = "v", UserID = Site.AdminID }));
            return Id("SELECT ID FROM tb_KeepVersion WHERE DeviceID = @device AND Version = @version", new { device, version });
        }

        [Fact]
        public void KeepItemsHangUnderTheirLevels()
        {
            string item = NewItem(Level1);
            Assert.Contains("一级保养", site.Handler("KeepLevelHandler", "QueryForCombobox"));
            // Editing moves the item to Level2 and renames it.
            Assert.Equal("true", site.Handler("KeepItemsHandler", "SaveInfo", new { ID = item, KeepLevelID = Level2, KeepItems = "换油", Des = "d" }));
            Assert.Contains("\"KeepItems\":\"换油\",\"Des\":\"d\"", site.Handler("KeepItemsHandler", "QueryList", new { KeepItems = "换油", KeepLevelID = Level2 }));
            // UpdateTime is expected to be filled after the edit.
            Assert.NotNull(Id("SELECT CAST(UpdateTime AS CHAR) FROM tb_KeepItems WHERE ID = @item", new { item }));
            // QueryContentList returns a tree with one node per level and that level's items as
            // children. The moved item must appear under the Level2 node as an id/text pair.
            Assert.Contains("\"text\":\"二级保养\",\"children\":[", site.Handler("KeepItemsHandler", "QueryContentList"));
            Assert.Contains("{\"id\":\"" + item + "\",\"text\":\"换油\"}", site.Handler("KeepItemsHandler", "QueryContentList"));
            Assert.Equal("true", site.Handler("KeepItemsHandler", "DelInfo", new { ID = item }));
        }

        [Fact]
        public void PlansAreFoundByDateRangeOrWithoutOne()
        {
            Assert.Equal("true", site.Handler("KeepPlanHandler", "SaveInfo", new { ID = "0", KeepLevelID = Level1, KeepTime = "2026-10-01", DeviceID = device, Des = "" }));
            string plan = Id("SELECT ID FROM tb_KeepPlan WHERE DeviceID = @device", new { device });
            // A StartTime and EndTime on the same day as KeepTime still include the plan, so both
            // bounds are inclusive by date. The list also joins in the device name.
            Assert.Contains("\"DeviceName\":\"" + deviceName + "\"", site.Handler("KeepPlanHandler", "QueryList", new { DeviceID = device, StartTime = "2026-10-01", EndTime = "2026-10-01" }));
            // Without a date range, the plan is found by level alone.
            Assert.Contains("\"total\":1", site.Handler("KeepPlanHandler", "QueryList", new { DeviceID = device, KeepLevelID = Level1 }));
            Assert.Contains("\"total\":0", site.Handler("KeepPlanHandler", "QueryList", new { DeviceID = device, StartTime = "2026-10-02" }));
            // The edit moves the plan to a new date and level. The filter on 2026-10-03 with
            // Level2 must then find exactly this one plan.
            Assert.Equal("true", site.Handler("KeepPlanHandler", "SaveInfo", new { ID = plan, KeepLevelID = Level2, KeepTime = "2026-10-03", DeviceID = device, Des = "" }));
            Assert.Contains("\"total\":1", site.Handler("KeepPlanHandler", "QueryList", new { DeviceID = device, StartTime = "2026-10-03", EndTime = "2026-10-03", KeepLevelID = Level2 }));
            Assert.Equal("true", site.Handler("KeepPlanHandler", "DelInfo", new { ID = plan }));
        }

        [Fact]
        public void VersionsKeepTheirItemsAndRefuseDuplicates()
        {
            string a = NewItem(Level1), b = NewItem(Level1);
            // Version V1 links two items, a and b.
            string version = NewVersion("V1", a + "," + b);
            // A second V1 for the same device is refused, even with different items.
            Assert.Equal("false", site.Handler("KeepVersionHandler", "SaveInfo", new { ID = "", KeepItemsID = a, DeviceID = device, Version = "V1", Description = "", UserID = Site.AdminID }));
            // The creator comes from the UserID of the first save.
            Assert.Equal(Site.AdminID, Id("SELECT CreateUserID FROM tb_KeepVersion WHERE ID = @version", new { version }));
            Assert.Contains(b, site.Handler("KeepVersionHandler", "QueryCheckList", new { Cid = version }));
            Assert.Contains("\"Version\":\"V1\"", site.Handler("KeepVersionHandler", "QueryList", new { DeviceID = device }));

            // The edit renames the version to V2 and keeps only item a. The empty UserID here is
            // not expected to change CreateUserID.
            Assert.Equal("true", site.Handler("KeepVersionHandler", "SaveInfo", new { ID = version, KeepItemsID = a, DeviceID = device, Version = "V2", Description = "改", UserID = "" }));
            // After the edit, item b is gone from the version's check list, so its link is
            // dropped.
            Assert.DoesNotContain(b, site.Handler("KeepVersionHandler", "QueryCheckList", new { Cid = version }));
            NewVersion("V3", a);
            // Renaming to V3, which NewVersion just created for the same device, is refused as a
            // duplicate.
            Assert.Equal("false", site.Handler("KeepVersionHandler", "SaveInfo", new { ID = version, KeepItemsID = a, DeviceID = device, Version = "V3", Description = "", UserID = "" }));

            // The combobox lists only versions that have been opened. A new version is absent
            // until OpenInfo and gone again after CloseInfo.
            Assert.Equal("[]", site.Handler("KeepVersionHandler", "QueryForCombobox", new { d_id = device }));
            Assert.Equal("true", site.Handler("KeepVersionHandler", "OpenInfo", new { ID = version }));
            Assert.Contains("\"Version\":\"V2\"", site.Handler("KeepVersionHandler", "QueryForCombobox", new { d_id = device }));
            Assert.Equal("true", site.Handler("KeepVersionHandler", "CloseInfo", new { ID = version }));
            Assert.Equal("[]", site.Handler("KeepVersionHandler", "QueryForCombobox", new { d_id = device }));

            // A keep record is attached to each of this version's item links to simulate
            // maintenance that has already been done.
            Site.Execute("INSERT INTO tb_KeepRecord (ID, KeepItemsVersionID) SELECT UUID(), ID FROM tb_KeepItemsVersion WHERE VersionID = @version", new { version });
            // Once a record uses the version, edits are refused. Deleting still succeeds, and it
            // removes the version's item links as well.
            Assert.Equal("false", site.Handler("KeepVersionHandler", "SaveInfo", new { ID = version, KeepItemsID = a, DeviceID = device, Version = "V2", Description = "", UserID = "" }));
            Assert.Equal("true", site.Handler("KeepVersionHandler", "DelInfo", new { ID = version }));
            Assert.Equal(0, Site.Scalar<int>("SELECT COUNT(*) FROM tb_KeepItemsVersion WHERE VersionID = @version", new { version }));
        }

        [Fact]
        public void KeepRecordsHoldOneResultPerItemOfTheLevel()
        {
            string a = NewItem(Level1), other = NewItem(Level2);
            // Version R1 mixes a Level1 item with a Level2 item so that the level filter in
            // GetDate can be seen.
            string version = NewVersion("R1", a + "," + other);
            string plan = Guid.NewGuid().ToString();
            // The web method takes its arguments as a JSON object whose names match the
            // parameters, here VersionID, KeepTime, DeviceID and KeepLevelID.
            string args = "{\"VersionID\":\"" + version + "\",\"KeepTime\":\"2026-10-05\",\"DeviceID\":\"" + device + "\",\"KeepLevelID\":\"" + Level1 + "\"}";
            string items = site.WebMethod("KeepRecord.aspx/GetDate", args);
            string itemVersion = Id("SELECT ID FROM tb_KeepItemsVersion WHERE VersionID = @version AND KeepItemsID = @a", new { version, a });
            Assert.Contains("\"ID\":\"" + itemVersion + "\"", items);
            // The Level2 item's link row is left out, because only items of the requested level
            // come back.
            Assert.DoesNotContain(Id("SELECT ID FROM tb_KeepItemsVersion WHERE KeepItemsID = @other", new { other }), items);
            // The plan ID is random, so no record exists for it yet and the lookup gives an empty
            // array.
            Assert.Equal("[]", site.WebMethod("KeepRecord.aspx/GetRecordDate", "{\"PlanID\":\"" + plan + "\"}"));

            // CommonlyInspection is a JSON array of link-row IDs, each with its Result.
            var record = new { CommonlyInspection = "[{\"ID\":\"" + itemVersion + "\",\"Result\":\"正常\"}]", CheckUserID = Site.AdminID, ConfirmUserID = Site.AdminID,
                CheckDate = "2026-10-05", KeepPlanID = plan, UserID = Site.AdminID };
            Assert.Equal("true", site.Handler("KeepRecordHandler", "AddInfo", record));
            Assert.Contains("\"Result\":\"正常\"", site.WebMethod("KeepRecord.aspx/GetRecordDate", "{\"PlanID\":\"" + plan + "\"}"));
            // EditInfo finds the record by KeepPlanID and replaces the result with the new one.
            Assert.Equal("true", site.Handler("KeepRecordHandler", "EditInfo", new { CommonlyInspection = record.CommonlyInspection.Replace("正常", "异常"),
                record.CheckUserID, record.ConfirmUserID, record.CheckDate, record.KeepPlanID, record.UserID }));
            Assert.Contains("\"Result\":\"异常\"", site.WebMethod("KeepRecord.aspx/GetRecordDate", "{\"PlanID\":\"" + plan + "\"}"));
            // A second AddInfo for the same plan, with an empty inspection list, is refused.
            Assert.Equal("false", site.Handler("KeepRecordHandler", "AddInfo", new { CommonlyInspection = "[]", record.CheckUserID, record.ConfirmUserID, record.CheckDate, record.KeepPlanID, record.UserID }));
        }

        [Fact]
        public void CheckItemsBelongToTheirDevice()
        {
            string content = Site.Unique("C");
            Assert.Equal("true", site.Handler("CheckItemHandler", "SaveInfo", new { ID = "0", DeviceID = device, CheckContent = content, Standard = "无漏油", Way = "目视", Cycle = "日", CheckVersion = "1" }));
            string id = Id("SELECT ID FROM tb_CheckItem WHERE CheckContent = @content", new { content });
            // The edit changes Standard and CheckVersion on the same row.
            Assert.Equal("true", site.Handler("CheckItemHandler", "SaveInfo", new { ID = id, DeviceID = device, CheckContent = content, Standard = "无渗漏", Way = "目视", Cycle = "日", CheckVersion = "2" }));
            Assert.Contains("\"Standard\":\"无渗漏\"", site.Handler("CheckItemHandler", "QueryList", new { CheckContent = content, DeviceID = device }));
            Assert.Contains(content, site.Handler("CheckItemHandler", "QueryForCombobox"));
            // QueryContentList by device returns exactly this one item as an id/text pair, because
            // the device belongs to this test instance.
            Assert.Equal("[{\"id\":\"" + id + "\",\"text\":\"" + content + "\"}]", site.Handler("CheckItemHandler", "QueryContentList", new { DeviceID = device }));
            Assert.Equal("true", site.Handler("CheckItemHandler", "DelInfo", new { ID = id }));
        }

        [Fact]
        public void DailyChecksAreRecordedPerVersionAndDate()
        {
            string version = Guid.NewGuid().ToString(), daily = Guid.NewGuid().ToString(), weekly = Guid.NewGuid().ToString();
            // The setup seeds one daily and one weekly check item, an active inspection version
            // (IsUseing 1) and two inspection rows. Each inspection row reuses its check item's
            // GUID as its own ID.
            Site.Execute(@"INSERT INTO tb_CheckItem (ID, DeviceID, CheckContent, Cycle) VALUES (@daily, @device, '油位', '日'), (@weekly, @device, '皮带', '周');
                INSERT INTO tb_CommonlyInspectionVersion (ID, DeviceID, Version, IsUseing) VALUES (@version, @device, 'C1', 1);
                INSERT INTO tb_CommonlyInspection (ID, VersionID, InspectionContentID) VALUES (@daily, @version, @daily), (@weekly, @version, @weekly)",
                new { daily, weekly, version, device });
            Assert.Contains(deviceName, site.WebMethod("CommonlyInspection.aspx/QueryOne", "{\"DeviceID\":\"" + device + "\"}"));
            // QueryCheckList lists every item of the version, whatever its Cycle.
            Assert.Contains(weekly, site.Handler("CommonlyInspectionHandler", "QueryCheckList", new { Cid = version }));
            // GetDate with CheckType "日" returns only the items whose Cycle is "日", so the weekly
            // item is left out.
            string items = site.WebMethod("CommonlyInspection.aspx/GetDate", "{\"VersionID\":\"" + version + "\",\"CheckDate\":\"2026-10-06\",\"CheckType\":\"日\"}");
            Assert.Contains("油位", items);
            Assert.DoesNotContain("皮带", items);

            var check = new { CommonlyInspection = "[{\"ID\":\"" + daily + "\",\"Result\":\"OK\"}]", CheckUserID = Site.AdminID, ConfirmUserID = Site.AdminID,
                CheckDate = "2026-10-06", CheckType = "日", ErrMes = "", UserID = Site.AdminID };
            // Before AddInfo, there is no report for that version and date.
            Assert.Equal("[]", site.WebMethod("CommonlyInspection.aspx/GetReportDate", "{\"VersionID\":\"" + version + "\",\"CheckDate\":\"2026-10-06\"}"));
            Assert.Equal("true", site.Handler("CommonlyInspectionHandler", "AddInfo", check));
            // EditInfo locates the entry by CheckDate and CheckType, and replaces its results and
            // ErrMes.
            Assert.Equal("true", site.Handler("CommonlyInspectionHandler", "EditInfo", new { CommonlyInspection = check.CommonlyInspection.Replace("OK", "NG"),
                check.CheckUserID, check.ConfirmUserID, check.CheckDate, check.CheckType, ErrMes = "漏油", check.UserID }));
            Assert.Contains("\"CheckContent\":\"油位\",\"Result\":\"NG\"", site.WebMethod("CommonlyInspection.aspx/GetReportDate", "{\"VersionID\":\"" + version + "\",\"CheckDate\":\"2026-10-06\"}"));
            // The list joins the version text and shows a null Description, because the seeded
            // version has none.
            Assert.Contains("\"Version\":\"C1\",\"Description\":null,\"CheckUserID\":\"" + Site.AdminID + "\",\"ConfirmUserID\":\"" + Site.AdminID + "\",\"CheckType\":\"日\",\"ErrMes\":\"漏油\"",
                site.Handler("CommonlyInspectionHandler", "QueryList", new { DeviceID = device, CheckDate = "2026-10-06" }));
            // Editing a date that has no entry is refused.
            Assert.Equal("false", site.Handler("CommonlyInspectionHandler", "EditInfo", new { check.CommonlyInspection, check.CheckUserID, check.ConfirmUserID, CheckDate = "2026-10-07", check.CheckType, check.ErrMes, check.UserID }));
            // The version page is expected to carry the admin's user ID in a form field value.
            Assert.Contains("value=\"" + Site.AdminID + "\"", site.Get("Manage/CommonlyInspectionVersion.aspx"));
        }
    }
}
