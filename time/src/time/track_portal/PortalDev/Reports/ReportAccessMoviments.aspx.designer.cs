namespace time.track_portal.PortalDev.Reports
{
    public partial class ReportAccessMoviments
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::DevExpress.Web.ASPxButton ASPxButtonReport;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;

        protected SelectionTree SelectionTree;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel2;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;

        protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    }
}
