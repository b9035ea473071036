/*
 * Serves manufacturer records on top of BaseHandler: it overrides the list, save and delete
 * actions and, in its constructor, registers an extra drop-down action through RegisterAction.
 * Each action creates a ManufactureBLL, writes a plain-text result and ends the response. Save and
 * delete stamp UserID from the LoginUserInfo cookie, upper-cased, when that cookie exists.
 */
using MESClassLibrary;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using MESWebSite.CommonClass;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// 制造商-数据链接方式
    /// </summary>
    public class ManufacturerHandler : BaseHandler
    {
        /// <summary>
        /// 方法注册
        /// </summary>
        public ManufacturerHandler()
        {
            // The registration runs in the constructor, so the drop-down action is in place before
            // this instance handles any request.
            RegisterAction(MenufacturerCombo);
        }

        /// <summary>
        /// 获取制造商下拉
        /// </summary>
        private void MenufacturerCombo()
        {
            ManufactureBLL objBLL = new ManufactureBLL();
            // The whole list from SearchAll is passed through ToSerializer and written without any
            // filter or paging.
            Response.Write(objBLL.SearchAll().ToSerializer());
            Response.End();
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        protected override void DelInfo()
        {
            // The key is read from the "ID" parameter, unlike MachineHandler, which uses a named
            // ID field.
            string ID = GetParam("ID");

            ManufactureBLL objBLL = new ManufactureBLL();
            var tb = new tb_Manufacturer { ID = ID };
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                tb.UserID = hct["UserID"].ToUpper();
            }
            Response.Write(objBLL.DeleteInfo(tb) ? "true" : "false");
            Response.End();
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        protected override void SaveInfo()
        {
            string ID = GetParam("ID");
            string ManufacturerName = GetParam("ManufacturerName");
            string Des = GetParam("Des");

            tb_Manufacturer tb = new tb_Manufacturer
            {
                ManufacturerName = ManufacturerName,
                Des = Des,
            };
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                tb.UserID = hct["UserID"].ToUpper();
            }

            ManufactureBLL objBLL = new ManufactureBLL();
            // An ID of "0" inserts the record under a new GUID; any other ID updates the row with
            // that key.
            if (ID == "0")
            {
                tb.ID = Guid.NewGuid().ToString();
                Response.Write(objBLL.AddInfo(tb) ? "true" : "false");
            }
            else
            {
                tb.ID = ID;
                Response.Write(objBLL.UpdateInfo(tb) ? "true" : "false");
            }

            Response.End();
        }

        /// <summary>
        /// 查询信息列表
        /// </summary>
        protected override void QueryList()
        {
            string ManufacturerName = GetParam("ManufacturerName");

            ManufactureBLL objBLL = new ManufactureBLL();
            // Page and Rows come from the base class; only the name filter is read here.
            Response.Write(objBLL.SearchInfoAll(Page, Rows, ManufacturerName));
            Response.End();
        }
    }
}
