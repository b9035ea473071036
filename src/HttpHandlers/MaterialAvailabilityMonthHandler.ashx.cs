/*
 * Produces the monthly material availability export: it reads StartTime, gets string rows from
 * InjectionRecordBLL's month query, lays them into one NPOI sheet and streams the .xlsx bytes as
 * an attachment. The request and response fields must be set by ProcessRequest before QueryExcel
 * runs, and any other method value does nothing.
 */
using MESClassLibrary;
using MESClassLibrary.BLL.Injection;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Linq;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// MaterialAvailabilityMonth 的摘要说明
    /// </summary>
    public class MaterialAvailabilityMonthHandler : IHttpHandler
    {
        private HttpRequest Request = null;

        private HttpResponse Response = null;

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string type = Request.Params["method"];
            switch (type)
            {
                case "QueryExcel":
                    QueryExcel();
                    break;
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }

        #endregion 成员
        /// <summary>
        /// This is the month counterpart of the daily export. Apart from calling
        /// SearchMaterialAvailabilityMonthForExcel, the sheet layout and the download steps are the
        /// same.
        /// </summary>
        private void QueryExcel()
        {
            string StartTime = Request.Params["StartTime"];
            InjectionRecordBLL objBLL = new InjectionRecordBLL();
            List<List<string>> terms = objBLL.SearchMaterialAvailabilityMonthForExcel(StartTime);

            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            // Each inner list fills one row from column A onward, in order; an empty result gives
            // a workbook with an empty Sheet1.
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
            // The file name is the current time down to milliseconds plus ".xlsx", for example a
            // 17-digit stem, so repeated downloads do not overwrite each other by name.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            Response.BinaryWrite(ms.ToArray());
            workbook = null;
            ms.Close();
            ms.Dispose();
        }
        /// <summary>
        /// Reflection lookup by property name: null is returned both when the lookup fails and when
        /// the value is null or empty, so callers cannot tell those cases apart.
        /// </summary>
        public string GetModelValue(string FieldName, object obj)
        {
            try
            {
                Type Ts = obj.GetType();
                object o = Ts.GetProperty(FieldName).GetValue(obj, null);
                string str = Convert.ToString(o);
                if (string.IsNullOrEmpty(str))
                    return null;
                else
                    return str;
            }
            catch
            {
                return null;
            }
        }
    }
}
