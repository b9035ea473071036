/*
 * Integration tests for the painting pages: paint and bucket masters and the links between them,
 * colour-number rows with their Excel export and import, and the searches over bucket state and
 * chain up/down records. Masters are created through the handlers and their generated IDs are read
 * back. A link row can only be built from both IDs, and deletes run link first. Uploads go through
 * `PostBackFile` on the page's import button, and exports are read with `site.Sheet` and
 * `Site.Cell`.
 */
using System.Collections.Generic;
using Xunit;

namespace MESWebSite.Tests
{
    public class PaintingTests
    {
        private readonly Site site = Site.Admin();

        private static string Id(string sql, object param) { return Site.Scalar<string>(sql, param); }

        [Fact]
        public void PaintsAndBucketsAreLinked()
        {
            string paint = Site.Unique("P"), bucket = Site.Unique("B");
            Assert.Equal("true", site.Handler("PaintInfoHandler", "SaveInfo", new { ID = "0", PaintCode = paint, PaintName = "黑漆", PaintModel = "", CarModelCode = "", IsUsing = "1", IsPaint = "0" }));
            string paintID = Id("SELECT ID FROM tb_PaintInfo WHERE PaintCode = @paint", new { paint });
            // CreateTime is captured as text so it can be compared after the edit.
            string created = Id("SELECT CAST(CreateTime AS CHAR) FROM tb_PaintInfo WHERE ID = @paintID", new { paintID });
            Assert.Equal("true", site.Handler("PaintInfoHandler", "SaveInfo", new { ID = paintID, PaintCode = paint, PaintName = "亮黑", PaintModel = "", CarModelCode = "", IsUsing = "0", IsPaint = "0" }));
            // The edit must leave CreateTime unchanged, whatever else it rewrites.
            Assert.Equal(created, Id("SELECT CAST(CreateTime AS CHAR) FROM tb_PaintInfo WHERE ID = @paintID", new { paintID }));
            // IsUsing "0" from the edit comes back as the number 0, and the empty PaintModel and
            // CarModelCode stay empty strings.
            Assert.Contains("\"PaintName\":\"亮黑\",\"PaintModel\":\"\",\"CarModelCode\":\"\",\"IsUsing\":0", site.Handler("PaintInfoHandler", "QueryList", new { PaintCode = paint }));
            Assert.Contains(paintID, site.Handler("PaintInfoHandler", "QueryForCombobox"));

            Assert.Equal("true", site.Handler("BucketInfoHandler", "SaveInfo", new { ID = "0", BucketCode = bucket, BucketName = "1号桶", IsUsing = "1" }));
            string bucketID = Id("SELECT ID FROM tb_BucketInfo WHERE BucketCode = @bucket", new { bucket });
            Assert.Contains("1号桶", site.Handler("BucketInfoHandler", "QueryList", new { BucketCode = bucket }));
            Assert.Contains(bucketID, site.Handler("BucketInfoHandler", "QueryForCombobox"));

            Assert.Equal("true", site.Handler("Paint_BucketHandler", "SaveInfo", new { ID = "0", PaintID = paintID, BucketID = bucketID }));
            string link = Id("SELECT ID FROM tb_Paint_Bucket WHERE PaintID = @paintID", new { paintID });
            // Saving the link again with its own ID and the same pair is accepted as an edit.
            Assert.Equal("true", site.Handler("Paint_BucketHandler", "SaveInfo", new { ID = link, PaintID = paintID, BucketID = bucketID }));
            // The link list joins in the paint's current name, "亮黑" from the edit, as well as the
            // bucket code.
            Assert.Contains("\"PaintCode\":\"" + paint + "\",\"PaintName\":\"亮黑\",\"BucketCode\":\"" + bucket + "\"",
                site.Handler("Paint_BucketHandler", "QueryList", new { PaintID = paintID, BucketID = bucketID }));
            // Deletion order: the link first, then the bucket and the paint it refers to.
            Assert.Equal("true", site.Handler("Paint_BucketHandler", "DelInfo", new { ID = link }));
            Assert.Equal("true", site.Handler("BucketInfoHandler", "DelInfo", new { ID = bucketID }));
            Assert.Equal("true", site.Handler("PaintInfoHandler", "DelInfo", new { ID = paintID }));
        }

