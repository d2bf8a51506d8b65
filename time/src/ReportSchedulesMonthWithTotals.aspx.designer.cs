public partial class ReportSchedulesMonthWithTotals
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ASPxButtonReport;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;

    protected global::SelectionTree SelectionTree;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelMonth;

    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;

    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

    protected global::GenericExport btnExport;
}
