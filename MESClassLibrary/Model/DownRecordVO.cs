/*
 * Carries one piece of a down record as plain values. Unlike tb_Injection_DownRecord, its
 * StartTime and EndTime are non-nullable, so a new instance holds DateTime.MinValue until they are
 * set.
 */
using System;

namespace MESClassLibrary.Model
{
    /// <summary>
    /// 停机记录拆分后的一段
    /// </summary>
    public class DownRecordVO
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string DownType { get; set; }
        public string DownReason { get; set; }
        public string Des { get; set; }
        public string Remark1 { get; set; }
    }
}
