/*
 * Integration tests for the injection-moulding pages: plans, shift records, waste records, down
 * records, bad-part searches and barcode reports. Each test talks to the running site as an
 * administrator through `site.Handler`, `site.WebMethod` and `site.GetBytes`. It seeds or reads
 * rows directly through `Site.Execute` and `Site.Scalar`. Every test instance first inserts its
 * own station row, so the filters that each test applies by StationID only see that test's data.
 * The usual sequence is: create through SaveInfo, read the new key back from the table, edit with
 * that key, check the JSON list, then delete.
 */
using System;
using Xunit;

namespace MESWebSite.Tests
{
    public class InjectionTests
    {
        private readonly Site site = Site.Admin();
        /// <summary>
        /// xUnit builds a new instance of the class for every test. The station ID is therefore
        /// fresh for each test, and no test's totals include another test's rows.
        /// </summary>
        private readonly string station = Guid.NewGuid().ToString();
        /// <summary>
        /// This is local time in MySQL DATETIME text form. Rows stamped with it count as created
        /// today, which the barcode test relies on when it queries without a start time.
        /// </summary>
        private readonly string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public InjectionTests()
        {
            // The station must exist before any handler call, because the plans, records and
            // reports below are all looked up by this StationID.
            Site.Execute("INSERT INTO tb_Station (StationID, StationNo) VALUES (@station, @no)", new { station, no = Site.Unique("S") });
        }

        /// <summary>
        /// This reads back the single key that a handler just generated for this test's station. It
        /// works only while the station owns exactly one matching row.
        /// </summary>
        private string Key(string sql) { return Site.Scalar<string>(sql, new { station }); }

        [Fact]
        public void PlansKeepStationCountersAndComputeTheirTimes()
        {
            // These plastic settings are what GetEndTime computes from: CycleTime 30 and
            // OpenDebugTime 10 for part P1 on this station.
            Site.Execute("INSERT INTO tb_Plastic (ID, StockNo, PartNo, StationID, CycleTime, OpenDebugTime) VALUES (UUID(), 'K1', 'P1', @station, 30, 10)", new { station });
            // With PlanCount 100 and BeginTime 08:00, the expected end is exactly one hour later.
            // A comma list "P1,P2" still finds the P1 row.
            Assert.Equal("2026-05-01 09:00:00", site.Handler("InjectionPlanHandler", "GetEndTime", new { StationID = station, BeginTime = "2026-05-01 08:00:00", PartNo = "P1,P2", PlanCount = "100" }));
            // No plastic row exists for P9, so the handler has nothing to compute from and answers
            // with an empty string rather than an error.
            Assert.Equal("", site.Handler("InjectionPlanHandler", "GetEndTime", new { StationID = station, BeginTime = "2026-05-01 08:00:00", PartNo = "P9", PlanCount = "100" }));

            var plan = new { InjectionPlanID = "0", StationID = station, BeginTime = "2026-05-01 08:00:00", StockNo = "K1", PlanCount = "100", EndTime = "2026-05-01 09:00:00",
                RealCycle = "30.5", PartNo = "P1", workClass = "白班", JK_Weight = "12.5", Waste_Weight = "3", ProductNature = "量产" };
            // An InjectionPlanID of "0" makes SaveInfo insert a new plan instead of updating one.
            Assert.Equal("true", site.Handler("InjectionPlanHandler", "SaveInfo", plan));
            string id = Key("SELECT InjectionPlanID FROM tb_InjectionPlan WHERE StationID = @station");
            // After the plan is saved, GetStartTime for the station returns that plan's EndTime,
            // so the next plan would start where this one ends.
            Assert.Equal("2026-05-01 09:00:00", site.Handler("InjectionPlanHandler", "GetStartTime", new { StationID = station }));
            // CompleteCount is set behind the handler's back. The edit below must leave it at 7,
            // which the list assertion then checks.
            Site.Execute("UPDATE tb_InjectionPlan SET CompleteCount = 7 WHERE InjectionPlanID = @id", new { id });

            Assert.Equal("true", site.Handler("InjectionPlanHandler", "SaveInfo", new { InjectionPlanID = id, plan.StationID, plan.BeginTime, plan.StockNo, PlanCount = "120",
                plan.EndTime, plan.RealCycle, plan.PartNo, plan.workClass, plan.JK_Weight, plan.Waste_Weight, plan.ProductNature }));
            // SaveInfo2 changes only workClass and the two weights. PlanCount 120 and RealCycle
            // from the previous edit must survive it.
            Assert.Equal("true", site.Handler("InjectionPlanHandler", "SaveInfo2", new { InjectionPlanID = id, workClass = "夜班", JK_Weight = "5", Waste_Weight = "6" }));
            string list = site.Handler("InjectionPlanHandler", "QueryList", new { StationID = station, StockNo = "K1" });
            // RealCycle "30.5" comes back with two decimals, while the weights, PlanCount and
            // CompleteCount come back as whole numbers.
            Assert.Contains("\"PlanCount\":120,\"RealCycle\":30.50,\"JK_Weight\":5,\"Waste_Weight\":6,\"CompleteCount\":7", list);
            Assert.Contains("夜班", list);
            Assert.Contains("\"total\":1", site.Handler("InjectionPlanHandler", "QueryListALL", new { StationID = station, StartTime = "2026-05-01 00:00:00", EndTime = "2026-05-02 00:00:00" }));
            // When only StartTime is given, and it falls after the plan's BeginTime, the plan is
            // excluded.
            Assert.Contains("\"total\":0", site.Handler("InjectionPlanHandler", "QueryListALL", new { StationID = station, StartTime = "2026-05-02 00:00:00" }));
            Assert.Equal("true", site.Handler("InjectionPlanHandler", "DelInfo", new { InjectionPlanID = id }));
        }

