/*
 * Serves injection production plans. ProcessRequest dispatches on method to two paged queries, a
 * full save, a narrower save of shift and weight fields, a delete, and two helpers that compute a
 * plan's start or end time. Save and delete build a tb_InjectionPlan from request parameters, add
 * the user ID from the LoginUserInfo cookie when it is present, and reply true or false from
 * InjectionPlanBLL. Numeric inputs are parsed leniently, so bad text becomes 0 instead of an
 * error. Request and Response are held in fields for the current call only.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// InjectionPlanHandler 的摘要说明
    /// </summary>
    public class InjectionPlanHandler : IHttpHandler
    {
        /// <summary>
        /// Set at the top of ProcessRequest; every action reads them, so they must be assigned
        /// first.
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
                case "QueryListALL":
                    QueryListALL();
                    break;
                case "SaveInfo":
                    SaveInfo();
                    break;
                case "SaveInfo2":
                    SaveInfo2();
                    break;
                case "DelInfo":
                    DelInfo();
                    break;
                case "GetEndTime":
                    GetEndTime();
                    break;
                case "GetStartTime":
                    GetStartTime();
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
                // Not reusable, because the instance fields belong to a single request.
                return false;
            }
        }

        /// <summary>
        /// Filters by station and StockNo, with page defaulting to "0" and rows to "15". Values go
        /// to SearchInfoAll as strings.
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StationID = Request.Params["StationID"];
            string StockNo = Request.Params["StockNo"];

            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            
            InjectionPlanBLL BLL = new InjectionPlanBLL();

            Response.Write(BLL.SearchInfoAll(page, rows,StationID, StockNo));

            Response.End();
        }
        /// <summary>
        /// Like QueryList but also passes StartTime and EndTime unchanged to SearchInfoAll2 to
        /// limit the range.
        /// </summary>
        private void QueryListALL()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StationID = Request.Params["StationID"];
            string StockNo = Request.Params["StockNo"];
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];

            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            InjectionPlanBLL BLL = new InjectionPlanBLL();

            Response.Write(BLL.SearchInfoAll2(page, rows, StationID, StockNo,StartTime,EndTime));

            Response.End();
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private void SaveInfo()
        {
            string injectionPlanID = Request.Params["InjectionPlanID"];
            string stationID = Request.Params["StationID"];
            string beginTime = Request.Params["BeginTime"];
            // The StockNo parameter is read into hh and stored as Model.StockNo.
            string hh = Request.Params["StockNo"];
            string planCount = Request.Params["PlanCount"];
            string EndTime = Request.Params["EndTime"];
            string RealCycle = Request.Params["RealCycle"];
            String PartNo = Request.Params["PartNo"];
            string workClass = Request.Params["workClass"];
            string JK_Weight= Request.Params["JK_Weight"];
            string Waste_Weight= Request.Params["Waste_Weight"];
            string ProductNature= Request.Params["ProductNature"];

            InjectionPlanBLL BLL = new InjectionPlanBLL();
            tb_InjectionPlan Model = new tb_InjectionPlan();
            Model.StationID = stationID;
            // BeginTime and EndTime are stored as the raw posted strings, without parsing.
            Model.BeginTime = beginTime;
            Model.StockNo = hh;
            Model.PartNo = PartNo;
            Model.ProductNature = ProductNature;
            // TryParse leaves 0 for missing or non-numeric text, so PlanCount "12a" saves as 0
            // rather than failing. The same holds for RealCycle, JK_Weight and Waste_Weight. The
            // two weights are integers, so "3.5" also becomes 0.
            int PlanCount = 0;
            int.TryParse(planCount,out PlanCount);
            Model.PlanCount = PlanCount;
            decimal realCycle;
            decimal.TryParse(RealCycle, out realCycle);
            Model.RealCycle = realCycle;
            Model.EndTime = EndTime;
            Model.workClass = workClass;

            int JK_Weight1 = 0;
            int.TryParse(JK_Weight, out JK_Weight1);
            Model.JK_Weight = JK_Weight1;

            int Waste_Weight1 = 0;
            int.TryParse(Waste_Weight, out Waste_Weight1);

            Model.Waste_Weight = Waste_Weight1;
            // When the login cookie exists, its UserID sub-value is upper-cased into the model;
            // without the cookie UserID stays unset.
            HttpCookie myCookie = Request.Cookies.Get("LoginUserInfo");
            if (myCookie != null)
            {
                Model.UserID = myCookie["UserID"].ToUpper();
            }

            // "0" creates a plan with a new GUID and zeroed CompleteCount, BadCount and Qty. Any
            // other ID updates that plan through UpdateInfo.
            if (injectionPlanID == "0")
            {
                Model.InjectionPlanID = Guid.NewGuid().ToString();
                Model.CompleteCount = 0;
                Model.BadCount = 0;
                Model.Qty = 0;
                Response.Write(BLL.AddInfo(Model) ? "true" : "false");
            }
            else
            {
                Model.InjectionPlanID = injectionPlanID;
                Response.Write(BLL.UpdateInfo(Model) ? "true" : "false");
            }

            Response.End();
        }
        /// <summary>
        /// Updates only the shift and the two weights for the given plan through UpdateInfo2.
        /// Weights that fail to parse are sent as 0.
        /// </summary>
        private void SaveInfo2()
        {
            string injectionPlanID = Request.Params["InjectionPlanID"];
            string workClass = Request.Params["workClass"];
            string JK_Weight= Request.Params["JK_Weight"];
            string Waste_Weight= Request.Params["Waste_Weight"];

            InjectionPlanBLL BLL = new InjectionPlanBLL();
            tb_InjectionPlan Model = new tb_InjectionPlan();
            Model.workClass = workClass;
            int JK_Weight1 = 0;
            int.TryParse(JK_Weight, out JK_Weight1);
            Model.JK_Weight = JK_Weight1;

            int Waste_Weight1 = 0;
            int.TryParse(Waste_Weight, out Waste_Weight1);

            Model.Waste_Weight = Waste_Weight1;
            Model.InjectionPlanID = injectionPlanID;

            Response.Write(BLL.UpdateInfo2(Model) ? "true" : "false");

            Response.End();
        }

        /// <summary>
        /// The key is read from InjectionPlanID, not ID. The cookie user, when present, is attached
        /// so the BLL receives who deleted the plan.
        /// </summary>
        private void DelInfo()
        {
            string ID = Request.Params["InjectionPlanID"];

            InjectionPlanBLL BLL = new InjectionPlanBLL();
            tb_InjectionPlan Model = new tb_InjectionPlan();
            Model.InjectionPlanID = ID;

            HttpCookie myCookie = Request.Cookies.Get("LoginUserInfo");
            if (myCookie != null)
            {
                Model.UserID = myCookie["UserID"].ToUpper();
            }

            Response.Write(BLL.DeleteInfo(Model) ? "true" : "false");

            Response.End();
        }

        private void GetEndTime()
        {
            string stationID = Request.Params["StationID"];
            string beginTime = Request.Params["BeginTime"];
            string PartNo = Request.Params["PartNo"];
            string planCount = Request.Params["PlanCount"];

            InjectionPlanBLL BLL = new InjectionPlanBLL();
            tb_InjectionPlan Model = new tb_InjectionPlan();
            Model.StationID = stationID;
            Model.BeginTime = beginTime;
            // Only the text before the first comma is used, so "A,B" becomes "A". The check is >
            // 0, so a leading comma such as ",A" keeps the whole string.
            if (PartNo.IndexOf(",") > 0)
            {
                Model.PartNo = PartNo.Substring(0, PartNo.IndexOf(","));
            }
            else
            {
                Model.PartNo = PartNo;
            }


            int PlanCount = 0;
            int.TryParse(planCount, out PlanCount);
            Model.PlanCount = PlanCount;

            // The BLL computes the end time from station, begin time, part and count, and its
            // result is written back as text.
            Response.Write(BLL.GetEndTime(Model));

            Response.End();

        }

        /// <summary>
        /// Returns the BLL-derived start time for the given station, written as text.
        /// </summary>
        private void GetStartTime()
        {
            string stationID = Request.Params["StationID"];
            InjectionPlanBLL BLL = new InjectionPlanBLL();
            Response.Write(BLL.GetStartTime(stationID));
            Response.End();
        }

    }
}
