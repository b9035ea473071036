/*
 * Maintains station records for the station page. The method parameter selects a paged list
 * filtered by station number and line, a save, a delete, or one of two combobox queries. Every
 * action creates a StationBLL, writes its result or true/false as text, and ends the response.
 * ProcessRequest fills the Request and Response fields first, and every action depends on them.
 */
using System;
using System.Web;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// StationHandler 的摘要说明
    /// </summary>
    public class StationHandler : IHttpHandler
    {
        #region ProcessRequest

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;

            Response = context.Response;
            
            string method = Request.Params["method"];

            // An unknown or missing method value matches no case and leaves an empty reply.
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
                case "QueryForCombobox":
                    QueryForCombobox();
                    break;
                case "QueryForComboboxByLineID":
                    QueryForComboboxByLineID();
                    break;
            }
        }

        /// <summary>
        /// With reuse disabled, each request gets its own instance, so the Request and Response
        /// fields cannot leak between requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region private field

        HttpRequest Request = null;

        HttpResponse Response = null;

        #endregion

        #region 查询表

        /// <summary>
        /// 查询表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];

            string StationNo = Request.Params["StationNo"];
            string LineID = Request.Params["LineID"];

            // Missing paging values default to page 0 and 15 rows. StationNo and LineID may stay
            // null and are passed on as received.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            StationBLL bll = new StationBLL();

            Response.Write(bll.SearchInfo(page, rows, StationNo, LineID));

            Response.End();
        }

        #endregion

        #region 保存信息

        /// <summary>
        /// 保存信息
        /// </summary>
        private void SaveInfo()
        {
            //主键
            string StationID = Request.Params["StationID"];

            string LineID = Request.Params["LineID"];

            string StationNo = Request.Params["StationNo"];

            string Des = Request.Params["Des"];
            string time = Request.Params["time"];
            StationBLL bll = new StationBLL();

            tb_Station model = new tb_Station();

            model.LineID = LineID;
            model.StationNo = StationNo;
            model.Des = Des;
            // The time parameter is converted with StringHelper.To32Int and stored as ChangeMould.
            // The conversion's result for missing or non-numeric text depends on that helper.
            model.ChangeMould = CommonClass.StringHelper.To32Int(time);

            #region 用户操作相关信息

            // The acting user is taken from the LoginUserInfo cookie and upper-cased. Without the
            // cookie, UserID stays unset.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }
            #endregion

            // A key of 0 marks a new station: a new GUID string becomes its key and AddInfo stores
            // it. Any other key is passed to UpdateInfo as an existing record.
            if (StationID == "0") //ID为零表示新增
            {
                model.StationID = Guid.NewGuid().ToString();

                if (bll.AddInfo(model))
                {
                    Response.Write("true");
                }
                else
                {
                    Response.Write("false");
                }
            }
            else
            {
                model.StationID = StationID;

                if (bll.UpdateInfo(model))
                {
                    Response.Write("true");
                }
                else
                {
                    Response.Write("false");
                }
            }
            // Ending the response here makes the single true/false word the complete reply.
            Response.End();
        }

        #endregion

        #region 删除信息

        /// <summary>
        /// 删除信息
        /// </summary>
        private void DelInfo()
        {
            string StationID = Request.Params["StationID"];

            StationBLL bll = new StationBLL();

            tb_Station model = new tb_Station();

            // Only the key and the acting user are set on the model handed to DelInfo.
            model.StationID = StationID;

            #region 用户操作相关信息

            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }
            #endregion

            // The BLL result maps directly to the text true or false for the client.
            if (bll.DelInfo(model))
            {
                Response.Write("true");
            }
            else
            {
                Response.Write("false");
            }
            Response.End();
        }

        #endregion


        private void QueryForCombobox()
        {
            string StationNo = Request.Params["StationNo"];

            StationBLL bll = new StationBLL();

            // StationNo from the request is passed as the combobox filter and may be null.
            Response.Write(bll.GetComboboxData(StationNo));

            Response.End();
        }

        /// <summary>
        /// 根据产线查询工位
        /// </summary>
        private void QueryForComboboxByLineID()
        {
            // The line is fixed here rather than read from the request, so every call returns the
            // stations of this one line.
            string LineID = "68dd1857-5e78-43f9-a065-6be76335e7fe";

            StationBLL bll = new StationBLL();

            Response.Write(bll.GetComboboxDataByLine(LineID));

            Response.End();
        }
    }
}
