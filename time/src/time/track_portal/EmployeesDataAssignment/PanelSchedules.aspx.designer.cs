namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelSchedules
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxButton ButtonSave;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelSchedule;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSchedule;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    }
}
