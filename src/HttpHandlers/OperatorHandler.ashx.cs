/*
 * Handles operator records: the "method" parameter routes to list, save and delete actions, each
 * of which uses a new OperatorBLL and writes a plain-text result through the Response stored by
 * ProcessRequest. Listing filters by operator name and station. Saves and deletes stamp UserID
 * from the LoginUserInfo cookie when it is present, and answer with "true" or "false".
 */
using MESClassLibrary;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.Common;
using MESClassLibrary.EFModel;
using MESWebSite.CommonClass;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// OperatorHandler 的摘要说明
    /// </summary>
    public class OperatorHandler : IHttpHandler
    {
        /// <summary>
        /// Only ProcessRequest fills this field, and the actions below read it, so it must be set
        /// before any of them runs.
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
            // Only three names are handled, matched exactly; anything else produces an empty
            // response.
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
            }
        }

        public bool IsReusable
        {
            // Not reusable, so each request gets its own instance and its own fields.
            get { return false; }
        }

        #endregion 成员

        #region 获得操作员列表

        /// <summary>
        /// 根据操作员名称与工站,查询操作员列表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string opername = Request.Params["OperatorName"];
            string stationid = Request.Params["StationID"];

            // Page defaults to "0" and rows to "15" when absent or empty.
            if (string.IsNullOrEmpty(page)) { page = "0"; }
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            OperatorBLL objBLL = new OperatorBLL();
            // This list uses OperatorBLL.SearchInfo with two filters, name then station, in that
            // order.
            Response.Write(objBLL.SearchInfo(page, rows, opername, stationid));
            Response.End();
        }

        #endregion 获得操作员列表

        #region 保存操作员信息

        /// <summary>
        /// 保存操作员信息
        /// </summary>
        private void SaveInfo()
        {
            string id = Request.Params["OperatorID"];
            string stationid = Request.Params["StationID"];
            string operno = Request.Params["OperatorNo"];
            string opername = Request.Params["OperatorName"];
            // The password is copied from the request into OperatorPsw as it arrives, along with
            // the other fields.
            string operpsw = Request.Params["OperatorPsw"];
            string des = Request.Params["Des"];

            OperatorBLL objBLL = new OperatorBLL();
            tb_Operator tb = new tb_Operator();
            tb.StationID = stationid;
            tb.OperatorNo = operno;
            tb.OperatorName = opername;
            tb.OperatorPsw = operpsw;
            tb.Des = des;
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                // The cookie's UserID is upper-cased; with no cookie the field stays unset.
                tb.UserID = hct["UserID"].ToUpper();
            }

            // A value of "0" adds a new operator with a GUID key; any other OperatorID updates
            // that operator.
            if (id == "0")
            {
                tb.OperatorID = Guid.NewGuid().ToString();
                Response.Write(objBLL.AddInfo(tb) ? "true" : "false");
            }
            else
            {
                tb.OperatorID = id;
                Response.Write(objBLL.UpdateInfo(tb) ? "true" : "false");
            }

            Response.End();
        }

        #endregion 保存操作员信息

        #region 删除操作员

        /// <summary>
        /// 删除操作员
        /// </summary>
        private void DelInfo()
        {
            string id = Request.Params["OperatorID"];

            OperatorBLL objBLL = new OperatorBLL();
            tb_Operator tb = new tb_Operator();
            tb.OperatorID = id;
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                tb.UserID = hct["UserID"].ToUpper();
            }

            // The delete goes through OperatorBLL.DelInfo, with the user stamp attached when the
            // cookie was found.
            Response.Write(objBLL.DelInfo(tb) ? "true" : "false");
            Response.End();
        }

        #endregion 删除操作员
    }
}
