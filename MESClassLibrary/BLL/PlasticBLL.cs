/*
 * Maintains injection-moulded part records: stock code, part number and owning station. It offers
 * a paged search joined to tb_Station for the station number, entity-based add, update and delete
 * keyed by ID, and a per-station dropdown.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL
{
    public class PlasticBLL
    {
        public string SearchInfoAll(string page, string rows, string stockNo, string partNo, string stationID)
        {
            string where = "FROM tb_Plastic p LEFT JOIN tb_Station s ON s.StationID = p.StationID WHERE 1=1";
            if (!string.IsNullOrEmpty(stockNo)) where += " AND p.StockNo LIKE CONCAT('%', @stockNo, '%')";
            if (!string.IsNullOrEmpty(partNo)) where += " AND p.PartNo LIKE CONCAT('%', @partNo, '%')";
            if (!string.IsNullOrEmpty(stationID)) where += " AND p.StationID = @stationID";
            // The LEFT JOIN keeps parts whose station is missing, with StationNo returned as null.
            return DbHelper.QueryGrid("p.*, s.StationNo", where, "p.StockNo", new { stockNo, partNo, stationID }, page, rows);
        }

        public bool AddInfo(tb_Plastic md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Plastic md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Plastic md) { return DbHelper.Delete(md, "ID"); }

        /// <summary>
        /// 工位上的注塑件 (存货编码) 下拉框
        /// </summary>
        public string QueryForCombobox(string stationID)
        {
            // Matches the station exactly and orders the result by stock code.
            return DbHelper.QueryJson("SELECT ID, StockNo, PartNo FROM tb_Plastic WHERE StationID = @stationID ORDER BY StockNo", new { stationID });
        }
    }
}
