/*
 * Handles requests for ZPBom station records. ProcessRequest keeps the request and response in
 * fields and dispatches on the method parameter to listing, saving, deleting or a station lookup.
 * Each of these calls ZPBomBLL, writes its text result and ends the response. A missing or unknown
 * method writes nothing, and the per-request fields are why IsReusable returns false.
 */
using System;
using System.Web;
using System.Web.SessionState;
using MESClassLibrary.BLL.ZPPlan;
using MESClassLibrary;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ZPBomHandler 的摘要说明
    /// </summary>
    public class ZPBomHandler : IHttpHandler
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
                case "QueryForStep":
                    QueryForStep();
                    break;
            }
        }

        /// <summary>
        /// 获取站位列表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string productID1 = Request.Params["PartNo1"];
            string productID2 = Request.Params["PartNo2"];
            // Missing paging values fall back to page "0" with "15" rows. The two part numbers are
            // passed through as they are, even when null.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            var bll = new ZPBomBLL();
            Response.Write(bll.SearchStepInfo(page, rows, productID1, productID2));
            Response.End();
        }

        private void SaveInfo()
        {
            string ID = Request.Params["ID"];
            string StationID = Request.Params["StationID"];
            string ProductID1 = Request.Params["ProductID1"];
            string ProductID2 = Request.Params["ProductID2"];
            string MouldNo = Request.Params["MouldNo"];
            string Step = Request.Params["Step"];
            string IsHigh = Request.Params["IsHigh"];
            string IsCode = Request.Params["IsCode"];
            string IsPhoto = Request.Params["IsPhoto"];
            tb_ZPBom model = new tb_ZPBom();
            ZPBomBLL bll = new ZPBomBLL();
            model.StationID = StationID;
            model.ProductID1 = ProductID1;
            model.ProductID2 = ProductID2;
            model.MouldNo = MouldNo;
            // Step, IsCode and IsPhoto go through Convert.ToInt32, so a missing value becomes 0,
            // while non-numeric text throws before any save.
            model.Step = Convert.ToInt32(Step);
            model.IsScanCode = Convert.ToInt32(IsCode);
            model.IsPhoto = Convert.ToInt32(IsPhoto);
            // An ID of "0" creates a new record with a fresh Guid string as its ID; any other ID
            // updates that record. Either way the boolean result is written as "true" or "false".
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

        private void DelInfo()
        {
            string ID = Request.Params["ID"];
            var bll = new ZPBomBLL();
            tb_ZPBom model = new tb_ZPBom();
            model.ID = ID;
            // The deleting user is recorded, upper-cased, only when the LoginUserInfo cookie
            // exists; otherwise UserID stays unset on the model.
            HttpCookie c = Request.Cookies.Get("LoginUserInfo");
            if (c != null)
            {
                model.UserID = c["UserID"].ToUpper();
            }
            Response.Write(bll.DeleteInfo(model) ? "true" : "false");
            Response.End();
        }

        /// <summary>
        /// 根据产品获取可用站位
        /// </summary>
        private void QueryForStep()
        {
            // Neither value gets a default here, so an absent parameter reaches the BLL as null.
            string row = Request.Params["stationID"];
            string productID = Request.Params["ProductID"];
            var bll = new ZPBomBLL();
            Response.Write(bll.QueryForStep(row, productID));
            Response.End();
        }


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
