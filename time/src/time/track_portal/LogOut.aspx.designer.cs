namespace time.track_portal
{
    using System.Web.UI.HtmlControls;

    public partial class LogOut
    {
        protected HtmlForm Form1;
    }
}
