/*
 * Serves mould master data and its related records. The "method" parameter routes to mould list,
 * save and delete actions, to the mould-change (update) record list, add and delete actions, to
 * two drop-down sources, and to two Excel exports. Every action reads its own request parameters,
 * builds a new BLL object (ModelInfoBLL, ModelUpdateBLL or ModelProductBLL) and writes either text
 * or .xlsx bytes to the Response stored by ProcessRequest. Mould saves and deletes stamp UserID
 * from the LoginUserInfo cookie; the change-record actions do not.
 */
using MESClassLibrary;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.Common;
using MESClassLibrary.EFModel;
using MESWebSite.CommonClass;

using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ModelInfoHandler 的摘要说明
    /// </summary>
    public class ModelInfoHandler : IHttpHandler
    {
        /// <summary>
        /// Only ProcessRequest sets this field; every action depends on it.
        /// </summary>
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string type = Request.Params["method"];
            // Matching is exact and case-sensitive; a method that matches no case writes nothing.
            switch (type)
            {
                case "QueryList":
                    QueryList();
                    break;
                case "SaveInfo":
                    SaveInfo();
                    break;
                case "DelInfo":
                    DelInfo();
                    break;

                case "QueryUpdateList":
                    QueryUpdateList();
                    break;

                case "SaveUpdateInfo":
                    SaveUpdateInfo();
                    break;

                case "DelUpdateInfo":
                    DelUpdateInfo();
                    break;

                case "QueryForCombobox":
                    QueryForCombobox();
                    break;
                case "GetComboboxDataForModelNo":
                    GetComboboxDataForModelNo();
                    break;

                case "QueryExcel":
                    QueryExcel();
                    break;
                case "QueryExcel1":
                    QueryExcel1();
                    break;
            }
        }

        public bool IsReusable
        {
            // False means no instance is reused across requests, which the per-request fields
            // depend on.
            get { return false; }
        }

        #endregion 成员

        #region 获得模具列表

        /// <summary>
        /// 根据模具编码,型号,查询模具列表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string modelno = Request.Params["ModelNo"];

            // Paging defaults are page "0" and 15 rows, passed as strings, the same as the other
            // list actions.
            if (string.IsNullOrEmpty(page)) { page = "0"; }
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            ModelInfoBLL objBLL = new ModelInfoBLL();
            Response.Write(objBLL.SearchInfoAll(page, rows, modelno));
            Response.End();
        }

        #endregion 获得模具列表

        #region 保存模具信息

        /// <summary>
        /// 保存模具信息
        /// </summary>
        private void SaveInfo()
        {
            // Every field, including numeric-looking ones such as tonnage or weight, is copied as
            // the raw string with no parsing or range check.
            string id = Request.Params["ID"];//id
            string modelname = Request.Params["ModelName"];//模具名称
            string modelno = Request.Params["ModelNo"];//编号
            string permanentassetsno = Request.Params["PermanentAssetsNo"];//资产编码
            string tonnage = Request.Params["Tonnage"];//吨位
            string servicelife = Request.Params["ServiceLife"];//使用寿命
            string supplier = Request.Params["Supplier"];//供应商
            string partweight = Request.Params["PartWeight"];//产品重量
            string injectionperiod = Request.Params["InjectionPeriod"];//标准生产周期
            string locatingringsize = Request.Params["LocatingRingSize"];//定位环尺寸
            string outform = Request.Params["OutForm"];//出胶形式
            string modelweight = Request.Params["ModelWeight"];//模具重量
            string runnerform = Request.Params["RunnerForm"];//流道形式
            string modelcavityno = Request.Params["ModelCavityNo"];//穴数
            string modelsize = Request.Params["ModelSize"];//模具大小
           
            ModelInfoBLL objBLL = new ModelInfoBLL();
            tb_ModelInfo tb = new tb_ModelInfo();
            tb.ModelName = modelname;
            tb.ModelNo = modelno;
            tb.PermanentAssetsNo = permanentassetsno;
            tb.Tonnage = tonnage;
            tb.ServiceLife = servicelife;
            tb.Supplier = supplier;
            tb.PartWeight = partweight;
            tb.InjectionPeriod = injectionperiod;
            tb.LocatingRingSize = locatingringsize;
            tb.OutForm = outform;
            tb.ModelWeight = modelweight;
            tb.RunnerForm = runnerform;
            tb.ModelCavityNo = modelcavityno;
            tb.ModelSize = modelsize;
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                tb.UserID = hct["UserID"].ToUpper();
            }

            // "0" creates a new mould with a GUID key; any other ID updates the existing row.
            if (id == "0")
            {
                tb.ID = Guid.NewGuid().ToString();
                Response.Write(objBLL.AddInfo(tb) ? "true" : "false");
            }
            else
            {
                tb.ID = id;
                Response.Write(objBLL.UpdateInfo(tb) ? "true" : "false");
            }

            Response.End();
        }

        #endregion 保存模具信息

        #region 删除模具

        /// <summary>
        /// 删除模具
        /// </summary>
        private void DelInfo()
        {
            string id = Request.Params["ID"];

            ModelInfoBLL objBLL = new ModelInfoBLL();
            tb_ModelInfo tb = new tb_ModelInfo();
            tb.ID = id;
            HttpCookie hct = Request.Cookies.Get("LoginUserInfo");
            if (hct != null)
            {
                tb.UserID = hct["UserID"].ToUpper();
            }

            Response.Write(objBLL.DeleteInfo(tb) ? "true" : "false");
            Response.End();
        }

        #endregion 删除模具

        #region 获得模具改造列表

        /// <summary>
        ///  获得模具改造列表
        /// </summary>
        private void QueryUpdateList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            // Change records are listed per mould, filtered by the ModelID parameter rather than
            // by mould number.
            string modelid = Request.Params["ModelID"];

            if (string.IsNullOrEmpty(page)) { page = "0"; }
            if (string.IsNullOrEmpty(rows)) { rows = "15"; }

            ModelUpdateBLL objBLL = new ModelUpdateBLL();
            Response.Write(objBLL.SearchInfoAll(page, rows, modelid));
            Response.End();
        }

        #endregion 获得模具改造列表

        #region 保存模具改造信息

        /// <summary>
        /// 保存模具改造信息
        /// </summary>
        private void SaveUpdateInfo()
        {
            string modelid = Request.Params["ModelID"];
            string purpose = Request.Params["Purpose"];
            string state = Request.Params["State"];
            // The supplier for a change record comes from the "Supplier_u" parameter, not
            // "Supplier", which is the mould's own supplier in SaveInfo.
            string supplier = Request.Params["Supplier_u"];
            string remarks = Request.Params["Remarks"];
            string addtime = Request.Params["AddTime"];

            ModelUpdateBLL objBLL = new ModelUpdateBLL();
            tb_Model_Update tb = new tb_Model_Update();
            tb.ModelID = modelid;
            tb.Purpose = purpose;
            tb.State = state;
            tb.Supplier = supplier;
            tb.Remarks = remarks;
            // With an empty or missing AddTime the current server time is used; otherwise
            // Convert.ToDateTime parses it and throws on text it cannot read.
            tb.AddTime = string.IsNullOrEmpty(addtime) ? DateTime.Now : Convert.ToDateTime(addtime);

            // This action only inserts: each call creates a new change record with a fresh GUID
            // and never updates an existing one.
            tb.ID = Guid.NewGuid().ToString();
            Response.Write(objBLL.AddUpdateInfo(tb) ? "true" : "false");          

            Response.End();
        }

        #endregion 保存模具改造信息

        #region 删除模具改造

        /// <summary>
        /// 删除模具改造
        /// </summary>
        private void DelUpdateInfo()
        {
            string id = Request.Params["ID"];

            ModelUpdateBLL objBLL = new ModelUpdateBLL();
            tb_Model_Update tb = new tb_Model_Update();
            // Only the ID is set; unlike mould deletes, no UserID is attached.
            tb.ID = id;

            Response.Write(objBLL.DeleteInfo(tb) ? "true" : "false");
            Response.End();
        }

        #endregion 删除模具改造

        #region 获取模具资料ComboBox信息

        /// <summary>
        /// 获取模具信息下拉列表
        /// </summary>
        private void QueryForCombobox()
        {
            ModelInfoBLL objBLL = new ModelInfoBLL();
            Response.Write(objBLL.GetComboboxData());
            Response.End();
        }

        /// <summary>
        /// 获取模具信息下拉列表,带默认空行
        /// </summary>
        private void GetComboboxDataForModelNo()
        {
            // This variant calls GetComboboxDataForModelNo, whose BLL result the summary describes
            // as including a default empty row.
            ModelInfoBLL objBLL = new ModelInfoBLL();
            Response.Write(objBLL.GetComboboxDataForModelNo());
            Response.End();
        }
        #endregion
        /// <summary>
        /// 模具产出统计导出
        /// </summary>
        private void QueryExcel()
        {
            string ProductName = Request.Params["ProductName"];
            string ModelNo = Request.Params["ModelNo"];

            ModelProductBLL objBLL = new ModelProductBLL();
            // This export goes through ModelProductBLL and filters by product name and mould
            // number, both passed as raw strings.
            List<List<string>> terms = objBLL.SearchForExcel(ProductName, ModelNo);

            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            // Row i of the result becomes sheet row i, and each string fills the next cell to the
            // right.
            for (int i = 0; i < terms.Count; i++)
            {
                IRow rowm = sheet.CreateRow(i);
                for (int j = 0; j < (terms[i]).Count; j++)
                {
                    rowm.CreateCell(j).SetCellValue(terms[i][j].ToString());
                }
            }

            MemoryStream ms = new MemoryStream();//内存流
            workbook.Write(ms);
            // The attachment name is the current time as yyyyMMddHHmmssfff, 17 digits, followed by
            // .xlsx.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            workbook = null;
            ms.Close();
            ms.Dispose();
        }
        
    
        /// <summary>
        /// 模具产出统计查询导出
        /// </summary>
        private void QueryExcel1()
        {
            string ModelNo = Request.Params["ModelNo"];
           
            ModelInfoBLL objBLL = new ModelInfoBLL();
            // Unlike QueryExcel, this export uses ModelInfoBLL and filters by mould number alone.
            List<List<string>> terms = objBLL.SearchForExcel(ModelNo);

            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            // The same row-for-row copy is used as in QueryExcel; an empty result still yields a
            // valid workbook with an empty Sheet1.
            for (int i = 0; i < terms.Count; i++)
            {
                IRow rowm = sheet.CreateRow(i);
                for (int j = 0; j < (terms[i]).Count; j++)
                {
                    rowm.CreateCell(j).SetCellValue(terms[i][j].ToString());
                }
            }

            MemoryStream ms = new MemoryStream();//内存流
            workbook.Write(ms);
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            workbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
