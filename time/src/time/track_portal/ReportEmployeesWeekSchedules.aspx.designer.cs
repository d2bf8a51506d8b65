namespace time.track_portal
{

    public partial class ReportEmployeesWeekSchedules
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;

        protected DevExpress.Web.ASPxImage PageHeaderImage;

        protected DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected DevExpress.Web.ASPxButton ASPxButtonReport;

        protected DevExpress.Web.ASPxLabel ASPxLabelDepartment;

        protected SelectionTree SelectionTree;

        protected DevExpress.Web.ASPxLabel ASPxLabelYear;

        protected DevExpress.Web.ASPxComboBox ASPxComboBoxYear;

        protected DevExpress.Web.ASPxLabel ASPxLabelMonth;

        protected DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;

        protected DevExpress.Web.ASPxLabel ASPxLabelWeek;

        protected DevExpress.Web.ASPxComboBox ASPxComboBoxWeek;

        protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    }
}
