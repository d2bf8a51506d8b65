public partial class WorkFlow_AprovVac
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonRecalc;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::GenericExport btnExport;
}
