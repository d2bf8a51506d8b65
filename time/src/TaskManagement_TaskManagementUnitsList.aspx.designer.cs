public partial class TaskManagement_TaskManagementUnitsList
{
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
}
