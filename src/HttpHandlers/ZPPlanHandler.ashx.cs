/*
 * Serves ZPPlan records through BaseHandler, overriding its list, save and delete actions and
 * registering ExportExcel as an extra action in the constructor. Results are written as
 * ResponseResult JSON, or, for the export, as an .xlsx download that ExcelTool builds from the
 * ExportZPPlan column layout.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using MESClassLibrary.Model;
using MESWebSite.CommonClass;
using MESWebSite.Export;
using MESWebSite.Tool;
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
    /// ZPPlanHandler 的摘要说明
    /// </summary>
    public class ZPPlanHandler : BaseHandler
    {
        public ZPPlanHandler() : base()
        {
            RegisterAction(this.ExportExcel);
        }

        protected override void DelInfo()
        {
            var id = this.GetParam("ID");
            var bll = new ZPPlanBLL();
            // The ResponseResult is written through its ToString, which produces JSON with
            // IsSuccess and Message.
            this.Response.Write(bll.DeleteInfo(new tb_ZPPlan { ID = id }) ? ResponseResult.Success() : ResponseResult.Fail("删除失败"));
            this.Response.End();
        }

        protected override void QueryList()
        {
            var startTime = this.GetParam("StartTime");
            var endTime = this.GetParam("EndTime");
            var partNo = this.GetParam("PartNo");
            var page = this.Page.To32Int();
            var rows = this.Rows.To32Int();

            var bll = new ZPPlanBLL();

            var result = bll.SearchInfoAll(page, rows, startTime, endTime, partNo);
            this.Response.Write(result);
            this.Response.End();
        }

        protected override void SaveInfo()
        {
            var id = this.GetParam("ID");
            var partNo = this.GetParam("PartNo");
            var orderCount = this.GetParam("OrderCount").To32Int();

            DateTime orderDate;
            // An OrderDate that cannot be parsed answers the bare text "false" instead of
            // ResponseResult JSON, so callers must handle both shapes.
            if (!DateTime.TryParse(this.GetParam("OrderDate"), out orderDate))
            {
                this.Response.Write("false");
                this.Response.End();
            }
            else
            {
                var bll = new ZPPlanBLL();
                var tempZPPlan = new tb_ZPPlan
                {
                    ID = id,
                    PartNo = partNo,
                    OrderDate = orderDate,
                    OrderCount = orderCount
                };
                // An ID of "0" adds a new plan. Otherwise UpdateInfo runs, and the message it
                // fills through ref becomes the failure text.
                if (id == "0")
                {
                    this.Response.Write((bll.AddInfo(tempZPPlan)) ? ResponseResult.Success() : ResponseResult.Fail("添加失败"));
                }
                else
                {
                    string message = string.Empty;
                    this.Response.Write(bll.UpdateInfo(tempZPPlan, ref message) ? ResponseResult.Success() : ResponseResult.Fail(message));
                }
                this.Response.End();
            }
        }

        /// <summary>
        /// 将查询结果保存到Excel 并导出
        /// </summary>
        public void ExportExcel()
        {
            var startTime = this.GetParam("StartTime");
            var endTime = this.GetParam("EndTime");
            var partNo = this.GetParam("PartNo");

            ZPPlanBLL iBLL = new ZPPlanBLL();
            // The export search takes no page or row values, unlike QueryList, so it is not
            // limited to one page.
            List<ZPPlanModel> result = iBLL.SearchByCreateTime(startTime, endTime, partNo);

            ExcelTool tool = new ExcelTool();
            XSSFWorkbook iWorkbook = tool.Export(result, typeof(ExportZPPlan));

            using (MemoryStream ms = new MemoryStream())
            {
                iWorkbook.Write(ms);
                // Response.End sits inside the using block; leaving the block through End still
                // disposes the stream.
                Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmssfff")));
                Response.BinaryWrite(ms.ToArray());
                Response.End();

            }
        }


    }
}
