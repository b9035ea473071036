/*
 * Maintains equipment check items, the points inspected on each device, through CheckItemBLL. The
 * "method" parameter chooses a paged search, a save, a delete, combobox data, or the tree of items
 * for one device. Saves and deletes answer "true" or "false". Each branch writes its result and
 * ends the response.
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
    /// CheckItemHandler 的摘要说明
    /// </summary>
    public class CheckItemHandler : IHttpHandler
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
        /// <summary>
        /// 根据查询条件 查询 设备点检明细 信息 传给前台
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string CheckContent = Request.Params["CheckContent"];
            string DeviceID = Request.Params["DeviceID"];
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            // Defaults to page "0" and 15 rows. CheckContent and DeviceID filter the search and
            // may be null.
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }
            var bll = new CheckItemBLL();
            Response.Write(bll.SearchInfo(page, rows, CheckContent, DeviceID));
            Response.End();
        }

        /// <summary>
        /// 保存新增或编辑的信息
        /// </summary>
        private void SaveInfo()
        {
            // All fields, including Cycle and CheckVersion, are stored exactly as the strings
            // received. None is converted or validated here.
            string ID = Request.Params["ID"];
            string DeviceID = Request.Params["DeviceID"];
            string CheckContent = Request.Params["CheckContent"];
            string Standard = Request.Params["Standard"];
            string Way = Request.Params["Way"];
            string Cycle = Request.Params["Cycle"];
            string CheckVersion = Request.Params["CheckVersion"];
            CheckItemBLL bll = new CheckItemBLL();
            tb_CheckItem model = new tb_CheckItem();
            model.DeviceID = DeviceID;
            model.CheckContent = CheckContent;
            model.Standard = Standard;
            model.Way = Way;
            model.Cycle = Cycle;
            model.CheckVersion = CheckVersion;
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                // The acting user comes from the LoginUserInfo cookie and is upper-cased. Without
                // the cookie, UserID stays unset.
                model.UserID = cookie["UserID"].ToUpper();
            }
            // "0" marks a new item, which gets a GUID string as its ID. Any other ID, including a
            // missing one, updates the existing item.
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
        /// 删除信息
        /// </summary>
        private void DelInfo()
        {
            string ID = Request.Params["ID"];
            CheckItemBLL bll = new CheckItemBLL();
            tb_CheckItem model = new tb_CheckItem();
            model.ID = ID;
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }
            // This handler calls DelInfo on the business class, where the other handlers call
            // DeleteInfo.
            Response.Write(bll.DelInfo(model) ? "true" : "false");
            Response.End();
        }

        /// <summary>
        /// Returns the combobox data with no filter applied.
        /// </summary>
        private void QueryForCombobox()
        {
            CheckItemBLL bll = new CheckItemBLL();
            Response.Write(bll.GetComboboxData());
            Response.End();
        }

        /// <summary>
        /// 根据查询条件 查询 设备点检明细 信息 传给前台  点击设备 查询设备下 检查项明细   首页列表上的 点检项目
        /// </summary>
        private void QueryContentList()
        {
            // A single device ID selects which items GetTreeData returns. A missing ID is passed
            // on as null.
            string DeviceID = Request.Params["DeviceID"];

            CheckItemBLL bll = new CheckItemBLL();
            Response.Write(bll.GetTreeData(DeviceID));
            Response.End();
        }
    }
}
