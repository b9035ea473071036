namespace MESWebSite.Manage
{
    public partial class MaterialAvailabilityMonth
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
