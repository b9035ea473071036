/*
 * Maintains bucket records: a paged search by partial bucket code, insert, update and delete keyed
 * on ID, and a full list ordered by code for drop-downs.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class BucketInfoBLL
    {
        public string SearchInfoAll(string page, string rows, string bucketCode)
        {
            string where = "FROM tb_BucketInfo WHERE 1=1";
            if (!string.IsNullOrEmpty(bucketCode)) where += " AND BucketCode LIKE CONCAT('%', @bucketCode, '%')";
            return DbHelper.QueryGrid("*", where, "BucketCode", new { bucketCode }, page, rows);
        }

        public bool AddInfo(tb_BucketInfo md) { return DbHelper.Insert(md); }

        public bool UpdateInfo(tb_BucketInfo md) { return DbHelper.Update(md, "ID"); }

        public bool DeleteInfo(tb_BucketInfo md) { return DbHelper.Delete(md, "ID"); }

        public string GetComboboxData()
        {
            // Unfiltered, so every bucket is returned, with ID as the value and code and name for
            // display.
            return DbHelper.QueryJson("SELECT ID, BucketCode, BucketName FROM tb_BucketInfo ORDER BY BucketCode");
        }
    }
}
