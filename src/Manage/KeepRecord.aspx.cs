/*
 * Code-behind for the maintenance record page. Load only checks for the LoginUserInfo cookie, and
 * two page methods callable from client script forward their string arguments to KeepRecordBLL.
 * Each returns the string the BLL builds; on an exception it logs through LogErrBLL and returns an
 * empty string, so the client has to treat "" as failure.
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
namespace MESWebSite.Manage
{
    public class KeepRecord : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText KeepPlanID;
        protected HtmlInputText UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }

    
        }



        #region 获取保养内容
        /// <summary>
        /// 获取保养单
        /// </summary>
        /// <param name="VersionID">版本ID</param>
        [System.Web.Services.WebMethod]
        public static string GetDate(string VersionID, string KeepTime,string DeviceID,string KeepLevelID)
        {
            try
            {
                KeepRecordBLL bll = new KeepRecordBLL();
                // All four values pass through unparsed, in this order, to the BLL's GetDate.
                return bll.GetDate(VersionID, KeepTime,DeviceID,KeepLevelID);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), MethodInfo.GetCurrentMethod());
                return "";
            }
        }


        /// <summary>
        /// 获取保养单
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string GetRecordDate(string PlanID)
        {
            try
            {
                KeepRecordBLL bll = new KeepRecordBLL();
                // The page's GetRecordDate is backed by the BLL's GetReportDate, which receives
                // the plan ID as given.
                return bll.GetReportDate(PlanID);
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
