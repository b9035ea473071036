/*
 * Serves the operator page and writes a login redirect script whenever the LoginUserInfo cookie is
 * absent.
 */
using System;



namespace MESWebSite.Manage
{
    public partial class Operator : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
                return;
            }
        }

    }

}
