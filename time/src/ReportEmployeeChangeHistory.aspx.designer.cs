public partial class ReportEmployeeChangeHistory
{
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected global::DevExpress.Web.ASPxButton ASPxButtonReport;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
}
