/*
 * Exports the qualified-rate trend as an .xlsx download. QueryExcel passes StartTime, EndTime,
 * position and product to InspectResultBLL and copies the returned string table into one NPOI
 * sheet. It merges the first column over pairs of rows and writes the workbook to the response.
 * ProcessRequest sets the Request and Response fields that both dispatched actions read.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.BLL.Check;
using MESClassLibrary.EFModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// QualifiedTrendExcelHandler 的摘要说明
    /// </summary>
    public class QualifiedTrendExcelHandler : IHttpHandler
    {
        #region ProcessRequest

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            //方法名
            string method = Request.Params["method"];

            // Only QueryList and QueryExcel are dispatched. Other method values give an empty
            // text/plain reply.
            switch (method)
            {
                case "QueryList":
                    QueryList();
                    break;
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

        #region 查询

        /// <summary>
        /// 查询
        /// </summary>
        private void QueryList()
        {

        }

        #endregion

        #region 查询Excel

        /// <summary>
        /// 查询Excel
        /// </summary>
        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string position = Request.Params["position"];
            string product = Request.Params["product"];

            InspectResultBLL bll = new InspectResultBLL();

            // The four filters are passed through as raw strings, including null when a parameter
            // is absent.
            List<List<string>> result = bll.SearchQualifiedTrendForExcel(StartTime, EndTime, position, product);

            XSSFWorkbook wk = new XSSFWorkbook();//创建excel工作薄,

            ISheet sheet = wk.CreateSheet("Sheet1");//创建sheet

            // Result row i becomes sheet row i and item j becomes column j as text, so the first
            // list forms the top row.
            for (int i = 0; i < result.Count; i++)
            {
                IRow row1 = sheet.CreateRow(i);

                for (int j = 0; j < result[i].Count; j++)
                {
                    row1.CreateCell(j).SetCellValue(result[i][j].ToString());
                }

                //合并第一列
                if (i>1&&i % 2 == 0)
                {
                    // Row 0 stays on its own. After that, every even row i is merged with the row
                    // above it in column 0, so rows 1–2, 3–4 and so on share one first-column
                    // cell; for example, i = 4 merges rows 3 and 4. The merge runs only once row i
                    // exists, so when the last index is odd that last row stays unmerged.
                    sheet.AddMergedRegion(new CellRangeAddress(i - 1, i, 0, 0));
                }
            }

            // The workbook is serialised into memory so that its complete bytes can be sent with
            // one BinaryWrite.
            MemoryStream fileContents = new MemoryStream();//内存流
            wk.Write(fileContents); //读写 文件流
            // The file name is the server time to milliseconds plus .xlsx.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(fileContents.ToArray());//生成excel
            wk = null;
            fileContents.Close();
            fileContents.Dispose();
        }

        /// <summary>
        /// 数据中绑定的属性值
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetModelValue(string FieldName, object obj)
        {
            try
            {
                // Reflection reads the named property. A null obj or an unknown name throws inside
                // the try and returns null, and an empty converted value also returns null.
                Type Ts = obj.GetType();
                object o = Ts.GetProperty(FieldName).GetValue(obj, null);
                string Value = Convert.ToString(o);
                if (string.IsNullOrEmpty(Value)) return null;
                return Value;
            }
            catch { return null; }
        }

        #endregion
    }
}