        [Fact]
        public void ShiftRecordsAreKeptByDateAndStation()
        {
            // For shift records the insert marker is ID "0", the same as for plans.
            Assert.Equal("true", site.Handler("InjectionRecordHandler", "SaveInfo", new { ID = "0", StationID = station, workClass = "白班", JK_Weight = "4",
                Waste_Weight = "2", RecordDate = "2026-04-01 08:00:00", StockNo = "K1", PartNo = "P1" }));
            string id = Key("SELECT ID FROM tb_Injection_Record WHERE StationID = @station");
            // Editing with the real ID changes JK_Weight from 4 to 9 in place; it does not add a
            // second record.
            Assert.Equal("true", site.Handler("InjectionRecordHandler", "SaveInfo", new { ID = id, StationID = station, workClass = "白班", JK_Weight = "9",
                Waste_Weight = "2", RecordDate = "2026-04-01 08:00:00", StockNo = "K1", PartNo = "P1" }));
            Assert.Contains("\"JK_Weight\":9", site.Handler("InjectionRecordHandler", "QueryList", new { StationID = station, StartTime = "2026-04-01 00:00:00", EndTime = "2026-04-02 00:00:00" }));
            // A start date after RecordDate and no end date filters the record out.
            Assert.Contains("\"total\":0", site.Handler("InjectionRecordHandler", "QueryList", new { StationID = station, StartTime = "2026-04-02 00:00:00" }));
            Assert.Equal("true", site.Handler("InjectionRecordHandler", "DelInfo", new { ID = id }));
        }

        [Fact]
        public void WasteRecordsTakeDecimalWeights()
        {
            string id = Guid.NewGuid().ToString();
            // The waste row is seeded directly, because the handler only edits existing rows by
            // ID.
            Site.Execute("INSERT INTO tb_Product_Injection_w (ID, StationID, StockNo, Qty, CreateTime) VALUES (@id, @station, 'K1', 50, @now)", new { id, station, now });
            // Waste_Weight "abc" is not numeric, yet the save still succeeds.
            Assert.Equal("true", site.Handler("InjectionWasteRecordHandler", "SaveInfo", new { ID = id, RealCycle = "31.25", JK_Weight = "1.5", Waste_Weight = "abc" }));
            // The unparsable weight is stored as 0.0, and the decimals 31.25 and 1.5 keep their
            // fractions.
            Assert.Contains("\"RealCycle\":31.25,\"JK_Weight\":1.5,\"Waste_Weight\":0.0", site.Handler("InjectionWasteRecordHandler", "QueryList", new { StationID = station }));
        }

        [Fact]
        public void DownRecordsAreClassifiedAndSplit()
        {
            string id = Guid.NewGuid().ToString();
            // A single two-hour stop from 08:00 to 10:00 is the record that the steps below
            // classify and then split.
            Site.Execute("INSERT INTO tb_Injection_DownRecord (ID, StationID, StartTime, EndTime) VALUES (@id, @station, '2026-03-01 08:00:00', '2026-03-01 10:00:00')", new { id, station });
            Assert.Contains("维修", site.Handler("InjectionDownRecordHandler", "QueryForComboboxByDownType"));
            Assert.Contains("模具故障", site.Handler("InjectionDownRecordHandler", "QueryForComboboxByDownReason"));
            var edit = new { ID = "0", StationID = station, StartTime = "2026-03-01 08:00:00", EndTime = "2026-03-01 10:00:00", DownType = "维修", DownReason = "设备故障", Des = "", Remark1 = "" };
            // SaveInfo with ID "0" is refused. Down records are only classified here, never
            // created.
            Assert.Equal("false", site.Handler("InjectionDownRecordHandler", "SaveInfo", edit));
            Assert.Equal("true", site.Handler("InjectionDownRecordHandler", "SaveInfo", new { ID = id, edit.StationID, edit.StartTime, edit.EndTime, edit.DownType, edit.DownReason, Des = "d", edit.Remark1 }));

            string segments = "[{\"StartTime\":\"2026-03-01 08:00:00\",\"EndTime\":\"2026-03-01 09:00:00\",\"DownType\":\"维修\",\"DownReason\":\"设备故障\",\"Des\":\"\",\"Remark1\":\"\"},"
                + "{\"StartTime\":\"2026-03-01 09:00:00\",\"EndTime\":\"2026-03-01 10:00:00\",\"DownType\":\"待料\",\"DownReason\":\"缺料\",\"Des\":\"\",\"Remark1\":\"\"}]";
            // updateRecord replaces the stop with the two one-hour segments in datalistBill, each
            // carrying its own DownType and DownReason.
            Assert.Equal("true", site.Handler("InjectionDownRecordHandler", "updateRecord", new { DownRecordID = id, datalistBill = segments }));
            string list = site.Handler("InjectionDownRecordHandler", "QueryList", new { StationID = station, StartTime = "2026-03-01 00:00:00", EndTime = "2026-03-02 00:00:00" });
            // The split leaves two records in the range, and the second one holds the later
            // segment with its own type.
            Assert.Contains("\"total\":2", list);
            Assert.Contains("\"StartTime\":\"2026-03-01 09:00:00\",\"EndTime\":\"2026-03-01 10:00:00\",\"DownType\":\"待料\"", list);
            // An unknown DownRecordID makes updateRecord answer "false".
            Assert.Equal("false", site.Handler("InjectionDownRecordHandler", "updateRecord", new { DownRecordID = "none", datalistBill = segments }));
            // GetDate with an empty list returns an empty string.
            Assert.Equal("", site.WebMethod("InjectionDownRecord.aspx/GetDate", "{\"list\":[]}"));
        }

