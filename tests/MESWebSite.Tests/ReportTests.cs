/*
 * Tests the downtime, repair, mould-change, material-utilisation, pass-rate and production-record
 * reports, both the JSON web methods and their Excel exports. Each test runs on its own station,
 * created by the constructor, and inserts rows for that station straight into the database. It
 * then asserts on the figures the site returns for that station number. Excel exports are checked
 * through Site.Sheet, with Site.Rows joining each row's cells with '|' and Site.Cell reading a
 * cell by row and column.
 */
using System;
using Xunit;

namespace MESWebSite.Tests
{
    public class ReportTests
    {
        private readonly Site site = Site.Admin();
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh station ID and a
        /// unique station number, and its rows cannot collide with other tests.
        /// </summary>
        private readonly string station = Guid.NewGuid().ToString(), no = Site.Unique("S");

        /// <summary>
        /// ChangeMould is set to 40 so the mould-change report can be checked to echo the station's
        /// value alongside the measured downtime.
        /// </summary>
        public ReportTests()
        {
            Site.Execute("INSERT INTO tb_Station (StationID, StationNo, ChangeMould) VALUES (@station, @no, 40)", new { station, no });
        }

        /// <summary>
        /// Inserts one downtime record for this test's station. Start and end are literal
        /// timestamps, and the down type picks which report counts the record.
        /// </summary>
        private void Down(string type, string start, string end)
        {
            Site.Execute("INSERT INTO tb_Injection_DownRecord (ID, StationID, StartTime, EndTime, DownType) VALUES (UUID(), @station, @start, @end, @type)",
                new { station, start, end, type });
        }

        [Fact]
        public void DowntimeIsCutAtTheDayAndCountedPerMonth()
        {
            // This stop crosses midnight, so the day report must split it: 60 minutes fall on
            // 02-10 and 60 on 02-11.
            Down("维修", "2026-02-10 23:00:00", "2026-02-11 01:00:00");
            Down("维修", "2026-02-10 08:00:00", "2026-02-10 08:30:00");
            // Day 02-10 is 60 minutes from the overnight stop plus 30 from the 08:00 stop, which
            // gives 90.
            Assert.Contains("{\"StationNo\":\"" + no + "\",\"DownType\":\"维修\",\"DownMinutes\":90.0}", site.WebMethod("InjectionDownDay.aspx/GetDate", "{\"StartTime\":\"2026-02-10\"}"));
            // The month report takes its month from any date in it (02-20 here), and adds 120 + 30
            // = 150 minutes for the two records.
            Assert.Contains("\"StationNo\":\"" + no + "\",\"DownType\":\"维修\",\"DownMinutes\":150.0", site.WebMethod("InjectionDownMonth.aspx/GetDate", "{\"StartTime\":\"2026-02-20\"}"));
            Assert.Contains("\"DownTimes\":2", site.WebMethod("InjectionDownMonthTimes.aspx/GetDate", "{\"StartTime\":\"2026-02-01\"}"));
            // An empty StartTime must return an empty body rather than a JSON list.
            Assert.Equal("", site.WebMethod("InjectionDownDay.aspx/GetDate", "{\"StartTime\":\"\"}"));

            var day = site.Sheet("HttpHandlers/InjectionDownDayHandler.ashx?method=QueryExcel&StartTime=2026-02-11");
            // Row 0 of the export is the header row, and column 2 holds the downtime-minutes
            // title.
            Assert.Equal("停机时长(分钟)", Site.Cell(day, 0, 2));
            // Only the part after midnight, 60 minutes, counts on 02-11.
            Assert.Contains(no + "|维修|60.0", string.Join(";", Site.Rows(day)));
            Assert.Contains(no + "|维修|150.0", string.Join(";", Site.Rows(site.Sheet("HttpHandlers/InjectionDownMonthHandler.ashx?method=QueryExcel&StartTime=2026-02-01"))));
            Assert.Contains(no + "|维修|2", string.Join(";", Site.Rows(site.Sheet("HttpHandlers/InjectionDownMonthTimesHandler.ashx?method=QueryExcel&StartTime=2026-02-01"))));
        }

