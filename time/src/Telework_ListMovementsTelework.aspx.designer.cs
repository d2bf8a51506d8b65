public partial class Telework_ListMovementsTelework
{
    protected global::DevExpress.Web.ASPxGridView gridList;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDep;
    protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
}
