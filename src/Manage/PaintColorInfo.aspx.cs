/*
 * Imports paint-color mappings from an uploaded Excel workbook. ImportExcel_Click saves the upload
 * under ../Excel/ with a timestamped name, reads its Sheet1 through GetExcelTableByOleDB, and
 * checks every data row before anything is written. Each row needs a color, a paint part number
 * and a stock code; the color and both codes must already exist, and the part number must be new
 * to both the database and the rows already read. Only when all rows pass are they added one by
 * one through PaintColorInfoBLL, and the result is shown with a client-side alert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.BLL.Log;
using MESClassLibrary.EFModel;
using System.Web;

namespace MESWebSite.Manage
{
    public partial class PaintColorInfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
                return;
            }
        }

        protected void ImportExcel_Click(object sender, EventArgs e)
        {
            try
            {

                // A zero-length upload skips the whole import without showing any message.
                if (input01.PostedFile.ContentLength > 0)
                {   // 将excel上传到服务器的一个文件夹内

                    // excel文件目录
                    string FilePath = "../Excel/";

                    // 如果不存在这个文件夹则进行创建
                    if (!Directory.Exists(Server.MapPath(FilePath)))
                    {
                        // The upload folder is created on first use so SaveAs below has a place to
                        // write.
                        Directory.CreateDirectory(Server.MapPath(FilePath));
                    }

                    // 文件名后缀
                    string FileNext = System.IO.Path.GetExtension(input01.PostedFile.FileName).ToLower();
                    // The extension was lowercased above, so upper-case names pass as well; any
                    // other type stops with a warning before the file is saved.
                    if (FileNext != ".xls" && FileNext != ".xlsx")
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '模板内容为空', 'warning');</script>");
                        return;
                    }

                    // 重命名文件名
                    string FileName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + FileNext;

                    // 存放到服务器
                    input01.PostedFile.SaveAs(Server.MapPath(FilePath) + FileName);

                    // The saved name is the current time down to milliseconds plus the original
                    // extension, and that extension later chooses the OLE DB provider.
                    string FileFullPath = Server.MapPath(FilePath) + FileName;//文件路径

                    // 读取服务器的Excel数据到table中                    
                    DataTable dt = null;
                    try
                    {
                        // The sheet is read with HDR=NO, so row 0 holds the template's header text
                        // and more than one row is needed for any data. A failed read returns null
                        // and shows the empty-template warning.
                        dt = GetExcelTableByOleDB(FileFullPath, "Sheet1");

                        if (dt != null && dt.Rows.Count > 1)
                        {

                        }
                        else
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '模板内容为空', 'warning');</script>");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                        return;
                    }

                    // Rows are collected in list and none is saved until every row has passed, so
                    // one bad row cancels the whole import.
                    PaintColorInfoBLL b = new PaintColorInfoBLL();
                    List<tb_PaintColorInfo> list = new List<tb_PaintColorInfo>();
                    tb_PaintColorInfo info;
                    ColorBLL colorBLL = new ColorBLL();
                    ProductBLL productBLL = new ProductBLL();
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Starting at 1 skips the header row; i is also the number shown in
                        // alerts, so the first data row, the sheet's second line, is reported as
                        // row 1.
                        for (int i = 1; i < dt.Rows.Count; i++)
                        {
                            // Columns are fixed by position: 0 is the color, 1 the paint part
                            // number, 2 the plastic part stock code.
                            string Color = dt.Rows[i][0].ToString();
                            if (Color == "")
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i + "行，颜色为空，故无法导入', 'warning');</script>");
                                return;
                            }

                            string Paint_No = dt.Rows[i][1].ToString();
                            if (Paint_No == "")
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i + "行，油漆件零件号为空，故无法导入', 'warning');</script>");
                                return;
                            }

                            string StockNo = dt.Rows[i][2].ToString();
                            if (StockNo == "")
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i + "行，塑件存货代码为空，故无法导入', 'warning');</script>");
                                return;
                            }

                            // Lookups run only after all three cells are non-empty, and the first
                            // failing check stops the import and reports the row number.
                            if (!colorBLL.IsExist(Color))
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "提示", "<script type='text/javascript'>$.messager.alert('提示', '第" + i + "行，颜色系统中不存在，故无法导入', 'warning');</script>");
                                return;
                            }

                            // The paint part number must match a product found by part number, and
                            // the stock code must match one found by SearchInfoByStock.
                            DataTable dt_PaintInfo = productBLL.SearchInfoByPartNo(Paint_No);
                            if (dt_PaintInfo == null || dt_PaintInfo.Rows.Count <= 0)
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "提示", "<script type='text/javascript'>$.messager.alert('提示', '第" + i + "行，油漆件零件号在系统中不存在，故无法导入', 'warning');</script>");
                                return;
                            }

                            DataTable dt_StockInfo = productBLL.SearchInfoByStock(StockNo);
                            if (dt_StockInfo == null || dt_StockInfo.Rows.Count <= 0)
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "提示", "<script type='text/javascript'>$.messager.alert('提示', '第" + i + "行，塑件存货代码在系统中不存在，故无法导入', 'warning');</script>");
                                return;
                            }


                            // Checking list as well catches a part number repeated in the same
                            // sheet: if rows 2 and 5 share a number, row 5 is reported, since row
                            // 2 is already collected.
                            if (b.IsExist(Paint_No) || list.Exists(p => p.Paint_No == Paint_No))
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "提示", "<script type='text/javascript'>$.messager.alert('提示', '第" + i + "行，油漆件零件号在系统中已存在，故无法导入', 'warning');</script>");
                                return;
                            }

                            info = new tb_PaintColorInfo();
                            // UserID is taken from the cookie in upper case; without the cookie
                            // the field is left unset.
                            HttpCookie LoginUserInfo = Request.Cookies.Get("LoginUserInfo");
                            if (LoginUserInfo != null)
                            {
                                info.UserID = LoginUserInfo["UserID"].ToUpper();
                            }

                            // Each record gets a fresh GUID string as its ID.
                            info.ID = Guid.NewGuid().ToString();
                            info.Color = Color;
                            info.Paint_No = Paint_No;
                            info.StockNo = StockNo;
                            list.Add(info);
                        }
                    }

                    try
                    {
                        #region 导入数据
                        // res starts as list.Count > 0, so an empty list would report failure.
                        bool res = list.Count > 0;
                        if (list.Count > 0)
                        {
                            foreach (tb_PaintColorInfo info1 in list)
                            {
                                // AddInfo sits before && so it still runs for every row after an
                                // earlier failure, and any single false makes the import report
                                // failure.
                                res = b.AddInfo(info1) && res;
                            }
                        }

                        if (res)
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "提示", "<script type='text/javascript'>$.messager.alert('提示','导入成功!', 'warning');</script>");
                        }
                        else
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "提示", "<script type='text/javascript'>$.messager.alert('提示','导入失败!', 'warning');</script>");
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // An exception while inserting is logged and shown as a failed import.
                        LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                        ClientScript.RegisterStartupScript(this.GetType(), "提示", "<script type='text/javascript'>$.messager.alert('提示','导入失败!', 'warning');</script>");
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                // Anything thrown outside the inner blocks, for example by SaveAs, is only logged
                // and no alert is shown.
                LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                return;
            }
        }

        /// <summary>
        /// Reads one worksheet of an Excel file into a DataTable through OLE DB, or returns null
        /// for an unknown extension or a logged failure. tableName serves both as the sheet name in
        /// the query and as the name of the filled table.
        /// </summary>
        public DataTable GetExcelTableByOleDB(string strExcelPath, string tableName)
        {
            OleDbConnection oleDbConnection = null;
            try
            {
                DataTable dt = new DataTable();
                DataSet ds = new DataSet();
                string strExt = Path.GetExtension(strExcelPath);
                string strFileName = Path.GetFileName(strExcelPath);
                // The caller has already lowercased the extension. Jet 4.0 with Excel 8.0 reads
                // .xls and ACE 12.0 with Excel 12.0 reads .xlsx; HDR=NO keeps the first row as
                // data and IMEX=1 reads mixed-type columns as text.
                switch (strExt)
                {
                    case ".xls":
                        oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strExcelPath + ";" +
                        "Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");

                        break;
                    case ".xlsx":
                        oleDbConnection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strExcelPath + ";" +
                        "Extended Properties=\"Excel 12.0;HDR=NO;IMEX=1;\"");
                        break;
                    default:
                        oleDbConnection = null;
                        break;
                }
                if (oleDbConnection == null)
                {
                    return null;
                }

                try
                {
                    oleDbConnection.Open();
                }
                catch (Exception)
                {
                }

                // Sheets are addressed as [name$], so passing Sheet1 reads the worksheet named
                // Sheet1.
                String strExcel = "select * from [" + tableName + "$]";
                OleDbCommand myCommand = new OleDbCommand(strExcel, oleDbConnection);

                OleDbDataAdapter myAdapter = new OleDbDataAdapter(strExcel, oleDbConnection);

                // Fill stores the rows under tableName in ds, which is why the same name fetches
                // the table back.
                myAdapter.Fill(ds, tableName);
                oleDbConnection.Close();
                dt = ds.Tables[tableName];
                return dt;

            }
            catch (Exception ex)
            {
                // The connection is closed if it was created, and null is returned as for an
                // unsupported file.
                LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                if (oleDbConnection != null)
                {
                    oleDbConnection.Close();
                }
                return null;
            }

        }
    }
}
