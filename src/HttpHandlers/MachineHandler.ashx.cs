/*
 * Answers web requests for machine records: the "method" parameter picks a list query, a save, a
 * delete or a drop-down list, and each action reads its own request parameters, calls a fresh
 * MachineBLL and writes a plain-text result. ProcessRequest stores the request and response in
 * instance fields before it dispatches, and every action relies on that order. Saves and deletes
 * stamp the record with the UserID from the LoginUserInfo cookie when that cookie is present, and
 * they answer with the literal text "true" or "false".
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
    /// MachineHandler 的摘要说明
    /// </summary>
    public class MachineHandler : IHttpHandler
    {
        /// <summary>
        /// Only ProcessRequest sets this field, and the private actions read the request through
        /// it, so they must not run before dispatch.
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
            // Method names must match exactly, including case; a missing or unknown method matches
            // no case, so the response body stays empty.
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
                case "QueryForCombobox":
                    QueryForCombobox();
                    break;
            }
        }

        public bool IsReusable
        {
            // Returning false makes ASP.NET create a new instance for each request, so two
            // requests never share the Request and Response fields.
            get { return false; }
        }

        #endregion 成员

        #region 获得机台列表

        /// <summary>
        /// 根据机台名称查询机台列表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string machineno = Request.Params["MachineNo"];

            // A missing or empty page falls back to "0" and missing rows to "15"; both are passed
            // on as strings, not parsed here.
            if (string.IsNullOrEmpty(page)) { page = "0"; }
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            MachineBLL objBLL = new MachineBLL();
            Response.Write(objBLL.SearchInfoAll(page, rows, machineno));
            Response.End();
        }

        #endregion 获得机台列表

        #region 保存机台信息

        /// <summary>
        /// 保存机台信息
        /// </summary>
        private void SaveInfo()
        {
            string id = Request.Params["MachineID"];
            string machineno = Request.Params["MachineNo"];
            string des = Request.Params["Des"];

            MachineBLL objBLL = new MachineBLL();
            tb_Machine tb = new tb_Machine();
            tb.MachineNo = machineno;
            tb.Des = des;
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                // The cookie value is upper-cased before it is stored. Without the cookie, UserID
                // stays unset and the save still goes ahead.
                tb.UserID = hct["UserID"].ToUpper();
            }

            // Only the exact string "0" means a new machine, which gets a fresh GUID as MachineID;
            // any other value is used as the key of the row to update.
            if (id == "0")
            {
                tb.MachineID = Guid.NewGuid().ToString();
                Response.Write(objBLL.AddInfo(tb) ? "true" : "false");
            }
            else
            {
                tb.MachineID = id;
                Response.Write(objBLL.UpdateInfo(tb) ? "true" : "false");
            }

            Response.End();
        }

        #endregion 保存机台信息

        #region 删除机台

        /// <summary>
        /// 删除机台
        /// </summary>
        private void DelInfo()
        {
            string id = Request.Params["MachineID"];

            MachineBLL objBLL = new MachineBLL();
            tb_Machine tb = new tb_Machine();
            tb.MachineID = id;
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                // Delete also carries the user stamp, so DeleteInfo receives who removed the
                // machine along with its MachineID.
                tb.UserID = hct["UserID"].ToUpper();
            }

            Response.Write(objBLL.DeleteInfo(tb) ? "true" : "false");
            Response.End();
        }

        #endregion 删除机台

        #region 获取机台下拉列表
        /// <summary>
        /// 获取机台下拉列表
        /// </summary>
        private void QueryForCombobox()
        {
            MachineBLL objBLL = new MachineBLL();
            Response.Write(objBLL.GetComboboxData());
            Response.End();
        }

        #endregion
    }
}
