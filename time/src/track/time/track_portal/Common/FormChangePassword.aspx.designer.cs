namespace track.time.track_portal.Common
{
    public partial class FormChangePassword
    {
        protected global::DevExpress.Web.ASPxTextBox txtNewPassword1;

        protected global::DevExpress.Web.ASPxTextBox txtNewPassword2;

        protected global::DevExpress.Web.ASPxButton ButtonOk;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonPT;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonEN;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonFR;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonES;

        protected global::System.Web.UI.WebControls.Label LabelCopyright;
    }
}
