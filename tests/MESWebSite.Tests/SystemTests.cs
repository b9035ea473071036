/*
 * Tests login, lockout, the menu, logout, password change, user maintenance and error-log search
 * against the running site. Most tests create a throwaway user through NewUser, log in with a
 * fresh Site client and assert on responses and database rows. Site.Execute and Site.Scalar set up
 * and read the database directly, so the tests can check stored state such as ErrTimes, Password
 * and tb_UserMenu rows, not just the responses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MESClassLibrary.BLL.Log;
using Xunit;

namespace MESWebSite.Tests
{
    public class SystemTests
    {
        /// <summary>
        /// Creates an enabled user with password "pw1" and real name 测试, granted only menu M0102.
        /// It returns the generated user name and passes the new UserID back through the out
        /// parameter.
        /// </summary>
        private static string NewUser(out string id)
        {
            id = Guid.NewGuid().ToString();
            string name = Site.Unique("u");
            Site.Execute("INSERT INTO tb_User (UserID, UserName, Password, RealName) VALUES (@id, @name, 'pw1', '测试')", new { id, name });
            Site.Execute("INSERT INTO tb_UserMenu (UserID, MenuID) VALUES (@id, 'M0102')", new { id });
            return name;
        }

        [Fact]
        public void LoginSetsCookieAndOpensMainFrame()
        {
            string id, name = NewUser(out id);
            var site = new Site();
            var answer = site.Login(name, "pw1");
            Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
            Assert.Equal("/Manage/Index.aspx", answer.Headers.Location.OriginalString);
            var index = site.Get("Manage/Index.aspx");
            Assert.Contains("value=\"" + id + "\"", index);
            Assert.Contains("测试", index);
            // The login cookie must not carry the plain password.
            Assert.DoesNotContain("pw1", site.Cookies.GetCookieHeader(new Uri(Site.Base)));
            Site.Execute("UPDATE tb_User SET IsEnabled = '0' WHERE UserID = @id", new { id });
            // A disabled user gets the same message as a wrong password, and re-enabling the user
            // restores login.
            Assert.Contains("用户名或密码错误", new Site().Login(name, "pw1").Content.ReadAsStringAsync().Result);
            Site.Execute("UPDATE tb_User SET IsEnabled = '1' WHERE UserID = @id", new { id });
            Assert.Equal(HttpStatusCode.Found, new Site().Login(name, "pw1").StatusCode);
        }

        [Fact]
        public void WrongPasswordsCountUpThenLockButRightPasswordStillGetsIn()
        {
            string id, name = NewUser(out id);
            var site = new Site();
            for (int i = 1; i <= 3; i++)
                Assert.Contains("用户名或密码错误", site.Login(name, "bad").Content.ReadAsStringAsync().Result);
            // The fourth wrong attempt reports the account as locked, and ErrTimes has counted all
            // four tries.
            Assert.Contains("用户已锁定", site.Login(name, "bad").Content.ReadAsStringAsync().Result);
            Assert.Equal(4, Site.Scalar<int>("SELECT ErrTimes FROM tb_User WHERE UserID = @id", new { id }));
            Assert.Equal("pw1", Site.Scalar<string>("SELECT Password FROM tb_User WHERE UserID = @id", new { id }));
            // The right password still logs in after the lock message and resets ErrTimes to 0.
            Assert.Equal(HttpStatusCode.Found, site.Login(name, "pw1").StatusCode);
            Assert.Equal(0, Site.Scalar<int>("SELECT ErrTimes FROM tb_User WHERE UserID = @id", new { id }));
        }

        [Fact]
        public void MenuListsOnlyGrantedScreensWithTheirPages()
        {
            string id, name = NewUser(out id);
            var site = new Site();
            site.Login(name, "pw1");
            // The menu holds only the granted M0102 screen, with its page URL.
            string menu = site.Get("Service/SystemManager.ashx?action=GETMENU&userID=" + id);
            Assert.StartsWith("{\"success\":true", menu);
            Assert.Contains("\"Url\":\"LogSearch.aspx\"", menu);
            Assert.DoesNotContain("User.aspx", menu);
            Assert.StartsWith("{\"success\":false", site.Get("Service/SystemManager.ashx?action=GETMENU"));
            // A request with no userID, or with another user's ID (the admin here), is refused
            // with success false.
            Assert.StartsWith("{\"success\":false", site.Get("Service/SystemManager.ashx?action=GETMENU&userID=" + Site.AdminID));
        }

        [Fact]
        public void LogoutExpiresTheCookie()
        {
            var site = Site.Admin();
            // Simulates the WebForms postback of the quit link through __EVENTTARGET.
            var answer = site.PostBack("Manage/Index.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "lbtn_quit" }, { "__EVENTARGUMENT", "" } });
            Assert.Equal("/Login.aspx", answer.Headers.Location.OriginalString);
            Assert.DoesNotContain(site.Cookies.GetCookies(new Uri(Site.Base)).Cast<Cookie>(), c => c.Name == "LoginUserInfo");
        }

        [Fact]
        public void PasswordChangeNeedsTheOldPasswordAndAMatchingConfirmation()
        {
            string id, name = NewUser(out id);
            var site = new Site();
            site.Login(name, "pw1");
            // A mismatched confirmation and a wrong old password are both refused. Only the third
            // call, with both right, changes the password, and "pw2" then logs in.
            Assert.Equal("false", site.Handler("IndexHandler", "SaveInfo", new { userid = id, old_password = "pw1", password_1 = "a", password_2 = "b" }));
            Assert.Equal("false", site.Handler("IndexHandler", "SaveInfo", new { userid = id, old_password = "bad", password_1 = "a", password_2 = "a" }));
            Assert.Equal("true", site.Handler("IndexHandler", "SaveInfo", new { userid = id, old_password = "pw1", password_1 = "pw2", password_2 = "pw2" }));
            Assert.Equal(HttpStatusCode.Found, new Site().Login(name, "pw2").StatusCode);
        }

        [Fact]
        public void UserRightsAreAddedEditedAndDeleted()
        {
            var site = Site.Admin();
            string name = Site.Unique("n");
            var user = new { ID = "", UserName = name, Password = "p", RealName = "张三", Sex = "男", Tel = "1", Department = "信息部",
                DepartmentID = "3c1d2b8e-5f0a-4e7b-9c6d-000000000001", IsEnabled = "1", MenuList = "M0101%2CM0102" };
            Assert.Equal("true", site.Handler("UserHandler", "SaveInfo", user));
            // Saving the same name again with an empty ID is rejected as a duplicate user name.
            Assert.Equal("用户名已存在", site.Handler("UserHandler", "SaveInfo", user));
            Assert.Contains("\"total\":\"1\"", site.Handler("UserHandler", "QueryList", new { UserName = name, page = 1, rows = 10 }));
            string id = Site.Scalar<string>("SELECT UserID FROM tb_User WHERE UserName = @name", new { name });
            Assert.Equal(2, Site.Scalar<int>("SELECT COUNT(*) FROM tb_UserMenu WHERE UserID = @id", new { id }));

            // Editing with an empty Password keeps the stored "p", while the menu list is replaced
            // by M0102 alone.
            Assert.Equal("true", site.Handler("UserHandler", "SaveInfo", new { ID = id, UserName = name, Password = "", RealName = "李四", Sex = "女",
                Tel = "2", Department = "信息部", DepartmentID = user.DepartmentID, IsEnabled = "1", MenuList = "M0102" }));
            Assert.Equal("p", Site.Scalar<string>("SELECT Password FROM tb_User WHERE UserID = @id", new { id }));
            string tree = site.Handler("UserHandler", "QueryMenuTree", new { UserID = id });
            Assert.Contains("\"id\":\"M0101\",\"text\":\"用户管理\",\"state\":null,\"checked\":false", tree);
            Assert.Contains("\"id\":\"M0102\",\"text\":\"日志查询\",\"state\":null,\"checked\":true", tree);
            Assert.Contains("李四", site.Handler("UserHandler", "QueryForCombobox"));
            Assert.Contains("信息部", site.Handler("UserHandler", "QueryDepartment"));

            // A DelInfo call through Site.Forged with the admin ID leaves the user in place. The
            // same call from the logged-in admin session deletes it.
            Site.Forged(new Site(), Site.AdminID).Handler("UserHandler", "DelInfo", new { ID = id });
            Assert.Equal(1, Site.Scalar<int>("SELECT COUNT(*) FROM tb_User WHERE UserID = @id", new { id }));
            Assert.Equal("true", site.Handler("UserHandler", "DelInfo", new { ID = id }));
            Assert.Equal(0, Site.Scalar<int>("SELECT COUNT(*) FROM tb_User WHERE UserID = @id", new { id }));
        }

        [Fact]
        public void LogSearchFiltersTheErrorLogByOperationAndDate()
        {
            string op = Site.Unique("Op");
            // Logs an error against this test's own method, so the Op filter "LogSearchFilters",
            // part of the method name, can find it.
            LogErrBLL.AddInfo(op + " failed", typeof(SystemTests).GetMethod(nameof(LogSearchFiltersTheErrorLogByOperationAndDate)));
            var site = Site.Admin();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            string found = site.Handler("LogHandler", "QueryList", new { page = 1, rows = 10, StartTime = today, EndTime = today, Op = "LogSearchFilters" });
            Assert.Contains(op + " failed", found);
            string before = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");
            // A range two days back, with no Op filter, must not return today's entry.
            Assert.DoesNotContain(op, site.Handler("LogHandler", "QueryList", new { page = 1, rows = 10, StartTime = before, EndTime = before, Op = "" }));
        }
    }
}
