public partial class ScheduleList
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    protected DevExpress.Web.ASPxImage PageHeaderImage;

    protected DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected DevExpress.Web.ASPxButton ButtonNew;

    protected DevExpress.Web.ASPxGridView ASPxGridView1;

    protected DevExpress.Web.GridViewCommandColumnCustomButton editButton;

    protected DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;

    protected GenericExport btnExport;
}
