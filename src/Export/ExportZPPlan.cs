/*
 * Describes the columns of the plan Excel export, with each property carrying its header text
 * through ExportHeader. ZPPlanHandler passes this type to ExcelTool.Export together with the query
 * results.
 */
using MESWebSite.CommonClass;
using System;
using System.Web;

namespace MESWebSite.Export
{
    public class ExportZPPlan
    {
            [ExportHeader(HeaderName = "计划编号")]
            public string OrderNo { get; set; }

            [ExportHeader(HeaderName = "序号")]
            public int? Item { get; set; }

            [ExportHeader(HeaderName = "产品名称")]
            public string ProductName { get; set; }

            [ExportHeader(HeaderName = "零件编号")]
            public string PartNo { get; set; }

            [ExportHeader(HeaderName = "计划数量")]
            public int? OrderCount { get; set; }

            [ExportHeader(HeaderName = "生产数量")]
            public int? ProductCount { get; set; }

            [ExportHeader(HeaderName = "装配日期")]
            public DateTime? OrderDate { get; set; }
      
    }
}
