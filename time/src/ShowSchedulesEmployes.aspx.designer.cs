public partial class ShowSchedulesEmployes
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    protected DevExpress.Web.ASPxImage PageHeaderImage;

    protected DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected DevExpress.Web.ASPxButton ASPxButtonConsult;

    protected DevExpress.Web.ASPxLabel ASPxLabelSchedule;

    protected DevExpress.Web.ASPxComboBox ASPxComboBoxSchedules;

    protected DevExpress.Web.ASPxLabel ASPxLabelDate;

    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit;

    protected DevExpress.Web.ASPxGridView ASPxGridView1;

    protected GenericExport btnExport;
}
