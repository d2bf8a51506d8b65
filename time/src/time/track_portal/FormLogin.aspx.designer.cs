namespace time.track_portal
{
    public partial class FormLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl background;
        protected global::System.Web.UI.WebControls.Image BrandLogo;
        protected global::DevExpress.Web.ASPxTextBox txtBoxLogin1;
        protected global::DevExpress.Web.ASPxTextBox txtBoxPassword1;
        protected global::DevExpress.Web.ASPxImage imageClient;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxAccountID1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl domainDiv;
        protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxDomain;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loginManualDiv;
        protected global::System.Web.UI.WebControls.CheckBox CheckBoxLoginManual;
        protected global::DevExpress.Web.ASPxButton ButtonOk;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonPT;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonEN;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonFR;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonES;
        protected global::System.Web.UI.WebControls.Label LabelCopyright;
    }
}
