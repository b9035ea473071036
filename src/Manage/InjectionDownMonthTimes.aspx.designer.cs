namespace MESWebSite.Manage
{
    public partial class InjectionDownMonthTimes
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
