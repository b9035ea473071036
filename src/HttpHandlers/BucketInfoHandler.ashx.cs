/*
 * Maintains bucket number records through BucketInfoBLL. The "method" parameter selects a paged
 * search, a save, a delete or the list for a combobox. Saves and deletes answer "true" or "false",
 * and every branch ends the response after writing.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// 桶号
    /// </summary>
    public class BucketInfoHandler : IHttpHandler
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
        /// 根据查询条件 查询 桶号的信息 传给前台
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string BucketCode = Request.Params["BucketCode"];
          
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            // Missing paging values become page "0" and 15 rows. A missing BucketCode is passed on
            // as null.
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }
            var bll = new BucketInfoBLL();
            Response.Write(bll.SearchInfoAll(page, rows, BucketCode));
            Response.End();
        }

        /// <summary>
        /// 保存新增或编辑的信息
        /// </summary>
        private void SaveInfo()
        {
            string ID = Request.Params["ID"];
            string BucketCode = Request.Params["BucketCode"];
            string BucketName = Request.Params["BucketName"];
            string IsUsing = Request.Params["IsUsing"];
            BucketInfoBLL bll = new BucketInfoBLL();
            tb_BucketInfo model = new tb_BucketInfo();
            model.BucketCode = BucketCode;
            model.BucketName = BucketName;
            // Convert.ToInt16 turns a missing IsUsing into 0 and "1" into 1. A non-numeric value
            // throws FormatException before anything is saved.
            model.IsUsing = Convert.ToInt16(IsUsing);
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                // The cookie's UserID is upper-cased. With no LoginUserInfo cookie, UserID is left
                // unset.
                model.UserID = cookie["UserID"].ToUpper();
            }
            // An ID of "0" means insert. Only that path gets a new GUID and sets CreateTime to the
            // current server time. An update leaves CreateTime at its default on the model.
            if (ID == "0")
            {
                model.ID = Guid.NewGuid().ToString();
                model.CreateTime = DateTime.Now;
              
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
        /// 删除桶号信息
        /// </summary>
        private void DelInfo()
        {
            // Only the ID and the acting user are set on the model sent for deletion.
            string ID = Request.Params["ID"];
            BucketInfoBLL bll = new BucketInfoBLL();
            tb_BucketInfo model = new tb_BucketInfo();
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
        /// Takes no parameters and writes whatever GetComboboxData returns.
        /// </summary>
        private void QueryForCombobox()
        {
            BucketInfoBLL bll = new BucketInfoBLL();
            Response.Write(bll.GetComboboxData());
            Response.End();
        }
    }
}
