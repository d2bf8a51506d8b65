public partial class Employees_EmployeeOvertimeSummaryDetails
{
    protected global::DevExpress.Web.ASPxGridView ASPxGridViewSequentialScales;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDeleteBreak;
    protected global::DevExpress.Web.ASPxButton ASPxButtonSave;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected global::SelectionTree SelectionTree;
}
