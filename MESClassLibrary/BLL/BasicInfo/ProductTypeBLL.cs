/*
 * Maintains product types in tb_ProductType: a paged grid ordered by number, insert, update and
 * delete keyed by ProductTypeID, a combobox list and a lookup by name. Each is a single DbHelper
 * call, and no state is kept between calls.
 */
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class ProductTypeBLL
    {
        public string SearchInfoAll(string page, string rows)
        {
            return DbHelper.QueryGrid("*", "FROM tb_ProductType", "ProductTypeNo", null, page, rows);
        }

        public bool AddInfo(tb_ProductType md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_ProductType md) { return DbHelper.Update(md, "ProductTypeID"); }

        public bool DeleteInfo(tb_ProductType md) { return DbHelper.Delete(md, "ProductTypeID"); }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT ProductTypeID, ProductTypeNo, ProductTypeName FROM tb_ProductType ORDER BY ProductTypeNo");
        }

        public tb_ProductType SearchInfoByName(string name)
        {
            // The whole name must match exactly. With no match the result is null; with duplicate
            // names the first row returned is taken.
            return DbHelper.Query<tb_ProductType>("SELECT * FROM tb_ProductType WHERE ProductTypeName = @name", new { name }).FirstOrDefault();
        }
    }
}
