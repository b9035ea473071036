/*
 * Integration tests for production planning and related reports: line-247 orders and their Excel
 * import, line-247 box records, assembly plans with their export, assembly BOM steps, barcode
 * traceability, the five-screen dashboard tables, and image uploads. Order numbers are built from
 * a date prefix. Each test instance therefore draws a random day far from real data, so numbering
 * starts at 01 for that day. Most tests create rows through the handlers, read the generated IDs
 * back with `Id`, then edit, query and delete them.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace MESWebSite.Tests
{
    public class PlanTests
    {
        private readonly Site site = Site.Admin();
        /// <summary>
        /// The day is random, from 2031-01-01 up to 3000 days later, with the generator seeded from
        /// a new GUID. Instances rarely share a date prefix, so the expectation of "01" as the
        /// first free order number holds.
        /// </summary>
        private readonly DateTime day = new DateTime(2031, 1, 1).AddDays(new Random(Guid.NewGuid().GetHashCode()).Next(3000));

        private static string Id(string sql, object param) { return Site.Scalar<string>(sql, param); }

        [Fact]
        public void Line247PlansNumberTheirOrdersAndShowMismatches()
        {
            string prefix = day.ToString("yyyyMMdd"), date = day.ToString("yyyy-MM-dd");
            // On a day with no plans, the suggested order number is the yyyyMMdd prefix followed
            // by 01.
            Assert.Equal("[{\"OrderNo\":\"" + prefix + "01\"}]", site.Handler("Plan_247Handler", "QueryForComboboxOrderNo", new { StartTime = date }));
            // OrderCount "x" is not numeric, yet the save succeeds.
            Assert.Equal("true", site.Handler("Plan_247Handler", "SaveInfo", new { ID = "0", OrderNo = prefix + "01", Item = "1", PartNo = "P247", OrderCount = "x", Des = "" }));
            // QueryForItem reports the item number for that order.
            Assert.Equal("1", site.Handler("Plan_247Handler", "QueryForItem", new { OrderNo = prefix + "01" }));
            // Once 01 is used, the suggestion moves to 02, while SearchOrderNo lists only the
            // order that actually exists.
            Assert.Contains(prefix + "02", site.Handler("Plan_247Handler", "QueryForComboboxOrderNo", new { StartTime = date }));
            Assert.Equal("[{\"OrderNo\":\"" + prefix + "01\"}]", site.Handler("Plan_247Handler", "SearchOrderNo", new { StartTime = date }));
            string id = Id("SELECT ID FROM tb_Plan_247 WHERE OrderNo = @o", new { o = prefix + "01" });
            // Filtering by the bare date prefix finds the order, and the unparsable count is
            // stored as 0.
            Assert.Contains("\"OrderCount\":0", site.Handler("Plan_247Handler", "QueryList", new { OrderNo = prefix }));
            Assert.Equal("true", site.Handler("Plan_247Handler", "SaveInfo", new { ID = id, OrderNo = prefix + "01", Item = "1", PartNo = "P247", OrderCount = "50", Des = "" }));
            // The counters are set directly so that GetMistake has known inputs.
            Site.Execute("UPDATE tb_Plan_247 SET LyCount = 10, CompleteCount = 6, RepairCount = 1, ScrapCount1 = 1 WHERE ID = @id", new { id });
            Assert.Contains("\"OrderCount\":50,\"Des\":\"\",\"LyCount\":10", site.Handler("Plan_247Handler", "QueryList", new { OrderNo = prefix }));
            // With LyCount 10, CompleteCount 6, RepairCount 1 and ScrapCount1 1, the expected
            // Mistake of 2 equals 10 − 6 − 1 − 1.
            Assert.Contains("\"Mistake\":2", site.Handler("Plan_247Handler", "GetMistake", new { ID = id }));
            Assert.Contains(id, site.Handler("Plan_247Handler", "QueryForCombobox"));
        }

        [Fact]
        public void Line247PlansAreImportedFromAnXlsSheetAndAHeaderAloneIsEmpty()
        {
            string order = day.ToString("yyyyMMdd") + "77", a = Site.Unique("P"), b = Site.Unique("P");
            // The header must match the template. Columns 3 and 4 are blank and the planned
            // quantity sits in column 5.
            object[] header = { "生产计划单号", "序号", "零件号", "", "", "计划数量" };
            var import = new Dictionary<string, string> { { "ImportExcel", "导入Excel" } };
            // Numeric cells are written as doubles (1.0, 40.0) and come back from the list as the
            // integers 1 and 40.
            site.PostBackFile("Manage/Plan_247.aspx", import, "input01", "p.xls",
                Site.Workbook("p.xls", header, new object[] { order, 1.0, a, "", "", 40.0 }, new object[] { order, 2.0, b, "", "", 60.0 }));
            string list = site.Handler("Plan_247Handler", "QueryList", new { OrderNo = order });
            Assert.Contains("\"total\":2", list);
            Assert.Contains("\"Item\":1,\"PartNo\":\"" + a + "\",\"OrderCount\":40", list);
            Assert.Contains("\"Item\":2,\"PartNo\":\"" + b + "\",\"OrderCount\":60", list);
            // A workbook with only the header row is treated as empty.
            Assert.Contains("模板内容为空", site.PostBackFile("Manage/Plan_247.aspx", import, "input01", "p.xls", Site.Workbook("p.xls", header)));
        }

        [Fact]
        public void Line247RecordsFilterEachPartNumberOnItsOwn()
        {
            string box = Site.Unique("BOX");
            // The record has different values in PartNo1 and PartNo2, so a filter applied to the
            // wrong column would be visible.
            Site.Execute("INSERT INTO tb_Record_247 (ID, BoxNo, PartNo1, PartNo2, OrderNo, CreateTime) VALUES (UUID(), @box, 'A1', 'B2', 'O1', NOW())", new { box });
            Assert.Contains(box, site.Handler("Record_247Handler", "QueryList", new { BoxNo = box, PartNo1 = "A1", PartNo2 = "B2", OrderNo = "O1" }));
            // PartNo1 = "B2" matches nothing, even though B2 is in PartNo2.
            Assert.Contains("\"total\":0", site.Handler("Record_247Handler", "QueryList", new { BoxNo = box, PartNo1 = "B2" }));
        }

        [Fact]
        public void AssemblyPlansGetTheirOwnNumbersAndExport()
        {
            string part = Site.Unique("ZP"), date = day.ToString("yyyy-MM-dd");
            var plan = new { ID = "0", PartNo = part, OrderCount = "5", OrderDate = date };
            // A new plan returns a JSON result object with IsSuccess true and an empty Message.
            Assert.Equal("{\"IsSuccess\":true,\"Message\":\"\"}", site.Handler("ZPPlanHandler", "SaveInfo", plan));
            // The identical plan is saved a second time; the list below shows it as item 2 under
            // the same order, not as a duplicate error.
            Assert.Equal("{\"IsSuccess\":true,\"Message\":\"\"}", site.Handler("ZPPlanHandler", "SaveInfo", plan));
            // An unparsable OrderDate makes the handler answer with plain "false" rather than the
            // JSON result.
            Assert.Equal("false", site.Handler("ZPPlanHandler", "SaveInfo", new { ID = "0", PartNo = part, OrderCount = "5", OrderDate = "someday" }));
            string list = site.Handler("ZPPlanHandler", "QueryList", new { PartNo = part, page = 1, rows = 10 });
            // The OrderNo of an assembly plan is the yyyyMMdd form of OrderDate, with no suffix.
            Assert.Contains("\"OrderNo\":\"" + day.ToString("yyyyMMdd") + "\",\"Item\":2", list);
            string id = Id("SELECT ID FROM tb_ZPPlan WHERE PartNo = @part AND Item = 1", new { part });
            Assert.Equal("{\"IsSuccess\":true,\"Message\":\"\"}", site.Handler("ZPPlanHandler", "SaveInfo", new { ID = id, PartNo = part, OrderCount = "7", OrderDate = date }));
            // Editing an ID that does not exist reports "计划不存在".
            Assert.Equal("{\"IsSuccess\":false,\"Message\":\"计划不存在\"}", site.Handler("ZPPlanHandler", "SaveInfo", new { ID = "none", PartNo = part, OrderCount = "7", OrderDate = date }));
            var sheet = site.Sheet("HttpHandlers/ZPPlanHandler.ashx?method=ExportExcel&PartNo=" + part);
            // `Site.Rows` gives one string per sheet row, and the first one must be the header.
            Assert.Equal("计划编号|序号|产品名称|零件编号|计划数量|生产数量|装配日期", string.Join(";", Site.Rows(sheet)).Split(';')[0]);
            // The edited item 1 is exported with an empty product name, count 7, produced 0 and
            // the date.
            Assert.Contains(day.ToString("yyyyMMdd") + "|1||" + part + "|7|0|" + date, string.Join(";", Site.Rows(sheet)));
            Assert.Equal("{\"IsSuccess\":true,\"Message\":\"\"}", site.Handler("ZPPlanHandler", "DelInfo", new { ID = id }));
        }

        [Fact]
        public void AssemblyStepsAreListedInOrder()
        {
            string station = Guid.NewGuid().ToString(), top = Guid.NewGuid().ToString(), a = Guid.NewGuid().ToString(), b = Guid.NewGuid().ToString(), no = Site.Unique("T");
            Site.Execute("INSERT INTO tb_Product (ProductID, PartNo) VALUES (@top, @no), (@a, 'SUB-A'), (@b, 'SUB-B')", new { top, a, b, no });
            // Step 2 is saved before step 1, so the order of QueryForStep cannot just follow
            // insertion order.
            Assert.Equal("true", site.Handler("ZPBomHandler", "SaveInfo", new { ID = "0", StationID = station, ProductID1 = top, ProductID2 = b, MouldNo = "", Step = "2", IsHigh = "0", IsCode = "1", IsPhoto = "0" }));
            Assert.Equal("true", site.Handler("ZPBomHandler", "SaveInfo", new { ID = "0", StationID = station, ProductID1 = top, ProductID2 = a, MouldNo = "", Step = "1", IsHigh = "0", IsCode = "0", IsPhoto = "1" }));
            Assert.Contains("\"PartNo1\":\"" + no + "\",\"PartNo2\":\"SUB-B\"", site.Handler("ZPBomHandler", "QueryList", new { PartNo1 = no, PartNo2 = "SUB-B" }));
            // QueryForStep returns the steps sorted by Step. The IsCode value from the save is
            // returned as IsScanCode.
            Assert.Contains("{\"Step\":1,\"ProductID2\":\"" + a + "\",\"PartNo\":\"SUB-A\",\"ProductName\":null,\"MouldNo\":\"\",\"IsScanCode\":0,\"IsPhoto\":1},{\"Step\":2",
                site.Handler("ZPBomHandler", "QueryForStep", new { stationID = station, ProductID = top }));
            Assert.Equal("true", site.Handler("ZPBomHandler", "DelInfo", new { ID = Id("SELECT ID FROM tb_ZPBom WHERE ProductID2 = @a", new { a }) }));
        }

        [Fact]
        public void TraceabilityListsABarcodeThroughItsProcesses()
        {
            string code = Site.Unique("TR");
            // The barcode is created on 11-01 and stocked in on 11-02, so the two processes have
            // distinct times.
            Site.Execute("INSERT INTO tb_BarCode (ID, BarCode, CreateTime) VALUES (UUID(), @code, '2026-11-01 08:00:00');"
                + " INSERT INTO tb_StockIn (ID, barcode, productInfo, createTime) VALUES (UUID(), @code, '红色，S前保', '2026-11-02 08:00:00')", new { code });
            string list = site.Handler("RetrospectSearchHandler", "QueryList", new { barcode = code, startTime = "2026-11-01 00:00:00", endTime = "2026-11-03 00:00:00" });
            // The barcode row appears as "注塑" with null Info, followed by the stock-in row as
            // "入库", in time order.
            Assert.Contains("\"Process\":\"注塑\",\"Info\":null,\"CreateTime\":\"2026-11-01 08:00:00\"},{\"BarCode\":\"" + code + "\",\"Process\":\"入库\"", list);
        }

        [Fact]
        public void FiveScreenShowsTheLatestDataAndKeepsItsTables()
        {
            string name = Site.Unique("FS");
            // Two rows exist for the table, and the second has the later CreateTime.
            Site.Execute("INSERT INTO tb_Report_FiveScreen (ID, TableName, Categories, DataValue, CreateTime) VALUES (UUID(), @name, 'a,b', '1,2', '2026-11-01 08:00:00'),"
                + " (UUID(), @name, 'a,b', '3,4', '2026-11-02 08:00:00')", new { name });
            // GetDate returns only the newest row, 3,4.
            Assert.Contains("\"DataValue\":\"3,4\"", site.WebMethod("FiveScreen.aspx/GetDate", "{\"TableName\":\"" + name + "\"}"));
            // An unknown table name yields the JSON literal null.
            Assert.Equal("null", site.WebMethod("FiveScreen.aspx/GetDate", "{\"TableName\":\"none\"}"));

            string station = Site.Unique("S");
            // StationNo comes from `Site.Unique`, and that value is used afterwards to find the
            // generated ID.
            Assert.Equal("true", site.Handler("FiveScreenLastHandler", "SaveInfo", new { ID = "0", StationID = "", StationNo = station, UseRate = "90%", PassRate = "98%", Remark1 = "" }));
            string last = Id("SELECT ID FROM tb_Report_FiveScreenLast WHERE StationNo = @station", new { station });
            Assert.Equal("true", site.Handler("FiveScreenLastHandler", "SaveInfo", new { ID = last, StationID = "", StationNo = station, UseRate = "91%", PassRate = "98%", Remark1 = "" }));
            Assert.Contains("\"UseRate\":\"91%\"", site.Handler("FiveScreenLastHandler", "QueryList", new { rows = 100 }));
            Assert.Equal("true", site.Handler("FiveScreenLastHandler", "DelInfo", new { ID = last }));

            var standard = new Dictionary<string, string> { { "ID", "0" }, { "Name", name }, { "LastYear", "95.5" } };
            // All twelve month fields must be sent. Note that September's key is "Sept".
            foreach (string m in new[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sept", "Oct", "Nov", "Dec" }) standard[m] = "96";
            Assert.Equal("true", site.Handler("FiveScreenStandardHandler", "SaveInfo", standard));
            // The values 95.5 and 96 come back with two decimals.
            Assert.Contains("\"Name\":\"" + name + "\",\"LastYear\":95.50,\"Jan\":96.00", site.Handler("FiveScreenStandardHandler", "QueryList", new { rows = 100 }));
            string id = Id("SELECT ID FROM tb_Report_FiveScreenStandard WHERE Name = @name", new { name });
            standard["ID"] = id;
            standard["Dec"] = "99";
            // The edit sends an empty LastYear along with the raised December value, and the save
            // must still succeed.
            standard["LastYear"] = "";
            Assert.Equal("true", site.Handler("FiveScreenStandardHandler", "SaveInfo", standard));
            Assert.Contains("\"Dec\":99.00", site.Handler("FiveScreenStandardHandler", "QueryList", new { rows = 100 }));
            Assert.Equal("true", site.Handler("FiveScreenStandardHandler", "DelInfo", new { ID = id }));
        }

        [Fact]
        public void ImagesAreUploadedKeptAndTooLargeOnesRefused()
        {
            byte[] png = { 137, 80, 78, 71 };
            // A successful upload returns a relative URL under ../images.
            string url = site.Upload("ImgVideoHandler", "photo", "a.png", png);
            // The stored name is 14 digits followed by 32 lowercase hex characters, and it keeps
            // the .png extension.
            Assert.Matches(@"^\.\./images/\d{14}[0-9a-f]{32}\.png$", url);
            // An .aspx name gets "5" from both the photo and the video upload.
            Assert.Equal("5", site.Upload("ImgVideoHandler", "photo", "a.aspx", png));
            Assert.Equal("5", site.Upload("ImgVideoHandler", "video", "a.aspx", png));
            // Dropping the leading "../" gives a site-relative path. The bytes served there must
            // match the upload.
            Assert.Equal(png, site.GetBytes(url.Substring(3)));
            // A video one byte larger than 1 MiB (1024 × 1024 + 1 bytes) gets "3".
            Assert.Equal("3", site.Upload("ImgVideoHandler", "video", "big.mp4", new byte[1024 * 1024 + 1]));
            string name = Site.Unique("IMG");
            Assert.Equal("true", site.Handler("ImgVideoHandler", "SaveInfo", new { Name = name, fileUrl = url, fileType = "img" }));
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // Filtering today's date range finds the saved entry with its name and URL.
            Assert.Contains("\"fileName\":\"" + name + "\",\"fileUrl\":\"" + url + "\"", site.Handler("ImgVideoHandler", "QueryList", new { StartTime = today, EndTime = today, rows = 100 }));
            Assert.Contains("\"total\":0", site.Handler("ImgVideoHandler", "QueryList", new { StartTime = "2020-01-01", EndTime = "2020-01-01" }));
            Assert.Equal("true", site.Handler("ImgVideoHandler", "DelInfo", new { ID = Id("SELECT ID FROM tb_ImgVideo WHERE fileName = @name", new { name }) }));
        }
    }
}
