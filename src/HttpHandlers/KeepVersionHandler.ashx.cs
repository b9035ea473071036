/*
 * Administers maintenance-item versions per device. ProcessRequest dispatches on "method" to
 * listing, saving, deleting, loading a version's checked items, switching a version on or off, and
 * combobox data. Creation goes through KeepVersionBLL; updates, deletes, the checked-item lookup
 * and the on/off switch run SQL directly through SQLHelper with parameter objects from the nested
 * parm classes. A version owns its tb_KeepItemsVersion rows, which link it to items. An edit
 * rewrites that link set wholesale and is refused once any tb_KeepRecord row refers to one of
 * those links.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using MESClassLibrary.BLL;
using MESClassLibrary.BLL.Keep;
using MESClassLibrary.EFModel;
using MESWebSite.CommonClass;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// KeepVersionHandler 的摘要说明
    /// </summary>
    public class KeepVersionHandler : IHttpHandler
    {
        /// <summary>
        /// Per-request state assigned in ProcessRequest. IsReusable is false, so each request gets
        /// a new instance.
        /// </summary>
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
                case "QueryCheckList":
                    QueryCheckList();
                    break;
                case "OpenInfo":
                    OpenInfo();
                    break;
                case "CloseInfo":
                    CloseInfo();
                    break;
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

        #region ==保养项版本管理列表查询==
        private void QueryList()
        {
            string page = this.Request.Params["page"];
            string rows = this.Request.Params["rows"];
            string DeviceID = this.Request.Params["DeviceID"];  
            if (string.IsNullOrEmpty(page))
            {
                page = "0";
            }
            if (string.IsNullOrEmpty(rows))
            {
                rows = "15";
            }
            // A null DeviceID is turned into "" so SearchInfo never receives null. Page and rows
            // default to "0" and 15.
            if(string.IsNullOrEmpty(DeviceID))
            {
                DeviceID = "";
            }
            KeepVersionBLL kpb = new KeepVersionBLL();
            Response.Write(kpb.SearchInfo(page, rows, DeviceID));
            Response.End();
        }
        #endregion

        #region ==保存编辑==
        private void SaveInfo()
        {
            string ID = this.Request.Params["ID"];
            string KeepItemsID = this.Request.Params["KeepItemsID"];
            string DeviceID = this.Request.Params["DeviceID"];
            string Version = this.Request.Params["Version"];
            string Description = this.Request.Params["Description"];
            string UserID = this.Request.Params["UserID"];
            KeepVersionBLL kpb = new KeepVersionBLL();
            tb_KeepVersion kp = new tb_KeepVersion();
            kp.DeviceID = DeviceID;
            kp.Version = Version;
            kp.Description = Description;
            // Here an empty ID, not "0", means a new version. It gets a GUID, the creator from the
            // UserID request field, the current time and IsUseing 0, so it starts switched off
            // until OpenInfo. The comma list KeepItemsID is handed to AddInfo as is.
            if (ID == "")
            {
                kp.ID = Guid.NewGuid().ToString();
                kp.CreateUserID = UserID;
                kp.CreateTime = DateTime.Now;
                kp.IsUseing = 0;
                Response.Write(kpb.AddInfo(kp, KeepItemsID) ? "true" : "false");
            }
            else
            {
                kp.ID = ID;
                parmSave paras = new parmSave();
                // Finds any maintenance record that used an item link of this version. One such
                // row is enough to refuse the edit.
                const string selectCommandText = @"select a.KeepItemsVersionID from tb_KeepRecord a left join tb_KeepItemsVersion b on a.KeepItemsVersionID= b.ID left 

                           join tb_KeepVersion c on c.ID = b.VersionID where c.ID=@ID ";
                // Adds one item link per selected item. @KeepItemsVersionID and @arrid are
                // assigned on each pass of the loop below.
                const string InsertKeepItemsVersioncommandTextRe = @"INSERT INTO [tb_KeepItemsVersion] ([ID],[VersionID],[KeepItemsID],[CreateUserID]) VALUES (@KeepItemsVersionID,@ID,@arrid,@UserID)";
                const string commandText = @"
                                    UPDATE tb_KeepVersion
                                       SET [DeviceID] = @DeviceID,
                                           [Version] = @Version,
                                           [Description] = @Description,
                                           [UpdateUserID] = @UserID,
                                           [UpdateTime] = getdate()
                                     WHERE [ID] = @ID";
                // Clears every existing item link of the version before the selected ones are
                // reinserted.
                const string DeleteKeepItemsVersioncommandText = @"delete from [tb_KeepItemsVersion]  where VersionID=@ID";
                paras.ID = this.Request.Params["ID"];
                paras.DeviceID = this.Request.Params["DeviceID"];
                paras.Description = this.Request.Params["Description"];
                paras.KeepItemsID = this.Request.Params["KeepItemsID"];
                paras.Version = this.Request.Params["Version"];
                // On update, the editor comes from the LoginUserInfo cookie rather than the UserID
                // field used on add.
                paras.UserID = HttpContext.Current.Request.Cookies["LoginUserInfo"]["UserID"].ToString();
                try
                {
                    DataSet ds = SQLHelper.QueryDataSet(CommandType.Text, selectCommandText, SQLHelper.ModelToParameterList(paras).ToArray());
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Response.Write("false");
                    }
                    else
                    {
                        var ba = new BasicBLL<tb_KeepVersion>();
                        // Rejects a version label already used by another version of the same
                        // device. Excluding the version's own ID lets a save keep its current
                        // label.
                        var lis = ba.SearchInfoByKey("DeviceID", kp.DeviceID).Where(p => p.Version == kp.Version && p.ID != kp.ID).ToList();
                        if (lis.Count > 0)
                        {
                            Response.Write("false");
                        }
                        else
                        {
                            // The steps run in order: update the header row, delete all links,
                            // then insert the new set. After a success, the links match
                            // KeepItemsID exactly.
                            SQLHelper.ExecuteNonQuery(CommandType.Text, commandText, SQLHelper.ModelToParameterList(paras).ToArray());
                            SQLHelper.ExecuteNonQuery(CommandType.Text, DeleteKeepItemsVersioncommandText, SQLHelper.ModelToParameterList(paras).ToArray());
                            if (!string.IsNullOrEmpty(paras.KeepItemsID))
                            {
                                // Empty segments are skipped: "a,,b," inserts links for a and b
                                // only, each with its own new GUID.
                                string[] ListKeepItemsID = paras.KeepItemsID.Split(',');
                                foreach (string s in ListKeepItemsID)
                                {
                                    if (s == "") continue;
                                    paras.KeepItemsVersionID = Guid.NewGuid().ToString();
                                    paras.arrid = s;
                                    // The parameter array is rebuilt from paras on every pass, so
                                    // each insert picks up the KeepItemsVersionID and arrid just
                                    // assigned.
                                    SQLHelper.ExecuteNonQuery(CommandType.Text, InsertKeepItemsVersioncommandTextRe, SQLHelper.ModelToParameterList(paras).ToArray());
                                }
                            }
                            Response.Write("true");
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception during the checks or writes is reported to the caller as
                    // "false".
                    Response.Write("false");
                }
                // Response.End stops the request by aborting the thread, so the later Response.End
                // is reached only by the add branch.
                Response.End();
            }
            Response.End();
        }
        #endregion

        #region ==保养项版本管理删除==
        private void DelInfo()
        {
            parmDel paras = new parmDel();
            // Deletes the version row and then its item links. The reply is "true" only if both
            // statements complete without an exception.
            const string commandText = @"delete from [tb_KeepVersion]  where ID=@ID";
            const string DeleteKeepItemsVersioncommandText = @"delete from [tb_KeepItemsVersion]  where VersionID=@ID";
            paras.ID = this.Request.Params["ID"].ToString();
            try
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, commandText, SQLHelper.ModelToParameterList(paras).ToArray());
                SQLHelper.ExecuteNonQuery(CommandType.Text, DeleteKeepItemsVersioncommandText, SQLHelper.ModelToParameterList(paras).ToArray());
                Response.Write("true");
            }
            catch
            {
                Response.Write("false");
            }
            Response.End();
        }
        #endregion

        #region ==查询选中的项==
        private void QueryCheckList()
        {
            parmQuery paras = new parmQuery();
            // The version id comes from the "Cid" parameter. The reply is the first result table
            // as JSON, with one "id" column of the KeepItemsID values linked to that version.
            paras.ID = this.Request.Params["Cid"].ToString();
            const string selectCommandText = @"select KeepItemsID as id from tb_KeepItemsVersion t1 left join tb_KeepVersion t2 on t1.versionID= t2.ID
                          where t2.ID= @ID";
            DataSet ds = SQLHelper.QueryDataSet(CommandType.Text, selectCommandText, SQLHelper.ModelToParameterList(paras).ToArray());
            string json = JSONHelper.DataTableToJSON(ds.Tables[0]);
            Response.Write(json);
            Response.End();
        }
        #endregion

        #region ==启用编号==
        private void OpenInfo()
        {
            var paras = new parmOpen();
            // Switching on sets IsUseing to 1 and stamps the updater and server time. CloseInfo
            // runs the same statement with 0.
            const string selectCommandText = @"update tb_KeepVersion
                                  SET  IsUseing=1,
                                       [UpdateUserID] = @UserID,
                                       [UpdateTime] = getdate()
                                       where ID=@ID";
            // A missing ID becomes "0" instead of null before the update runs.
            paras.ID = this.Request.Params["ID"] == null ? "0" : this.Request.Params["ID"].ToString();
            paras.UserID = HttpContext.Current.Request.Cookies["LoginUserInfo"]["UserID"].ToString();
            try
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, selectCommandText, SQLHelper.ModelToParameterList(paras).ToArray());
                Response.Write("true");
            }
            catch
            {
                Response.Write("false");
            }
            Response.End();
        }
        #endregion

        #region ==作废编号==
        private void CloseInfo()
        {
            var paras = new parmClose();
            const string selectCommandText = @"update tb_KeepVersion
                                  SET  IsUseing=0,
                                       [UpdateUserID] = @UserID,
                                       [UpdateTime] = getdate()
                                       where ID=@ID";
            paras.ID = this.Request.Params["ID"].ToString();
            paras.UserID = HttpContext.Current.Request.Cookies["LoginUserInfo"]["UserID"].ToString();
            try
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, selectCommandText, SQLHelper.ModelToParameterList(paras).ToArray());
                Response.Write("true");
            }
            catch
            {
                Response.Write("false");
            }
            Response.End();
        }
        #endregion

        #region ==ComboboxList查询==
        private void QueryForCombobox()
        {
            // d_id is passed through unchanged, possibly null.
            string d_id = this.Request.Params["d_id"];
            KeepVersionBLL kpb = new KeepVersionBLL();
            Response.Write(kpb.GetComboboxData(d_id));
            Response.End();
        }
        #endregion

        #region ==参数类==
        /// <summary>
        /// The property names match the @ parameters of the SQL above. KeepItemsVersionID and arrid
        /// are filled only for the link inserts.
        /// </summary>
        public class parmSave
        {
            public string ID { get; set; }
            public string KeepItemsVersionID { get; set; }
            public string DeviceID { get; set; }
            public string KeepItemsID { get; set; }
            public string Version { get; set; }
            public string Description { get; set; }
            public string UserID { get; set; }
            public string arrid { get; set; }
        }

        public class parmDel
        {
            public string ID { get; set; }
            public string Version { get; set; }
        }
        public class parmQuery
        {
            public string ID { get; set; }
        }
        /// <summary>
        /// Holds the ID and UserID for the IsUseing switch statements.
        /// </summary>
        public class parmOpen
        {
            public string ID { get; set; }
            public string UserID { get; set; }
        }
        public class parmClose
        {
            public string ID { get; set; }
            public string UserID { get; set; }
        }
        #endregion    
    }
}
