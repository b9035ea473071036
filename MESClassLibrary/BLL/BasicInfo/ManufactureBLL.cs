/*
 * Maintains manufacturers. The grid filters by partial name. SearchAll returns every manufacturer
 * as typed objects ordered by name, with no paging.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class ManufactureBLL
    {
        public string SearchInfoAll(string page, string rows, string name)
        {
            string where = "FROM tb_Manufacturer WHERE 1=1";
            if (!string.IsNullOrEmpty(name)) where += " AND ManufacturerName LIKE CONCAT('%', @name, '%')";
            return DbHelper.QueryGrid("*", where, "ManufacturerName", new { name }, page, rows);
        }

        public bool AddInfo(tb_Manufacturer md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Manufacturer md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Manufacturer md) { return DbHelper.Delete(md, "ID"); }

        public List<tb_Manufacturer> SearchAll()
        {
            return DbHelper.Query<tb_Manufacturer>("SELECT * FROM tb_Manufacturer ORDER BY ManufacturerName");
        }
    }
}
