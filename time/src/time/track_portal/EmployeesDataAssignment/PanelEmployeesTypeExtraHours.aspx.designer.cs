namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelEmployeesTypeExtraHours
    {
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxGridView ASPxGridViewEmployeesTypeExtraHours;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDifferentTypeExtraHours;
    }
}
