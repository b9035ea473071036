/*
 * Handles daily equipment inspection records. The "method" parameter chooses one of four
 * operations: a header query by device and date, adding a record, editing a record, or listing the
 * content items of one inspection version. The first three go through CommonlyInspectionBLL.
 * QueryCheckList runs its own parameterised SQL through SQLHelper and converts the first result
 * table to JSON. Add and edit answer "true" or "false".
 */
using MESClassLibrary.BLL.Inspection;
using MESWebSite.CommonClass;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Linq;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// CommonlyInspectionHandler 的摘要说明
    /// </summary>
    public class CommonlyInspectionHandler : IHttpHandler
    {
        private HttpRequest Request = null;
        private HttpResponse Response = null;

        /// <summary>
        /// 设备日常点检处理程序
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            string method = Request.Params["method"];
            switch (method)
            {
                case "QueryList":
                    QueryList();
                    break;
                case "AddInfo":
                    AddInfo();
                    break;
                case "EditInfo":
                    EditInfo();
                    break;
                case "QueryCheckList":
                    QueryCheckList();
                    break;
            }
        }
        //查询头
        private void QueryList()
        {
            // Both filters are passed to SearchInfo as raw strings. CheckDate is not parsed here.
            string DeviceID = Request.Params["DeviceID"];
            string CheckDate = Request.Params["CheckDate"];
            CommonlyInspectionBLL bll = new CommonlyInspectionBLL();
            Response.Write(bll.SearchInfo(DeviceID, CheckDate));
            Response.End();
        }

        ///查询每一行
        private void QueryCheckList()
        {
            parmQuery model = new parmQuery();
            // Cid must be present in the request. A missing Cid makes the ToString call throw
            // before any query runs.
            model.ID = Request.Params["Cid"].ToString();
            // The version ID is bound as @ID rather than placed into the SQL text. The result has
            // a single column, aliased "id", holding each InspectionContentID of that version.
            string sql = @"select InspectionContentID as id from tb_CommonlyInspection t1 left join tb_CommonlyInspectionVersion t2 on t1.versionID= t2.ID
                          where t2.ID= @ID";
            DataSet ds = SQLHelper.QueryDataSet(CommandType.Text, sql, SQLHelper.ModelToParameterList(model).ToArray());
            // Only the first result table is converted, and it is the only one the query returns.
            string json = JSONHelper.DataTableToJSON(ds.Tables[0]);
            Response.Write(json);
            Response.End();
        }

        /// <summary>
        /// 模型
        /// </summary>
        public class parmQuery
        {
            /// <summary>
            /// ID
            /// </summary>
            public string ID { get; set; }
        }

        /// <summary>
        /// 添加
        /// </summary>
        private void AddInfo()
        {
            // Unlike the cookie-based handlers, the creator's ID is read from the "UserID" request
            // parameter.
            string CommonlyInspection = Request.Params["CommonlyInspection"];//检查版本ID
            string CheckUserID = Request.Params["CheckUserID"];//检查人ID
            string ConfirmUserID = Request.Params["ConfirmUserID"];//确认人ID
            string CheckDate = Request.Params["CheckDate"];//检查时间
            string CheckType = Request.Params["CheckType"];//检查类型
            string ErrMes = Request.Params["ErrMes"];//异常信息
            string UserID = Request.Params["UserID"];//创建人ID
            CommonlyInspectionBLL bll = new CommonlyInspectionBLL();
            // UserID is passed fourth, ahead of CheckDate, unlike the order in which the values
            // are read above. Any change to the BLL signature must keep the two in step.
            Response.Write(bll.AddInfo(CommonlyInspection, CheckUserID, ConfirmUserID, UserID, CheckDate, CheckType, ErrMes) ? "true" : "false");
            Response.End();
        }
        /// <summary>
        /// 保存编辑信息
        /// </summary>
        private void EditInfo()
        {
            string CommonlyInspection = Request.Params["CommonlyInspection"];//检查版本ID
            string CheckUserID = Request.Params["CheckUserID"];//检查人ID
            string ConfirmUserID = Request.Params["ConfirmUserID"];//确认人ID
            string CheckDate = Request.Params["CheckDate"];//检查时间
            string CheckType = Request.Params["CheckType"];//检查类型
            string ErrMes = Request.Params["ErrMes"];//异常信息
            string UserID = Request.Params["UserID"];//创建人ID
            CommonlyInspectionBLL bll = new CommonlyInspectionBLL();
            // Uses the same seven values, in the same argument order, as AddInfo.
            Response.Write(bll.UpdateInfo(CommonlyInspection, CheckUserID, ConfirmUserID, UserID, CheckDate, CheckType, ErrMes) ? "true" : "false");
            Response.End();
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
