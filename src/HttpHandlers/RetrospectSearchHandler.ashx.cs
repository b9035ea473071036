/*
 * Serves the traceability search page. A QueryList request reads the paging values, the barcode
 * and a time range, passes them to RetrospectSearchBll, writes the returned text and ends the
 * response. ProcessRequest keeps the request and response in private fields that QueryList reads
 * afterwards.
 */
using System.Web;
using System.Web.SessionState;
using MESClassLibrary.BLL.TruckBox;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// RetrospectSearchHandler 的摘要说明
    /// </summary>
    public class RetrospectSearchHandler : IHttpHandler
    {
        #region ProcessRequest

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            _request = context.Request;
            _response = context.Response;

            string method = _request.Params["method"];

            // QueryExcel and unknown method values write nothing back. Only QueryList produces
            // output.
            switch (method)
            {
                case "QueryList":
                    QueryList();
                    break;
                case "QueryExcel":
                    break;
            }
        }
        #endregion

        #region 追溯查询

        /// <summary>
        /// 追溯查询
        /// </summary>
        private void QueryList()
        {
            string page = _request.Params["page"];
            string rows = _request.Params["rows"];

            string barcode = _request.Params["barcode"];
            string startTime = _request.Params["startTime"];
            string endTime = _request.Params["endTime"];

            // Missing paging values fall back to page 0 and 15 rows. Both are passed on as
            // strings.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            RetrospectSearchBll bll = new RetrospectSearchBll();;

            // The barcode and time filters are forwarded unchanged, including null for absent
            // parameters. They keep the SearchInfoAll argument order because all of them are
            // strings.
            _response.Write(bll.SearchInfoAll(page, rows, barcode, startTime, endTime));

            _response.End();
        }
        #endregion

        /// <summary>
        /// A new handler per request keeps the _request and _response fields from being shared
        /// between concurrent requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #region private field

        private HttpRequest _request = null;

        private HttpResponse _response = null;

        #endregion
    }
}
