/*
 * Edits one scale service: its name, description, minimum and maximum employee counts and hours
 * per working day, plus two child collections, schedules and rules, each shown in a DevExpress
 * grid. The child rows live in two session-held BindingLists. Page_Load resets them on the first
 * request and fills them from the database when an idService query value is given, and every later
 * postback or callback rebinds both grids from them. Grid insert, update and delete events and the
 * two delete buttons change only these in-memory lists, cancelling the grids' own data operations.
 * Nothing is written until Save, which stores the parent, refreshes the cached service lists, then
 * applies the inserts, updates and deletes obtained by diffing the stored children against the
 * session lists.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class ScaleServiceDetails : BasePageExtended
{
    /// <summary>
    /// Working copy of the service's rules, kept in session under a fixed key so it survives
    /// postbacks and callbacks. Every handler on this page reads and changes this one list, so
    /// every open copy of the page in the same session shares it.
    /// </summary>
    public BindingList<ScaleServiceRuleDto> ScaleServiceRuleDtoList
    {
        get => GetSessionValue<BindingList<ScaleServiceRuleDto>>(nameof(ScaleServiceRuleDtoList));
        set => SetSessionValue(nameof(ScaleServiceRuleDtoList), value);
    }

    /// <summary>
    /// Working copy of the service's schedules, stored and shared the same way as the rule list;
    /// Save compares it with the stored rows.
    /// </summary>
    public BindingList<ScaleServiceScheduleDto> ScaleServiceScheduleDtoList
    {
        get => GetSessionValue<BindingList<ScaleServiceScheduleDto>>(nameof(ScaleServiceScheduleDtoList));
        set => SetSessionValue(nameof(ScaleServiceScheduleDtoList), value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // On cloud installs access is always allowed. Otherwise the licence's scales-services
        // module flag decides, and a missing logic object or licence counts as no access.
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleScalesServices ?? false) : true)) return;

        // Runs on every request, callbacks included, so captions and grid texts are set before any
        // control renders.
        loadLanguageResources();

        // Only the first GET loads data. Every postback or callback goes to the else branch and
        // rebinds the grids from session, so for a new service the grids are first bound on the
        // first postback.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Services", "");

            // editMode is true when no idService is given, which is the create-a-new-service case;
            // the name is used as it stands.
            var editMode = Request.QueryString["idService"] == null;

            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalServiceScales))
            {
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            // Resetting both lists before loading keeps rows from a service opened earlier in the
            // same session from appearing here.
            ScaleServiceRuleDtoList = new BindingList<ScaleServiceRuleDto>();
            ScaleServiceScheduleDtoList = new BindingList<ScaleServiceScheduleDto>();

            if (!editMode)
            {
                // A non-Guid idService shows an alert instead of loading, leaving both lists
                // empty.
                if (Guid.TryParse(Request.QueryString["idService"], out var serviceId))
                {
                    var scaleService = TimeTrackLogic.Logic.CrudService.Get<ScaleServiceDto>(serviceId);

                    if (scaleService == null)
                    {
                        ShowAlertBox($"{Resx.Service} {Resx.NotFoundF}", "Warning", "ScaleServiceList.aspx");
                        return;
                    }
                    // Fills the form and replaces the empty session lists with the stored children
                    // of this service.
                    BindDetails(scaleService);
                }
                else
                    ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "ScaleServiceList.aspx");
            }
        }
        else
            BindGridView();
    }

    /// <summary>
    /// Sets the combo sources before DataBind so the schedule and rule id columns have their lookup
    /// lists. If a column with that field name is missing, that step is skipped and the grid still
    /// binds.
    /// </summary>
    private void BindGridView()
    {
        var scheduleCol = ASPxGridViewSchedules.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdSchedules");

        if (scheduleCol != null)
            scheduleCol.PropertiesComboBox.DataSource = EmployeeDetails.ScheduleEnabledWithoutSystemList;

        ASPxGridViewSchedules.DataSource = ScaleServiceScheduleDtoList;
        ASPxGridViewSchedules.DataBind();

        var ruleCol = ASPxGridViewRules.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdScalesRules");
        if (ruleCol != null)
            ruleCol.PropertiesComboBox.DataSource = AuxiliarTables.ScaleRules;

        ASPxGridViewRules.DataSource = ScaleServiceRuleDtoList;
        ASPxGridViewRules.DataBind();
    }

    /// <summary>
    /// The two child queries use different filter column names, "id_ScalesServices" for schedules
    /// and "idScalesServices" for rules. ButtonSave repeats the same names to read its baseline, so
    /// a change to one must be made in both places.
    /// </summary>
    private void BindDetails(ScaleServiceDto scaleService)
    {
        ASPxTextBoxName.Text = scaleService.Name;
        ASPxTextBoxDescr.Text = scaleService.Description;
        ASPxSpinEditMinColab.Value = scaleService.MinEmpQuant;
        ASPxSpinEditMaxColab.Value = scaleService.MaxEmpQuant;
        ASPxSpinEditNumberOfHoursPerWorkingDay.Value = scaleService.NumberOfHoursPerWorkingDay;
        ScaleServiceScheduleDtoList = new BindingList<ScaleServiceScheduleDto>(TimeTrackLogic.Logic.CrudService.GetByColumn<ScaleServiceScheduleDto>(scaleService.Id_ScalesServices, "id_ScalesServices").ToList());
        ScaleServiceRuleDtoList = new BindingList<ScaleServiceRuleDto>(TimeTrackLogic.Logic.CrudService.GetByColumn<ScaleServiceRuleDto>(scaleService.Id_ScalesServices, "idScalesServices").ToList());
        BindGridView();
    }

    /// <summary>
    /// Builds every caption from Resx. Labels for form fields get a trailing colon; the two delete
    /// buttons share one text.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.Services);
        SetActiveMenuItems("ParentSchedules", "Services");

        PageHeaderLabel.Text = Resx.Services;

        ConfigureGridResources(ASPxGridViewSchedules);
        ConfigureGridResources(ASPxGridViewRules);

        ASPxLabelNumberOfHoursPerWorkingDay.Text = Resx.NumberOfHoursPerWorkingDay;
        LabelRules.Text = Resx.Rules;
        Label1.Text = Resx.Schedules;

        ASPxLabelName.Text = Resx.Name + ":";
        ASPxLabelDescr.Text = Resx.Description + ":";
        ASPxLabelMinColab.Text = Resx.MinNoOfEmployees + ":";
        ASPxLabelMaxColab.Text = Resx.MaxNoCollaborators + ":";

        ButtonBack.Text = Resx.Back;
        ButtonSave.Text = Resx.Save;

        ButtonDeleteRule.Text = Resx.Delete;
        ButtonDeleteSchedule.Text = Resx.Delete;
    }

    /// <summary>
    /// Removes the checked schedule rows from the session list only; the database changes only when
    /// Save diffs the list against the stored rows.
    /// </summary>
    protected void ButtonDeleteSchedule_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedItems = ASPxGridViewSchedules.GetSelectedFieldValues("IdScalesServicesSchedules");

            if (selectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            foreach (var item in selectedItems)
            {
                // Guid.Parse throws on a non-Guid key. The catch below logs it, rows removed
                // before that value stay removed, and the grid is not rebound.
                var idToDelete = Guid.Parse(item.ToString());

                // If several rows share a key, each selected value removes only the first match.
                var eventToRemove = ScaleServiceScheduleDtoList
                    .FirstOrDefault(x => x.IdScalesServicesSchedules == idToDelete);

                if (eventToRemove != null)
                    ScaleServiceScheduleDtoList.Remove(eventToRemove);
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves without saving; session edits stay until the page is next opened with a fresh
        // first load.
        Page.Response.Redirect("~/ServiceScales/ScaleServiceList.aspx");
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Only an exactly empty name is rejected; a name of spaces passes.
        if (string.Compare(ASPxTextBoxName.Text, string.Empty) == 0)
        {
            ShowAlertBox(Resx.IntroduceName, "Warning", "");
        }
        else
        {
            // Same rule as Page_Load: no idService means a new service is created, otherwise the
            // stored one is loaded and overwritten.
            bool editMode = Request.QueryString["idService"] == null;
            Guid serviceId = Conversions.GetGuid(Request.QueryString["idService"]);

            var scaledService = editMode ? new ScaleServiceDto() : TimeTrackLogic.Logic.CrudService.Get<ScaleServiceDto>(serviceId);
            scaledService.Name = ASPxTextBoxName.Text;
            scaledService.Description = ASPxTextBoxDescr.Text;
            // Empty spin editors are stored as 0.
            scaledService.MinEmpQuant = Conversions.GetInt(ASPxSpinEditMinColab.Value, 0);
            scaledService.MaxEmpQuant = Conversions.GetInt(ASPxSpinEditMaxColab.Value, 0);
            scaledService.NumberOfHoursPerWorkingDay = Conversions.GetInt(ASPxSpinEditNumberOfHoursPerWorkingDay.Value, 0);

            bool save;
            if (editMode)
                save = TimeTrackLogic.Logic.CrudService.Add(scaledService);
            else
                save = TimeTrackLogic.Logic.CrudService.Update(scaledService);

            if (save)
            {
                // Keeps the in-memory service lists in step with the database so other pages see
                // the change without a reload.
                if (editMode)
                {
                    AuxiliarTables.ScalesServices.Add(scaledService);
                    EmployeeDetails.ScaleServiceList.Add(scaledService);
                }
                else
                {
                    // FindIndex returns -1 when the service is not cached, and the replacement is
                    // then skipped.
                    var index = AuxiliarTables.ScalesServices.FindIndex(x => x.Id_ScalesServices == scaledService.Id_ScalesServices);
                    if (index >= 0) AuxiliarTables.ScalesServices[index] = scaledService;
                    index = EmployeeDetails.ScaleServiceList.FindIndex(x => x.Id_ScalesServices == scaledService.Id_ScalesServices);
                    if (index >= 0) EmployeeDetails.ScaleServiceList[index] = scaledService;
                }

                // The baseline is read from the database after the parent is saved. A new service
                // uses an empty baseline, so the diff has no stored rows to match.
                var preScheduleList = editMode ?
                    new List<ScaleServiceScheduleDto>() :
                    TimeTrackLogic.Logic.CrudService.GetByColumn<ScaleServiceScheduleDto>(scaledService.Id_ScalesServices, "id_ScalesServices").ToList();

                var preRulesList = editMode ?
                    new List<ScaleServiceRuleDto>() :
                    TimeTrackLogic.Logic.CrudService.GetByColumn<ScaleServiceRuleDto>(scaledService.Id_ScalesServices, "idScalesServices").ToList();

                // The diff receives copies of the session lists, so later session edits do not
                // change these results.
                var resultSchedule = ScaleServiceDiffUtils.DiffSchedules(preScheduleList, ScaleServiceScheduleDtoList.ToList());
                var resultRule = ScaleServiceDiffUtils.DiffRules(preRulesList, ScaleServiceRuleDtoList.ToList());

                // Each inserted or updated child gets the parent id stamped before it is written,
                // so children of a new service link to it. The results of these child writes are
                // not checked, and success is reported regardless.
                foreach (var item in resultSchedule.ToInsert)
                {
                    item.Id_ScalesServices = scaledService.Id_ScalesServices;
                    TimeTrackLogic.Logic.CrudService.Add(item);
                }
                foreach (var item in resultSchedule.ToUpdate)
                {
                    item.Id_ScalesServices = scaledService.Id_ScalesServices;
                    TimeTrackLogic.Logic.CrudService.Update(item);
                }
                // Deletes go by the child's own key alone.
                foreach (var item in resultSchedule.ToDelete)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<ScaleServiceScheduleDto>(item.IdScalesServicesSchedules);
                }

                foreach (var item in resultRule.ToInsert)
                {
                    item.IdScalesServices = scaledService.Id_ScalesServices;
                    TimeTrackLogic.Logic.CrudService.Add(item);
                }
                foreach (var item in resultRule.ToUpdate)
                {
                    item.IdScalesServices = scaledService.Id_ScalesServices;
                    TimeTrackLogic.Logic.CrudService.Update(item);
                }
                foreach (var item in resultRule.ToDelete)
                {
                    TimeTrackLogic.Logic.CrudService.Delete<ScaleServiceRuleDto>(item.IdScalesServicesRules);
                }

                // Both branches show the same success text and return to the service list.
                if (editMode)
                    ShowAlertBox($"{Resx.AddedSuccessfullyF}", "Success", "ScaleServiceList.aspx");
                else
                    ShowAlertBox($"{Resx.AddedSuccessfullyF}", "Success", "ScaleServiceList.aspx");
            }
            else if (editMode)
            {
                // When the parent write fails no child rows are written and the session lists are
                // kept, so the user can retry.
                ShowAlertBox(Resx.ErrorAddingScale, "Error", "");
            }
            else
            {
                ShowAlertBox(Resx.ErrorUpdatingService, "Error", "");
            }
        }
    }

    /// <summary>
    /// Same flow as ButtonDeleteSchedule_Click, for the rule list and its key field.
    /// </summary>
    protected void ButtonDeleteRule_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedItems = ASPxGridViewRules.GetSelectedFieldValues("IdScalesServicesRules");

            if (selectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            foreach (var item in selectedItems)
            {
                // A non-Guid key throws here. The catch logs it and the rows removed so far stay
                // removed.
                var idToDelete = Guid.Parse(item.ToString());
                var eventToRemove = ScaleServiceRuleDtoList
                    .FirstOrDefault(x => x.IdScalesServicesRules == idToDelete);

                if (eventToRemove != null)
                    ScaleServiceRuleDtoList.Remove(eventToRemove);
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }


    /// <summary>
    /// Builds the rule from the editor values. Both colour values must be Color instances, which
    /// InitNewRow supplies. A missing restriction becomes "0".
    /// </summary>
    protected void ASPxGridViewRules_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newRule = new ScaleServiceRuleDto
        {
            IdScalesRules = Conversions.GetGuid(e.NewValues["IdScalesRules"]),
            BackColorAsColor = ((Color)e.NewValues["BackColorAsColor"]),
            TextColorAsColor = ((Color)e.NewValues["TextColorAsColor"]),
            Restriction1 = e.NewValues["Restriction1"] != null ? e.NewValues["Restriction1"].ToString() : "0",
            Restriction2 = e.NewValues["Restriction2"] != null ? e.NewValues["Restriction2"].ToString() : "0",
        };

        // The new rule goes only into the session list; Save inserts it later.
        ScaleServiceRuleDtoList.Add(newRule);
        e.Cancel = true; // Importante: evita que o Grid tente inserir via SQL DataSource
        // Closes the edit form, since the cancelled insert would otherwise leave it open.
        ASPxGridViewRules.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// Removes one rule row from the session list; the stored row is deleted only when Save runs.
    /// </summary>
    protected void ASPxGridViewRules_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelled first so the grid never deletes through its own data source, even when the key
        // is not found below.
        e.Cancel = true;

        // Obtém a chave (ID) da linha que está a ser apagada
        if (Guid.TryParse(e.Keys["IdScalesServicesRules"].ToString(), out Guid id))
        {
            // An unknown key leaves the list unchanged and skips the rebind.
            var itemToRemove = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == id);
            if (itemToRemove != null)
            {
                ScaleServiceRuleDtoList.Remove(itemToRemove);
                BindGridView();
            }
        }
    }

    /// <summary>
    /// Applies the edited values to the matching session rule using the same defaults as
    /// RowInserting.
    /// </summary>
    protected void ASPxGridViewRules_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Obtém a chave primária que identifica a linha a ser editada
        if (Guid.TryParse(e.Keys["IdScalesServicesRules"].ToString(), out Guid id))
        {
            var existingItem = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == id);
            if (existingItem != null)
            {
                // The object is changed in place. The session list holds this same instance, so no
                // reassignment is needed.
                existingItem.IdScalesRules = Conversions.GetGuid(e.NewValues["IdScalesRules"]);
                existingItem.BackColorAsColor = ((Color)e.NewValues["BackColorAsColor"]);
                existingItem.TextColorAsColor = ((Color)e.NewValues["TextColorAsColor"]);
                existingItem.Restriction1 = e.NewValues["Restriction1"] != null ? e.NewValues["Restriction1"].ToString() : "0";
                existingItem.Restriction2 = e.NewValues["Restriction2"] != null ? e.NewValues["Restriction2"].ToString() : "0";

                BindGridView();
            }
        }

        e.Cancel = true; // Essencial para evitar erro de DataSource SQL
        // Closes the editor whether or not a matching row was found.
        ASPxGridViewRules.CancelEdit();
    }

    /// <summary>
    /// Blocks the row when no scale rule is chosen, using the fixed literal message rather than a
    /// Resx text.
    /// </summary>
    protected void ASPxGridViewRules_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Validação simples usando o método existente no seu BasePage
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "IdScalesRules" }, "Campo obrigatório");
    }

    /// <summary>
    /// Keep default values
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewRules_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["Restriction"] = "0|0";
        // These defaults feed the direct Color casts in RowInserting when the user picks no
        // colour: black text on a blue background.
        e.NewValues["TextColorAsColor"] = Color.Black;
        e.NewValues["BackColorAsColor"] = Color.Blue;
    }


    /// <summary>
    /// Builds the schedule from the editor values. Each day flag defaults to true and both counts
    /// default to 0 when a value is missing or cannot be converted.
    /// </summary>
    protected void ASPxGridViewSchedules_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newSchedule = new ScaleServiceScheduleDto
        {
            IdSchedules = Conversions.GetGuid(e.NewValues["IdSchedules"]),
            Seg = Conversions.GetBool(e.NewValues["Seg"], true),
            Ter = Conversions.GetBool(e.NewValues["Ter"], true),
            Qua = Conversions.GetBool(e.NewValues["Qua"], true),
            Qui = Conversions.GetBool(e.NewValues["Qui"], true),
            Sex = Conversions.GetBool(e.NewValues["Sex"], true),
            Sab = Conversions.GetBool(e.NewValues["Sab"], true),
            Dom = Conversions.GetBool(e.NewValues["Dom"], true),
            Fer = Conversions.GetBool(e.NewValues["Fer"], true),
            NumberOfEmpl = Conversions.GetInt(e.NewValues["NumberOfEmpl"], 0),
            NumberOfHoursCompensation = Conversions.GetInt(e.NewValues["NumberOfHoursCompensation"], 0),
        };

        // Held only in the session list until Save inserts it with the service id.
        ScaleServiceScheduleDtoList.Add(newSchedule);
        e.Cancel = true; // Impede a tentativa de insert na BD
        // Closes the edit form after the cancelled insert.
        ASPxGridViewSchedules.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// Same flow as the rule grid: cancel the grid delete, then remove the matching row from the
    /// session list.
    /// </summary>
    protected void ASPxGridViewSchedules_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        e.Cancel = true;

        // An unknown key leaves the list unchanged and skips the rebind.
        if (Guid.TryParse(e.Keys["IdScalesServicesSchedules"].ToString(), out Guid id))
        {
            var itemToRemove = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == id);
            if (itemToRemove != null)
            {
                ScaleServiceScheduleDtoList.Remove(itemToRemove);
                BindGridView();
            }
        }
    }

    /// <summary>
    /// Updates the matching session schedule in place with the same defaults as RowInserting; Save
    /// writes it later.
    /// </summary>
    protected void ASPxGridViewSchedules_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        if (Guid.TryParse(e.Keys["IdScalesServicesSchedules"].ToString(), out Guid id))
        {
            var existingItem = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == id);
            if (existingItem != null)
            {
                existingItem.IdSchedules = Conversions.GetGuid(e.NewValues["IdSchedules"]);
                existingItem.Seg = Conversions.GetBool(e.NewValues["Seg"], true);
                existingItem.Ter = Conversions.GetBool(e.NewValues["Ter"], true);
                existingItem.Qua = Conversions.GetBool(e.NewValues["Qua"], true);
                existingItem.Qui = Conversions.GetBool(e.NewValues["Qui"], true);
                existingItem.Sex = Conversions.GetBool(e.NewValues["Sex"], true);
                existingItem.Sab = Conversions.GetBool(e.NewValues["Sab"], true);
                existingItem.Dom = Conversions.GetBool(e.NewValues["Dom"], true);
                existingItem.Fer = Conversions.GetBool(e.NewValues["Fer"], true);
                existingItem.NumberOfEmpl = Conversions.GetInt(e.NewValues["NumberOfEmpl"], 0);
                existingItem.NumberOfHoursCompensation = Conversions.GetInt(e.NewValues["NumberOfHoursCompensation"], 0);

                BindGridView();
            }
        }

        // Cancel and CancelEdit run whether or not a row matched, so the grid never writes on its
        // own and the editor always closes.
        e.Cancel = true;
        ASPxGridViewSchedules.CancelEdit();
    }

    /// <summary>
    /// Rejects a schedule row that has no schedule chosen.
    /// </summary>
    protected void ASPxGridViewSchedules_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "IdSchedules" }, "Campo obrigatório");
    }

    /// <summary>
    /// Keep default values
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridViewSchedules_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // Inicializando valores padrão para o novo registo
        e.NewValues["NumberOfEmpl"] = 0;
        // These defaults match the GetBool and GetInt fallbacks in RowInserting, so an untouched
        // new row gets the same values either way.
        e.NewValues["NumberOfHoursCompensation"] = 0;
        e.NewValues["Seg"] = true;
        e.NewValues["Ter"] = true;
        e.NewValues["Qua"] = true;
        e.NewValues["Qui"] = true;
        e.NewValues["Sex"] = true;
        e.NewValues["Sab"] = true;
        e.NewValues["Dom"] = true;
        e.NewValues["Fer"] = true;
    }
}
