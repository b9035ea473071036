/*
 * Maintains production lines. "method" selects a paged search, save, delete or combobox listing,
 * each handled by LineBLL, and the reply is either "true"/"false" or the BLL's text. The user from
 * the LoginUserInfo cookie is passed to every operation except the combobox, which takes no input.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// LineHandler 的摘要说明
    /// </summary>
    public class LineHandler : IHttpHandler
    {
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
                case "QueryForCombobox":
                    QueryForCombobox();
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

        #region ==线体列表查询==
        private void QueryList()
        {
            string page = this.Request.Params["page"];
            string rows = this.Request.Params["rows"];
            string LineName = this.Request.Params["LineName"];
            string PlaceID = this.Request.Params["PlaceID"];
            // UserID stays "" without the login cookie. With the cookie, the value is trimmed but
            // keeps its original case, unlike save and delete, which uppercase it.
            string UserID = "";
            if (Request.Cookies["LoginUserInfo"] != null)
            {
                UserID = Request.Cookies["LoginUserInfo"]["UserID"].Trim();
            }

            // Uses page "0" and 15 rows when absent. LineName and PlaceID pass through as filters.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            LineBLL hlb = new LineBLL();
            Response.Write(hlb.SearchInfo(page, rows, LineName, PlaceID, UserID));
            Response.End();
        }
        #endregion

        #region ==线体保存==
        private void SaveInfo()
        {
            string LineID = this.Request.Params["LineID"];
            string PlaceID = this.Request.Params["PlaceID"];
            string LineName = this.Request.Params["LineName"];
            string Des = this.Request.Params["Des"];
            LineBLL hbb = new LineBLL();
            tb_Line hel = new tb_Line();
            hel.PlaceID = PlaceID;
            hel.LineName = LineName;
            hel.Des = Des;
            // The user id is uppercased, and left unset if the cookie is missing.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                hel.UserID = cookie["UserID"].ToUpper();
            }
            // LineID "0" denotes a new line, which receives a GUID. Any other value updates that
            // line.
            if (LineID == "0")
            {
                hel.LineID = Guid.NewGuid().ToString();
                Response.Write(hbb.AddInfo(hel) ? "true" : "false");
            }
            else
            {
                hel.LineID = LineID;
                Response.Write(hbb.UpdateInfo(hel) ? "true" : "false");
            }
            Response.End();
        }
        #endregion

        #region ==线体删除==
        private void DelInfo()
        {
            string LineID = this.Request.Params["LineID"];
            LineBLL hbb = new LineBLL();
            tb_Line hel = new tb_Line();
            hel.LineID = LineID;
            // The delete also carries the uppercased user id when the cookie exists.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                hel.UserID = cookie["UserID"].ToUpper();
            }
            Response.Write(hbb.DelInfo(hel) ? "true" : "false");
            Response.End();
        }
        #endregion

        #region ==线体ComboboxList查询==
        private void QueryForCombobox()
        {
            // Takes no parameters, so the list is the same for every caller.
            LineBLL lbll = new LineBLL();
            Response.Write(lbll.GetComboboxData());
            Response.End();
        }
        #endregion
    }
}
