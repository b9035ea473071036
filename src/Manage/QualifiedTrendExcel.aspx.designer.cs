namespace MESWebSite.Manage
{
    public partial class QualifiedTrendExcel
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
