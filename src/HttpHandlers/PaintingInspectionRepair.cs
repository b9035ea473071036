/*
 * Answers paged queries for repair inspection results. ProcessRequest dispatches on the "method"
 * parameter. QueryList collects paging values, a time range and an inspect-result filter, writes
 * the text returned by InspectResultBLL.SearchInfoByRepair and ends the response.
 */
using MESClassLibrary.BLL.Check;
using System.Web;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// PaintingInspectionRepair 的摘要说明
    /// </summary>
    public class PaintingInspectionRepair : IHttpHandler
    {
        //初始化
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            // Every response from this handler is labelled plain text, whatever the action writes.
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
                    QueryExcelNew();
                    break;
                default:
                    break;
            }
        }
        private void QueryList()
        {
            // StartTime, EndTime and inspectResult are forwarded as raw strings, null when absent;
            // no parsing happens here.
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string inspectResult = Request.Params["inspectResult"];            
            // Empty paging values default to page "0" and rows "15" before the BLL call.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            InspectResultBLL BLL = new InspectResultBLL();
            Response.Write(BLL.SearchInfoByRepair(page, rows, StartTime, EndTime, inspectResult));
            Response.End();
        }

        /// <summary>
        /// 当前实例是否可以再利用
        /// </summary>
        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET build a new instance per request, so the Request and
                // Response fields belong to one request only.
                return false;
            }
        }

        private void QueryExcelNew()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string inspectResult = Request.Params["inspectResult"];
            InspectResultBLL BLL = new InspectResultBLL();
            
        }
    }
}
