/*
 * Lists, creates, updates and deletes BOM rows that link PartNo1 to PartNo2, all through BomBLL.
 * ProcessRequest dispatches on the "method" parameter. Search results are written as the business
 * layer's text. Saves and deletes answer "true" or "false". Every branch ends the response after
 * writing.
 */
using System;
using System.Web;
using System.Web.SessionState;
using MESClassLibrary;
using MESClassLibrary.BLL;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers {
    /// <summary>
    /// BomHandler 的摘要说明
    /// </summary>
    public class BomHandler : IHttpHandler {
        private HttpRequest Request = null;
        private HttpResponse Response = null;
        public void ProcessRequest(HttpContext context) {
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

            }
        }

        public bool IsReusable {
            get {
                return false;
            }
        }
        /// <summary>
        /// 根据查询条件 查询 Bom信息信息 传给前台
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string PartNo1 = Request.Params["PartNo1"];
            string PartNo2 = Request.Params["PartNo2"];           
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            // Defaults to page "0" with 15 rows when the client sends none. The two part numbers
            // are passed through unchanged, including null.
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }
            var bll = new BomBLL();
            Response.Write(bll.SearchInfoAll(page, rows, PartNo1,PartNo2));
            Response.End();
        }

        /// <summary>
        /// 保存新增或编辑的信息
        /// </summary>
        private void SaveInfo()
        {
            string BomID = Request.Params["BomID"];
            string partNo1 = Request.Params["PartNo1"];
            string partno2 = Request.Params["PartNo2"];
           
            BomBLL bll = new BomBLL();
            tb_Bom model = new tb_Bom();
            model.PartNo1 = partNo1;
            model.PartNo2 = partno2;
            // The user ID comes from the LoginUserInfo cookie and is upper-cased. Without that
            // cookie, UserID stays unset on the model.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null) {
                model.UserID = cookie["UserID"].ToUpper();
            }
            // An ID of "0" marks a new row, which gets a fresh GUID string. Any other value,
            // including null when the parameter is missing, is treated as the key of an existing
            // row to update.
            if (BomID == "0")
            {
                model.BomID = Guid.NewGuid().ToString();
                Response.Write(bll.AddInfo(model) ? "true" : "false");            
            }
            else {
                model.BomID = BomID;
                Response.Write(bll.UpdateInfo(model) ? "true" : "false");
            } 
            Response.End();
        }

        /// <summary>
        /// 删除配置信息
        /// </summary>
        private void DelInfo() {
            // A delete sends only the key and the acting user. No part numbers are read.
            string BomID = Request.Params["BomID"];           
            BomBLL bll = new BomBLL();
            tb_Bom model = new tb_Bom();
            model.BomID = BomID;
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null) {
                model.UserID = cookie["UserID"].ToUpper();
            }
            Response.Write(bll.DeleteInfo(model) ? "true" : "false");           
            Response.End();
        }

 
    }
}
