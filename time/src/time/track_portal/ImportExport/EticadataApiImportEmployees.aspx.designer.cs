namespace time.track_portal.ImportExport {
    
    
    public partial class EticadataApiImportEmployees {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ButtonImport;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelURLLogin;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxURLLogin;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelURLOpen;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxURLOpen;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelURLEmployees;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxURLEmployees;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelLogin;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxLogin;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelPassword;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxPassword;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelServer;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxServer;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelSystem;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxSystem;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelCompanyCode;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCompanyCode;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelExerciseCode;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxExerciseCode;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::DevExpress.Web.ASPxButton ButtonCreate;
    }
}
