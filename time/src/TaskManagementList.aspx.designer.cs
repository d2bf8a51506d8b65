public partial class TaskManagement_TaskManagementList
{
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonNew;
    protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDisable;
}
