/*
 * Lists image and video records newest first, optionally bounded by creation time, and inserts or
 * deletes them by ID.
 */
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.BasicInfo
{
    public class ImgVideoBLL
    {
        public string SearchInfoAll(string page, string rows, string startTime, string endTime)
        {
            System.DateTime start, end;
            string where = "FROM tb_ImgVideo WHERE 1=1";
            // A bound's clause is added only when DbHelper.Bound accepts the text. Otherwise its
            // out value is still sent, but no clause uses it.
            if (DbHelper.Bound(startTime, out start)) where += " AND CreateTime >= @start";
            if (DbHelper.Bound(endTime, out end)) where += " AND CreateTime <= @end";
            return DbHelper.QueryGrid("*", where, "CreateTime DESC", new { start, end }, page, rows);
        }

        public bool AddInfo(tb_ImgVideo md) { return DbHelper.Insert(md); }

        public bool DeleteInfo(tb_ImgVideo md) { return DbHelper.Delete(md, "ID"); }
    }
}
