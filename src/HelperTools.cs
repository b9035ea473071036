/*
 * Shared helpers for the web pages and handlers. One method returns the buttons a user may use on
 * a menu, and a switch is read from app settings. Extension methods on HttpContext write either a
 * plain string or a JSON envelope straight to the response. Every JSON writer builds the same
 * shape, {success, message, data} with an optional errorcode, by joining text around the
 * Newtonsoft serialization of the payload, so callers get one format whatever the data type.
 */
using MESClassLibrary.BLL.User;
using MESClassLibrary.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;

namespace MESWebSite
{
    public static class HelperTools
    {
        //获取用户按钮
        public static List<Sys_Buttons> GetUserButtons(string menuID, string userID)
        {
            Sys_ButtonsService sbs = new Sys_ButtonsService();
            // Delegates to Sys_ButtonsService and returns its list as built, with no filtering
            // here.
            List<Sys_Buttons> buttonlist = sbs.GetUserButtons(menuID, userID);
            return buttonlist;
        }

        /// <summary>
        /// 按钮权限控制开关
        /// </summary>
        public static string BtnControlEnabled = ConfigurationManager.AppSettings["IsBtnControlEnabled"].ToString().Trim();

        #region 扩展方法（返回各种类型的页面结果）
            /// <summary>
            /// 返回以字符串为主要内容的结果
            /// </summary>
            public static void WriteStringResult(this HttpContext context, string result)
            {
                context.Response.Write(result);
            }

            /// <summary>
            /// 返回标准JSON格式的结果
            /// </summary>
            /// <param name="obj">主要数据</param>
            /// <param name="isSuccess">是否成功</param>
            /// <param name="message">消息</param>
            public static void WriteJsonResult(this HttpContext context, object obj, bool isSuccess, string message)
            {
                // Both kinds of quote are removed from the message before serialization, so
                // "can't" is written as "cant". A null message throws on this Replace call.
                message = message.Replace("\"", "").Replace("'", "");
                string jsonSerializerStr = JsonConvert.SerializeObject(obj);
                // isSuccess is lowercased so it reads as a JSON boolean. The message goes through
                // SerializeObject so it is quoted and escaped. data is the raw serialized object,
                // so a null obj gives "data":null.
                string result = "{\"success\":" + isSuccess.ToString().ToLower() + ",\"message\":" + JsonConvert.SerializeObject(message) + ",\"data\":" + jsonSerializerStr + "}";
                context.Response.Write(result);
            }

            /// <summary>
            /// 返回标准JSON格式的结果
            /// </summary>
            /// <param name="obj">主要数据</param>
            /// <param name="isSuccess">是否成功</param>
            /// <param name="message">消息</param>
            /// <param name="errorcode">错误代码</param>
            public static void WriteJsonResult(this HttpContext context, object obj, bool isSuccess, int errorcode, string message)
            {
                message = message.Replace("\"", "").Replace("'", "");
                string jsonSerializerStr = JsonConvert.SerializeObject(obj);
                // errorcode is written inside quotes, so 404 appears as the JSON string "404", not
                // as a number.
                string result = "{\"success\":" + isSuccess.ToString().ToLower() + ",\"errorcode\":\"" + errorcode + "\",\"message\":" + JsonConvert.SerializeObject(message) + ",\"data\":" + jsonSerializerStr + "}";
                context.Response.Write(result);
            }

            /// <summary>
            /// 返回标准JSON格式的结果
            /// </summary>
            /// <param name="obj">主要数据</param>
            public static void WriteJsonResult(this HttpContext context, object obj)
            {
                string jsonSerializerStr = JsonConvert.SerializeObject(obj);
                // This overload always reports success with an empty message, whatever obj holds.
                string result = "{\"success\":" + true.ToString().ToLower() + ",\"message\":\"" + "" + "\",\"data\":" + jsonSerializerStr + "}";
                context.Response.Write(result);
            }
        #endregion
    }

  
}
