/*
 * Provides page methods that the browser calls to chart one product's inspection results: pass
 * rates per product-info group, first-pass rates per part, hourly first-pass rates over a 12-hour
 * window, and damage-area counts by side and position. Each method loads the product's records
 * through AnalysisBLL.SearchInfo and filters them in memory with LINQ. The private Build helpers
 * then append models to a list passed by ref, so the output follows the order of the calls.
 * Results are returned as JSON through JSONTools.ScriptSerialize. Any exception is logged through
 * LogErrBLL and an empty string is returned instead.
 */
using MESClassLibrary;
using MESClassLibrary.BLL.Show;
using MESClassLibrary.EFModel;
using MESClassLibrary.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MESWebSite.Manage
{
    public partial class AnalysisApi : System.Web.UI.Page
    {
        public static string GoodsListHtml;

        /// <summary>
        /// When the LoginUserInfo cookie is absent, writes a script that shows an alert and sends
        /// the top-level window to ../Login.aspx.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["LoginUserInfo"] == null)
            {
                Response.Write("<script language=javascript>alert('您的登录信息已过期，请重新登录！');top.location.href='../Login.aspx';</script>");
            }
        }

        #region 双击加载外观分析数据，柱状图
        [System.Web.Services.WebMethod]
        public static string GetBarDate(string side, string ProductName)
        {
            try
            {
                AnalysisBLL analysisBLL = new AnalysisBLL();

                List<tb_InspectResult> list = analysisBLL.SearchInfo(ProductName);

                List<AnalysisBarModel> listModel = new List<AnalysisBarModel>();


                // Adds one bar model per part name, in this order. BuildBar swallows its own
                // exceptions, so a part whose records make it throw adds no model and the array
                // can be shorter than four.
                BuildBar(side, "S前保", ProductName, list, ref listModel);
                BuildBar(side, "S后保", ProductName, list, ref listModel);
                BuildBar(side, "AMG前保", ProductName, list, ref listModel);
                BuildBar(side, "AMG后保", ProductName, list, ref listModel);

                return JSONTools.ScriptSerialize(listModel);
            }
            catch (System.Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodInfo.GetCurrentMethod());
                return "";
            }
        }


        #endregion

        #region 单击加载外观分析数据，一次合格率表格
        [System.Web.Services.WebMethod]
        public static string GetLineTable(string side, string ProductName)
        {
            try
            {
                AnalysisBLL analysisBLL = new AnalysisBLL();

                List<string> listModel = new List<string>();

                List<tb_InspectResult> list = analysisBLL.SearchInfo(ProductName);
                // Only first inspections (InspectTimes "1", compared as a string) on the requested
                // side count toward the first-pass rate.
                list = list.Where(p => p.InspectTimes.Equals("1") && p.side.Equals(side)).ToList();

                // Each call appends one percentage string, so a successful result always holds
                // eight entries in this fixed order. Parts with no records get "0.00%".
                BuildLineTable("S前保", list, ref listModel);
                BuildLineTable("S后保", list, ref listModel);
                BuildLineTable("AMG前保", list, ref listModel);
                BuildLineTable("AMG后保", list, ref listModel);
                BuildLineTable("S左门槛", list, ref listModel);
                BuildLineTable("S右门槛", list, ref listModel);
                BuildLineTable("AMG左门槛", list, ref listModel);
                BuildLineTable("AMG右门槛", list, ref listModel);

                return JSONTools.ScriptSerialize(listModel);
            }
            catch (System.Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodInfo.GetCurrentMethod());
                return "";
            }
        }
        #endregion

        #region 单击加载外观分析数据，按小时一次合格率
        [System.Web.Services.WebMethod]
        public static string GetLineData(string side, string ProductName)
        {
            try
            {
                List<string> categories = new List<string>();
                List<string> datas = new List<string>();

                AnalysisBLL analysisBLL = new AnalysisBLL();

                List<tb_InspectResult> list = analysisBLL.SearchInfo(ProductName);
                list = list.Where(p => p.InspectTimes.Equals("1") && p.side.Equals(side)).ToList();

                // The day window runs from 08:00:00 to 19:59:59 of today. These three branches
                // cover every time exactly once, so categories and datas always end up with twelve
                // entries.
                DateTime now = System.DateTime.Now;
                string dataStr = now.ToString("yyyy-MM-dd");
                DateTime startTime = Convert.ToDateTime(dataStr + " 08:00:00");
                DateTime endTime = Convert.ToDateTime(dataStr + " 19:59:59");

                // Before 08:00, the buckets are the twelve hours after yesterday's 19:59:59, each
                // including its start and excluding its end. The labels run from "20点" for i=1
                // (ending at 20:59:59) to "7点" for i=12.
                if (DateTime.Compare(now, startTime) < 0)
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        categories.Add((endTime.AddDays(-1).AddHours(i)).Hour + "点");

                        List<tb_InspectResult> temp = list.Where(p => p.createTime >= endTime.AddDays(-1).AddHours(i - 1) && p.createTime < endTime.AddDays(-1).AddHours(i)).ToList();

                        if (temp != null && temp.Count > 0)
                        {
                            // Rate is passing records ("合格") divided by the bucket's count. For
                            // example, 3 of 4 gives 0.75, which is written as "75". An empty
                            // bucket instead gets the literal "0.00".
                            double bl = temp.Where(p => p.inspectResult.Equals("合格")).Count() / (double)temp.Count;

                            datas.Add(Math.Round(bl * 100, 2).ToString());
                        }
                        else
                        {
                            datas.Add("0.00");
                        }
                    }
                }
                // After 19:59:59, the buckets start at today's 19:59:59. Unlike the other two
                // branches, each bucket excludes its start and includes its end.
                if (DateTime.Compare(now, endTime) > 0)
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        categories.Add((endTime.AddHours(i)).Hour + "点");

                        List<tb_InspectResult> temp = list.Where(p => p.createTime > endTime.AddHours(i - 1) && p.createTime <= endTime.AddHours(i)).ToList();

                        if (temp != null && temp.Count > 0)
                        {
                            double bl = temp.Where(p => p.inspectResult.Equals("合格")).Count() / (double)temp.Count;

                            datas.Add(Math.Round(bl * 100, 2).ToString());
                        }
                        else
                        {
                            datas.Add("0.00");
                        }
                    }
                }

                // During the day window, bucket i covers [08:00 + (i-1)h, 08:00 + i h). So i=1 is
                // 08:00 to 09:00, labelled "9点", and i=12 ends at 20:00, labelled "20点".
                if (DateTime.Compare(now, startTime) >= 0 && DateTime.Compare(now, endTime) <= 0)
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        categories.Add((startTime.AddHours(i)).Hour + "点");

                        List<tb_InspectResult> temp = list.Where(p => p.createTime >= startTime.AddHours(i - 1) && p.createTime < startTime.AddHours(i)).ToList();

                        if (temp != null && temp.Count > 0)
                        {
                            double bl = temp.Where(p => p.inspectResult.Equals("合格")).Count() / (double)temp.Count;

                            datas.Add(Math.Round(bl * 100, 2).ToString());
                        }
                        else
                        {
                            datas.Add("0.00");
                        }
                    }
                }

                AnalysisBarModel model = new AnalysisBarModel();
                model.text = "";
                model.subtext = "一次合格率（%）";
                model.categories = categories;
                model.data = datas;

                return JSONTools.ScriptSerialize(model);
            }
            catch (System.Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodInfo.GetCurrentMethod());
                return "";
            }
        }
        #endregion

        #region 单击加载外观分析数据，饼状图，损伤分析
        [System.Web.Services.WebMethod]
        public static string GetPieData(string reason, string ProductName)
        {
            try
            {
                AnalysisBLL analysisBLL = new AnalysisBLL();

                List<tb_InspectResult> all = analysisBLL.SearchInfo(ProductName);

                List<tb_InspectResult> list = new List<tb_InspectResult>();
                // "其他" selects records whose reason contains none of the three listed tokens. Any
                // other reason matches records whose reason contains that value followed by ";",
                // so "流挂" matches "颗粒;流挂;". Records with a null reason are dropped in both cases.
                if ("其他".Equals(reason))
                {
                    list = all.Where(p => p.reason != null && !p.reason.Contains("颗粒;") && !p.reason.Contains("流挂;") && !p.reason.Contains("遮盖不良;")).ToList() ;
                }
                else
                {
                    list = all.Where(p => p.reason != null && p.reason.Contains(reason + ";")).ToList();
                }

                List<AnalysisPieModel> listModel = new List<AnalysisPieModel>();

                // Builds six pie models, one for each side ("A侧", "B侧") and position pair, always
                // in this order.
                BuildPieData("A侧", ProductName, "上支架", reason, list, ref listModel);
                BuildPieData("A侧", ProductName, "中支架", reason, list, ref listModel);
                BuildPieData("A侧", ProductName, "下支架", reason, list, ref listModel);
                BuildPieData("B侧", ProductName, "上支架", reason, list, ref listModel);
                BuildPieData("B侧", ProductName, "中支架", reason, list, ref listModel);
                BuildPieData("B侧", ProductName, "下支架", reason, list, ref listModel);

                return JSONTools.ScriptSerialize(listModel);
            }
            catch (System.Exception ex)
            {
                MESClassLibrary.BLL.Log.LogErrBLL.AddInfo(ex.ToString(), System.Reflection.MethodInfo.GetCurrentMethod());
                return "";
            }
        }
        #endregion

        #region 外观分析办法
        private static void BuildBar(string side, string partName, string ProductName, List<tb_InspectResult> list, ref List<AnalysisBarModel> listModel)
        {
            try
            {
                // side.Equals(p.side) tolerates a null p.side. Sorting newest first means the
                // barcode loop below keeps only the latest inspection of each barcode.
                List<tb_InspectResult> resultList = list
                    .Where(p => side.Equals(p.side) && p.productInfo.Contains(partName))
                    .OrderByDescending(p => p.createTime).ToList();

                List<string> listbarcode = new List<string>();
                List<tb_InspectResult> resultListNew = new List<tb_InspectResult>();
                // The first occurrence of a barcode wins. Later, older records with the same
                // barcode are skipped.
                foreach (tb_InspectResult model in resultList)
                {
                    if (listbarcode.Contains(model.barcode))
                    {
                        continue;
                    }
                    else
                    {
                        listbarcode.Add(model.barcode);
                        resultListNew.Add(model);
                    }
                }

                Dictionary<string, int> colorList = new Dictionary<string, int>();

                foreach (tb_InspectResult model in resultListNew)
                {
                    // The group key is productInfo up to the first full-width comma "，", or the
                    // whole string if there is none. Every group is created even if none of its
                    // records pass.
                    string productInfo = model.productInfo;
                    if (productInfo.Contains("，")) productInfo = productInfo.Substring(0, productInfo.IndexOf("，"));

                    if (!colorList.ContainsKey(productInfo))
                    {
                        colorList.Add(productInfo, 0);
                    }
                    if ("合格".Equals(model.inspectResult))
                    {
                        colorList[productInfo] = colorList[productInfo] + 1;
                    }
                }

                List<string> categories = new List<string>();
                List<string> datas = new List<string>();

                foreach (KeyValuePair<string, int> kv in colorList)
                {
                    categories.Add(kv.Key);


                    // The denominator is the part's total deduplicated count, not the group's own
                    // count. For example, 2 passes in a group out of 10 records for the part gives
                    // 20, so the group values add up to the part's overall pass rate.
                    double bl = (double)kv.Value / resultListNew.Count;

                    datas.Add(Math.Round(bl * 100, 2).ToString());

                }


                AnalysisBarModel model1 = new AnalysisBarModel();
                model1.text = side + " " + ProductName + " " + partName;
                model1.subtext = "颜色合格率分析";
                model1.categories = categories;
                model1.data = datas;
                listModel.Add(model1);
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        #region 双击外观分析办法

        private static void BuildLineTable(string partName, List<tb_InspectResult> list, ref List<string> listModel)
        {
            double total = 0;
            double goodTotal = 0;
            double bl = 0;

            // A record belongs to a part when its productInfo contains partName. The rate is
            // passing records over total: 9 of 12 gives 0.75, written as "75%".
            var tempList = list.Where(p => p.productInfo.Contains(partName));

            if (tempList.Count() > 0)
            {
                total = tempList.Count();

                goodTotal = tempList.Where(p => p.inspectResult.Equals("合格")).Count();

                bl = goodTotal / total;

                listModel.Add(Math.Round(bl * 100, 2).ToString() + "%");
            }
            else
            {
                listModel.Add("0.00%");
            }
        }
        #endregion

        #region 单击外观分析办法
        private static void BuildPieData(string side, string ProductName, string position, string reason, List<tb_InspectResult> list, ref List<AnalysisPieModel> listModel)
        {
            List<tb_InspectResult> resultList = list
                                                    .Where(p => p.side.Equals(side) && p.position.Contains(position))
                                                    .ToList();

            List<string> tempAreas = new List<string>();

            // Collects distinct area tokens from the semicolon-separated damnPosition values, in
            // first-seen order. Blank values and empty tokens are ignored.
            foreach (tb_InspectResult item in resultList)
            {
                if (string.IsNullOrWhiteSpace(item.damnPosition))
                {
                    continue;
                }

                String[] temp = item.damnPosition.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if (temp.Length == 0)
                {
                    continue;
                }

                foreach (string area in temp)
                {
                    if (!tempAreas.Contains(area))
                    {
                        tempAreas.Add(area);
                    }
                }
            }

            List<PieDataModel> datasModel = new List<PieDataModel>();

            foreach (string area in tempAreas)
            {
                PieDataModel pieModel = new PieDataModel();
                // Counts records, not token occurrences. With damnPosition values "3;5;" and "5",
                // area "3" scores 1 and area "5" scores 2. Areas are never empty, so the empty
                // entries this split keeps do not change the count.
                pieModel.value = resultList.Where(p => p.damnPosition != null && p.damnPosition.Split(';').Contains(area)).Count();
                pieModel.name = area + "区";
                datasModel.Add(pieModel);
            }

            AnalysisPieModel model = new AnalysisPieModel();
            // The title joins side, product, position and the requested reason with spaces.
            model.text = side + " " + ProductName + " " + position + " " + reason;
            model.data = datasModel;


            listModel.Add(model);
        }
        #endregion
    }
}
