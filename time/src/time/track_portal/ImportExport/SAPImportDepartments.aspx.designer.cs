namespace time.track_portal.ImportExport
{
    public partial class SAPImportDepartments
    {
        protected global::System.Web.UI.WebControls.FileUpload FileUploadDocument;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ButtonUploadDocument;
        protected global::DevExpress.Web.ASPxButton ButtonImport;
        protected global::DevExpress.Web.ASPxLabel Label1;
    }
}
