/*
 * Records the result of a maintenance check against a plan. "AddInfo" and "EditInfo" read the same
 * six fields and pass them unchanged to KeepRecordBLL, writing "true" or "false". Unlike the item
 * and line handlers, the acting user comes from the UserID request field, not the login cookie.
 */
using System.Web;
using MESClassLibrary.BLL.Keep;
using MESClassLibrary.EFModel;
using System.Web.Services;
using MESWebSite.CommonClass;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// KeepRecordHandler 的摘要说明
    /// </summary>
    public class KeepRecordHandler : IHttpHandler
    {
        /// <summary>
        /// Request-scoped, and valid because IsReusable is false, so each request gets its own
        /// handler.
        /// </summary>
        HttpRequest Request = null;
        HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            this.Request = context.Request;
            this.Response = context.Response;

            string action = Request.Params["method"];
            switch (action)
            {
                case "AddInfo":
                    AddInfo();
                    break;
                case "EditInfo":
                    EditInfo();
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

        #region ==保存点检记录==
        private void AddInfo()
        {
            // All values are passed on as raw strings, including CheckDate; no parsing or
            // defaulting happens in this handler.
            string CommonlyInspection = this.Request.Params["CommonlyInspection"]; 
            string CheckUserID = this.Request.Params["CheckUserID"]; 
            string ConfirmUserID = this.Request.Params["ConfirmUserID"]; 
            string CheckDate = Request.Params["CheckDate"];
            string KeepPlanID= this.Request.Params["KeepPlanID"];
            string UserID = this.Request.Params["UserID"];
            KeepRecordBLL krbll = new KeepRecordBLL();
            // The argument order differs from the read order: UserID goes before CheckDate, and
            // KeepPlanID comes last.
            Response.Write(krbll.AddInfo(CommonlyInspection, CheckUserID, ConfirmUserID, UserID, CheckDate, KeepPlanID) ? "true" : "false");
            Response.End();
        }
        #endregion

        #region ==修改点检记录==
        private void EditInfo()
        {
            string CommonlyInspection = this.Request.Params["CommonlyInspection"];
            string CheckUserID = this.Request.Params["CheckUserID"];
            string ConfirmUserID = this.Request.Params["ConfirmUserID"];
            string CheckDate = Request.Params["CheckDate"];
            string KeepPlanID = this.Request.Params["KeepPlanID"];
            string UserID = this.Request.Params["UserID"];
            KeepRecordBLL krbll = new KeepRecordBLL();
            // Uses the same fields in the same order as AddInfo, sent to UpdateInfo instead.
            Response.Write(krbll.UpdateInfo(CommonlyInspection, CheckUserID, ConfirmUserID, UserID, CheckDate, KeepPlanID) ? "true" : "false");
            Response.End();
        }
        #endregion
        public class parmQuery
        {
            public string ID { get; set; }
        }
    }
}
