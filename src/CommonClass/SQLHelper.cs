/*
 * Runs SQL text or stored procedures through MySqlConnector on the connection returned by
 * DbHelper.Open. Callers build System.Data.SqlClient SqlParameter objects, often from a model via
 * ModelToParameterList, and CreateCommand copies only each name and value onto a MySqlCommand.
 * Each call opens and disposes its own connection, so nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MESClassLibrary.DAL;
using MySqlConnector;

namespace MESWebSite.CommonClass
{
    /// <summary>
    /// 存储过程调用: SqlParameter 的名称与值交给 MySqlConnector
    /// </summary>
    public class SQLHelper
    {
        public static List<SqlParameter> ModelToParameterList(object model)
        {
            // Makes one parameter per public property, named exactly as the property with no @
            // prefix, and turns a null value into DBNull.Value. For example, new { ID = "a", Qty =
            // (int?)null } gives ID = "a" and Qty = DBNull.
            return model.GetType().GetProperties()
                .Select(p => new SqlParameter(p.Name, p.GetValue(model) ?? DBNull.Value)).ToList();
        }

        private static MySqlCommand CreateCommand(MySqlConnection conn, CommandType type, string text, SqlParameter[] parms)
        {
            var cmd = new MySqlCommand(text, conn) { CommandType = type };
            // A null array is treated as no parameters. Only ParameterName and Value are copied,
            // so direction, type and size set on a SqlParameter are dropped.
            foreach (var p in parms ?? new SqlParameter[0])
                cmd.Parameters.AddWithValue(p.ParameterName, p.Value);
            return cmd;
        }

        public static DataSet QueryDataSet(CommandType type, string text, params SqlParameter[] parms)
        {
            using (var conn = DbHelper.Open())
            using (var reader = CreateCommand(conn, type, text, parms).ExecuteReader())
            {
                var ds = new DataSet();
                // DataTable.Load moves the reader to its next result set and closes it after the
                // last one, so this loop makes one DataTable per result set, named Table0, Table1
                // and so on.
                while (!reader.IsClosed)
                {
                    var dt = new DataTable();
                    dt.Load(reader);
                    dt.TableName = "Table" + ds.Tables.Count;
                    ds.Tables.Add(dt);
                }
                return ds;
            }
        }

        public static int ExecuteNonQuery(CommandType type, string text, params SqlParameter[] parms)
        {
            using (var conn = DbHelper.Open())
                return CreateCommand(conn, type, text, parms).ExecuteNonQuery();
        }
    }
}
