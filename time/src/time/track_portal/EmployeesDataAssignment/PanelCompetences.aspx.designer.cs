namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelCompetences
    {
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSkill;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSkill;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
    }
}
