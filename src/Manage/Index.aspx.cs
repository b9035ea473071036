/*
 * Renders the main management page for a logged-in user and handles logging out. Page_Load reads
 * RealName and UserID from the LoginUserInfo cookie and shows the decoded name and the ID;
 * otherwise it writes an expired-login redirect script. In either case it then fills the
 * ServerInformation literal with request, browser and server variables joined by HTML line breaks.
 * The quit button clears the cookie, forms authentication and session, then redirects to the login
 * page.
 */
using System;
using System.Web;
using System.Web.Security;


namespace MESWebSite.Manage
{

    public partial class Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string RealName = "";
            string UserID = "";
            // Both values are read only when the cookie exists and stay empty otherwise, which
            // sends control to the redirect branch below.
            if (Request.Cookies["LoginUserInfo"] != null)
            {
                RealName = Request.Cookies["LoginUserInfo"]["RealName"].Trim();
                UserID = Request.Cookies["LoginUserInfo"]["UserID"].Trim();
            }

            // A cookie that is present but has a blank RealName is treated the same as no cookie.
            // The name is URL-decoded as UTF-8 before display, while UserID is shown as read.
            if (!string.IsNullOrWhiteSpace(RealName))
            {
                lbl_UserName.Text = HttpUtility.UrlDecode(RealName, System.Text.Encoding.UTF8);
                txt_UserID.Text = UserID;
            }
            else
            {
                // There is no return after this script, so the server information below is still
                // built when the login has expired.
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }

            //服务器地址(网络地址)
            ServerInformation.Text = "服务器地址: " + Request.ServerVariables.Get("Remote_Host").ToString() +
                 "<br/><br/>浏览器: " + Request.Browser.Browser +
                 "<br/><br/>浏览器版本号: " + Request.Browser.MajorVersion.ToString() +
                 "<br/><br/>客户端平台: " + Request.Browser.Platform +
                 "<br/><br/>服务器ip: " + Request.ServerVariables.Get("Local_Addr").ToString() +
                 "<br/><br/>服务器名： " + Request.ServerVariables.Get("Server_Name").ToString() +//获得服务器电脑的名称
                 "<br/><br/>服务器地址： " + Request.ServerVariables["Url"].ToString() +
                 "<br/><br/>客户端提供的路径信息： " + Request.ServerVariables["Path_Info"].ToString() +
                 "<br/><br/>与应用程序元数据库路径相应的物理路径： " + Request.ServerVariables["Appl_Physical_Path"].ToString() +
                 "<br/><br/>通过由虚拟至物理的映射后得到的路径： " + Request.ServerVariables["Path_Translated"].ToString() +
                 "<br/><br/>执行脚本的名称： " + Request.ServerVariables["Script_Name"].ToString() +
                 "<br/><br/>接受请求的服务器端口号： " + Request.ServerVariables["Server_Port"].ToString() +
                 "<br/><br/>发出请求的远程主机的IP地址： " + Request.ServerVariables["Remote_Addr"].ToString() +
                 "<br/><br/>发出请求的远程主机名称IP地址： " + Request.ServerVariables["Remote_Host"].ToString() +
                 "<br/><br/>返回接受请求的服务器地址IP地址： " + Request.ServerVariables["Local_Addr"].ToString() +
                 "<br/><br/>返回服务器地址IP地址： " + Request.ServerVariables["Http_Host"].ToString() +
                 "<br/><br/>服务器的主机名、DNS地址或IP地址： " + Request.ServerVariables["Server_Name"].ToString() +//获得服务器电脑的名称
                 "<br/><br/>提出请求的方法比如GET、HEAD、POST等等： " + Request.ServerVariables["Request_Method"].ToString() +
                 "<br/><br/>如果接受请求的服务器端口为安全端口时，则为1，否则为0： " + Request.ServerVariables["Server_Port_Secure"].ToString() +
                 "<br/><br/>服务器使用的协议的名称和版本： " + Request.ServerVariables["Server_Protocol"].ToString() +
                 "<br/><br/>应答请求并运行网关的服务器软件的名称和版本： " + Request.ServerVariables["Server_Software"].ToString() +
                 "<br/><br/>";
        }
        #region 退出页面
        /// <summary>
        /// Setting the cookie to expire a day in the past makes the browser discard it, and the
        /// session and forms authentication state are then cleared as well.
        /// </summary>
        protected void lbtn_quit_Click(object sender, EventArgs e)
        {
            /* 清除cookie  */

            if (Request.Cookies["LoginUserInfo"] != null)
                Response.Cookies["LoginUserInfo"].Expires = DateTime.Now.AddDays(-1);

            //退出表单认证
            FormsAuthentication.SignOut();

            //强制当前会话的信息清除
            Session.Abandon();

            //清楚当前会话中的所有信息
            Session.RemoveAll();
            Session.Clear();

            // Redirect sends the browser to the login page only after all login state has been
            // cleared above.
            Response.Redirect("../Login.aspx");
            Response.End();
        }
        #endregion
    }
}
