/*
 * Shows overtime records for the employees picked in a selection tree over a date range, lets the
 * user tick approval and edit compensation, grounds, notes and a manual overtime value in a grid,
 * and writes those edits back. A refresh loads aggregated work-resume rows into the in-memory
 * table workRes and snapshots it into workResOriginal. Grid edits and the select-all toggle change
 * only workRes. Save walks workRes, compares each row with the snapshot to build a four-language
 * audit entry, runs the approval check for newly approved rows, and updates each stored record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Helpers;
using track.application.Logic;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

public class Employees_EmployeeOvertimeSummaryConsult : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected DevExpress.Web.ASPxGridView ASPxGridViewSequentialScales;
    protected GenericExport btnExport;
    protected DevExpress.Web.ASPxButton ASPxButtonDeleteBreak;
    protected DevExpress.Web.ASPxButton ASPxButtonSave;

    protected void Page_Load(object sender, EventArgs e)
    {
      
        // If access is denied the handler stops here, so no resources are loaded and the grid is
        // not bound.
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalOvertimeSummaryConsult)) return;
        loadLanguageResources();

        // The table schema and the default filter dates are set up only on the first GET. Later
        // postbacks and callbacks expect workRes to still hold the rows loaded by an earlier
        // request.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ConsultOvertimeSummary", "");
            LoadInitialData();           
        }        
        else
        {
            // Rebinding on every postback and callback gives the grid its current rows, so edit,
            // row and button events in this request work on the same table.
            ASPxGridViewSequentialScales.DataSource = workRes;
            ASPxGridViewSequentialScales.DataBind();
        }
    }

    /// <summary>
    /// Runs on every request, so labels, breadcrumb, menu state and grid texts follow the current
    /// resource culture.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
           track.resources.Resources.Localization.Resx.Time,
           track.resources.Resources.Localization.Resx.OvertimeSummary);

        SetActiveMenuItems("ParentTime", "Consult");

        //ConfigureGridResources
        ConfigureGridResources(ASPxGridViewSequentialScales);

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.OvertimeSummary;
        ASPxLabel1.Text = track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;
        ASPxLabel3.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        ASPxButtonDeleteBreak.Text = track.resources.Resources.Localization.Resx.SelectClearAll;
    }
    /// <summary>
    /// Builds the empty grid table. Columns added by name alone are strings; only the approval and
    /// closed columns are typed bool. Refresh fills the rows positionally in this column order.
    /// </summary>
    private void LoadInitialData()
    {
        workRes = new DataTable();
        workRes.Columns.Add("idEmployee");
        workRes.Columns.Add("idWorkResume");
        workRes.Columns.Add("number");
        workRes.Columns.Add("name");
        workRes.Columns.Add("depName");
        workRes.Columns.Add("date");
        workRes.Columns.Add("mov1");
        workRes.Columns.Add("mov2");
        workRes.Columns.Add("extraHours");
        workRes.Columns.Add("extraHoursAproved", typeof(bool));
        workRes.Columns.Add("compensation");
        workRes.Columns.Add("fundament");
        workRes.Columns.Add("validationObs");
        workRes.Columns.Add("extraHoursOriginalValue");
        workRes.Columns.Add("extraHoursManualValue");
        workRes.Columns.Add("extraHoursToDisplay");
        workRes.Columns.Add("closed", typeof(bool));
        // Clone copies only the schema, so the baseline starts empty until a refresh fills it with
        // Copy.
        workResOriginal = workRes.Clone();

        // The dates come from the values the refresh handler stores, so the last used range is
        // restored on the next visit.
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // The first select-all click will tick every row.
        selectAll = true;
    }

    /// <summary>
    /// Sets every row's approval flag to selectAll, then flips selectAll. Starting from true, the
    /// first click ticks all rows, the second clears them, and so on. Only workRes changes; nothing
    /// is stored until Save.
    /// </summary>
    protected void ButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            for (int i = 0; i < workRes.Rows.Count; i++)
            {
                workRes.Rows[i]["extraHoursAproved"] = selectAll;
            }
            selectAll = !selectAll;

            ASPxGridViewSequentialScales.DataSource = workRes;
            ASPxGridViewSequentialScales.DataBind();
        }
        catch (Exception ex)
        {
            // Failures are only logged and the grid keeps its previous binding.
            AppLog.Log.Error("Error: " + ex.Message, ex);
        }
    }
       

    protected void Button1_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("ScheduleSequenceList.aspx");
    }

    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
       

        // Stores the chosen range so LoadInitialData can restore it later.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // Builds the consult audit text in four languages from the selection text and both dates.
        // It is written before the employee check, so an audit entry is recorded even when nothing
        // is selected.
        string observationsPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"),
            Shared.Rm_GetString("OvertimeSummary", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string observationsEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"),
            Shared.Rm_GetString("OvertimeSummary", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string observationsFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"),
            Shared.Rm_GetString("OvertimeSummary", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string observationsES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"),
            Shared.Rm_GetString("OvertimeSummary", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

        TimeTrackLogic.Logic.Core.addSystemAudit(track.domain.AppIdentifiers.idSystemAuditTypeAction, observationsPT, observationsEN, observationsFR, observationsES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        try
        {
            // Only the rows are cleared; the columns defined in LoadInitialData stay, so the rows
            // added below still match the schema.
            workRes?.Rows.Clear();
            List<Guid> idEmployees = SelectionTree.GetSelectedEmployeesByRole();
            if (idEmployees.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            // The end bound is the chosen end day at midnight plus one day minus one second, that
            // is 23:59:59 of the end day, so records on that whole last day are included.
            var wres = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(idEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), false, false, false, true, false, false, false);

            foreach (var itemWork in wres)
            {
                // The three overtime values are read as minutes, and the cast drops any fraction.
                // For example 90 becomes TimeSpan.FromMinutes(90), one hour thirty, before the
                // helper formats it.
                int extraHours = (int)itemWork.WorkResume.HoursExtra;
                int extraHoursOriginal = (int)itemWork.WorkResume.HoursExtraOriginal;
                int extraHoursManual = (int)itemWork.WorkResume.HoursExtraManual;
                // Values are given in the same order as the columns created in LoadInitialData;
                // the two movement columns are left empty.
                workRes.Rows.Add(itemWork.WorkResume.IdEmployee.ToString(),
                                  itemWork.WorkResume.IdWorkResume.ToString(),
                                  itemWork.Employee.Number,
                                  itemWork.Employee.Name,
                                  itemWork.Department.Name,
                                  DateTimeHelper.DateTimeToStringToShowToUser(itemWork.WorkResume.Date),
                                  "",
                                  "",
                                  DateTimeHelper.TimeSpanToHourFormat(TimeSpan.FromMinutes(extraHours)),
                                  itemWork.WorkResume.ExtraHoursAproved,
                                  itemWork.WorkResume.Compensation,
                                  itemWork.WorkResume.Fundament,
                                  itemWork.WorkResume.ValidationObs,
                                  DateTimeHelper.TimeSpanToHourFormat(TimeSpan.FromMinutes(extraHoursOriginal)),
                                  DateTimeHelper.TimeSpanToHourFormat(TimeSpan.FromMinutes(extraHoursManual)),
                                  itemWork.WorkResume.ExtraHoursToDisplay,
                                  itemWork.WorkResume.Closed);
            }

            // The snapshot holds the values as loaded, and Save compares against it to decide what
            // goes into the audit text and whether approval has just been granted.
            workResOriginal = workRes.Copy();

            ASPxGridViewSequentialScales.DataSource = workRes;
            ASPxGridViewSequentialScales.DataBind();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error: " + ex.Message, ex);
        }
    }

    protected void ASPxGridViewSequentialScales_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Cancelling the edit and the event stops the grid from writing to its data source; the
        // new values go only into the matching workRes row and reach storage only on Save.
        ASPxGridViewSequentialScales.CancelEdit();
        e.Cancel = true;

        // Looks up the edited row by its work-resume key and changes only the first match.
        DataRow[] dr = workRes.Select(string.Format("idWorkResume = '{0}'", e.Keys[0]));
        if (dr != null && dr.Length != 0)
        {
            DataRow dw = dr[0];


            dw["extraHoursAproved"] =  Convert.ToBoolean(e.NewValues["extraHoursAproved"]);
            // Null inputs become empty strings. An unset value read from the baseline also gives
            // an empty string, so an untouched field compares as unchanged in Save.
            if (e.NewValues["compensation"] == null) dw["compensation"] = ""; else dw["compensation"] =  e.NewValues["compensation"].ToString();
            if (e.NewValues["fundament"] == null) dw["fundament"] = ""; else dw["fundament"] = e.NewValues["fundament"].ToString();
            if (e.NewValues["validationObs"] == null) dw["validationObs"] = ""; else dw["validationObs"] = e.NewValues["validationObs"].ToString();

            TimeSpan tWorkEnd;
            // The manual value is kept only if it parses as a TimeSpan, such as "02:30"; otherwise
            // the row keeps its previous manual value.
            if (e.NewValues["extraHoursManualValue"] != null && TimeSpan.TryParse(e.NewValues["extraHoursManualValue"].ToString(), out tWorkEnd)) dw["extraHoursManualValue"] = e.NewValues["extraHoursManualValue"];           
        }
    }

    protected void ASPxGridViewSequentialScales_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows carry the "chk" template checkbox.
            if (e.RowType != DevExpress.Web.GridViewRowType.Data) return;
            // Without the logic context the row is rendered untouched.
            if (this.TimeTrackLogic == null || this.TimeTrackLogic.Logic == null || this.TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }
            
            var gridView = sender as DevExpress.Web.ASPxGridView;
            // Shows the template checkbox ticked when the row's approval value reads as true.
            // GetBool falls back to false for values it cannot read.
            DevExpress.Web.ASPxCheckBox c1 = (DevExpress.Web.ASPxCheckBox)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "chk");
            if (Conversions.GetBool(gridView.GetRowValues(e.VisibleIndex, "extraHoursAproved"), false))
            {
                c1.Checked = true;
            }
            else
            {
                c1.Checked = false;
            }
            c1.Visible = true;
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    protected void ASPxButtonSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (workRes.Rows.Count == 0 || workRes == null)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.ThereIsNoDataToSave, "Error", "");
                return;
            }
            // Collects, across all rows, whether any approval was refused, so one warning is shown
            // after the loop.
            bool notApproved = false;
            for (int i = 0; i < workRes.Rows.Count; i++)
            {
                // Closed rows get no audit, approval step or update.
                if (Conversions.GetBool(workRes.Rows[i]["closed"], false))
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                    continue;
                }

                string idWorkResume = workRes.Rows[i]["idWorkResume"].ToString();
                string idEmployee = workRes.Rows[i]["idEmployee"].ToString();
                bool ExtraHoursAproved = false;
                // A value that cannot be converted counts as not approved.
                try { ExtraHoursAproved = Convert.ToBoolean(workRes.Rows[i]["extraHoursAproved"]); } catch { ExtraHoursAproved = false; }
                string ValidationObs = workRes.Rows[i]["validationObs"].ToString();
                string compensation = workRes.Rows[i]["compensation"].ToString();
                string fundament = workRes.Rows[i]["fundament"].ToString();

                // The baseline row from the last refresh. If none is found, the audit and approval
                // steps are skipped but the record is still updated below.
                DataRow[] dr = workResOriginal.Select(string.Format("idWorkResume = '{0}'", idWorkResume));
                if (dr.Length != 0)
                {
                    string observationsPT = "";
                    string observationsEN = "";
                    string observationsFR = "";
                    string observationsES = "";

                    bool ExtraHoursAprovedOld = false;
                    try { ExtraHoursAprovedOld = Convert.ToBoolean(dr[0]["extraHoursAproved"]); } catch { ExtraHoursAprovedOld = false; }
                    string ValidationObsOld = dr[0]["validationObs"].ToString();
                    string compensationOld = dr[0]["compensation"].ToString();
                    string fundamentOld = dr[0]["fundament"].ToString();

                    // Each changed field appends its own old/new text in all four languages.
                    // Unchanged fields add nothing.
                    if (ExtraHoursAprovedOld != ExtraHoursAproved)
                    {
                        string valueOldPT = ExtraHoursAprovedOld ? Shared.Rm_GetString("Approved", "PT") : Shared.Rm_GetString("NotApproved", "PT");
                        string valueOldEN = ExtraHoursAprovedOld ? Shared.Rm_GetString("Approved", "EN") : Shared.Rm_GetString("NotApproved", "EN");
                        string valueOldFR = ExtraHoursAprovedOld ? Shared.Rm_GetString("Approved", "FR") : Shared.Rm_GetString("NotApproved", "FR");
                        string valueOldES = ExtraHoursAprovedOld ? Shared.Rm_GetString("Approved", "ES") : Shared.Rm_GetString("NotApproved", "ES");
                        string valueNewPT = ExtraHoursAproved ? Shared.Rm_GetString("Approved", "PT") : Shared.Rm_GetString("NotApproved", "PT");
                        string valueNewEN = ExtraHoursAproved ? Shared.Rm_GetString("Approved", "EN") : Shared.Rm_GetString("NotApproved", "EN");
                        string valueNewFR = ExtraHoursAproved ? Shared.Rm_GetString("Approved", "FR") : Shared.Rm_GetString("NotApproved", "FR");
                        string valueNewES = ExtraHoursAproved ? Shared.Rm_GetString("Approved", "ES") : Shared.Rm_GetString("NotApproved", "ES");
                        observationsPT += string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "PT"), valueOldPT, valueNewPT);
                        observationsEN += string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "EN"), valueOldEN, valueNewEN);
                        observationsFR += string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "FR"), valueOldFR, valueNewFR);
                        observationsES += string.Format(Shared.Rm_GetString("ApprovalOldValueNewValue", "ES"), valueOldES, valueNewES);
                    }
                    if (compensationOld != compensation)
                    {
                        observationsPT += string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "PT"), compensationOld, compensation);
                        observationsEN += string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "EN"), compensationOld, compensation);
                        observationsFR += string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "FR"), compensationOld, compensation);
                        observationsES += string.Format(Shared.Rm_GetString("CompensantionOldValueNewValue", "ES"), compensationOld, compensation);

                    }
                    if (fundamentOld != fundament)
                    {
                        observationsPT += string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "PT"), fundamentOld, fundament);
                        observationsEN += string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "EN"), fundamentOld, fundament);
                        observationsFR += string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "FR"), fundamentOld, fundament);
                        observationsES += string.Format(Shared.Rm_GetString("FundamentOldValueNewValue", "ES"), fundamentOld, fundament);
                    }
                    if (ValidationObsOld != ValidationObs)
                    {
                        observationsPT += string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "PT"), ValidationObsOld, ValidationObs);
                        observationsEN += string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "EN"), ValidationObsOld, ValidationObs);
                        observationsFR += string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "FR"), ValidationObsOld, ValidationObs);
                        observationsES += string.Format(Shared.Rm_GetString("NotesOldValueNewValue", "ES"), ValidationObsOld, ValidationObs);
                    }
                    // The four strings are appended in the same branches, so checking the PT text
                    // tells whether any field changed. At most one audit entry is written per row.
                    if (observationsPT != "")
                    {
                        // The date cell holds the text formatted for display at refresh; it is
                        // parsed back here and re-formatted as yyyy-MM-dd for the audit text.
                        string obsPTTotal = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "PT"), workRes.Rows[i]["number"].ToString() + " - " + workRes.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes.Rows[i]["date"]).ToString("yyyy-MM-dd"), observationsPT);
                        string obsENTotal = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "EN"), workRes.Rows[i]["number"].ToString() + " - " + workRes.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes.Rows[i]["date"]).ToString("yyyy-MM-dd"), observationsEN);
                        string obsFRTotal = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "FR"), workRes.Rows[i]["number"].ToString() + " - " + workRes.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes.Rows[i]["date"]).ToString("yyyy-MM-dd"), observationsFR);
                        string obsESTotal = string.Format(Shared.Rm_GetString("TheEmployeeOvertimeRecordHasBeenChanged", "ES"), workRes.Rows[i]["number"].ToString() + " - " + workRes.Rows[i]["name"].ToString(), Convert.ToDateTime(workRes.Rows[i]["date"]).ToString("yyyy-MM-dd"), observationsES);

                        TimeTrackLogic.Logic.Core.addSystemAudit(track.domain.AppIdentifiers.idSystemAuditTypeAction, obsPTTotal, obsENTotal, obsFRTotal, obsESTotal, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    }
                    
                    // The approval workflow runs only when a row goes from not approved to
                    // approved and the user's AdminApprovalBool is false. Other users' approvals
                    // are saved as ticked.
                    if (!ExtraHoursAprovedOld && ExtraHoursAproved && !TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                    {
                        // The check can turn the approval back to false, and that result is what
                        // gets stored and passed on.
                        ExtraHoursAproved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("extraHours", idWorkResume, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                                  idEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);

                        int result = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("extraHours", idWorkResume, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, ExtraHoursAproved, true);
                        // A result of -2, or a result of 1 with approval still false, raises the
                        // warning. Note that && binds tighter than ||.
                        if (result == -2 || result == 1 && ExtraHoursAproved == false) notApproved = true;
                    }
                }

                // Runs for every approved row, including rows that were already approved at
                // refresh.
                if (ExtraHoursAproved == true)
                {
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idWorkResume, "extraHours", idEmployee, ExtraHoursAproved, false, "");
                }

                // Reloads the stored record by key and copies the edited values onto it. If
                // nothing is found for the key, the row is skipped.
                WorkResumeDto wd = TimeTrackLogic.Logic.CrudService.Get<WorkResumeDto>(Guid.Parse(idWorkResume));
                if (wd != null)
                {
                    wd.ExtraHoursAproved = ExtraHoursAproved;
                    wd.ValidationObs = ValidationObs;
                    wd.Compensation = compensation;
                    wd.Fundament = fundament;

                    // An empty value or "00:00" means no manual overtime: the flag is cleared and
                    // the time reset to midnight on the code's base day.
                    if (workRes.Rows[i]["extraHoursManualValue"].ToString() == "" || workRes.Rows[i]["extraHoursManualValue"].ToString() == "00:00")
                    {
                        wd.ExtraHoursManual = false;
                        wd.ExtraHoursManualValue = new DateTime(1800, 1, 1, 0, 0, 0);
                    }
                    else
                    {
                        // Splits hours and minutes. For example "02:30" stores 02:30 and sets the
                        // manual flag. "5" has no minutes part and stores 05:00.
                        string[] strartSplit = workRes.Rows[i]["extraHoursManualValue"].ToString().Split(':');
                        wd.ExtraHoursManual = true;
                        wd.ExtraHoursManualValue = new DateTime(1800, 1, 1, Convert.ToInt32(strartSplit[0]), strartSplit.Length > 1 ? Convert.ToInt32(strartSplit[1]) : 0, 0);
                    }
                    TimeTrackLogic.Logic.CrudService.Update(wd);
                }
            }
            // The warning and the success message are both shown when some approvals were refused.
            if (notApproved)
                ShowAlertBox(track.resources.Resources.Localization.Resx.ThereAreRecordsThatHaveNotBeenApprovedBecauseTheyRequireAnotherApproval, "Warning", "");

            ShowAlertBox(track.resources.Resources.Localization.Resx.DataSavedSuccessfully, "Success", "");
        }
        catch (Exception ex)
        {
            // Rows handled before a failure stay updated; the error is logged and the user sees a
            // save-error alert.
            AppLog.Log.Error("Error: " + ex.Message, ex);
            ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorSavingData, "Error", "");
        }
    }
    
}
