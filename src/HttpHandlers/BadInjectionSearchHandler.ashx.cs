/*
 * Serves an HTTP endpoint for bad-injection records, selected by the "method" request parameter:
 * it either writes one page of search results as text or sends all matching rows as an .xlsx
 * download. ProcessRequest stores the current request and response in fields before dispatching,
 * and QueryList and QueryExcel read their parameters through those fields. Both paths pass the
 * same barcode, StartTime and EndTime filters to BadInjectionBLL. A missing or unrecognised method
 * writes no body.
 */
using MESClassLibrary.BLL;
using MESClassLibrary.BLL.BasicInfo;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// BadInjectionSearchHandler 的摘要说明
    /// </summary>
    public class BadInjectionSearchHandler : IHttpHandler
    {
        /// <summary>
        /// Assigned at the start of ProcessRequest. IsReusable is false, so each request gets its
        /// own handler instance and these fields are never shared between requests.
        /// </summary>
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

        #region  数据查询
        private void QueryList()
        {
            string pageByString = Request.Params["page"];
            string rowsByString = Request.Params["rows"];
            string barcode = Request.Params["barcode"];
            string startTime = Request.Params["StartTime"];
            string endTime = Request.Params["EndTime"];

            // Missing paging parameters default to page "0" and 15 rows. The values are passed on
            // as strings, so non-numeric input reaches the BLL unchanged.
            if (string.IsNullOrEmpty(pageByString))
            {
                pageByString = "0";
            }
            if (string.IsNullOrEmpty(rowsByString))
            {
                rowsByString = "15";
            }
            BadInjectionBLL bll = new BadInjectionBLL();
            Response.Write(bll.SearchInfoAll(pageByString, rowsByString, barcode, startTime, endTime));
            // Ends the response right after the result text, so nothing else is appended.
            Response.End();
        }

        #endregion

        #region 数据导出

        private void QueryExcel()
        {
            string barcode = Request.Params["barcode"];
            string startTime = Request.Params["StartTime"];
            string endTime = Request.Params["EndTime"];


            BadInjectionBLL bll = new BadInjectionBLL();
            List<List<string>> list = bll.SearchForExcel(barcode, startTime, endTime);

            XSSFWorkbook workbook = new XSSFWorkbook();

            ISheet sheet1 = workbook.CreateSheet("Sheet1");

            // Each inner list becomes one row, starting at row 0 and keeping its order. A row gets
            // only as many cells as its list holds, and every value is written as text.
            for (int i = 0; i < list.Count; i++)
            {
                IRow row = sheet1.CreateRow(i);
                for (int j = 0; j < list[i].Count; j++)
                {
                    row.CreateCell(j).SetCellValue(list[i][j].ToString());
                }
            }
            MemoryStream ms = new MemoryStream();
            workbook.Write(ms);

            // The file name is the current time in the "yyyyMMddHHmmssfff" pattern, which gives a
            // 17-digit name down to milliseconds.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());

            workbook = null;
            ms.Close();
            ms.Dispose();

        }
        #endregion


        /// <summary>
        /// False makes ASP.NET create a new handler for each request, which the per-request Request
        /// and Response fields rely on.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
