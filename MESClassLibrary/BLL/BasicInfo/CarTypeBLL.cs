/*
 * Maintains car types linked to manufacturers. The grid joins tb_Manufacturer for its name, and
 * the LEFT JOIN keeps car types whose manufacturer row is missing, with a null name. An exact-name
 * lookup returns a DataTable.
 */
using System.Data;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class CarTypeBLL
    {
        public string SearchInfoAll(string page, string rows, string carTypeName, string manufacturerID)
        {
            string where = "FROM tb_CarType c LEFT JOIN tb_Manufacturer m ON m.ID = c.ManufacturerID WHERE 1=1";
            if (!string.IsNullOrEmpty(carTypeName)) where += " AND c.CarTypeName LIKE CONCAT('%', @carTypeName, '%')";
            // The manufacturer is matched exactly, while the name is matched partially.
            if (!string.IsNullOrEmpty(manufacturerID)) where += " AND c.ManufacturerID = @manufacturerID";
            return DbHelper.QueryGrid("c.*, m.ManufacturerName", where, "c.CarTypeName", new { carTypeName, manufacturerID }, page, rows);
        }

        public bool AddInfo(tb_CarType md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_CarType md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_CarType md) { return DbHelper.Delete(md, "ID"); }

        public string CarTypeCombo()
        {
            return DbHelper.QueryJson("SELECT ID, CarTypeName FROM tb_CarType ORDER BY CarTypeName");
        }

        public DataTable SearchInfo(string carTypeName)
        {
            // Matches the whole name exactly; an empty table means no such car type.
            return DbHelper.QueryTable("SELECT * FROM tb_CarType WHERE CarTypeName = @carTypeName", new { carTypeName });
        }
    }
}
