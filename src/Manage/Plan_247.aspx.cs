/*
 * Imports a production-plan spreadsheet into tb_Plan_247 records. ImportExcel_Click saves the
 * uploaded Excel file under a timestamped name and reads its Sheet1 through GetExcelTableByOleDB.
 * It then checks every data row before anything is written: required columns, an integer item and
 * count, and no clash with stored plans or earlier rows of the same file. A clash is either the
 * same order number and item, or the same first eight characters of the order number with the same
 * part number. Only when all rows pass are they inserted one at a time through Plan247BLL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using MESClassLibrary.BLL.Plan247;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;

namespace MESWebSite.Manage
{
    public partial class Plan_247 : System.Web.UI.Page
    {
        /// <summary>
        /// Only tests that the LoginUserInfo cookie is present; its contents are not read on this
        /// page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                // The script is written into the response and page processing carries on; in the
                // browser it shows the alert and sends the top frame to the login page.
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }

        /// <summary>
        /// Any rejected row stops the whole import with an alert naming that row, so nothing from
        /// the file is saved unless every row passes the checks.
        /// </summary>
        public void ImportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // An upload with no content makes the handler do nothing at all, with no message.
                if (input01.PostedFile.ContentLength > 0)
                {
                    // Relative to this page, so Server.MapPath resolves it to an Excel folder
                    // beside the Manage folder; the folder is created on first use.
                    string uploadPath = "../Excel/";
                    //不存在] 路径
                    if (!System.IO.Directory.Exists(Server.MapPath(uploadPath)))
                    { System.IO.Directory.CreateDirectory(Server.MapPath(uploadPath)); }
                    //获取文件类型
                    string fileLastName = System.IO.Path.GetExtension(input01.PostedFile.FileName).ToLower();
                    // The extension was lower-cased above, so ".XLSX" is accepted; any other
                    // extension stops here with a warning alert.
                    if (fileLastName != ".xls" && fileLastName != ".xlsx")
                    {
                        this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '模板内容为空', 'warning');</script>");
                        return;
                    }
                    //新文件名称
                    string newFileName = System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + fileLastName;
                    //保存文件
                    input01.PostedFile.SaveAs(Server.MapPath(uploadPath) + newFileName);
                    // The saved name keeps the lower-cased extension, which the reader's
                    // case-sensitive switch relies on to pick a provider.
                    string filepath = Server.MapPath(uploadPath) + newFileName;

                    //表格引用
                    DataTable dtexcel = null;
                    //读取内容

                    try
                    {
                        // The sheet must be named Sheet1; a missing sheet or unreadable file makes
                        // the reader return null, which lands in the empty-template branch.
                        dtexcel = this.GetExcelTableByOleDB(filepath, "Sheet1");
                        // More than one row is required because row 0 is the sheet's first row
                        // (the connection uses HDR=NO), so a file holding only headings counts as
                        // empty.
                        if (dtexcel != null && dtexcel.Rows.Count > 1)
                        {

                        }
                        else
                        {
                            this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '模板内容为空', 'warning');</script>");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception here ends the import with no alert and no log entry.
                        return;
                    }

                    Plan247BLL bll = new Plan247BLL();
                    List<tb_Plan_247> listP = new List<tb_Plan_247>();

                    if (dtexcel != null && dtexcel.Rows.Count > 0)
                    {
                        // Starts at 1 to skip the heading row; the row number shown in alerts is
                        // this index, so the sheet's third row is reported as row 2.
                        for (int i = 1; i < dtexcel.Rows.Count; i++)
                        {
                            // Column layout read here: 0 order number, 1 item, 2 part number, 5
                            // planned count; columns 3 and 4 are not read.
                            string OrderNo = dtexcel.Rows[i][0].ToString();
                            if (OrderNo == "")
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，生产计划单号为空，故无法导入', 'warning');</script>");
                                return;
                            }
                            string strItem = dtexcel.Rows[i][1].ToString();
                            if (strItem == "")
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，序号为空，故无法导入', 'warning');</script>");
                                return;
                            }
                            int int_item = 0;
                            // "3" gives int_item 3, while a value such as "1.5" fails TryParse and
                            // stops the import.
                            if (!int.TryParse(strItem, out int_item))
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，序号不是整数，故无法导入', 'warning');</script>");
                                return;
                            }
                            string PartNo = dtexcel.Rows[i][2].ToString();
                            if (PartNo == "")
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，零件号为空，故无法导入', 'warning');</script>");
                                return;
                            }
                            // Planned count comes from column 5 and must also be a whole number.
                            string strCount = dtexcel.Rows[i][5].ToString();
                            if (strCount == "")
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，计划数量为空，故无法导入', 'warning');</script>");
                                return;
                            }
                            int int_count = 0;
                            if (!int.TryParse(strCount, out int_count))
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，计划数量不是整数，故无法导入', 'warning');</script>");
                                return;
                            }
                            //日期形式+零件号 不能重复
                            if (bll.QueryByOrderNo(OrderNo.Substring(0, 8), PartNo))
                            {
                                // Reached when QueryByOrderNo finds a stored plan with the same
                                // first eight characters of the order number and the same part; an
                                // order number shorter than eight characters makes Substring
                                // throw, and the outer catch only logs it.
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，当天计划已存在该零件的生产计划，故无法导入', 'warning');</script>");
                                return;
                            }
                            // Contains matches any earlier row whose order number holds those
                            // eight characters anywhere, with an exactly equal part number; rows
                            // AAAAAAAA-1 and AAAAAAAA-2 with the same part clash.
                            if (listP.Where(p => p.OrderNo.Contains(OrderNo.Substring(0, 8)) && p.PartNo.Equals(PartNo)).Count() > 0)
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，导入模板中存在多条同一天计划相同零件的生产计划，故无法导入', 'warning');</script>");
                                return;
                            }
                            //计划单号+序号 不能重复
                            if (bll.QueryByOrderNoAndItem(OrderNo, int_item))
                            {
                                // Reached when a stored plan already has this full order number
                                // with the same item.
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，计划已存在该序号，故无法导入', 'warning');</script>");
                                return;
                            }
                            // The same order-number-plus-item rule applied to rows already
                            // accepted from this file.
                            if (listP.Where(p => p.OrderNo.Equals(OrderNo) && p.Item == int_item).Count() > 0)
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，导入模板中计划已存在该序号，故无法导入', 'warning');</script>");
                                return;
                            }
                            // Only order number, item, part and planned count come from the file;
                            // the ID is a new GUID, all progress counters start at zero and
                            // IsFinish at 0.
                            tb_Plan_247 model = new tb_Plan_247();

                            model.ID = Guid.NewGuid().ToString();
                            model.CreateTime = DateTime.Now;
                            model.LyCount = 0;
                            model.RepairCount = 0;
                            model.ScrapCount1 = 0;
                            model.ScrapCount2 = 0;
                            model.CompleteCount = 0;
                            model.IsFinish = 0;
                            model.OrderNo = OrderNo;
                            model.PartNo = PartNo;
                            model.Des = "";
                            model.Item = int_item;
                            model.OrderCount = int_count;

                            // Rows are only collected here; inserts wait until every row has been
                            // checked.
                            listP.Add(model);
                        }

                    }
                    // Each row is inserted separately; if AddInfo throws partway, rows already
                    // inserted are not removed here, the error is logged and the failure alert
                    // shown.
                    try
                    {
                        if (listP.Count > 0)
                        {
                            foreach (var item in listP)
                            {                                
                                bll.AddInfo(item);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                        this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示','导入失败!', 'warning');</script>");
                        return;
                    }


                }

            }
            catch (Exception ex)
            {
                // Failures outside the inner try blocks, such as a failed SaveAs or a short order
                // number, are logged and the page shows no alert.
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Reads one worksheet into a DataTable over OLE DB, using Jet 4.0 for ".xls" and ACE 12.0
        /// for ".xlsx". Any other extension or any failure returns null, so callers need only a
        /// null check.
        /// </summary>
        public DataTable GetExcelTableByOleDB(string strExcelPath, string tableName)
        {
            System.Data.OleDb.OleDbConnection oledbConn = null;
            try
            {
                DataTable dt = new DataTable();
                DataSet myDataSet = new DataSet();
                string sSourceFileName = Path.GetExtension(strExcelPath);
                string Old_sDatabaseFileName = Path.GetFileName(strExcelPath);
                switch (sSourceFileName)
                {
                    case ".xls"://97-2003                  
                        // HDR=NO returns the first sheet row as data, and IMEX=1 reads mixed-type
                        // columns as text, which the caller parses itself.
                        oledbConn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strExcelPath + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
                        break;
                    case ".xlsx": //Excel  2007  
                        oledbConn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strExcelPath + ";Extended Properties=\"Excel 12.0;HDR=NO;IMEX=1;\"");
                        break;
                    default:

                        oledbConn = null;
                        break;
                }
                if (oledbConn == null)
                {
                    return null;
                }
                try
                {
                    // A failed open is swallowed; Fill then tries to open the connection itself,
                    // and a second failure reaches the outer catch and returns null.
                    oledbConn.Open();
                }
                catch (Exception)
                {

                }
                // Removing "]" keeps the name inside the brackets, and the "$" suffix addresses a
                // worksheet, so "Sheet1" becomes [Sheet1$].
                string strExcel = "select * from [" + (tableName ?? "").Replace("]", "") + "$]";
                System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand(strExcel, oledbConn);
                System.Data.OleDb.OleDbDataAdapter myAdapter = new System.Data.OleDb.OleDbDataAdapter(strExcel, oledbConn);
                // The filled table is named after tableName, which is how it is looked up again
                // just below.
                myAdapter.Fill(myDataSet, tableName);

                oledbConn.Close();
                dt = myDataSet.Tables[tableName];
                return dt;
            }
            catch (Exception ex)
            {
                // Closed on the failure path too, since the connection may already be open when
                // Fill or a later step throws.
                if (oledbConn != null) { oledbConn.Close(); }
                return null;
            }
        }
    }
}
