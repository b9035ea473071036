/*
 * Plain carrier types for inspection views: a flattened row per barcode, bar and pie chart data,
 * and a stock-in row. None of them holds logic. Every time field here is a string, so dates are
 * formatted before these objects are filled and are serialized as given.
 */
using System.Collections.Generic;

namespace MESClassLibrary.Model
{
    /// <summary>
    /// 一个条码的第一、二、三次检测
    /// </summary>
    public class InspectResultGroup
    {
        public string barcode { get; set; }
        public string side { get; set; }
        public string position { get; set; }
        public string workClass { get; set; }
        public string productInfo { get; set; }
        public string productOption { get; set; }
        /// <summary>
        /// The _1, _2 and _3 suffixes mark the checks named in the summary; a check with no data
        /// leaves its four fields null.
        /// </summary>
        public string inspectResult_1 { get; set; }
        public string damnPosition_1 { get; set; }
        public string reason_1 { get; set; }
        public string createTime_1 { get; set; }
        public string inspectResult_2 { get; set; }
        public string damnPosition_2 { get; set; }
        public string reason_2 { get; set; }
        public string createTime_2 { get; set; }
        public string inspectResult_3 { get; set; }
        public string damnPosition_3 { get; set; }
        public string reason_3 { get; set; }
        public string createTime_3 { get; set; }
    }

    public class AnalysisBarModel
    {
        public string text { get; set; }
        public string subtext { get; set; }
        /// <summary>
        /// Both lists hold strings, so bar values are serialized as JSON strings, not numbers;
        /// either list is null until assigned.
        /// </summary>
        public List<string> categories { get; set; }
        public List<string> data { get; set; }
    }

    public class AnalysisPieModel
    {
        public string text { get; set; }
        public List<PieDataModel> data { get; set; }
    }

    public class PieDataModel
    {
        /// <summary>
        /// value is an int, so a pie slice cannot carry a fraction, and an unset value is 0.
        /// </summary>
        public int value { get; set; }
        public string name { get; set; }
    }

    public class StockInModel
    {
        public string barcode { get; set; }
        public string workClass { get; set; }
        public string productInfo { get; set; }
        /// <summary>
        /// createTime is a string, unlike the DateTime? in tb_InspectResult, so it is formatted
        /// before assignment.
        /// </summary>
        public string createTime { get; set; }
    }
}
