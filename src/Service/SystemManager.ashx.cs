/*
 * HTTP handler that dispatches on the action request value. Only GETMENU is handled; it builds a
 * user's left menu and writes it in the same {success, message, data} shape that HelperTools
 * produces. An unknown action writes nothing. Any exception, including a missing action value, is
 * turned into a failure JSON through WriteJsonResult carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Web;
using System.Web.SessionState;
using MESClassLibrary.BLL.User;
using MESClassLibrary.Model;
using Newtonsoft.Json;
using MESClassLibrary.BLL.Log;
using Newtonsoft.Json.Linq;
using MESClassLibrary.BLL.BasicInfo;


namespace MESWebSite.Service
{
    public class SystemManager : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                var doaction = context.Request["action"].ToString().Trim();
                switch (doaction)
                {
                    case "GETMENU":
                        GetMenuJson(context);
                        break;
                }
               
            }
            catch (Exception ex)
            {
                context.WriteJsonResult(null, false, ex.Message);
            }

            
        }

        #region 加载左侧菜单栏

        public void GetMenuJson(HttpContext context)
        {
            string userID = context.Request.Params["userID"].ToString().Trim();
            // The requested userID must equal the forms-authentication name, which Login sets to
            // the user's ID, so users can load only their own menu. A mismatch throws, and the
            // catch in ProcessRequest reports it as a failure JSON with this message.
            if (userID != context.User.Identity.Name) throw new HttpException(403, "只能查看本人的菜单");

            Sys_NavMenuService service = new Sys_NavMenuService();
            List<Sys_NavMenuInfo> NavMenulist = service.BuilderLeftMenu(userID);
            var jsonSerializerStr = JsonConvert.SerializeObject(NavMenulist);
            string result = "{\"success\":" + true.ToString().ToLower() + ",\"message\":\"" + "" + "\",\"data\":" + jsonSerializerStr + "}";
            context.Response.Write(result);
        }

        public bool IsReusable
        {
            get
            {
                // Returning false means each request gets its own handler instance.
                return false;
            }
        }
        #endregion





    }
}
