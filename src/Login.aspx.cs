/*
 * Code-behind for the login page. The button handler passes the trimmed name and password to
 * UserNameLogin, which checks them through UserBLL. On success it resets the failure counter, sets
 * the forms-authentication cookie to the user ID, adds the HttpOnly LoginUserInfo cookie that the
 * Manage pages read, and redirects to Manage/Index.aspx. On a failed attempt for a known user it
 * adds one to the stored failure count and shows either a locked alert or a wrong-credentials
 * alert. Exceptions are logged through LogErrBLL and never shown to the user.
 */
using MESClassLibrary.BLL.User;
using MESClassLibrary.Model;
using MESClassLibrary.BLL.Log;
using System;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MESWebSite
{
    public class Login : System.Web.UI.Page
    {
        protected TextBox LoginName;
        protected TextBox LoginPassword;
        protected Button btnLogin;

        /// <summary>
        /// There is one UserBLL and one UserModel per page instance. UserNameLogin fills md and
        /// reuses it for both the login check and the counter updates.
        /// </summary>
        UserBLL userclass = new UserBLL();
        UserModel md = new UserModel();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                string _name = LoginName.Text.Trim();
                string _pwd = LoginPassword.Text.Trim();
             
                UserNameLogin(_name, _pwd);
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), MethodInfo.GetCurrentMethod());
            }
            
        }


        //密码格式验证
        private static readonly string passwordPattern = @"^(?=.*[0-9])(?=.*[a-zA-Z])(?=.*[!@#$%^&*()_+/,.?<>:;'\{}=])[a-zA-Z0-9!@#$%^&*()_+/,.?<>:;'\{}=]{8,12}$";
        public static bool IsValid(string password)
        {
            // Returns true only for 8 to 12 characters taken from letters, digits and the listed
            // symbols, with at least one digit, one letter and one symbol. For example,
            // "abc12345!" matches, while "abcd1234" has no symbol and does not.
            return Regex.IsMatch(password, passwordPattern);
        }


        #region //帐户密码登录
        public void UserNameLogin(string _loginName,string _loginpassword)
        {
            try
            {
                int ErrTimes = 0;
                md.Username= _loginName;
                md.Password= _loginpassword;
                DateTime Datelastlogintime;

                // md carries the entered name and password. The user's row is fetched only after
                // this check passes.
                if (userclass.Login(md))
                {

                    DataTable dt = userclass.SearchUserInfoByUserName(md.Username);

                    //重置连续失败次数
                    md.ErrTimes=0;
                    // Writes md back with ErrTimes 0 so the failure count starts over after a good
                    // login.
                    userclass.UpdateUserInfo(md);

                    HttpCookie login = new HttpCookie("LoginUserInfo");
                    login.HttpOnly = true;
                    // The first row's UserID becomes both the cookie value and the
                    // forms-authentication name, which SystemManager compares against the
                    // requested userID. If the lookup returns no rows, the exception lands in the
                    // catch and is logged.
                    login["UserID"] = dt.Rows[0]["UserID"].ToString().Trim();
                    login["UserName"] = _loginName;
                    System.Web.Security.FormsAuthentication.SetAuthCookie(login["UserID"], false);
                    // RealName is URL-encoded as UTF-8 so non-ASCII names fit in the cookie value.
                    login["RealName"] = HttpUtility.UrlEncode(dt.Rows[0]["RealName"].ToString().Trim(), System.Text.Encoding.UTF8);
                    Response.Cookies.Add(login);                                        
                    // Passing false lets the request finish without the thread abort that ending
                    // the response would raise, which the catch below would otherwise log.
                    Response.Redirect("Manage/Index.aspx",false);
                }
                else
                {
                    DataTable dt = userclass.SearchUserInfoByUserName(md.Username);

                    // A name with no stored row gets no alert and no counter change.
                    if (dt!=null && dt.Rows.Count>0)
                    {
                        ErrTimes = Convert.ToInt32(dt.Rows[0]["ErrTimes"].ToString());
                        // LastLoginTime drives the lock window below. With ErrTimes 3 and a time
                        // 10 minutes ago, the locked alert is shown; with the same count and 20
                        // minutes, the else branch runs. Both branches add one to the counter, and
                        // only the message differs.
                        Datelastlogintime =Convert.ToDateTime(dt.Rows[0]["LastLoginTime"].ToString());
                       
                        //如果用户失败次数超3次，且最后错误的时间与现在的时间在15分钟以内，那么记住错误

                        if (ErrTimes>= 3 && (DateTime.Now - Datelastlogintime).TotalMinutes < 15)
                        {
                            md.ErrTimes=ErrTimes+1;
                            userclass.UpdateUserInfo(md);
                            ClientScript.RegisterStartupScript(ClientScript.GetType(), "错误", "<script>alert('用户已锁定');</script>");
                        }
                        else
                        {
                            md.ErrTimes = ErrTimes + 1;
                            userclass.UpdateUserInfo(md);
                            ClientScript.RegisterStartupScript(ClientScript.GetType(), "错误", "<script>alert('用户名或密码错误，请重新输入');</script>");
                        }
                        
                        
                        
                        
                    }
                }
         
            }
            catch (Exception ex)
            {
                LogErrBLL.AddInfo(ex.ToString(), MethodInfo.GetCurrentMethod());
            }
        }
        #endregion
    }
}
