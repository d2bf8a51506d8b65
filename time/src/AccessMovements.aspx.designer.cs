public partial class AccessMovements
{
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
}
