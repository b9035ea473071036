namespace MESWebSite.Manage
{
    public partial class MaterialAvailabilityDay
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
