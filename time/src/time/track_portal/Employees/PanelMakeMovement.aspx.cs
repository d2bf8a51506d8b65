/*
 * Lets a signed-in employee record a manual clock movement from the browser: entry or exit of
 * work, or exit for and entry after a break, optionally with a GPS position, task code,
 * justification and telework flag. On the first GET only, Page_Load fills the task-code and reason
 * combo boxes and reads the employee's parameters to set the map drag flag and the send-position
 * checkbox. Client script then calls one of four static JSON web methods, and each hands a fixed
 * movement type to addMoviment. addMoviment takes the employee and user from the session object
 * "timeTrackLogic" and passes the movement to CheckMovementToAdd. It returns the marker
 * "SuccessAddMoviment", an error message, or "Error: " plus the exception text.
 */
using track.application.Helpers;
using track.application.Dtos.Helpers;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using DevExpress.Web;
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using time.track_portal;
using track.domain;
using track.domain.Helpers;
using track.domain.Entities;

namespace time.track_portal.Employees
{
    public partial class PanelMakeMovement : BasePageExtended
    {
        #region FIELDS

        /// <summary>
        /// Label success when add new movement
        /// </summary>
        protected string stringSuccessAddMoviment = "";

        /// <summary>
        /// Label error when add new movement
        /// </summary>
        protected string stringErrorAddMoviment = "";

        /// <summary>
        /// Label actual position of employee
        /// </summary>
        protected string stringActualPosition = "";

        /// <summary>
        /// Js variable, drag or not map
        /// </summary>
        protected string allowDrag = "true";

        #endregion FIELDS

        #region LOAD

        protected void Page_Load(object sender, EventArgs e)
        {
            // When access validation fails the method stops here, so no labels, combos or audit
            // entry are set up.
            if (!ValidateUserAccess()) return;
            // The protected string fields are ordinary members that are not kept between requests,
            // so they are refreshed on every request, postbacks and callbacks included, before the
            // markup renders them.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                // The audit entry, data binding and parameter reads below run only on the first
                // GET, not on postbacks or callbacks.
                AddViewPageAudit("AddMovementPanel", "");

                DataTable dt;

                // Any nonzero AllowAllTasks loads every task for the current user id; zero limits
                // the list to the tasks assigned to this employee.
                if(TimeTrackLogic.Logic.EmployeeDetails.Employee.AllowAllTasks != 0)
                {
                    dt = TimeTrackLogic.DbMethods.getAllTaskManagement("", false, AppIdentifiers.idUsers.ToString(), true, false, false);
                }
                else
                {
                    dt = TimeTrackLogic.DbMethods.GetEmployeesTaskManagement(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()); //Carregar tabela de projetos/utilizadores
                }

                
                dtTasks = dt; 

                // Verificar se existe um registo com o código "0". Caso não exista criar um registo "0 - Tempo" para o selecionar "Tempo" na todos movimentos

                if(dtTasks.Select("code = '0'").Length == 0) //Não existe o código 0
                {   // Create
                    DataRow dRow = dtTasks.NewRow();
                    dRow["codeName"] = "0 - " + Resx.Time;
                    dRow["code"] = "0";
                    // InsertAt 0 puts the added row first, so SelectedIndex = 0 below selects it.
                    // When a code "0" row already came from the query, index 0 is whatever row the
                    // query returned first.
                    dtTasks.Rows.InsertAt(dRow, 0);
                }
               
                ASPxComboBoxWorkCode.TextField = "codeName";
                ASPxComboBoxWorkCode.ValueField = "code";
                // A copy is bound, so later changes to dtTasks do not alter the combo's data
                // source.
                ASPxComboBoxWorkCode.DataSource = dtTasks.Copy();
                ASPxComboBoxWorkCode.DataBind();
                ASPxComboBoxWorkCode.SelectedIndex = 0;
                ASPxComboBoxMovimentsReasons.TextField = "Name";
                // Name serves as both text and value, so the selected reason's own text is what
                // the client reads.
                ASPxComboBoxMovimentsReasons.ValueField = "Name";
                ASPxComboBoxMovimentsReasons.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons;
                ASPxComboBoxMovimentsReasons.DataBind();

                EmployeeParameterSettings employeeParameters = Core.GetEmployeeParametersDto(EmployeeDetails.Employee);
                // The setting is turned into lowercase text for the script. The texts "0" and "1"
                // are mapped to JS literals below, and any other text, such as "true" or "false",
                // is used as it is.
                allowDrag = employeeParameters.AllowDrag.ToString().ToLower();
                if (allowDrag == "0")
                {
                    allowDrag = "false";
                }

                if (allowDrag == "1")
                {
                    allowDrag = "true";
                }

                // The box is forced on and disabled, so the employee cannot stop the position from
                // being sent.
                if (employeeParameters.NotAllowRemoveSendPosition == true)
                {
                    ASPxCheckBoxSendPosition.Checked = true;
                    ASPxCheckBoxSendPosition.Enabled = false;
                }
            }
        }

        #endregion

        #region LANGUAGE

        /// <summary>
        /// Load language resources
        /// </summary>
        private void loadLanguageResources()
        {
            ASPxCheckBoxSendPosition.Text = Resx.SendPosition;
            stringSuccessAddMoviment = Resx.SuccessfullyAddedMovement;
            stringErrorAddMoviment = Resx.ErrorAddingMovement;
            stringActualPosition = Resx.ActualPosition;
            ASPxLabelWorkCode.Text = Resx.TaskCode + ":";
            ASPxLabelJustification.Text = Resx.Justification + ":";
            ASPxLabelObservations.Text = Resx.Observations + ":";
            ASPxCheckBoxIsTelework.Text = Resx.Telework;
        }

