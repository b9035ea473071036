/*
 * Maintains the FiveScreenStandard report rows, which hold a name, a last-year figure and twelve
 * monthly figures. ProcessRequest dispatches on the method parameter to list, save or delete. Each
 * action passes a tb_Report_FiveScreenStandard or paging strings to FiveScreenStandardBLL and
 * writes the result as plain text, with true or false for save and delete. Numeric form fields are
 * turned into nullable decimals before saving. Request and Response live in fields for the length
 * of one call, so the handler is not reusable.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.Report;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// FiveScreenStandardHandler 的摘要说明
    /// </summary>
    public class FiveScreenStandardHandler : IHttpHandler
    {
        /// <summary>
        /// Set on each ProcessRequest before any action runs; the private methods depend on these
        /// fields being filled in.
        /// </summary>
        private HttpRequest Request = null;
        private HttpResponse Response = null;
        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="context">上下文</param>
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
                default:
                    break;
            }
        }

        /// <summary>
        /// 验证是否可用此处理程序
        /// </summary>
        public bool IsReusable
        {
            get
            {
                // Not reusable, because per-request state is held in instance fields.
                return false;
            }
        }

        /// <summary>
        /// Page defaults to "0" and rows to "15" when they are missing or empty; both go to the BLL
        /// unparsed.
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];

            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            
            FiveScreenStandardBLL BLL = new FiveScreenStandardBLL();

            Response.Write(BLL.SearchInfoAll(page, rows));

            Response.End();
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private void SaveInfo()
        {
            // The month keys are read exactly as Jan through Dec, with September read as "Sept",
            // so the client has to post that spelling.
            string id = Request.Params["ID"];
            string name = Request.Params["Name"];
            string lastYear = Request.Params["LastYear"];
            string jan = Request.Params["Jan"];
            string feb = Request.Params["Feb"];
            string mar = Request.Params["Mar"];
            string apr = Request.Params["Apr"];
            string may = Request.Params["May"];
            string jun = Request.Params["Jun"];
            string jul = Request.Params["Jul"];
            string aug = Request.Params["Aug"];
            string sept = Request.Params["Sept"];
            string oct = Request.Params["Oct"];
            string nov = Request.Params["Nov"];
            string dec = Request.Params["Dec"];

            FiveScreenStandardBLL BLL = new FiveScreenStandardBLL();
            tb_Report_FiveScreenStandard Model = new tb_Report_FiveScreenStandard();
            Model.Name = name;
            // Each figure becomes null when missing or empty; otherwise Convert.ToDecimal parses
            // it with the server's current culture. For example "12.5" yields 12.5m and "" yields
            // null. Text that is not a number throws FormatException before any BLL call is made,
            // so nothing is saved.
            Model.LastYear = string.IsNullOrEmpty(lastYear) ? (decimal?)null : Convert.ToDecimal(lastYear);
            Model.Jan = string.IsNullOrEmpty(jan) ? (decimal?)null : Convert.ToDecimal(jan);
            Model.Feb = string.IsNullOrEmpty(feb) ? (decimal?)null : Convert.ToDecimal(feb);
            Model.Mar = string.IsNullOrEmpty(mar) ? (decimal?)null : Convert.ToDecimal(mar);
            Model.Apr = string.IsNullOrEmpty(apr) ? (decimal?)null : Convert.ToDecimal(apr);
            Model.May = string.IsNullOrEmpty(may) ? (decimal?)null : Convert.ToDecimal(may);
            Model.Jun = string.IsNullOrEmpty(jun) ? (decimal?)null : Convert.ToDecimal(jun);
            Model.Jul = string.IsNullOrEmpty(jul) ? (decimal?)null : Convert.ToDecimal(jul);
            Model.Aug = string.IsNullOrEmpty(aug) ? (decimal?)null : Convert.ToDecimal(aug);
            Model.Sept = string.IsNullOrEmpty(sept) ? (decimal?)null : Convert.ToDecimal(sept);
            Model.Oct = string.IsNullOrEmpty(oct) ? (decimal?)null : Convert.ToDecimal(oct);
            Model.Nov = string.IsNullOrEmpty(nov) ? (decimal?)null : Convert.ToDecimal(nov);
            Model.Dec = string.IsNullOrEmpty(dec) ? (decimal?)null : Convert.ToDecimal(dec);

            // "0" means insert, with a new GUID ID and the current CreateTime. Any other value
            // updates the row with that ID, and CreateTime stays unset on the model.
            if (id == "0")
            {
                Model.ID = Guid.NewGuid().ToString();
                Model.CreateTime = DateTime.Now;
                Response.Write(BLL.AddInfo(Model) ? "true" : "false");
            }
            else
            {
                Model.ID = id;

                Response.Write(BLL.UpdateInfo(Model) ? "true" : "false");
            }

            Response.End();
        }

        /// <summary>
        /// Deletes by ID alone, since the model carries no other values.
        /// </summary>
        private void DelInfo()
        {
            string ID = Request.Params["ID"];

            FiveScreenStandardBLL BLL = new FiveScreenStandardBLL();
            tb_Report_FiveScreenStandard Model = new tb_Report_FiveScreenStandard();
            Model.ID = ID;

            Response.Write(BLL.DeleteInfo(Model) ? "true" : "false");

            Response.End();
        }
    }
}
