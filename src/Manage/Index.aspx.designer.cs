namespace MESWebSite.Manage
{
    public partial class Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbl_UserName;
        protected global::System.Web.UI.WebControls.LinkButton lbtn_quit;
        protected global::System.Web.UI.WebControls.TextBox txt_UserID;
        protected global::System.Web.UI.WebControls.Literal ServerInformation;
    }
}
