/*
 * Maintains stations in tb_Station, each tied to a line by LineID. It offers a filtered paged
 * grid, insert, update and delete keyed by StationID, and two combobox lists, one filtered by
 * station number and one by line.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class StationBLL
    {
        public string SearchInfo(string page, string rows, string stationNo, string lineID)
        {
            // The LEFT JOIN keeps stations whose line is missing, with LineName then NULL. WHERE
            // 1=1 lets each optional filter below be appended with AND.
            string where = "FROM tb_Station s LEFT JOIN tb_Line l ON l.LineID = s.LineID WHERE 1=1";
            // This is a contains-match, so "05" finds both ST05 and ST050. Empty filters are left
            // out, so passing none lists every station.
            if (!string.IsNullOrEmpty(stationNo)) where += " AND s.StationNo LIKE CONCAT('%', @stationNo, '%')";
            if (!string.IsNullOrEmpty(lineID)) where += " AND s.LineID = @lineID";
            return DbHelper.QueryGrid("s.*, l.LineName", where, "s.StationNo", new { stationNo, lineID }, page, rows);
        }

        public bool AddInfo(tb_Station md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Station md) { return DbHelper.Update(md, "StationID"); }

        public bool DelInfo(tb_Station md) { return DbHelper.Delete(md, "StationID"); }

        /// <summary>
        /// 工位下拉框, 工位号为空时列出全部
        /// </summary>
        public string GetComboboxData(string stationNo)
        {
            // A null or empty stationNo is handled in SQL rather than in C#, so one statement
            // lists every station in that case and filters otherwise.
            return DbHelper.QueryJson("SELECT StationID, StationNo FROM tb_Station WHERE @stationNo IS NULL OR @stationNo = ''"
                + " OR StationNo LIKE CONCAT('%', @stationNo, '%') ORDER BY StationNo", new { stationNo });
        }

        public string GetComboboxDataByLine(string lineID)
        {
            return DbHelper.QueryJson("SELECT StationID, StationNo FROM tb_Station WHERE LineID = @lineID ORDER BY StationNo", new { lineID });
        }
    }
}
