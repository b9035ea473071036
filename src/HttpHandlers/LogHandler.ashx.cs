/*
 * Serves the log listing. The only recognised method, "QueryList", reads paging, a time range and
 * an Op filter, then writes the result of LogBLL.SearchSearchInfoAll.
 */
using System.Web;
using MESClassLibrary.BLL.BasicInfo;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// LogHandler 的摘要说明
    /// </summary>
    public class LogHandler : IHttpHandler
    {
        /// <summary>
        /// Per-request fields assigned in ProcessRequest. IsReusable is false, so they are never
        /// shared between requests.
        /// </summary>
        HttpRequest Request = null;
        HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            this.Request = context.Request;
            this.Response = context.Response;

            string action = Request.Params["method"];
            switch (action)
            {
                case "QueryList":
                    QueryList();
                    break;
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #region ==日志列表查询==
        private void QueryList()
        {
            string page = this.Request.Params["page"];
            string rows = this.Request.Params["rows"];
            string StartTime = this.Request.Params["StartTime"];
            string EndTime = this.Request.Params["EndTime"];
            string Op = this.Request.Params["Op"];
            // Page defaults to "0" and rows to 15. StartTime, EndTime and Op are passed unchanged,
            // possibly null, so any filtering on them happens in the BLL call.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            
            LogBLL bll = new LogBLL();
            Response.Write(bll.SearchSearchInfoAll(page, rows, StartTime, EndTime, Op));
            Response.End();
        }
        #endregion
    }
}
