/*
 * Drives a form for creating or editing one canteen menu. After the canteen licence check,
 * Page_Load reads the menu id from the query string on every request. On the first request only,
 * it also fills the weekday list, resets both time editors and, when an id is present, loads the
 * stored menu through BindDetails. The save handler validates the form, then calls AddCanteenMenu
 * when the id is "-1" or EditCanteenMenu otherwise, and reports the outcome in an alert.
 */
using System;
using System.Data;
using DevExpress.Web;
using track.application.Dtos.Helpers;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain.Entities;

public partial class CanteenMenuCreateEdit : BasePageExtended
{
    #region Global Variables

    /// <summary>
    /// The marker "-1" means a new menu. Each request gets a new page instance starting with this
    /// value, so Page_Load must read the query string again before any button handler uses it.
    /// </summary>
    public string id = "-1";

    #endregion

    #region Default

    #region Page Load

    protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
            // Stops the whole load, including reading the id, when the user may not use the
            // canteen module.
            if (!ValidateUserAccess(module: TimeTrackLogic?.fLicence?.ModuleCanteen))
            {
                return;
            }
            #region Load id

            try
            {
                // Read on postbacks too, because the save handler chooses between add and edit
                // from this field.
                if (Request.QueryString["id"] != null) id = Request.QueryString["id"].ToString();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error getting id to add data to form: ", ex);
                // Falling back to "-1" turns the page into a create form instead of an edit of an
                // unknown record.
                id = "-1";
            }

                #endregion

                loadLanguageResources();

