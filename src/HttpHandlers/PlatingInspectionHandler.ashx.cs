/*
 * Serves plating inspection results to the web page in two forms, chosen by the "method" request
 * parameter. One is a paged query whose result string from InspectResultBLL.SearchInfo goes
 * straight to the response. The other is a spreadsheet export built with NPOI from the full
 * filtered list returned by SearchInfoAll. ProcessRequest stores the request and response in
 * instance fields first, so every query method depends on it running before them. The export turns
 * each InspectResultGroup record into a row by reading its properties by name through
 * GetModelValue, driven by a table of caption and property name pairs.
 */
using MESClassLibrary.BLL.Check;
using MESClassLibrary.Model;
using org.in2bits.MyXls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// PlatingInspectionHandler 的摘要说明
    /// </summary>
    public class PlatingInspectionHandler : IHttpHandler
    {
        /// <summary>
        /// Set at the start of ProcessRequest and read by every query method. Because IsReusable
        /// returns false, each request gets its own handler instance, so these fields are never
        /// shared between requests.
        /// </summary>
        private HttpRequest Request = null;
        private HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            // Set before dispatch, so it applies to every branch, including the export, which adds
            // its own Content-Disposition header.
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string methodName = Request.Params["method"];

            // An absent or unrecognised method value falls to the default branch and leaves the
            // response body empty.
            switch (methodName)
            {
                case "QueryList":
                    QueryList();
                    break;
                // The QueryExcel request name is served by QueryExcelNew, which writes an .xlsx
                // workbook.
                case "QueryExcel":
                    QueryExcelNew();

                    break;
                default: break;
            }

        }

        /// <summary>
        /// Returning false tells ASP.NET not to reuse an instance, which the per-request Request
        /// and Response fields rely on.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the paging and filter values and writes whatever SearchInfo returns as text.
        /// Filter values are passed on as received, including null when a parameter is absent.
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string position = Request.Params["position"];
            string inspectResult = Request.Params["inspectResult"];
            string barCode = Request.Params["barCode"];

            // A missing or empty page becomes "0" and a missing rows becomes "15". Any other text,
            // numeric or not, is passed on unchanged for InspectResultBLL to interpret.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            InspectResultBLL bll = new InspectResultBLL();
            Response.Write(bll.SearchInfo(page, rows, StartTime, EndTime, position, inspectResult, barCode));

            // Ends the response so nothing else is appended after the query result.
            Response.End();
        }

        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string position = Request.Params["position"];
            string inspectResult = Request.Params["inspectResult"];
            string barCode = Request.Params["barCode"];

            InspectResultBLL bll = new InspectResultBLL();
            List<InspectResultGroup> list = bll.SearchInfoAll(StartTime, EndTime, position, inspectResult, barCode);

            XlsDocument xls = new XlsDocument();
            // 设置文件名
            xls.FileName = "喷涂检测记录-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";

            // 标题的样式
            XF titleXF = xls.NewXF();
            titleXF.HorizontalAlignment = HorizontalAlignments.Centered;
            titleXF.VerticalAlignment = VerticalAlignments.Centered;
            titleXF.UseBorder = true;
            titleXF.TopLineStyle = 1;
            titleXF.TopLineColor = Colors.Black;
            titleXF.LeftLineStyle = 1;
            titleXF.LeftLineColor = Colors.Black;
            titleXF.RightLineStyle = 1;
            titleXF.RightLineColor = Colors.Black;
            titleXF.Font.FontName = "宋体";
            titleXF.Font.Bold = true;
            titleXF.Font.Height = 20 * 20;

            // 表头的样式
            XF headerXF = xls.NewXF();
            headerXF.HorizontalAlignment = HorizontalAlignments.Centered;
            headerXF.VerticalAlignment = VerticalAlignments.Centered;
            headerXF.UseBorder = true;
            headerXF.TopLineStyle = 1;
            headerXF.TopLineColor = Colors.Black;
            headerXF.BottomLineStyle = 1;
            headerXF.BottomLineColor = Colors.Black;
            headerXF.LeftLineStyle = 1;
            headerXF.LeftLineColor = Colors.Black;
            headerXF.RightLineStyle = 1;
            headerXF.RightLineColor = Colors.Black;
            headerXF.Pattern = 1;
            headerXF.PatternBackgroundColor = Colors.Red;
            headerXF.PatternColor = Colors.Default2F;

            // 单元格的样式
            XF cellXF = xls.NewXF();
            cellXF.HorizontalAlignment = HorizontalAlignments.Centered;
            cellXF.VerticalAlignment = VerticalAlignments.Centered;
            cellXF.UseBorder = true;
            cellXF.TopLineStyle = 1;
            cellXF.TopLineColor = Colors.Black;
            cellXF.BottomLineStyle = 1;
            cellXF.BottomLineColor = Colors.Black;
            cellXF.LeftLineStyle = 1;
            cellXF.LeftLineColor = Colors.Black;
            cellXF.RightLineStyle = 1;
            cellXF.RightLineColor = Colors.Black;
            cellXF.Font.FontName = "宋体";
            cellXF.Font.Height = 9 * 20;
            cellXF.UseProtection = false;
            cellXF.TextWrapRight = true;

            // 添加工作簿
            Worksheet wst = xls.Workbook.Worksheets.Add("喷涂检测记录");

            ArrayList al;
            List<ArrayList> titleList = new List<ArrayList>();
            al = new ArrayList { 25, "条码", "barcode" }; titleList.Add(al);
            al = new ArrayList { 10, "A/B侧", "side" }; titleList.Add(al);
            al = new ArrayList { 10, "位置", "position" }; titleList.Add(al);
            al = new ArrayList { 10, "班次", "workClass" }; titleList.Add(al);
            al = new ArrayList { 30, "产品信息", "productInfo" }; titleList.Add(al);
            al = new ArrayList { 10, "生产模式", "productOption" }; titleList.Add(al);
            al = new ArrayList { 10, "一次结果", "inspectResult_1" }; titleList.Add(al);
            al = new ArrayList { 10, "一次缺陷位置", "damnPosition_1" }; titleList.Add(al);
            al = new ArrayList { 30, "一次缺陷原因", "reason_1" }; titleList.Add(al);
            al = new ArrayList { 20, "一次时间", "createTime_1" }; titleList.Add(al);
            al = new ArrayList { 10, "二次结果", "inspectResult_2" }; titleList.Add(al);
            al = new ArrayList { 10, "二次缺陷位置", "damnPosition_2" }; titleList.Add(al);
            al = new ArrayList { 30, "二次缺陷原因", "reason_2" }; titleList.Add(al);
            al = new ArrayList { 20, "二次时间", "createTime_2" }; titleList.Add(al);
            al = new ArrayList { 10, "三次结果", "inspectResult_3" }; titleList.Add(al);
            al = new ArrayList { 10, "三次缺陷位置", "damnPosition_3" }; titleList.Add(al);
            al = new ArrayList { 30, "三次缺陷原因", "reason_3" }; titleList.Add(al);
            al = new ArrayList { 20, "三次时间", "createTime_3" }; titleList.Add(al);

            // 列宽
            for (int i = 0; i < titleList.Count; i++)
            {
                ArrayList row = titleList[i];
                ColumnInfo colinf = new ColumnInfo(xls, wst);
                int width = (int)row[0];
                string title = (string)row[1];
                colinf.ColumnIndexStart = (ushort)i;
                colinf.ColumnIndexEnd = (ushort)i;
                colinf.Width = (ushort)(width * 256);
                wst.AddColumnInfo(colinf);
            }

            // 正文行高
            RowInfo rowInfo = new RowInfo();
            rowInfo.RowHeight = 16 * 20;
            rowInfo.RowIndexStart = 3;
            rowInfo.RowIndexEnd = (ushort)(list.Count + 2);
            wst.AddRowInfo(rowInfo);

            // 标题合并区域
            MergeArea area = new MergeArea(1, 1, 1, titleList.Count);
            wst.AddMergeArea(area);

            Cells cells = wst.Cells;

            // 标题边框
            for (int i = 0; i < titleList.Count; i++)
            {
                cells.Add(1, i + 1, "", titleXF);
            }

            wst.Rows[1].RowHeight = 40 * 20;
            cells.Add(1, 1, "喷涂检测记录", titleXF);

            // 表头
            for (int i = 0; i < titleList.Count; i++)
            {
                ArrayList row = titleList[i];
                string title = (string)row[1];
                cells.Add(2, i + 1, title, headerXF);
            }
            wst.Rows[2].RowHeight = 18 * 20;

            // 正文
            int j = 0;
            foreach (var item in list)
            {
                for (int i = 0; i < titleList.Count; i++)
                {
                    ArrayList row = titleList[i];
                    string field = (string)row[2];
                    string cell = GetModelValue(field, item);
                    cells.Add(3 + j, i + 1, cell);
                }
                j++;
            }

            // 发送文件
            xls.Send();

            Response.End();
        }

        /// <summary>
        /// Exports every record matching the same filters as QueryList, without paging, as an .xlsx
        /// download. Row 0 holds the captions and each record fills the next row, one column per
        /// entry in titleList.
        /// </summary>
        private void QueryExcelNew()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string position = Request.Params["position"];
            string inspectResult = Request.Params["inspectResult"];
            string barCode = Request.Params["barCode"];

            InspectResultBLL bll = new InspectResultBLL();
            List<InspectResultGroup> list = bll.SearchInfoAll(StartTime, EndTime, position, inspectResult, barCode);

            ArrayList al;

            // Each entry is {column width, header caption, property name of InspectResultGroup}.
            // The caption heads the column and the property name is looked up by reflection for
            // every record, so a misspelled name yields empty cells rather than an error. List
            // order fixes column order: inserting an entry shifts every later column right.
            List<ArrayList> titleList = new List<ArrayList>();
            al = new ArrayList { 25, "条码", "barcode" }; titleList.Add(al);
            al = new ArrayList { 10, "A/B侧", "side" }; titleList.Add(al);
            al = new ArrayList { 10, "位置", "position" }; titleList.Add(al);
            al = new ArrayList { 10, "班次", "workClass" }; titleList.Add(al);
            al = new ArrayList { 30, "产品信息", "productInfo" }; titleList.Add(al);
            al = new ArrayList { 10, "生产模式", "productOption" }; titleList.Add(al);
            al = new ArrayList { 10, "一次结果", "inspectResult_1" }; titleList.Add(al);
            al = new ArrayList { 10, "一次缺陷位置", "damnPosition_1" }; titleList.Add(al);
            al = new ArrayList { 30, "一次缺陷原因", "reason_1" }; titleList.Add(al);
            al = new ArrayList { 20, "一次时间", "createTime_1" }; titleList.Add(al);
            al = new ArrayList { 10, "二次结果", "inspectResult_2" }; titleList.Add(al);
            al = new ArrayList { 10, "二次缺陷位置", "damnPosition_2" }; titleList.Add(al);
            al = new ArrayList { 30, "二次缺陷原因", "reason_2" }; titleList.Add(al);
            al = new ArrayList { 20, "二次时间", "createTime_2" }; titleList.Add(al);
            al = new ArrayList { 10, "三次结果", "inspectResult_3" }; titleList.Add(al);
            al = new ArrayList { 10, "三次缺陷位置", "damnPosition_3" }; titleList.Add(al);
            al = new ArrayList { 30, "三次缺陷原因", "reason_3" }; titleList.Add(al);
            al = new ArrayList { 20, "三次时间", "createTime_3" }; titleList.Add(al);

            // XSSFWorkbook writes the .xlsx (Office Open XML) format, matching the extension given
            // in the download header.
            NPOI.XSSF.UserModel.XSSFWorkbook hssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet1 = hssfworkbook.CreateSheet("Sheet1");
            NPOI.SS.UserModel.IRow row1 = sheet1.CreateRow(0);
            for (int i = 0; i < titleList.Count; i++)
            {
                ArrayList row = titleList[i];
                string title = (string)row[1];
                row1.CreateCell(i).SetCellValue(title);
            }
            // Height is in twentieths of a point, so 16 * 20 = 320 sets the header row to 16
            // points.
            row1.Height = 16 * 20;

            // Starts at 1 because row 0 is the header row. The k-th record, counting from 0, lands
            // in sheet row k + 1.
            int j = 1;
            foreach (var item in list)
            {
                NPOI.SS.UserModel.IRow rowtemp = sheet1.CreateRow(j);
                for (int i = 0; i < titleList.Count; i++)
                {
                    ArrayList row = titleList[i];
                    string field = (string)row[2];
                    // GetModelValue gives null for a missing property, a null value or an empty
                    // string, so in all three cases SetCellValue receives null.
                    string cell = GetModelValue(field, item);
                    rowtemp.CreateCell(i).SetCellValue(cell);
                }
                j++;
            }

            // The workbook is serialised into memory first so the whole byte array can be written
            // with a single BinaryWrite call.
            MemoryStream ms = new MemoryStream();
            // 发送文件
            hssfworkbook.Write(ms);
            // The name is the current time to the millisecond in yyyyMMddHHmmssfff form,
            // 4+2+2+2+2+2+3 = 17 digits, so two exports in the same second still get different
            // names.
            Response.AddHeader("Content-Disposition",
                string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }

        /// <summary>
        /// Looks up a public property named FieldName on obj's runtime type and returns its value
        /// as text via Convert.ToString. For example, FieldName "side" returns item.side. Names are
        /// matched case-sensitively, so "Side" would not find a property called "side".
        /// </summary>
        public string GetModelValue(string FieldName, object obj)
        {
            // If obj is null or no property of that name exists, the resulting exception is caught
            // and null is returned. An exception thrown by the property getter is swallowed the
            // same way.
            try
            {
                Type Ts = obj.GetType();
                Object o = Ts.GetProperty(FieldName).GetValue(obj, null);
                string Str = Convert.ToString(o);
                // An empty string is reported as null, the same as a null property value.
                if (String.IsNullOrEmpty(Str)) return null;
                return Str;
            }
            catch { return null; }
        }
    }
}
