/*
 * Handles image and video records and their file uploads. When the method parameter names an
 * action, the matching method queries, saves or deletes tb_ImgVideo rows through ImgVideoBLL and
 * ends the response. Otherwise the upload path runs. It takes the first posted file under the key
 * photo or video, checks the extension and size, and saves the file with a unique name. Each step
 * replies with a short code or with the relative URL of the stored file.
 */
using System;
using System.Web;
using System.Web.SessionState;
using MESClassLibrary.BLL.BasicInfo;
using MESClassLibrary.EFModel;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// ImgVideoHandler 的摘要说明
    /// </summary>
    public class ImgVideoHandler : IHttpHandler, IRequiresSessionState
    {
        private HttpRequest Request = null;
        private HttpResponse Response = null;
        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="context">上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            // Both the record actions and the upload replies are plain text, so this single
            // content type covers every path.
            context.Response.ContentType = "text/plain";

            Request = context.Request;
            Response = context.Response;

            string method = Request.Params["method"];

            // Each action ends with Response.End, which stops the request, so the upload code
            // after this switch only runs when method matches none of the cases.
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
                default:
                    break;
            }

            string page = Request.Params["page"];
            // Collects the relative URL of the stored file, which is the success reply.
            string ret = string.Empty;
            HttpFileCollection files = context.Request.Files;
            // With no posted files the handler simply returns, leaving the response empty.
            if (files.Count > 0)
            {
                // Only the form key of the first posted file picks the branch; a key other than
                // photo or video writes nothing.
                if ("photo".Equals(files.AllKeys[0].ToString()))
                {
                    HttpPostedFile photo = context.Request.Files["photo"];

                    if (photo == null)
                    {
                        // Reply codes are "4" for no file, "5" for a disallowed extension and "3"
                        // for a file that is too large; any other reply is the stored file's path.
                        ResponseWriteEnd(context, "4");
                    }
                    else
                    {
                        string filename = photo.FileName;
                        // The extension is the text after the last dot, lowercased, so "A.JPG"
                        // gives "jpg". A name with no dot gives the whole name, because
                        // LastIndexOf returns -1 and adding 1 makes the start 0; that name then
                        // fails the whitelist and the reply is "5".
                        string fileExtension = filename.Substring(filename.LastIndexOf(".") + 1).ToLower();
                        if (Array.IndexOf(new[] { "jpg", "jpeg", "png", "gif", "bmp" }, fileExtension) < 0)
                            ResponseWriteEnd(context, "5");
                        int size = photo.ContentLength;
                        // The limit is 1024 * 1024 = 1,048,576 bytes, so a 1,048,577-byte file
                        // gets "3". ResponseWriteEnd ends the request, so the save below is never
                        // reached.
                        if (size > 1024 * 1024)
                            ResponseWriteEnd(context, "3");

                        // A yyyyMMddHHmmss stamp followed by a dashless 32-character GUID keeps
                        // names unique, even for uploads in the same second.
                        string img_name = DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N") + "." + fileExtension;
                        // The file is written under the site's ~/images folder, while the reply
                        // uses ../images/ so that a page one folder below the root can resolve it.
                        photo.SaveAs(HttpContext.Current.Server.MapPath("~/images/" + img_name));
                        ret += "../images/" + img_name;
                        // 把闭包参数传送回提交文件页面
                        ResponseWriteEnd(context, ret);
                    }
                }

                if ("video".Equals(files.AllKeys[0].ToString()))
                {
                    HttpPostedFile video = context.Request.Files["video"];

                    if (video == null)
                    {
                        ResponseWriteEnd(context, "4");
                    }
                    else
                    {
                        string filename = video.FileName;
                        string fileExtension = filename.Substring(filename.LastIndexOf(".") + 1).ToLower();
                        // Videos get their own extension whitelist but are held to the same
                        // 1,048,576-byte limit as images.
                        if (Array.IndexOf(new[] { "mp4", "webm", "ogg", "avi", "mov", "wmv" }, fileExtension) < 0)
                            ResponseWriteEnd(context, "5");
                        int size = video.ContentLength;
                        if (size > 1024 * 1024)
                            ResponseWriteEnd(context, "3");

                        string img_name = DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N") + "." + fileExtension;
                        // Videos are stored under ~/video and reported as ../video/ paths, in the
                        // same way as images.
                        video.SaveAs(HttpContext.Current.Server.MapPath("~/video/" + img_name));
                        ret += "../video/" + img_name;
                        // 把闭包参数传送回提交文件页面
                        ResponseWriteEnd(context, ret);
                    }
                }
                return;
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
        /// Dates are widened to whole days by appending times. A StartTime of D becomes "D
        /// 00:00:00" and an EndTime of E becomes "E 23:59:59". A missing value becomes just the
        /// time text, for example " 00:00:00".
        /// </summary>
        private void QueryList()
        {
            string page = Request.Params["page"];
            string rows = Request.Params["rows"];
            string StartTime = Request.Params["StartTime"];
            string EndTime = Request.Params["EndTime"];

            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            
            ImgVideoBLL BLL = new ImgVideoBLL();

            Response.Write(BLL.SearchInfoAll(page, rows, StartTime+" 00:00:00", EndTime+" 23:59:59"));

            Response.End();
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private void SaveInfo()
        {
            // Always inserts a new row with a fresh GUID and identical create and update times;
            // there is no update path. The file fields are stored exactly as posted.
            string fileName = Request.Params["Name"];
            string fileUrl = Request.Params["fileUrl"];
            string fileType = Request.Params["fileType"];

            tb_ImgVideo Model = new tb_ImgVideo();
            Model.ID = Guid.NewGuid().ToString();
            Model.fileName = fileName;
            Model.fileUrl = fileUrl;
            Model.fileType = fileType;
            Model.CreateTime = DateTime.Now;
            Model.UpdateTime = DateTime.Now;

            ImgVideoBLL BLL = new ImgVideoBLL();
            
                Response.Write(BLL.AddInfo(Model) ? "true" : "false");

            Response.End();
        }

        /// <summary>
        /// 通知页面调用闭包函数并返回参数
        /// </summary>
        /// <param name="context">页面上下文</param>
        /// <param name="msg">传回参数(判断文件大小,取消)</param>
        private void ResponseWriteEnd(HttpContext context, string msg)
        {
            // Writes the code or path and then ends the request, which is how the upload checks
            // stop processing at the first failure.
            context.Response.Write(msg);
            context.Response.End();
        }

        /// <summary>
        /// Deletes by ID only; the rest of the model is empty.
        /// </summary>
        private void DelInfo()
        {
            string ID = Request.Params["ID"];

            ImgVideoBLL BLL = new ImgVideoBLL();
            tb_ImgVideo Model = new tb_ImgVideo();
            Model.ID = ID;
            
            Response.Write(BLL.DeleteInfo(Model) ? "true" : "false");

            Response.End();
        }
    }
}