        [Fact]
        public void ColourNumbersExportWithThePaintNoFilter()
        {
            string part = Site.Unique("PN"), other = Site.Unique("PN");
            // Two rows share StockNo K1 and differ in Paint_No, so the filter by Paint_No can be
            // told apart from the filter by stock.
            Assert.Equal("true", site.Handler("PaintColorInfoHandler", "SaveInfo", new { ID = "0", Color = "红", Paint_No = part, StockNo = "K1" }));
            Assert.Equal("true", site.Handler("PaintColorInfoHandler", "SaveInfo", new { ID = "0", Color = "蓝", Paint_No = other, StockNo = "K1" }));
            Assert.Contains("\"total\":1", site.Handler("PaintColorInfoHandler", "QueryList", new { StockNo = "K1", Paint_No = part }));
            // The export takes the filter as PaintNo, not Paint_No, and must still return only the
            // `part` row.
            var sheet = site.Sheet("HttpHandlers/PaintColorInfoHandler.ashx?method=QueryExcel&StockNo=K1&PaintNo=" + part);
            // Column 1 carries the paint-part-number header. With LastRowNum 1 the sheet holds
            // only the header and one data row.
            Assert.Equal("油漆件零件号", Site.Cell(sheet, 0, 1));
            Assert.Equal(part, Site.Cell(sheet, 1, 1));
            Assert.Equal(1, sheet.LastRowNum);
            string id = Id("SELECT ID FROM tb_PaintColorInfo WHERE Paint_No = @part", new { part });
            Assert.Equal("true", site.Handler("PaintColorInfoHandler", "SaveInfo", new { ID = id, Color = "绿", Paint_No = part, StockNo = "K2" }));
            Assert.Contains("绿", site.Handler("PaintColorInfoHandler", "QueryList", new { Paint_No = part }));
            Assert.Equal("true", site.Handler("PaintColorInfoHandler", "DelInfo", new { ID = id }));
            // A one-byte .xls is not a readable workbook, and the page reports "模板内容为空".
            Assert.Contains("模板内容为空", site.PostBackFile("Manage/PaintColorInfo.aspx", new Dictionary<string, string> { { "ImportExcel", "导入Excel" } }, "input01", "c.xls", new byte[] { 1 }));
            // A file with an .aspx name gets the same reply.
            Assert.Contains("模板内容为空", site.PostBackFile("Manage/PaintColorInfo.aspx", new Dictionary<string, string> { { "ImportExcel", "导入Excel" } }, "input01", "c.aspx", new byte[] { 1 }));
            // No .aspx file may be left in the site's src/Excel folder after these uploads. The
            // path climbs five levels from the test output directory.
            Assert.Empty(System.IO.Directory.GetFiles(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/Excel"), "*.aspx"));
        }

        [Fact]
        public void ColourNumbersAreImportedFromAnXlsxSheet()
        {
            string color = Site.Unique("C"), stock = Site.Unique("K"), a = Site.Unique("PN"), b = Site.Unique("PN");
            // The seeds are the colour and two products. For b, the product's StockNo is b itself,
            // not `stock`.
            Site.Execute("INSERT INTO tb_Color (ID, ColorCode) VALUES (UUID(), @color); INSERT INTO tb_Product (ProductID, StockNo, PartNo) VALUES (UUID(), @stock, @a), (UUID(), @b, @b)",
                new { color, stock, a, b });
            // Two data rows under the three-column header are imported, and the page answers
            // "导入成功".
            Assert.Contains("导入成功", site.PostBackFile("Manage/PaintColorInfo.aspx", new Dictionary<string, string> { { "ImportExcel", "导入Excel" } }, "input01", "c.xlsx",
                Site.Workbook("c.xlsx", new object[] { "颜色", "油漆件零件号", "塑件存货代码" }, new object[] { color, a, stock }, new object[] { color, b, stock })));
            Assert.Contains("\"Color\":\"" + color + "\",\"Paint_No\":\"" + a + "\",\"StockNo\":\"" + stock + "\"", site.Handler("PaintColorInfoHandler", "QueryList", new { Paint_No = a }));
            // Row b is stored with the stock code from the sheet, so filtering by b and `stock`
            // finds it.
            Assert.Contains("\"total\":1", site.Handler("PaintColorInfoHandler", "QueryList", new { Paint_No = b, StockNo = stock }));
        }

        [Fact]
        public void BucketStateAndChainRecordsAreSearched()
        {
            string bucket = Site.Unique("B"), code = Site.Unique("C");
            // The chain-up row has Flag 1. The chain-down row is dated one hour later.
            Site.Execute("INSERT INTO tb_BucketState (ID, BucketCode, PaintCode, State, UpdateTime) VALUES (UUID(), @bucket, 'P1', '使用中', NOW());"
                + " INSERT INTO tb_ChainUpRecord (ID, BarCode, Flag, CreateTime) VALUES (UUID(), @code, 1, '2026-08-01 10:00:00');"
                + " INSERT INTO tb_ChainDownRecord (ID, BarCode, CreateTime) VALUES (UUID(), @code, '2026-08-01 11:00:00')", new { bucket, code });
            Assert.Contains("使用中", site.Handler("BucketStateHandler", "QueryList", new { bucketCode = bucket, paintCode = "P1" }));
            // The handler names are spelled "Chaim"; those exact names are what the site is asked
            // for.
            Assert.Contains("\"Flag\":1", site.Handler("ChaimUpRecordHandler", "QueryList", new { startTime = "2026-08-01 00:00:00", endTime = "2026-08-02 00:00:00", flag = 1, barCode = code }));
            // Filtering by flag 0 hides the flag-1 row, even when no dates are given.
            Assert.Contains("\"total\":0", site.Handler("ChaimUpRecordHandler", "QueryList", new { flag = 0, barCode = code }));
            // In the chain-up export, row 1 column 2 is CreateTime as text.
            Assert.Equal("2026-08-01 10:00:00", Site.Cell(site.Sheet("HttpHandlers/ChaimUpRecordHandler.ashx?method=QueryExcel&flag=1&barCode=" + code), 1, 2));
            Assert.Contains(code, site.Handler("ChaimDownRecordHandler", "QueryList", new { startTime = "2026-08-01 00:00:00", barCode = code }));
            Assert.Equal(code, Site.Cell(site.Sheet("HttpHandlers/ChaimDownRecordHandler.ashx?method=QueryExcel&barCode=" + code), 1, 0));
        }
    }
}
