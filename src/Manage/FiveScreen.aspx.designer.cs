namespace MESWebSite.Manage
{
    public partial class FiveScreen
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlInputText UserID;
    }
}
