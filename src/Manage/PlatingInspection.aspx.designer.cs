namespace MESWebSite.Manage
{
    public partial class PlatingInspection
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText UserID;
    }
}
