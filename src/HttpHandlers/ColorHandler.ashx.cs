/*
 * Maintains colour records through ColorBLL. The "method" parameter chooses a paged search, a
 * save, a delete, or one of two combobox feeds. Saves and deletes answer "true" or "false". Every
 * branch writes once and then ends the response.
 */
using System;
using System.Web;
using MESClassLibrary;
using MESClassLibrary.BLL;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using System.Web.SessionState;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ColorHandler 的摘要说明
    /// </summary>
    public class ColorHandler : IHttpHandler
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
                case "SaveInfo":
                    SaveInfo();
                    break;
                case "DelInfo":
                    DelInfo();
                    break;
                case "QueryForCombobox":
                    QueryForCombobox();
                    break;
                case "GetColorCombobox":
                    GetColorCombobox();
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
        /// <summary>
        /// 根据查询条件 查询 颜色信息 传给前台
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string ColorCode = Request.Params["ColorCode"];
          
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            // Missing paging values fall back to page "0" and 15 rows. ColorCode is the only
            // filter.
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }
            var bll = new ColorBLL();
            Response.Write(bll.SearchInfoAll(page, rows,ColorCode));
            Response.End();
        }

        /// <summary>
        /// 保存新增或编辑的信息
        /// </summary>
        private void SaveInfo()
        {
            // Five descriptive fields, including the two additional colour codes and the
            // description, are copied into the model as strings without checks.
            string ID = Request.Params["ID"];
            string ColorCode = Request.Params["ColorCode"];
            string ColorNo = Request.Params["ColorNo"];
            string ColorQQCode = Request.Params["ColorQQCode"];
            string ColorDQCode = Request.Params["ColorDQCode"];
            string Des = Request.Params["Des"];
            ColorBLL bll = new ColorBLL();
            tb_Color model = new tb_Color();
            model.ColorCode = ColorCode;
            model.ColorNo = ColorNo;
            model.ColorQQCode = ColorQQCode;
            model.ColorDQCode = ColorDQCode;
            model.Des = Des;
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                // The cookie's UserID is upper-cased. With no LoginUserInfo cookie, the model has
                // no user set.
                model.UserID = cookie["UserID"].ToUpper();
            }
            // "0" inserts a new colour with a GUID ID. Any other value updates the colour with
            // that ID.
            if (ID == "0")
            {
                model.ID = Guid.NewGuid().ToString();
                Response.Write(bll.AddInfo(model) ? "true" : "false");
            }
            else
            {
                model.ID = ID;
                Response.Write(bll.UpdateInfo(model) ? "true" : "false");
            }
            Response.End();
        }

        /// <summary>
        /// 删除颜色信息
        /// </summary>
        private void DelInfo()
        {
            // A delete needs only the ID. The acting user is attached when the cookie is present.
            string ID = Request.Params["ID"];
            ColorBLL bll = new ColorBLL();
            tb_Color model = new tb_Color();
            model.ID = ID;
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }
            Response.Write(bll.DeleteInfo(model) ? "true" : "false");
            Response.End();
        }

        /// <summary>
        /// Uses GetComboboxData, which is a separate feed from the one GetColorCombobox writes
        /// below.
        /// </summary>
        private void QueryForCombobox()
        {
            ColorBLL bll = new ColorBLL();
            Response.Write(bll.GetComboboxData());
            Response.End();
        }

        /// <summary>
        /// Reached with method=GetColorCombobox and writes the result of GetComboboxColor. It
        /// shares no code with QueryForCombobox.
        /// </summary>
        private void GetColorCombobox() {
            ColorBLL bll = new ColorBLL();
            Response.Write(bll.GetComboboxColor());
            Response.End();
        }
    }
}
