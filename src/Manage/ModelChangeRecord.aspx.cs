/*
 * Code-behind for a change record page. Load checks only for the LoginUserInfo cookie. The GetDate
 * page method passes a time range and model ID to InjectionDownRecordBLL.SearchChangeRecord and
 * returns its string; if an exception occurs, it logs the exception through LogErrBLL and returns
 * an empty string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Common;
using MESClassLibrary.BLL.Keep;
using MESClassLibrary.BLL;
using MESClassLibrary.BLL.Log;
using MESClassLibrary.Model;
using MESClassLibrary.Model.Keep;
using System.Reflection;
using MESClassLibrary.BLL.Injection;
namespace MESWebSite.Manage
{
    public class ModelChangeRecord : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }
        #region 获取
        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="StartTime">开始时间</param>
        /// <param name="EndTime">结束时间</param>
        /// <param name="ModelId">模具ID</param>
        [System.Web.Services.WebMethod]
        public static string GetDate(string StartTime, string EndTime, string ModelId)
        {
            try
            {
                InjectionDownRecordBLL bll = new InjectionDownRecordBLL();
                // StartTime and EndTime stay strings here, so a malformed time reaches the BLL as
                // is, and any exception it raises becomes the empty-string result.
                return bll.SearchChangeRecord(StartTime, EndTime, ModelId);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), MethodInfo.GetCurrentMethod());
                return "";
            }
        }
        #endregion

    }
}
