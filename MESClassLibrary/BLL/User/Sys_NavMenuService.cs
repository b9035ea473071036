/*
 * Builds the per-user navigation menu and button list from the menu, user-menu and button tables.
 */
using System.Collections.Generic;
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.Model;

namespace MESClassLibrary.BLL.User
{
    public class Sys_NavMenuService
    {
        /// <summary>
        /// 用户已授权的子菜单, 按一级菜单分组
        /// </summary>
        public List<Sys_NavMenuInfo> BuilderLeftMenu(string userID)
        {
            // Only menus granted to the user through tb_UserMenu are read, already in Sort order,
            // so each top menu's children keep that order.
            var children = DbHelper.Query<Sys_NavMenuInfo>(@"SELECT m.MenuID, m.MenuName, m.ParentMenuID, m.Url, m.Sort FROM tb_Menu m
                JOIN tb_UserMenu um ON um.MenuID = m.MenuID WHERE um.UserID = @userID ORDER BY m.Sort", new { userID });
            var tops = DbHelper.Query<Sys_NavMenuInfo>("SELECT MenuID, MenuName, Sort FROM tb_Menu WHERE ParentMenuID IS NULL ORDER BY Sort");
            foreach (var top in tops)
                top.Children = children.Where(c => c.ParentMenuID == top.MenuID).ToList();
            // Top menus with no granted children are dropped.
            return tops.Where(t => t.Children.Count > 0).ToList();
        }
    }

    public class Sys_ButtonsService
    {
        /// <summary>
        /// 用户在已授权菜单上的按钮
        /// </summary>
        public List<Sys_Buttons> GetUserButtons(string menuID, string userID)
        {
            // The join on tb_UserMenu returns no buttons when the user has not been granted that
            // menu.
            return DbHelper.Query<Sys_Buttons>(@"SELECT b.ButtonID, b.MenuID, b.ButtonName FROM tb_Buttons b
                JOIN tb_UserMenu um ON um.MenuID = b.MenuID WHERE b.MenuID = @menuID AND um.UserID = @userID", new { menuID, userID });
        }
    }
}
