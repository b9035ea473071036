/*
 * Builds the JSON shape an EasyUI datagrid reads: an object with the total count as a string and a
 * rows list, where each row is a dictionary. Both methods fill a DataGridModel and hand it to
 * JSONHelper to be serialized.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace MESWebSite.CommonClass
{
    public class JEasyUIHelper
    {
        public class DataGridModel
        {
            public string total;
            public List<Dictionary<string, object>> rows;
        }

        /// <summary>
        /// DataTable转化成JSON字符串
        /// </summary>
        public static string DataTableToJSONdatagrid(int total, DataTable dt)
        {
            DataGridModel model = new DataGridModel();
            model.total = total.ToString();
            model.rows = JSONHelper.DataTableToList(dt);

            return JSONHelper.ObjectToJSON(model);
        }

        /// <summary>
        /// DataTable转化成JSON字符串,适用easyui等
        /// 仅适用于procedure和dataset中含有两个表格
        /// </summary>
        /// <returns></returns>
        public static string DataSetToJSONdatagrid(DataSet ds)
        {
            DataGridModel model = new DataGridModel();
            // Expects the first table to hold the total count in its first cell and the second
            // table to hold the page rows. An empty first table or a missing second table raises
            // an exception.
            model.total = ds.Tables[0].Rows[0][0].ToString();
            model.rows = JSONHelper.DataTableToList(ds.Tables[1]);

            return JSONHelper.ObjectToJSON(model);
        }
    }
}
