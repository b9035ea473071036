/*
 * Tests the product screens and their related masters: product types, products, colours, BOM rows,
 * car types, manufacturers and moulds. Helpers create a type or a product through the handlers and
 * return its ID, and later calls use that ID to link colours and moulds or to filter comboboxes.
 * The tests also cover an .xlsx export, a PDF upload and an .xlsx import through postbacks to the
 * Product page. Some checks read IDs or stored columns straight from the database. Linked rows are
 * deleted before the rows they point to.
 */
using System.Collections.Generic;
using System.IO;
using NPOI.XSSF.UserModel;
using Xunit;

namespace MESWebSite.Tests
{
    public class ProductTests
    {
        private readonly Site site = Site.Admin();

        /// <summary>
        /// Returns a single value from a direct database query.
        /// </summary>
        private static string Id(string sql, object param) { return Site.Scalar<string>(sql, param); }

        /// <summary>
        /// Opens an .xlsx download held in memory.
        /// </summary>
        private static XSSFWorkbook Xlsx(byte[] data) { return new XSSFWorkbook(new MemoryStream(data)); }

        /// <summary>
        /// Saves a product type whose name is the number plus a suffix, then reads its ID back by
        /// that number.
        /// </summary>
        private string NewType(string no)
        {
            Assert.Equal("true", site.Handler("ProductTypeHandler", "SaveInfo", new { ProductTypeID = "0", ProductTypeNo = no, ProductTypeName = no + "名", Des = "" }));
            return Id("SELECT ProductTypeID FROM tb_ProductType WHERE ProductTypeNo = @no", new { no });
        }

        private string NewProduct(string stock, string typeID, string isImport = "1")
        {
            // Rows "2" and Cols "3" are numbers, while PackCount "x" and an empty Layers do not
            // parse. isImport defaults to "1", and IsOneMore is always "1".
            string id = site.Handler("ProductHandler", "SaveInfo", new { ProductID = "0", ProductTypeID = typeID, CarTypeID = "", StockNo = stock, PartName = "",
                ProductName = stock + "件", ColorName = "黑", PartNo = "PN" + stock, Rows = "2", Cols = "3", PackCount = "x", Layers = "", isImport,
                IsOneMore = "1", IsPlating = "0", IsSame = "0" });
            // A new product's SaveInfo answers with the new ID, a 36-character lowercase GUID,
            // rather than "true".
            Assert.Matches("^[0-9a-f-]{36}$", id);
            return id;
        }

