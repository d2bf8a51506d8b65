/*
 * Edits one schedule sequence: its code, name, active flag and number of days, where each day
 * holds one schedule element. The elements live in session as SsElementDtoList. On first load the
 * list is emptied and, when the query string carries a valid idScheduleSequence, BindDetails fills
 * it from the repository; later requests only rebind the grid. CompareNumberDaysToListCount grows
 * or trims the list to match the day count, and the grid row update and the clear button change
 * element schedules in memory only. ButtonNew_Click writes the sequence and its elements to the
 * database, creating or updating depending on the query string.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using track.domain.Constants;
using track.domain;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Models;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public class ScheduleSequenceDetails : BasePageExtended {
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonBack;
    protected DevExpress.Web.ASPxButton ASPxButtonSave;
    protected DevExpress.Web.ASPxLabel ASPxLabelName;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxName;
    protected DevExpress.Web.ASPxLabel ASPxLabelCode;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxCode;
    protected DevExpress.Web.ASPxLabel ASPxLabelNumberDays;
    protected DevExpress.Web.ASPxSpinEdit ASPxSpinEditNumberDays;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxEnable;
    protected DevExpress.Web.ASPxGridView ASPxGridViewSequentialScales;
    protected DevExpress.Web.ASPxButton ASPxButtonClear;

    /// <summary>
    /// Holds one entry per day of the sequence, numbered from 1. It is kept in session so grid
    /// edits last until the user saves.
    /// </summary>
    public List<SsElementWithScheduleDto> SsElementDtoList {
        get { return GetSessionValue<List<SsElementWithScheduleDto>>("SsElementDtoList"); }
        set { SetSessionValue("SsElementDtoList", value); }
    }

    protected void Page_Load(object sender, EventArgs e) {
        // Access needs the sequential scales function plus either a cloud installation or a
        // licence with the scales module; a null logic counts as neither.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalSequentialScales, (TimeTrackLogic?.IsCloud() ?? false) || TimeTrackLogic?.fLicence?.ModuleScales == true)) return;
        LoadLanguageResources();
        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("SequentialScales","");
            // Starts each first load from an empty list, so elements of a sequence opened earlier
            // in the same session do not carry over.
            SsElementDtoList = new List<SsElementWithScheduleDto>();

            // Without the parameter the page is in create mode with empty fields. With it, an id
            // that does not parse, or that matches no record, sends the user back to the list with
            // a warning.
            if (Request.QueryString["idScheduleSequence"] != null) {
                if (Guid.TryParse(Request.QueryString["idScheduleSequence"], out var idScheduleSequence)) {
                    var scheduleSequenceDto = TimeTrackLogic.Logic.CrudService.Get<ScheduleSequenceDto>(idScheduleSequence);
                    if (scheduleSequenceDto == null) {
                        ShowAlertBox(Resources.Localization.Resx.SequentialScales + " " + Resources.Localization.Resx.NotFoundF, "Warning", "ScheduleSequenceList.aspx");
                        return;
                    }

                    BindDetails(scheduleSequenceDto);
                    return;
                }

                // Id não é válido
                ShowAlertBox(Resources.Localization.Resx.TheIdIsNotValid, "Warning", "ScheduleSequenceList.aspx");
                return;
            }
        } else {
            this.BindGridView();
        }
    }

    private void LoadLanguageResources() {
        this.UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.SequentialScales);
        this.SetActiveMenuItems("ParentSchedules", "ScheduleSequenceList");
        ConfigureGridResources(ASPxGridViewSequentialScales);
        PageHeaderLabel.Text = Resources.Localization.Resx.SequentialScale;
        this.ASPxLabelCode.Text = Resources.Localization.Resx.Code + ":";
        this.ASPxLabelName.Text = Resources.Localization.Resx.Name + ":";
        this.ASPxButtonSave.Text = Resources.Localization.Resx.Save;
        this.ButtonBack.Text = Resources.Localization.Resx.Back;
        this.ASPxButtonClear.Text = Resources.Localization.Resx.ClearSequence;
        this.ASPxCheckBoxEnable.Text = Resources.Localization.Resx.ActiveF;
        this.ASPxLabelNumberDays.Text = Resources.Localization.Resx.NumberOfDays + ":";
    }

    /// <summary>
    /// Copies the record into the editors and loads its elements, then aligns the list with
    /// NumberDays so the grid shows exactly that many rows. For example, four stored elements and
    /// NumberDays 6 gives two extra default days.
    /// </summary>
    private void BindDetails(ScheduleSequenceDto scheduleSequenceDto) {
        if (scheduleSequenceDto != null) {
            this.ASPxTextBoxCode.Text = scheduleSequenceDto.Code;
            this.ASPxTextBoxName.Text = scheduleSequenceDto.Name;
            this.ASPxSpinEditNumberDays.Value = scheduleSequenceDto.NumberDays;
            ASPxCheckBoxEnable.Checked = scheduleSequenceDto.Enable;

            SsElementDtoList = TimeTrackLogic.Logic.ScheduleSequenceRepository
                .GetSsElementWithScheduleDtoByScheduleSequence(scheduleSequenceDto.IdScheduleSequence);

            this.CompareNumberDaysToListCount();

            BindGridView();
        }
    }

    private void BindGridView() {
        GridViewDataComboBoxColumn employeeId = this.ASPxGridViewSequentialScales.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdSchedule");
        if (employeeId != null) {
            // The IdSchedule combo column takes its items from EmployeeDetails.ScheduleList before
            // the grid binds.
            employeeId.PropertiesComboBox.DataSource = this.EmployeeDetails.ScheduleList;
        }
        this.ASPxGridViewSequentialScales.DataSource = SsElementDtoList;
        this.ASPxGridViewSequentialScales.DataBind();
    }

    /// <summary>
    /// Checks the code, the name and a day count of at least 1, in that order, stopping at the
    /// first failure. It then creates a sequence or updates one, depending on whether the query
    /// string has idScheduleSequence.
    /// </summary>
    protected void ButtonNew_Click(object sender, EventArgs e) {
        // Validação - Código
        if (this.ASPxTextBoxCode.Text == string.Empty) {
            this.ShowAlertBox(Resources.Localization.Resx.YouHaveToFillTheCodeField, "Error", "");
            return;
        }

        // Validação - Nome
        if (this.ASPxTextBoxName.Text == string.Empty) {
            this.ShowAlertBox(Resources.Localization.Resx.YouHaveToFillInTheNameField, "Error", "");
            return;
        }

        // Validação - Número de dias
        var numberOfDays = Conversions.GetInt(this.ASPxSpinEditNumberDays.Value);
        if (numberOfDays < 1) {
            this.ShowAlertBox(Resources.Localization.Resx.YouHaveToFillTheNumberOfDays, "Error", "");
            return;
        }

        if (Request.QueryString["idScheduleSequence"] == null) {
            // Adicionar nova
            var entity = new ScheduleSequenceDto {
                Code = this.ASPxTextBoxCode.Text,
                Name = this.ASPxTextBoxName.Text,
                NumberDays = numberOfDays,
                Enable = this.ASPxCheckBoxEnable.Checked
            };

            // Elements are written only after the sequence is added, and each element is given
            // entity.IdScheduleSequence before its own Add.
            if (TimeTrackLogic.Logic.CrudService.Add(entity)) {

                foreach (var ssElementWithScheduleDto in SsElementDtoList) {
                    ssElementWithScheduleDto.IdScheduleSequence = entity.IdScheduleSequence;
                    TimeTrackLogic.Logic.CrudService.Add(ssElementWithScheduleDto.SsElement);
                }

                ShowAlertBox(Resources.Localization.Resx.ScaleSequentialAddedSuccessfully, "Success", "ScheduleSequenceList.aspx");
            } else {
                this.ShowAlertBox(Resources.Localization.Resx.ErrorAddingTheSequenceContactTheAdministrator, "Error", "");
            }
        } else {
            // Editar
            if (Guid.TryParse(Request.QueryString["idScheduleSequence"], out var idSequences)) {
                // Obter a entidade
                var entity = TimeTrackLogic.Logic.CrudService.Get<ScheduleSequenceDto>(idSequences);
                // Alteração da entidade
                entity.Code = this.ASPxTextBoxCode.Text;
                entity.Name = this.ASPxTextBoxName.Text;
                entity.NumberDays = numberOfDays;
                entity.Enable = this.ASPxCheckBoxEnable.Checked;

                if (TimeTrackLogic.Logic.CrudService.Update(entity)) {
                    // Stored elements are matched to the in-memory list by day Number. A match
                    // gets the new schedule, is updated and is removed from this list; an element
                    // with no match is added. Whatever remains afterwards is deleted, such as days
                    // 5 and 6 after the count drops from 6 to 4.
                    var ssElementDataBaseList = TimeTrackLogic.Logic.CrudService.GetByFilter<SsElementDto>(CrudFilter.Equal("IdScheduleSequence", idSequences)).ToList();

                    // Adicionar or Editar os elementos da lista
                    foreach (var ssElementWithScheduleDto in SsElementDtoList) {

                        // Obter o ssElement da Base de Dados com o número
                        var ssElementDB = ssElementDataBaseList.FirstOrDefault(x => x.Number == ssElementWithScheduleDto.SsElement.Number);
                        if (ssElementDB != null) {
                            // Editar
                            ssElementDB.IdSchedule = ssElementWithScheduleDto.Schedule.IdSchedules;
                            TimeTrackLogic.Logic.CrudService.Update(ssElementDB);
                            ssElementDataBaseList.Remove(ssElementDB);
                        } else {
                            // Adicionar
                            ssElementWithScheduleDto.SsElement.IdScheduleSequence = idSequences;
                            TimeTrackLogic.Logic.CrudService.Add(ssElementWithScheduleDto.SsElement);
                        }
                    }

                    // Limpar a lista
                    foreach (var ssElementDaoElement in ssElementDataBaseList) {
                        TimeTrackLogic.Logic.CrudService.Delete<SsElementDto>(ssElementDaoElement.IdSsElement);
                    }

                    ShowAlertBox(Resources.Localization.Resx.CaleSequentialChangedSuccessfully, "Success", "ScheduleSequenceList.aspx");
                } else {
                    ShowAlertBox(Resources.Localization.Resx.ErrorChangingSequenceContactTheWebmaster, "Error", "");
                }
            }
        }
    }

    /// <summary>
    /// Returns to the sequence list without saving.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e) {
        this.Page.Response.Redirect("ScheduleSequenceList.aspx");
    }

    /// <summary>
    /// Brings the element count to the spin editor's day count. Equal counts change nothing, and
    /// zero empties the list. A larger count appends default elements numbered after the existing
    /// ones: 3 elements and 5 days adds Numbers 4 and 5. A smaller count keeps only the first
    /// elements.
    /// </summary>
    protected void CompareNumberDaysToListCount() {
        var numbersOfDays = Conversions.GetInt(this.ASPxSpinEditNumberDays.Value);
        if (numbersOfDays == SsElementDtoList.Count) {
            return;
        }

        if (numbersOfDays == 0) {
            SsElementDtoList = new List<SsElementWithScheduleDto>();
            return;
        }

        var minDate = AppConstants.GetMinimunDate();
        ScheduleDto scheduleFixed = TimeTrackLogic.Logic.AuxiliarTables.Schedules
            .FirstOrDefault(x => x.IdSchedules == AppIdentifiers.idSchedules);

        if (SsElementDtoList.Count < numbersOfDays) {
            // New elements point at the default schedule both by id and by the looked-up Schedule
            // object, which is null if that schedule is not in the auxiliary tables.
            for (int i = SsElementDtoList.Count; i < numbersOfDays; i++) {
                SsElementDtoList.Add(
                    new SsElementWithScheduleDto {
                        SsElement = new SsElementDto {
                            Number = i + 1,
                            IsNew = true,
                            IdSchedule = AppIdentifiers.idSchedules
                        },
                        Schedule = scheduleFixed
                    }
                );
            }
        } else {
            // Take keeps the lowest-numbered days, so trimming from 6 to 4 drops days 5 and 6 from
            // the list; they stay in the database until the user saves.
            SsElementDtoList = SsElementDtoList.Take(numbersOfDays).ToList();
        }

        this.BindGridView();
    }

    /// <summary>
    /// Runs on every change of the day count, so the grid follows the spinner before saving.
    /// </summary>
    protected void ASPxSpinEditNumberDays_ValueChanged(object sender, EventArgs e) {
        this.CompareNumberDaysToListCount();
    }

    /// <summary>
    /// Changes only the in-memory element; nothing reaches the database until save. GetGuid is
    /// given AppIdentifiers.idSchedules as its fallback, and an id not found among the auxiliary
    /// schedules leaves the row unchanged.
    /// </summary>
    protected void ASPxGridViewSequentialScales_RowUpdating(object sender, ASPxDataUpdatingEventArgs e) {
        var idSsElement = (Guid)e.Keys["IdSsElement"];
        var editedRow = this.SsElementDtoList.FirstOrDefault(x => x.IdSsElement == idSsElement);

        if (editedRow != null) {
            var schedule = TimeTrackLogic.Logic.AuxiliarTables.Schedules
                .FirstOrDefault(x => x.IdSchedules == Conversions.GetGuid(e.NewValues["IdSchedule"], AppIdentifiers.idSchedules));

            if (schedule != null) {
                editedRow.Schedule = schedule;
                editedRow.IdSchedule = schedule.IdSchedules;
            }
        }

        // e.Cancel and CancelEdit stop the grid's own update and close the editor, since the
        // change has already been made on the session list.
        e.Cancel = true;
        this.ASPxGridViewSequentialScales.CancelEdit();
        this.BindGridView();
    }

    /// <summary>
    /// Resets every element to the default schedule in memory, keeping the day count and numbering;
    /// the database changes only when the user saves.
    /// </summary>
    protected void ASPxButtonClear_Click(object sender, EventArgs e) {
        var scheduleFixed = TimeTrackLogic.Logic.AuxiliarTables.Schedules
                .FirstOrDefault(x => x.IdSchedules == AppIdentifiers.idSchedules);

        foreach (var ssElementWithScheduleDto in SsElementDtoList) {
            ssElementWithScheduleDto.Schedule = scheduleFixed;
            ssElementWithScheduleDto.IdSchedule = AppIdentifiers.idSchedules;
        }

        this.BindGridView();
    }
}
