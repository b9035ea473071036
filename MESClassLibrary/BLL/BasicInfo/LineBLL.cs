/*
 * Maintains production lines within places. The grid joins tb_Place for the place name and filters
 * by partial line name and exact place. The combo lists every line by name.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class LineBLL
    {
        public string SearchInfo(string page, string rows, string lineName, string placeID, string userID)
        {
            string where = "FROM tb_Line l LEFT JOIN tb_Place p ON p.PlaceID = l.PlaceID WHERE 1=1";
            if (!string.IsNullOrEmpty(lineName)) where += " AND l.LineName LIKE CONCAT('%', @lineName, '%')";
            if (!string.IsNullOrEmpty(placeID)) where += " AND l.PlaceID = @placeID";
            // The LEFT JOIN keeps lines whose place row is missing, with a null PlaceName.
            return DbHelper.QueryGrid("l.*, p.PlaceName", where, "l.LineName", new { lineName, placeID }, page, rows);
        }

        public bool AddInfo(tb_Line md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Line md) { return DbHelper.Update(md, "LineID"); }

        public bool DelInfo(tb_Line md) { return DbHelper.Delete(md, "LineID"); }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT LineID, LineName FROM tb_Line ORDER BY LineName");
        }
    }
}
