/*
 * Maintains product-to-color links through the delete, save and list hooks it overrides on
 * BaseHandler, each writing one result string and then ending the response.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using System;
using System.Web;
using System.Web.SessionState;
using MESWebSite.CommonClass;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ProductColorHandler 的摘要说明
    /// </summary>
    public class ProductColorHandler : BaseHandler
    {
        /// <summary>
        /// Only the ID is set on the entity passed to DeleteInfo, and the outcome is written as
        /// "true" or "false".
        /// </summary>
        protected override void DelInfo()
        {
            string ID = GetParam("ID");
            ProductColorBLL bll = new ProductColorBLL();
            tb_Product_Color m = new tb_Product_Color();
            m.ID = ID;
            Response.Write(bll.DeleteInfo(m) ? "true" : "false");
            Response.End();
        }

        protected override void SaveInfo()
        {
            string ID = GetParam("ID");
            string ProductID = GetParam("ProductID");
            string ColorID = GetParam("ColorID");
            tb_Product_Color m = new tb_Product_Color();
            m.ProductID = ProductID;
            m.ColorID = ColorID;
            ProductColorBLL bll = new ProductColorBLL();
            // An ID of "0" marks a new link: a fresh GUID string becomes its ID and it is added.
            // Any other ID updates the existing link with the posted product and color.
            if (ID == "0")
            {
                m.ID = System.Guid.NewGuid().ToString();
                Response.Write(bll.AddInfo(m) ? "true" : "false");
            }
            else
            {
                m.ID = ID;
                Response.Write(bll.UpdateInfo(m) ? "true" : "false");
            }
            Response.End();
        }

        protected override void QueryList()
        {
            string ProductID = GetParam("ProductID");
            string ColorID = GetParam("ColorID");
            ProductColorBLL bll = new ProductColorBLL();
            // Page and Rows are paging values inherited from BaseHandler; ProductID and ColorID
            // filter the list.
            Response.Write(bll.SearchInfoAll(Page, Rows, ProductID, ColorID));
            Response.End();
        }
    }
}
