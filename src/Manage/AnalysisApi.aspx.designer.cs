namespace MESWebSite.Manage
{
    public partial class AnalysisApi
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
