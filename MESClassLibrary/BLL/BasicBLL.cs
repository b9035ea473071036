/*
 * Looks up the rows of the table named exactly like type T where one column equals a value, and
 * returns them as T objects.
 */
using System.Collections.Generic;
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL
{
    /// <summary>
    /// 表 T (类名即表名) 的通用查询
    /// </summary>
    public class BasicBLL<T>
    {
        public List<T> SearchInfoByKey(string column, object value)
        {
            // Table and column names go into the SQL text; only the value is bound, as @value.
            return DbHelper.Query<T>("SELECT * FROM [" + typeof(T).Name + "] WHERE [" + column + "] = @value", new { value });
        }
    }
}
