/*
 * Lists employees' automatically assigned schedules for a date range and lets the user add, change
 * or delete them in a DevExpress grid. The consult button runs GetTable, which saves the chosen
 * dates, queries AiScheduleDto rows by employee and date, merges employee display data and stores
 * the resulting view models in session. BindGridView then feeds that session list, plus a schedule
 * combo list, to the grid. The grid is rebound from session on every postback and callback, so
 * GetTable must have filled the list before the row handlers can find their rows.
 */
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Models;
using track.application.ViewModels;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public class AiScheduleList : BasePageExtended {
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonConsult;
    protected DevExpress.Web.ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;
    /// <summary>
    /// Kept in session so the queried rows survive postbacks and callbacks. It stays null until
    /// GetTable runs, and the row handlers look up rows in it by AiSchedule.Id.
    /// </summary>
    public List<AiScheduleListViewModel> AiScheduleListViewModel {
        get { return GetSessionValue<List<AiScheduleListViewModel>>("AiScheduleListViewModel"); }
        set { SetSessionValue("AiScheduleListViewModel", value); }
    }

    protected void Page_Load(object sender, EventArgs e) {
        try {
            // Returns before anything else when the user lacks the function or the licence lacks
            // the automatic scales module; the value passed is null when the logic or the licence
            // is missing.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalAiScheduleList, this.TimeTrackLogic?.fLicence?.ModuleAutomaticScales)) return;
            loadLanguageResources();
            // On first load only the date editors are filled, from the filters saved in
            // EmployeeDetails, and nothing is queried until the user consults. Every later request
            // rebinds the grid so its edit and selection events work on the same data.
            if (!IsCallback && !IsPostBack) {
                AddViewPageAudit("AutomaticScales", "");
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            } else {
                BindGridView();
            }
        } catch (Exception ex) {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources() {
        this.PageHeaderLabel.Text = Resources.Localization.Resx.AutomaticScales;
        this.UpdateBreadcrumbText(Resx.Schedules, this.PageHeaderLabel.Text);
        this.SetActiveMenuItems("ParentSchedules", "AiScheduleList");
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView() {
        // The IdSchedule combo column gets its items before the grid binds, so each row's schedule
        // can be shown and chosen. If the column is not found, the grid still binds.
        GridViewDataComboBoxColumn scheduleId = this.ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdSchedule");
        if (scheduleId != null) {
            scheduleId.PropertiesComboBox.DataSource = this.GetAiScheduleComboList();
        }
        this.ASPxGridView1.DataSource = AiScheduleListViewModel;
        this.ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Returns the enabled schedules with the schedule identified by AppIdentifiers.idSchedules in
    /// first place. If that schedule is already enabled, or is not found among the auxiliary
    /// schedules, the enabled list comes back unchanged; a null enabled list becomes an empty one.
    /// </summary>
    private List<ScheduleDto> GetAiScheduleComboList() {
        var scheduleEnabledList = TimeTrackLogic.Logic.EmployeeDetails.ScheduleEnabledList ?? new List<ScheduleDto>();

        // Verificar se o schedule unit já está na lista, se sim retorna o anterior
        if (scheduleEnabledList.Any(schedule => schedule.IdSchedules == AppIdentifiers.idSchedules)) {
            return scheduleEnabledList;
        }

        // Retorna a lista com o schedule unit inserido em primeira posição
        var scheduleUnit = TimeTrackLogic.Logic.AuxiliarTables.Schedules?
            .FirstOrDefault(schedule => schedule.IdSchedules == AppIdentifiers.idSchedules);

        if (scheduleUnit == null) {
            return scheduleEnabledList;
        }

        // Copying keeps the insert off the list held in EmployeeDetails, so repeated binds do not
        // add the schedule to it again.
        var newScheduleList = scheduleEnabledList.ToList();  // Criar uma nova lista
        newScheduleList.Insert(0, scheduleUnit);             // Insere o escala igual a unitário no índice 0

        return newScheduleList;
    }

    public void GetTable() {
        // The chosen dates are written back to EmployeeDetails, so the next first load of the page
        // starts with them.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEditEndDate.Date;

        // Users whose role limits them to their own data are filtered by IdEmployeeList; others
        // are filtered by the employees picked in the selection tree. Dates run from midnight of
        // the start day to the value GetEndDay gives for the end date, and rows are sorted by
        // employee, then date.
        var scheduleAutoList = ViewModelFactory.CreateMany(
            TimeTrackLogic.Logic.CrudService.GetByFilters<AiScheduleDto>(new List<CrudFilter>{
                CrudFilter.In("IdEmployee", this.TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? this.TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : this.SelectionTree.GetSelectedEmployees()),
                CrudFilter.Between("Date", this.ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(this.ASPxDateEditEndDate.Date))
            }).OrderBy(x => x.IdEmployee).ThenBy(x => x.Date).ToList()
        );

        // Employee display fields are filled on the view models before the list goes to session
        // and the grid.
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(scheduleAutoList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        this.AiScheduleListViewModel = scheduleAutoList;
        this.BindGridView();
    }

    /// <summary>
    /// Builds a record from the IdSchedule and Date editor values and saves it through the CRUD
    /// service. e.Cancel and CancelEdit stop the grid's own insert on the bound list and close the
    /// editor.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e) {
        var scheduleAuto = new AiScheduleDto();
        scheduleAuto.IdSchedule = Conversions.GetGuid(e.NewValues["IdSchedule"]);
        scheduleAuto.Date = Conversions.GetDateTime(e.NewValues["Date"]);
        // A schedule chosen by hand is marked manual, as in the update handler.
        scheduleAuto.IsManual = true;

        this.TimeTrackLogic.Logic.CrudService.Add(scheduleAuto);
        e.Cancel = true;
        this.ASPxGridView1.CancelEdit();
        this.BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e) {
        // Deletes only when the key matches a row in the session list, so a key outside the
        // current query is ignored.
        var id = (Guid)e.Keys["Id"];
        var editedRow = this.AiScheduleListViewModel.FirstOrDefault(x => x.AiSchedule.Id == id);
        if (editedRow != null) {
            this.TimeTrackLogic.Logic.CrudService.Delete<AiScheduleDto>(id);
        }
        e.Cancel = true;
        this.BindGridView();
    }

    /// <summary>
    /// Only the schedule of the stored record is changed: the record from the session list is
    /// updated in place, flagged manual and saved.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e) {
        var id = (Guid)e.Keys["Id"];
        var scheduleAuto = this.AiScheduleListViewModel.FirstOrDefault(x => x.AiSchedule.Id == id)
            .AiSchedule;

        if (scheduleAuto != null) {
            scheduleAuto.IdSchedule = Conversions.GetGuid(e.NewValues["IdSchedule"]);
            scheduleAuto.IsManual = true;
            this.TimeTrackLogic.Logic.CrudService.Update(scheduleAuto);
        }

        e.Cancel = true;
        this.ASPxGridView1.CancelEdit();
        this.BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e) {
        // IdSchedule is the only required field, and the validation message is fixed text.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "IdSchedule", }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e) {
        try {
            // Reads the Id of each selected row; with none selected, the user is warned and
            // nothing is deleted.
            var selectedValues = this.ASPxGridView1.GetSelectedFieldValues(new string[] { "Id" });

            if (selectedValues.Count == 0) {
                this.ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }
            // Each Id is parsed from its string form and deleted only if it matches a row in the
            // session list. The success message follows the loop however many rows matched.
            foreach (var item in selectedValues) {
                var id = Guid.Parse(item.ToString());
                var editedRow = this.AiScheduleListViewModel.FirstOrDefault(x => x.AiSchedule.Id == id);

                if (editedRow != null) {
                    this.TimeTrackLogic.Logic.CrudService.Delete<AiScheduleDto>(id);
                }
            }

            this.ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.Schedule), "Success", "");
            this.BindGridView();
        } catch (Exception ex) {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    protected void ASPxGridView1_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e) {
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e) {
        this.GetTable();
    }
}
