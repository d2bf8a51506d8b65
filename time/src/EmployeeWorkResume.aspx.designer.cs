public partial class EmployeeWorkResume
{
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartamento;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelYear;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel000;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxYear;
    protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMonth;
}
