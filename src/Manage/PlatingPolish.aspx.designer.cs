namespace MESWebSite.Manage
{
    public partial class PlatingPolish
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
