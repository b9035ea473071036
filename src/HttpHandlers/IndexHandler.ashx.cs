/*
 * Changes a user's password. Only the SaveInfo action is dispatched. It checks that the two new
 * password entries match and, if they do, asks UserBLL.UpdateUserPassword to replace the old
 * password for the given user ID. The reply is the text true or false.
 */
using System.Web;
using System.Web.SessionState;
using MESClassLibrary.BLL.User;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// IndexHandler 的摘要说明
    /// </summary>
    public class IndexHandler : IHttpHandler
    {
        /// <summary>
        /// Filled on each request; SaveInfo reads them, so they must be set before it runs.
        /// </summary>
        private HttpRequest Request = null;
        private HttpResponse Response = null;
        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="context">上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string method = Request.Params["method"];

            switch (method)
            {
                case "SaveInfo":
                    SaveInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 验证是否可用此处理程序
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private void SaveInfo()
        {
            string userID = Request.Params["userid"];
            string oldPassword = Request.Params["old_password"];
            string password_1 = Request.Params["password_1"];
            string password_2 = Request.Params["password_2"];


            // The comparison is exact and case-sensitive, and two missing fields are both null and
            // count as a match. A mismatch answers "false" without calling the BLL.
            if (password_1 == password_2)
            {
                UserBLL BLL = new UserBLL();
                // Arguments are passed in the order old password, new password, user ID, which
                // must match the BLL signature.
                Response.Write(BLL.UpdateUserPassword(oldPassword,password_1,userID) ? "true" : "false");
            }
            else
            {
                Response.Write("false");
            }

            

            Response.End();
        }
    }
}
