/*
 * Answers paged searches of bucket state. The bucket code and paint code filters are passed to
 * BucketStateBLL, and the result is written as plain text. QueryList is the only supported method,
 * so any other value of "method" produces an empty body.
 */
using MESClassLibrary.BLL.Painting;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// BucketStateHandler 的摘要说明
    /// </summary>
    public class BucketStateHandler : IHttpHandler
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
            }
        }

        /// <summary>
        /// 搜索bucket状态信息
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string bucketCode = Request.Params["bucketCode"];
            string paintCode = Request.Params["paintCode"];
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            // The defaults are page "0" and 15 rows. The filter values can be null and are passed
            // on unchanged.
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            var bll = new BucketStateBLL();
            Response.Write(bll.SearchInfo(page, rows, bucketCode, paintCode));
            Response.End();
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
