/*
 * Maintains the paint-to-bucket relation records (tb_Paint_Bucket) through PaintInfoBLL's relation
 * methods. ProcessRequest reads "method" and routes to a paged, filtered listing, an
 * insert-or-update or a delete. Every action writes its result as plain text and ends the
 * response. ProcessRequest stores Request and Response in fields, and the private methods read
 * those fields, so they only work after it has run.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// Paint_BucketHandler 的摘要说明
    /// </summary>
    public class Paint_BucketHandler : IHttpHandler
    {
        //初始化
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            // An absent or unknown method matches no case and returns an empty text/plain body.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// 当前实例是否可以再利用
        /// </summary>
        public bool IsReusable
        {
            // False gives each request its own handler instance, which the per-request Request and
            // Response fields depend on.
            get
            {
                return false;
            }
        }

        /**
         * 描述：获取颜色-喷房关系
        */

        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string paintID = Request.Params["PaintID"];
            string bucketID = Request.Params["BucketID"];

            // Page and rows default to "0" and "15" when empty, while the PaintID and BucketID
            // filters go to SearchRelation unchanged, null when not sent.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            PaintInfoBLL paintBLL = new PaintInfoBLL();
            Response.Write(paintBLL.SearchRelation(page, rows, paintID, bucketID));
            Response.End();
        }

        /**
         * 描述：新增或更新颜色-喷房关系
        */

        private void SaveInfo()
        {
            string ID = Request.Params["ID"];
            string PaintID = Request.Params["PaintID"];
            string BucketID = Request.Params["BucketID"];

            PaintInfoBLL cBll = new PaintInfoBLL();
            tb_Paint_Bucket model = new tb_Paint_Bucket();

            model.PaintID = PaintID;
            model.BucketID = BucketID;

            // When the login cookie is present, its UserID, upper-cased, is recorded on the
            // relation; otherwise UserID is left unset.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }

            // ID "0" means insert with a new GUID string key; unlike the paint record save, no
            // CreateTime is set here. Any other ID is treated as an existing relation to update
            // with the new PaintID and BucketID.
            if (ID == "0")
            {
                model.ID = Guid.NewGuid().ToString();

                Response.Write(cBll.AddRelation(model) ? "true" : "false");
            }
            else
            {
                model.ID = ID;
                Response.Write(cBll.UpdateRelation(model) ? "true" : "false");
            }

            Response.End();
        }

        /**
         * 描述：删除指定颜色-喷房关系
        */

        private void DelInfo()
        {
            // Deletion needs only the relation key plus the optional user stamp; the other
            // relation fields stay unset on the model.
            string ID = Request.Params["ID"];
            PaintInfoBLL cBll = new PaintInfoBLL();
            tb_Paint_Bucket model = new tb_Paint_Bucket();
            model.ID = ID;

            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }

            Response.Write(cBll.DeleteRelation(model) ? "true" : "false");
            Response.End();
        }
    }
}
