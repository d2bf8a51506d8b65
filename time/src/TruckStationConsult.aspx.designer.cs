public partial class TruckStationConsult
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelMonthFrom;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditMonthFrom;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelMonthTo;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditMonthTo;
    protected global::DevExpress.Web.ASPxGridView ASPxGridViewTruckStation;
}
