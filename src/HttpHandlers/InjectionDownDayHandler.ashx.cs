/*
 * Produces a daily injection down-time report as an Excel download. QueryExcel passes StartTime to
 * InjectionDownRecordBLL.SearchDayForExcel and receives rows of strings. It writes them into a
 * single-sheet XLSX workbook with NPOI and sends the file as an attachment. GetModelValue is a
 * reflection helper that reads a named property of any object as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Reflection;
using MESClassLibrary.BLL.Injection;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using NPOI.HSSF.UserModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// InjectionDownDayHandler 的摘要说明
    /// </summary>
    public class InjectionDownDayHandler : IHttpHandler
    {
        private HttpRequest Request = null;
        private HttpResponse Response = null;
        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="context">上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string method = Request.Params["method"];

            switch (method)
            {
                case "QueryExcel":
                    QueryExcel();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 验证是否可用此处理程序
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the list handlers it does not call Response.End; the workbook bytes are the last
        /// thing written.
        /// </summary>
        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];

            InjectionDownRecordBLL BLL = new InjectionDownRecordBLL();
            List<List<string>> list = BLL.SearchDayForExcel(StartTime);

            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");

            // List row i and item j map directly to sheet row i and cell j, starting at row 0, so
            // any header row has to come from the BLL data itself.
            for (int i = 0; i < list.Count; i++)
            {
                IRow NewRow = sheet.CreateRow(i);
                for (int j = 0; j < list[i].Count; j++)
                {
                    NewRow.CreateCell(j).SetCellValue(list[i][j].ToString());
                }
            }
            // The workbook is serialized into memory first so that its complete byte array can be
            // sent in one BinaryWrite.
            MemoryStream ms = new MemoryStream();
            workbook.Write(ms);
            // The file is named from the current time to the millisecond, a 17-digit
            // yyyyMMddHHmmssfff stamp followed by .xlsx.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            workbook = null;
            ms.Close();
            ms.Dispose();
        }

        /// <summary>
        /// 反射获取对象属性值
        /// </summary>
        /// <param name="FieldName">属性名</param>
        /// <param name="obj">object对象</param>
        public String GetModelValue(String FieldName, Object obj)
        {
            try
            {
                Type Ts = obj.GetType();
                // A null obj, or a name for which GetProperty returns null, throws inside the try
                // and yields null. An empty property value also returns null, so callers cannot
                // tell a blank value from a missing one.
                object o = Ts.GetProperty(FieldName).GetValue(obj, null);
                String str = Convert.ToString(o);
                if (String.IsNullOrEmpty(str))
                    return null;
                return str;
            }
            catch
            {
                return null;
            }
        }
    }
}
