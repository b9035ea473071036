/*
 * Writes one row per error to tb_Log with a new GUID, the message, and the throwing method as
 * "Namespace.Type.Method". A null method stores an empty Op, and a method with no declaring type
 * stores "." plus its name.
 */
using System;
using System.Reflection;
using MESClassLibrary.DAL;

namespace MESClassLibrary.BLL.Log
{
    public class LogErrBLL
    {
        /// <summary>
        /// 写错误日志: 内容与出错的方法
        /// </summary>
        public static void AddInfo(string content, MethodBase method)
        {
            string op = method == null ? "" : method.DeclaringType?.FullName + "." + method.Name;
            DbHelper.Execute("INSERT INTO tb_Log (ID, Op, Content, CreateTime) VALUES (@ID, @op, @content, getdate())",
                new { ID = Guid.NewGuid().ToString(), op, content });
        }
    }
}
