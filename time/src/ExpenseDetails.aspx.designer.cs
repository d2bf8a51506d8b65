public partial class ExpenseDetails
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ButtonBack;

    protected global::DevExpress.Web.ASPxButton ButtonSave;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee;

    protected global::SelectionTree SelectionTree;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelValue;

    protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditRequestedValue;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelExpenseTypes;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxExpenseTypes;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelRequestDate;

    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditRequestDate;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelDescription;

    protected global::DevExpress.Web.ASPxMemo ASPxMemoDescription;

    protected global::System.Web.UI.WebControls.Label LabelFiles;

    protected global::DevExpress.Web.ASPxGridView ASPxGridViewExpenseAttachments;

    protected global::DevExpress.Web.ASPxUploadControl UploadControl;
}
