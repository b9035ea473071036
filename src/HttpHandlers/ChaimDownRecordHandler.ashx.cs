/*
 * Looks up paint line offline records for a page, or exports them as an Excel file. The "method"
 * parameter selects one of the two. QueryList writes a paged text result from ChaimDownRecordBll.
 * QueryExcel turns the rows from SearchForExcel into an .xlsx workbook and sends it as a download
 * named after the current time.
 */
using MESClassLibrary.BLL.Painting;
using MESWebSite.WebDAL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using NPOI.XSSF.UserModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// 油漆下线查询处理
    /// </summary>
    public class ChaimDownRecordHandler : IHttpHandler
    {
        private HttpRequest Request = null;
        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            string method = Request.Params["method"];
            switch (method)
            {
                case "QueryList":
                    QueryList();
                    break;
                case "QueryExcel":
                    QueryExcel();
                    break;
            }
        }

        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string startTime = Request.Params["startTime"];
            string endTime = Request.Params["endTime"];
            string barCode = Request.Params["barCode"];
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            // Defaults to page "0" with 15 rows. The time range and barcode are passed through
            // unchanged, even when missing.
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }
            var bll = new ChaimDownRecordBll();
            Response.Write(bll.SearchInfoAll(page, rows, startTime, endTime, barCode));
            Response.End();
        }

        private void QueryExcel()
        {
            // No paging defaults are applied here, so a missing page or rows reaches
            // SearchForExcel as null.
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string startTime = Request.Params["startTime"];
            string endTime = Request.Params["endTime"];
            string barCode = Request.Params["barCode"];
            var bll = new ChaimDownRecordBll();
            List<List<string>> list = bll.SearchForExcel(page, rows, startTime, endTime, barCode);
            //将DataTable转为Excel文件
            XSSFWorkbook workBook = new XSSFWorkbook();
            var sheet = workBook.CreateSheet("Sheet1");
            // Each inner list becomes one row. Item i becomes row i starting at 0, and its strings
            // fill cells 0, 1, 2 and so on. An empty list yields a workbook with one empty sheet.
            for (int i = 0; i < list.Count; i++)
            {
                var row = sheet.CreateRow(i);
                for (int j = 0; j < list[i].Count; j++)
                {
                    row.CreateCell(j).SetCellValue(list[i][j].ToString());
                }
            }
            MemoryStream file = new MemoryStream();
            workBook.Write(file);
            // The "yyyyMMddHHmmssfff" format gives a 17-digit timestamp down to the millisecond,
            // which keeps file names from two exports apart.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(file.ToArray());
            workBook = null;
            file.Close();
            file.Dispose();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
