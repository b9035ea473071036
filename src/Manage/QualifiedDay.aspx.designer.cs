namespace MESWebSite.Manage
{
    public partial class QualifiedDay
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
