namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelAutomaticInOut
    {
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditRandomTime;
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxEditType;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditDaysToRepeat;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSchedule;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelType;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelWorkHours;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxOnlyAddIfHaveMovements;
        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditHours;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxaddBreakMovements;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxaddEntryExitMovements;
    }
}
