namespace time.track_portal.Employees
{
    public partial class PanelEditTaskManagementEmployeesOrMachinesMovements
    {
        protected global::DevExpress.Web.ASPxLabel ASPxLabelNumber;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMov1;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEntry;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMov2;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditExit;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelNumberText;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelNameText;
        protected global::DevExpress.Web.ASPxButton ASPxButtonNew;
        protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
    }
}
