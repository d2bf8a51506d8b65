namespace time.track_portal
{
    using System.Web.UI;

    public partial class Common_Loading
    {
        protected UpdateProgress UpdateProgressPage;
    }
}
