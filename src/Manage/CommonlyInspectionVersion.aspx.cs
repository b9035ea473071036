/*
 * On load, reads RealName and UserID from the LoginUserInfo cookie written by Login into public
 * fields, and copies the ID into the UserID input for client script. RealName stays URL-encoded as
 * stored. Without the cookie, it writes the expired-login alert and a top-window redirect to
 * ../Login.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MESClassLibrary.BLL.Log;

namespace MESWebSite.Manage
{
    public class CommonlyInspectionVersion : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText UserID;

        public string strusername = "";
        public string struserID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] != null)
            {
                //取出当前用户
                strusername = Request.Cookies["LoginUserInfo"]["RealName"].Trim();
                struserID = Request.Cookies["LoginUserInfo"]["UserID"].Trim();
                UserID.Value = struserID;
            }
            else
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }
    }
}