                // Controls are seeded only on the first request, so values the user has typed
                // survive postbacks and callbacks.
                if (IsCallback == false && IsPostBack == false)
                {
                AddViewPageAudit("Menu");
                
                ASPxComboBoxDayOfWeekUntilAllowReservation.DataSource = WeekDayDto.GetData();
                ASPxComboBoxDayOfWeekUntilAllowReservation.DataBind();
                
                // Both editors start at midnight of today, and only a stored menu loaded by
                // BindDetails replaces them.
                ASPxTimeEditStartTime.DateTime = System.DateTime.Now.Date;
                ASPxTimeEditEndTime.DateTime = System.DateTime.Now.Date;
                
                if (id != "-1") BindDetails(id);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(ex.Message, ex);
            }
        }

    private void BindDetails(string id)
        {
            // Only the first returned row is used; a null or empty result leaves the form with its
            // defaults.
            dtCanteenMenuCreateEdit = TimeTrackLogic.DbMethods.GetCanteenMenu(id);

            if (dtCanteenMenuCreateEdit != null && dtCanteenMenuCreateEdit.Rows.Count > 0)
            {
                // Each audit text is the localized Nationality resource for one language (PT, EN,
                // FR, ES) followed by the menu name, giving four descriptions for the read audit.
                var ptDesc = string.Format(Shared.Rm_GetString("Nationality", "PT") + " {0}", dtCanteenMenuCreateEdit.Rows[0]["name"]);
                var enDesc = string.Format(Shared.Rm_GetString("Nationality", "EN") + " {0}", dtCanteenMenuCreateEdit.Rows[0]["name"]);
                var frDesc = string.Format(Shared.Rm_GetString("Nationality", "FR") + " {0}", dtCanteenMenuCreateEdit.Rows[0]["name"]);
                var spDesc = string.Format(Shared.Rm_GetString("Nationality", "ES") + " {0}", dtCanteenMenuCreateEdit.Rows[0]["name"]);

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeRead, ptDesc, enDesc, frDesc, spDesc, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                
                ASPxTextBoxName.Text = dtCanteenMenuCreateEdit.Rows[0]["name"].ToString();
                // These conversions throw on null or DBNull columns; the exception ends the bind
                // and is logged by the catch in Page_Load.
                ASPxCheckonlyOnePlateType.Checked = Convert.ToBoolean(dtCanteenMenuCreateEdit.Rows[0]["onlyOnePlateType"]);
                ASPxCheckBoxallowSelectIndividualPlates.Checked = Convert.ToBoolean(dtCanteenMenuCreateEdit.Rows[0]["allowSelectIndividualPlates"]);
                ASPxTimeEditStartTime.DateTime = Convert.ToDateTime(dtCanteenMenuCreateEdit.Rows[0]["startTime"]);
                ASPxTimeEditEndTime.DateTime = Convert.ToDateTime(dtCanteenMenuCreateEdit.Rows[0]["endTime"]);
                ASPxCheckBoxReservationsNeedToBeInWeekBefore.Checked = Convert.ToBoolean(dtCanteenMenuCreateEdit.Rows[0]["reservationsNeedToBeInWeekBefore"]);
                ASPxSpinEditMinNumberDaysToMakeReservation.Value = Convert.ToInt32(dtCanteenMenuCreateEdit.Rows[0]["minNumberDaysToMakeReservation"]);
                ASPxSpinEditMinNumberOfDaysToCancel.Value = Convert.ToInt32(dtCanteenMenuCreateEdit.Rows[0]["minNumberOfDaysToCancel"]);
                // Set as text, so it selects an item only when it matches an item value of the
                // WeekDayDto list bound in Page_Load.
                ASPxComboBoxDayOfWeekUntilAllowReservation.Value = dtCanteenMenuCreateEdit.Rows[0]["dayOfWeekUntilAllowReservation"].ToString();
            }
        }

    #endregion

    #region Load Resources

    private void loadLanguageResources()
        {
        UpdateBreadcrumbText(Resx.Canteen, "Menu");
        SetActiveMenuItems("ParentCanteen", "CanteenMenu");

            PageHeaderLabel.Text = "Menu";

        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Return;
    }

    #endregion

    #endregion

    #region Buttons

    #region Add

    protected void ButtonAdd_Click(object sender, EventArgs e)
        {
        // Only an exactly empty name is rejected.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
            return;
        }
        
        // Saved whenever no weekday is selected. For example, with the week-before option off and
        // the list untouched, 1 is stored.
        int dayOfWeekUntilAllowReservation = 1;
        // A weekday is required only when reservations must be made in the week before.
        if (ASPxCheckBoxReservationsNeedToBeInWeekBefore.Checked && ASPxComboBoxDayOfWeekUntilAllowReservation.SelectedItem == null)
        {
             ShowAlertBox("Tem de escolher um dia da semana!", "Warning", "");
            return;
        }
        // A selected weekday is saved even when the week-before option is off.
        if (ASPxComboBoxDayOfWeekUntilAllowReservation.SelectedItem != null) dayOfWeekUntilAllowReservation = Convert.ToInt32(ASPxComboBoxDayOfWeekUntilAllowReservation.SelectedItem.Value);
        
        if (id == "-1")
        {
            // A result of zero or more counts as success; any negative result shows the error
            // alert.
            if (TimeTrackLogic.DbMethods.AddCanteenMenu(ASPxTextBoxName.Text, ASPxCheckonlyOnePlateType.Checked, ASPxCheckBoxallowSelectIndividualPlates.Checked, ASPxTimeEditStartTime.DateTime, ASPxTimeEditEndTime.DateTime, ASPxCheckBoxReservationsNeedToBeInWeekBefore.Checked, dayOfWeekUntilAllowReservation, Convert.ToInt32(ASPxSpinEditMinNumberDaysToMakeReservation.Value), Convert.ToInt32(ASPxSpinEditMinNumberOfDaysToCancel.Value)) >= 0)
            {
                ShowAlertBox("Menu adicionado com sucesso!", "Success", "");
                // Only the name is cleared, so the other settings stay in place for entering a
                // further menu on the same page.
                ASPxTextBoxName.Text = "";
            }
            else
            {
                ShowAlertBox("Erro ao adicionar Menu!", "Error", "");
            }
        }
        else
        {
            if (TimeTrackLogic.DbMethods.EditCanteenMenu(id, ASPxTextBoxName.Text, ASPxCheckonlyOnePlateType.Checked, ASPxCheckBoxallowSelectIndividualPlates.Checked, ASPxTimeEditStartTime.DateTime, ASPxTimeEditEndTime.DateTime, ASPxCheckBoxReservationsNeedToBeInWeekBefore.Checked, dayOfWeekUntilAllowReservation, Convert.ToInt32(ASPxSpinEditMinNumberDaysToMakeReservation.Value), Convert.ToInt32(ASPxSpinEditMinNumberOfDaysToCancel.Value)) >= 0)
            {
                // Unlike the add path, a successful edit passes the list page to the alert instead
                // of an empty target.
                ShowAlertBox("Menu editado com sucesso!", "Success", "CanteenMenuList.aspx");
            }
            else
            {
                ShowAlertBox("Erro ao editar Menu!", "Error", "");
            }
        }
        }

    #endregion

    #region Back

    protected void ButtonBack_Click(object sender, EventArgs e)
        {
        this.Page.Response.Redirect("~/Canteen/CanteenMenuList.aspx");
    }

    #endregion

    #endregion
}
