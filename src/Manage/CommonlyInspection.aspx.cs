/*
 * Code-behind for an inspection page. On load it stores the logged-in user's name and ID from the
 * LoginUserInfo cookie and copies the ID into the UserID input; without the cookie it writes the
 * expired-login redirect script. Three page methods, callable from client script, pass their
 * arguments to CommonlyInspectionBLL or DeviceBLL and return the string those build. Any exception
 * is logged through LogErrBLL and turned into an empty string, so the client sees "" rather than
 * an error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MESClassLibrary.BLL.Inspection;
using MESClassLibrary.BLL.Log;
using MESClassLibrary.BLL.BasicInfo;
using System.Reflection;
namespace MESWebSite.Manage
{
    public class CommonlyInspection : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText UserID;

        /// <summary>
        /// These fields are public so the markup can read them. They stay empty when the cookie is
        /// missing.
        /// </summary>
        public string strusername = "";
        public string struserID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] != null)
            {
                //取出当前用户
                strusername = Request.Cookies["LoginUserInfo"]["RealName"].Trim();
                // RealName, read just above, stays URL-encoded as Login wrote it, since nothing
                // decodes it here. UserID is copied into the input so client script can send it
                // back.
                struserID = Request.Cookies["LoginUserInfo"]["UserID"].Trim();
                UserID.Value = struserID;
            }
            else
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }


        #region 获取版本检查内容
        /// <summary>
        /// 获取版本检查
        /// </summary>
        /// <param name="VersionID">版本ID</param>
        [System.Web.Services.WebMethod]
        public static string GetDate(string VersionID,string CheckDate,string CheckType)
        {
            try
            {

                CommonlyInspectionBLL bll = new CommonlyInspectionBLL();
                // All three values reach the BLL unparsed and in this order, so checking the date
                // or type format is up to GetDate there.
                return bll.GetDate(VersionID, CheckDate, CheckType);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), MethodInfo.GetCurrentMethod());
                return "";
            }
        }



        /// <summary>
        /// 获取版本检查单
        /// </summary>
        /// <param name="VersionID">版本ID</param>
        [System.Web.Services.WebMethod]
        public static string GetReportDate(string VersionID, string CheckDate)
        {
            try
            {

                CommonlyInspectionBLL bll = new CommonlyInspectionBLL();
                return bll.GetReportDate(VersionID, CheckDate);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), MethodInfo.GetCurrentMethod());
                return "";
            }
        }

        /// <summary>
        /// 获取机器
        /// </summary>
        /// <param name="DeviceID">设备ID</param>
        [System.Web.Services.WebMethod]
        public static string QueryOne(string DeviceID)
        {
            try
            {

                DeviceBLL DeviceModeBLL = new DeviceBLL();
                // Returns whatever string SearchInfoByID builds for the given device ID.
                return DeviceModeBLL.SearchInfoByID(DeviceID);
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
