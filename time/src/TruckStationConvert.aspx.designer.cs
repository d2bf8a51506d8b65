public partial class TruckStationConvert
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployees;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelMonth;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditMonth;
    protected global::DevExpress.Web.ASPxGridView ASPxGridViewTruckStation;
    protected global::DevExpress.Web.ASPxButton ASPxButtonUnconvert;
    protected global::DevExpress.Web.ASPxButton ASPxButtonConvert;
    protected global::System.Web.UI.WebControls.HiddenField HiddenConvertConfirmMessage;
    protected global::System.Web.UI.WebControls.HiddenField HiddenUnconvertConfirmMessage;
}
