/*
 * Serves the AI chat page: a popup query flag selects the popup master page, and after the access
 * check the signed-in employee's id, name and photo URL are held in protected fields for the
 * markup.
 */
using DevExpress.Web;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.domain.Entities;

public partial class ChatAI : BasePageExtended
{
    protected Guid CurrentUserId;
    protected string CurrentUserName;
    protected string CurrentUserPhoto;

    /// <summary>
    /// MasterPageFile can only be changed during PreInit, so the popup choice is made here rather
    /// than in Page_Load.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["popup"] == "true")
            MasterPageFile = "~/MasterPages/Popups.master";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
            return;

        CurrentUserId = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
        CurrentUserName = TimeTrackLogic.Logic.EmployeeDetails.Employee.Name;
        CurrentUserPhoto = TimeTrackLogic.GetEmployeePhotoUrl(TimeTrackLogic.Logic.EmployeeDetails.Employee);
    }
}
