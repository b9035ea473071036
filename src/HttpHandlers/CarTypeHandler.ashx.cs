/*
 * Car type maintenance built on BaseHandler. The base constructor registers QueryList, SaveInfo
 * and DelInfo, and this class adds CarTypeCombo, so a request with method=CarTypeCombo reaches the
 * combobox data. Saves and deletes answer with ResponseResult success or failure text instead of a
 * bare "true" or "false". Paging values come from the base Page and Rows properties.
 */
using MESClassLibrary;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using MESWebSite.CommonClass;
using System.Web.SessionState;

namespace MESWebSite.HttpHandlers {
    /// <summary>
    /// CarTypeHandler 的摘要说明
    /// </summary>
    public class CarTypeHandler : BaseHandler {

        public CarTypeHandler() {
            // The method is registered under its own name, so renaming it changes the "method"
            // value that clients must send.
            RegisterAction(CarTypeCombo);
        }

        /// <summary>
        /// 车型下拉框
        /// </summary>
        private void CarTypeCombo()
        {
            CarTypeBLL bll = new CarTypeBLL();
            Response.Write(bll.CarTypeCombo());
            Response.End();
        }

        protected override void QueryList()
        {
            string CarTypeName = GetParam("CarTypeName");
            string ManufacturerID = GetParam("ManufacturerID");

            CarTypeBLL bll = new CarTypeBLL();
            Response.Write(bll.SearchInfoAll(Page, Rows, CarTypeName, ManufacturerID));
            Response.End();
        }

        protected override void SaveInfo()
        {
            string id = GetParam("ID");
            string CarTypeName = GetParam("CarTypeName");
            string ManufacturerID = GetParam("ManufacturerID");
            // The ID assigned here is overwritten below on both the insert path and the update
            // path.
            tb_CarType carType = new tb_CarType {ID = id, CarTypeName = CarTypeName,ManufacturerID=ManufacturerID};
            var cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null) {
                carType.UserID = cookie["UserID"].ToUpper();
            }
            CarTypeBLL bll = new CarTypeBLL();
            // An ID of "0" creates a row with a new GUID. Any other value updates the row with
            // that ID.
            if (id == "0")
            {
                carType.ID = System.Guid.NewGuid().ToString();
                Response.Write(bll.AddInfo(carType) ? ResponseResult.Success() : ResponseResult.Fail("保存失败"));
            } else {
                carType.ID = id;
                Response.Write(bll.UpdateInfo(carType) ? ResponseResult.Success() : ResponseResult.Fail("更新失败"));
            }
            Response.End();
        }

        protected override void DelInfo()
        {
            string ID = GetParam("ID");
            CarTypeBLL bll = new CarTypeBLL();
            tb_CarType carType = new tb_CarType {ID = ID};
            var cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null) {
                carType.UserID = cookie["UserID"].ToUpper();
            }
            // A failed delete writes the failure message "删除失败".
            Response.Write(bll.DeleteInfo(carType) ? ResponseResult.Success() : ResponseResult.Fail("删除失败"));
            Response.End();
        }
    }
}
