namespace MESWebSite.Manage
{
    public partial class PlatingScrap
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
