/*
 * Menu tree node plus a button record. A node nests its child nodes in Children, which stays null
 * until assigned. Sort is an int, and this class does not apply the order itself.
 */
using System.Collections.Generic;

namespace MESClassLibrary.Model
{
    /// <summary>
    /// 左侧菜单: 一级菜单带其已授权的子菜单 (页面地址 Url)
    /// </summary>
    public class Sys_NavMenuInfo
    {
        public string MenuID { get; set; }
        public string MenuName { get; set; }
        public string ParentMenuID { get; set; }
        public string Url { get; set; }
        public int Sort { get; set; }
        public List<Sys_NavMenuInfo> Children { get; set; }
    }

    public class Sys_Buttons
    {
        public string ButtonID { get; set; }
        public string MenuID { get; set; }
        public string ButtonName { get; set; }
    }
}
