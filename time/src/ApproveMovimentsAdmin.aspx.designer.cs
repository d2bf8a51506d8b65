public partial class ApproveMovimentsAdmin
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ASPxButtonNew;

    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;

    protected global::SelectionTree SelectionTree;

    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

    protected global::GenericExport btnExport;

    protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;

    protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
}
