/*
 * Maintains operators assigned to stations. The grid filters by partial name and exact station,
 * shows the station number through a LEFT JOIN and sorts by OperatorNo. Changes are keyed on
 * OperatorID.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class OperatorBLL
    {
        public string SearchInfo(string page, string rows, string operatorName, string stationID)
        {
            string where = "FROM tb_Operator o LEFT JOIN tb_Station s ON s.StationID = o.StationID WHERE 1=1";
            if (!string.IsNullOrEmpty(operatorName)) where += " AND o.OperatorName LIKE CONCAT('%', @operatorName, '%')";
            if (!string.IsNullOrEmpty(stationID)) where += " AND o.StationID = @stationID";
            return DbHelper.QueryGrid("o.*, s.StationNo", where, "o.OperatorNo", new { operatorName, stationID }, page, rows);
        }

        public bool AddInfo(tb_Operator md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Operator md) { return DbHelper.Update(md, "OperatorID"); }

        public bool DelInfo(tb_Operator md) { return DbHelper.Delete(md, "OperatorID"); }
    }
}
