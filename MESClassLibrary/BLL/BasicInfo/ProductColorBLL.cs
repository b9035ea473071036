/*
 * Maintains which colors a product may take. The grid filters by exact product and color IDs,
 * shows stock number, part number, name and color code through LEFT JOINs, and sorts by stock
 * number. Changes are keyed on ID.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class ProductColorBLL
    {
        public string SearchInfoAll(string page, string rows, string productID, string colorID)
        {
            string where = "FROM tb_Product_Color pc LEFT JOIN tb_Product p ON p.ProductID = pc.ProductID LEFT JOIN tb_Color c ON c.ID = pc.ColorID WHERE 1=1";
            if (!string.IsNullOrEmpty(productID)) where += " AND pc.ProductID = @productID";
            if (!string.IsNullOrEmpty(colorID)) where += " AND pc.ColorID = @colorID";
            return DbHelper.QueryGrid("pc.*, p.StockNo, p.PartNo, p.ProductName, c.ColorCode", where, "p.StockNo", new { productID, colorID }, page, rows);
        }

        public bool AddInfo(tb_Product_Color md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Product_Color md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Product_Color md) { return DbHelper.Delete(md, "ID"); }
    }
}
