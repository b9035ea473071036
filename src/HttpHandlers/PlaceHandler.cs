/*
 * Manages place records (tb_Place) keyed by PlaceID rather than ID. ProcessRequest dispatches on
 * "method" to four actions, each backed by PlaceBLL: a paged search by place name and FactoryID,
 * an insert-or-update, a delete and a combobox feed. Each action writes the BLL result as plain
 * text and ends the response. Save and delete attach the upper-cased UserID from the LoginUserInfo
 * cookie when it is present. The shared Request and Response fields are assigned in ProcessRequest
 * before any action reads them.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// PlaceHandler 的摘要说明
    /// </summary>
    public class PlaceHandler : IHttpHandler
    {
        //初始化
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            // Unrecognised or missing methods fall through to default and produce an empty
            // response.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// 当前实例是否可以再利用
        /// </summary>
        public bool IsReusable
        {
            get
            {
                // False ensures a fresh handler per request, keeping the per-request fields from
                // being overwritten by another call.
                return false;
            }
        }

        /**
         * 描述：获取厂房信息
        */

        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string PlaceName = Request.Params["PlaceName"];
            string FactoryID = Request.Params["FactoryID"];

            // Empty page and rows become "0" and "15"; PlaceName and FactoryID pass through to
            // SearchInfo unchanged.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            PlaceBLL pBll = new PlaceBLL();
            Response.Write(pBll.SearchInfo(page, rows, PlaceName, FactoryID));
            Response.End();
        }

        /**
         * 描述：新增或更新厂房信息
        */

        private void SaveInfo()
        {
            // The key arrives as "PlaceID", not "ID", so the page must post that name for updates
            // and deletes to find their row.
            string PlaceID = Request.Params["PlaceID"];
            string FactoryID = Request.Params["FactoryID"];
            string PlaceName = Request.Params["PlaceName"];
            string Des = Request.Params["Des"];

            PlaceBLL cBll = new PlaceBLL();
            tb_Place model = new tb_Place();

            model.FactoryID = FactoryID;
            model.PlaceName = PlaceName;
            model.Des = Des;

            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }

            // PlaceID "0" creates a new place under a fresh GUID string key, with no CreateTime
            // set; any other value, null included, updates the place with that key.
            if (PlaceID == "0")
            {
                model.PlaceID = Guid.NewGuid().ToString(); 

                // The boolean from the BLL is returned to the caller as the text "true" or
                // "false".
                Response.Write(cBll.AddInfo(model) ? "true" : "false");
            }
            else
            {
                model.PlaceID = PlaceID;
                Response.Write(cBll.UpdateInfo(model) ? "true" : "false");
            }

            Response.End();
        }

        /**
         * 描述：删除指定厂房信息
        */

        private void DelInfo()
        {
            string PlaceID = Request.Params["PlaceID"];
            PlaceBLL cBll = new PlaceBLL();
            tb_Place model = new tb_Place();

            // Only the user stamp and the key are filled before DelInfo; the order of the two
            // assignments has no effect on the call.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }
            model.PlaceID = PlaceID;

            Response.Write(cBll.DelInfo(model) ? "true" : "false");
            Response.End();
        }

        private void QueryForCombobox()
        {
            // The combobox list is taken from PlaceBLL without any filter parameter.
            PlaceBLL ibll = new PlaceBLL();
            Response.Write(ibll.GetComboboxData());
            Response.End();
        }
    }
}
