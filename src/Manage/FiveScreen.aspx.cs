/*
 * Backs a page that shows the latest tb_Report_FiveScreen record for a named table. Page_Load only
 * checks for the login cookie, and the client fetches the record through the static GetDate page
 * method, which calls FiveScreenBLL.
 */
using MESClassLibrary.BLL.Log;
using MESClassLibrary.BLL.Report;
using MESClassLibrary.EFModel;
using System;
using System.Web.Services;

namespace MESWebSite.Manage
{
    public partial class FiveScreen : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
                return;
            }
        }

        /// <summary>
        /// Page method called from client script; any exception is logged with this method's
        /// identity and null is returned, so the client must treat null as no data.
        /// </summary>
        [WebMethod]
        public static tb_Report_FiveScreen GetDate(string TableName)
        {
            try
            {
                FiveScreenBLL b = new FiveScreenBLL();
                return b.SearchInfoByNameLast(TableName);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return null;
            }
        }
    }
}
