
namespace time.track.Portal
{
    public partial class TaskManagementMovementsValidation
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::DevExpress.Web.ASPxButton ASPxButton2;

        protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;

        protected SelectionTree SelectionTree;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel2;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;

        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

        protected GenericExport btnExport;

        protected global::DevExpress.Web.ASPxButton ASPxButtonApproveSelected;

        protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteSelected;
    }
}
