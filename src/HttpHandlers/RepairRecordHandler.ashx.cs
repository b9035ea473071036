/*
 * Exports repair records for a time range as an .xlsx download. QueryExcel asks
 * InjectionDownRecordBLL for a string table between StartTime and EndTime and copies it into a
 * single NPOI sheet. It then writes the serialised workbook to the response. ProcessRequest stores
 * the request and response in fields before dispatching.
 */
using MESClassLibrary.BLL.Injection;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// RepairRecordHandler 的摘要说明
    /// </summary>
    public class RepairRecordHandler : IHttpHandler
    {
        #region ProcessRequest

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            //方法名
            string method = Request.Params["method"];

            // QueryExcel is the only recognised method. Anything else leaves an empty text/plain
            // reply.
            switch (method)
            {
                case "QueryExcel":
                    QueryExcel();
                    break;
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region private field

        HttpRequest Request = null;
        HttpResponse Response = null;

        #endregion

        #region 导出返修记录

        /// <summary>
        /// 导出返修记录
        /// </summary>
        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];

            InjectionDownRecordBLL bll = new InjectionDownRecordBLL();

            // StartTime and EndTime are passed on as raw strings, null when absent.
            List<List<string>> result = bll.SearchRepairRecordForExcel(StartTime, EndTime);

            XSSFWorkbook wk = new XSSFWorkbook();//创建excel工作薄,

            ISheet sheet = wk.CreateSheet("Sheet1");//创建sheet

            // Result row i maps to sheet row i and item j maps to column j as text, so the first
            // list, whatever it holds, is the top row.
            for (int i = 0; i < result.Count; i++)
            {
                IRow row1 = sheet.CreateRow(i);

                for (int j = 0; j < result[i].Count; j++)
                {
                    row1.CreateCell(j).SetCellValue(result[i][j].ToString());
                }
            }

            // The workbook goes to a memory stream first so that its full byte array can be sent
            // in one BinaryWrite.
            MemoryStream fileContents = new MemoryStream();//内存流
            wk.Write(fileContents); //读写 文件流
            // The attachment is named from the server time to milliseconds with an .xlsx
            // extension.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(fileContents.ToArray());//生成excel
            wk = null;
            fileContents.Close();
            fileContents.Dispose();
        }

        #endregion

    }
}
