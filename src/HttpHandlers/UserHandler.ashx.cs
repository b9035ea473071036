/*
 * Serves user administration requests from EasyUI pages. ProcessRequest stores the request and
 * response in fields, then dispatches on the method parameter to a listing, save, delete,
 * department, combobox or menu-tree action. Each action binds request values into one of the
 * nested parameter classes and turns it into SQL parameters with SQLHelper.ModelToParameterList.
 * It then runs a stored procedure, writes text or JSON, and ends the response. A missing or
 * unknown method matches no case and writes nothing.
 */
using MESClassLibrary.BLL.User;
using MESWebSite.CommonClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace MESWebSite.HttpHandlers
{
    /// <summary>
    /// UserHandler 的摘要说明
    /// </summary>
    public class UserHandler : IHttpHandler
    {
        /// <summary>
        /// These fields are set at the start of every ProcessRequest, and the action methods read
        /// them instead of taking the context, which is why the handler reports itself as not
        /// reusable.
        /// </summary>
        private HttpRequest Request = null;
        private HttpResponse Response = null;
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            Request = context.Request;
            Response = context.Response;
            string method = Request.Params["method"];
            switch (method)
            {
                case "QueryForCombobox":
                    QueryForCombobox();
                    break;
                case "QueryList":
                    QueryList();
                    break;
                case "SaveInfo":
                    SaveInfo();
                    break;
                case "DelInfo":
                    DelInfo();
                    break;
                case "QueryDepartment":
                    QueryDepartment();
                    break;
                case "QueryMenuTree":
                    QueryMenuTree();
                    break;
            }
        }

        private void QueryForCombobox()
        {
            UserBLL bll = new UserBLL();
            Response.Write(bll.GetComboboxData());
            // Response.End stops further processing of the request, so nothing written after this
            // point reaches the client.
            Response.End();
        }

        private void QueryList()
        {
            parmQuery parm = new parmQuery();
            // A missing UserName becomes an empty string, so the procedure always receives a
            // value.
            if(Request.Params["UserName"]!=null)
                parm.UserName = Request.Params["UserName"].ToString();
            else
                parm.UserName = "";

            // page and rows are required. A missing value fails in ToString, and non-numeric text
            // fails in Convert.ToInt32.
            parm.page = Convert.ToInt32(Request.Params["page"].ToString());
            parm.pagesize = Convert.ToInt32(Request.Params["rows"].ToString());
            var dataList = SQLHelper.ModelToParameterList(parm);
            // user_sel must return two tables, the total count first and then the page rows, to
            // fit DataSetToJSONdatagrid.
            DataSet ds = SQLHelper.QueryDataSet(System.Data.CommandType.StoredProcedure, "user_sel", dataList.ToArray());
            string ret = JEasyUIHelper.DataSetToJSONdatagrid(ds);
            Response.Write(ret);
            Response.End();
        }

        private void SaveInfo()
        {
            //用户 登录帐号 登录密码 真实姓名 性别 电话 部门ID 部门名称 是否激活 权限

            if (Request.Params["ID"] == "")
            {
                parmNew parm = new parmNew();
                parm.UserID = Guid.NewGuid();
                parm.UserName = Request.Params["UserName"].ToString();
                // The insert branch reads "password" while the edit branch reads "Password".
                // Request.Params lookups ignore case, so both read the same field.
                parm.Password = Request.Params["password"].ToString();
                parm.RealName = Request.Params["RealName"].ToString();
                parm.Sex = Request.Params["Sex"].ToString();
                parm.Tel = Request.Params["Tel"].ToString();
                parm.Department = Request.Params["Department"].ToString();
                parm.DepartmentID = Guid.Parse(Request.Params["DepartmentID"].ToString());
                parm.IsEnabled = Request.Params["IsEnabled"].ToString();
                // MenuList is decoded with the JScript unescape rules (%xx and %uxxxx sequences)
                // before it is stored.
                parm.MenuList = Microsoft.JScript.GlobalObject.unescape(Request.Params["MenuList"].ToString());
                // The acting user comes from the UserID value of the LoginUserInfo cookie. A
                // request without that cookie throws here, outside the try block.
                parm.opName = System.Web.HttpContext.Current.Request.Cookies["LoginUserInfo"]["UserID"].ToString();
                var dataList = SQLHelper.ModelToParameterList(parm);
                // Database errors are caught and their message is written in place of "true", so
                // callers must treat any other text as failure.
                try
                {
                    SQLHelper.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "user_ins", dataList.ToArray());
                    Response.Write("true");
                }
                catch (Exception err)
                {
                    Response.Write(err.Message);
                }
                Response.End();
            }
            else
            {
                parmEdit parm = new parmEdit();
                // new Guid throws on text that is not a Guid, before the try block is reached, so
                // that error is not turned into a written message.
                parm.UserID = new Guid(Request.Params["ID"].ToString());
                parm.UserName = Request.Params["UserName"].ToString();
                parm.Password = Request.Params["Password"].ToString();
                parm.RealName = Request.Params["RealName"].ToString();
                parm.Sex = Request.Params["Sex"].ToString();
                parm.Tel = Request.Params["Tel"].ToString();
                parm.Department = Request.Params["Department"].ToString();
                parm.DepartmentID = Guid.Parse(Request.Params["DepartmentID"].ToString());
                parm.IsEnabled = Request.Params["IsEnabled"].ToString();
                parm.MenuList = Microsoft.JScript.GlobalObject.unescape(Request.Params["MenuList"].ToString());
                parm.opName = System.Web.HttpContext.Current.Request.Cookies["LoginUserInfo"]["UserID"].ToString();
                var dataList = SQLHelper.ModelToParameterList(parm);
                try
                {
                    SQLHelper.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "user_upd", dataList.ToArray());
                    Response.Write("true");
                }
                catch (Exception err)
                {
                    Response.Write(err.Message);
                }
                Response.End();
            }
        }

        private void DelInfo()
        {
            parmDelete parm = new parmDelete();
            // Unlike the save path, the ID is passed on as text without being parsed here.
            parm.UserID = Request.Params["ID"].ToString();
            parm.opName = System.Web.HttpContext.Current.Request.Cookies["LoginUserInfo"]["UserID"].ToString();
            var dataList = SQLHelper.ModelToParameterList(parm);
            try
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "user_del", dataList.ToArray());
                Response.Write("true");
            }
            catch (Exception err)
            {
                Response.Write(err.Message);
            }
            Response.End();
        }

        private void QueryDepartment()
        {
            
            // The cast selects the overload that takes a SqlParameter array and passes no
            // parameters.
            DataSet ds = SQLHelper.QueryDataSet(System.Data.CommandType.StoredProcedure, "user_department_sel", (SqlParameter[])null);
            // Only the first table is used, and it is written without the total/rows wrapper that
            // QueryList uses.
            string ret = JSONHelper.DataTableToJSON(ds.Tables[0]);
            Response.Write(ret);
            Response.End();
        }

        private void QueryMenuTree()
        {
            parmQueryMenuTree parm = new parmQueryMenuTree();
            if (Request.Params["UserID"] != null)
                parm.UserID = new Guid(Request.Params["UserID"].ToString());
            else
                parm.UserID = new Guid();
            var dataList = SQLHelper.ModelToParameterList(parm);
            DataSet ds = SQLHelper.QueryDataSet(System.Data.CommandType.StoredProcedure, "user_menu_sel", dataList.ToArray());
            List<JEasyUITree.TreeNode> rtnNode = new List<JEasyUITree.TreeNode>();
            // user_menu_sel returns three tables: top-level menus, child menus keyed by
            // ParentMenuID, and the menus granted to the user. Top-level nodes start collapsed and
            // are never checked themselves.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                JEasyUITree.TreeNode node = new JEasyUITree.TreeNode();
                node.id = dr["MenuID"].ToString();
                node.text = dr["MenuName"].ToString();
                node.state = "closed";
                rtnNode.Add(node);
            }
            DataTable dt4Model = ds.Tables[1];
            DataTable dt4User = ds.Tables[2];
            //替换选中值
            foreach (JEasyUITree.TreeNode node in rtnNode)
            {
                node.children = new List<JEasyUITree.TreeNode>();
                // Only a two-level tree is built. Children are matched on ParentMenuID as text,
                // and a child is checked when its MenuID appears in the user's table; for example,
                // a child whose MenuID has one matching row in the third table comes out checked.
                DataRow[] childRows = dt4Model.Select("ParentMenuID='" + node.id.ToString() + "'");
                foreach (DataRow dr in childRows)
                {
                    JEasyUITree.TreeNode node1 = new JEasyUITree.TreeNode();
                    node1.id = dr["MenuID"].ToString();
                    node1.text = dr["MenuName"].ToString();
                    DataRow[] selRow = dt4User.Select("MenuID='" + node1.id + "'");
                    if (selRow.Length > 0)
                        node1.@checked = true;
                    node.children.Add(node1);
                }
            }

            string ret = JSONHelper.ObjectToJSON(rtnNode);
            Response.Write(ret);
            Response.End();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// These parameter models are the objects SQLHelper.ModelToParameterList turns into the
        /// stored procedure's arguments.
        /// </summary>
        public class parmQuery
        {
            public string UserName { get; set; }
            public int page { get; set; }
            public int pagesize { get; set; }
        }

        public class parmNew
        {
            public Guid UserID { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string RealName { get; set; }
            public string Sex { get; set; }
            public string Tel { get; set; }
            public string Department { get; set; }
            public Guid DepartmentID { get; set; }
            public string IsEnabled { get; set; }
            public string MenuList { get; set; }
            public string opName { get; set; }
        }
        public class parmEdit
        {
            public Guid UserID { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string RealName { get; set; }
            public string Sex { get; set; }
            public string Tel { get; set; }
            public string Department { get; set; }
            public Guid DepartmentID { get; set; }
            public string IsEnabled { get; set; }
            public string MenuList { get; set; }
            public string opName { get; set; }
        }

        /// <summary>
        /// UserID is a string here, unlike the Guid in parmNew and parmEdit.
        /// </summary>
        public class parmDelete
        {
            public string UserID { get; set; }
            public string opName { get; set; }
        }

        public class parmQueryMenuTree
        {
            public Guid UserID { get; set; }
        }

    }
}
