/*
 * Serves barcode record searches to a page as plain text. ProcessRequest stores the request and
 * response in fields, reads the "method" parameter and calls one of two query methods. Each query
 * method fills in paging and time-window defaults, passes the values to BarCodeRecordBLL and
 * writes its result before ending the response. A missing or unrecognised method produces an empty
 * body.
 */
using MESWebSite.WebDAL;
using System;
using System.Web;
using System.Data.SqlClient;
using MESWebSite.CommonClass;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// BarCodeReportnHandler 的摘要说明
    /// </summary>
    public class BarCodeReportnHandler : IHttpHandler
    {
        private HttpRequest Request = null;
        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            // The match is exact and case-sensitive, so "querylist" falls through the switch and
            // nothing is written.
            string method = Request.Params["method"];
            switch (method)
            {
                case "QueryList":
                    QueryList();
                    break;
                case "QueryList1":
                    QueryList1();
                    break;

            }
        }

        /// <summary>
        /// 根据查询条件 查询 条码记录 传给前台   冲压那边
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StationID = Request.Params["StationID"];
            string barcode = Request.Params["barcode"];
            string startTime = Request.Params["startTime"];
            string endTime = Request.Params["endTime"];
            if (string.IsNullOrEmpty(page))
            {
                // Without a page parameter the page defaults to "0" and the size to 15 rows, and
                // both are passed on as strings.
                page = "0";
            }
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            // The defaults apply only when startTime is empty, and they replace both ends. A
            // request with startTime but no endTime passes a null endTime. For example, a call at
            // 14:30 searches from 00:00:00 to 23:59:59 of the current day.
            if (string.IsNullOrEmpty(startTime))
            {
                startTime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
                endTime = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
            }
             var bll = new MESClassLibrary.BLL.Injection.BarCodeRecordBLL();
            Response.Write(bll.SearchInfoAll(page, rows, StationID, barcode, startTime, endTime));
            // Response.End stops the request here, so nothing after the write is sent.
            Response.End();
        }
        //QueryList1 为下线查重 使用  时间  当天8点-明天8点
        /// <summary>
        /// 根据查询条件 查询 重复条码记录 传给前台   冲压那边
        /// </summary>
        private void QueryList1()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string startTime = Request.Params["startTime"];
            string endTime = Request.Params["endTime"];
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            if (string.IsNullOrEmpty(startTime))
            {
                // The default window runs from 08:00 to 08:00 on the next day. At 14:00 it runs
                // from today 08:00 to tomorrow 08:00. At 03:00 it runs from yesterday 08:00 to
                // today 08:00. The two branches cover hours 0–23 between them.
                if (DateTime.Now.Hour >= 8 && DateTime.Now.Hour <= 23)
                {
                    startTime = DateTime.Now.ToString("yyyy-MM-dd") + " 08:00:00";
                    endTime = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + " 08:00:00";
                }
                else if (DateTime.Now.Hour >= 0 && DateTime.Now.Hour <= 7)
                {
                    startTime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 08:00:00";
                    endTime = DateTime.Now.ToString("yyyy-MM-dd") + " 08:00:00";
                }

            }
            var bll = new MESClassLibrary.BLL.Injection.BarCodeRecordBLL();
            Response.Write(bll.SearchInfoByRepeat(page, rows, startTime, endTime));
            Response.End();
        }

        /// <summary>
        /// Returning false makes ASP.NET use a fresh instance for each request, so the Request and
        /// Response fields are never shared between requests.
        /// </summary>
        public bool IsReusable {
            get {
                return false;
            }
        }
    }
}
