/*
 * Serves as the master page for popup windows. On each request with a TimeTrack object in session,
 * it shows or hides the three brand literals from that object's brand flags. On the first request
 * only, and only once the object's Logic, employee details, header name and footer application are
 * all set, it fills the confirmation-dialog literals with localized texts. Any error along the way
 * is logged, and the page still renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Popups : System.Web.UI.MasterPage
{
    protected SeoMeta SeoMeta;
    protected Literal LiteralBrandAccess;
    protected Literal LiteralBrandNexus;
    protected Literal LiteralBrandCasulo;
    protected Literal litApproveQuestion;
    protected Literal litDisapproveQuestion;
    protected Literal litDeleteQuestion;
    protected Literal litRefuseQuestion;
    protected Literal litYes;
    protected Literal litNo;
    protected Literal litConfirm;
    protected Literal litCancel;
    protected ContentPlaceHolder HeadContent;
    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected ContentPlaceHolder MainContent;

	/// <summary>
	/// Each of these properties reads its localized text from the resource class on every access;
	/// InitializePage copies them into the literals.
	/// </summary>
	public string ApproveQuestion
    {
        get { return track.resources.Resources.Localization.Resx.WantApproveSelectedRecords; }
    }

    public string DisapproveQuestion
    {
        get { return track.resources.Resources.Localization.Resx.AreYouSureYouWantToUnapproveTheSelectedRecords; }
    }

    public string DeleteQuestion
    {
        get { return track.resources.Resources.Localization.Resx.WantDeleteSelectedRecords; }
    }

    public string RefuseQuestion
    {
        get { return track.resources.Resources.Localization.Resx.YouWillFailTheRequestForMissingIntendsToContinue; }
    }

    public string Yes
    {
        get { return track.resources.Resources.Localization.Resx.Yes; }
    }

    public string No
    {
        get { return track.resources.Resources.Localization.Resx.No; }
    }

    public string Confirm
    {
        get { return track.resources.Resources.Localization.Resx.Confirm; }
    }

    public string Cancel
    {
        get { return track.resources.Resources.Localization.Resx.Cancel; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a "timeTrackLogic" session entry, the brand literals keep their markup defaults
        // and the dialog texts are not set here.
        if (Session["timeTrackLogic"] != null)
        {
            try
            {
                // The cast throws InvalidCastException if the session holds another type; the
                // catch below logs it.
                TimeLogic.TimeTrack logic = (TimeLogic.TimeTrack)Session["timeTrackLogic"];
                // Brand visibility is set on every request, postbacks included, ahead of the
                // nested checks.
                LiteralBrandAccess.Visible = logic.AccessBrand;
                LiteralBrandNexus.Visible = logic.NexusBrand;
                LiteralBrandCasulo.Visible = logic.CasuloBrand;
                // InitializePage runs only when Logic, EmployeeDetails, HeaderName and
                // FooterApplication are all non-null and the request is not a postback.
                if (logic != null && logic.Logic != null)
                {
                    if (logic.Logic.EmployeeDetails != null)
                    {
                        if (logic.Logic.EmployeeDetails.HeaderName != null)
                        {
                            if (logic.FooterApplication != null)
                            {
                                // Runs on the first request only; on postbacks the literals are
                                // not set again here.
                                if (!IsPostBack)
                                {
                                    InitializePage();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                track.infrastructure.logging.AppLog.Log.Error("Erro ao carregar a MasterPage", ex);
            }
        }
    }

    private void InitializePage()
    {
        litApproveQuestion.Text = ApproveQuestion;
        litDisapproveQuestion.Text = DisapproveQuestion;
        litDeleteQuestion.Text = DeleteQuestion;
        litRefuseQuestion.Text = RefuseQuestion;
        litYes.Text = Yes;
        litNo.Text = No;
        litConfirm.Text = Confirm;
        litCancel.Text = Cancel;
    }
}
