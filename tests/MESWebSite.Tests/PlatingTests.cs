/*
 * Tests the plating inspection, polish and scrap, first-pass trend, repair, appearance analysis
 * and stock-in reports. Inspection rows are written straight into tb_InspectResult, and the
 * reports are read back through handler lists, page web methods and Excel downloads. All rows in
 * one test instance share a unique product, so each report's per-product figures count only that
 * test's rows. Each ratio assertion is checked against hand-counted inspected and matching
 * barcodes.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using Xunit;

namespace MESWebSite.Tests
{
    public class PlatingTests
    {
        private readonly Site site = Site.Admin();
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets a fresh product value and its
        /// rows never mix with another test's rows.
        /// </summary>
        private readonly string product = Site.Unique("P");

        /// <summary>
        /// Inserts one inspection row. The database creates the ID, and shift and production option
        /// are fixed. A null info falls back to the test's product. The parameter order is reason,
        /// then damn, which becomes damnPosition.
        /// </summary>
        private void Inspect(string barcode, string times, string result, string time, string side = "A侧", string info = null, string reason = "", string damn = "", string position = "上支架")
        {
            Site.Execute(@"INSERT INTO tb_InspectResult (ID, barcode, side, position, workClass, productInfo, productOption, inspectResult, damnPosition, reason, InspectTimes, createTime)
                VALUES (UUID(), @barcode, @side, @position, '白班', @info, '量产', @result, @damn, @reason, @times, @time)",
                new { barcode, side, position, info = info ?? product, result, damn, reason, times, time });
        }

        [Fact]
        public void InspectionsAreGroupedPerBarcodeAndExported()
        {
            string code = Site.Unique("BC");
            Inspect(code, "1", "抛光", "2026-09-01 08:00:00");
            Inspect(code, "2", "合格", "2026-09-01 09:00:00");
            // Both inspections of one barcode come back as one row, with each inspection's fields
            // suffixed by its InspectTimes number (_1, _2). The result filter still matches this
            // barcode because one of its inspections has that result.
            string list = site.Handler("PlatingInspectionHandler", "QueryList", new { barCode = code, StartTime = "2026-09-01 00:00:00", position = "上支架", inspectResult = "合格" });
            Assert.Contains("\"inspectResult_1\":\"抛光\",\"damnPosition_1\":\"\",\"reason_1\":\"\",\"createTime_1\":\"2026-09-01 08:00:00\",\"inspectResult_2\":\"合格\"", list);
            // No inspection of this barcode has that result, so the total is 0.
            Assert.Contains("\"total\":0", site.Handler("PlatingInspectionHandler", "QueryList", new { barCode = code, inspectResult = "报废" }));
            var sheet = site.Sheet("HttpHandlers/PlatingInspectionHandler.ashx?method=QueryExcel&barCode=" + code);
            // The export uses the same grouping. Row 0 holds the headers, row 1 column 0 holds the
            // barcode, and column 13 holds the second inspection's time.
            Assert.Equal("三次时间", Site.Cell(sheet, 0, 17));
            Assert.Equal(code, Site.Cell(sheet, 1, 0));
            Assert.Equal("2026-09-01 09:00:00", Site.Cell(sheet, 1, 13));
        }

        [Fact]
        public void PolishAndScrapAreSharesOfInspectedParts()
        {
            string b = Site.Unique("B");
            Inspect(b + "1", "1", "抛光", "2026-09-02 08:00:00");
            Inspect(b + "1", "2", "合格", "2026-09-02 09:00:00");
            Inspect(b + "2", "1", "合格", "2026-09-02 08:00:00");
            Inspect(b + "3", "1", "报废", "2026-09-02 08:00:00");
            Inspect(b + "4", "1", "抛光", "2026-09-02 08:00:00");
            Inspect(b + "5", "1", "报废", "2026-09-02 08:00:00", "B侧");
            string body = "{\"StartTime\":\"2026-09-02 00:00:00\",\"EndTime\":\"2026-09-02 23:59:59\",\"side\":\"A侧\"}";
            // On side A there are four barcodes, b1 to b4, and each counts once even though b1 has
            // two inspections. The polish result appears on b1 (first pass) and b4, so 2/4 =
            // 50.00. The scrap result appears only on b3, so 1/4 = 25.00. b5 is on side B and is
            // left out.
            Assert.Contains("{\"productInfo\":\"" + product + "\",\"InspectCount\":4,\"ResultCount\":2,\"Rate\":50.00}", site.WebMethod("PlatingPolish.aspx/GetDate", body));
            Assert.Contains("{\"productInfo\":\"" + product + "\",\"InspectCount\":4,\"ResultCount\":1,\"Rate\":25.00}", site.WebMethod("PlatingScrap.aspx/GetDate", body));
            // With an empty side, b5 is included: 5 barcodes, with scrap on b3 and b5, so 2/5 =
            // 40.00.
            Assert.Contains("\"InspectCount\":5,\"ResultCount\":2,\"Rate\":40.00", site.WebMethod("PlatingScrap.aspx/GetDate", body.Replace("A侧", "")));
            string query = "?method=QueryExcel&StartTime=2026-09-02&EndTime=2026-09-03&side=A侧";
            // The Excel queries pass date-only bounds with the end on the next day, so the whole
            // inspection day is covered. Column 3 of row 1 holds the rate as text.
            Assert.Equal("50.00", Site.Cell(site.Sheet("HttpHandlers/PlatingPolishHandler.ashx" + query), 1, 3));
            Assert.Equal("25.00", Site.Cell(site.Sheet("HttpHandlers/PlatingScrapHandler.ashx" + query), 1, 3));
        }

        [Fact]
        public void TrendGivesFirstPassRatePerProductAndDay()
        {
            string b = Site.Unique("B"), other = product + "X";
            Inspect(b + "1", "1", "合格", "2026-09-03 08:00:00");
            Inspect(b + "2", "1", "抛光", "2026-09-03 09:00:00");
            Inspect(b + "2", "2", "合格", "2026-09-03 10:00:00");
            Inspect(b + "3", "1", "合格", "2026-09-04 08:00:00");
            Inspect(b + "4", "1", "合格", "2026-09-04 08:00:00", "A侧", other);
            string json = site.WebMethod("QualifiedTrendExcel.aspx/GetDate", "{\"StartTime\":\"2026-09-03\",\"EndTime\":\"2026-09-05\",\"side\":\"A侧\",\"product\":\"" + product + "\"}");
            // On the first day b1 passes at once, while b2 fails its first inspection and passes
            // its second, so only b1 counts as a first pass: 1/2 = 50.00. On the second day b3
            // passes alone: 1/1 = 100.00. b4 belongs to the other product.
            Assert.Contains("{\"productInfo\":\"" + product + "\",\"Day\":\"2026-09-03\",\"InspectCount\":2,\"PassCount\":1,\"Rate\":50.00}", json);
            // This export takes the side in a parameter named position.
            var sheet = site.Sheet("HttpHandlers/QualifiedTrendExcelHandler.ashx?method=QueryExcel&StartTime=2026-09-03&EndTime=2026-09-05&position=A侧&product=" + product);
            // Each day becomes a column: row 0 column 3 is the second day's header, and row 2
            // holds the product's daily rates.
            Assert.Equal("2026-09-04", Site.Cell(sheet, 0, 3));
            Assert.Equal("50.00", Site.Cell(sheet, 2, 2));
            Assert.Equal("100.00", Site.Cell(sheet, 2, 3));
            // The export also lists a row for the other product. Its cell for the first day is
            // empty because it has no inspections then.
            Assert.Equal(other, Site.Cell(sheet, 3, 0));
            Assert.Equal("", Site.Cell(sheet, 3, 2));
            Assert.Equal(2, sheet.NumMergedRegions);
            // Every inserted row is on side A, so the side B export has only its header row and
            // LastRowNum is 0.
            Assert.Equal(1, site.Sheet("HttpHandlers/QualifiedTrendExcelHandler.ashx?method=QueryExcel&StartTime=2026-09-03&EndTime=2026-09-05&position=B侧&product=" + product).LastRowNum + 1);
        }

        [Fact]
        public void RepairsAreTheLaterInspections()
        {
            string code = Site.Unique("BC");
            Inspect(code, "1", "抛光", "2026-09-05 08:00:00");
            Inspect(code, "2", "合格", "2026-09-05 09:00:00");
            // Only inspections after the first are listed as repairs: InspectTimes "2" with a pass
            // appears, and the first inspection's polish result does not.
            string list = site.Handler("PaintingInspectionRepair", "QueryList", new { StartTime = "2026-09-05 00:00:00", EndTime = "2026-09-05 23:59:59", inspectResult = "" });
            Assert.Contains("\"InspectTimes\":\"2\",\"inspectResult\":\"合格\"", list);
            Assert.DoesNotContain("抛光", list);
            var sheet = site.Sheet("HttpHandlers/PlaitingInspectionRepairHandler.ashx?method=QueryExcel&StartTime=2026-09-05&EndTime=2026-09-06&inspectResult=合格");
            // Each exported row holds barcode, side, position, product, inspection number and
            // result, and Site.Rows joins them as the assertion expects.
            Assert.Contains(code + "|A侧|上支架|" + product + "|2|合格", string.Join(";", Site.Rows(sheet)));
        }

        [Fact]
        public void AppearanceAnalysisReadsTheCurrentShift()
        {
            // The rows are stamped with the current time so that the analysis calls, which take no
            // time range, include them as the current shift.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), b = Site.Unique("B");
            Inspect(b + "1", "1", "合格", now, "A侧", "红色，S前保 " + product);
            Inspect(b + "2", "1", "抛光", now, "A侧", "红色，S前保 " + product, "颗粒;", "1;2;");
            Inspect(b + "3", "1", "报废", now, "B侧", "黑色，S后保 " + product, "流挂;", "3;");
            string side = "{\"side\":\"A侧\",\"ProductName\":\"" + product + "\"}";
            string bars = site.WebMethod("AnalysisApi.aspx/GetBarDate", side);
            // The colour category is the text before the comma in productInfo. On side A the "红色"
            // rows are b1 (pass) and b2 (polish), so the rate is 50.
            Assert.Contains("\"subtext\":\"颜色合格率分析\",\"categories\":[\"红色\"],\"data\":[\"50\"]", bars);
            // The line table has eight slots. Only the first holds data, and it is formatted as
            // "50%", while the empty slots read "0.00%".
            Assert.Equal("[\"50%\",\"0.00%\",\"0.00%\",\"0.00%\",\"0.00%\",\"0.00%\",\"0.00%\",\"0.00%\"]", site.WebMethod("AnalysisApi.aspx/GetLineTable", side));
            Assert.Contains("\"subtext\":\"一次合格率（%）\"", site.WebMethod("AnalysisApi.aspx/GetLineData", side));
            string pies = site.WebMethod("AnalysisApi.aspx/GetPieData", "{\"reason\":\"颗粒\",\"ProductName\":\"" + product + "\"}");
            // The damnPosition "1;2;" is split on semicolons, and each zone gets its own slice
            // with a count of 1. b3's "3;" gives a single slice on side B.
            Assert.Contains("上支架 颗粒\",\"data\":[{\"value\":1,\"name\":\"1区\"},{\"value\":1,\"name\":\"2区\"}]", pies);
            Assert.Contains("B侧 " + product + " 上支架 流挂\",\"data\":[{\"value\":1,\"name\":\"3区\"}]", site.WebMethod("AnalysisApi.aspx/GetPieData", "{\"reason\":\"流挂\",\"ProductName\":\"" + product + "\"}"));
        }

        [Fact]
        public void StockInIsListedAndSentAsXls()
        {
            string code = Site.Unique("SI");
            // The stock-in row is inserted directly with a fixed shift, colour and time, and its
            // barcode is unique to this test.
            Site.Execute("INSERT INTO tb_StockIn (ID, barcode, workClass, productInfo, color, createTime) VALUES (UUID(), @code, '夜班', @product, '银', '2026-09-06 22:00:00')", new { code, product });
            Assert.Contains(code, site.Handler("StockInHandler", "QueryList", new { StartTime = "2026-09-06 00:00:00", EndTime = "2026-09-07 00:00:00", workClass = "夜班", color = "银", productInfo = product }));
            // With another colour and no time bounds, the same product matches nothing.
            Assert.Contains("\"total\":0", site.Handler("StockInHandler", "QueryList", new { color = "金", productInfo = product }));
            // The stock-in export is a legacy .xls file, so it is read with HSSF rather than XSSF.
            var sheet = new HSSFWorkbook(new MemoryStream(site.GetBytes("HttpHandlers/StockInHandler.ashx?method=QueryExcel&productInfo=" + product))).GetSheetAt(0);
            Assert.Equal("喷涂入库统计", sheet.GetRow(0).GetCell(0).StringCellValue);
            // The title in row 0 is merged across columns 0 to 3. Row 1 holds the column headers,
            // and data starts at row 2 with the time as text.
            Assert.Equal(3, sheet.GetMergedRegion(0).LastColumn);
            Assert.Equal("入库时间", sheet.GetRow(1).GetCell(3).StringCellValue);
            Assert.Equal(code, sheet.GetRow(2).GetCell(0).StringCellValue);
            Assert.Equal("2026-09-06 22:00:00", sheet.GetRow(2).GetCell(3).StringCellValue);
        }
    }
}
