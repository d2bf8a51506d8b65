public partial class TaskManagement_TaskManagementMovements
{
    protected global::DevExpress.Web.ASPxButton ASPxButtonNew;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel6;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelMonth;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
}