        [Fact]
        public void RepairAndMouldChangeRecordsComeFromTheirDownTypes()
        {
            Down("维修", "2026-01-10 08:00:00", "2026-01-10 10:00:00");
            Down("待料", "2026-01-10 11:00:00", "2026-01-10 12:00:00");
            // The 待料 record falls in the same window and must be left out, because only 维修 records
            // make up the repair list.
            string repairs = site.WebMethod("RepairRecord.aspx/GetDate", "{\"StartTime\":\"2026-01-10 00:00:00\",\"EndTime\":\"2026-01-10 23:59:59\"}");
            Assert.Contains("\"DownMinutes\":120.0", repairs);
            Assert.DoesNotContain("2026-01-10 11:00:00", repairs);
            // The export range 07:00–09:00 only overlaps the 08:00–10:00 repair, yet the full 120
            // minutes are reported, so records are not clipped to the query range.
            Assert.Equal("120.0", Site.Cell(site.Sheet("HttpHandlers/RepairRecordHandler.ashx?method=QueryExcel&StartTime=2026-01-10 07:00:00&EndTime=2026-01-10 09:00:00"), 1, 3));

            string mould = Guid.NewGuid().ToString(), stock = Site.Unique("K"), product = Guid.NewGuid().ToString();
            // Links a mould to a product by stock number, and gives the station a plan starting at
            // 09:00, after the 08:00–08:45 change. ModelNo is set to the stock number, so both
            // fields in the result carry the same value.
            Site.Execute("INSERT INTO tb_ModelInfo (ID, ModelNo) VALUES (@mould, @stock); INSERT INTO tb_Product (ProductID, StockNo) VALUES (@product, @stock);"
                + " INSERT INTO tb_Model_Product (ID, ProuctID, ModelID) VALUES (UUID(), @product, @mould);"
                + " INSERT INTO tb_InjectionPlan (InjectionPlanID, StationID, BeginTime, StockNo) VALUES (UUID(), @station, '2026-01-12 09:00:00', @stock)",
                new { mould, stock, product, station });
            Down("换模", "2026-01-12 08:00:00", "2026-01-12 08:45:00");
            string body = "{\"StartTime\":\"2026-01-12 00:00:00\",\"EndTime\":\"2026-01-12 23:59:59\",\"ModelId\":\"" + mould + "\"}";
            // 45 minutes of downtime, the station's ChangeMould of 40, and the stock number taken
            // from the station's plan.
            Assert.Contains("\"DownMinutes\":45.0,\"ChangeMould\":40,\"StockNo\":\"" + stock + "\",\"ModelNo\":\"" + stock, site.WebMethod("ModelChangeRecord.aspx/GetDate", body));
            // An unknown ModelId filters everything out and yields an empty JSON array.
            Assert.Equal("[]", site.WebMethod("ModelChangeRecord.aspx/GetDate", body.Replace(mould, Guid.NewGuid().ToString())));
            Assert.Equal(stock, Site.Cell(site.Sheet("HttpHandlers/ModelChangeRecordHandler.ashx?method=QueryExcel&StartTime=2026-01-12&EndTime=2026-01-13&ModelId=" + mould), 1, 6));
        }

        [Fact]
        public void MaterialUtilisationWeighsPartsAgainstSprueAndWaste()
        {
            // Each part weighs 100 in tb_Plastic, so the rate is part weight over part + JK +
            // waste weight. On 02-15 that is 6×100 = 600 over 720, or 83.33. On 02-16 it is 400
            // over 500, or 80.00.
            Site.Execute("INSERT INTO tb_Plastic (ID, StockNo, StationID, Weight) VALUES (UUID(), 'KM', @station, 100);"
                + " INSERT INTO tb_Product_Injection_w (ID, StationID, StockNo, Qty, JK_Weight, Waste_Weight, CreateTime) VALUES"
                + " (UUID(), @station, 'KM', 6, 100, 20, '2026-02-15 10:00:00'), (UUID(), @station, 'KM', 4, 70, 30, '2026-02-16 10:00:00')", new { station });
            Assert.Contains("\"Qty\":6,\"PartWeight\":600,\"JK_Weight\":100.0,\"Waste_Weight\":20.0,\"Rate\":83.33", site.WebMethod("MaterialAvailabilityDay.aspx/GetDate", "{\"StartTime\":\"2026-02-15\"}"));
            // The month adds both days: 1000 over 1000 + 170 + 50 = 1220, which gives 81.97.
            Assert.Contains("\"Rate\":81.97", site.WebMethod("MaterialAvailabilityMonth.aspx/GetDate", "{\"StartTime\":\"2026-02-01\"}"));
            string bar = site.WebMethod("MaterialAvailabilityDay.aspx/GetBarDate", "{\"StartTime\":\"2026-02-16\"}");
            Assert.Contains("\"" + no + "\"", bar);
            // The bar data carries the rate as a string formatted with two decimals.
            Assert.Contains("\"80.00\"", bar);
            Assert.Contains("\"" + no + "\"", site.WebMethod("MaterialAvailabilityMonth.aspx/GetBarDate", "{\"StartTime\":\"2026-02-01\"}"));
            Assert.Contains(no + "|10|1000|170|50|81.97", string.Join(";", Site.Rows(site.Sheet("HttpHandlers/MaterialAvailabilityMonthHandler.ashx?method=QueryExcel&StartTime=2026-02-01"))));
            Assert.Contains(no + "|4|400|70|30|80.00", string.Join(";", Site.Rows(site.Sheet("HttpHandlers/MaterialAvailabilityDayHandler.ashx?method=QueryExcel&StartTime=2026-02-16"))));
        }

