namespace MESWebSite.Manage
{
    public partial class InjectionDownMonth
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