        [Fact]
        public void ProductsAreSavedListedExportedAndDeleted()
        {
            string stock = Site.Unique("K"), type = NewType(Site.Unique("T"));
            string id = NewProduct(stock, type);
            string list = site.Handler("ProductHandler", "QueryList", new { page = 1, StockNo = stock, ProductTypeID = type, ProductName = "", PartNo = "PN" });
            // PackCount "x" and the empty Layers are both listed as 0.
            Assert.Contains("\"Rows\":2,\"Cols\":3,\"Layers\":0,\"PackCount\":0", list);
            Assert.Contains("\"ProductTypeName\":\"", list);
            // The export has one header row and one data row for the unique stock number, so
            // LastRowNum is 1. Column 1 holds the stock number.
            var sheet = Xlsx(site.GetBytes("HttpHandlers/ProductHandler.ashx?method=QueryExcel&StockNo=" + stock)).GetSheetAt(0);
            Assert.Equal("存货编码", sheet.GetRow(0).GetCell(1).StringCellValue);
            Assert.Equal(stock, sheet.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal(1, sheet.LastRowNum);
            // A save of this product sent through Site.Forged, with a freshly generated GUID, must
            // not change the stored name, as the next list call checks.
            Site.Forged(Site.Admin(), System.Guid.NewGuid().ToString()).Handler("ProductHandler", "SaveInfo", new { ProductID = id, StockNo = stock, ProductName = "他人" });
            Assert.DoesNotContain("他人", site.Handler("ProductHandler", "QueryList", new { StockNo = stock }));
            Assert.Equal("true", site.Handler("ProductHandler", "DelInfo", new { ProductID = id }));
            // After the delete, the product's stock number returns no rows.
            Assert.Contains("\"total\":0", site.Handler("ProductHandler", "QueryList", new { StockNo = stock }));
            Assert.Contains(type, site.Handler("ProductTypeHandler", "QueryForCombobox"));
            Assert.Equal("true", site.Handler("ProductTypeHandler", "DelInfo", new { ProductTypeID = type }));
        }

        [Fact]
        public void ProductComboboxesFilterByTypeNoAndFlags()
        {
            string no = Site.Unique("T"), stock = Site.Unique("K"), other = Site.Unique("K");
            NewProduct(stock, NewType(no));
            // The two products differ only in type (one has none) and in isImport ("1" against
            // "0"), so the assertions below pin which list shows which product.
            NewProduct(other, "", "0");
            Assert.Contains(stock, site.Handler("ProductHandler", "QueryForCombobox", new { ProductTypeNo = no }));
            Assert.DoesNotContain(other, site.Handler("ProductHandler", "GetComboboxProduct", new { ProductTypeNo = no }));
            Assert.Contains("\"StockNo\":\"" + stock + "\"", site.Handler("ProductHandler", "GetComboboxDataForStockNo", new { ProductTypeNo = no }));
            Assert.Contains(other, site.Handler("ProductHandler", "GetComboboxProductAll"));
            Assert.Contains(stock, site.Handler("ProductHandler", "GetComboboxProduct2"));
            // GetComboboxProduct4 lists the isImport "0" product and leaves out the other one,
            // while GetComboboxProduct3 leaves out the typed, isImport "1" product.
            Assert.DoesNotContain(stock, site.Handler("ProductHandler", "GetComboboxProduct4"));
            Assert.Contains(other, site.Handler("ProductHandler", "GetComboboxProduct4"));
            Assert.DoesNotContain(stock, site.Handler("ProductHandler", "GetComboboxProduct3"));
            Assert.Contains(stock, site.Handler("ProductHandler", "GetComboboxProductByIsOneMore", new { IsOneMore = "1" }));
        }

        [Fact]
        public void UploadedPdfSurvivesAProductEdit()
        {
            string stock = Site.Unique("K"), id = NewProduct(stock, "");
            // This posts the Product page with the product ID and the PDF button, and sends a
            // four-byte file in the input02 field.
            site.PostBackFile("Manage/Product.aspx", new Dictionary<string, string> { { "lb_ID", id }, { "ImportPDF", "上传PDF" } }, "input02", "a.pdf", new byte[] { 37, 80, 68, 70 });
            string pdf = Id("SELECT PDFName FROM tb_Product WHERE ProductID = @id", new { id });
            // The stored PDF name is 17 digits plus ".pdf", and the file is served unchanged under
            // PDF/.
            Assert.Matches(@"^\d{17}\.pdf$", pdf);
            Assert.Equal(new byte[] { 37, 80, 68, 70 }, site.GetBytes("PDF/" + pdf));
            // Editing an existing product answers with its ID, and a save that posts no PDF field
            // keeps the stored PDFName.
            Assert.Equal(id, site.Handler("ProductHandler", "SaveInfo", new { ProductID = id, StockNo = stock, ProductName = "改名" }));
            Assert.Equal(pdf, Id("SELECT PDFName FROM tb_Product WHERE ProductID = @id", new { id }));
        }

        [Fact]
        public void ProductsAreImportedFromAnXlsxSheet()
        {
            string no = Site.Unique("T"), car = Site.Unique("C"), stock = Site.Unique("K"), other = Site.Unique("K");
            NewType(no);
            site.Handler("CarTypeHandler", "SaveInfo", new { ID = "0", CarTypeName = car, ManufacturerID = "" });
            // The first sheet row is a header, so only the rows after it are imported.
            var header = new object[24];
            for (int i = 0; i < 24; i++) header[i] = "列" + i;
            // The import reads cells by column: 0 is the type name, 1 the stock number, 2 the car
            // type, 4 the product name, 5 the colour, 6 the part number, and 7, 8, 9 and 11 the
            // rows, cols, layers and pack count.
            object[] first = { no + "名", stock, car, "是", "前保", "黑", "PN" + stock, 2.0, 3.0, 1.0, "说明", 12.0, 5.0, "A", 0.0, "C1", "M1", "B1", "否", "否", "是", "否", "否", "是" };
            // A shallow copy is enough because elements are only replaced, never changed in place.
            // The second row differs in stock number and product name.
            object[] second = (object[])first.Clone();
            second[1] = other;
            second[4] = "后保";
            Assert.Contains("导入成功", site.PostBackFile("Manage/Product.aspx", new Dictionary<string, string> { { "ImportExcel", "导入Excel" } },
                "input01", "p.xlsx", Site.Workbook("p.xlsx", header, first, second)));
            string list = site.Handler("ProductHandler", "QueryList", new { StockNo = stock });
            // The product name comes from column 4, not column 1.
            Assert.Contains("\"ProductName\":\"前保\",\"ColorName\":\"黑\",\"PartNo\":\"PN" + stock + "\"", list);
            // The 2.0, 3.0, 1.0 and 12.0 cells come back as whole numbers.
            Assert.Contains("\"Rows\":2,\"Cols\":3,\"Layers\":1,\"PackCount\":12", list);
            // The type is found by its name in column 0, and the list shows that type.
            Assert.Contains("\"ProductTypeName\":\"" + no + "名\"", list);
            Assert.Contains("后保", site.Handler("ProductHandler", "QueryList", new { StockNo = other }));
        }

        [Fact]
        public void ColoursProductColoursAndBomRowsAreKept()
        {
            string code = Site.Unique("C");
            // The colour is saved with its codes, and its ID is then read back by ColorCode.
            Assert.Equal("true", site.Handler("ColorHandler", "SaveInfo", new { ID = "0", ColorCode = code, ColorNo = "9", ColorQQCode = "q", ColorDQCode = "d", Des = "" }));
            string color = Id("SELECT ID FROM tb_Color WHERE ColorCode = @code", new { code });
            Assert.Contains("\"ColorNo\":\"9\"", site.Handler("ColorHandler", "QueryList", new { ColorCode = code }));
            Assert.Contains(color, site.Handler("ColorHandler", "QueryForCombobox"));
            Assert.Contains("\"ColorCode\":\"" + code + "\"", site.Handler("ColorHandler", "GetColorCombobox"));

            string stock = Site.Unique("K"), product = NewProduct(stock, "");
            Assert.Equal("true", site.Handler("ProductColorHandler", "SaveInfo", new { ID = "0", ProductID = product, ColorID = color }));
            Assert.Contains("\"StockNo\":\"" + stock + "\"", site.Handler("ProductColorHandler", "QueryList", new { ProductID = product, ColorID = color }));
            // The product-colour link is deleted before the colour it points to.
            Assert.Equal("true", site.Handler("ProductColorHandler", "DelInfo", new { ID = Id("SELECT ID FROM tb_Product_Color WHERE ProductID = @product", new { product }) }));
            Assert.Equal("true", site.Handler("ColorHandler", "DelInfo", new { ID = color }));

            string part = Site.Unique("B");
            // The first save inserts a BOM row and the second updates it by BomID, so the list
            // then shows child2.
            Assert.Equal("true", site.Handler("BomHandler", "SaveInfo", new { BomID = "0", PartNo1 = part, PartNo2 = "child" }));
            string bom = Id("SELECT BomID FROM tb_Bom WHERE PartNo1 = @part", new { part });
            Assert.Equal("true", site.Handler("BomHandler", "SaveInfo", new { BomID = bom, PartNo1 = part, PartNo2 = "child2" }));
            Assert.Contains("child2", site.Handler("BomHandler", "QueryList", new { PartNo1 = part, PartNo2 = "" }));
            Assert.Equal("true", site.Handler("BomHandler", "DelInfo", new { BomID = bom }));
        }

        [Fact]
        public void CarTypesAnswerJsonAndShowTheirManufacturer()
        {
            string maker = Site.Unique("M"), car = Site.Unique("V");
            Assert.Equal("true", site.Handler("ManufacturerHandler", "SaveInfo", new { ID = "0", ManufacturerName = maker, Des = "" }));
            string makerID = Id("SELECT ID FROM tb_Manufacturer WHERE ManufacturerName = @maker", new { maker });
            // The manufacturer combobox method name is used as it stands.
            Assert.Contains(makerID, site.Handler("ManufacturerHandler", "MenufacturerCombo"));
            // Car type saves and deletes answer with a JSON object instead of "true".
            Assert.Equal("{\"IsSuccess\":true,\"Message\":\"\"}", site.Handler("CarTypeHandler", "SaveInfo", new { ID = "0", CarTypeName = car, ManufacturerID = makerID }));
            Assert.Contains("\"ManufacturerName\":\"" + maker + "\"", site.Handler("CarTypeHandler", "QueryList", new { CarTypeName = car, ManufacturerID = makerID }));
            string carID = Id("SELECT ID FROM tb_CarType WHERE CarTypeName = @car", new { car });
            Assert.Contains(carID, site.Handler("CarTypeHandler", "CarTypeCombo"));
            Assert.Equal("{\"IsSuccess\":true,\"Message\":\"\"}", site.Handler("CarTypeHandler", "DelInfo", new { ID = carID }));
            // The second delete finds no row and answers IsSuccess false with a message.
            Assert.Equal("{\"IsSuccess\":false,\"Message\":\"删除失败\"}", site.Handler("CarTypeHandler", "DelInfo", new { ID = carID }));
            Assert.Contains(maker, site.Handler("ManufacturerHandler", "QueryList", new { ManufacturerName = maker }));
            Assert.Equal("true", site.Handler("ManufacturerHandler", "DelInfo", new { ID = makerID }));
        }

        [Fact]
        public void MouldsKeepUpdateRecordsProductLinksAndExports()
        {
            string no = Site.Unique("MD"), stock = Site.Unique("K");
            Assert.Equal("true", site.Handler("ModelInfoHandler", "SaveInfo", new { ID = "0", ModelName = "门板模", ModelNo = no, Tonnage = "800" }));
            string mould = Id("SELECT ID FROM tb_ModelInfo WHERE ModelNo = @no", new { no });
            Assert.Contains("\"Tonnage\":\"800\"", site.Handler("ModelInfoHandler", "QueryList", new { ModelNo = no }));
            // The model-number combobox starts with an entry whose ID and ModelNo are empty.
            Assert.StartsWith("[{\"ID\":\"\",\"ModelNo\":\"\"", site.Handler("ModelInfoHandler", "GetComboboxDataForModelNo"));
            Assert.Contains(no, site.Handler("ModelInfoHandler", "QueryForCombobox"));

            // The supplier is posted as Supplier_u but listed as Supplier, and AddTime is kept
            // exactly as posted.
            Assert.Equal("true", site.Handler("ModelInfoHandler", "SaveUpdateInfo", new { ModelID = mould, Purpose = "加筋", State = "完成", Supplier_u = "甲", Remarks = "", AddTime = "2026-03-04 05:06:07" }));
            string updates = site.Handler("ModelInfoHandler", "QueryUpdateList", new { ModelID = mould });
            Assert.Contains("\"Supplier\":\"甲\",\"Remarks\":\"\",\"AddTime\":\"2026-03-04 05:06:07\"", updates);
            Assert.Equal("true", site.Handler("ModelInfoHandler", "DelUpdateInfo", new { ID = Id("SELECT ID FROM tb_Model_Update WHERE ModelID = @mould", new { mould }) }));

            string product = NewProduct(stock, "");
            Assert.Equal("true", site.Handler("ModelProductHandler", "SaveInfo", new { ID = "0", ProductID = product, ModelID = mould }));
            Assert.Contains("\"ProductID\":\"" + product + "\"", site.Handler("ModelProductHandler", "QueryList", new { ProductID = product, ModelID = mould }));
            // QueryExcel exports mould-product links filtered by mould number and product, with
            // the stock number in column 2. QueryExcel1 exports moulds, with the tonnage as text
            // in column 3.
            var links = Xlsx(site.GetBytes("HttpHandlers/ModelInfoHandler.ashx?method=QueryExcel&ModelNo=" + no + "&ProductName=" + stock)).GetSheetAt(0);
            Assert.Equal(stock, links.GetRow(1).GetCell(2).StringCellValue);
            var moulds = Xlsx(site.GetBytes("HttpHandlers/ModelInfoHandler.ashx?method=QueryExcel1&ModelNo=" + no)).GetSheetAt(0);
            Assert.Equal("800", moulds.GetRow(1).GetCell(3).StringCellValue);
            // The product link is deleted before the mould it points to.
            Assert.Equal("true", site.Handler("ModelProductHandler", "DelInfo", new { ID = Id("SELECT ID FROM tb_Model_Product WHERE ModelID = @mould", new { mould }) }));
            Assert.Equal("true", site.Handler("ModelInfoHandler", "DelInfo", new { ID = mould }));
        }
    }
}
