/*
 * Maintains paints and the paint-to-bucket relation. Paints get the usual search, create, update
 * and delete keyed on ID, plus a drop-down list. Rows in tb_Paint_Bucket get their own paged
 * search and create, update and delete, joined to both tables to show paint code and name and
 * bucket code and name.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class PaintInfoBLL
    {
        public string SearchInfoAll(string page, string rows, string paintCode)
        {
            string where = "FROM tb_PaintInfo WHERE 1=1";
            if (!string.IsNullOrEmpty(paintCode)) where += " AND PaintCode LIKE CONCAT('%', @paintCode, '%')";
            return DbHelper.QueryGrid("*", where, "PaintCode", new { paintCode }, page, rows);
        }

        public bool AddInfo(tb_PaintInfo md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_PaintInfo md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_PaintInfo md) { return DbHelper.Delete(md, "ID"); }

        public string GetComboboxData()
        {
            return DbHelper.QueryJson("SELECT ID, PaintCode, PaintName FROM tb_PaintInfo ORDER BY PaintCode");
        }

        /// <summary>
        /// 油漆与漆桶的对应关系
        /// </summary>
        public string SearchRelation(string page, string rows, string paintID, string bucketID)
        {
            // Both filters are exact IDs. The LEFT JOINs keep relation rows whose paint or bucket
            // is missing, with null names.
            string where = "FROM tb_Paint_Bucket r LEFT JOIN tb_PaintInfo p ON p.ID = r.PaintID LEFT JOIN tb_BucketInfo b ON b.ID = r.BucketID WHERE 1=1";
            if (!string.IsNullOrEmpty(paintID)) where += " AND r.PaintID = @paintID";
            if (!string.IsNullOrEmpty(bucketID)) where += " AND r.BucketID = @bucketID";
            return DbHelper.QueryGrid("r.*, p.PaintCode, p.PaintName, b.BucketCode, b.BucketName", where, "p.PaintCode", new { paintID, bucketID }, page, rows);
        }

        public bool AddRelation(tb_Paint_Bucket md) { return DbHelper.Insert(md); }

        public bool UpdateRelation(tb_Paint_Bucket md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteRelation(tb_Paint_Bucket md) { return DbHelper.Delete(md, "ID"); }
    }
}
