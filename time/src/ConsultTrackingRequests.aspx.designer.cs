public partial class ConsultTrackingRequests
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButton2;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSearchByOccurenceDate;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::GenericExport btnExport;
}
