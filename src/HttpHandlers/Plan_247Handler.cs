/*
 * Serves the production-plan records (tb_Plan_247) used by the planning page. ProcessRequest reads
 * "method" and routes to seven actions, each a thin wrapper around one Plan247BLL call whose
 * result is written as plain text before the response ends. Those actions are a paged list by date
 * range and order number, an insert-or-update, an order lookup by start time, a combobox feed, a
 * mismatch query for one plan, an order-number combobox for a start time and an item query for one
 * order. Request and Response are stored in fields by ProcessRequest and read by every action.
 */
using MESClassLibrary.BLL.Plan247;
using MESClassLibrary.EFModel;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// Plan_247Handler 的摘要说明
    /// </summary>
    public class Plan_247Handler : IHttpHandler
    {
        //初始化
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            // A missing or unlisted method reaches default and returns an empty body.
            string method = Request.Params["method"];

            switch (method)
            {
                case "QueryList":
                    QueryList();
                    break;
                case "SaveInfo":
                    SaveInfo();
                    break;
                case "SearchOrderNo":
                    SearchOrderNo();
                    break;
                case "QueryForCombobox":
                    QueryForCombobox();
                    break;
                case "GetMistake":
                    GetMistake();
                    break;
                case "QueryForComboboxOrderNo":
                    QueryForComboboxOrderNo();
                    break;
                case "QueryForItem":
                    QueryForItem();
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
                // False means ASP.NET creates a new handler for each request, which the
                // per-request fields rely on.
                return false;
            }
        }

        /**
         * 描述：获取信息
        */

        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string startTime = Request.Params["StartTime"];
            string endTime = Request.Params["EndTime"];
            string orderNo = Request.Params["OrderNo"];

            // Missing paging values become page "0" and rows "15"; StartTime, EndTime and OrderNo
            // are passed to SearchInfoAll as raw strings.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            Plan247BLL planbll = new Plan247BLL();
            Response.Write(planbll.SearchInfoAll(page, rows, startTime, endTime, orderNo));
            Response.End();
        }

        /**
         * 描述：保存信息
        */

        private void SaveInfo()
        {
            string ID = Request.Params["ID"];
            string OrderNo = Request.Params["OrderNo"];
            string Item = Request.Params["Item"];
            string PartNo = Request.Params["PartNo"];
            string PartName = Request.Params["PartName"];
            string PartConfig = Request.Params["PartConfig"];
            string OrderCount = Request.Params["OrderCount"];
            // Only OrderNo, PartNo, Des, Item and OrderCount are copied onto the model below.
            string Des = Request.Params["Des"];

            Plan247BLL cBLL = new Plan247BLL();
            tb_Plan_247 model = new tb_Plan_247();

            model.OrderNo = OrderNo;
            model.PartNo = PartNo;
            model.Des = Des;

            // TryParse leaves 0 when the text is missing or not a whole number, so Item "abc" or
            // an empty OrderCount are stored as 0 instead of raising an error.
            int i = 0;
            int.TryParse(Item, out i);
            model.Item = i;

            int j = 0;
            int.TryParse(OrderCount, out j);
            model.OrderCount = j;

            // ID "0" inserts a new plan under a fresh GUID string key with the current time as
            // CreateTime; any other value updates the plan with that key.
            if (ID == "0")
            {
                model.ID = Guid.NewGuid().ToString();
                model.CreateTime = DateTime.Now;

                // A new plan starts with every progress counter at 0 and IsFinish at 0; these are
                // assigned only on the insert path.
                model.LyCount = 0;
                model.RepairCount = 0;
                model.ScrapCount1 = 0;
                model.ScrapCount2 = 0;
                model.CompleteCount = 0;
                model.IsFinish = 0;

                // The BLL's success flag reaches the client as the text "true" or "false".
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
         * 描述：查询订单信息
        */

        private void SearchOrderNo()
        {
            // The StartTime string is handed to the BLL as received, null if absent.
            string startTime = Request.Params["StartTime"];
            Plan247BLL ibll = new Plan247BLL();
            Response.Write(ibll.SearchOrderNo(startTime));
            Response.End();
        }

        /**
         * 描述：获取下拉框信息
        */

        private void QueryForCombobox()
        {
            Plan247BLL ibll = new Plan247BLL();
            Response.Write(ibll.GetComboboxData());
            Response.End();
        }

        /**
         * 描述：查询不匹配的内容
        */

        private void GetMistake()
        {
            // Mismatches are looked up for the single plan whose ID is posted.
            string ID = Request.Params["ID"];
            Plan247BLL cbll = new Plan247BLL();
            Response.Write(cbll.GetMistake(ID));
            Response.End();
        }

        /**
         * 描述：自动生成订单号
        */

        private void QueryForComboboxOrderNo()
        {
            // Order-number options are produced by the BLL from the posted StartTime alone.
            string startTime = Request.Params["StartTime"];
            Plan247BLL ibll = new Plan247BLL();
            Response.Write(ibll.QueryForComboboxOrderNo(startTime));
            Response.End();
        }

        /**
         * 描述：自动填充当前订单号下面的项次的最大值
        */

        private void QueryForItem()
        {
            // The item value for the posted OrderNo comes straight from the BLL.
            string orderNo = Request.Params["OrderNo"];
            Plan247BLL ibll = new Plan247BLL();
            Response.Write(ibll.QueryForItem(orderNo));
            Response.End();
        }
    }
}
