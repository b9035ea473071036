// Stand-in for org.in2bits.MyXls (not served by NuGet): only the members the site calls, writing a real .xls
// through NPOI's HSSF. Cells, rows and merge areas are 1-based as in MyXls; column infos are 0-based.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace org.in2bits.MyXls
{
    public enum HorizontalAlignments { Centered }

    public enum VerticalAlignments { Centered }

    public class Color
    {
        internal readonly short Index;
        internal Color(short index) { Index = index; }
    }

    public static class Colors
    {
        public static readonly Color Black = new Color(8);
        public static readonly Color Red = new Color(10);
        public static readonly Color Default2F = new Color(47);
    }

    public class Font
    {
        public string FontName { get; set; }
        public bool Bold { get; set; }
        public ushort Height { get; set; }
    }

    public class XF
    {
        private readonly HSSFWorkbook book;
        private ICellStyle style;

        internal XF(HSSFWorkbook book)
        {
            this.book = book;
            Font = new Font();
        }

        public HorizontalAlignments HorizontalAlignment { get; set; }
        public VerticalAlignments VerticalAlignment { get; set; }
        public bool UseBorder { get; set; }
        public bool UseProtection { get; set; }
        public bool TextWrapRight { get; set; }
        public ushort TopLineStyle { get; set; }
        public ushort BottomLineStyle { get; set; }
        public ushort LeftLineStyle { get; set; }
        public ushort RightLineStyle { get; set; }
        public Color TopLineColor { get; set; }
        public Color BottomLineColor { get; set; }
        public Color LeftLineColor { get; set; }
        public Color RightLineColor { get; set; }
        public ushort Pattern { get; set; }
        public Color PatternColor { get; set; }
        public Color PatternBackgroundColor { get; set; }
        public Font Font { get; private set; }

        /// <summary>
        /// Any nonzero line style draws a thin border in this stub, while MyXls passes the value on
        /// as the Excel border style, so 2 would be medium there.
        /// </summary>
        private static BorderStyle Line(ushort style) { return style == 0 ? BorderStyle.None : BorderStyle.Thin; }

        private static short Index(Color color) { return color == null ? (short)64 : color.Index; }

        /// <summary>The NPOI style for this XF, made when a cell first uses it.</summary>
        internal ICellStyle Style()
        {
            if (style != null) return style;
            style = book.CreateCellStyle();
            style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            style.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            style.WrapText = TextWrapRight;
            style.BorderTop = Line(TopLineStyle);
            style.BorderBottom = Line(BottomLineStyle);
            style.BorderLeft = Line(LeftLineStyle);
            style.BorderRight = Line(RightLineStyle);
            style.TopBorderColor = Index(TopLineColor);
            style.BottomBorderColor = Index(BottomLineColor);
            style.LeftBorderColor = Index(LeftLineColor);
            style.RightBorderColor = Index(RightLineColor);
            if (Pattern == 1)
            {
                style.FillPattern = FillPattern.SolidForeground;
                style.FillForegroundColor = Index(PatternColor);
                style.FillBackgroundColor = Index(PatternBackgroundColor);
            }
            var font = book.CreateFont();
            if (Font.FontName != null) font.FontName = Font.FontName;
            font.IsBold = Font.Bold;
            if (Font.Height > 0) font.FontHeight = Font.Height;
            style.SetFont(font);
            return style;
        }
    }

    public class ColumnInfo
    {
        /// <summary>
        /// The doc and sheet arguments are ignored here. As with MyXls, the width takes effect only
        /// once the info is passed to Worksheet.AddColumnInfo.
        /// </summary>
        public ColumnInfo(XlsDocument doc, Worksheet sheet) { }

        public ushort ColumnIndexStart { get; set; }
        public ushort ColumnIndexEnd { get; set; }
        public ushort Width { get; set; }
    }

    public class RowInfo
    {
        public ushort RowHeight { get; set; }
        public ushort RowIndexStart { get; set; }
        public ushort RowIndexEnd { get; set; }
    }

    public class MergeArea
    {
        internal readonly CellRangeAddress Range;

        public MergeArea(int rowMin, int rowMax, int colMin, int colMax)
        {
            Range = new CellRangeAddress(rowMin - 1, rowMax - 1, colMin - 1, colMax - 1);
        }
    }

    public class Row
    {
        private readonly IRow row;
        internal Row(IRow row) { this.row = row; }

        public ushort RowHeight { set { row.Height = (short)value; } }
    }

    public class Rows
    {
        private readonly ISheet sheet;
        internal Rows(ISheet sheet) { this.sheet = sheet; }

        internal IRow Get(int row) { return sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1); }

        public Row this[ushort row] { get { return new Row(Get(row)); } }
    }

    public class Cells
    {
        private readonly Rows rows;
        internal Cells(Rows rows) { this.rows = rows; }

        public void Add(int row, int col, object value, XF xf = null)
        {
            ICell cell = rows.Get(row).GetCell(col - 1) ?? rows.Get(row).CreateCell(col - 1);
            // Every value is written as a text cell in this stub, so numbers reach Excel as
            // strings, unlike MyXls, which keeps numeric values as numbers.
            cell.SetCellValue(Convert.ToString(value));
            if (xf != null) cell.CellStyle = xf.Style();
        }
    }

    public class Worksheet
    {
        private readonly ISheet sheet;
        private readonly List<RowInfo> rowInfos = new List<RowInfo>();

        internal Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
            Rows = new Rows(sheet);
            Cells = new Cells(Rows);
        }

        public Cells Cells { get; private set; }
        public Rows Rows { get; private set; }

        public void AddColumnInfo(ColumnInfo info)
        {
            for (int i = info.ColumnIndexStart; i <= info.ColumnIndexEnd; i++) sheet.SetColumnWidth(i, info.Width);
        }

        public void AddRowInfo(RowInfo info) { rowInfos.Add(info); }

        public void AddMergeArea(MergeArea area) { sheet.AddMergedRegion(area.Range); }

        /// <summary>Row infos name rows that may not exist yet when they are added: they apply when the file is written.</summary>
        internal void ApplyRowInfos()
        {
            foreach (var info in rowInfos)
                for (int r = info.RowIndexStart; r <= info.RowIndexEnd; r++) Rows.Get(r).Height = (short)info.RowHeight;
        }
    }

    public class Worksheets
    {
        private readonly HSSFWorkbook book;
        internal readonly List<Worksheet> All = new List<Worksheet>();
        internal Worksheets(HSSFWorkbook book) { this.book = book; }

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(book.CreateSheet(name));
            All.Add(sheet);
            return sheet;
        }
    }

    public class Workbook
    {
        internal Workbook(HSSFWorkbook book) { Worksheets = new Worksheets(book); }

        public Worksheets Worksheets { get; private set; }
    }

    public class XlsDocument
    {
        private readonly HSSFWorkbook book = new HSSFWorkbook();

        public XlsDocument() { Workbook = new Workbook(book); }

        public string FileName { get; set; }
        public Workbook Workbook { get; private set; }

        public XF NewXF() { return new XF(book); }

        /// <summary>Sends the workbook to the current response as an .xls download.</summary>
        public void Send()
        {
            foreach (var sheet in Workbook.Worksheets.All) sheet.ApplyRowInfos();
            var ms = new MemoryStream();
            book.Write(ms);
            var response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(FileName ?? "Book1.xls"));
            response.BinaryWrite(ms.ToArray());
        }
    }
}
