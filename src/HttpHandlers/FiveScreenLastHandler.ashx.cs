/*
 * Serves the FiveScreenLast report table over HTTP. ProcessRequest reads the method parameter and
 * dispatches to a paged list, a save or a delete. Save and delete each build a
 * tb_Report_FiveScreenLast from request parameters and hand it to FiveScreenLastBLL. The BLL
 * result is written back as plain text, and save and delete answer with the literal words true or
 * false. The current HttpRequest and HttpResponse are kept in fields so the private actions can
 * reach them, and every action ends with Response.End.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.Report;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// FiveScreenLastHandler 的摘要说明
    /// </summary>
    public class FiveScreenLastHandler : IHttpHandler
    {
        /// <summary>
        /// Assigned at the start of every ProcessRequest; the action methods read these fields, so
        /// they may only run after that assignment.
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

            // A missing or unrecognised method value falls through to default, which leaves an
            // empty text/plain response.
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
                // False because this instance keeps the current request and response in fields,
                // and sharing it between requests would mix them.
                return false;
            }
        }

        /// <summary>
        /// Paging values go to the BLL as strings; when they are absent the page defaults to "0"
        /// and rows to "15", so a bare request becomes SearchInfoAll("0", "15").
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
            
            FiveScreenLastBLL BLL = new FiveScreenLastBLL();

            Response.Write(BLL.SearchInfoAll(page, rows));

            Response.End();
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private void SaveInfo()
        {
            string id = Request.Params["ID"];
            string stationID = Request.Params["StationID"];
            string stationNo = Request.Params["StationNo"];
            string UseRate = Request.Params["UseRate"];
            string PassRate = Request.Params["PassRate"];
            string Remark1 = Request.Params["Remark1"];

            FiveScreenLastBLL BLL = new FiveScreenLastBLL();
            tb_Report_FiveScreenLast Model = new tb_Report_FiveScreenLast();
            Model.StationID = stationID;
            Model.StationNo = stationNo;
            Model.UseRate = UseRate;
            Model.PassRate = PassRate;
            Model.Remark1 = Remark1;

            // An ID of exactly "0" marks a new row: it gets a fresh GUID and the current time and
            // is inserted. Any other ID, including null when the parameter is missing, is sent to
            // UpdateInfo, and CreateTime is left unset on the model.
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
        /// Only ID is filled in on the model, so DeleteInfo receives an otherwise empty entity.
        /// </summary>
        private void DelInfo()
        {
            string ID = Request.Params["ID"];

            FiveScreenLastBLL BLL = new FiveScreenLastBLL();
            tb_Report_FiveScreenLast Model = new tb_Report_FiveScreenLast();
            Model.ID = ID;

            Response.Write(BLL.DeleteInfo(Model) ? "true" : "false");

            Response.End();
        }
    }
}
