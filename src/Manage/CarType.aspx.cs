/*
 * The page's code only runs the shared login check on load: a missing LoginUserInfo cookie means
 * an alert plus a top-window redirect to ../Login.aspx written into the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Common;

namespace MESWebSite.Manage
{
    public class CarType : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblMessage;
        protected HtmlInputText UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }
    }
}
