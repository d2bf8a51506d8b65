namespace time.track_portal.TaskManagement
{
    using time.track_portal;

    public partial class TaskManagement_Sectors
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::DevExpress.Web.ASPxButton ButtonNew;

        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

        protected global::DevExpress.Web.GridViewCommandColumnCustomButton editButton;

        protected GenericExport btnExport;
    }
}
