public partial class TimeZoneScheduleList
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ButtonNew;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton seeButton;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton gridEditButton;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected global::GenericExport btnExport;
}
