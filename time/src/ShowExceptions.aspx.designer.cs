public partial class Schedules_ShowExceptions
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    protected DevExpress.Web.ASPxImage PageHeaderImage;

    protected DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected DevExpress.Web.ASPxButton ASPxButtonConsult;

    protected DevExpress.Web.ASPxLabel ASPxLabel1;

    protected SelectionTree SelectionTree;

    protected DevExpress.Web.ASPxLabel ASPxLabel3;

    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;

    protected DevExpress.Web.ASPxLabel ASPxLabel2;

    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;

    protected DevExpress.Web.ASPxGridView gridExceptionList;

    protected GenericExport btnExport;
}
