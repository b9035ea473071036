/*
 * Maintains injection-moulding part records (tb_Plastic) through PlasticBLL. ProcessRequest reads
 * "method" and routes to a paged search by StockNo, PartNo and StationID, an insert-or-update, a
 * delete and a combobox feed filtered by station. Each action writes the BLL result as plain text
 * and ends the response. Save and delete stamp the upper-cased UserID from the LoginUserInfo
 * cookie when it exists. The Request and Response fields are filled by ProcessRequest and shared
 * by all actions.
 */
using MESClassLibrary.BLL;
using MESClassLibrary.EFModel;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// PlasticHandler 的摘要说明
    /// </summary>
    public class PlasticHandler : IHttpHandler
    {
        //初始化
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            // Unknown or missing methods match no case and leave the response empty.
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
                // False gives every request its own instance, so the stored Request and Response
                // always belong to the current call.
                return false;
            }
        }

        /**
         * 描述：获取注塑车间信息
        */

        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StockNo = Request.Params["StockNo"];
            string PartNo = Request.Params["PartNo"];
            string StationID = Request.Params["StationID"];

            // Empty page and rows default to "0" and "15"; the three filters are forwarded
            // unchanged, null when absent.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            PlasticBLL bll = new PlasticBLL();
            Response.Write(bll.SearchInfoAll(page, rows, StockNo, PartNo, StationID));
            Response.End();
        }

        /**
         * 描述：保存信息
        */

        private void SaveInfo()
        {
            string ID = Request.Params["ID"];
            string StockNo = Request.Params["StockNo"];
            string PartNo = Request.Params["PartNo"];
            string CycleTime = Request.Params["CycleTime"];
            string StationID = Request.Params["StationID"];
            string IsBackup = Request.Params["IsBackup"];
            string Weight = Request.Params["Weight"];
            string OpenDebugTime = Request.Params["OpenDebugTime"];
            string PrinterNo = Request.Params["PrinterNo"];

            PlasticBLL cBLL = new PlasticBLL();
            tb_Plastic model = new tb_Plastic();
            model.StockNo = StockNo;
            model.PartNo = PartNo;
            model.StationID = StationID;

            // Each numeric field below is parsed with TryParse, so missing or malformed text
            // becomes 0 instead of failing the save.
            int i = 0;
            int.TryParse(CycleTime, out i);
            model.CycleTime = i;

            int j = 0;
            int.TryParse(IsBackup, out j);
            model.IsBackup = j;

            // Weight is parsed as a whole number: "12" gives 12, but "12.5" fails to parse and is
            // saved as 0.
            int k = 0;
            int.TryParse(Weight, out k);
            model.Weight = k;

            int p = 0;
            int.TryParse(OpenDebugTime, out p);
            model.OpenDebugTime = p;

            // PrinterNo follows the same rule, so an empty printer selection is stored as 0.
            int f = 0;
            int.TryParse(PrinterNo, out f);
            model.PrinterNo = f;
            model.StationID = StationID;

            // Without the login cookie, UserID stays unset and the save still proceeds.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }

            // ID "0" inserts a new record under a fresh GUID string key, with no CreateTime set;
            // any other value, null included, updates the record with that key.
            if (ID == "0")
            {
                model.ID = Guid.NewGuid().ToString();
                Response.Write(cBLL.AddInfo(model) ? "true" : "false");
            }
            else
            {
                model.ID = ID;
                Response.Write(cBLL.UpdateInfo(model) ? "true" : "false");
            }

            Response.End();
        }


        /**
         * 描述：删除指定ID的信息
        */

        private void DelInfo()
        {
            // Deletion sends only the key and the optional user stamp to DeleteInfo; the other
            // model fields stay unset.
            string ID = Request.Params["ID"];
            PlasticBLL gBLL = new PlasticBLL();
            tb_Plastic model = new tb_Plastic();
            model.ID = ID;

            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");

            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }

            // The BLL result is sent back as the literal text "true" or "false".
            Response.Write(gBLL.DeleteInfo(model) ? "true" : "false");
            Response.End();
        }

        /**
         * 描述：填充下拉框
        */

        private void QueryForCombobox()
        {
            // The combobox list is filtered by the posted StationID, which is null when the page
            // omits it.
            string StationID = Request.Params["StationID"];
            PlasticBLL cbll = new PlasticBLL();
            Response.Write(cbll.QueryForCombobox(StationID));
            Response.End();
        }
    }
}
