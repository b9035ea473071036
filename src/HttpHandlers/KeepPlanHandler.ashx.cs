/*
 * Handles maintenance plans, each linking a device and maintenance level to a maintenance day.
 * ProcessRequest routes "method" to a date-ranged paged listing, save or delete. Each action is
 * built on KeepPlanBLL and finished with Response.End.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.Keep;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// KeepPlanHandler 的摘要说明
    /// </summary>
    public class KeepPlanHandler : IHttpHandler
    {
        HttpRequest Request = null;
        HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            this.Request = context.Request;
            this.Response = context.Response;

            string action = Request.Params["method"];
            switch (action)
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
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #region ==保养计划列表查询==
        private void QueryList()
        {
            string page = this.Request.Params["page"];
            string rows = this.Request.Params["rows"];
            string StartTime = this.Request.Params["StartTime"];
            string EndTime = this.Request.Params["EndTime"];
            string DeviceID = this.Request.Params["DeviceID"];
            string KeepLevelID = this.Request.Params["KeepLevelID"];
            // Page defaults to "0" and rows to 15 when not supplied.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            KeepPlanBLL kpb = new KeepPlanBLL();
            // Date-only inputs are widened to whole days. StartTime "D" and EndTime "E" become "D
            // 00:00:00" and "E 23:59:59", so plans on the end day are included. A missing date
            // leaves just the time part, for example " 00:00:00".
            Response.Write(kpb.SearchInfoAll(page, rows, DeviceID, KeepLevelID, StartTime + " 00:00:00", EndTime+" 23:59:59"));
            Response.End();
        }
        #endregion

        #region ==保养计划保存==
        private void SaveInfo()
        {
            string ID = this.Request.Params["ID"];
            string KeepLevelID = this.Request.Params["KeepLevelID"];
            string KeepTime = this.Request.Params["KeepTime"];
            string DeviceID = this.Request.Params["DeviceID"];
            string Des = this.Request.Params["Des"];
            KeepPlanBLL kpb = new KeepPlanBLL();
            tb_KeepPlan kp = new tb_KeepPlan();
            kp.KeepLevelID = KeepLevelID;
            // KeepTime must parse as a date. A null value yields DateTime.MinValue, and a
            // malformed one throws before the BLL is called.
            kp.KeepDay = Convert.ToDateTime(KeepTime);
            kp.DeviceID = DeviceID;
            kp.Des = Des;
            // ID "0" creates a plan with a new GUID and both timestamps set to now. Otherwise only
            // UpdateTime is refreshed, and CreateTime stays at its default on the entity.
            if (ID == "0")
            {
                kp.ID = Guid.NewGuid().ToString();
                kp.CreateTime = DateTime.Now;
                kp.UpdateTime = DateTime.Now;
                Response.Write(kpb.AddInfo(kp) ? "true" : "false");
            }
            else
            {
                kp.ID = ID;
                kp.UpdateTime = DateTime.Now;
                Response.Write(kpb.UpdateInfo(kp) ? "true" : "false");
            }
            Response.End();
        }
        #endregion

        #region ==保养计划删除==
        private void DelInfo()
        {
            // Only the ID is filled in; every other field of the entity keeps its default.
            string ID = this.Request.Params["ID"];
            KeepPlanBLL kpb = new KeepPlanBLL();
            tb_KeepPlan kp = new tb_KeepPlan();
            kp.ID = ID;
            Response.Write(kpb.DeleteInfo(kp) ? "true" : "false");
            Response.End();
        }
        #endregion
    }
}
