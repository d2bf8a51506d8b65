public partial class Common_DashTelework
{
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditDatedashboard;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOnlineTelework;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
}
