public partial class EmployeeList
{
    protected global::DevExpress.Web.ASPxButton ASPxButtonNew;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDepartment;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDisable;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::SelectionTree SelectionTree;
}
