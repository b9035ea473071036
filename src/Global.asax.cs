/*
 * After authentication runs, checks each request's LoginUserInfo cookie against the forms
 * identity.
 */
using System;
using System.Security.Principal;
using System.Web;

namespace MESWebSite
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// 登录信息Cookie须与表单认证票据的用户一致，否则按未登录处理
        /// </summary>
        protected void Application_PostAuthenticateRequest(object sender, EventArgs e)
        {
            HttpCookie cookie = Request.Cookies["LoginUserInfo"];
            // If UserID in the cookie is "u1" while User.Identity.Name is "u2", or if the request
            // is not authenticated, the cookie is removed from this request's collection and the
            // user becomes an anonymous principal with no roles. The browser's copy of the cookie
            // is not touched, so the check repeats on every request.
            if (cookie != null && (!Request.IsAuthenticated || cookie["UserID"] != User.Identity.Name))
            {
                Request.Cookies.Remove("LoginUserInfo");
                Context.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            }
        }
    }
}