        #endregion LANGUAGE

        #region WEBMETHOD

        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string BreakExit(string latitude, string longitude, string checkedValue, string workCodeIndex, string justification, string isTelework)
        {
            try
            {
                // Each web method catches its own exceptions and returns "Error: " plus the
                // message, so the client always gets a string back.
                return addMoviment(AppIdentifiers.idMovimentsTypeExitForBreak, latitude, longitude, checkedValue, workCodeIndex, justification, isTelework);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error in BreakExit WebMethod", ex);
                return "Error: " + ex.Message;
            }
        }

        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string BreakEntry(string latitude, string longitude, string checkedValue, string workCodeIndex, string justification, string isTelework)
        {
            try
            {
                return addMoviment(AppIdentifiers.idMovimentsTypeEntryAfterBreak, latitude, longitude, checkedValue, workCodeIndex, justification, isTelework);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error in BreakEntry WebMethod", ex);
                return "Error: " + ex.Message;
            }
        }

        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string ExitWork(string latitude, string longitude, string checkedValue, string workCodeIndex, string justification, string isTelework)
        {

            try
            {
                return addMoviment(AppIdentifiers.idMovimentsTypeExitWork, latitude, longitude, checkedValue, workCodeIndex, justification, isTelework);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error in ExitWork WebMethod", ex);
                return "Error: " + ex.Message;
            }
        }

        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public static string EntryWork(string latitude, string longitude, string checkedValue, string workCodeIndex, string justification, string isTelework)
        {


            try
            {
                AppLog.Log.Debug("Entry Work");
                return addMoviment(AppIdentifiers.idMovimentsTypeEntryWork, latitude, longitude, checkedValue, workCodeIndex, justification, isTelework);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error in EntryWork WebMethod", ex);
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Maps the raw client strings onto a movement request. It checks the HttpContext and
        /// session first, resolves the coordinates and the task code, and then delegates the
        /// checking and storing to CheckMovementToAdd. The type passed in may be replaced by a task
        /// start or stop type.
        /// </summary>
        private static string addMoviment(Guid idMovimentType, string latitudeFrom, string longitudeFrom, string checkedValue, string workCodeIndex, string justificationText = "", string isTelework = "false")
        {
            try
            {
                // Without a current request context there is no session to read, so the caller
                // gets the session-expired text.
                if (HttpContext.Current == null)
                {
                    AppLog.Log.Error("HttpContext.Current is null in addMoviment", null);
                    return Resx.SessionExpired;
                }

                double latitude = 0;
                double longitude = 0;

                // Coordinates are used only when checkedValue reads as true. With "false" both
                // stay 0 even if values were sent. Text that Convert.ToBoolean cannot parse
                // throws, and the catch below returns it as "Error: ...". Coordinate text that
                // cannot be parsed falls back to the given default of 0.
                if (!string.IsNullOrEmpty(checkedValue) && Convert.ToBoolean(checkedValue))
                {
                    if (!string.IsNullOrEmpty(latitudeFrom))
                    {
                        latitude = Conversions.GetDouble(latitudeFrom, 0);
                    }
                    if (!string.IsNullOrEmpty(longitudeFrom))
                    {
                        longitude = Conversions.GetDouble(longitudeFrom, 0);
                    }
                }

                string taskCode = "0";
                // A task code other than empty or "0" turns the movement into a task movement. For
                // example, EntryWork with code "12" becomes TaskStart. Any type that
                // IsEntryMovement does not class as an entry, such as BreakExit with "12", becomes
                // TaskStop.
                if (!string.IsNullOrEmpty(workCodeIndex) && workCodeIndex != "0")
                {
                    taskCode = workCodeIndex;
                    if (DomainLogicHelper.IsEntryMovement(idMovimentType))
                    {
                        idMovimentType = AppIdentifiers.idMovimentsTypeTaskStart;
                    }
                    else
                    {
                        idMovimentType = AppIdentifiers.idMovimentsTypeTaskStop;
                    }
                }

                if (string.IsNullOrEmpty(justificationText))
                {
                    // A null justification becomes empty, so a string is always passed on.
                    justificationText = "";
                }

                // Add null checks for all required objects
                TimeLogic.TimeTrack timeTrack = HttpContext.Current.Session["timeTrackLogic"] as TimeLogic.TimeTrack;
                // A missing session object, or one lacking Logic or EmployeeDetails, is reported
                // as an expired session rather than throwing.
                if (timeTrack == null || timeTrack.Logic == null || timeTrack.Logic.EmployeeDetails == null)
                {
                    AppLog.Log.Error("timeTrack is null in addMoviment", null);
                    return Resx.SessionExpired;
                }

                // Employee and user ids come from the session, the source is always Manual, and
                // the telework string is read by Conversions.GetBool.
                global::track.domain.Entities.ResultDto<global::track.domain.Entities.MovementDto> result = timeTrack.Logic.Core.CheckMovementToAdd(
                    timeTrack.Logic.EmployeeDetails.Employee.IdEmployees,
                    MovementSource.Manual,
                    null,
                    idMovimentType,
                    null,
                    "",
                    false,
                    true,
                    justificationText,
                    timeTrack.Logic.EmployeeDetails.User.IdUsers,
                    taskCode,
                    1,
                    null,
                    "",
                    0,
                    latitude, //GPS Position
                    longitude,
                    0,
                    true, "",
                    isTelework: Conversions.GetBool(isTelework));
                
                // On success the fixed marker string is returned; otherwise the result's own error
                // message is returned.
                return (result.Success ? "SuccessAddMoviment" : result.ErrorMessage);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error in addMoviment", ex);
                return "Error: " + ex.Message;
            }
        }

        #endregion WEBMETHOD
    }
}
