/*
 * Plain data holder for one plan row keyed by InjectionPlanID and tied to a StationID; all counts
 * and weights are nullable, so an unset figure stays null rather than zero.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_InjectionPlan
    {
        public string InjectionPlanID { get; set; }
        public string StationID { get; set; }
        /// <summary>
        /// BeginTime and EndTime are strings, unlike the DateTime? times in the other classes, so
        /// any ordering or parsing is left to the caller.
        /// </summary>
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        public string StockNo { get; set; }
        public string PartNo { get; set; }
        public string ProductNature { get; set; }
        public string workClass { get; set; }
        public int? PlanCount { get; set; }
        public decimal? RealCycle { get; set; }
        public int? JK_Weight { get; set; }
        public int? Waste_Weight { get; set; }
        public int? CompleteCount { get; set; }
        public int? BadCount { get; set; }
        public int? Qty { get; set; }
        public string UserID { get; set; }
    }
}
