namespace time.track_portal.TaskManagement
{
    using time.track_portal;

    public partial class TaskManagement_SectorsAddMovements
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::DevExpress.Web.ASPxButton ASPxButtonSave;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelSector;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxSector;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelTasks;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxTasks;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;

        protected SelectionTree SelectionTree;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelMachines;

        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditDaysToRepeat;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartTime;

        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditExtraHours;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelBreakHours;

        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditBreakHours;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelDriveHours;

        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditDriveHours;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelobservations;

        protected global::DevExpress.Web.ASPxMemo ASPxMemoobservations;
    }
}
