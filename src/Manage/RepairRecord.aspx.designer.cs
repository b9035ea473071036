namespace MESWebSite.Manage
{
    public partial class RepairRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
