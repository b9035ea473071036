namespace MESWebSite.Manage
{
    public partial class InjectionDownRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlInputText DownRecordID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText UserID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText StationID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText StartTime_B;
        protected global::System.Web.UI.HtmlControls.HtmlInputText EndTime_B;
        protected global::System.Web.UI.HtmlControls.HtmlInputText PlanID;
    }
}
