namespace time.track_portal.ImportExport
{
    public partial class TalentiaApiExportMovements
    {
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::DevExpress.Web.ASPxButton ButtonImport;
        protected global::DevExpress.Web.ASPxButton ButtonCreate;
        protected global::SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxLogin;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxPassword;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxWS;
    }
}
