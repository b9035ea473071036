/*
 * Plain data holder for one Name with a LastYear value and one nullable decimal per month, Jan to
 * Dec. September is named Sept, so code that picks a month by property name must use that
 * spelling, and an unset month stays null, not zero.
 */
namespace MESClassLibrary.EFModel
{
    public class tb_Report_FiveScreenStandard
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public decimal? LastYear { get; set; }
        public decimal? Jan { get; set; }
        public decimal? Feb { get; set; }
        public decimal? Mar { get; set; }
        public decimal? Apr { get; set; }
        public decimal? May { get; set; }
        public decimal? Jun { get; set; }
        public decimal? Jul { get; set; }
        public decimal? Aug { get; set; }
        public decimal? Sept { get; set; }
        public decimal? Oct { get; set; }
        public decimal? Nov { get; set; }
        public decimal? Dec { get; set; }
        public System.DateTime? CreateTime { get; set; }
    }
}
