/*
 * Answers the 247 record query page. A QueryList request turns into one paged search on
 * Record247BLL, whose text result is written to the response before the request is ended.
 * ProcessRequest stores the request and response in fields that QueryList reads.
 */
using MESClassLibrary.BLL.Record247;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// Record_247Handler 的摘要说明
    /// </summary>
    public class Record_247Handler : IHttpHandler
    {
        #region ProcessRequest

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            //方法名
            string method = Request.Params["method"];

            // QueryList is the only action. Other method values produce an empty reply.
            switch (method)
            {
                case "QueryList":
                    QueryList();
                    break;
            }
        }

        /// <summary>
        /// False gives each request its own handler instance, so the stored Request and Response
        /// belong to that request alone.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region private field

        HttpRequest Request = null;
        HttpResponse Response = null;

        #endregion

        #region 查询247记录

        /// <summary>
        /// 查询247记录
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];

            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string BoxNo = Request.Params["BoxNo"];
            string PartNo2 = Request.Params["PartNo2"];
            string PartNo1 = Request.Params["PartNo1"];
            string OrderNo = Request.Params["OrderNo"];

            // Missing paging values default to page 0 and 15 rows.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            Record247BLL bll = new Record247BLL();

            // The filters are forwarded as received, including null for absent parameters. Their
            // order here must match the SearchInfoAll parameter order, because every argument is a
            // string and a swap would still compile.
            Response.Write(bll.SearchInfoAll(page, rows, StartTime, EndTime,BoxNo,PartNo2,PartNo1, OrderNo));

            Response.End();
        }

        #endregion

    }
}
