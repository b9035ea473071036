/*
 * Serves the product type maintenance page over plain text. The method parameter picks one of four
 * actions: a paged list, a save, a delete or combobox data. Each action builds a ProductTypeBLL,
 * writes either the BLL result or a literal true/false, and then ends the response. ProcessRequest
 * stores the request and response in instance fields, so the private actions can read parameters
 * without taking the context; they must therefore run only after ProcessRequest has set those
 * fields.
 */
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;
using System;
using System.Web;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ProductTypeHandler 的摘要说明
    /// </summary>
    public class ProductTypeHandler : IHttpHandler
    {
        #region ProcessRequest

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            //方法名
            string method = Request.Params["method"];

            // A missing or unknown method value matches no case, so the reply is empty apart from
            // the text/plain content type.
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
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET build a new handler for every request, so the Request and
        /// Response fields are never shared by concurrent requests.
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

        #region 查询产品类型表

        /// <summary>
        /// 查询产品类型表
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];

            // Missing paging values fall back to page 0 and 15 rows. Both stay strings and go to
            // SearchInfoAll unparsed.
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }

            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }

            ProductTypeBLL bll = new ProductTypeBLL();

            Response.Write(bll.SearchInfoAll(page, rows));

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
            string ProductTypeID = Request.Params["ProductTypeID"];

            string ProductTypeNo = Request.Params["ProductTypeNo"];
            string ProductTypeName = Request.Params["ProductTypeName"];
            string Des = Request.Params["Des"];

            ProductTypeBLL bll = new ProductTypeBLL();

            tb_ProductType model = new tb_ProductType();

            //名称
            model.ProductTypeNo = ProductTypeNo;
            model.ProductTypeName = ProductTypeName;
            model.Des = Des;

            #region 用户操作相关信息

            // The acting user comes from the LoginUserInfo cookie and is upper-cased. With no
            // cookie, the model's UserID is left unset.
            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }
            #endregion

            // The client sends the key 0 for a new record, which gets a fresh GUID string as its
            // key and goes to AddInfo. Any other value is treated as an existing key and goes to
            // UpdateInfo.
            if (ProductTypeID == "0") //ID为零表示新增
            {
                model.ProductTypeID = Guid.NewGuid().ToString();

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
                model.ProductTypeID = ProductTypeID;

                if (bll.UpdateInfo(model))
                {
                    Response.Write("true");
                }
                else
                {
                    Response.Write("false");
                }
            }
            // Ending here stops further processing, so the single true/false word is the whole
            // reply.
            Response.End();
        }

        #endregion

        #region 删除信息

        /// <summary>
        /// 删除信息
        /// </summary>
        private void DelInfo()
        {
            string ProductTypeID = Request.Params["ProductTypeID"];

            ProductTypeBLL bll = new ProductTypeBLL();

            tb_ProductType model = new tb_ProductType();

            // Only the key and the acting user are filled in. DeleteInfo receives the whole model,
            // not just the ID.
            model.ProductTypeID = ProductTypeID;

            #region 用户操作相关信息

            HttpCookie cookie = Request.Cookies.Get("LoginUserInfo");
            if (cookie != null)
            {
                model.UserID = cookie["UserID"].ToUpper();
            }
            #endregion

            if (bll.DeleteInfo(model))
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

        #region 下拉框

        private void QueryForCombobox()
        {
            ProductTypeBLL bll = new ProductTypeBLL();

            // GetComboboxData takes no filter, so every call returns the same option set for the
            // dropdown.
            Response.Write(bll.GetComboboxData());

            Response.End();
        }

        #endregion
    }
}
