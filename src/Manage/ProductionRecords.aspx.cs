/*
 * Serves an injection production record report: after the login-cookie check, the page exposes
 * GetDate, which returns JSON built by InjectionRecordBLL for a start and end time.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using MESClassLibrary.BLL.Injection;

namespace MESWebSite.Manage
{
    public partial class ProductionRecords : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }
        /// <summary>
        /// Static page method for client script; the JSON from SearchProductInjectionRecord is
        /// passed through unchanged, and an exception is logged and returned as an empty string.
        /// </summary>
        [WebMethod]
        public static string GetDate(string StartTime, string EndTime)
        {
            try
            {
                InjectionRecordBLL ir = new InjectionRecordBLL();
                string json = ir.SearchProductInjectionRecord(StartTime, EndTime);
                return json;
            }
            catch (Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return "";
            }
        }

    }
}
