/*
 * Serves a page that checks only for the LoginUserInfo cookie on load, alerting and redirecting
 * the top window to ../Login.aspx when it is missing. GetDate is a page method that passes the two
 * time strings unchanged to InjectionDownRecordBLL.SearchRepairRecord and returns its result. Any
 * exception is logged and turns into an empty string.
 */
using MESClassLibrary.BLL.Injection;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MESWebSite.Manage
{
    public partial class RepairRecord : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }

        [System.Web.Services.WebMethod]
        public static string GetDate(string StartTime, string EndTime)
        {
            try
            {
                InjectionDownRecordBLL bll = new InjectionDownRecordBLL();
                return bll.SearchRepairRecord(StartTime, EndTime);
            }
            catch (System.Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodInfo.GetCurrentMethod());
                return "";
            }
        }
    }
}
