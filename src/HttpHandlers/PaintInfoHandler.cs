/*
 * Serves the paint master-data screens over HTTP. ProcessRequest reads the "method" parameter and
 * routes to one of four actions: a paged listing, an insert-or-update, a delete or a combobox
 * feed. Each action builds its input from request parameters, calls PaintInfoBLL, writes the
 * result as plain text and ends the response. Save and delete stamp the record with the
 * upper-cased UserID from the LoginUserInfo cookie when that cookie exists. ProcessRequest sets
 * the Request and Response fields, and every private method reads them, so it must run first.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// PaintInfoHandler 的摘要说明
    /// </summary>
    public class PaintInfoHandler : IHttpHandler
    {
        //初始化
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            // Request.Params searches query string, form, cookies and server variables together,
            // so the dispatcher accepts both GET and POST; a missing or unrecognised method falls
            // to default and the response body stays empty.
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
            // Returning false makes ASP.NET create a new handler for every request, so the Request
            // and Response fields are never shared between concurrent calls.
            get
            {
                return false;
            }
        }

        /**
         * 描述：获取颜色信息
        */

        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string paintCode = Request.Params["PaintCode"];

            // Missing paging values are filled before the BLL call: no page becomes "0" and no
            // rows becomes "15"; PaintCode is passed on as given, null when absent.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            PaintInfoBLL paintBLL = new PaintInfoBLL();
            Response.Write(paintBLL.SearchInfoAll(page, rows, paintCode));
            // Ending the response stops the request here, so nothing else is appended after the
            // written result.
            Response.End();
        }

        /**
         * 描述：新增或更新颜色信息
        */

        private void SaveInfo()
        {
            string ID = Request.Params["ID"];
            string PaintCode = Request.Params["PaintCode"];
            string PaintName = Request.Params["PaintName"];
            string PaintModel = Request.Params["PaintModel"];
            string CarModelCode = Request.Params["CarModelCode"];
            string IsUsing = Request.Params["IsUsing"];
            string IsPaint = Request.Params["IsPaint"];

            PaintInfoBLL cBll = new PaintInfoBLL();
            tb_PaintInfo model = new tb_PaintInfo();

            model.PaintCode = PaintCode;
            model.PaintName = PaintName;
            model.PaintModel = PaintModel;
            model.CarModelCode = CarModelCode;
            // Convert.ToInt32 turns a missing flag (null) into 0 but throws FormatException on
            // non-numeric text such as "yes".
            model.IsUsing = Convert.ToInt32(IsUsing);
            model.IsPaint = Convert.ToInt32(IsPaint);

            // The cookie is optional: without it UserID stays unset and the save still goes ahead.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }

            // The client marks a new row with ID "0", which gets a fresh GUID string key and a
            // CreateTime; any other value, null included, is used as the key of an existing row to
            // update.
            if (ID == "0")
            {
                model.ID = Guid.NewGuid().ToString();
                model.CreateTime = DateTime.Now;

                // The BLL's boolean is sent back as the literal text "true" or "false" for the
                // page script to test.
                Response.Write(cBll.AddInfo(model) ? "true" : "false");
            }
            else
            {
                model.ID = ID;
                Response.Write(cBll.UpdateInfo(model) ? "true" : "false");
            }

            Response.End();
        }

        /**
         * 描述：删除指定颜色信息
        */

        private void DelInfo()
        {
            string ID = Request.Params["ID"];
            PaintInfoBLL cBll = new PaintInfoBLL();
            tb_PaintInfo model = new tb_PaintInfo();
            model.ID = ID;

            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }

            Response.Write(cBll.DeleteInfo(model) ? "true" : "false");
            Response.End();
        }

        /**
         * 描述：填充下拉框
        */

        private void QueryForCombobox()
        {
            PaintInfoBLL ibll = new PaintInfoBLL();
            Response.Write(ibll.GetComboboxData());
            Response.End();
        }
    }
}
