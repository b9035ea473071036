/*
 * Turns DataTable results into JSON-ready data. It either builds a list of dictionaries keyed by
 * column name, or passes objects and tables straight to JSONTools with its fixed date format.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MESClassLibrary;

namespace MESWebSite.CommonClass
{
    public class JSONHelper
    {
        public static List<Dictionary<string, object>> DataTableToList(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>()
                .Select(r => dt.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] is System.DBNull ? null : r[c]))
                .ToList();
        }

        public static string ObjectToJSON(object obj)
        {
            return JSONTools.ScriptSerialize(obj);
        }

        public static string DataTableToJSON(DataTable dt)
        {
            return JSONTools.ScriptSerialize(dt);
        }
    }
}
