public partial class ReturnCard
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelCardNumber;

    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCardNumber;

    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

    protected GenericExport btnExport;

    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDisableVisitor;

    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxRemoveFromDevice;

    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDisassociateVisitor;

    protected global::DevExpress.Web.ASPxButton ASPxButtonReturn;
}
