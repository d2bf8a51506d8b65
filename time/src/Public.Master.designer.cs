public partial class Public
{
    protected SeoMeta SeoMeta;

    protected global::System.Web.UI.WebControls.Literal LiteralBrandAccess;

    protected global::System.Web.UI.WebControls.Literal LiteralBrandNexus;

    protected global::System.Web.UI.WebControls.Literal LiteralBrandCasulo;

    protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
}
