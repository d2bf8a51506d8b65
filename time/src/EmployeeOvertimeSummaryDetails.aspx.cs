/*
 * Backs a page where a user picks employees and a date range, loads their overtime records into an
 * in-memory table, edits approval, compensation, basis and notes in a grid, and saves the changes
 * back. The consult button fills workRes2 from the database, and each later postback or callback
 * rebinds the grid to that same table. Row edits and the select-all toggle change only workRes2.
 * The save button compares each row with its stored record, writes a four-language audit entry,
 * may route new approvals through the approval workflow, and then updates the record.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track;
using track.application;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

public partial class Employees_EmployeeOvertimeSummaryDetails : BasePageExtended
{
    /// <summary>
    /// Runs on every request; loading stops at once if the user lacks access to this function, so
    /// none of the grid setup happens.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalOvertimeSummaryDetails)) { return; }

        // Labels and grid resources are set on every request, not only the first.
        loadLanguageResources();

        // Only the first GET audits the view and builds the empty table. Postbacks and callbacks
        // rebind the grid to workRes2 so that row events and button handlers see the rows loaded
        // by the last consult.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DetailsOvertimeSummary", "");

            LoadInitialData();
        }
        else
        {
            ASPxGridViewSequentialScales.DataSource = workRes2;
            ASPxGridViewSequentialScales.DataBind();
        }
    }

    /// <summary>
    /// Sets the breadcrumb, active menu entries, grid resources and every label and button caption
    /// from the current culture's resources.
    /// </summary>
    private void loadLanguageResources()
    {
        //Define Breadcrumb
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.OvertimeSummary);
        SetActiveMenuItems("ParentTime", "Details");

        ConfigureGridResources(ASPxGridViewSequentialScales);

        PageHeaderLabel.Text = Resources.Localization.Resx.OvertimeSummary;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;

        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonDeleteBreak.Text = Resources.Localization.Resx.SelectClearAll;
        ASPxButtonSave.Text = Resources.Localization.Resx.Save;
    }

    /// <summary>
    /// Defines the 14-column schema of workRes2. Column order must match the positional values
    /// passed to Rows.Add in ButtonRefreshData_Click, because rows are added by position, not by
    /// name.
    /// </summary>
    void LoadInitialData()
    {

        workRes2 = new DataTable();
        workRes2.Columns.Add("idEmployee", typeof(string));
        workRes2.Columns.Add("idWorkResume", typeof(string));
        workRes2.Columns.Add("idWorkResumeExtraHours", typeof(string));
        workRes2.Columns.Add("number", typeof(string));
        workRes2.Columns.Add("name", typeof(string));
        workRes2.Columns.Add("depName", typeof(string));
        // The period start and end are stored as DateTime. The grid row match in RowUpdating
        // compares their ToString forms with the edited values.
        workRes2.Columns.Add("extraStart", typeof(DateTime));
        workRes2.Columns.Add("extraEnd", typeof(DateTime));
        // Holds overtime as formatted text, not minutes. The save handler splits it on ':' to
        // rebuild a time value.
        workRes2.Columns.Add("extraHours", typeof(string));
        workRes2.Columns.Add("extraHoursApproved", typeof(bool));
        workRes2.Columns.Add("compensation", typeof(string));
        workRes2.Columns.Add("fundament", typeof(string));
        workRes2.Columns.Add("validationObs", typeof(string));
        workRes2.Columns.Add("closed", typeof(bool));

        // Restores the last used date range from the shared EmployeeDetails state, which
        // ButtonRefreshData_Click writes on each consult.
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // Starts the select-all toggle at true, so the first click of the select/clear button
        // approves every row.
        selectAll2 = true;

    }

    /// <summary>
    /// Sets extraHoursApproved on every row of workRes2 to the current selectAll2 value, then flips
    /// the flag, so clicks alternate between select all and clear all. Only the in-memory table
    /// changes; nothing is stored until Save.
    /// </summary>
    protected void ButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            for (Int32 ik = 0; ik < workRes2.Rows.Count; ik++)
            {
                workRes2.Rows[ik]["extraHoursApproved"] = selectAll2;

                var aa = workRes2.Rows[ik]["extraHours"].ToString();
                var bb = aa.Split(':');

                // For the text "02:30", bb is ["02","30"], so this gives 02:30:30 and the next
                // assignment replaces it with 02:30:00 on 1 January 1800. The result is not read
                // after the loop.
                DateTime extraHours = new DateTime(1800, 1, 1, Convert.ToInt32(bb[0]), Convert.ToInt32(bb[1]), Convert.ToInt32(bb[1]), 0);
                if (bb.Length > 1)
                {
                    extraHours = new DateTime(1800, 1, 1, Convert.ToInt32(bb[0]), Convert.ToInt32(bb[1]), 0);
                }
            }
            // Flipped after the loop so every row in one click gets the same value.
            selectAll2 = !selectAll2;


            // Rebinds so the grid shows the new check states.
            ASPxGridViewSequentialScales.DataSource = workRes2;
            ASPxGridViewSequentialScales.DataBind();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error: " + ex.Message, ex);
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("ScheduleSequenceList.aspx");
    }

    /// <summary>
    /// Runs a consult. It saves the date range for later visits, audits the query in four
    /// languages, reloads workRes2 from the database for the selected employees, and rebinds the
    /// grid.
    /// </summary>
    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // Each audit text is formatted from the same resource key in a fixed language, so the log
        // entry reads the same whatever the user's current culture.
        string portugueseAudit = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("OvertimeSummary", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string englishAudit = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("OvertimeSummary", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string frenchAudit = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("OvertimeSummary", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string spanishAudit = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("OvertimeSummary", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        // The audit is written before the employee selection is checked, so a consult with no
        // employee selected is still logged.
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, portugueseAudit, englishAudit, frenchAudit, spanishAudit, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        try
        {
            if (workRes2 != null)
            {
                // Clears the old rows but keeps the column schema built in LoadInitialData, so the
                // Rows.Add calls below still line up.
                workRes2.Rows.Clear();
            }

            Guid stringEmployee = AppIdentifiers.idEmployee;

            //Create new data table for filling in with the selected employees.
            System.Data.DataTable selectedEmployeeTable = new System.Data.DataTable();
            selectedEmployeeTable.Columns.Add(new DataColumn("idEmployees", typeof(String)));
            selectedEmployeeTable.Columns.Add(new DataColumn("number", typeof(Int32)));
            selectedEmployeeTable.Columns.Add(new DataColumn("name", typeof(String)));
            selectedEmployeeTable.Columns.Add(new DataColumn("department", typeof(String)));

            //Get selected employees and add them to the previously defined table.
            List<track.application.Dtos.Aggregates.EmployeeReportDto> selectedIds = SelectionTree.GetSelectedNodesReport();
            // Builds a comma-separated list of quoted ids for the query. For ids A and B it
            // produces 'A', 'B'.
            string selectedEmployeesAdd = string.Join(", ", selectedIds.Select(x => string.Format("'{0}'", x.IdEmployees)));

            // Filled only so that an empty selection can be detected before querying.
            foreach (var node in selectedIds)
            {
                selectedEmployeeTable.Rows.Add(node.IdEmployees.ToString(), node.Number, node.Name, node.DepartmentName);
            }

            // With no employee selected, the user gets a warning and the grid is not rebound.
            // Because workRes2 was already cleared, the next postback shows an empty grid.
            if (selectedEmployeeTable.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            //Get Employees for all the selection.
            DataTable table = TimeTrackLogic.DbMethods.GetWorkResumeExtraHoursDetails(selectedEmployeesAdd, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), false);

            stringEmployee = AppIdentifiers.idEmployee;
            string employeeIdentifier = stringEmployee.ToString();
            // Copies each result row into workRes2, renaming emplName to name.
            foreach (DataRow rowE in table.Rows)
            {
                string idEmployee = rowE["idEmployee"].ToString();
                string idWorkResume = rowE["idWorkResume"].ToString();
                string idWorkResumeExtraHours = rowE["idWorkResumeExtraHours"].ToString();
                DateTime extraStart = Convert.ToDateTime(rowE["extraStart"]);
                DateTime extraEnd = Convert.ToDateTime(rowE["extraEnd"]);
                int number = Convert.ToInt32(rowE["number"]);
                string emplName = rowE["emplName"].ToString();
                string depName = rowE["depName"].ToString();
                bool extraHoursApproved = Convert.ToBoolean(rowE["extraHoursApproved"]);
                // HoursExtra holds minutes. For example, 150 becomes TimeSpan 2:30 before it is
                // formatted as text for the extraHours column.
                int extraHours = Convert.ToInt32(rowE["HoursExtra"]);
                string compensation = rowE["compensation"].ToString();
                string fundament = rowE["fundament"].ToString();
                string validationObs = rowE["validationObs"].ToString();

                // A null or unreadable closed value becomes false, so such rows stay editable at
                // save time.
                workRes2.Rows.Add(idEmployee, idWorkResume, idWorkResumeExtraHours, number, emplName, depName, extraStart, extraEnd, track.application.Helpers.DateTimeHelper.TimeSpanToHourFormat(TimeSpan.FromMinutes(extraHours)), extraHoursApproved, compensation, fundament, validationObs, track.domain.Helpers.Conversions.GetBool(rowE["closed"], false));
            }

            ASPxGridViewSequentialScales.DataSource = workRes2;
            ASPxGridViewSequentialScales.DataBind();

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Stops the grid from writing to its data source and ends edit mode. The edited values are
    /// copied into workRes2 instead, and Save persists them later.
    /// </summary>
    protected void ASPxGridViewSequentialScales_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        ASPxGridViewSequentialScales.CancelEdit();
        e.Cancel = true;
        // Rows have no key match here. A row matches when number, name, start, end and overtime
        // text all equal the edited values as strings. Every matching row is updated, so two
        // identical rows both take the edit.
        for (int a = 0; a < workRes2.Rows.Count; a++)
        {
            if (workRes2.Rows[a]["number"].ToString() == e.NewValues["number"].ToString() &&
                    workRes2.Rows[a]["name"].ToString() == e.NewValues["name"].ToString() &&
                    workRes2.Rows[a]["extraStart"].ToString() == e.NewValues["extraStart"].ToString() &&
                    workRes2.Rows[a]["extraEnd"].ToString() == e.NewValues["extraEnd"].ToString() &&
                    workRes2.Rows[a]["extraHours"].ToString() == e.NewValues["extraHours"].ToString())
            {
                // Approval is converted from the editor value. The three text fields map null to
                // an empty string so the save comparison sees "" and not null.
                workRes2.Rows[a]["extraHoursApproved"] = Convert.ToBoolean(e.NewValues["extraHoursApproved"]);

                if (e.NewValues["compensation"] == null)
                {
                    workRes2.Rows[a]["compensation"] = "";
                }
                else
                {
                    workRes2.Rows[a]["compensation"] = e.NewValues["compensation"].ToString();
                }

                if (e.NewValues["fundament"] == null)
                {
                    workRes2.Rows[a]["fundament"] = "";
                }
                else
                {
                    workRes2.Rows[a]["fundament"] = e.NewValues["fundament"].ToString();
                }

                if (e.NewValues["validationObs"] == null)
                {
                    workRes2.Rows[a]["validationObs"] = "";
                }
                else
                {
                    workRes2.Rows[a]["validationObs"] = e.NewValues["validationObs"].ToString();
                }

            }
        }
    }

    /// <summary>
    /// Saves every row of workRes2, not only the edited ones. Closed rows show a warning and are
    /// skipped. Open rows are compared with their stored record, audited, possibly sent for
    /// approval, and updated. The success alert appears after the loop even if some rows were
    /// closed.
    /// </summary>
    protected void ASPxButtonSave_Click(object sender, EventArgs e)
    {
        try
        {
            for (Int32 i = 0; i < workRes2.Rows.Count; i++)
            {
                // Closed means the day was already validated. The warning is shown once per closed
                // row, and the loop goes on to the next row.
                if (track.domain.Helpers.Conversions.GetBool(workRes2.Rows[i]["closed"], false))
                {
                    ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                }
                else
                {
                    string idWorkResumeExtraHours = workRes2.Rows[i]["idWorkResumeExtraHours"].ToString();
                    string idEmployee = workRes2.Rows[i]["idEmployee"].ToString();
                    // Unlike the closed flag, a missing approval value defaults to true here.
                    bool extraHoursApproved = track.domain.Helpers.Conversions.GetBool(workRes2.Rows[i]["extraHoursApproved"], true);
                    string validationObs = workRes2.Rows[i]["validationObs"].ToString();
                    string compensation = workRes2.Rows[i]["compensation"].ToString();
                    string fundament = workRes2.Rows[i]["fundament"].ToString();

                    var aa = workRes2.Rows[i]["extraHours"].ToString();
                    var bb = aa.Split(':');

                    // Rebuilds the overtime duration as a time of day on a fixed date. For "01:45"
                    // the final value is 01:45:00; with more than 23 hours the constructor throws,
                    // and the outer catch stops the whole save.
                    DateTime extraHours = new DateTime(1800, 1, 1, Convert.ToInt32(bb[0]), Convert.ToInt32(bb[1]), Convert.ToInt32(bb[1]), 0);
                    if (bb.Length > 1)
                    {
                        extraHours = new DateTime(1800, 1, 1, Convert.ToInt32(bb[0]), Convert.ToInt32(bb[1]), 0);
                    }

                    // Loads the stored record by id. An id that is not a valid Guid throws, and
                    // the outer catch stops the save for this and all later rows.
                    track.domain.Entities.WorkResumeExtraHourDto workResumeExtraHours = TimeTrackLogic.Logic.CrudService.Get<track.domain.Entities.WorkResumeExtraHourDto>(Guid.Parse(idWorkResumeExtraHours));

                    // Audit and approval failures are only logged, so the record update below
                    // still runs.
                    try
                    {
                        // Audit and approval steps run only when the row is found in workRes2 by
                        // id and the stored record exists.
                        var SearchRowInfo = workRes2.Select("idWorkResumeExtraHours = '" + idWorkResumeExtraHours + "'");

                        if (SearchRowInfo.Length > 0 && workResumeExtraHours != null)
                        {
                            string fieldsChanged = "";
                            string fieldsChanged_Eng = "";
                            string fieldsChanged_Fra = "";
                            string fieldsChanged_Span = "";

                            // The old approval falls back to false if the stored value can't be
                            // converted to bool.
                            bool extraHoursAprovedOld = false;
                            try
                            {
                                extraHoursAprovedOld = Convert.ToBoolean(workResumeExtraHours.ExtraHoursApproved);
                            }
                            catch
                            {
                                extraHoursAprovedOld = false;
                            }
                            // Null stored text counts as empty, matching the "" that RowUpdating
                            // writes for cleared fields, so null versus empty is not reported as a
                            // change.
                            string validationObsOld = workResumeExtraHours.ValidationObs ?? "";
                            string compensationOld = workResumeExtraHours.Compensation ?? "";
                            string fundamentOld = workResumeExtraHours.Fundament ?? "";

                            // Each changed field appends one formatted old-to-new fragment to all
                            // four language strings, so they always change together.
                            if (extraHoursAprovedOld != extraHoursApproved)
                            {
                                string naoAprovadoOld = extraHoursAprovedOld == true ? Shared.Rm_GetString("Approved", "PT") : Shared.Rm_GetString("NotApproved", "PT");
                                string naoAprovadoOld_Eng = extraHoursAprovedOld == true ? Shared.Rm_GetString("Approved", "EN") : Shared.Rm_GetString("NotApproved", "EN");
                                string naoAprovadoOld_Fra = extraHoursAprovedOld == true ? Shared.Rm_GetString("Approved", "FR") : Shared.Rm_GetString("NotApproved", "FR");
                                string naoAprovadoOld_Span = extraHoursAprovedOld == true ? Shared.Rm_GetString("Approved", "ES") : Shared.Rm_GetString("NotApproved", "ES");

                                string naoAprovado = extraHoursApproved == true ? Shared.Rm_GetString("Approved", "PT") : Shared.Rm_GetString("NotApproved", "PT");
                                string naoAprovado_Eng = extraHoursApproved == true ? Shared.Rm_GetString("Approved", "EN") : Shared.Rm_GetString("NotApproved", "EN");
                                string naoAprovado_Fra = extraHoursApproved == true ? Shared.Rm_GetString("Approved", "FR") : Shared.Rm_GetString("NotApproved", "FR");
                                string naoAprovado_Span = extraHoursApproved == true ? Shared.Rm_GetString("Approved", "ES") : Shared.Rm_GetString("NotApproved", "ES");

                                fieldsChanged = fieldsChanged + string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "PT"), naoAprovadoOld, naoAprovado);
                                fieldsChanged_Eng = fieldsChanged_Eng + string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "EN"), naoAprovadoOld_Eng, naoAprovado_Eng);
                                fieldsChanged_Fra = fieldsChanged_Fra + string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "FR"), naoAprovadoOld_Fra, naoAprovado_Fra);
                                fieldsChanged_Span = fieldsChanged_Span + string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "ES"), naoAprovadoOld_Span, naoAprovado_Span);
                            }

                            if (compensationOld != compensation)
                            {
                                fieldsChanged = fieldsChanged + string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "PT"), compensationOld, compensation);
                                fieldsChanged_Eng = fieldsChanged_Eng + string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "EN"), compensationOld, compensation);
                                fieldsChanged_Fra = fieldsChanged_Fra + string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "FR"), compensationOld, compensation);
                                fieldsChanged_Span = fieldsChanged_Span + string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "ES"), compensationOld, compensation);
                            }

                            if (fundamentOld != fundament)
                            {
                                fieldsChanged = fieldsChanged + string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "PT"), fundamentOld, fundament);
                                fieldsChanged_Eng = fieldsChanged_Eng + string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "EN"), fundamentOld, fundament);
                                fieldsChanged_Fra = fieldsChanged_Fra + string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "FR"), fundamentOld, fundament);
                                fieldsChanged_Span = fieldsChanged_Span + string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "ES"), fundamentOld, fundament);
                            }

                            if (validationObsOld != validationObs)
                            {
                                fieldsChanged = fieldsChanged + string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "PT"), validationObsOld, validationObs);
                                fieldsChanged_Eng = fieldsChanged_Eng + string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "EN"), validationObsOld, validationObs);
                                fieldsChanged_Fra = fieldsChanged_Fra + string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "FR"), validationObsOld, validationObs);
                                fieldsChanged_Span = fieldsChanged_Span + string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "ES"), validationObsOld, validationObs);
                            }

                            // Only the Portuguese string is checked; the other three are built
                            // under the same conditions, so they are empty exactly when it is.
                            if (fieldsChanged != "")
                            {
                                // The record is described by employee number and name plus the
                                // start date in yyyy-MM-dd form.
                                string portugueseX = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "PT"), workRes2.Rows[i]["number"].ToString() + " - " + workRes2.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes2.Rows[i]["extraStart"]).ToString("yyyy-MM-dd"), fieldsChanged);
                                string englishX = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "EN"), workRes2.Rows[i]["number"].ToString() + " - " + workRes2.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes2.Rows[i]["extraStart"]).ToString("yyyy-MM-dd"), fieldsChanged_Eng);
                                string frenchX = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "FR"), workRes2.Rows[i]["number"].ToString() + " - " + workRes2.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes2.Rows[i]["extraStart"]).ToString("yyyy-MM-dd"), fieldsChanged_Fra);
                                string spanishX = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "ES"), workRes2.Rows[i]["number"].ToString() + " - " + workRes2.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes2.Rows[i]["extraStart"]).ToString("yyyy-MM-dd"), fieldsChanged_Span);
                                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, portugueseX, englishX, frenchX, spanishX, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                                // create Pending Approval
                                if (extraHoursAprovedOld == false && extraHoursApproved == true)
                                {
                                    if (!TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                                    {
                                        // The first id passed is the logged-in user's employee;
                                        // the second is the overtime owner's.
                                        extraHoursApproved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("extraHours", idWorkResumeExtraHours, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);
                                        TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("extraHours", idWorkResumeExtraHours, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, extraHoursApproved, true);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("", ex);
                    }

                    // Tracking requests are checked only for rows that are still approved after
                    // the workflow step.
                    if (extraHoursApproved == true)
                    {
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(idWorkResumeExtraHours, "extraHours", idEmployee, extraHoursApproved);
                    }

                    // Writes the row's values onto the stored record, including an approval the
                    // workflow may have overridden, and saves it. A missing record is skipped
                    // without a message.
                    if (workResumeExtraHours != null)
                    {
                        workResumeExtraHours.ExtraHoursApproved = extraHoursApproved;
                        workResumeExtraHours.ValidationObs = validationObs;
                        workResumeExtraHours.Compensation = compensation;
                        workResumeExtraHours.Fundament = fundament;
                        workResumeExtraHours.ExtraHours = extraHours;
                        TimeTrackLogic.Logic.CrudService.Update<track.domain.Entities.WorkResumeExtraHourDto>(workResumeExtraHours);
                    }
                }
            }
            ShowAlertBox(Resources.Localization.Resx.DataSavedSuccessfully, "Success");
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error: " + ex.Message, ex);
            ShowAlertBox(Resources.Localization.Resx.ErrorSavingData, "Error");
        }
    }

    protected void ASPxGridViewSequentialScales_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {

    }
    protected void ASPxGridViewSequentialScales_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {

    }
    /// <summary>
    /// Runs as each grid row is rendered. It syncs the templated "chk" checkbox with the row's
    /// extraHoursApproved value, so select-all toggles and edits show after rebinding.
    /// </summary>
    protected void ASPxGridViewSequentialScales_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Header, footer and group rows have no checkbox, and missing shared logic state also
            // skips the row. Any other failure is logged, and the row renders unchanged.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            ASPxGridView gridView = sender as ASPxGridView;
            ASPxCheckBox check = (ASPxCheckBox)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "chk");

            // A null or unreadable approval value shows as unchecked.
            if (track.domain.Helpers.Conversions.GetBool(gridView.GetRowValues(e.VisibleIndex, "extraHoursApproved"), false))
            {
                check.Checked = true;
            }
            else
            {
                check.Checked = false;
            }

            check.Visible = true;

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }
}
