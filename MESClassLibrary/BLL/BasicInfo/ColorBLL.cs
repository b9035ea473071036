/*
 * Maintains color records. The two drop-down lists differ only in which column serves as the
 * value, and an existence check matches on the exact code.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class ColorBLL
    {
        public string SearchInfoAll(string page, string rows, string colorCode)
        {
            string where = "FROM tb_Color WHERE 1=1";
            if (!string.IsNullOrEmpty(colorCode)) where += " AND ColorCode LIKE CONCAT('%', @colorCode, '%')";
            return DbHelper.QueryGrid("*", where, "ColorCode", new { colorCode }, page, rows);
        }

        public bool AddInfo(tb_Color md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_Color md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_Color md) { return DbHelper.Delete(md, "ID"); }

        /// <summary>
        /// 颜色下拉框, 值为 ID
        /// </summary>
        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT ID, ColorCode, ColorNo FROM tb_Color ORDER BY ColorCode");
        }

        /// <summary>
        /// 颜色下拉框, 值为颜色代码
        /// </summary>
        public string GetComboboxColor()
        {
            return DbHelper.QueryJson("SELECT ColorCode, ColorNo FROM tb_Color ORDER BY ColorCode");
        }

        public bool IsExist(string color)
        {
            // True when at least one row has exactly this ColorCode; this is not a partial match.
            return DbHelper.QueryTable("SELECT ID FROM tb_Color WHERE ColorCode = @color", new { color }).Rows.Count > 0;
        }
    }
}
