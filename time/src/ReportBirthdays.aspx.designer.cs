public partial class ReportBirthdays
{
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
    protected global::DevExpress.Web.ASPxButton ASPxButtonReport;
    protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
}
