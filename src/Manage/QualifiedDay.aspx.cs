/*
 * Backs a daily qualification page with two page methods keyed by one start time: GetDate returns
 * table JSON from InjectionRecordBLL, and GetBarDate returns chart data as a serialized
 * EcharBarModel.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using MESClassLibrary.BLL.Injection;

namespace MESWebSite.Manage
{
    public partial class QualifiedDay : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }
        /// <summary>
        /// The JSON from SearchQualifiedDay is passed through unchanged; any exception is logged
        /// and becomes an empty string.
        /// </summary>
        [WebMethod]
        public static string GetDate(string StartTime)
        {
            try
            {
                InjectionRecordBLL ir = new InjectionRecordBLL();
                string json = ir.SearchQualifiedDay(StartTime);
                return json;
            }
            catch (Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return "";
            }
        }
        /// <summary>
        /// The BLL returns a model rather than text, so it is serialized here with
        /// JSONTools.ScriptSerialize; on failure the error is logged and the client receives an
        /// empty string instead of chart data.
        /// </summary>
        [WebMethod]
        public static string GetBarDate(string StartTime)
        {
                        try
            {
                InjectionRecordBLL ir = new InjectionRecordBLL();
                MESClassLibrary.Model.EcharBarModel curModel = ir.SearchQualifiedDayBar(StartTime);
                return MESClassLibrary.JSONTools.ScriptSerialize(curModel);
            }
            catch (Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return "";
            }
        }
    }
}
