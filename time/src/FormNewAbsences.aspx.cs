/*
 * Serves a page that creates a new absence, or edits an existing one, for employees chosen in a
 * selection tree, or only for the signed-in employee when the role limits it to its own data.
 * Page_Load reads idAbsence from the query string and checks the create or update right. On first
 * load it fills the reason list and default dates, and on every request it rebinds the
 * justification grid from dtJustifications. Uploads are saved under tempPath and added as rows to
 * dtJustifications. ButtonNew_Click validates the input and then, for each employee, checks
 * limits, calls ProcessAbsencesToDB, sends approval alerts and turns negative result codes into
 * messages.
 */
using DevExpress.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class WorkFlow_FormNewAbsences : BasePageExtended
{
    /// <summary>
    /// The value "-1" means a new absence throughout the page. Any other value is treated as the
    /// Guid of an existing absence, which switches on the update permission check and update mode.
    /// </summary>
    private string idAbsence = "-1";

    #region Getting values form presentation layer
    /// <summary>
    /// Localized delete confirmation texts, set again on every request by loadLanguageResources.
    /// </summary>
    public string delete;
    public string yes, no;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // When the base access check fails, nothing else on the page runs.
        if (!ValidateUserAccess())
        {
            return;
        }
        try
        {
            // Without the parameter idAbsence keeps "-1", so a plain visit opens the page in
            // create mode.
            if (Request.QueryString["idAbsence"] != null)
            {
                this.idAbsence = Request.QueryString["idAbsence"].ToString();
            }
        }
        catch (Exception ex)
        {
            // On any failure reading the query string, the page falls back to create mode.
            AppLog.Log.Error("Error getting idEmployee to add data to form: ", ex);
            this.idAbsence = "-1";
        }

        // Runs on every request, postbacks and callbacks included, so the labels and breadcrumb
        // are set before any event handler runs.
        this.loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Absences", "");
            //Access validation to be only employees with the portalAbsencesVacations role
            if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalAbsencesCreate) && idAbsence == "-1") ||
                (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalAbsencesUpdate) && idAbsence != "-1"))
            {
                // A new absence needs the create right and an existing one needs the update right.
                // The alert points to the home URL and returns before any data is loaded.
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }
            // Starts at 1 to match the default range, which begins and ends today.
            ASPxLabelNumberDay.Text = "1";
            // Must run before BindDetails, which picks the stored reason by searching the combo
            // items bound here.
            this.loadInitialData();

            // If profile it is set up to only see their data show the window department and employee hidden
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // Own-data users pick no department or employee and enter no justification text;
                // ButtonNew_Click uses their own employee id instead.
                this.ShowHideControls(false);
            }
            if (this.idAbsence != "-1" && this.idAbsence != null)
            {
                //Editing
                this.BindDetails(idAbsence);
            }
            // Refreshes tempPath only on first load; SavePostedFile, ButtonNew_Click and
            // TryDeleteTempFolder all read it later.
            UpdateTempPath();
        }
        // Rebinding on every request, not just on first load, keeps rows added by uploads visible
        // after postbacks and callbacks.
        if(dtJustifications != null) {
            this.ASPxGridView1.DataSource = dtJustifications;
            this.ASPxGridView1.DataBind();
        }
        if (IsPostBack)
        {
            // On postback the reason, start date or selected employees may have changed, so the
            // balance is recalculated.
            this.UpdatePackageHoursBalanceDisplay();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.Absences);
        SetActiveMenuItems("ParentAbsencesVacations", "Absences");

        this.PageHeaderLabel.Text = Resx.Absences;

        // A leading "*" marks the required inputs.
        this.ASPxLabelDep.Text = "*" + Resx.Department + "/" + Resx.Employee + ":";
        this.ASPxLabel5.Text = "*" + Resx.StartDate + ":";
        this.ASPxLabelBreakStart.Text = "*" + Resx.StartTime + ":";
        this.ASPxLabel2.Text = "*" + Resx.Reason + ":";
        this.ASPxLabel4.Text = Resx.Observations + ":";
        this.ASPxLabel1.Text = "*" + Resx.EndDate + ":";
        this.ASPxLabelBreakEnd.Text = "*" + Resx.EndTime + ":";
        this.ASPxLabel3.Text = Resx.NumberOfDays + ":";
        this.ASPxLabel7.Text = Resx.Justification + ":";
        this.ASPxLabelPackageHoursBalance.Text = Resx.PackageHoursBalance + ":";

        this.ButtonSave.Text = Resx.Save;
        this.ButtonBack.Text = Resx.Back;

        ConfigureGridResources(ASPxGridView1);

        this.delete = Resx.DeleteQuestion;
        this.yes = Resx.Confirm;
        this.no = Resx.Cancel;

    }

    //PROCESSAMENTO DE DADOS

    //Method used to show the details of a given Absence
    private void BindDetails(string id)
    {
        // Loads the absence by the Guid in id. If it is not found, nothing changes and the
        // defaults from loadInitialData remain.
        AbsenceDto reg = TimeTrackLogic.Logic.CrudService.Get<AbsenceDto>(Guid.Parse(id));
        if (reg != null)
        {
            this.ASPxDateEdit1.Date = reg.StartDate;
            this.ASPxDateEdit2.Date = reg.EndDate;
            // The same stored values feed both editor pairs; the date editors use the date part
            // and the time editors the time part.
            this.ASPxTimeEditStart.DateTime = reg.StartDate;
            this.ASPxTimeEditEnd.DateTime = reg.EndDate;

            // Compares the string forms of each item value and the stored reason. If nothing
            // matches, the first item selected by loadInitialData stays selected.
            for (int i = 0; i < this.ASPxComboBoxMotivo.Items.Count; i++)
            {
                if (this.ASPxComboBoxMotivo.Items[i].Value.ToString() == reg.Reason.ToString())
                {
                    this.ASPxComboBoxMotivo.SelectedIndex = i;
                    break;
                }
            }

            // Reset to 1 rather than computed from the stored dates; the DateChanged handlers
            // recompute it once the user changes a date.
            ASPxLabelNumberDay.Text = "1";
            ASPxMemoJustificacao.Text = reg.Justify;
            ASPxMemoObservacoes.Text = reg.Comments;

            // Reads the attachments using the idAbsence field, which Page_Load passes in as id.
            dtJustifications = TimeTrackLogic.DbMethods.getJustificationNameFromDatabase(idAbsence);
            ASPxGridView1.KeyFieldName = "idAbsencesJustification";
            ASPxGridView1.DataSource = dtJustifications;
            ASPxGridView1.DataBind();

            // The employee comes from the cached employee list; if it is not found, the tree keeps
            // no preselection.
            EmployeeDto emp = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == reg.IdEmployees);
            if (emp != null)
            {
                List<TreeDto> nodes = new List<TreeDto>
                {
                    new TreeDto { Id = emp.IdEmployees, Name = emp.Name }
                };

                SelectionTree.SetCustomSelection(nodes);
            }
            // Disabling the dropdown keeps an edit tied to the absence's original employee.
            this.SelectionTree.DdNodes.ClientEnabled = false;
            // Runs after the tree selection is set, so the single selected employee is available
            // for the balance.
            UpdatePackageHoursBalanceDisplay();
        }
    }

    //This method directly affects the page, by hiding the department/employee selection and the justification field
    private void ShowHideControls(bool value)
    {
        ASPxLabelDep.Visible = value;
        // Failures while hiding the tree parts are ignored, so the label and justification fields
        // are still hidden.
        try
        {
            SelectionTree.DdNodes.Visible = value;
            SelectionTree.TreeDeps.Visible = value;
        }
        catch { }
        
        ASPxLabel7.Visible = value;
        ASPxMemoJustificacao.Visible = value;
    }

    protected void ASPxComboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    //Method to load the dropdown list of Absences
    private void loadInitialData()
    {
        // The ValueField IdReasons is the Guid that ButtonNew_Click later parses from the selected
        // item.
        ASPxComboBoxMotivo.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
        ASPxComboBoxMotivo.TextField = "Name";
        ASPxComboBoxMotivo.ValueField = "IdReasons";
        ASPxComboBoxMotivo.DataBind();
        // The first reason is preselected, so a save has a reason whenever the list is not empty.
        ASPxComboBoxMotivo.SelectedIndex = 0;
        // Shows the balance for this preselected reason.
        this.UpdatePackageHoursBalanceDisplay();

        //Dates
        ASPxDateEdit2.Date = DateTime.Now;
        ASPxDateEdit1.Date = DateTime.Now;
        // The default range covers the whole day, 00:00 to 23:59:59. ButtonNew_Click treats a
        // same-day 00:00 to 23:59 range as all-day and swaps in the employee's schedule times.
        ASPxTimeEditStart.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
        ASPxTimeEditEnd.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
        // justifications datatable
        dtJustifications = TimeTrackLogic.DbMethods.getJustificationNameFromDatabase(Guid.Empty.ToString());
    }

    #region Buttons

    //Add button to event add an absence
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // Filled through the out parameter of ProcessAbsencesToDB on each loop pass and read right
        // after it.
        List<Guid> idApprovals = null;
        // Repeats the permission check from Page_Load, because this click arrives as a postback
        // and skips the first-load check.
        if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalAbsencesCreate) && idAbsence == "-1") ||
            (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalAbsencesUpdate) && idAbsence != "-1"))
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        try
        {
            //Get diferential Dates
            DateTime dateStart = new DateTime(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month, this.ASPxDateEdit1.Date.Day,
                this.ASPxTimeEditStart.DateTime.Hour, this.ASPxTimeEditStart.DateTime.Minute, 0);
            // The date comes from the date editor and the hour and minute from the time editor,
            // and seconds are dropped. For example, the default end of 23:59:59 becomes 23:59:00.
            DateTime dateEnd = new DateTime(this.ASPxDateEdit2.Date.Year, this.ASPxDateEdit2.Date.Month, this.ASPxDateEdit2.Date.Day,
                this.ASPxTimeEditEnd.DateTime.Hour, this.ASPxTimeEditEnd.DateTime.Minute, 0);

            // Equal start and end pass this check.
            if (dateStart > dateEnd)
            {
                ShowAlertBox(Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
                ASPxDateEdit2.Focus();
                return;
            }

            // Receives the result codes of ProcessAbsencesToDB, where an empty list or a value
            // from -1 to -6 means failure.
            ArrayList list;
            // get employees to add absences
            List<Guid> idEmployees = new List<Guid>();
            // For own-data roles the tree is ignored and only the signed-in employee is used.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                idEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
            }
            else
            {
                // Any selected node gives its employee id. With no selection a warning is shown
                // and nothing is saved.
                var nodes = SelectionTree.GetSelectedNodesReport();
                if (nodes.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }
                foreach (EmployeeReportDto items in nodes)
                {
                    idEmployees.Add(items.IdEmployees);
                }
            }

            if (ASPxComboBoxMotivo.SelectedItem == null)
            {
                ShowAlertBox(Resx.PleaseIntroduceTheAbsencesReasean, "Error");
                return;
            }

            // The item value is the reason's IdReasons bound in loadInitialData.
            Guid idReasons = Guid.Parse(ASPxComboBoxMotivo.SelectedItem.Value.ToString());
            string observations = ASPxMemoObservacoes.Text;
            string justify = ASPxMemoJustificacao.Text;
            int numberDays = -1;
            try
            {
                numberDays = Convert.ToInt32(ASPxLabelNumberDay.Text);
            }
            catch { }
            // addAbsence is set to true inside the loop for new absences and later picks the
            // success message. hasError collects failures from every employee without stopping the
            // loop.
            bool addAbsence = false;
            bool hasError = false;
            var reason = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == idReasons);
            // If the reason is not in the list, both flags are false and the name is empty.
            // countNumberDays is true only when CalendarDays equals 1.
            bool countNumberDays = reason != null && reason.CalendarDays == 1;
            bool mandatoryAddJustificationDocument = reason != null && reason.MandatoryAddJustificationDocument;
            var reasonName = reason == null ? String.Empty : reason.Name;
            // Files uploaded during this page visit sit in tempPath; a missing folder counts as no
            // files.
            var tempFolderFiles = Directory.Exists(this.tempPath) ? Directory.GetFiles(this.tempPath) : new string[0];

            // A required document is satisfied either by a row in the grid table or by a file in
            // the temp folder.
            if (mandatoryAddJustificationDocument && this.dtJustifications.Rows.Count == 0 && tempFolderFiles.Length == 0)
            {
                this.ShowAlertBox(Resx.MandatoryAddJustificationDocument, "Error");
                return;
            }

			// Own-data users cannot save once the start date plus NumberDaysToJustifyAbsences days
			// has passed. For example, with a limit of 5 and a start on Monday 09:00, saving is
			// blocked from Saturday 09:00. A limit of zero or less disables this check.
			if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true && TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysToJustifyAbsences > 0 && dateStart.AddDays(TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysToJustifyAbsences) < DateTime.Now)
            {
                this.ShowAlertBox("Já não é possível criar / editar esta ausência pois já terminou o período permitido para justificação!", "Error");
                return;
            }

            foreach (Guid idEmployee in idEmployees)
            {
                // A new list for each employee, so messages never carry over between employees.
                ArrayList alert = new ArrayList();
                string idEmployeeString = idEmployee.ToString();

                // Working copies, so schedule times swapped in for one employee do not affect the
                // next one.
                DateTime dateStartAux = dateStart;
                DateTime dateEndAux = dateEnd;

                //if it is a all day reason we must get the schedule times
                if (dateStartAux.Hour == 0 && dateStartAux.Minute == 0 && dateEndAux.Hour == 23 && dateEndAux.Minute == 59 &&
                    dateStartAux.Date == dateEndAux.Date)
                {
                    // For a same-day 00:00 to 23:59 range, the employee's schedule for that date
                    // supplies the real start and end. Without a schedule the whole-day range
                    // stays.
                    ScheduleDto schedule = Core.GetScheduleFromDate(idEmployeeString, dateStartAux);
                    if (schedule != null)
                    {
                        dateStartAux = schedule.StartOfDay;
                        dateEndAux = schedule.EndOfDay;
                    }
                }
                bool deleteExistingAbsence = false;
                if (this.idAbsence == "-1") //new absence
                {
                    addAbsence = true;
                    //Check if there are already absences for this day
                    if (dateStartAux.Date == dateEndAux.Date && TimeTrackLogic.DbMethods.GetEmployeeDatePeriodAbsences(idEmployeeString, dateStartAux, dateEndAux).Rows.Count > 0)
                    {
                        // Only single-day new absences are checked for overlap. A hit marks a
                        // failure and moves on to the next employee.
                        this.ShowAlertBox(Resx.AlreadyScheduledAbsencesForThisDate, "Error");
                        hasError = true;
                        continue;
                    }
                }
                else
                {
                    // When the reason changed, the old reason's contingent is removed for the
                    // range entered now. This happens before the new reason's limits are checked.
                    var existingAbsence = TimeTrackLogic.Logic.CrudService.Get<AbsenceDto>(Guid.Parse(this.idAbsence));
                    if (existingAbsence != null && existingAbsence.Reason != idReasons)
                    {
                        deleteExistingAbsence = true;
                        TimeTrackLogic.Logic.Core.DeleteEmployeeContingent(existingAbsence.Reason.ToString(), idEmployeeString, dateStartAux, dateEndAux, countNumberDays);
                    }

                    //check if it is a self edit and if it has an absence on validation. In this case we must delete that absence
                    if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() == idEmployeeString)
                    {
                        // When the signed-in employee edits their own absence, the first approval
                        // row returned for it is deleted.
                        DataTable approvals = TimeTrackLogic.DbMethods.GetApprovalsById(this.idAbsence);
                        if (approvals != null && approvals.Rows.Count > 0)
                        {
                            TimeTrackLogic.DbMethods.DeleteApprovals(approvals.Rows[0]["idApprovals"].ToString());
                        }
                    }
                }
                //Check if employee auto approval
                bool autoApproved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("absences", idAbsence,
                    TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployeeString, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, addAbsence, false);

                //check if it is a admin that did the selection, and so it will be the a admin that approves everything
                bool adminApproval = true;
                // adminApproval is always true when superior approval is not required. Otherwise
                // it follows the user's AdminApprovalBool flag.
                if (!TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior)
                {
                    adminApproval = true;
                }
                else
                {
                    adminApproval = TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool;
                }                

                //check maximum reason contingent limits
                string errorString = TimeTrackLogic.Logic.Core.CheckReasonsContingent(idEmployeeString, "", idReasons.ToString(), dateStartAux, dateEndAux, countNumberDays, addAbsence, deleteExistingAbsence, this.idAbsence);

                // A non-empty string is the limit message. This employee is not saved, but the
                // loop goes on.
                if (errorString != "")
                {
                    ShowAlertBox(errorString, "Error");
                    hasError = true;
                }
                else
                {
					//concatenate the files with ";" to save in the database
					string allFiles = "";
					// Joins the full paths from GetFiles, each followed by ";". For example, files
					// a and b give "a;b;".
					for (int i = 0; i < tempFolderFiles.Length; i++)
					{
						allFiles += tempFolderFiles[i] + ";";
					}

					Guid idAproval = Guid.Empty;

                    // For an update, the absence id is parsed into idAproval; for a new absence it
                    // stays Guid.Empty.
                    if(!addAbsence)
                    {
                        //Get the idapproval that already exists on the absence
                        if (!Guid.TryParse(this.idAbsence, out idAproval))
                        {
                            idAproval = Guid.Empty;
                        }
                    }

                    // Insert a Employee's Absences
                    list = TimeTrackLogic.Logic.Core.ProcessAbsencesToDB(idEmployee, dateStartAux, dateEndAux, idReasons, observations, autoApproved,
                        addAbsence, idAproval, countNumberDays, allFiles, adminApproval, idEmployeeString != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), out idApprovals, "", "Portal");

                    // Alerts go out only when the absence is not auto-approved. If no approval ids
                    // came back, idAproval is used instead, which is Guid.Empty for a new absence.
                    if (!autoApproved)
                    {
                        if (idApprovals.Count == 0)
                        {
                            idApprovals.Add(idAproval);
                        }
                        //send alert the super admin to validate the absence
                        TimeTrackLogic.Logic.Core.needToSendAlert(idEmployeeString, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults.ToString(), dateStartAux, "", "", "", "", "", idApprovals[0].ToString(), "", "AbsencesVacations/" + "FormConsultAbsences.aspx?idEmployee=" + idEmployeeString + "&date=" + dateStartAux.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Absence, reasonName);
                        // Same link and approval id as the alert above, but sent with the
                        // mark-absences alert type.
                        TimeTrackLogic.Logic.Core.needToSendAlert(idEmployeeString, AppIdentifiers.idAlertsTypeMarkAbsences.ToString(), dateStartAux, "", "", "", "", "", idApprovals[0].ToString(), "", "AbsencesVacations/" + "FormConsultAbsences.aspx?idEmployee=" + idEmployeeString + "&date=" + dateStartAux.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Absence, reasonName);
                    }

                    // Messages below are checked in the order empty, -2, -3, -4, -5, -6, -1. A
                    // list holding both -1 and -3 therefore shows only the -3 warning.
                    if (list.Count == 0 || list.Contains(-1) || list.Contains(-2) || list.Contains(-3) || list.Contains(-4) || list.Contains(-5) || list.Contains(-6))
                    {
                        hasError = true;
                    }

                    // alert is created at the top of each pass, so this branch never runs as the
                    // code stands.
                    if (alert == null)
                    {
                        alert = new ArrayList();
                    }

                    // Verify if it was not possible to register the absence for this employee because it is missing the schedule, vacation dates or totalizers
                    if (list.Count == 0)
                    {
                        // An empty list means nothing was written; for a new absence the message
                        // also hints at missing schedules.
                        if (addAbsence)
                        {
                            alert.Add(Resx.AbsencesNotBeenAddedToTheEmployee);
                            alert.Add(Resx.ThisMayNotHaveSetSchedulesForDaySInQuestion);
                        }
                        else
                        {
                            alert.Add(Resx.ErrorUpdatingTheAbsenceOfTheEmployee);
                        }
                        // The messages are joined with no separator between them.
                        string errorString2 = String.Empty;
                        for (int i = 0; i < alert.Count; i++)
                        {
                            errorString2 += alert[i].ToString();
                        }
                        ShowAlertBox(errorString2, "Info");
                    }
                    else if (list.Contains(-2))
                    {
                        ShowAlertBox(Resx.NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence, "Warning");
                    }
                    else if (list.Contains(-3))
                    {
                        ShowAlertBox(Resx.HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason, "Warning");
                    }
                    else if (list.Contains(-4))
                    {
                        ShowAlertBox(Resx.DoNotHaveTheMinimumTimeSelectedSoYouCanUseThisAbsenceRatio, "Warning");
                    }
                    else if (list.Contains(-5))
                    {
                        ShowAlertBox(Resx.SelectedLongerThanAllowedToBeAbleToUseThisAbsenceRatio, "Warning");
                    }
                    else if (list.Contains(-6))
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    }
                    else if (list.Contains(-1))
                    {
                        if (addAbsence)
                        {
                            alert.Add(Resx.ErrorInsertingTheEmployeesAbsence);
                        }
                        else
                        {
                            alert.Add(Resx.ErrorUpdatingTheAbsenceOfTheEmployee);
                        }
                        string errorString3 = String.Empty;
                        for (int i = 0; i < alert.Count; i++)
                        {
                            errorString3 += alert[i].ToString();
                        }
                        ShowAlertBox(errorString3, "Error");
                    }
                    else if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        // Recalculation runs only when this employee's save returned no error code
                        // and AutomaticRecalcData is set.
                        TimeTrackLogic.Logic.Core.RecalcData(null, idEmployeeString, dateStartAux, dateEndAux, false);
                    }
                }
            }
            // Any failure skips the success message and keeps the temp folder, so the uploaded
            // files stay in tempPath.
            if (hasError)
            {
                return;
            }
            if (addAbsence)
            {
                // Success sends the user to the absence list page.
                ShowAlertBox(Resx.TheEmployeesAbsenceHasBeenAdded, "Success", "FormConsultAbsences.aspx");
            }
            else
            {
                ShowAlertBox(Resx.EmployeeAbsenceUpdated, "Success", "FormConsultAbsences.aspx");
            }

            // The uploaded files are removed only after every employee was saved without error.
            this.TryDeleteTempFolder();
       }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error add new absence", ex);
            // Any unexpected exception is logged, then shown with the generic insert error, even
            // in update mode.
            ShowAlertBox(Resx.ErrorInsertingTheEmployeesAbsence, "Error");
        }
    }

    private void TryDeleteTempFolder()
    {
        try
        {
            // A blank path or a missing folder does nothing. The delete is recursive, a folder
            // that vanishes in between is ignored, and other errors are only logged.
            if (String.IsNullOrWhiteSpace(this.tempPath)) { return; }
            if (!Directory.Exists(this.tempPath)) { return; }

            Directory.Delete(this.tempPath, true);
        }
        catch (DirectoryNotFoundException ex) { }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete files from temp folder", ex);
        }
    }

    //Cancel button
    protected void ButtonCancel_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("FormConsultAbsences.aspx");
    }

    #endregion

    #region Events

    //When the user changes the selection on the combo box we must verify if the selected reason has a package hours balance, and update the component to show this information
    protected void ASPxComboBoxMotivo_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdatePackageHoursBalanceDisplay();
    }

    //When the user changes the start date we update the number of days and the package hours balance display
    protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
    {
        // The count is inclusive: the 3rd to the 5th gives 2 + 1 = 3. The start date also drives
        // the balance, which is why only this handler refreshes it.
        DateTime dateStart = this.ASPxDateEdit1.Date;
        DateTime dateEnd = this.ASPxDateEdit2.Date;

        // When the end is before the start the result is 0 or less, so the label keeps its old
        // value.
        int numberDaysFalse = CalculateNumberDays(dateStart, dateEnd);
        if (numberDaysFalse > 0)
        {
            ASPxLabelNumberDay.Text = Convert.ToString(numberDaysFalse);
        }
        this.UpdatePackageHoursBalanceDisplay();
    }

    protected void ASPxDateEdit2_DateChanged(object sender, EventArgs e)
    {
        DateTime dateStart = this.ASPxDateEdit1.Date;
        DateTime dateEnd = this.ASPxDateEdit2.Date;

        // Only the count changes here, because the balance depends only on the start date.
        int numberDaysFalse = CalculateNumberDays(dateStart, dateEnd);
        if (numberDaysFalse > 0)
        {
            this.ASPxLabelNumberDay.Text = Convert.ToString(numberDaysFalse);
        }

    }

    #endregion

    #region Methods

    // If the reason selected has a package hours balance we must display to the user the employee's balance for the reason period
    private void UpdatePackageHoursBalanceDisplay()
    {
        // Get the selected reason
        ReasonDto selectedReason = null;
        // Reads the selected reason's Guid and looks it up in the cached reason list. With no
        // selection the balance stays hidden.
        if (ASPxComboBoxMotivo.SelectedItem != null)
        {
            Guid idReason = Conversions.GetGuid(ASPxComboBoxMotivo.SelectedItem.Value);
            selectedReason = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(reason => reason.IdReasons == idReason);
        }            

        // See if the selected reason is so we can display a informative field
        bool showPackageBalanceField = selectedReason != null && selectedReason.DiscountFromPackageHours == 1;

        // See if there is a employee we can use to display his balance
        Guid idEmployee = Guid.Empty;
        // Own-data users see their own balance. Otherwise the balance shows only when exactly one
        // employee is selected; none or several leave Guid.Empty and hide the fields.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            idEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
        }
        else
        {
            var selectedNodes = this.SelectionTree.GetSelectedNodesReport();
            if (selectedNodes.Count == 1)
            {
                idEmployee = selectedNodes[0].IdEmployees;
            }                                   
        }

        // Update the visiblity of the fields
        bool showFields = showPackageBalanceField && idEmployee != Guid.Empty;
        this.ASPxLabelPackageHoursBalance.Visible = showFields;
        this.ASPxTextBoxPackageHoursBalance.Visible = showFields;

        // If we don't need to display just return
        if (!showFields) { return; }

        // Get the package balance
        int availablePackageHours = TimeTrackLogic.Logic.Core.GetTotalPackageHours(idEmployee, this.ASPxDateEdit1.Date);
        // GetTotalPackageHours returns minutes, which are formatted as hours for display. It uses
        // the start date from ASPxDateEdit1.
        this.ASPxTextBoxPackageHoursBalance.Text = Conversions.MinutesToHourFormat(availablePackageHours);
    }

    //Auxiliar method to calcule the number of days between two dates
    private int CalculateNumberDays(DateTime startDay, DateTime endDay)
    {
        try
        {
            // Days counts whole days, truncated, so times matter. For example, the 1st at 18:00 to
            // the 2nd at 09:00 is 15 hours, which gives 0 + 1 = 1.
            TimeSpan diffResult = endDay - startDay;
            return Convert.ToInt32(diffResult.Days) + 1;
        }
        catch
        {
            // Callers ignore -1, because they only use results above 0.
            return -1;
        }
    }

    //Download files from the server: download rule its the following downloads/idAbsencesJustification/justification
    protected void ImageButtonDownload_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        try
        {
            // The argument is the grid key. Single quotes are doubled so the value fits the quoted
            // DataTable filter expression.
            string selID = e.CommandArgument.ToString();
            DataRow[] justificationRows = dtJustifications.Select(String.Format("idAbsencesJustification = '{0}'", selID.Replace("'", "''")));

            if (justificationRows == null || justificationRows.Length == 0) { return; }

            // Get file bytes and then the name of the file
            byte[] data = (byte[])justificationRows[0]["justificationBytes"];
            // The file goes to DownloadsPath/selID/name. GetFileName strips any folder part from
            // the stored name.
            string path = Path.Combine(TimeTrackLogic.DownloadsPath, selID, Path.GetFileName(justificationRows[0]["justificationName"].ToString()));

            // Create the file from the array of bytes on the server
            track.application.Helpers.FileHelper.EnsureDirectoryExists(path);

            // FileMode.Create overwrites a file left by an earlier download of the same row.
            FileStream fs = new FileStream(path, FileMode.Create);
            fs.Write(data, 0, data.Length);
            fs.Close();

            // Open the file that was created
            FileInfo fi = new FileInfo(path);
            if (fi.Exists)
            {
                // The URL mirrors the folder layout used above and is escaped with
                // JavaScriptStringEncode before it goes into the window.open script.
                string fileUrl = TimeTrackLogic.DownloadsUrl + selID + "/" + fi.Name;
                System.Web.UI.ScriptManager.RegisterStartupScript(
                    this,
                    this.GetType(),
                    "OpenWindow",
                    "window.open('" + System.Web.HttpUtility.JavaScriptStringEncode(fileUrl) + "','_blank');",
                    true);
            }            
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error download file from server: " + ex.Message, ex);
        }
    }

    #endregion

    #region MyUpload

    private string SavePostedFile(UploadedFile uploadedFile)
    {
        // Define a path to which the current file is saved.
        if (!uploadedFile.IsValid)
            return string.Empty;

        // Invalid uploads and empty names return an empty string and add no row.
        string fileName = Path.GetFileName(uploadedFile.FileName);
        if (String.IsNullOrWhiteSpace(fileName))
            return string.Empty;
        // Saved with overwrite on, so uploading the same name again replaces the file but adds
        // another grid row.
        string path = this.tempPath + "\\" + fileName;

        // Save the file to a specific folder on the server under the defined name. 
        uploadedFile.SaveAs(path, true);

        // Get file name and bytes from FileUpload control
        if (dtJustifications != null)
        {
            // The values must follow the column order of the table from
            // getJustificationNameFromDatabase. These rows exist only in memory until the absence
            // is saved.
            dtJustifications.Rows.Add(new object[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), fileName, uploadedFile.FileBytes });
            ASPxGridView1.KeyFieldName = "idAbsencesJustification";
            ASPxGridView1.DataSource = dtJustifications;
            ASPxGridView1.DataBind();
        }

        // The returned name becomes the upload's CallbackData.
        return fileName;
    }

    // The uploading process is started when a user selects a file, then a progress bar is displayed and the final phase occures.
    protected void UploadFile(object sender, FileUploadCompleteEventArgs e)
    {
        // Callback data (e.Callback result) can be used to update the label text after the file is uploaded.
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    #endregion

    #region Grid

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelled so the grid deletes nothing itself; the row is removed in the database and the
        // grid is rebound below.
        e.Cancel = true;
        try
        {
            string selID = e.Keys["idAbsencesJustification"].ToString();
            // Keys that are "-1" or empty are skipped.
            if (selID != "-1" && selID != "")
            {
                TimeTrackLogic.DbMethods.deleteJustificationFromDatabase(selID);
                // Reloading from the database replaces the table, so rows added in memory by
                // uploads leave the grid while their files stay in tempPath.
                dtJustifications = TimeTrackLogic.DbMethods.getJustificationNameFromDatabase(idAbsence);
                ASPxGridView1.KeyFieldName = "idAbsencesJustification";
                ASPxGridView1.DataSource = dtJustifications;
                ASPxGridView1.DataBind();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete Absence: " + ex.Message, ex);
        }
    }

    #endregion

}
