using DevExpress.Web;
using DevExpress.XtraReports.Web;

namespace EmployeeWeb.EmployeeManagement
{
    public partial class ReportVacationsResume
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonReport;
        protected ASPxLabel ASPxLabel1;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelYear;
        protected ASPxComboBox ASPxComboBoxYear;
        protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    }
}
