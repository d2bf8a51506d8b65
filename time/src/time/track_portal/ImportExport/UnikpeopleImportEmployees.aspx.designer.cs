namespace time.track_portal.ImportExport
{
    public partial class UnikpeopleImportEmployees
    {
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxBaseUrl;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxAuthCode;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxLogin;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxPassword;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxEntityCode;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::DevExpress.Web.ASPxButton ButtonConsult;
        protected global::DevExpress.Web.ASPxButton ButtonImport;
    }
}
