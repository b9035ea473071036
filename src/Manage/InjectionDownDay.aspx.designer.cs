namespace MESWebSite.Manage
{
    public partial class InjectionDownDay
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
