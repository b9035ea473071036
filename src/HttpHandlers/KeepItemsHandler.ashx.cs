/*
 * Manages maintenance items. ProcessRequest dispatches on "method" to a paged listing, save,
 * delete or tree listing; each one calls KeepItemsBLL and ends the response with its output. Save
 * and delete both stamp the entity with the user id from the LoginUserInfo cookie, so the user is
 * recorded only when that cookie is present.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.Keep;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// KeepItemsHandler 的摘要说明
    /// </summary>
    public class KeepItemsHandler : IHttpHandler
    {
        /// <summary>
        /// Per-request state filled in by ProcessRequest. It is valid only for the current request,
        /// because IsReusable returns false.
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
                case "SaveInfo":
                    SaveInfo();
                    break;
                case "DelInfo":
                    DelInfo();
                    break;
                case "QueryContentList":
                    QueryContentList();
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

        #region ==保养项列表查询==
        private void QueryList()
        {
            string page = this.Request.Params["page"];
            string rows = this.Request.Params["rows"];
            string KeepItems = this.Request.Params["KeepItems"];
            string KeepLevelID = this.Request.Params["KeepLevelID"];
            // Defaults to page "0" with 15 rows. The KeepItems text and KeepLevelID filters pass
            // through as given.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            KeepItemsBLL kpb = new KeepItemsBLL();
            Response.Write(kpb.SearchInfoAll(page, rows, KeepItems, KeepLevelID));
            Response.End();
        }
        #endregion

        #region ==保养项保存==
        private void SaveInfo()
        {
            string ID = this.Request.Params["ID"];
            string KeepLevelID = this.Request.Params["KeepLevelID"];
            string KeepItems = this.Request.Params["KeepItems"];
            string Des = this.Request.Params["Des"];
            KeepItemsBLL kpb = new KeepItemsBLL();
            tb_KeepItems kp = new tb_KeepItems();
            kp.KeepLevelID = KeepLevelID;
            kp.KeepItems = KeepItems;
            kp.Des = Des;
            // The user id is uppercased before it is stored. Without the cookie, UserID is left
            // unset on the entity.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                kp.UserID = cookie["UserID"].ToUpper();
            }
            // "0" is the new-record marker and gets a GUID key. Otherwise the existing ID is
            // updated and UpdateTime is set to the server clock; the add path does not set
            // UpdateTime.
            if (ID == "0")
            {
                kp.ID = Guid.NewGuid().ToString();
                Response.Write(kpb.AddInfo(kp) ? "true" : "false");
            }
            else
            {
                kp.ID = ID;
                kp.UpdateTime = DateTime.Now;
                Response.Write(kpb.UpdateInfo(kp) ? "true" : "false");
            }
            Response.End();
        }
        #endregion

        #region ==保养项删除==
        private void DelInfo()
        {
            string ID = this.Request.Params["ID"];
            KeepItemsBLL kpb = new KeepItemsBLL();
            tb_KeepItems kp = new tb_KeepItems();
            kp.ID = ID;
            // The delete request also carries the uppercased user id, so the BLL receives who
            // asked for the removal.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                kp.UserID = cookie["UserID"].ToUpper();
            }
            Response.Write(kpb.DeleteInfo(kp) ? "true" : "false");
            Response.End();
        }
        #endregion

        private void QueryContentList()
        {
            KeepItemsBLL kpb = new KeepItemsBLL();
            // Takes no request parameters and writes whatever GetTreeData returns.
            Response.Write(kpb.GetTreeData());
            Response.End();
        }
    }
}
