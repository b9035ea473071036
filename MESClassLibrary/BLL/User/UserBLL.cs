/*
 * Handles the login check, user lookup, login bookkeeping, password change and user dropdown
 * against tb_User.
 */
using System;
using System.Data;
using MESClassLibrary.DAL;
using MESClassLibrary.Model;

namespace MESClassLibrary.BLL.User
{
    public class UserBLL
    {
        public bool Login(UserModel md)
        {
            // The name and password must both match. A user whose IsEnabled is NULL or any value
            // other than '0' may log in.
            return DbHelper.QueryTable("SELECT UserID FROM tb_User WHERE UserName = @Username AND Password = @Password AND (IsEnabled IS NULL OR IsEnabled <> '0')",
                md).Rows.Count > 0;
        }

        public DataTable SearchUserInfoByUserName(string userName)
        {
            return DbHelper.QueryTable("SELECT * FROM tb_User WHERE UserName = @userName", new { userName });
        }

        /// <summary>
        /// 记下连续失败次数与本次登录时间 (不改密码)
        /// </summary>
        public bool UpdateUserInfo(UserModel md)
        {
            // LastLoginTime takes the application server's clock, not the database's.
            return DbHelper.Execute("UPDATE tb_User SET ErrTimes = @ErrTimes, LastLoginTime = @now WHERE UserName = @Username",
                new { md.ErrTimes, now = DateTime.Now, md.Username });
        }

        public bool UpdateUserPassword(string oldPassword, string newPassword, string userID)
        {
            // The old password must match, so a wrong password or an unknown user updates nothing
            // and returns false.
            return DbHelper.Execute("UPDATE tb_User SET Password = @newPassword WHERE UserID = @userID AND Password = @oldPassword",
                new { newPassword, userID, oldPassword });
        }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT UserID, RealName FROM tb_User ORDER BY UserName");
        }
    }
}
