public partial class ReportAccessDeviceHour
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ASPxButtonReport;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelDevices;

    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;

    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;

    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;

    protected global::DevExpress.Web.ASPxLabel ASPxLabelFilter;

    protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;

    protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
}
