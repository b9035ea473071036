/*
 * Supplies maintenance-level options for a combobox; the only recognised method writes
 * KeepLevelBLL.GetComboboxData's text and ends the response.
 */
using System.Web;
using MESClassLibrary.BLL.Keep;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// KeepLevelHandler 的摘要说明
    /// </summary>
    public class KeepLevelHandler : IHttpHandler
    {
        HttpRequest Request = null;
        HttpResponse Response = null;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            this.Request = context.Request;
            this.Response = context.Response;

            // Any other method value falls through the switch and returns an empty body.
            string action = Request.Params["method"];
            switch (action)
            {
                case "QueryForCombobox":
                    QueryForCombobox();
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

        #region ==保养级别Combobox查询==
        /// <summary>
        /// Takes no request parameters, so every caller gets the same list.
        /// </summary>
        private void QueryForCombobox()
        {
            KeepLevelBLL rbll = new KeepLevelBLL();
            Response.Write(rbll.GetComboboxData());
            Response.End();
        }
        #endregion
    }
}
