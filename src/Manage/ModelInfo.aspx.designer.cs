namespace MESWebSite.Manage
{
    public partial class ModelInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlInputText UserID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText ModelID;
    }
}
