namespace MESWebSite.Manage
{
    public partial class ProductionRecords
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
