/*
 * Provides the shared page shell. It exposes localized confirmation texts (approve, delete,
 * refuse, yes/no, confirm/cancel) as public properties for the markup to read. On load it takes
 * the TimeTrack object stored in session and sets the Access, Nexus and Casulo brand literals to
 * the flags it carries. When the session holds no such object, loading stops at once. Any
 * exception raised while reading it is logged and not rethrown.
 */
using System;
using System.Web.UI.WebControls;
using TimeLogic;
using track.domain.Constants;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain;

public partial class Public : System.Web.UI.MasterPage
{
    public string ApproveQuestion
    {
        get { return Resx.WantApproveSelectedRecords; }
    }

    public string DeleteQuestion
    {
        get { return Resx.WantDeleteSelectedRecords; }
    }
    public string RefuseQuestion
    {
        get { return Resx.YouWillFailTheRequestForMissingIntendsToContinue; }
    }
    public string Yes
    {
        get { return Resx.Yes; }
    }

    public string No
    {
        get { return Resx.No; }
    }
    public string Confirm
    {
        get { return Resx.Confirm; }
    }

    public string Cancel
    {
        get { return Resx.Cancel; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session object the brand literals keep the visibility set in markup.
        if (Session["timeTrackLogic"] == null)
        {
            return;
        }
        try
        {
            TimeTrack timeTrackLogic = ((TimeTrack)Session["timeTrackLogic"]);
            LiteralBrandAccess.Visible = timeTrackLogic.AccessBrand;
            LiteralBrandNexus.Visible = timeTrackLogic.NexusBrand;
			LiteralBrandCasulo.Visible = timeTrackLogic.CasuloBrand;
            if (timeTrackLogic == null || timeTrackLogic.Logic == null || timeTrackLogic.Logic.EmployeeDetails == null || timeTrackLogic.Logic.EmployeeDetails.HeaderName == null || timeTrackLogic.FooterApplication == null)
            {
                return;
            }

            // InitializePage is reached only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                InitializePage();
            }
        }
        catch (Exception ex)
        {
            // The error is logged and the request carries on rendering the master page.
            AppLog.Log.Error("Erro ao carregar a MasterPage", ex);
        }
    }

    private void InitializePage()
    {
    }
}
