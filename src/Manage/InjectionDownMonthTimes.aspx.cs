/*
 * Backs the page counting injection downtime per month. Page_Load checks the login cookie, and the
 * static GetDate page method returns the text InjectionDownRecordBLL.SearchMonthTimes produces for
 * the given start time.
 */
using MESClassLibrary.BLL.Injection;
using MESClassLibrary.BLL.Log;

using System;
using System.Reflection;
using System.Web.Services;


namespace MESWebSite.Manage
{
    public partial class InjectionDownMonthTimes : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
                return;
            }
        }

        [WebMethod]
        public static string GetDate(string StartTime)
        {
            try
            {
                InjectionDownRecordBLL b = new InjectionDownRecordBLL();
                return b.SearchMonthTimes(StartTime);
            }
            catch (Exception ex)
            {
                // Failures are logged and answered with an empty string, so the client sees empty
                // text.
                LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return ""; ;
            }
        }
    }

   
}
