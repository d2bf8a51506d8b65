/*
 * User control that reads the TimeTrack object stored in session under "timeTrackLogic". Its page
 * load does nothing.
 */
namespace time.track_portal
{
    using DevExpress.Web;
    using System;
    using System.Web.UI;
    using TimeLogic;

    public partial class Common_Loading : UserControl
    {
        public TimeTrack TimeTrackLogic
        {
            get
            {
                return (TimeTrack)Session["timeTrackLogic"];
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
