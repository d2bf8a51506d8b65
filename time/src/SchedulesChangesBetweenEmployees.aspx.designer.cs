public partial class Schedules_SchedulesChangesBetweenEmployees
{
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDate;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::SelectionTree SelectionTree1;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee1;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit;
    protected global::SelectionTree SelectionTree2;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee1IdSchedule;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee1Schedule;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee2IdSchedule;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEmployee2Schedule;
}
