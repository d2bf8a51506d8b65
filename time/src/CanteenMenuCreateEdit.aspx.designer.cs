public partial class CanteenMenuCreateEdit
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonBack;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelStartTime;
    protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditStartTime;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEndTime;
    protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEditEndTime;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDayOfWeekUntilAllowReservation;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxDayOfWeekUntilAllowReservation;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxReservationsNeedToBeInWeekBefore;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckonlyOnePlateType;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxallowSelectIndividualPlates;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelMinNumberDaysToMakeReservation;
    protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMinNumberDaysToMakeReservation;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelMinNumberOfDaysToCancel;
    protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMinNumberOfDaysToCancel;
}
