// Stand-in for System.Data.OleDb with the Jet / ACE Excel provider, a Windows component (Mono answers "OleDb is not
// implemented"): only the members the Excel imports call. It reads the workbook named by "Data Source=" (.xls or
// .xlsx) through NPOI, as the imports' HDR=NO;IMEX=1 asks: the header row is a row like the others, the columns are
// F1, F2, ... and each cell is the text the sheet shows. Compiled into the site, so these types are taken before
// System.Data's of the same name (warning CS0436).
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private readonly string dataSource;
        internal IWorkbook Workbook;

        public OleDbConnection(string connectionString)
        {
            dataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        public void Open()
        {
            using (var file = File.OpenRead(dataSource)) Workbook = WorkbookFactory.Create(file);
        }

        public void Close()
        {
            if (Workbook != null) Workbook.Close();
            Workbook = null;
        }
    }

    /// <summary>The imports build it beside the adapter but read through the adapter alone.</summary>
    public class OleDbCommand
    {
        public OleDbCommand(string cmdText, OleDbConnection connection) { }
    }

    public class OleDbDataAdapter
    {
        private readonly string selectCommandText;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            connection = selectConnection;
        }

        /// <summary>
        /// Adds to table srcTable of dataSet the rows of the sheet that "select * from [name$]" names; a closed
        /// connection is opened for the call and closed again. Answers the number of rows added.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            bool opened = connection.Workbook == null;
            if (opened) connection.Open();
            try
            {
                string name = Regex.Match(selectCommandText, @"\[(.*)\$\]").Groups[1].Value;
                ISheet sheet = connection.Workbook.GetSheet(name);
                if (sheet == null) throw new InvalidOperationException("'" + name + "$' is not a sheet of the workbook.");
                DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
                int columns = 0;
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                    if (sheet.GetRow(r) != null) columns = Math.Max(columns, sheet.GetRow(r).LastCellNum);
                while (table.Columns.Count < columns) table.Columns.Add("F" + (table.Columns.Count + 1));
                var formatter = new DataFormatter();
                var evaluator = connection.Workbook.GetCreationHelper().CreateFormulaEvaluator();
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    IRow cells = sheet.GetRow(r);
                    DataRow row = table.NewRow();
                    for (int c = 0; cells != null && c < columns; c++)
                        if (cells.GetCell(c) != null) row[c] = formatter.FormatCellValue(cells.GetCell(c), evaluator);
                    table.Rows.Add(row);
                }
                return sheet.LastRowNum - sheet.FirstRowNum + 1;
            }
            finally
            {
                if (opened) connection.Close();
            }
        }
    }
}
