using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using MESClassLibrary.DAL;
using Dapper;

namespace MESWebSite.Tests
{
    /// <summary>
    /// The browser's side of the running site: login postback, handlers with the login cookie, page WebMethods, the database.
    /// </summary>
    public class Site
    {
        public static readonly string Base = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("MES_PORT") ?? "8080") + "/";
        public const string AdminID = "6a1b3f1e-0c55-4d0e-9a3e-000000000001";
        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient client;

        public Site()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Base) };
        }

        public static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>Posts an ASP.NET form back to its page, with the page's view state.</summary>
        public HttpResponseMessage PostBack(string page, Dictionary<string, string> fields)
        {
            var html = Get(page);
            fields["__VIEWSTATE"] = Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            return client.PostAsync(page, new FormUrlEncodedContent(fields)).Result;
        }

        /// <summary>Posts a multipart form back to its page with one uploaded file.</summary>
        public string PostBackFile(string page, Dictionary<string, string> fields, string fileField, string fileName, byte[] file)
        {
            var html = Get(page);
            var form = new MultipartFormDataContent();
            fields["__VIEWSTATE"] = Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            foreach (var f in fields) form.Add(new StringContent(f.Value), f.Key);
            form.Add(new ByteArrayContent(file), fileField, fileName);
            return client.PostAsync(page, form).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts one file to a handler, as a FormData upload does.</summary>
        public string Upload(string handler, string field, string fileName, byte[] file)
        {
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(file), field, fileName);
            return client.PostAsync("HttpHandlers/" + handler + ".ashx", form).Result.Content.ReadAsStringAsync().Result;
        }

        public byte[] GetBytes(string url) { return client.GetByteArrayAsync(url).Result; }

        /// <summary>The first sheet of an xlsx export.</summary>
        public NPOI.SS.UserModel.ISheet Sheet(string url)
        {
            return new NPOI.XSSF.UserModel.XSSFWorkbook(new System.IO.MemoryStream(GetBytes(url))).GetSheetAt(0);
        }

        /// <summary>Each row of a sheet as its cells joined by "|".</summary>
        public static System.Collections.Generic.IEnumerable<string> Rows(NPOI.SS.UserModel.ISheet sheet)
        {
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {
                var row = sheet.GetRow(i);
                var cells = new System.Collections.Generic.List<string>();
                for (int j = 0; j < row.LastCellNum; j++) cells.Add(row.GetCell(j).StringCellValue);
                yield return string.Join("|", cells);
            }
        }

        public static string Cell(NPOI.SS.UserModel.ISheet sheet, int row, int col) { return sheet.GetRow(row).GetCell(col).StringCellValue; }

        /// <summary>A workbook whose sheet "Sheet1" holds the rows (doubles as numbers, the rest as text), .xls or .xlsx by the file name.</summary>
        public static byte[] Workbook(string fileName, params object[][] rows)
        {
            NPOI.SS.UserModel.IWorkbook book = fileName.EndsWith(".xls") ? (NPOI.SS.UserModel.IWorkbook)new NPOI.HSSF.UserModel.HSSFWorkbook() : new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    if (rows[r][c] is double) row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else row.CreateCell(c).SetCellValue(Convert.ToString(rows[r][c]));
            }
            var stream = new System.IO.MemoryStream();
            book.Write(stream);
            return stream.ToArray();
        }

        public HttpResponseMessage Login(string user, string password)
        {
            return PostBack("Login.aspx", new Dictionary<string, string> { { "LoginName", user }, { "LoginPassword", password }, { "btnLogin", "登录" } });
        }

        public static Site Admin()
        {
            var site = new Site();
            site.Login("admin", "admin123");
            return site;
        }

        public string Get(string url) { return client.GetStringAsync(url).Result; }

        /// <summary>A GET, or a POST of the body, with its status and headers.</summary>
        public HttpResponseMessage Send(string url, HttpContent body = null) { return body == null ? client.GetAsync(url).Result : client.PostAsync(url, body).Result; }

        /// <summary>A client that sends a LoginUserInfo cookie it wrote itself.</summary>
        public static Site Forged(Site site, string userID)
        {
            site.Cookies.Add(new Uri(Base), new Cookie("LoginUserInfo", "UserID=" + userID));
            return site;
        }

        /// <summary>Calls HttpHandlers/{handler}.ashx with method and form fields.</summary>
        public string Handler(string handler, string method, object fields = null)
        {
            var form = new Dictionary<string, string> { { "method", method } };
            if (fields is Dictionary<string, string>)
                foreach (var f in (Dictionary<string, string>)fields) form[f.Key] = f.Value;
            else if (fields != null)
                foreach (var p in fields.GetType().GetProperties()) form[p.Name] = Convert.ToString(p.GetValue(fields));
            return client.PostAsync("HttpHandlers/" + handler + ".ashx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Calls a page [WebMethod] as a JSON POST and answers the string in its {"d":...}.</summary>
        public string WebMethod(string pageMethod, string json)
        {
            var answer = client.PostAsync("Manage/" + pageMethod, new StringContent(json, Encoding.UTF8, "application/json")).Result;
            var d = Newtonsoft.Json.Linq.JObject.Parse(answer.Content.ReadAsStringAsync().Result)["d"];
            return d.Type == Newtonsoft.Json.Linq.JTokenType.String ? (string)d : d.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static T Scalar<T>(string sql, object param = null)
        {
            using (var conn = DbHelper.Open()) return conn.ExecuteScalar<T>(sql, param);
        }

        public static void Execute(string sql, object param = null) { DbHelper.Execute(sql, param); }
    }
}
