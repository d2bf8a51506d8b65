namespace time.track_portal.Employees
{
    public partial class PanelAddMovimentsMultipleEmployees
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxButton ButtonSave;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl employeeTree;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;

        protected SelectionTree SelectionTree;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelDateText;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelTime;

        protected global::DevExpress.Web.ASPxTimeEdit ASPxTimeEdit;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelType;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxType;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelWorkCode;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxWorkCode;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelMovimentsReasons;

        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMovimentsReasons;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelJustification;

        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxJustification;

        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxApproved;
    }
}
