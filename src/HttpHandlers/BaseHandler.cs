/*
 * Base class for handlers that dispatch by method name. The constructor registers the subclass's
 * QueryList, SaveInfo and DelInfo overrides in MethodDict under their method names, and derived
 * constructors can add more through RegisterAction. ProcessRequest stores the request and
 * response, then invokes the action whose name matches the "method" parameter. Page and Rows
 * supply paging values with the defaults "0" and "15".
 */
using System;
using System.Collections.Generic;
using System.Web;
using MESWebSite.CommonClass;
using System.Web.SessionState;

namespace MESWebSite.HttpHandlers {
    /// <summary>
    /// 新的抽象处理器类，目前最好是继承这个就行了
    /// </summary>
    public abstract class BaseHandler : IHttpHandler {
        protected abstract void QueryList();

        protected abstract void SaveInfo();

        protected abstract void DelInfo();

        public bool IsReusable {
            get { return false; }
        }

        /// <summary>
        /// 一个带有默认值的参数，Page
        /// </summary>
        public string Page {
            get { return StringHelper.DefaultValue(GetParam("page"), "0"); }
        }

        /// <summary>
        /// 一个带有默认值的参数 Rows
        /// </summary>
        public string Rows {
            get { return StringHelper.DefaultValue(GetParam("rows"), "15"); }
        }

        public HttpRequest Request = null;
        public HttpResponse Response = null;

        /// <summary>
        /// 方法字典
        /// </summary>
        public Dictionary<string, Action> MethodDict;

        /// <summary>
        /// This runs before any derived constructor, so the three overrides are always registered
        /// first. The delegates bind to the overrides, not to the abstract declarations.
        /// </summary>
        public BaseHandler() {
            MethodDict = new Dictionary<string, Action>();
            RegisterAction(QueryList);
            RegisterAction(SaveInfo);
            RegisterAction(DelInfo);
        }

        /// <summary>
        /// 注册action为方法
        /// </summary>
        /// <param name="action"></param>
        protected void RegisterAction(Action action) {
            // The key is the delegate's target method name. Registering a second method with the
            // same name makes Dictionary.Add throw ArgumentException.
            MethodDict.Add(action.Method.Name, action);
        }

        public void ProcessRequest(HttpContext context) {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;

            string method = Request.Params["method"];
            Action action;
            // A null method, or a name that is not registered, writes nothing and returns an empty
            // body.
            if (method != null && MethodDict.TryGetValue(method, out action)) {
                action.Invoke();
            }
        }

        /// <summary>
        /// Request is set only in ProcessRequest, so calling this before a request has been
        /// dispatched throws NullReferenceException.
        /// </summary>
        public string GetParam(string name) {
            return Request.Params[name];
        }

    }
}
