namespace time.track_portal.Employees
{
    public partial class PanelAddMoviments
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxButton ButtonSave;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelNumberText;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelNumber;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelNameText;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelName;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelDate;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelTime;

        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEdit;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelType;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxType;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelWorkCode;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxWorkCode;

        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxIsTelework;

        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxApproved;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelMovimentsReasons;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMovimentsReasons;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelJustification;

        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxJustification;
    }
}
