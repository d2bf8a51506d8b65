/*
 * Runs a web page that previews and then writes an export file from configured export model
 * groups. On first load it restores the saved date filters and fills the group combo box, using a
 * group from the query string when one is given. It lists the entity types of that group's active
 * models, with all of them selected, and shows option check boxes only when the group's models use
 * them. Consult checks the inputs, builds preview rows for each selected type through
 * DynamicExportEngine, and keeps them in session so later requests can rebind the grid. Create
 * file turns those stored rows into value dictionaries, may add extra F40 lines, writes a text or
 * spreadsheet file under the downloads path and opens it in a new window.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Logic.ImportExport;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public class DynamicExport : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonImport;
        protected ASPxLabel ASPxLabelModel;
        protected ASPxComboBox ASPxComboBoxModel;
        protected ASPxLabel ASPxLabelTypes;
        protected ASPxDropDownEdit ASPxDropDownEditTypes;
        protected ASPxLabel ASPxLabelEmployees;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelStartDate;
        protected ASPxDateEdit ASPxDateEditStartDate;
        protected ASPxLabel ASPxLabelEndDate;
        protected ASPxDateEdit ASPxDateEditEndDate;
        protected ASPxCheckBox ASPxCheckBoxExportVacationsInHours;
        protected ASPxCheckBox ASPxCheckBoxExportAbsencesWithEndDate;
        protected ASPxCheckBox ASPxCheckBoxRoundAbsences;
        protected ASPxCheckBox ASPxCheckBoxExcelPeriodHeader;
        protected ASPxCheckBox ASPxCheckBoxGroupExtraHours;
        protected ASPxCheckBox ASPxCheckBoxDiscountMealVacations;
        protected ASPxCheckBox ASPxCheckBoxCreateF40;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        /// <summary>
        /// Preview rows for every selected entity type, not only employees, kept in session under a
        /// fixed key so they survive postbacks. First load, a group change and each Consult reset
        /// the list to empty, and ButtonCreate_Click writes its file from whatever list is stored
        /// here.
        /// </summary>
        public List<DynamicExportReportViewModel> Employees
        {
            get => GetSessionValue<List<DynamicExportReportViewModel>>("DynamicExportEmployees");
            set => SetSessionValue("DynamicExportEmployees", value);
        }

        /// <summary>
        /// The access check passes the module flag as true in cloud mode; otherwise the licence's
        /// ModuleExportation flag decides, and a null logic or licence counts as false. The grid's
        /// data source is not kept between requests, so every postback and callback rebinds it from
        /// session before grid operations run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null,
                                TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;

            // Labels are set on every request, not only the first, so they show again after each
            // postback.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Exportation", string.Empty);
                InitData();
            }
            else
            {
                BindGridView();
            }
        }

        /// <summary>
        /// The model and types labels both use the ExportType resource, and two check boxes get
        /// fixed text instead of resource strings.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.Exportation);
            SetActiveMenuItems("ParentImportExport", "Exportation");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.Exportation;
            ASPxLabelEmployees.Text = Resx.Employees + ":";
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ASPxLabelModel.Text = Resx.ExportType + ":";
            ASPxLabelTypes.Text = Resx.ExportType + ":";
            ASPxCheckBoxExportVacationsInHours.Text = "Exportar férias em horas";

            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            ASPxCheckBoxRoundAbsences.Text = "Arredondar ausências (0.5)";
        }

        /// <summary>
        /// Binds straight from session, so a null or empty Employees list simply shows an empty
        /// grid.
        /// </summary>
        private void BindGridView()
        {
            ASPxGridView1.DataSource = Employees;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// LoadModels must run before LoadTypes and UpdateDynamicOptionsVisibility, because both
        /// read the combo box value that LoadModels sets.
        /// </summary>
        private void InitData()
        {
            Employees = new List<DynamicExportReportViewModel>();
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            LoadModels();
            LoadTypes();
            UpdateDynamicOptionsVisibility();
        }

        /// <summary>
        /// Only active groups are offered, sorted by name. A group named in the query string takes
        /// priority; otherwise the first group is chosen, but only when nothing is selected yet and
        /// the list is not empty.
        /// </summary>
        private void LoadModels()
        {
            var groups = TimeTrackLogic.Logic.CrudService
                .GetByFilter<ExportModelGroupDto>(CrudFilter.Equal("IsActive", true))
                .OrderBy(x => x.Name)
                .ToList();

            ASPxComboBoxModel.DataSource = groups;
            ASPxComboBoxModel.DataBind();

            Guid requestedGroupId;
            if (TryGetRequestedExportModelGroup(groups, out requestedGroupId))
            {
                ASPxComboBoxModel.Value = requestedGroupId;
            }
            else if (ASPxComboBoxModel.Value == null && groups != null && groups.Count > 0)
            {
                ASPxComboBoxModel.Value = groups.First().Id;
            }
        }

        /// <summary>
        /// Returns true only for a group already in the given list, so inactive groups cannot be
        /// chosen through the URL. Ids are tried before names, and a failed id match falls through
        /// to the name lookup. For example, idGroup=abc with groupName=Payroll fails Guid.TryParse
        /// and then matches a group named " payroll " after trimming and ignoring case.
        /// </summary>
        private bool TryGetRequestedExportModelGroup(List<ExportModelGroupDto> groups, out Guid idExportModelGroup)
        {
            Guid requestedId;

            idExportModelGroup = Guid.Empty;

            if (groups == null || groups.Count == 0)
                return false;

            // The null-coalescing chain reads only the first key that is present, so an empty
            // idExportModelGroup value stops the later id keys from being tried.
            var requestedIdValue =
                Request.QueryString["idExportModelGroup"]
                ?? Request.QueryString["idGroup"]
                ?? Request.QueryString["exportModelGroupId"];

            if (!string.IsNullOrWhiteSpace(requestedIdValue) && Guid.TryParse(requestedIdValue, out requestedId))
            {
                var exportModelGroup = groups.FirstOrDefault(x => x.Id == requestedId);

                if (exportModelGroup != null)
                {
                    idExportModelGroup = exportModelGroup.Id;
                    return true;
                }
            }

            var requestedName =
                Request.QueryString["exportModelGroupName"]
                ?? Request.QueryString["groupName"]
                ?? Request.QueryString["modelName"];

            if (!string.IsNullOrWhiteSpace(requestedName))
            {
                requestedName = requestedName.Trim();

                // If several groups have the same trimmed name, the first one in name order wins.
                var exportModelGroup =
                    groups.FirstOrDefault(x => string.Equals(
                        (x.Name ?? string.Empty).Trim(),
                        requestedName,
                        StringComparison.OrdinalIgnoreCase));

                if (exportModelGroup != null)
                {
                    idExportModelGroup = exportModelGroup.Id;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The list box sits inside the drop-down's template, so it is found by id and nothing
        /// happens if it is missing. Every type starts selected, and the drop-down text is then
        /// synced so the closed editor shows the selection.
        /// </summary>
        private void LoadTypes()
        {
            var listBoxTypes = (ASPxListBox)ASPxDropDownEditTypes.FindControl("listBoxTypes");
            if (listBoxTypes == null)
                return;

            listBoxTypes.DataSource = GetTypeItems();
            listBoxTypes.DataBind();

            foreach (ListEditItem item in listBoxTypes.Items)
            {
                item.Selected = true;
            }

            SyncDropDownTextFromListBox(ASPxDropDownEditTypes, "listBoxTypes");
        }

        /// <summary>
        /// With no valid group it returns an empty list, which leaves the types box empty and makes
        /// Consult stop with its info alert.
        /// </summary>
        private List<SimpleItem> GetTypeItems()
        {
            var selectedIdGroup = GetSelectedGroupId();
            if (selectedIdGroup == Guid.Empty)
                return new List<SimpleItem>();

            var modelsByGroup = TimeTrackLogic.Logic.CrudService
                .GetByFilters<ExportModelDto>(
                    CrudFilter.Equal("IdExportModelGroup", selectedIdGroup),
                    CrudFilter.Equal("IsActive", true))
                .OrderBy(x => x.EntityType)
                .ToList();

            // Types are trimmed and made distinct ignoring case, so "Absences" and " absences"
            // give one item whose Id is the first trimmed spelling met. Blank types are dropped.
            var entityTypes = modelsByGroup
                .Select(x => x.EntityType)
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(x => x)
                .ToList();

            return entityTypes.Select(x => new SimpleItem
            {
                Id = x,
                Name = GetEntityTypeText(x)
            }).ToList();
        }

        /// <summary>
        /// A new group can offer different types and options, so the old preview rows are cleared
        /// and the grid emptied. Without this, Create file could write rows for types the new group
        /// has no model for.
        /// </summary>
        protected void ASPxComboBoxModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTypes();
            UpdateDynamicOptionsVisibility();

            Employees = new List<DynamicExportReportViewModel>();
            BindGridView();
        }

        /// <summary>
        /// F40 visibility depends only on the group name. The Excel header box needs at least one
        /// active model with xlsx or xls output, the extra-hours box needs an extra_hours model,
        /// and the meal-discount box needs the group's vacations txt model to contain the
        /// vacation_meal_allowance field.
        /// </summary>
        private void UpdateDynamicOptionsVisibility()
        {
            var idGroup = GetSelectedGroupId();
            var groupName = string.Empty;

            if (idGroup != Guid.Empty)
            {
                var group = TimeTrackLogic.Logic.CrudService.Get<ExportModelGroupDto>(idGroup);
                groupName = group?.Name ?? string.Empty;
            }

            ASPxCheckBoxCreateF40.Visible = GroupNameSupportsF40(groupName);
            // A hidden box is also unchecked, so a value ticked under an earlier group is not kept
            // once the option no longer applies.
            if (!ASPxCheckBoxCreateF40.Visible)
                ASPxCheckBoxCreateF40.Checked = false;

            var hasExcelTypes = false;
            var hasExtraHours = false;

            if (idGroup != Guid.Empty)
            {
                var modelsByGroup = TimeTrackLogic.Logic.CrudService
                    .GetByFilters<ExportModelDto>(
                        CrudFilter.Equal("IdExportModelGroup", idGroup),
                        CrudFilter.Equal("IsActive", true))
                    .OrderBy(x => x.EntityType)
                    .ToList();

                hasExcelTypes = modelsByGroup != null && modelsByGroup.Any(m =>
                    string.Equals(m.OutputFormat, "xlsx", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(m.OutputFormat, "xls", StringComparison.OrdinalIgnoreCase));

                hasExtraHours = modelsByGroup != null && modelsByGroup.Any(m =>
                    string.Equals((m.EntityType ?? string.Empty).Trim(), "extra_hours", StringComparison.OrdinalIgnoreCase));
            }

            ASPxCheckBoxExcelPeriodHeader.Visible = hasExcelTypes;
            if (!ASPxCheckBoxExcelPeriodHeader.Visible)
                ASPxCheckBoxExcelPeriodHeader.Checked = false;

            ASPxCheckBoxGroupExtraHours.Visible = hasExtraHours;
            if (!ASPxCheckBoxGroupExtraHours.Visible)
                ASPxCheckBoxGroupExtraHours.Checked = false;

            var hasVacationMealAllowanceField = false;
            // Only the vacations model in txt format is checked here, so a vacations model in
            // another format never shows the meal-discount box.
            var vacationModel = TimeTrackLogic.Logic.ExportModelRepository.GetExportModelDto(idGroup, "vacations", "txt");

            if (vacationModel != null)
            {
                var fields = TimeTrackLogic.Logic.ExportModelRepository.GetExportModelFieldWithCatalogDtoByModel(vacationModel.Id, true);
                hasVacationMealAllowanceField = fields != null && fields.Any(x =>
                    string.Equals(x.FieldKey, "vacation_meal_allowance", StringComparison.OrdinalIgnoreCase));
            }

            ASPxCheckBoxDiscountMealVacations.Visible = hasVacationMealAllowanceField;
            if (!ASPxCheckBoxDiscountMealVacations.Visible)
                ASPxCheckBoxDiscountMealVacations.Checked = false;
        }

        /// <summary>
        /// Checks run in order (date range, at least one tree node, at least one type) and each
        /// shows its own alert and stops.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            var selectedTypes = GetSelectedEntityTypes();
            if (selectedTypes.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
                return;
            }

            // The chosen dates are written back to the shared filter values, which InitData reads
            // to prefill the pickers on a later visit.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // The start is cut to midnight, and the end is passed through AppConstants.GetEndDay
            // so the data query covers the whole last day.
            var startDate = ASPxDateEditStartDate.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            GetData(selectedTypes, startDate, endDate);
        }

        /// <summary>
        /// Employees is reset first, so every early return leaves an empty preview instead of stale
        /// rows.
        /// </summary>
        private void GetData(List<string> selectedTypes, DateTime startDate, DateTime endDate)
        {
            Employees = new List<DynamicExportReportViewModel>();

            var selectedEmployees = SelectionTree.GetSelectedNodesReport();
            var idsEmployees = selectedEmployees
                .Select(x => x.IdEmployees)
                .Distinct()
                .ToList();

            if (idsEmployees.Count == 0)
            {
                BindGridView();
                return;
            }

            var idsEmployeesSet = new HashSet<Guid>(idsEmployees);
            // Grouping by id and taking the first entry stops ToDictionary from throwing when
            // EmployeeList holds the same employee twice. Selected ids with no entry in
            // EmployeeList are still passed to the builders, just without a dictionary entry.
            var employeesById = this.EmployeeDetails.EmployeeList
                .Where(x => idsEmployeesSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            // Rows are appended type by type in the order the types were selected, and then the
            // combined list goes through MergeEmployee before the empty check.
            foreach (var entityType in selectedTypes)
            {
                Employees.AddRange(BuildRowsByEntityType(idsEmployees, employeesById, entityType, startDate, endDate));
            }

            MergeEmployee(Employees);

            if (Employees.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            BindGridView();
        }

        /// <summary>
        /// The output format and file name pattern come from the first active model of the group,
        /// sorted by EntityType, and that one format applies to the whole file. Rows whose type has
        /// no model in that format are skipped.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (Employees == null || Employees.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            var idGroup = GetSelectedGroupId();
            if (idGroup == Guid.Empty)
            {
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                return;
            }

            var group = TimeTrackLogic.Logic.CrudService.Get<ExportModelGroupDto>(idGroup);
            var groupName = group?.Name ?? "Export";
            var modelsByGroup = TimeTrackLogic.Logic.CrudService
                .GetByFilters<ExportModelDto>(
                    CrudFilter.Equal("IdExportModelGroup", idGroup),
                    CrudFilter.Equal("IsActive", true))
                .OrderBy(x => x.EntityType)
                .ToList();

            var model = modelsByGroup?.FirstOrDefault();
            var outputFormat = model?.OutputFormat ?? "txt";
            // With no model, the name is the group name plus a timestamp placeholder; the doubled
            // braces in the interpolated string produce one literal pair.
            var filenamePattern = model?.FileNamePattern ?? $"{groupName}_{{yyyy_MM_dd_HH_mm}}.txt";

            var now = DateTime.Now;
            // Each {…} token is used as a DateTime format string in the invariant culture. For
            // example, "Export_{HH_mm}.txt" at 14:05 becomes "Export_14_05.txt", and a token that
            // throws FormatException is left in the name as written.
            var resolvedFilename = Regex.Replace(filenamePattern, @"\{([^}]+)\}", (Match m) =>
            {
                var format = m.Groups[1].Value;
                try
                {
                    return now.ToString(format, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    return m.Value;
                }
            });

            var downloadPath = Path.Combine(TimeTrackLogic.DownloadsPath, resolvedFilename);
            // The target folder may not exist yet, so it is created before either generator writes
            // the file.
            FileHelper.EnsureDirectoryExists(downloadPath);

            try
            {
                var engine = new DynamicExportEngine(TimeTrackLogic.Logic);

                var lines = new List<(Guid idExportModel, IDictionary<string, string> values)>();
                foreach (var row in Employees)
                {
                    var exportModel = TimeTrackLogic.Logic.ExportModelRepository.GetExportModelDto(idGroup, row.EntityType, outputFormat);
                    if (exportModel == null)
                        continue;

                    lines.Add((exportModel.Id, DynamicExportEngine.BuildValuesForExport(row)));

                    // The extra line is added only when the box is both visible and checked, and
                    // it goes right after the row it comes from.
                    if (ASPxCheckBoxCreateF40.Visible && ASPxCheckBoxCreateF40.Checked)
                    {
                        AddF40IfNeeded(lines, exportModel.Id, row);
                    }
                }

                if (string.Equals(outputFormat, "xlsx", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(outputFormat, "xls", StringComparison.OrdinalIgnoreCase))
                {
                    // The spreadsheet period uses the picker dates cut to midnight, not the
                    // end-of-day value used for the data query.
                    var startDate = ASPxDateEditStartDate.Date.Date;
                    var endDate = ASPxDateEditEndDate.Date.Date;
                    var useExcelPeriodHeader = ASPxCheckBoxExcelPeriodHeader.Visible && ASPxCheckBoxExcelPeriodHeader.Checked;
                    engine.GenerateExcelFromModels(lines, downloadPath, startDate, endDate, useExcelPeriodHeader);
                }
                else
                {
                    engine.GenerateTxtFromModels(lines, downloadPath);
                }

                // The download window opens only if the file really exists, but the success alert
                // shows whenever no exception was thrown.
                var file = new FileInfo(downloadPath);
                if (file.Exists)
                {
                    var url = TimeTrackLogic.DownloadsUrl + file.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                }

                ShowAlertBox(Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // Any failure during generation is logged with this method's name and shown to the
                // user only as a generic error alert.
                AppLog.Log.Error("DynamicExport.ButtonCreate_Click", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }

        /// <summary>
        /// The group name is checked again here, so no extra line is added unless the group
        /// qualifies. Every added line reuses the source row's model id and values and overrides
        /// only code, quantity and hours_flag. Rows of other entity types add nothing.
        /// </summary>
        private void AddF40IfNeeded(List<(Guid idExportModel, IDictionary<string, string> values)> lines, Guid idExportModel, DynamicExportReportViewModel row)
        {
            if (lines == null || row == null)
                return;

            var idGroup = GetSelectedGroupId();
            var group = idGroup == Guid.Empty ? null : TimeTrackLogic.Logic.CrudService.Get<ExportModelGroupDto>(idGroup);
            var groupName = group?.Name ?? string.Empty;

            if (!GroupNameSupportsF40(groupName))
                return;

            if (string.Equals(row.EntityType, "absences", StringComparison.OrdinalIgnoreCase))
            {
                // An absence gets an extra line only when its code is in this fixed set of five,
                // it is not exported in days, and it lasts more than three hours. For example, 3.5
                // hours adds a line, while exactly 3 hours or a null quantity does not.
                var accidentsAbsentCodes = new HashSet<string>(new[] { "F01", "F81", "F10", "F09", "F62" }, StringComparer.OrdinalIgnoreCase);

                var code = (row.Code ?? string.Empty).Trim();
                if (!accidentsAbsentCodes.Contains(code))
                    return;

                if (row.ExportedInDays)
                    return;

                if (row.Quantity == null || row.Quantity.Value.TotalHours <= 3)
                    return;

                var values = DynamicExportEngine.BuildValuesForExport(row);
                values["code"] = "F40";
                values["quantity"] = "1.00";
                values["hours_flag"] = "1";

                lines.Add((idExportModel, values));
            }
            else if (string.Equals(row.EntityType, "vacations", StringComparison.OrdinalIgnoreCase))
            {
                var values = DynamicExportEngine.BuildValuesForExport(row);
                values["code"] = "F40";
                values["quantity"] = "1.00";
                values["hours_flag"] = "0";

                lines.Add((idExportModel, values));
            }
        }

        /// <summary>
        /// Dispatches on the trimmed, lower-case type. night_work has a display label in
        /// GetEntityTypeText but no builder here, so it falls to default and yields no rows, like
        /// any unknown type. An empty group id is turned into null before it is passed on.
        /// </summary>
        private List<DynamicExportReportViewModel> BuildRowsByEntityType(List<Guid> idsEmployees, Dictionary<Guid, EmployeeAggregateDto> employeesById, string entityType, DateTime startDate, DateTime endDate)
        {
            if (string.IsNullOrWhiteSpace(entityType))
                return new List<DynamicExportReportViewModel>();

            var engine = new DynamicExportEngine(TimeTrackLogic.Logic);

            Guid? idExportModelGroup = GetSelectedGroupId();
            if (idExportModelGroup == Guid.Empty)
                idExportModelGroup = null;

            switch (entityType.Trim().ToLowerInvariant())
            {
                case "absences":
                    // The two absence options are passed as checked, without looking at
                    // visibility, because those boxes are not managed by
                    // UpdateDynamicOptionsVisibility.
                    return engine.BuildAbsenceRows(idsEmployees, employeesById, startDate, endDate, ASPxCheckBoxExportAbsencesWithEndDate.Checked, ASPxCheckBoxRoundAbsences.Checked, idExportModelGroup);
                case "vacations":
                    var discountMealAllowance = ASPxCheckBoxDiscountMealVacations.Visible && ASPxCheckBoxDiscountMealVacations.Checked;
                    return engine.BuildVacationRows(idsEmployees, employeesById, startDate, endDate, discountMealAllowance, ASPxCheckBoxExportVacationsInHours.Checked);
                case "extra_hours":
                    var groupExtraHours = ASPxCheckBoxGroupExtraHours.Visible ? ASPxCheckBoxGroupExtraHours.Checked : false;
                    return engine.BuildExtraHoursRows(idsEmployees, employeesById, startDate, endDate, groupExtraHours);
                // Entry and exit date-times are requested only if some active movements model of
                // the group has a movement_entry_datetime or movement_exit_datetime field. The
                // scan stops at the first model that has one, and models with no field list are
                // skipped.
                case "movements":
                    var needsMovementEntryExitDateTime = false;
                    if (idExportModelGroup != null)
                    {
                        var modelsByGroup = TimeTrackLogic.Logic.CrudService
                            .GetByFilters<ExportModelDto>(
                                CrudFilter.Equal("IdExportModelGroup", idExportModelGroup.Value),
                                CrudFilter.Equal("IsActive", true))
                            .OrderBy(x => x.EntityType)
                            .ToList();

                        var movementModel = modelsByGroup
                            ?.Where(m => string.Equals((m.EntityType ?? string.Empty).Trim(), "movements", StringComparison.OrdinalIgnoreCase))
                            .ToList();

                        if (movementModel != null && movementModel.Any())
                        {
                            foreach (var model in movementModel)
                            {
                                var fields = TimeTrackLogic.Logic.ExportModelRepository.GetExportModelFieldWithCatalogDtoByModel(model.Id, true);
                                if (fields == null)
                                    continue;

                                if (fields.Any(f => string.Equals(f.FieldKey, "movement_entry_datetime", StringComparison.OrdinalIgnoreCase)
                                                 || string.Equals(f.FieldKey, "movement_exit_datetime", StringComparison.OrdinalIgnoreCase)))
                                {
                                    needsMovementEntryExitDateTime = true;
                                    break;
                                }
                            }
                        }
                    }

                    // The fourth builder argument is always false on this page.
                    return engine.BuildMovementRows(idsEmployees, employeesById, startDate, endDate, false, needsMovementEntryExitDateTime);
                default:
                    return new List<DynamicExportReportViewModel>();
            }
        }

        /// <summary>
        /// The combo value is parsed from its string form, so a missing or non-Guid value gives
        /// Guid.Empty, which every caller treats as no group selected.
        /// </summary>
        private Guid GetSelectedGroupId()
        {
            if (ASPxComboBoxModel.Value == null)
                return Guid.Empty;

            Guid id;
            if (Guid.TryParse(ASPxComboBoxModel.Value.ToString(), out id))
                return id;

            return Guid.Empty;
        }

        /// <summary>
        /// Cleaned the same way as GetTypeItems, so the values match the keys used by
        /// BuildRowsByEntityType.
        /// </summary>
        private List<string> GetSelectedEntityTypes()
        {
            return GetDropDownSelectedValues<string>(ASPxDropDownEditTypes, "listBoxTypes")
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Known keys get their localized label; any other type is shown as given, and null becomes
        /// an empty string.
        /// </summary>
        private static string GetEntityTypeText(string entityType)
        {
            switch ((entityType ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "absences":
                    return Resx.Absences;
                case "vacations":
                    return Resx.Vacations;
                case "extra_hours":
                    return Resx.ExtraHours;
                case "night_work":
                    return Resx.NightWork;
                case "movements":
                    return Resx.Movements;
                default:
                    return entityType ?? string.Empty;
            }
        }

        /// <summary>
        /// A group qualifies when its trimmed name contains either of two fixed names, ignoring
        /// case. Blank or null names never qualify.
        /// </summary>
        private static bool GroupNameSupportsF40(string groupName)
        {
            if (string.IsNullOrWhiteSpace(groupName))
                return false;

            var name = groupName.Trim();

            return name.IndexOf("primavera", StringComparison.OrdinalIgnoreCase) >= 0
                   || name.IndexOf("wintouch", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Item bound to the types list box, where Id is the entity type key used when building
        /// rows and Name is its display text. Both start as empty strings, so the list box never
        /// binds null.
        /// </summary>
        private class SimpleItem
        {
            public string Id { get; set; } = string.Empty;

            public string Name { get; set; } = string.Empty;
        }
    }
}
