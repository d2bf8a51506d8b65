namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelProfessionalCategory
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelCareerFunction;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxCareerFunction;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    }
}
