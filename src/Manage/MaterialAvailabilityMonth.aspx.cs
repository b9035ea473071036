/*
 * Serves monthly material availability data through two static page methods once Page_Load has
 * checked the login cookie. GetDate returns the text InjectionRecordBLL builds for the start time.
 * GetBarDate fetches the monthly EcharBarModel and serializes it through JSONTools so the client
 * can draw a bar chart.
 */
using System;
using System.Reflection;
using System.Web.Services;
using MESClassLibrary;
using MESClassLibrary.BLL.Injection;
using MESClassLibrary.BLL.Log;
using MESClassLibrary.Model;


namespace MESWebSite.Manage
{
    public partial class MaterialAvailabilityMonth : System.Web.UI.Page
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
                InjectionRecordBLL b = new InjectionRecordBLL();

                return b.SearchMaterialAvailabilityMonth(StartTime);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return "";
            }
        }


        /// <summary>
        /// Chart data comes back as one serialized string; an exception is logged and yields an
        /// empty string in its place.
        /// </summary>
        [WebMethod]
        public static string GetBarDate(string StartTime)
        {
            try
            {
                InjectionRecordBLL b = new InjectionRecordBLL();

                EcharBarModel model = b.SearchMaterialAvailabilityMonthBar(StartTime);

                return JSONTools.ScriptSerialize(model);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return "";
            }
        }

    }

}
