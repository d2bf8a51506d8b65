/*
 * Shows one selected employee's records for the day window of the selected work resume: movements,
 * absences, vacations, extra hours and hour packages, each in its own tab and DevExpress grid. On
 * the first request, LoadInitData queries the five lists, stores them in session through the
 * properties below, and BindGridView attaches them to the grids; later postbacks and callbacks
 * only rebind from session. Each approve or delete handler reads the selected grid keys and finds
 * them in the session list. It then saves each record with lock checks, alerts and tracking calls,
 * may recalculate, and finally calls LoadInitData to refresh everything. Extra hours are edited
 * inline through the grid's row-update event rather than through buttons.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Models;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.infrastructure.integration;
using track.domain;
using track.domain.Helpers;
using DevExpress.Data;

namespace Web
{
    public partial class PanelApprovalList : BasePageExtended
    {
        #region views

        /// <summary>
        /// Each of these five lists is kept in session under a key equal to the property name, so
        /// data loaded by LoadInitData survives postbacks and callbacks. The handlers look selected
        /// ids up in these lists rather than re-querying, and they change the stored objects in
        /// place before saving them.
        /// </summary>
        public List<MovementDto> PanelApprovalMovementList { get => GetSessionValue<List<MovementDto>>("PanelApprovalMovementList"); set => SetSessionValue("PanelApprovalMovementList", value); }
        public List<AbsenceWithReasonDto> PanelApprovalAbsenceList { get => GetSessionValue<List<AbsenceWithReasonDto>>("PanelApprovalAbsenceList"); set => SetSessionValue("PanelApprovalAbsenceList", value); }
        public List<VacationDto> PanelApprovalVacationList { get => GetSessionValue<List<VacationDto>>("PanelApprovalVacationList"); set => SetSessionValue("PanelApprovalVacationList", value); }
        public List<WorkResumeDto> PanelApprovalWorkResumeDtoList { get => GetSessionValue<List<WorkResumeDto>>("PanelApprovalWorkResumeDtoList"); set => SetSessionValue("PanelApprovalWorkResumeDtoList", value); }
        public List<HourPackageResumeDto> PanelApprovalHourPackageList { get => GetSessionValue<List<HourPackageResumeDto>>("PanelApprovalHourPackageList"); set => SetSessionValue("PanelApprovalHourPackageList", value); }


        #endregion

        /// <summary>
        /// Runs on every request: access is checked first, and localized texts are applied each
        /// time because controls are rebuilt per request, before any data work.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                #region Validations / default Methods


                // When access fails the method returns early, so neither texts nor grid data
                // sources are set for this request.
                if (!ValidateUserAccess())
                    return;

                loadLanguageResources();

                // Only the first plain request queries the database and writes the view audit.
                // Postbacks and DevExpress callbacks (paging, sorting, selection, edits, button
                // clicks) rebind from the session lists, so the grids have a data source before
                // handlers call GetSelectedFieldValues.
                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("Approvals", "");
                    LoadInitData();

                }
                else
                {
                    BindGridView();
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure here is logged and swallowed, so the page still renders, possibly
                // with grids left unbound.
                AppLog.Log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Binds each of the five grids to its session list. It has to run on every request because
        /// the grids do not keep a code-assigned data source between requests.
        /// </summary>
        private void BindGridView()
        {
            // The movement type column is a combo column; giving it the MovimentTypes auxiliary
            // list lets the stored values be matched to the combo's items. The null check keeps
            // the page working when no column has that field name.
            GridViewDataComboBoxColumn? ColumnMovements = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "MovimentType"); ;
            if (ColumnMovements != null)
                ColumnMovements.PropertiesComboBox.DataSource = Logic.AuxiliarTables.MovimentTypes;

            ASPxGridView1.DataSource = PanelApprovalMovementList;
            ASPxGridView1.DataBind();

            ASPxGridViewAbsences.DataSource = PanelApprovalAbsenceList;
            ASPxGridViewAbsences.DataBind();

            ASPxGridViewVacations.DataSource = PanelApprovalVacationList;
            ASPxGridViewVacations.DataBind();

            ASPxGridViewExtraHours.DataSource = PanelApprovalWorkResumeDtoList;
            ASPxGridViewExtraHours.DataBind();

            ASPxGridViewPackageHours.DataSource = PanelApprovalHourPackageList;
            ASPxGridViewPackageHours.DataBind();

        }

        /// <summary>
        /// Applies localized strings to the grid resources of all five grids, the five tab captions
        /// and the two confirmation questions.
        /// </summary>
        private void loadLanguageResources()
        {
            ConfigureGridResources(ASPxGridView1);
            ConfigureGridResources(ASPxGridViewAbsences);
            ConfigureGridResources(ASPxGridViewVacations);
            ConfigureGridResources(ASPxGridViewExtraHours);
            ConfigureGridResources(ASPxGridViewPackageHours);

            // Tab indexes are positional: 0 movements, 1 absences, 2 vacations, 3 extra hours, 4
            // hour packages. Reordering the tabs in the markup means changing these indexes too.
            ASPxPageControl1.TabPages[0].Text = Resx.Movements;
            ASPxPageControl1.TabPages[1].Text = Resx.Absences;
            ASPxPageControl1.TabPages[2].Text = Resx.Vacations;
            ASPxPageControl1.TabPages[3].Text = Resx.ExtraHours;
            ASPxPageControl1.TabPages[4].Text = Resx.PackageHours;

            // These protected fields can be read by the page markup, because the generated page
            // class derives from this one. They are set again on every request from the current
            // language.
            questionApprove = Resx.WantApproveSelectedRecords;
            questionDelete = Resx.WantDeleteSelectedRecords;
        }

        /// <summary>
        /// Reloads all five lists for the selected employee and rebinds them. Every action handler
        /// calls it at the end, so after a batch the grids show what the database returns rather
        /// than the edited session objects.
        /// </summary>
        private void LoadInitData()
        {
            // Users without the admin-approval right get the checkbox forced off and disabled, so
            // the approve handlers always take the regular approval path for them.
            if (!Logic.EmployeeDetails.User.AdminApprovalBool)
            {
                ASPxCheckBoxAdminApproval.Checked = false;
                ASPxCheckBoxAdminApproval.Enabled = false;
            }

            // The query window is bounded by the selected work resume's StartOfDay and EndOfDay
            // values, not by calendar midnight.
            DateTime StartDate = this.EmployeeTreatmentViewModelSelected.WorkResume.StartOfDay;
            DateTime EndDate = this.EmployeeTreatmentViewModelSelected.WorkResume.EndOfDay;

            // A single-element list, because the repository and filter calls take a list of
            // employees.
            List<Guid> ListEmployee = new List<Guid>() { EmployeeTreatmentViewModelSelected.IdEmployee };

            // Movements come from the not-approved query. Absences and vacations use repository
            // calls whose fixed extra arguments are passed as they stand.
            PanelApprovalMovementList = Logic.MovementRepository.GetListNotApproved(ListEmployee, StartDate, EndDate);
            PanelApprovalAbsenceList = Logic.AbsenceRepository.GetAbsencesWithReasonListDto(ListEmployee, StartDate, EndDate, null, 0, 2, false);
            PanelApprovalVacationList = Logic.VacationRepository.GetVacationListDto(ListEmployee, StartDate, EndDate, 2);

            // Work resumes are fetched for the window with no approval filter and ordered by
            // employee, then date. Extra-hour rows therefore stay listed after they are edited.
            PanelApprovalWorkResumeDtoList = CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[] {
                        CrudFilter.In("IdEmployee", ListEmployee),
                        CrudFilter.Between("Date", StartDate, EndDate)
                    })
                .OrderBy(x => x.IdEmployee)
                .ThenBy(x => x.Date)
                .ToList();

            // Hour packages are limited to rows with Approved equal to 0 and
            // JustificationByEmployee equal to 1. Once a handler below sets Approved to true, the
            // row drops out on the next reload.
            PanelApprovalHourPackageList = CrudService.GetByFilters<HourPackageResumeDto>(new CrudFilter[] {
                        CrudFilter.In("IdEmployee", ListEmployee),
                        CrudFilter.Between("Date", StartDate, EndDate),
                        CrudFilter.Equal("Approved", 0),
                        CrudFilter.Equal("JustificationByEmployee", 1)
                    })
                .OrderBy(x => x.IdEmployee)
                .ThenBy(x => x.Date)
                .ToList();

            // Binding here is required on the first load, because Page_Load binds directly only on
            // postbacks and callbacks.
            BindGridView();
        }


        #region Moviments



        /// <summary>
        /// Approves the selected movements. Each selected id found in the session list is skipped
        /// on a locked day. Otherwise it is force-approved (admin checkbox) or checked and recorded
        /// through the approval chain, then saved; on success, tracking requests are resolved and
        /// two alerts are sent. Example with three selections: the first gets -2 from
        /// AddOrUpdateApprovals, the second gets false from CheckApprovedOrNot, the third gets
        /// true. The first is not saved, the second is saved with Approved false and the third is
        /// saved approved, so approvedRecords is 2 and the Info summary is shown.
        /// </summary>
        protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // OfType<Guid> silently drops null or non-Guid key values. Ids that are not in the
                // session list are skipped by the null check below.
                List<Guid> ListSelectedMoviments = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList();

                if (ListSelectedMoviments.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseTheDataToApprove, "Warning", "");
                    return;
                }

                int approvedRecords = 0;
                bool sendAlertApproved = false;

                foreach (var idSelected in ListSelectedMoviments)
                {
                    MovementDto? Moviment = PanelApprovalMovementList.FirstOrDefault(x => x.IdMoviments == idSelected);

                    if (Moviment != null)
                    {
                        // The lock check uses the page's selected work resume, employee and date,
                        // not the movement's own values, so its arguments are the same for every
                        // record in the loop. When it returns true, the record is skipped after a
                        // warning.
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        // A checked admin approval bypasses the approval chain entirely and sets
                        // both Approved and ApprovedBySuperior.
                        if (ASPxCheckBoxAdminApproval.Checked)
                        {
                            Moviment.Approved = true;
                            Moviment.ApprovedBySuperior = true;
                        }
                        else
                        {
                            // Starts as true so that a user with the admin-approval right, who
                            // skips the block below, saves the record as approved without any
                            // approval entry being recorded.
                            bool AprovedOrNot = true;

                            if (!Logic.EmployeeDetails.User.AdminApprovalBool)
                            {
                                AprovedOrNot = Logic.Core.CheckApprovedOrNot("moviments", Moviment.IdMoviments, Logic.EmployeeDetails.Employee.IdEmployees, Moviment.IdEmployee, Logic.EmployeeDetails.User.AutomaticApproval, false, true);

                                // A return value of -2 leaves the movement unsaved and uncounted,
                                // but still switches the summary to the Info variant.
                                if (Logic.Core.AddOrUpdateApprovals("moviments", Moviment.IdMoviments, Logic.EmployeeDetails.Employee.IdEmployees, Moviment.IdEmployee, AprovedOrNot, true) == -2)
                                {
                                    sendAlertApproved = true;
                                    continue;
                                }
                            }

                            // A record saved with Approved false still counts in approvedRecords,
                            // because the counter follows successful updates. This flag switches
                            // the summary to the message about records needing another approval.
                            if (!AprovedOrNot)
                                sendAlertApproved = true;

                            Moviment.Approved = AprovedOrNot;
                        }

                        // Tracking requests and alerts run only after a successful update, so a
                        // failed save sends no notification.
                        if (Logic.CrudService.Update(Moviment))
                        {
                            ++approvedRecords;
                            // Both alerts are keyed to the movement's employee and carry a link to
                            // that employee's movements page dated today, not the movement's date.
                            // The first uses the approved/rejected info alert type; the second
                            // uses the movement-approval type.
                            Logic.Core.CheckTrackingRequests(Moviment.IdMoviments, "moviments", Moviment.IdEmployee, true, false, this.EmployeeDetails.IdEmployee);

                            //Alert para o empregado da aprovação
                            Logic.Core.NeedToSendAlert(Moviment.IdEmployee, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "", Moviment.IdMoviments, Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + Moviment.IdEmployee + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);

                            //Alert para o supervisor 
                            Logic.Core.NeedToSendAlert(Moviment.IdEmployee, AppIdentifiers.idAlertsTypeApproveMoviments, DateTime.Now, "", "", "", "", "", Moviment.IdMoviments, Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + Moviment.IdEmployee + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                        }
                    }
                }

                // The summary is shown once after the loop, with the count of saved records.
                if (sendAlertApproved)
                    ShowAlertBox(Resx.ApprovalCompletedApprovedM + " " + approvedRecords + " " + Resx.NewSMovementS + Resx.ThereAreRecordsThatHaveNotBeenApprovedBecauseTheyRequireAnotherApproval, "Info", "");
                else
                    ShowAlertBox(Resx.ApprovalCompletedApprovedM + " " + approvedRecords + " " + Resx.NewSMovementS, "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                // Re-queries the data so the grids show the stored state instead of the objects
                // edited in session.
                LoadInitData();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

        }
        /// <summary>
        /// Deleting movements is a soft delete: Ignored is set and the movement is saved, then
        /// tracking requests are resolved and the same two alerts are sent with the disapproved
        /// text. There is no approval-chain step, and the admin checkbox is not consulted.
        /// </summary>
        protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                List<Guid> ListSelectedMoviments = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList();

                if (ListSelectedMoviments.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustChooseTheDataToDelete, "Warning", "");
                    return;
                }

                int RecordsDelete = 0;

                foreach (var idSelected in ListSelectedMoviments)
                {
                    MovementDto? Moviment = PanelApprovalMovementList.FirstOrDefault(x => x.IdMoviments == idSelected);

                    if (Moviment != null)
                    {
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        Moviment.Ignored = true;
                        if (Logic.CrudService.Update(Moviment))
                        {
                            ++RecordsDelete;
                            // The two booleans are passed in the opposite order from the approve
                            // handler: false, true here versus true, false there.
                            Logic.Core.CheckTrackingRequests(Moviment.IdMoviments, "moviments", Moviment.IdEmployee, false, true, this.EmployeeDetails.IdEmployee);


                            //Alert para o empregado da aprovação
                            Logic.Core.NeedToSendAlert(Moviment.IdEmployee, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "", Moviment.IdMoviments, Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + Moviment.IdEmployee + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);

                            //Alert para o supervisor 
                            Logic.Core.NeedToSendAlert(Moviment.IdEmployee, AppIdentifiers.idAlertsTypeApproveMoviments, DateTime.Now, "", "", "", "", "", Moviment.IdMoviments, Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + Moviment.IdEmployee + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                        }
                    }
                }

                // Only saved records are counted; ids skipped for a lock or a missing list entry
                // are left out.
                ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + RecordsDelete + " " + Resx.Movements, "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                LoadInitData();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        protected string textMoviments = "Aprovações";

        /// <summary>
        /// Both are empty until loadLanguageResources fills them on each request.
        /// </summary>
        protected string questionApprove = "";
        protected string questionDelete = "";
        #endregion


        #region Absences
        /// <summary>
        /// Approves selected absences with the same decision logic as movements, applied to the
        /// nested Absence object, and also stores a justification text on each one before saving.
        /// Tracking requests are resolved after the alerts here, the reverse of the movements
        /// handler.
        /// </summary>
        protected void ASPxButtonApproveSelectedAbsences_Click(object sender, EventArgs e)
        {
            // The justification is taken from the SendA hidden field; an empty value is replaced
            // by a fixed default text.
            string Justify = SendA.Value.ToString();

            if (string.IsNullOrEmpty(Justify))
                Justify = "Ausência aprovada ";

            try
            {
                List<Guid> ListSelectedAbsences = ASPxGridViewAbsences.GetSelectedFieldValues("IdAbsences").OfType<Guid>().ToList();

                if (ListSelectedAbsences.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustChooseTheAbsencesToApprove, "Warning", "");
                    return;
                }

                int approvedRecords = 0;
                bool sendAlertApproved = false;

                foreach (var idSelected in ListSelectedAbsences)
                {
                    var AbsenceWithReasonDto = PanelApprovalAbsenceList.FirstOrDefault(x => x.IdAbsences == idSelected);

                    if (AbsenceWithReasonDto != null)
                    {
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        if (ASPxCheckBoxAdminApproval.Checked)
                        {
                            // The flags are set on the nested Absence, which is also the object
                            // passed to Update below.
                            AbsenceWithReasonDto.Absence.Approved = true;
                            AbsenceWithReasonDto.Absence.ApprovedBySuperior = true;
                        }
                        else
                        {
                            bool AprovedOrNot = true;

                            if (!Logic.EmployeeDetails.User.AdminApprovalBool)
                            {
                                AprovedOrNot = Logic.Core.CheckApprovedOrNot("absences", AbsenceWithReasonDto.Absence.IdAbsences, Logic.EmployeeDetails.Employee.IdEmployees, AbsenceWithReasonDto.Absence.IdEmployees, Logic.EmployeeDetails.User.AutomaticApproval, false, true);

                                if (Logic.Core.AddOrUpdateApprovals("absences", AbsenceWithReasonDto.Absence.IdAbsences, Logic.EmployeeDetails.Employee.IdEmployees, AbsenceWithReasonDto.Absence.IdEmployees, AprovedOrNot, true) == -2)
                                {
                                    sendAlertApproved = true;
                                    continue;
                                }
                            }

                            if (!AprovedOrNot)
                                sendAlertApproved = true;

                            AbsenceWithReasonDto.Absence.Approved = AprovedOrNot;
                        }

                        // The justification is written on every absence that reaches the save,
                        // whether it ends up force-approved, approved or not approved.
                        AbsenceWithReasonDto.Absence.Justify = Justify;

                        if (Logic.CrudService.Update(AbsenceWithReasonDto.Absence))
                        {
                            ++approvedRecords;

                            //Alert para o empregado da aprovação
                            Logic.Core.NeedToSendAlert(AbsenceWithReasonDto.Absence.IdEmployees, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "", AbsenceWithReasonDto.Absence.IdAbsences, Resx.Approved, "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + AbsenceWithReasonDto.Absence.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Absences);

                            //Alert para o supervisor 
                            Logic.Core.NeedToSendAlert(AbsenceWithReasonDto.Absence.IdEmployees, AppIdentifiers.idAlertsTypeApproveAbences, DateTime.Now, "", "", "", "", "", AbsenceWithReasonDto.Absence.IdAbsences, Resx.Approved, "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + AbsenceWithReasonDto.Absence.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Absences);

                            // Tracking uses the reject-false, approve-true flag order, matching
                            // the movements approve handler.
                            Logic.Core.CheckTrackingRequests(AbsenceWithReasonDto.Absence.IdAbsences, "absences", AbsenceWithReasonDto.Absence.IdEmployees, true, false, this.EmployeeDetails.IdEmployee);
                        }
                    }
                }

                if (sendAlertApproved)
                    ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + approvedRecords + " " + Resx.NewAbsences + Resx.ThereAreRecordsThatHaveNotBeenApprovedBecauseTheyRequireAnotherApproval, "Info", "");
                else
                    ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + approvedRecords + " " + Resx.NewAbsences, "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                LoadInitData();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

        }
        /// <summary>
        /// Deletes the selected absences in two steps. Each absence is first saved with the
        /// justification copied into Justify and Comments and DeletedAt set to now; only if that
        /// update succeeds is it deleted through the CRUD service. Unlike the approve handler, an
        /// empty justification is not replaced by a default here.
        /// </summary>
        protected void ASPxButtonDeleteSelectedAbsences_Click(object sender, EventArgs e)
        {

            string Justify = SendA.Value.ToString();

            try
            {
                List<Guid> ListSelectedAbsences = ASPxGridViewAbsences.GetSelectedFieldValues("IdAbsences").OfType<Guid>().ToList();

                if (ListSelectedAbsences.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustChooseAbsencesToDelete, "Warning", "");
                    return;
                }

                int RecordsDeleted = 0;

                foreach (var idSelected in ListSelectedAbsences)
                {
                    var AbsenceWithReasonDto = PanelApprovalAbsenceList.FirstOrDefault(x => x.IdAbsences == idSelected);

                    if (AbsenceWithReasonDto != null)
                    {
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        // Justify and Comments both receive the same hidden-field text.
                        AbsenceWithReasonDto.Absence.Justify = Justify;
                        AbsenceWithReasonDto.Absence.Comments = Justify;
                        AbsenceWithReasonDto.Absence.DeletedAt = DateTime.Now;

                        if (Logic.CrudService.Update(AbsenceWithReasonDto.Absence))
                        {
                            // The delete uses the outer DTO's IdAbsences, while the update above
                            // and the alerts use the nested Absence object.
                            Logic.CrudService.Delete<AbsenceDto>(AbsenceWithReasonDto.IdAbsences);

                            // For an absence whose reason is a system fault, or that was set by
                            // software, SetWorkResumeSystemAbsencesDeleted is also called for the
                            // employee and the absence's process date.
                            if (track.application.Helpers.DomainLogicHelper.IsSystemFault(AbsenceWithReasonDto.IdReasons, false) || AbsenceWithReasonDto.Absence.SetBySoftware)
                                Logic.Core.SetWorkResumeSystemAbsencesDeleted(AbsenceWithReasonDto.Absence.IdEmployees, AbsenceWithReasonDto.Absence.DateOfProccess);

                            ++RecordsDeleted;


                            //Alert para o empregado da aprovação
                            Logic.Core.NeedToSendAlert(AbsenceWithReasonDto.Absence.IdEmployees, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "", AbsenceWithReasonDto.Absence.IdAbsences, Resx.Disapproved, "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + AbsenceWithReasonDto.Absence.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Absences);

                            //Alert para o supervisor 
                            Logic.Core.NeedToSendAlert(AbsenceWithReasonDto.Absence.IdEmployees, AppIdentifiers.idAlertsTypeApproveAbences, DateTime.Now, "", "", "", "", "", AbsenceWithReasonDto.Absence.IdAbsences, Resx.Disapproved, "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + AbsenceWithReasonDto.Absence.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Absences);


                            Logic.Core.CheckTrackingRequests(AbsenceWithReasonDto.Absence.IdAbsences, "absences", AbsenceWithReasonDto.Absence.IdEmployees, false, true, this.EmployeeDetails.IdEmployee);
                        }
                    }
                }

                // The count covers only absences whose update succeeded; the result of the Delete
                // call is not part of it.
                ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + RecordsDeleted + " " + Resx.Absences + "!", "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                LoadInitData();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }
        #endregion


        #region vacations

        /// <summary>
        /// Approves selected vacations with the same decision logic as movements and writes the
        /// SendB hidden field into Observations. Unlike absences there is no default text, so an
        /// empty field stores an empty string in Observations on each vacation that reaches the
        /// save.
        /// </summary>
        protected void ASPxButtonApproveSelectedVacations_Click(object sender, EventArgs e)
        {
            string Justify = SendB.Value.ToString();

            try
            {
                List<Guid> ListSelectedVacations = ASPxGridViewVacations.GetSelectedFieldValues("IdVacations").OfType<Guid>().ToList();

                if (ListSelectedVacations.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseTheHolidaysToApprove, "Warning", "");
                    return;
                }

                int approvedRecords = 0;
                bool sendAlertApproved = false;

                foreach (var idSelected in ListSelectedVacations)
                {
                    VacationDto? Vacation = PanelApprovalVacationList.FirstOrDefault(x => x.IdVacations == idSelected);

                    if (Vacation != null)
                    {
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        if (ASPxCheckBoxAdminApproval.Checked)
                        {
                            Vacation.Approved = true;
                            Vacation.ApprovedBySuperior = true;
                        }
                        else
                        {
                            bool AprovedOrNot = true;

                            if (!Logic.EmployeeDetails.User.AdminApprovalBool)
                            {
                                AprovedOrNot = Logic.Core.CheckApprovedOrNot("vacations", Vacation.IdVacations, Logic.EmployeeDetails.Employee.IdEmployees, Vacation.IdEmployees, Logic.EmployeeDetails.User.AutomaticApproval, false, true);

                                if (Logic.Core.AddOrUpdateApprovals("vacations", Vacation.IdVacations, Logic.EmployeeDetails.Employee.IdEmployees, Vacation.IdEmployees, AprovedOrNot, true) == -2)
                                {
                                    sendAlertApproved = true;
                                    continue;
                                }
                            }

                            if (!AprovedOrNot)
                                sendAlertApproved = true;

                            Vacation.Approved = AprovedOrNot;
                        }

                        // Set after the approval decision, so it is also stored on force-approved
                        // vacations.
                        Vacation.Observations = Justify;
                        if (Logic.CrudService.Update(Vacation))
                        {
                            ++approvedRecords;

                            //Alert para o empregado da aprovação
                            Logic.Core.NeedToSendAlert(Vacation.IdEmployees, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "", Vacation.IdVacations, Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + Vacation.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Vacations);

                            //Alert para o supervisor 
                            Logic.Core.NeedToSendAlert(Vacation.IdEmployees, AppIdentifiers.idAlertsTypeApproveVacations, DateTime.Now, "", "", "", "", "", Vacation.IdVacations, Resx.Approved, "AbsencesVacations/Vacations.aspx?idEmployee=" + Vacation.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Vacations);

                            Logic.Core.CheckTrackingRequests(Vacation.IdVacations, "vacations", Vacation.IdEmployees, true, false, this.EmployeeDetails.IdEmployee);
                        }
                    }
                }

                if (sendAlertApproved)
                    ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + approvedRecords + " " + Resx.NewVacationS + Resx.ThereAreRecordsThatHaveNotBeenApprovedBecauseTheyRequireAnotherApproval, "Info", "");
                else
                    ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + approvedRecords + " " + Resx.NewVacationS, "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                LoadInitData();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }


        }
        /// <summary>
        /// Deletion is delegated to the vacation repository together with the justification, and
        /// Update is not called on the session object. On success, three alerts go out with the
        /// disapproved text (info, vacation approval and unmark vacation types), followed by
        /// tracking requests with the reject flags.
        /// </summary>
        protected void ASPxButtonDeleteSelectedVacations_Click(object sender, EventArgs e)
        {
            string Justify = SendB.Value.ToString();

            try
            {
                List<Guid> ListSelectedVacations = ASPxGridViewVacations.GetSelectedFieldValues("IdVacations").OfType<Guid>().ToList();

                if (ListSelectedVacations.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseTheHolidaysToEliminate, "Warning", "");
                    return;
                }

                int RecordsDeleted = 0;

                foreach (var idSelected in ListSelectedVacations)
                {
                    VacationDto? Vacation = PanelApprovalVacationList.FirstOrDefault(x => x.IdVacations == idSelected);

                    if (Vacation != null)
                    {
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        if (Logic.VacationRepository.DeleteVacationWithJustification(Vacation.IdEmployees, Vacation.IdVacations, Justify))
                        {
                            ++RecordsDeleted;

                            //Alert para o empregado da aprovação
                            Logic.Core.NeedToSendAlert(Vacation.IdEmployees, AppIdentifiers.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "", Vacation.IdVacations, Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + Vacation.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Vacations);

                            //Alert para o supervisor 
                            Logic.Core.NeedToSendAlert(Vacation.IdEmployees, AppIdentifiers.idAlertsTypeApproveVacations, DateTime.Now, "", "", "", "", "", Vacation.IdVacations, Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + Vacation.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Vacations);

                            // This third alert, of the unmark type, is sent only on deletion and
                            // has no counterpart in the approve handler.
                            Logic.Core.NeedToSendAlert(Vacation.IdEmployees, AppIdentifiers.idAlertsTypeUnmarkVacations, DateTime.Now, "", "", "", "", "", Vacation.IdVacations, Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + Vacation.IdEmployees + "&year=" + DateTime.Now.Year, "", TimeTrackLogic.PortalUrl, Resx.Vacations);

                            Logic.Core.CheckTrackingRequests(Vacation.IdVacations, "vacations", Vacation.IdEmployees, false, true, this.EmployeeDetails.IdEmployee);
                        }
                    }
                }

                ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + RecordsDeleted + " " + Resx.Vacations + "!", "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                LoadInitData();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }
        #endregion


        #region HourPackage

        /// <summary>
        /// Approves selected hour packages without the approval chain or the admin checkbox. Each
        /// package is marked Approved and given the package-hours real type; after a successful
        /// save, the extra hours for that employee and date are disapproved.
        /// </summary>
        protected void ASPxButtonApproveSelectedPackageHours_Click(object sender, EventArgs e)
        {
            try
            {
                List<Guid> ListSelectedPackage = ASPxGridViewPackageHours.GetSelectedFieldValues("IdHoursPackageResume").OfType<Guid>().ToList();

                if (ListSelectedPackage.Count == 0)
                {
                    ShowAlertBox(Resx.YouHaveToChooseTheDataToApprove, "Warning", "");
                    return;
                }

                int approvedRecords = 0;

                foreach (var idSelected in ListSelectedPackage)
                {
                    var HourPackageResumeDto = PanelApprovalHourPackageList.FirstOrDefault(x => x.IdHoursPackageResume == idSelected);

                    if (HourPackageResumeDto != null)
                    {
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        // No alerts or tracking requests are sent for hour packages, in either the
                        // approve or the delete handler.
                        HourPackageResumeDto.Approved = true;
                        HourPackageResumeDto.IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours;

                        if (Logic.CrudService.Update(HourPackageResumeDto))
                        {
                            ++approvedRecords;
                            // Runs only for saved packages, keyed by the package's own employee
                            // and date rather than the page's selection.
                            Logic.Core.DisapproveExtraHoursForEmployeeDate(HourPackageResumeDto.IdEmployee, HourPackageResumeDto.Date);
                        }
                    }
                }

                // The count covers successful updates only; locked or missing entries are left
                // out.
                ShowAlertBox(Resx.ApprovalCompletedApprovedM + " " + approvedRecords + " " + Resx.NewRegistrationS, "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                LoadInitData();

            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        /// <summary>
        /// Deleting an hour package does not remove the row; it changes its real type and approval
        /// flag.
        /// </summary>
        protected void ASPxButtonDeleteSelectedPackageHours_Click(object sender, EventArgs e)
        {
            try
            {
                List<Guid> ListSelectedPackage = ASPxGridViewPackageHours.GetSelectedFieldValues("IdHoursPackageResume").OfType<Guid>().ToList();

                if (ListSelectedPackage.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustChooseTheDataToDelete, "Warning", "");
                    return;
                }

                int RecordsDeleted = 0;

                foreach (var idSelected in ListSelectedPackage)
                {
                    var HourPackageResumeDto = PanelApprovalHourPackageList.FirstOrDefault(x => x.IdHoursPackageResume == idSelected);

                    if (HourPackageResumeDto != null)
                    {
                        if (Core.CheckIfDayIsLocked(this.EmployeeTreatmentViewModelSelected.WorkResume, this.EmployeeTreatmentViewModelSelected.IdEmployee, this.EmployeeTreatmentViewModelSelected.Date))
                        {
                            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                            continue;
                        }

                        // Approved is set to true here as well, with the ignore real type. The
                        // next reload therefore filters the row out through the Approved equal to
                        // 0 condition, and extra hours for that date are left unchanged.
                        HourPackageResumeDto.Approved = true;
                        HourPackageResumeDto.IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealIgnore;

                        // Only the counter follows the result; there are no alerts or extra-hour
                        // changes on this path.
                        if (Logic.CrudService.Update(HourPackageResumeDto))
                            ++RecordsDeleted;

                    }
                }

                ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + RecordsDeleted + " " + Resx.Data, "Success", "");

                //Call automatic Recalc If the parameter says so
                if (Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);

                LoadInitData();

            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }
        #endregion


        #region ExtraHours
        /// <summary>
        /// Handles inline edits in the extra-hours grid. The edited row is found by its key in the
        /// session list, its approval flag and three text fields are copied from the new values,
        /// and it is saved. When approval is unchecked, every extra-hour detail of that work resume
        /// is disapproved as well.
        /// </summary>
        protected void ASPxGridViewExtraHours_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            // The key is cast directly to Guid, so the grid's key field must be IdWorkResume and
            // hold Guid values.
            Guid Id = (Guid)e.Keys["IdWorkResume"];
            WorkResumeDto? Resume = PanelApprovalWorkResumeDtoList.FirstOrDefault(x => x.IdWorkResume == Id);

            if (Resume != null)
            {
                // The approval value goes through Conversions.GetBool with true as the second
                // argument. The new-values key is spelled extraHoursAproved, so it must match the
                // column's field name exactly.
                bool aprovedChecked = Conversions.GetBool(e.NewValues["extraHoursAproved"], true);

                Resume.ExtraHoursAproved = aprovedChecked;
                // A null new value is saved as an empty string rather than null, for all three
                // text fields.
                Resume.Compensation = (e.NewValues["Compensation"] != null) ? e.NewValues["Compensation"].ToString() : string.Empty;
                Resume.Fundament = (e.NewValues["Fundament"] != null) ? e.NewValues["Fundament"].ToString() : string.Empty;
                Resume.ValidationObs = (e.NewValues["ValidationObs"] != null) ? e.NewValues["ValidationObs"].ToString() : string.Empty;

                Logic.CrudService.Update(Resume);

                // Runs even if the Update call above fails, because its result is not checked.
                if (!aprovedChecked)
                    Logic.WorkResumeRepository.DisapproveAllExtraHourDetailsForWorkResume(Id);
            }

            // Cancel is set because the record was already saved above; without it the grid would
            // attempt its own update against a list data source.
            e.Cancel = true;
            ASPxGridView1.CancelEdit();

            // Reloading re-queries all five lists, so the edited row shows the stored values once
            // the callback finishes.
            LoadInitData();
        }

        #endregion


    }
}
