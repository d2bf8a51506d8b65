using DevExpress.Web;
using DevExpress.XtraReports.Web;

namespace EmployeeWeb.EmployeeManagement
{
    public partial class ReportVacationsOverall
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonReport;
        protected ASPxLabel ASPxLabel6;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelYear;
        protected ASPxComboBox ASPxComboBoxYear;
        protected ASPxLabel ASPxLabel1;
        protected ASPxComboBox ASPxComboBoxPeriod;
        protected ASPxLabel ASPxLabel4;
        protected ASPxComboBox ASPxComboBoxMonth;
        protected ASPxLabel ASPxLabelPeriodOption;
        protected ASPxComboBox ASPxComboBoxPeriodOption;
        protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    }
}
