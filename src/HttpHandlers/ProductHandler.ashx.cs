/*
 * Handles product master data requests. It overrides BaseHandler's list, save and delete hooks and
 * registers extra private actions for combo box data and an .xlsx export. Each action reads its
 * inputs from Request.Params, makes one ProductBLL call, writes the result and ends the response;
 * the export instead streams workbook bytes. Save and delete also copy the logged-in user's ID
 * from the LoginUserInfo cookie onto the entity before calling ProductBLL.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using MESWebSite.CommonClass;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.SessionState;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ProductHandler 的摘要说明
    /// </summary>
    public class ProductHandler : BaseHandler
    {
        /// <summary>
        /// Passes each extra private action to BaseHandler.RegisterAction. A new action method must
        /// be added here too, since nothing else in this class calls it.
        /// </summary>
        public ProductHandler()
        {
            base.RegisterAction(QueryForCombobox);
            base.RegisterAction(GetComboboxProduct);

            base.RegisterAction(GetComboboxDataForStockNo);
            base.RegisterAction(GetComboboxProduct2);
            base.RegisterAction(GetComboboxProduct3);
            base.RegisterAction(GetComboboxProduct4);

            base.RegisterAction(GetComboboxProductByIsOneMore);
            base.RegisterAction(GetComboboxProductAll);

            base.RegisterAction(QueryExcel);
        }

        /// <summary>
        /// Page and Rows are BaseHandler's paging values. The four filters are read raw and may be
        /// null.
        /// </summary>
        protected override void QueryList()
        {
            string StockNo = Request.Params["StockNo"];
            string ProductName = Request.Params["ProductName"];
            string PartNo = Request.Params["PartNo"];
            string ProductTypeID = Request.Params["ProductTypeID"];

            ProductBLL bll = new ProductBLL();
            Response.Write(bll.SearchInfoAll(Page, Rows, StockNo, ProductTypeID, ProductName, PartNo));
            Response.End();
        }

        /// <summary>
        /// Builds a tb_Product from the posted form and either inserts or updates it. It replies
        /// with the product ID on success or "false" on failure, so the client learns the generated
        /// ID of a new product.
        /// </summary>
        protected override void SaveInfo()
        {
            string ProductID = Request.Params["ProductID"];
            string ProductTypeID = Request.Params["ProductTypeID"];
            string CarTypeID = Request.Params["CarTypeID"];
            string StockNo = Request.Params["StockNo"];
            string PartName = Request.Params["PartName"];
            string ProductName = Request.Params["ProductName"];
            string ColorName = Request.Params["ColorName"];
            string PartNo = Request.Params["PartNo"];
            // This local Rows hides the inherited paging Rows inside SaveInfo. Here it is the
            // posted Rows field, converted with StringHelper.To32Int into the product's Rows
            // value.
            string Rows = Request.Params["Rows"];
            string Cols = Request.Params["Cols"];
            string PackCount = Request.Params["PackCount"];
            string PackCountSize = Request.Params["PackCountSize"];
            string Layers = Request.Params["Layers"];
            string PicturePath = Request.Params["PicturePath"];
            string Des = Request.Params["Des"];
            string isImport = Request.Params["isImport"];
            string OpenFailNum = Request.Params["OpenFailNum"];
            string QLevel = Request.Params["QLevel"];
            string IsPrintOneTag = Request.Params["IsPrintOneTag"];
            string IsPrintPackList = Request.Params["IsPrintPackList"];
            string IsSupply = Request.Params["IsSupply"];
            string IsOneMore = Request.Params["IsOneMore"];
            string BackPlatingNum = Request.Params["BackPlatingNum"];
            string IsPlating = Request.Params["IsPlating"];
            string IsSame = Request.Params["IsSame"];

            string CustomerNo = Request.Params["CustomerNo"];
            string CarModelCode = Request.Params["CarModelCode"];

            string ColorCodeB = Request.Params["ColorCodeB"];

            string IsHigh = Request.Params["IsHigh"];

            ProductBLL bll = new ProductBLL();
            // Rows, Cols, Layers, PackCount, OpenFailNum, BackPlatingNum and IsSame go through
            // StringHelper.To32Int, and isImport goes through To16Int. Flags such as
            // IsPrintOneTag, IsSupply, IsPlating and IsHigh stay as the posted strings.
            tb_Product m = new tb_Product
            {
                ProductTypeID = ProductTypeID,
                CarTypeID = CarTypeID,
                StockNo = StockNo,
                PartName = PartName,
                ProductName = ProductName,
                ColorName = ColorName,
                PartNo = PartNo,
                Rows = StringHelper.To32Int(Rows),
                Cols = StringHelper.To32Int(Cols),
                Layers = StringHelper.To32Int(Layers),
                PicturePath = PicturePath,
                PackCount = StringHelper.To32Int(PackCount),
                PackCountSize = PackCountSize,
                Des = Des,
                isImport = StringHelper.To16Int(isImport),
                OpenFailNum = StringHelper.To32Int(OpenFailNum),
                QLevel = QLevel,
                IsPrintOneTag = IsPrintOneTag,
                IsPrintPackList = IsPrintPackList,
                IsSupply = IsSupply,
                IsOneMore = IsOneMore,
                BackPlatingNum = StringHelper.To32Int(BackPlatingNum),
                IsPlating = IsPlating,
                IsSame = StringHelper.To32Int(IsSame),
                CustomerNo = CustomerNo,
                CarModelCode = CarModelCode,
                ColorCodeB = ColorCodeB,
                IsHigh = IsHigh
            };

            //获取Cookie中的信息
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            // Without the LoginUserInfo cookie, UserID is left unset; with it, the stored UserID
            // is upper-cased before saving.
            if (cookie != null)
            {
                m.UserID = cookie["UserID"].ToUpper();
            }

            // "0" marks a new product: a fresh GUID becomes ProductID before AddInfo. Otherwise
            // the posted ID selects the product that UpdateInfo changes.
            if (ProductID == "0")
            {
                m.ProductID = System.Guid.NewGuid().ToString();
                Response.Write(bll.AddInfo(m) ? m.ProductID.ToString() : "false");

            }
            else
            {
                m.ProductID = ProductID;
                Response.Write(bll.UpdateInfo(m) ? m.ProductID.ToString() : "false");
            }

            Response.End();
        }

        /// <summary>
        /// Deletes by ProductID alone, attaching the cookie user's ID as SaveInfo does, and writes
        /// "true" or "false".
        /// </summary>
        protected override void DelInfo()
        {
            string ProductID = Request.Params["ProductID"];
            ProductBLL bll = new ProductBLL();
            tb_Product m = new tb_Product();
            m.ProductID = ProductID;

            //获取Cookie中的信息
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                m.UserID = cookie["UserID"].ToUpper();
            }

            Response.Write(bll.DeleteInfo(m) ? "true" : "false");
            Response.End();
        }

        /// <summary>
        /// This and the next two actions take the same ProductTypeNo parameter and differ only in
        /// which ProductBLL method builds the combo box list.
        /// </summary>
        private void QueryForCombobox()
        {
            string ProductTypeNo = Request.Params["ProductTypeNo"];
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.GetComboboxData(ProductTypeNo));
            Response.End();
        }

        private void GetComboboxProduct()
        {
            string ProductTypeNo = Request.Params["ProductTypeNo"];
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.GetComboboxProduct(ProductTypeNo));
            Response.End();
        }

        private void GetComboboxDataForStockNo()
        {
            string ProductTypeNo = Request.Params["ProductTypeNo"];
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.GetComboboxDataForStockNo(ProductTypeNo));
            Response.End();
        }

        /// <summary>
        /// The unfiltered combo box actions read no request parameters.
        /// </summary>
        private void GetComboboxProductAll()
        {
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.GetComboboxProductAll());
            Response.End();
        }

        private void GetComboboxProduct2()
        {
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.GetComboboxProduct2());
            Response.End();
        }

        private void GetComboboxProduct3()
        {
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.GetComboboxProduct3());
            Response.End();
        }
        private void GetComboboxProduct4()
        {
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.GetComboboxProduct4());
            Response.End();
        }

        /// <summary>
        /// Passes the raw IsOneMore value to SearchInfoByIsOneMore; an absent parameter arrives as
        /// null.
        /// </summary>
        private void GetComboboxProductByIsOneMore()
        {
            string IsOneMore = Request.Params["IsOneMore"];
            ProductBLL bll = new ProductBLL();
            Response.Write(bll.SearchInfoByIsOneMore(IsOneMore));
            Response.End();
        }

        /// <summary>
        /// Exports the products matching the same filters as QueryList. Here page and rows are read
        /// from the lower-case request parameters and passed to SearchForExcel as strings. Each
        /// inner list of the result becomes one sheet row, in order, with no header added by this
        /// method.
        /// </summary>
        private void QueryExcel()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StockNo = Request.Params["StockNo"];
            string ProductName = Request.Params["ProductName"];
            string PartNo = Request.Params["PartNo"];
            string ProductTypeID = Request.Params["ProductTypeID"];

            ProductBLL bll = new ProductBLL();
            List<List<string>> list = bll.SearchForExcel(page, rows, StockNo, ProductTypeID, ProductName, PartNo);

            XSSFWorkbook hssfworkbook = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet1 = hssfworkbook.CreateSheet("Sheet1");

            for (int i = 0; i < list.Count; i++)
            {
                NPOI.SS.UserModel.IRow row1 = sheet1.CreateRow(i);
                for (int j = 0; j < list[i].Count; j++)
                {
                    // Every value is set through SetCellValue(string), so numbers and dates land
                    // as text cells, not numeric ones.
                    row1.CreateCell(j).SetCellValue(list[i][j].ToString());
                }
            }

            MemoryStream ms = new MemoryStream();
            // 发送文件
            hssfworkbook.Write(ms);
            // Named with the time to the millisecond (yyyyMMddHHmmssfff), giving a 17-digit name
            // plus .xlsx.
            Response.AddHeader("Content-Disposition",
                string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
