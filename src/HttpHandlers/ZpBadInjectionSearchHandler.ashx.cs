/*
 * Serves a paged search and an Excel export of Zp records through BadInjectionBLL, filtered by
 * barcode and by a start and end time. ProcessRequest stores the request and response in fields
 * and dispatches on the method parameter. QueryList writes the BLL's text result, while QueryExcel
 * writes each row of strings into a single sheet and sends it as an .xlsx attachment.
 */
using MESClassLibrary.BLL.BasicInfo;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ZpBadInjectionSearchHandler 的摘要说明
    /// </summary>
    public class ZpBadInjectionSearchHandler : IHttpHandler
    {

        private HttpRequest _request = null;
        private HttpResponse _response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            _request = context.Request;
            _response = context.Response;
            string method = _request.Params["method"];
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
        /// 获取Zp列表
        /// </summary>
        private void QueryList()
        {
            string page = _request.Params["page"];
            string rows = _request.Params["rows"];
            string barcode = _request.Params["barcode"];
            string startTime = _request.Params["StartTime"];
            string endTime = _request.Params["EndTime"];

            // Missing paging values default to page "0" and "15" rows, the same defaults
            // ZPBomHandler uses.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            var bll = new BadInjectionBLL();
            _response.Write(bll.SearchZpInfoAll(page, rows, barcode, startTime, endTime));
            _response.End();
        }

        //Excel格式导出
        private void QueryExcel()
        {
            string barcode = _request.Params["barcode"];
            string startTime = _request.Params["StartTime"];
            string endTime = _request.Params["EndTime"];
            var iBll = new BadInjectionBLL();
            // Each inner list becomes one row and each string one cell, in order, so the BLL
            // decides any header row and the column order. An empty result gives an empty sheet.
            List<List<string>> result = iBll.SearchZpForExcel(barcode, startTime, endTime);
            //創建工作表
            IWorkbook workbook = new XSSFWorkbook();
            //创建Excel中的sheet
            ISheet sheet = workbook.CreateSheet("Sheet1");
            for (int i = 0; i < result.Count; i++)
            {
                //创建行
                IRow row = sheet.CreateRow(i);
                for (int j = 0; j < result[i].Count; j++)
                {
                    //赋值
                    row.CreateCell(j).SetCellValue(result[i][j].ToString());
                }
            }
            // Unlike the other actions, this one never calls Response.End, so the request finishes
            // normally after the bytes are written.
            MemoryStream ms = new MemoryStream();
            workbook.Write(ms);
            _response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
            _response.BinaryWrite(ms.ToArray());
            workbook = null;
            ms.Close();
            ms.Dispose();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
