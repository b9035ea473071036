/*
 * Returns the inspection results of the current shift only, optionally narrowed by product.
 */
using System;
using System.Collections.Generic;
using MESClassLibrary.DAL;
using MESClassLibrary.EFModel;

namespace MESClassLibrary.BLL.Show
{
    public class AnalysisBLL
    {
        /// <summary>
        /// 当前班次 (白班 8:00-20:00, 夜班 20:00-次日 8:00) 的检测记录, 产品信息含 productName (空为全部)
        /// </summary>
        public List<tb_InspectResult> SearchInfo(string productName)
        {
            // At 03:00, the midnight date minus 4 hours gives 20:00 on the previous day. From
            // 08:00 to 19:59 the start is 08:00 today, and from 20:00 it is 20:00 today.
            DateTime now = DateTime.Now, from = now.Date.AddHours(now.Hour < 8 ? -4 : now.Hour < 20 ? 8 : 20);
            // A null productName skips the filter. Results run oldest first.
            return DbHelper.Query<tb_InspectResult>(@"SELECT * FROM tb_InspectResult WHERE createTime >= @from
                AND (@productName IS NULL OR productInfo LIKE CONCAT('%', @productName, '%')) ORDER BY createTime", new { from, productName });
        }
    }
}
