namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacationsCreate
    {
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
    }
}
