/*
 * Maintains injection machine down-time records. ProcessRequest dispatches on method to a filtered
 * paged list, an update of one record, two combobox data sources for down type and down reason,
 * and a bulk update that takes a JSON list. Each action calls InjectionDownRecordBLL and writes
 * its result as plain text before ending the response. Request and Response live in fields for one
 * request only, so the handler is not reusable.
 */
using System;
using System.Collections.Generic;
using System.Web;
using MESClassLibrary.BLL.Injection;
using MESClassLibrary.EFModel;
using System.Web.Script.Serialization;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// InjectionDownRecordHandler 的摘要说明
    /// </summary>
    public class InjectionDownRecordHandler : IHttpHandler
    {
        /// <summary>
        /// Assigned per request in ProcessRequest, before any action method reads them.
        /// </summary>
        private HttpRequest Request = null;
        private HttpResponse Response = null;
        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="context">上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string method = Request.Params["method"];

            // Unknown or missing method values match no case and return an empty response.
            switch (method)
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
                case "QueryForComboboxByDownType":
                    QueryForComboboxByDownType();
                    break;
                case "QueryForComboboxByDownReason":
                    QueryForComboboxByDownReason();
                    break;
                case "updateRecord":
                    updateRecord();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 验证是否可用此处理程序
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Paging defaults to page "0" and rows "15". The time range and station filters are passed
        /// through unchanged, and may be null when absent.
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];
            string StationID = Request.Params["StationID"];

            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            
            InjectionDownRecordBLL BLL = new InjectionDownRecordBLL();

            Response.Write(BLL.SearchInfoAll(page, rows, StartTime,EndTime,StationID));

            Response.End();
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private void SaveInfo()
        {
            // Always calls UpdateInfo with the posted ID; this action never inserts a new record.
            string id = Request.Params["ID"];
            string stationID = Request.Params["StationID"];
            string startTime = Request.Params["StartTime"];
            string endTime = Request.Params["EndTime"];
            string downType = Request.Params["DownType"];
            string downReason = Request.Params["DownReason"];
            string desc = Request.Params["Des"];
            string remark = Request.Params["Remark1"];

            InjectionDownRecordBLL BLL = new InjectionDownRecordBLL();
            tb_Injection_DownRecord Model = new tb_Injection_DownRecord();
            Model.StationID = stationID;
            // Convert.ToDateTime turns a missing value into DateTime.MinValue and throws
            // FormatException on unparseable text, in which case nothing is updated.
            Model.StartTime = Convert.ToDateTime(startTime);
            Model.EndTime = Convert.ToDateTime(endTime);
            Model.DownType = downType;
            Model.DownReason = downReason;
            Model.Des = desc;
            Model.Remark1 = remark;
            Model.ID = id;

            Response.Write(BLL.UpdateInfo(Model) ? "true" : "false");

            Response.End();
        }

        /// <summary>
        /// 删除信息 没给按钮
        /// </summary>
        private void DelInfo()
        {
            string ID = Request.Params["ID"];

            InjectionDownRecordBLL BLL = new InjectionDownRecordBLL();
           
            Response.End();
        }

        /// <summary>
        /// 获取停机类型下拉框
        /// </summary>
        private void QueryForComboboxByDownType()
        {
            
            // Writes whatever text the BLL builds for the down-type dropdown.
            InjectionDownRecordBLL BLL = new InjectionDownRecordBLL();

            Response.Write(BLL.GetComboboxDataByDownType());

            Response.End();
        }

        /// <summary>
        /// 获取停机原因下拉框
        /// </summary>
        private void QueryForComboboxByDownReason()
        {
            
            // Writes the BLL's down-reason dropdown data as it is returned.
            InjectionDownRecordBLL BLL = new InjectionDownRecordBLL();

            Response.Write(BLL.GetComboboxDataByDownReason());

            Response.End();
        }
        /// <summary>
        /// datalistBill must be a JSON array whose objects match DownRecordVO members;
        /// JavaScriptSerializer fills the list from it. The list and DownRecordID are passed to
        /// UpdateData, and its return value is written as text.
        /// </summary>
        private void updateRecord()
        {
            string datalistBill = Request.Params["datalistBill"];
            string DownRecordID = Request.Params["DownRecordID"];
            JavaScriptSerializer js = new JavaScriptSerializer();
 
            List<MESClassLibrary.Model.DownRecordVO> List = js.Deserialize<List<MESClassLibrary.Model.DownRecordVO>>(datalistBill);
            InjectionDownRecordBLL BLL = new InjectionDownRecordBLL();

            Response.Write(BLL.UpdateData(List,DownRecordID));

            Response.End();
        }
    }
}