        [Fact]
        public void BadInjectionSearchesKeepInjectionAndAssemblyApart()
        {
            string code = Site.Unique("BC");
            // The same barcode goes into both the injection and the assembly bad tables, each with
            // a different BadType, so a leak between the two would show up.
            Site.Execute("INSERT INTO tb_BadInjection (ID, BarCode, StationID, BadType, CreateTime) VALUES (UUID(), @code, @station, '缩痕', @now)", new { code, station, now });
            Site.Execute("INSERT INTO tb_ZPBadInjection (ID, BarCode, StationID, BadType, CreateTime) VALUES (UUID(), @code, @station, '划伤', @now)", new { code, station, now });
            Assert.Contains("缩痕", site.Handler("BadInjectionSearchHandler", "QueryList", new { barcode = code, StartTime = "2020-01-01 00:00:00", EndTime = "" }));
            // The assembly search must not return the injection row's BadType.
            Assert.DoesNotContain("缩痕", site.Handler("ZpBadInjectionSearchHandler", "QueryList", new { barcode = code }));
            // The assembly export is read as an xlsx workbook from the raw response bytes.
            var sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(new System.IO.MemoryStream(site.GetBytes("HttpHandlers/ZpBadInjectionSearchHandler.ashx?method=QueryExcel&barcode=" + code))).GetSheetAt(0);
            // Row 1 is the first data row under the header, and column 2 holds BadType; column 3
            // is expected to be empty.
            Assert.Equal("划伤", sheet.GetRow(1).GetCell(2).StringCellValue);
            Assert.Equal("", sheet.GetRow(1).GetCell(3).StringCellValue);
            // The injection export has exactly two physical rows: the header and the single
            // injection row. The assembly row is not included.
            Assert.Equal(2, new NPOI.XSSF.UserModel.XSSFWorkbook(new System.IO.MemoryStream(site.GetBytes("HttpHandlers/BadInjectionSearchHandler.ashx?method=QueryExcel&barcode=" + code))).GetSheetAt(0).PhysicalNumberOfRows);
        }

        [Fact]
        public void BarcodesDefaultToTodayAndRepeatsAreFound()
        {
            string once = Site.Unique("B"), twice = Site.Unique("B"), old = Site.Unique("B");
            // `twice` is inserted two times, and `old` is dated two days before `now`.
            Site.Execute("INSERT INTO tb_BarCode (ID, BarCode, StationID, CreateTime) VALUES (UUID(), @once, @station, @now), (UUID(), @twice, @station, @now),"
                + " (UUID(), @twice, @station, @now), (UUID(), @old, @station, DATE_SUB(@now, INTERVAL 2 DAY))", new { once, twice, old, station, now });
            // When no start time is given, only today's barcodes are listed, so `old` is missing.
            string today = site.Handler("BarCodeReportnHandler", "QueryList", new { StationID = station, rows = 50 });
            Assert.Contains(once, today);
            Assert.DoesNotContain(old, today);
            // An explicit earlier start time brings the older barcode back.
            Assert.Contains(old, site.Handler("BarCodeReportnHandler", "QueryList", new { StationID = station, startTime = "2020-01-01 00:00:00" }));
            // QueryList1 lists barcodes that occur more than once, with their count as Times.
            // `twice` appears with 2 and the single barcode does not appear.
            string repeats = site.Handler("BarCodeReportnHandler", "QueryList1", new { rows = 1000 });
            Assert.Contains("\"BarCode\":\"" + twice + "\",\"Times\":2", repeats);
            Assert.DoesNotContain(once, repeats);
        }
    }
}
