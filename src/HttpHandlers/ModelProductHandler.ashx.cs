/*
 * Manages links between moulds and products by overriding BaseHandler's list, save and delete
 * actions, with ModelProductBLL doing the data work. Parameters come through GetParam, and paging
 * comes from the base class's Page and Rows. Saves and deletes write "true" or "false"; these
 * records carry no UserID stamp.
 */
using MESClassLibrary;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.Common;
using MESClassLibrary.EFModel;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// 模具产出统计
    /// </summary>
    public class ModelProductHandler : BaseHandler
    {
        /// <summary>
        /// 查询信息列表
        /// </summary>
        protected override void QueryList()
        {
            string productid = GetParam("ProductID");
            string modelid = GetParam("ModelID");

            ModelProductBLL objBLL = new ModelProductBLL();
            // The argument order is mould first, then product, the reverse of the order in which
            // they are read above.
            Response.Write(objBLL.SearchInfoAll(Page, Rows, modelid, productid));
            Response.End();
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        protected override void SaveInfo()
        {
            string id = GetParam("ID");
            string productid = GetParam("ProductID");
            string modelid = GetParam("ModelID");

            // The product key is stored in the ProuctID property, spelled that way on the entity.
            var tb = new tb_Model_Product
            {
                ProuctID = productid,
                ModelID = modelid,
            };

            ModelProductBLL objBLL = new ModelProductBLL();
            // "0" inserts the link under a new GUID; any other ID updates the link with that key.
            if (id == "0")
            {
                tb.ID = System.Guid.NewGuid().ToString();
                Response.Write(objBLL.AddInfo(tb) ? "true" : "false");
            }
            else
            {
                tb.ID = id;
                Response.Write(objBLL.UpdateInfo(tb) ? "true" : "false");
            }

            Response.End();
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        protected override void DelInfo()
        {
            string id = GetParam("ID");

            ModelProductBLL objBLL = new ModelProductBLL();
            // Only the key is needed for the delete; no user is recorded.
            var tb = new tb_Model_Product { ID = id };
            Response.Write(objBLL.DeleteInfo(tb) ? "true" : "false");
            Response.End();
        }
    }
}
