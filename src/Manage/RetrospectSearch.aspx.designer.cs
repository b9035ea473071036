namespace MESWebSite.Manage
{
    public partial class RetrospectSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText UserID;
    }
}
