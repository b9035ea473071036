/*
 * Maintains product master data from two uploads. ImportPDF_Click stores a PDF under a timestamped
 * name and records that name for the product whose ID is in lb_ID. ImportExcel_Click saves an
 * Excel file, reads Sheet1 through GetExcelTableByOleDB and turns each data row into a tb_Product.
 * It rejects rows with a missing stock code or product type, a stock code and part number pair
 * already stored, or car or product type names with no match, and it replaces those names with
 * IDs. Rows are inserted through ProductBLL only after every row has been checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;

namespace MESWebSite.Manage
{
    public partial class Product : System.Web.UI.Page
    {
        /// <summary>
        /// Only the cookie's presence is checked here; ImportExcel_Click later reads its UserID
        /// value for each new product.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                // The script is written into the response and processing continues; the browser
                // shows the alert and moves the top frame to the login page.
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }


        /// <summary>
        /// Only the generated file name, not the full path, is passed to UpdatePDF, so the stored
        /// value names a file inside the PDF folder.
        /// </summary>
        public void ImportPDF_Click(object sender, EventArgs e)
        {
            try
            {
                // An upload with no content leaves the product unchanged and shows nothing.
                if (input02.PostedFile.ContentLength > 0)
                {
                    string uploadPath = "../PDF/";
                    //不存在] 路径
                    if (!System.IO.Directory.Exists(Server.MapPath(uploadPath)))
                    { System.IO.Directory.CreateDirectory(Server.MapPath(uploadPath)); }
                    //获取文件类型
                    string fileLastName = System.IO.Path.GetExtension(input02.PostedFile.FileName).ToLower();
                    // Files with any other extension are dropped silently, with no alert.
                    if (fileLastName != ".pdf")
                    {
                        return;
                    }
                    //新文件名称
                    string newFileName = System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + fileLastName;
                    //保存文件
                    input02.PostedFile.SaveAs(Server.MapPath(uploadPath) + newFileName);


                    ProductBLL bll = new ProductBLL();
                    // The result of UpdatePDF is not acted on, so no message follows in either
                    // case.
                    if(bll.UpdatePDF(lb_ID.Value, newFileName))
                    {
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures such as a failed SaveAs are only logged; the page shows no alert.
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
            }            
        }

        /// <summary>
        /// Handles the Excel button; a rejected row stops the import with an alert naming the row
        /// index, and nothing from the file is inserted unless every row passes.
        /// </summary>
        public void ImportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // An upload with no content makes the handler do nothing.
                if (input01.PostedFile.ContentLength > 0)
                {
                    string uploadPath = "../Excel/";
                    //不存在] 路径
                    if (!System.IO.Directory.Exists(Server.MapPath(uploadPath)))
                    { System.IO.Directory.CreateDirectory(Server.MapPath(uploadPath)); }
                    //获取文件类型
                    string fileLastName = System.IO.Path.GetExtension(input01.PostedFile.FileName).ToLower();
                    // The extension was lower-cased above; anything other than ".xls" or ".xlsx"
                    // stops here with a warning alert.
                    if (fileLastName != ".xls" && fileLastName != ".xlsx")
                    {
                        this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '模板内容为空', 'warning');</script>");
                        return;
                    }
                    //新文件名称
                    string newFileName = System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + fileLastName;
                    //保存文件
                    input01.PostedFile.SaveAs(Server.MapPath(uploadPath) + newFileName);
                    // The same full path that was saved is handed to the reader, which picks its
                    // provider from the lower-cased extension.
                    string filepath = Server.MapPath(uploadPath) + newFileName;

                    //表格引用
                    DataTable dtexcel = null;

                    //读取内容

                    try
                    {
                        // The sheet must be named Sheet1; a missing sheet or unreadable file gives
                        // null and the empty-template alert.
                        dtexcel = this.GetExcelTableByOleDB(filepath, "Sheet1");
                        // Row 0 is the heading row because the connection uses HDR=NO, so at least
                        // two rows are needed.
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
                        // An exception while reading ends the import with no alert and no log
                        // entry.
                        return;
                    }

                    ProductBLL bll = new ProductBLL();

                    List<tb_Product> listP = new List<tb_Product>();
                    if (dtexcel != null && dtexcel.Rows.Count > 0)
                    {
                        // Starts at 1 to skip the heading row; the sheet's third row is reported
                        // as row 2.
                        for (int i = 1; i < dtexcel.Rows.Count; i++)
                        {
                            // Column layout starts with 0 product type name, 1 stock code, 2 car
                            // type name, 6 part number; the other columns are read further down.
                            string stockno = dtexcel.Rows[i][1].ToString();
                            if (stockno == "")
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，存货代码为空，故无法导入', 'warning');</script>");
                                return;
                            }

                            string producttypename = dtexcel.Rows[i][0].ToString();
                            if (producttypename == "")
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，产品类型为空，故无法导入', 'warning');</script>");
                                return;
                            }
                            // The part number is not required and is used as read, empty or not,
                            // in the duplicate lookup.
                            string partno = dtexcel.Rows[i][6].ToString();
                            //基于存货代码和零件号判断，不允许相同
                            int result = bll.SearchIntByStockNoAndPartNo(stockno, partno);
                            // A positive count means a stored product already has this stock code
                            // and part number; rows are not compared with each other, so two rows
                            // of the file with the same pair both pass.
                            if (result > 0)
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，该存货代码和零件号系统中已存在，故无法导入', 'warning');</script>");
                                return;
                            }
                            // The car type name is replaced by the ID of the first row SearchInfo
                            // returns; no match rejects the row.
                            string carname = dtexcel.Rows[i][2].ToString();
                            CarTypeBLL carbll = new CarTypeBLL();

                            DataTable dtcar = carbll.SearchInfo(carname);
                            if (dtcar != null && dtcar.Rows.Count > 0)
                            {
                                carname = dtcar.Rows[0]["ID"].ToString();                                
                            }
                            else
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，车型无对应数据，故无法导入', 'warning');</script>");
                                return;
                            }
                            ProductTypeBLL ptbll = new ProductTypeBLL();

                            // The product type name is likewise replaced by its ProductTypeID, and
                            // an unknown name rejects the row.
                            tb_ProductType dtpt = ptbll.SearchInfoByName(producttypename);
                            if (dtpt != null)
                            {
                                producttypename = dtpt.ProductTypeID;
                            }
                            else
                            {
                                this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示', '第" + i.ToString() + "行，产品类型无对应数据，故无法导入', 'warning');</script>");
                                return;
                            }

                            //注塑是
                            string isImport = dtexcel.Rows[i][3].ToString();
                            // Flag rule used for every yes/no column: only the exact text 是 gives
                            // "1", while empty, 否 or any other text gives "0".
                            if (isImport == "是")
                            {
                                isImport = "1";
                            }
                            else
                            {
                                isImport = "0";
                            }
                            //产品名称
                            string productName = dtexcel.Rows[i][4].ToString();
                            //颜色名称
                            string colorName = dtexcel.Rows[i][5].ToString();
                            //行数
                            string rowCount = dtexcel.Rows[i][7].ToString();
                            //列数
                            string colCount = dtexcel.Rows[i][8].ToString();
                            //层数
                            string layers = dtexcel.Rows[i][9].ToString();
                            //包装量
                            string packCount = dtexcel.Rows[i][11].ToString();
                            //描述
                            string des = dtexcel.Rows[i][10].ToString();
                            //注塑量
                            string openFailNum = dtexcel.Rows[i][12].ToString();
                            //质量等级
                            string qLevel = dtexcel.Rows[i][13].ToString();
                            //变料规则-电镀附加块
                            string backPlatingNum = dtexcel.Rows[i][14].ToString();
                            //客户识别号
                            string customerNo = dtexcel.Rows[i][15].ToString();
                            //车型编码
                            string carModelCode = dtexcel.Rows[i][16].ToString();
                            //杯色编码/电镀底色代码
                            string colorCodeB = dtexcel.Rows[i][17].ToString();
                            //打印一次性规格
                            string isPrintOneTag = dtexcel.Rows[i][18].ToString();
                            // Kept as the string "1" or "0" because IsPrintOneTag is assigned as
                            // text.
                            if (isPrintOneTag == "是")
                            {
                                isPrintOneTag = "1";
                            }
                            else
                            {
                                isPrintOneTag = "0";
                            }
                            //售后件
                            string isSupply = dtexcel.Rows[i][19].ToString();
                            // Same flag rule; IsSupply also stores the text "1" or "0".
                            if (isSupply == "是")
                            {
                                isSupply = "1";
                            }
                            else
                            {
                                isSupply = "0";
                            }
                            //打印零件装车清单
                            string isPrintPackList = dtexcel.Rows[i][20].ToString();
                            // Same flag rule; IsPrintPackList also stores text.
                            if (isPrintPackList == "是")
                            {
                                isPrintPackList = "1";
                            }
                            else
                            {
                                isPrintPackList = "0";
                            }
                            //额外允许扣压费料数
                            string isOneMore = dtexcel.Rows[i][21].ToString();
                            // Same flag rule; IsOneMore also stores text.
                            if (isOneMore == "是")
                            {
                                isOneMore = "1";
                            }
                            else
                            {
                                isOneMore = "0";
                            }
                            //变料规则
                            string isSame=dtexcel.Rows[i][22].ToString();
                            // Same flag rule; unlike the text flags, IsSame is later converted to
                            // an int.
                            if (isSame == "是")
                            {
                                isSame = "1";
                            }
                            else
                            {
                                isSame = "0";
                            }
                            //是否启用电镀工序
                            string isPlating = dtexcel.Rows[i][23].ToString();
                            // Same flag rule; IsPlating stores the text "1" or "0".
                            if (isPlating == "是")
                            {
                                isPlating = "1";
                            }
                            else
                            {
                                isPlating = "0";
                            }

                            //当前登录人
                            HttpCookie infocookie = Request.Cookies.Get("LoginUserInfo");


                            tb_Product model = new tb_Product();

                            // Every imported row gets a new GUID as ProductID, so the stock code
                            // and part number check is the only guard against repeats.
                            model.ProductID = Guid.NewGuid().ToString();
                            model.ProductTypeID = producttypename;
                            model.CarTypeID = carname;
                            model.StockNo = stockno;
                            model.ProductName = productName;
                            model.ColorName = colorName;
                            model.PartNo = partno;
                            // An empty numeric cell becomes 0; a value such as "2a" makes
                            // Convert.ToInt32 throw FormatException, which the outer catch logs
                            // without an alert before anything is inserted.
                            model.Rows = rowCount == "" ? 0 : Convert.ToInt32(rowCount);
                            model.Cols = colCount == "" ? 0 : Convert.ToInt32(colCount);
                            model.Layers = layers == "" ? 0 : Convert.ToInt32(layers);
                            model.PackCount = packCount == "" ? 0 : Convert.ToInt32(packCount);
                            model.Des = des;
                            // isImport is already "1" or "0" at this point, so the empty branch is
                            // never taken.
                            model.isImport = isImport == "" ? 0 : Convert.ToInt32(isImport);
                            model.OpenFailNum = openFailNum == "" ? 0 : Convert.ToInt32(openFailNum);
                            model.QLevel = qLevel;
                            model.IsPrintOneTag = isPrintOneTag;                            
                            model.IsPrintPackList = isPrintPackList;
                            model.IsSupply = isSupply;
                            model.IsOneMore = isOneMore;
                            model.BackPlatingNum = backPlatingNum == "" ? 0 : Convert.ToInt32(backPlatingNum);
                            model.IsPlating = isPlating;
                            model.IsSame = isSame == "" ? 0 : Convert.ToInt32(isSame);
                            model.CustomerNo = customerNo;
                            model.CarModelCode = carModelCode;
                            model.ColorCodeB = colorCodeB;
                            
                            // A missing cookie or UserID value throws here and ends in the outer
                            // catch, which only logs.
                            model.UserID = infocookie["UserID"].ToUpper();


                            listP.Add(model);

                        }
                    }
                    try
                    {
                        // res starts true only for a non-empty list, so a file whose rows were all
                        // skipped reports failure.
                        bool res = listP.Count > 0;
                        if (listP.Count > 0)
                        {
                            foreach(var item in listP)
                            {
                                // AddInfo runs before the && test, so every row is still attempted
                                // after a failure. If the second of three rows returns false, all
                                // three are tried, res ends false and the failure alert shows
                                // although two were saved.
                                res = bll.AddInfo(item) && res;
                            }
                        }
                        if (res)
                        {
                            // The success message reuses the 'warning' icon, like the other alerts
                            // on this page.
                            this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示','导入成功!', 'warning');</script>");
                        }
                        else
                        {
                            this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示','导入失败!', 'warning');</script>");
                        }
                    }
                    catch (Exception ex)
                    {
                        // If AddInfo throws partway, rows already inserted are not removed here;
                        // the error is logged and the failure alert shown.
                        MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
                        this.ClientScript.RegisterStartupScript(this.GetType(), "tishi", "<script type='text/javascript'>$.messager.alert('提示','导入失败!', 'warning');</script>");
                        return;
                    }


                }

            }
            catch (Exception ex)
            {
                // Failures outside the inner try blocks, such as a failed SaveAs or a bad number,
                // are only logged.
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Reads one worksheet into a DataTable over OLE DB, with Jet 4.0 for ".xls" and ACE 12.0
        /// for ".xlsx". Any other extension or any failure returns null.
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
                        // HDR=NO returns the heading row as data, and IMEX=1 reads mixed-type
                        // columns as text, so every cell reaches the caller as a string.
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
                    // A failed open is swallowed; Fill retries the open itself, and a second
                    // failure ends in the outer catch with null.
                    oledbConn.Open();
                }
                catch (Exception)
                {

                }
                // Removing "]" keeps the name inside the brackets; the "$" suffix addresses a
                // worksheet, so "Sheet1" becomes [Sheet1$].
                string strExcel = "select * from [" + (tableName ?? "").Replace("]", "") + "$]";
                System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand(strExcel, oledbConn);
                System.Data.OleDb.OleDbDataAdapter myAdapter = new System.Data.OleDb.OleDbDataAdapter(strExcel, oledbConn);
                // The filled table takes tableName as its name, which the lookup just below
                // depends on.
                myAdapter.Fill(myDataSet, tableName);

                oledbConn.Close();
                dt = myDataSet.Tables[tableName];
                return dt;
            }
            catch (Exception ex)
            {
                // Closed on the failure path as well, since the connection may be open when a
                // later step throws.
                if (oledbConn != null) { oledbConn.Close(); }
                return null;
            }
        }
    }
}
