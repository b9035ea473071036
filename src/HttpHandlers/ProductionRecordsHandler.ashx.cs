/*
 * Exports injection production records between StartTime and EndTime as an .xlsx download.
 * ProcessRequest keeps the request and response in fields and, for method=QueryExcel, calls
 * QueryExcel. QueryExcel copies the string table from
 * InjectionRecordBLL.SearchProductInjectionRecordForExcel into one sheet and sends it.
 */
using MESClassLibrary.BLL.Injection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ProductionRecordsHandler 的摘要说明
    /// </summary>
    public class ProductionRecordsHandler : IHttpHandler
    {
        /// <summary>
        /// Assigned per request in ProcessRequest. IsReusable is false, so one instance serves one
        /// request.
        /// </summary>
        private HttpRequest Request = null;
        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string methodName = Request.Params["method"];

            switch (methodName)
            {
                case "QueryExcel":
                    QueryExcel();
                    break;
                default: break;
            }

        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// StartTime and EndTime are passed on as raw strings, null if absent. Row i of the sheet
        /// is list[i], starting at row 0, so headers appear only if the returned list includes
        /// them.
        /// </summary>
        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];

            InjectionRecordBLL xxbll = new InjectionRecordBLL();
            List<List<string>> list = xxbll.SearchProductInjectionRecordForExcel(StartTime, EndTime);

            NPOI.XSSF.UserModel.XSSFWorkbook hssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet1 = hssfworkbook.CreateSheet("Sheet1");

            for (int i = 0; i < list.Count; i++)
            {
                NPOI.SS.UserModel.IRow row1 = sheet1.CreateRow(i);
                for (int j = 0; j < list[i].Count; j++)
                {
                    row1.CreateCell(j).SetCellValue(list[i][j].ToString());
                }
            }

            // The whole workbook is buffered in memory before BinaryWrite, so the response is sent
            // as one byte array.
            MemoryStream ms = new MemoryStream();
            // 发送文件
            hssfworkbook.Write(ms);
            Response.AddHeader("Content-Disposition",
                string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }

        /// <summary>
        /// Reflection helper that returns a named public property of obj as text. Returns null for
        /// a null or empty value and for any failure, such as a missing property.
        /// </summary>
        public string GetModelValue(string FieldName, object obj)
        {
            try
            {
                Type Ts = obj.GetType();
                Object o = Ts.GetProperty(FieldName).GetValue(obj, null);
                string Str = Convert.ToString(o);
                if (String.IsNullOrEmpty(Str)) return null;
                return Str;
            }
            catch { return null; }
        }
    }
}
