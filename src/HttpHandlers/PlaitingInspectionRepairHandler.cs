/*
 * Exports repair inspection results as a downloadable .xlsx file. QueryExcel reads a time range
 * and result filter, gets the rows as lists of strings from
 * InspectResultBLL.SearchInfoByRepairForExcel and copies them cell by cell into an NPOI XSSF
 * workbook. It then serializes the workbook to memory and sends the bytes as an attachment.
 * ProcessRequest must first store Request and Response in the fields that QueryExcel reads.
 */
using MESClassLibrary.BLL.Check;
using MESClassLibrary.EFModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// PlaitingInspectionRepairHandler 的摘要说明
    /// </summary>
    public class PlaitingInspectionRepairHandler : IHttpHandler
    {
        //初始化
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            // Only "QueryExcel" is recognised; any other method value leaves the response empty.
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
        /// 当前实例是否可以再利用
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /**
        * 描述：获取excel数据源
        */
        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string inspectResult = Request.Params["inspectResult"];
            InspectResultBLL BLL = new InspectResultBLL();
            //Excel数据源
            List<List<string>> ExcelSource = BLL.SearchInfoByRepairForExcel(StartTime, EndTime, inspectResult);
            //创建Excel文件的对象
            XSSFWorkbook book = new XSSFWorkbook();
            //添加一个sheet
            ISheet sheet1 = book.CreateSheet("Sheet1");

            // Source list i becomes sheet row i and item j becomes column j, with no header added
            // here. For example, ExcelSource[1] = [a, b, c] fills A2, B2 and C2. An empty source
            // gives an empty Sheet1.
            for (int i = 0; i < ExcelSource.Count; i++)//遍历主数据源的每一行数据
            {
                IRow rowtemp1 = sheet1.CreateRow(i);//在sheet1创建一行
                for (int j = 0; j < ExcelSource[i].Count; j++)//遍历主数据源的每一列数据
                {
                    rowtemp1.CreateCell(j).SetCellValue(ExcelSource[i][j].ToString());//将每一列数据添加到创建的单元格中
                }
            } 
            // The workbook is buffered in memory so that its complete bytes can be sent in a
            // single BinaryWrite.
            MemoryStream steam = new MemoryStream();//创建内存流
            book.Write(steam);//将book的内容输入内存流中
            // The attachment disposition makes the browser save the download, and the millisecond
            // timestamp in the name keeps successive exports distinct.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));//设置导出文件文件名
            Response.BinaryWrite(steam.ToArray());//将内存流的数据到流对象中
            book = null;//清除数据
            steam.Close();
            steam.Dispose();
        }
        /**
         * 描述：获取数据
         */
        public string GetModelValue(string FieldName, object obj)
        {
            // Reads a public property by name through reflection and returns its text form. An
            // empty value returns null. A null object or a missing property throws, and the catch
            // also turns that into null.
            try
            {
                Type Ts = obj.GetType();
                object o = Ts.GetProperty(FieldName).GetValue(obj, null);
                string Value = Convert.ToString(o);
                if (string.IsNullOrEmpty(Value))
                    return null;
                return Value;
            }
            catch { return null; }

        }

    }
}
