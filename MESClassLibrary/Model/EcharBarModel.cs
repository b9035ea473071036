using System.Collections.Generic;

namespace MESClassLibrary.Model
{
    /// <summary>
    /// ECharts 柱状图: 标题, 副标题, 横轴类目与各类目的值
    /// </summary>
    public class EcharBarModel
    {
        public string text { get; set; }
        public string subtext { get; set; }
        public List<string> categories { get; set; }
        public List<string> data { get; set; }
    }
}
