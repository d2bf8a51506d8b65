namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelAiSchedule
    {
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected global::DevExpress.Web.ASPxListBox ASPxListBoxDaysOfWeek;
        protected global::DevExpress.Web.ASPxListBox ASPxListBoxSchedule;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMinConsecutiveWorkDays;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxConsecutiveWorkDays;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxConsecutiveOffDays;
    }
}
