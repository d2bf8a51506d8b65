namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacations
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxButton ButtonSave;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelNumberDaysActual;

        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditNumberDaysActual;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelOlder;

        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditOlder;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelCode;

        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCode;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelNotes;

        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxNotes;
    }
}
