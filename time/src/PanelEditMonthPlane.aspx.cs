/*
 * Shows the monthly work schedule profiles in a grid and lets the user create, edit or delete
 * them. Page_Load checks read access, loads localized texts, records a view audit only on the
 * first request and rebinds the grid on every request. The new and edit handlers store a profile
 * id in IdProfile and register a startup script that calls showPanel on the client. Delete removes
 * the profile through CrudService and then updates the cached profile lists before rebinding.
 */
using DataLayer;
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.infrastructure.logging;

public class PanelEditMonthPlane : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxButton ASPxButtonRefreshProfile;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;

    #region Methods Page/Actions/Buttons


    /// <summary>
    /// If the access check fails the method returns before anything is bound. Any exception is
    /// logged and not rethrown, so the page still renders.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalScalesRead))
                return;

            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("MonthlyPlan", "");
            }
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }

    }

    private void loadLanguageResources()
    {
        ConfigureGridResources(ASPxGridView1, 
                               AppIdentifiers.idFunctionstimetrackPortalScalesUpdate, // pode editar as escalas mensais
                               AppIdentifiers.idFunctionstimetrackPortalScalesUpdate); // pode editar as escalas mensais


        ButtonNew.Text = track.resources.Resources.Localization.Resx.New;
        // ASP.NET runs Page_Load before control event handlers, so these public strings are
        // already set when any handler below runs.
        delete = track.resources.Resources.Localization.Resx.DeleteQuestion;
        yes = track.resources.Resources.Localization.Resx.Confirm;
        no = track.resources.Resources.Localization.Resx.Cancel;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ProfileWithoutSystemList;
        ASPxGridView1.DataBind();
    }

    public string delete;
    public string yes;
    public string no;
    protected string textMoviments = "Escalas Mensais";
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // The string -1 takes the place of a real profile id, while the edit handler stores the
        // clicked row's id; both open the same client panel.
        IdProfile = "-1";
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel",
            "showPanel();", true);
    }
    protected void ImageEditProfile_Command(object sender, CommandEventArgs e)
    {
        IdProfile = e.CommandArgument.ToString();
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel",
            "showPanel();", true);
    }
    protected void ImageDeletePlane_Command(object sender, CommandEventArgs e)
    {
        // Only the first ';'-separated part is used. If it is not a valid Guid, the constructor
        // throws and the error is logged. If no profile matches, nothing happens and no alert is
        // shown.
        var args = e.CommandArgument.ToString().Split(';');
        try
        {
            var idProfile = new Guid(args[0]);
            var profile = TimeTrackLogic.Logic.EmployeeDetails.ProfileList.FirstOrDefault(x => x.IdProfile == idProfile);
            if (profile != null)
            {
                if (TimeTrackLogic.Logic.CrudService.Delete<track.domain.Entities.ProfileDto>(profile.IdProfile))
                {

                    // After a successful delete, both cached lists are pruned and dependent data
                    // is refreshed, so the grid rebinds without the removed row.
                    TimeTrackLogic.Logic.EmployeeDetails.ProfileList.Remove(profile);
                    TimeTrackLogic.Logic.AuxiliarTables.Profiles.RemoveAll(x => x.IdProfile == profile.IdProfile);
                    RefreshEmployeesDepartmentsData(true);
                    BindGridView();
                }
                else
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.TheMonthlyWorkScheduleCannotBeEliminatedBecauseItIsBeingUsed, "Error");
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete scale: " + args[0], ex);
        }
    }

    /// <summary>
    /// Page_Load already rebinds on every postback, so this click ends up binding the grid a second
    /// time.
    /// </summary>
    protected void ASPxButtonRefreshProfile_Click(object sender, EventArgs e)
    {
        BindGridView();
    }

    #endregion
}
