namespace MESWebSite.Manage
{
    public partial class QualifiedMonth
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
