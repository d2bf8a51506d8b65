namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelDepartments
    {
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartment;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::SelectionTree SelectionTree;
    }
}
