/*
 * Serves the spray-painting stock-in report. QueryList returns a paged, filtered listing as text
 * from StockInBLL. QueryExcel fetches the full filtered list and builds an .xls workbook with
 * MyXls: a merged title row, a styled header row and one data row per record. Each data cell's
 * value is read from the record by reflection in GetModelValue. The column definitions list drives
 * column widths, header text and the property read for each column, so all three stay in step.
 * ProcessRequest sets the Request and Response fields before any action runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using MESClassLibrary.BLL.Stock;
using MESClassLibrary.Model;
using org.in2bits.MyXls;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// StockInHandler 的摘要说明
    /// </summary>
    public class StockInHandler : IHttpHandler
    {
        #region ProcessRequest

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;

            Response = context.Response;

            string method = Request.Params["method"];

            // Only QueryList and QueryExcel are recognised. Other method values give an empty
            // reply.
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

        /// <summary>
        /// False makes every request use a fresh handler, so the stored Request and Response belong
        /// to one request only.
        /// </summary>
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

        #region 查询表

        /// <summary>
        /// 查询表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];

            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string workClass = Request.Params["workClass"];
            string color = Request.Params["color"];
            string productInfo = Request.Params["productInfo"];

            // Missing paging values default to page 0 and 15 rows. The five filters are forwarded
            // unchanged, null when absent.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            StockInBLL bll = new StockInBLL();

            // The argument order must match SearchInfo, because every value is a string.
            Response.Write(bll.SearchInfo(page, rows, StartTime, EndTime, workClass, color, productInfo));

            Response.End();
        }
        #endregion
        #region 导出Excel
        /// <summary>
        /// 导出Excel
        /// </summary>
        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string workClass = Request.Params["workClass"];
            string color = Request.Params["color"];
            string productInfo = Request.Params["productInfo"];

            StockInBLL bll = new StockInBLL();

            //列表
            List<StockInModel> modelList = bll.SearchInfoAll( StartTime,EndTime,  workClass, color, productInfo);
            // The same filters as QueryList are used, but SearchInfoAll is not paged, so the
            // workbook holds every matching record.
            XlsDocument xls = new XlsDocument();
            //文件名
            xls.FileName = "喷涂入库统计-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
            //自定义样式
            XF xf1 = xls.NewXF();  //Create a new XF record
            // xf1 styles the title row: centred, black borders on top, left and right, and a bold
            // font. Its font height of 400 is in twentieths of a point, so 20 pt.
            xf1.HorizontalAlignment = HorizontalAlignments.Centered;
            xf1.VerticalAlignment = VerticalAlignments.Centered;
            xf1.UseBorder = true;
            xf1.TopLineStyle = 1;
            xf1.TopLineColor = Colors.Black;
            xf1.LeftLineStyle = 1;
            xf1.LeftLineColor = Colors.Black;
            xf1.RightLineStyle = 1;
            xf1.RightLineColor = Colors.Black;
            xf1.Font.FontName = "宋体";
            xf1.Font.Bold = true;
            xf1.Font.Height = 400;

            // xf2 styles the header row: centred, black borders on all four sides, and a pattern
            // fill using the colours set below.
            XF xf2 = xls.NewXF();  //Create a new XF record
            xf2.HorizontalAlignment = HorizontalAlignments.Centered;
            xf2.VerticalAlignment = VerticalAlignments.Centered;
            xf2.UseBorder = true;
            xf2.TopLineStyle = 1;
            xf2.TopLineColor = Colors.Black;
            xf2.BottomLineStyle = 1;
            xf2.BottomLineColor = Colors.Black;
            xf2.LeftLineStyle = 1;
            xf2.LeftLineColor = Colors.Black;
            xf2.RightLineStyle = 1;
            xf2.RightLineColor = Colors.Black;
            xf2.Pattern = 1;
            xf2.PatternBackgroundColor = Colors.Red;
            xf2.PatternColor = Colors.Default2F;

            // xf styles a centred, bordered cell in a 9 pt font (height 180 in twentieths of a
            // point) with text wrapping. The data cells below are added without a style argument,
            // so they do not use it.
            XF xf = xls.NewXF();  //Create a new XF record
            xf.HorizontalAlignment = HorizontalAlignments.Centered;
            xf.VerticalAlignment = VerticalAlignments.Centered;
            xf.UseBorder = true;
            xf.TopLineStyle = 1;
            xf.TopLineColor = Colors.Black;
            xf.BottomLineStyle = 1;
            xf.BottomLineColor = Colors.Black;
            xf.LeftLineStyle = 1;
            xf.LeftLineColor = Colors.Black;
            xf.RightLineStyle = 1;
            xf.RightLineColor = Colors.Black;

            xf.Font.FontName = "宋体";
            xf.Font.Height = 180;

            xf.UseProtection = false;
            xf.TextWrapRight = true;

            //生产sheet
            Worksheet sheet1 = xls.Workbook.Worksheets.Add("喷涂入库统计");
            //Head(可根据字段修改列别昂和数据格式化方法)  //也可以放在配置文件
            ArrayList a1;
            // Each entry is {column width in characters, header text, StockInModel property name}.
            // Position i in this list decides the column, and the property name must match a
            // public property exactly, or that column comes out empty.
            List<ArrayList> list = new List<ArrayList>();
            a1 = new ArrayList() { 25, "条码", "barcode" };
            list.Add(a1);
            a1 = new ArrayList() { 10, "班次", "workClass" };
            list.Add(a1);
            a1 = new ArrayList() { 30, "产品信息", "productInfo" };
            list.Add(a1);
            a1 = new ArrayList() { 20, "入库时间", "createTime" };
            list.Add(a1);

            //列宽
            for (int i = 0; i < list.Count; i++)
            {
                ArrayList h = list[i];
                ColumnInfo colInfo = new ColumnInfo(xls, sheet1);
                // Excel column widths are measured in 1/256 of a character width, so an entry
                // width of 25 becomes 6400.
                int width = (int)h[0];
                string text = (string)h[1];
                colInfo.ColumnIndexStart = (ushort)i;
                colInfo.ColumnIndexEnd = (ushort)i;
                colInfo.Width = (ushort)(width * 256);
                sheet1.AddColumnInfo(colInfo);
            }

            // Data rows start at row 3 and run to modelList.Count + 2; with 10 records, rows 3 to
            // 12 get a height of 320, which is 16 pt.
            RowInfo rowInfo2 = new RowInfo();//修改行高
            rowInfo2.RowHeight = 320;
            rowInfo2.RowIndexStart = 3;
            rowInfo2.RowIndexEnd = (ushort)(modelList.Count + 2);
            sheet1.AddRowInfo(rowInfo2);
            //表头

            //单元格合并
            MergeArea Mergeparam = new MergeArea(1, 1, 1, list.Count);
            // The title spans row 1 from column 1 across all list.Count columns. MyXls cell
            // coordinates start at 1.
            sheet1.AddMergeArea(Mergeparam);
            Cells cells = sheet1.Cells;
            //表头样式
            for (int i = 0; i < list.Count; i++)
                cells.Add(1, (i + 1), "", xf1);
            // Every title cell is first filled with an empty xf1 cell so the merged area is styled
            // and bordered throughout. The first cell then receives the title text, and the row is
            // made 800 twentieths of a point (40 pt) high.
            sheet1.Rows[1].RowHeight = 800;
            cells.Add(1, 1, "喷涂入库统计", xf1);
            //表头列
            for (int i = 0; i < list.Count; i++)
            {
                ArrayList h = list[i];
                string text = (string)h[1];
                // The header row is row 2, one cell per column definition, in list order.
                cells.Add(2, (i + 1), text, xf2);

            }
            sheet1.Rows[2].RowHeight = 360;
            //数据
            int j = 0;
            // Record j goes to row 3 + j. For each column, the property named in the definition is
            // read, e.g. "barcode" for column 1, and written as text.
            foreach (StockInModel model in modelList)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    ArrayList h = list[i];
                    string mod = (string)h[2];
                    string text = GetModelValue(mod, model);
                    cells.Add((3 + j), (i + 1), text);
                }
                j++;
            }
            // Send writes the finished workbook to the current response as the download named in
            // FileName. The response is then ended so nothing follows the file.
            xls.Send();
            Response.End();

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
                // Reflection reads the property named FieldName. An unknown name or a null obj
                // throws inside the try and yields null, and a value that converts to an empty
                // string also becomes null.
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
