namespace time.track_portal.Employees
{
    public partial class PanelAddTaskManagementEmployeesOrMachinesMovements
    {
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxTasks;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEntry;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditExit;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSector;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxEmployees;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMachines;
    }
}