        [Fact]
        public void PassRateIsGoodOverCompletedAndZeroWithoutOutput()
        {
            string idle = Guid.NewGuid().ToString(), idleNo = Site.Unique("S");
            // Two plans on 06-03 add up to 300 completed and 30 bad, so (300 − 30) / 300 = 90.00.
            // The idle station has zero output and must report 0.00 instead of failing on the
            // division.
            Site.Execute("INSERT INTO tb_Station (StationID, StationNo) VALUES (@idle, @idleNo);"
                + " INSERT INTO tb_InjectionPlan (InjectionPlanID, StationID, BeginTime, CompleteCount, BadCount) VALUES"
                + " (UUID(), @station, '2026-06-03 08:00:00', 200, 10), (UUID(), @station, '2026-06-03 20:00:00', 100, 20), (UUID(), @idle, '2026-06-03 08:00:00', 0, 0)",
                new { station, idle, idleNo });
            string day = site.WebMethod("QualifiedDay.aspx/GetDate", "{\"StartTime\":\"2026-06-03\"}");
            var json = new System.Net.Http.StringContent("{\"StartTime\":\"2026-06-03\"}", System.Text.Encoding.UTF8, "application/json");
            // A fresh client with no login gets a redirect (302), not data, from the web method.
            Assert.Equal(System.Net.HttpStatusCode.Found, new Site().Send("Manage/QualifiedDay.aspx/GetDate", json).StatusCode);
            Assert.Contains("\"CompleteCount\":300,\"BadCount\":30,\"Rate\":90.00", day);
            Assert.Contains(idleNo + "\",\"CompleteCount\":0,\"BadCount\":0,\"Rate\":0.00", day);
            Assert.Contains("\"data\":[", site.WebMethod("QualifiedMonth.aspx/GetBarDate", "{\"StartTime\":\"2026-06-01\"}"));
            Assert.Contains("90.00", site.WebMethod("QualifiedDay.aspx/GetBarDate", "{\"StartTime\":\"2026-06-03\"}"));
            // Any day of June (06-30 here) selects the whole month, which includes the 06-03
            // plans.
            Assert.Contains("90.00", site.WebMethod("QualifiedMonth.aspx/GetDate", "{\"StartTime\":\"2026-06-30\"}"));
            Assert.Contains(no + "|300|30|90.00", string.Join(";", Site.Rows(site.Sheet("HttpHandlers/QualifiedDayHandler.ashx?method=QueryExcel&StartTime=2026-06-03"))));
            // The month export also accepts a mid-month date and still covers the 06-03 plans.
            Assert.Contains(no + "|300|30|90.00", string.Join(";", Site.Rows(site.Sheet("HttpHandlers/QualifiedMonthHandler.ashx?method=QueryExcel&StartTime=2026-06-03"))));
        }

        [Fact]
        public void ProductionRecordsListTheStationRuns()
        {
            string stock = Site.Unique("K");
            // The product name is found through the stock number shared by tb_Product and the
            // injection record.
            Site.Execute("INSERT INTO tb_Product (ProductID, StockNo, ProductName) VALUES (UUID(), @stock, '前保险杠');"
                + " INSERT INTO tb_Product_Injection_w (ID, StationID, StockNo, Qty, CreateTime) VALUES (UUID(), @station, @stock, 12, '2026-07-01 10:00:00')", new { stock, station });
            Assert.Contains("\"ProductName\":\"前保险杠\",\"Qty\":12", site.WebMethod("ProductionRecords.aspx/GetDate", "{\"StartTime\":\"2026-07-01 00:00:00\",\"EndTime\":\"2026-07-01 23:59:59\"}"));
            // The export's EndTime of 07-02 takes in the 10:00 record on 07-01.
            Assert.Contains(no + "|" + stock, string.Join(";", Site.Rows(site.Sheet("HttpHandlers/ProductionRecordsHandler.ashx?method=QueryExcel&StartTime=2026-07-01&EndTime=2026-07-02"))));
        }
    }
}
