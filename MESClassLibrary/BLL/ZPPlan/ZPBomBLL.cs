/*
 * Maintains the assembly BOM steps. It provides a paged search filterable by assembly and sub-part
 * number, ID-keyed add, update and delete, and the ordered step list for one assembly at one
 * station.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.ZPPlan
{
    /// <summary>
    /// 装配 BOM 与工步: 总成 (ProductID1) 在工位上按工步装入子件 (ProductID2)
    /// </summary>
    public class ZPBomBLL
    {
        public string SearchStepInfo(string page, string rows, string partNo1, string partNo2)
        {
            // tb_Product is joined twice, once for the assembly (p1) and once for the sub-part
            // (p2), so both part numbers can be filtered and shown.
            string where = @"FROM tb_ZPBom b LEFT JOIN tb_Station s ON s.StationID = b.StationID LEFT JOIN tb_Product p1 ON p1.ProductID = b.ProductID1
                LEFT JOIN tb_Product p2 ON p2.ProductID = b.ProductID2 WHERE 1=1";
            if (!string.IsNullOrEmpty(partNo1)) where += " AND p1.PartNo LIKE CONCAT('%', @partNo1, '%')";
            if (!string.IsNullOrEmpty(partNo2)) where += " AND p2.PartNo LIKE CONCAT('%', @partNo2, '%')";
            // Sorted by assembly part number, then by step.
            return DbHelper.QueryGrid("b.*, s.StationNo, p1.PartNo AS PartNo1, p2.PartNo AS PartNo2", where, "p1.PartNo, b.Step", new { partNo1, partNo2 }, page, rows);
        }

        public bool AddInfo(tb_ZPBom md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_ZPBom md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_ZPBom md) { return DbHelper.Delete(md, "ID"); }

        /// <summary>
        /// 总成在工位上的工步, 按工步顺序
        /// </summary>
        public string QueryForStep(string stationID, string productID)
        {
            // Each step carries its mould number and whether to scan a code or take a photo. The
            // LEFT JOIN keeps a step whose sub-part has no product row.
            return DbHelper.QueryJson(@"SELECT b.Step, b.ProductID2, p.PartNo, p.ProductName, b.MouldNo, b.IsScanCode, b.IsPhoto FROM tb_ZPBom b
                LEFT JOIN tb_Product p ON p.ProductID = b.ProductID2 WHERE b.StationID = @stationID AND b.ProductID1 = @productID ORDER BY b.Step", new { stationID, productID });
        }
    }
}
