/*
 * Central data access used by every BLL class. It runs Dapper queries, builds insert, update and
 * delete statements from entity properties, and shapes results for EasyUI grids and comboboxes,
 * Excel export, bar charts and batched item writes. Callers pass SQL with named parameters and an
 * object whose properties supply the values. Every helper opens, uses and disposes its own
 * connection, so ConnectionString is the only state shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Dapper;
using MySqlConnector;

namespace MESClassLibrary.DAL
{
    /// <summary>
    /// 数据访问: 打开 MariaDB 连接 (sql_mode MSSQL, 使 [方括号] 的 T-SQL 原样运行)
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Read from the "MES" connection string in the config file, falling back to a built-in
        /// string when that entry is absent. It is read once, when the class is first used.
        /// </summary>
        public static string ConnectionString = ConfigurationManager.ConnectionStrings["MES"]?.ConnectionString
            ?? "Server=127.0.0.1;Database=MES;User ID=mes;Password=mes;GuidFormat=None;CharSet=utf8mb4;ConvertZeroDateTime=True";

        public static MySqlConnection Open()
        {
            var conn = new MySqlConnection(ConnectionString);
            conn.Open();
            // The mode is per session, so it must be set on every new connection before any
            // bracket-quoted statement runs.
            conn.Execute("SET SESSION sql_mode='MSSQL'");
            return conn;
        }

        public static List<T> Query<T>(string sql, object param = null)
        {
            // ToList runs the query fully before the connection is disposed.
            using (var conn = Open()) return conn.Query<T>(sql, param).ToList();
        }

        public static bool Execute(string sql, object param = null)
        {
            // Returns true only if at least one row was affected, so an UPDATE or DELETE that
            // matches nothing returns false.
            using (var conn = Open()) return conn.Execute(sql, param) > 0;
        }

        public static DataTable QueryTable(string sql, object param = null)
        {
            using (var conn = Open())
            {
                var dt = new DataTable();
                // Load reads every row before the connection closes.
                dt.Load(conn.ExecuteReader(sql, param));
                return dt;
            }
        }

        /// <summary>
        /// 新增: 表名即实体类名, 写入非空的属性
        /// </summary>
        public static bool Insert(object entity)
        {
            // Null properties are left out, so the database supplies defaults for those columns.
            var cols = entity.GetType().GetProperties().Where(p => p.GetValue(entity) != null).Select(p => p.Name).ToList();
            return Execute("INSERT INTO [" + entity.GetType().Name + "] ([" + string.Join("], [", cols) + "]) VALUES (@"
                + string.Join(", @", cols) + ")", entity);
        }

        /// <summary>
        /// 修改: 按主键 key 只写调用方设置了 (非空) 的属性
        /// </summary>
        public static bool Update(object entity, string key)
        {
            // The key is left out of SET and used in WHERE. Null properties are skipped, so this
            // method cannot set a column to NULL.
            var sets = entity.GetType().GetProperties().Where(p => p.Name != key && p.GetValue(entity) != null)
                .Select(p => "[" + p.Name + "] = @" + p.Name);
            return Execute("UPDATE [" + entity.GetType().Name + "] SET " + string.Join(", ", sets) + " WHERE [" + key + "] = @" + key, entity);
        }

        public static bool Delete(object entity, string key)
        {
            return Execute("DELETE FROM [" + entity.GetType().Name + "] WHERE [" + key + "] = @" + key, entity);
        }

        /// <summary>
        /// EasyUI datagrid: {"total":N,"rows":[...]}; where 为带参数的条件, page 从 1 开始
        /// </summary>
        public static string QueryGrid(string select, string fromWhere, string orderBy, object param, string page, string rows)
        {
            // A page below 1 or unparsable becomes 1, and rows that are zero, negative or
            // unparsable become 15. Page 3 with 20 rows gives skip 40 and take 20.
            int p = int.TryParse(page, out p) && p > 1 ? p : 1;
            int r = int.TryParse(rows, out r) && r > 0 ? r : 15;
            var args = new DynamicParameters(param);
            args.Add("skip", (p - 1) * r);
            args.Add("take", r);
            using (var conn = Open())
            {
                // The count reuses FROM and WHERE without paging, so total covers all matching
                // rows. This is also why fromWhere must start with FROM.
                int total = conn.ExecuteScalar<int>("SELECT COUNT(*) " + fromWhere, args);
                var dt = new DataTable();
                // orderBy is appended unconditionally, so it must be non-empty. LIMIT with skip
                // and take fetches only the requested page.
                dt.Load(conn.ExecuteReader("SELECT " + select + " " + fromWhere + " ORDER BY " + orderBy + " LIMIT @skip, @take", args));
                return JSONTools.ScriptSerialize(new { total, rows = dt });
            }
        }

        /// <summary>
        /// Excel 导出: 表头一行, 其后每行的各列文本 (空值为 "")
        /// </summary>
        public static List<List<string>> QueryExcel(string sql, object param, params string[] headers)
        {
            var list = new List<List<string>> { headers.ToList() };
            foreach (DataRow row in QueryTable(sql, param).Rows)
                list.Add(row.ItemArray.Select(v => v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v)).ToList());
            return list;
        }

        /// <summary>
        /// 日报表的时间段: 该日 0 点到次日 0 点; 月报表: 该月 1 日 0 点到下月 1 日 0 点
        /// </summary>
        public static object Day(string date)
        {
            // DateTime.Parse throws on an unparsable string.
            DateTime from = DateTime.Parse(date).Date;
            return new { from, to = from.AddDays(1) };
        }

        public static object Month(string date)
        {
            DateTime d = DateTime.Parse(date), from = new DateTime(d.Year, d.Month, 1);
            // AddMonths rolls December over into January of the next year.
            return new { from, to = from.AddMonths(1) };
        }

        /// <summary>
        /// 柱状图: 每行第一列为类目, 第二列为值
        /// </summary>
        public static Model.EcharBarModel QueryBar(string sql, object param, string text, string subtext)
        {
            var rows = QueryTable(sql, param).Rows.Cast<DataRow>().ToList();
            // Both columns are converted to strings, and the query must return at least two
            // columns.
            return new Model.EcharBarModel { text = text, subtext = subtext, categories = rows.Select(r => Convert.ToString(r[0])).ToList(),
                data = rows.Select(r => Convert.ToString(r[1])).ToList() };
        }

        /// <summary>
        /// 逐项结果: JSON 数组 [{"ID":"检查项ID","Result":"结果"}], 每项执行一次 sql (参数 ID, Result 及 param 的属性)
        /// </summary>
        public static bool ExecuteItems(string sql, string items, object param)
        {
            // Each element needs "ID" and "Result" keys. A missing key throws, and disposing the
            // open transaction rolls back anything already written.
            var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(items ?? "");
            // A null list or an empty array returns false before any connection is opened.
            if (list == null || list.Count == 0) return false;
            using (var conn = Open())
            using (var tran = conn.BeginTransaction())
            {
                foreach (var item in list)
                {
                    var args = new DynamicParameters(param);
                    // Every item gets its own NewID. Statements that do not reference it ignore
                    // it.
                    args.Add("NewID", Guid.NewGuid().ToString());
                    args.Add("ID", item["ID"]);
                    args.Add("Result", item["Result"]);
                    // Returning before Commit leaves the transaction uncommitted, so disposal
                    // rolls back every item already written.
                    if (conn.Execute(sql, args, tran) == 0) return false;
                }
                tran.Commit();
                return true;
            }
        }

        /// <summary>
        /// 日期条件 "yyyy-MM-dd HH:mm:ss"; 处理程序给空日期加上时分秒时不作条件
        /// </summary>
        public static bool Bound(string time, out DateTime value)
        {
            // Surrounding whitespace is trimmed and null becomes an empty string, which fails. A
            // bare date without the time part also fails the exact format.
            return DateTime.TryParseExact((time ?? "").Trim(), "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out value);
        }

        /// <summary>
        /// EasyUI combobox: JSON 数组
        /// </summary>
        public static string QueryJson(string sql, object param = null)
        {
            return JSONTools.ScriptSerialize(QueryTable(sql, param));
        }
    }
}
