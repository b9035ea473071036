namespace MESWebSite.Manage
{
    public partial class Product
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Button ImportPDF;

        protected global::System.Web.UI.HtmlControls.HtmlInputFile input02;

        protected global::System.Web.UI.HtmlControls.HtmlInputText lb_ID;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.WebControls.Button ImportExcel;

        protected global::System.Web.UI.HtmlControls.HtmlInputFile input01;

        protected global::System.Web.UI.HtmlControls.HtmlInputText UserID;
    }
}
