/*
 * Reads and maintains the five-screen display tables. It returns the latest stored row for a table
 * name and provides paged listing plus ID-keyed add, update and delete for the Last and Standard
 * tables.
 */
using System.Linq;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.Report
{
    /// <summary>
    /// 五屏显示的数据 (外部作业写入 tb_Report_FiveScreen, 每个名称按时间一行)
    /// </summary>
    public class FiveScreenBLL
    {
        public tb_Report_FiveScreen SearchInfoByNameLast(string tableName)
        {
            // Sorting by CreateTime descending with LIMIT 1 picks the newest row. A name with no
            // rows gives null.
            return DbHelper.Query<tb_Report_FiveScreen>("SELECT * FROM tb_Report_FiveScreen WHERE TableName = @tableName ORDER BY CreateTime DESC LIMIT 1",
                new { tableName }).FirstOrDefault();
        }
    }

    public class FiveScreenLastBLL
    {
        public string SearchInfoAll(string page, string rows)
        {
            // There are no filter parameters, so null is passed; rows are sorted by StationNo.
            return DbHelper.QueryGrid("*", "FROM tb_Report_FiveScreenLast", "StationNo", null, page, rows);
        }

        public bool AddInfo(tb_Report_FiveScreenLast md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Report_FiveScreenLast md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Report_FiveScreenLast md) { return DbHelper.Delete(md, "ID"); }
    }

    public class FiveScreenStandardBLL
    {
        public string SearchInfoAll(string page, string rows)
        {
            // Sorted by Name, with no filters.
            return DbHelper.QueryGrid("*", "FROM tb_Report_FiveScreenStandard", "Name", null, page, rows);
        }

        public bool AddInfo(tb_Report_FiveScreenStandard md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Report_FiveScreenStandard md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Report_FiveScreenStandard md) { return DbHelper.Delete(md, "ID"); }
    }
}
