/*
 * Lists, adds, updates and deletes bill-of-materials rows. The grid filters by partial matches on
 * either part number and sorts by PartNo1.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class BomBLL
    {
        public string SearchInfoAll(string page, string rows, string partNo1, string partNo2)
        {
            string where = "FROM tb_Bom WHERE 1=1";
            if (!string.IsNullOrEmpty(partNo1)) where += " AND PartNo1 LIKE CONCAT('%', @partNo1, '%')";
            if (!string.IsNullOrEmpty(partNo2)) where += " AND PartNo2 LIKE CONCAT('%', @partNo2, '%')";
            return DbHelper.QueryGrid("*", where, "PartNo1", new { partNo1, partNo2 }, page, rows);
        }

        public bool AddInfo(tb_Bom md) { return DbHelper.Insert(md); }

        /// <summary>
        /// Update and delete find the row by BomID, so the model must carry it.
        /// </summary>
        public bool UpdateInfo(tb_Bom md) { return DbHelper.Update(md, "BomID"); }

        public bool DeleteInfo(tb_Bom md) { return DbHelper.Delete(md, "BomID"); }
    }
}
