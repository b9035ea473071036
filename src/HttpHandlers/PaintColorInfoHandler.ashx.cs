/*
 * Maintains paint colour codes: the "method" parameter routes to list, save, delete and
 * Excel-export actions, each using a new PaintColorInfoBLL and the Request and Response that
 * ProcessRequest stores first. List, save and delete write plain text, with "true" or "false" for
 * changes. The export turns the BLL's string table into an .xlsx sheet and sends it as an
 * attachment. Unlike most other handlers, these records carry no UserID from the login cookie.
 */
using MESClassLibrary;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// PaintColorInfoHandler 的摘要说明
    /// </summary>
    public class PaintColorInfoHandler : IHttpHandler
    {
        /// <summary>
        /// ProcessRequest assigns this field; the actions read parameters through it.
        /// </summary>
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string type = Request.Params["method"];
            // Dispatch is by exact method name; an unknown name writes nothing.
            switch (type)
            {
                case "QueryList":
                    QueryList();
                    break;
                case "SaveInfo":
                    SaveInfo();
                    break;
                case "DelInfo":
                    DelInfo();
                    break;
                case "QueryExcel":
                    QueryExcel();
                    break;
            }
        }

        public bool IsReusable
        {
            // False keeps one instance per request, so the stored fields are never shared.
            get { return false; }
        }

        #endregion 成员

        #region 获得涂料色号列表

        /// <summary>
        /// 根据库存编码,涂料编码,查询涂料色号列表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string stockno = Request.Params["StockNo"];
            string paintno = Request.Params["Paint_No"];

            // Defaults are page "0" and 15 rows when the client sends none.
            if (string.IsNullOrEmpty(page)) { page = "0"; }
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            PaintColorInfoBLL objBLL = new PaintColorInfoBLL();
            // The filters are passed in the order stock number, then paint number.
            Response.Write(objBLL.SearchInfoAll(page, rows, stockno, paintno));
            Response.End();
        }

        #endregion 获得涂料色号列表

        #region 保存涂料色号信息

        /// <summary>
        /// 保存涂料色号信息
        /// </summary>
        private void SaveInfo()
        {
            string id = Request.Params["ID"];//id
            string color = Request.Params["Color"];//颜色
            string paintno = Request.Params["Paint_No"];//涂料编码
            string stockno = Request.Params["StockNo"];//库存编码

            PaintColorInfoBLL objBLL = new PaintColorInfoBLL();
            tb_PaintColorInfo tb = new tb_PaintColorInfo();
            tb.Color = color;
            tb.Paint_No = paintno;
            tb.StockNo = stockno;

            // "0" adds a new colour record with a GUID key; any other ID updates the row with that
            // key.
            if (id == "0")
            {
                tb.ID = Guid.NewGuid().ToString();
                Response.Write(objBLL.AddInfo(tb) ? "true" : "false");
            }
            else
            {
                tb.ID = id;
                Response.Write(objBLL.UpdateInfo(tb) ? "true" : "false");
            }

            Response.End();
        }

        #endregion 保存涂料色号信息

        #region 删除涂料色号

        /// <summary>
        /// 删除涂料色号
        /// </summary>
        private void DelInfo()
        {
            string id = Request.Params["ID"];

            PaintColorInfoBLL objBLL = new PaintColorInfoBLL();
            tb_PaintColorInfo tb = new tb_PaintColorInfo();
            tb.ID = id;

            // Only the ID is set before deleting; no user is recorded.
            Response.Write(objBLL.DeleteInfo(tb) ? "true" : "false");
            Response.End();
        }

        #endregion 删除涂料色号
        /// <summary>
        /// 获取颜料色号excel导出
        /// </summary>
        private void QueryExcel()
        {
            string StockNo = Request.Params["StockNo"];
            // The export reads the paint number from "PaintNo", not the "Paint_No" used by the
            // list and save actions, so export requests must send that name.
            string PaintNo = Request.Params["PaintNo"];

            PaintColorInfoBLL objBLL = new PaintColorInfoBLL();
            // SearchForExcel takes paint number first and stock number second, the reverse of the
            // SearchInfoAll order.
            List<List<string>> terms = objBLL.SearchForExcel(PaintNo, StockNo);

            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            // Each inner list becomes one sheet row, cell by cell from column A, with every value
            // written as text.
            for (int i = 0; i < terms.Count; i++)
            {
                IRow rowm = sheet.CreateRow(i);
                for (int j = 0; j < (terms[i]).Count; j++)
                {
                    rowm.CreateCell(j).SetCellValue(terms[i][j].ToString());
                }
            }

            MemoryStream ms = new MemoryStream();//内存流
            workbook.Write(ms);
            // The attachment is named with a 17-digit yyyyMMddHHmmssfff timestamp plus .xlsx, and
            // the bytes come from the fully written MemoryStream.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            workbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
