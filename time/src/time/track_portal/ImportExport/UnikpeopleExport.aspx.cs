/*
 * Lets a user pick employees, a date range and export types, builds the matching absence, vacation
 * and extra-hour rows through DynamicExportEngine, shows them in a grid, and posts them to the
 * Unikpeople API. Every request checks access, sets the localized texts and registers the
 * connection fields. The first visit resets the rows and loads defaults, while later postbacks
 * rebind the grid from session. ButtonConsult_Click validates the input and refills ExportRows
 * through GetData. ButtonExport_Click reads the same session list, splits it into assiduity and
 * extra-hour batches and posts each batch, so it only has data after a Consult in the same
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.UI;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Logic.ImportExport;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.infrastructure.integration;
using track.infrastructure.logging;
using track.resources.Resources;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class UnikpeopleExport : BasePageExtended
    {
        /// <summary>
        /// Result rows kept in session so they survive between the Consult and Export postbacks;
        /// ButtonExport_Click checks for both null and empty before using it.
        /// </summary>
        public List<DynamicExportReportViewModel> ExportRows
        {
            get { return GetSessionValue<List<DynamicExportReportViewModel>>("UnikpeopleExportRows"); }
            set { SetSessionValue("UnikpeopleExportRows", value); }
        }

        // ── Page Load ────────────────────────────────────────────────────

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access needs either cloud mode or a licence with ModuleExportation; the
            // null-conditional operators make a missing TimeTrackLogic or licence count as false,
            // and a failed check stops the whole page load.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            LoadLanguageResources();
            // Runs on every request, postbacks included, before the first-visit branch.
            UnikpeopleConnectionSettingsLegacy.Register(this,
                ASPxTextBoxBaseUrl, ASPxTextBoxAuthCode,
                ASPxTextBoxLogin, ASPxTextBoxPassword, ASPxTextBoxEntityCode);

            // Defaults and the audit entry happen only on the initial GET; on postbacks and
            // callbacks the grid is rebound from session so it still has its data source.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("UnikpeopleExport", "");
                InitData();
            }
            else
            {
                BindGridView();
            }
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Unikpeople");
            SetActiveMenuItems("ParentImportExport", "UnikpeopleExport");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "Unikpeople";
            ASPxLabelEmployees.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabelTypes.Text = Resources.Localization.Resx.ExportType + ":";
            ButtonConsult.Text = Resources.Localization.Resx.Consult;
            ButtonExport.Text = Resources.Localization.Resx.Export + " API";
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = ExportRows;
            ASPxGridView1.DataBind();
        }

        // ── Init ─────────────────────────────────────────────────────────

        private void InitData()
        {
            // Clears any rows left in session from an earlier visit, so Export cannot send stale
            // results before a new Consult.
            ExportRows = new List<DynamicExportReportViewModel>();
            // The default range comes from the filter dates stored on EmployeeDetails, which
            // ButtonConsult_Click writes back after each valid query.
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            LoadTypes();
        }

        private void LoadTypes()
        {
            // The list box sits inside the drop-down's template, so it is found by ID; if it is
            // absent no types load and Consult later shows the info alert.
            var listBoxTypes = (ASPxListBox)ASPxDropDownEditTypes.FindControl("listBoxTypes");
            if (listBoxTypes == null) return;

            listBoxTypes.DataSource = GetFixedTypeItems();
            listBoxTypes.DataBind();
            // Every type starts selected, and the drop-down text is then synced to show that
            // selection.
            foreach (ListEditItem item in listBoxTypes.Items)
                item.Selected = true;
            SyncDropDownTextFromListBox(ASPxDropDownEditTypes, "listBoxTypes");
        }

        /// <summary>
        /// The Ids must match the case labels in BuildRowsByEntityType and the EntityType strings
        /// compared in ExportToApiAsync.
        /// </summary>
        private static List<SimpleItem> GetFixedTypeItems()
        {
            return new List<SimpleItem>
            {
                new SimpleItem { Id = "absences", Name = Resources.Localization.Resx.Absences },
                new SimpleItem { Id = "vacations", Name = Resources.Localization.Resx.Vacations },
                new SimpleItem { Id = "extra_hours", Name = Resources.Localization.Resx.ExtraHours }
            };
        }

        // ── Consult ──────────────────────────────────────────────────────

        protected void ButtonConsult_Click(object sender, EventArgs e)
        {
            // Compares the full DateTime values as returned by the pickers, before any truncation.
            if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            var selectedTypes = GetSelectedEntityTypes();
            if (selectedTypes.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
                return;
            }

            // The filters are saved before the query runs, so they persist even when it returns no
            // rows.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // The start is cut to midnight, and the end comes from AppConstants.GetEndDay rather
            // than the raw picker value.
            var startDate = ASPxDateEditStartDate.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            GetData(selectedTypes, startDate, endDate);
        }

        private void GetData(List<string> selectedTypes, DateTime startDate, DateTime endDate)
        {
            // Reset first, so an empty or short-circuited query leaves an empty grid instead of
            // the previous results.
            ExportRows = new List<DynamicExportReportViewModel>();

            // Distinct removes an employee that the tree returns under more than one node.
            var idsEmployees = SelectionTree.GetSelectedNodesReport()
                .Select(x => x.IdEmployees).Distinct().ToList();

            if (idsEmployees.Count == 0)
            {
                BindGridView();
                return;
            }

            var idsEmployeesSet = new HashSet<Guid>(idsEmployees);
            // GroupBy with First keeps one entry per id, so duplicate ids in EmployeeList do not
            // make ToDictionary throw.
            var employeesById = EmployeeDetails.EmployeeList
                .Where(x => idsEmployeesSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            var engine = new DynamicExportEngine(TimeTrackLogic.Logic);
            // Rows are appended in the order of the selected types, for example all absence rows
            // before all vacation rows.
            foreach (var entityType in selectedTypes)
            {
                var rows = BuildRowsByEntityType(engine, idsEmployees, employeesById, entityType, startDate, endDate);
                ExportRows.AddRange(rows);
            }

            // Runs once over the combined list, after rows for every type have been added.
            MergeEmployee(ExportRows);

            if (ExportRows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            BindGridView();
        }

        private static List<DynamicExportReportViewModel> BuildRowsByEntityType(
            DynamicExportEngine engine,
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            string entityType,
            DateTime startDate,
            DateTime endDate)
        {
            // A blank or unknown type adds nothing instead of failing; matching trims and
            // lowercases, so " Vacations " selects the vacation rows.
            if (string.IsNullOrWhiteSpace(entityType))
                return new List<DynamicExportReportViewModel>();

            switch (entityType.Trim().ToLowerInvariant())
            {
                case "absences":
                    return engine.BuildAbsenceRows(idsEmployees, employeesById, startDate, endDate);
                case "vacations":
                    return engine.BuildVacationRows(idsEmployees, employeesById, startDate, endDate);
                case "extra_hours":
                    return engine.BuildExtraHoursRows(idsEmployees, employeesById, startDate, endDate);
                default:
                    return new List<DynamicExportReportViewModel>();
            }
        }

        // ── Export via API ───────────────────────────────────────────────

        protected void ButtonExport_Click(object sender, EventArgs e)
        {
            // Export works only on rows produced by a Consult in this session.
            if (ExportRows == null || ExportRows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            // All five connection fields are required; IsNullOrEmpty lets whitespace-only values
            // through.
            if (string.IsNullOrEmpty(ASPxTextBoxBaseUrl.Text) ||
                string.IsNullOrEmpty(ASPxTextBoxAuthCode.Text) ||
                string.IsNullOrEmpty(ASPxTextBoxLogin.Text) ||
                string.IsNullOrEmpty(ASPxTextBoxPassword.Text) ||
                string.IsNullOrEmpty(ASPxTextBoxEntityCode.Text))
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustFillAllFieldsWithValidValues, "Error");
                return;
            }

            // Runs the async export on a pool thread and waits for it to complete, so alerts raised
            // inside it are set before the page response is produced.
            Task.Run(() => ExportToApiAsync()).GetAwaiter().GetResult();
        }

        private async Task ExportToApiAsync()
        {
            try
            {
                // ServicePointManager is static, so this sets TLS 1.2 for all later outgoing
                // connections in the application domain, not just this export.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var api = new UnikpeopleApi(TimeTrackLogic.Logic, 
                    ASPxTextBoxBaseUrl.Text, 
                    ASPxTextBoxAuthCode.Text, 
                    ASPxTextBoxLogin.Text, 
                    ASPxTextBoxPassword.Text);

                // The connection is tested before any records are built; on failure nothing is
                // posted.
                bool connected = await api.TestConnectionAsync();
                if (!connected)
                {
                    ShowAlertBox(Resources.Localization.Resx.AnErrorOccurredCommunicatingWithTheServerPleaseCheckYourConnectionAndTryAgain, "Error");
                    return;
                }

                var entityCode = ASPxTextBoxEntityCode.Text;
                var assiduityRecords = new List<UnikpeopleApi.UnikpeopleAssiduityRecord>();
                var extraHourRecords = new List<UnikpeopleApi.UnikpeopleExtraHourRecord>();
                int nAbsence = 0, nVacation = 0, nOtherAssiduity = 0;

                foreach (var row in ExportRows)
                {
                    // Falls back to the numeric Number when EmployeeNumber is empty.
                    var employeeNum = string.IsNullOrEmpty(row.EmployeeNumber)
                        ? row.Number.ToString()
                        : row.EmployeeNumber;

                    // Extra-hour rows go to their own batch with clock times; quantidade is hours
                    // as a decimal, so a 1h30 quantity becomes 1.5.
                    if (string.Equals(row.EntityType, "extra_hours", StringComparison.OrdinalIgnoreCase))
                    {
                        extraHourRecords.Add(new UnikpeopleApi.UnikpeopleExtraHourRecord
                        {
                            codigo_entidade = entityCode,
                            num_funcionario = employeeNum,
                            data_inicio = row.Date.ToString("yyyy-MM-dd"),
                            hora_inicio = row.EntryDateTime?.ToString("HH:mm") ?? string.Empty,
                            hora_fim = row.ExitDateTime?.ToString("HH:mm") ?? string.Empty,
                            tipo = row.Code ?? string.Empty,
                            quantidade = (decimal)(row.Quantity?.TotalHours ?? 0),
                            qnt_subsidios = 0
                        });
                    }
                    else
                    {
                        // int.TryParse leaves 0 when parsing fails, so "2" gives 2 while "" or
                        // "1.5" gives 0.
                        int qntSubsidios = 0;
                        if (string.Equals(row.EntityType, "absences", StringComparison.OrdinalIgnoreCase))
                        {
                            int.TryParse(row.AbsenceMealAllowance, out qntSubsidios);
                            nAbsence++;
                        }
                        else if (string.Equals(row.EntityType, "vacations", StringComparison.OrdinalIgnoreCase))
                        {
                            int.TryParse(row.VacationMealAllowance, out qntSubsidios);
                            nVacation++;
                        }
                        else
                        {
                            // Types other than absences and vacations are still sent as assiduity
                            // records with 0 allowances and are counted separately for the log
                            // line.
                            nOtherAssiduity++;
                        }

                        // A StartDate or EndDate equal to DateTime.MinValue is treated as unset
                        // and replaced by row.Date; assiduity times are always "00:00".
                        assiduityRecords.Add(new UnikpeopleApi.UnikpeopleAssiduityRecord
                        {
                            codigo_entidade = entityCode,
                            num_funcionario = employeeNum,
                            data_inicio = row.StartDate == DateTime.MinValue ? row.Date.ToString("yyyy-MM-dd") : row.StartDate.ToString("yyyy-MM-dd"),
                            data_fim = row.EndDate == DateTime.MinValue ? row.Date.ToString("yyyy-MM-dd") : row.EndDate.ToString("yyyy-MM-dd"),
                            hora_inicio = "00:00",
                            hora_fim = "00:00",
                            codigo = row.Code ?? string.Empty,
                            quantidade = (decimal)(row.Quantity?.TotalHours ?? 0),
                            qnt_subsidios = qntSubsidios
                        });
                    }
                }

                AppLog.Log.Info(
                    string.Format(
                        "Unikpeople export routing: absences={0} vacations={1} otherAssiduity={2} -> POST assiduidade ({3} records); extra_hours={4} -> POST horas-extra",
                        nAbsence,
                        nVacation,
                        nOtherAssiduity,
                        assiduityRecords.Count,
                        extraHourRecords.Count));

                // Each batch counts as wholly sent or wholly failed, and the second post still
                // runs after the first fails; 10 failed assiduity records and 4 sent extra hours
                // report "4 OK, 10".
                int successCount = 0, errorCount = 0;
                if (assiduityRecords.Count > 0)
                {
                    var (ok, _) = await api.PostAssiduityAsync(assiduityRecords);
                    if (ok) successCount += assiduityRecords.Count; else errorCount += assiduityRecords.Count;
                }

                if (extraHourRecords.Count > 0)
                {
                    var (ok, _) = await api.PostExtraHoursAsync(extraHourRecords);
                    if (ok) successCount += extraHourRecords.Count; else errorCount += extraHourRecords.Count;
                }

                if (errorCount == 0)
                    ShowAlertBox($"{Resources.Localization.Resx.Export}: {successCount} {Resources.Localization.Resx.Records} OK", "Success");
                else
                    ShowAlertBox($"{Resources.Localization.Resx.Export}: {successCount} OK, {errorCount} {Resources.Localization.Resx.AnErrorOccurred}", "Warning");
            }
            catch (Exception ex)
            {
                // Any exception, including one from a post, gives the generic alert, and counts
                // for a batch already sent are not shown.
                AppLog.Log.Error("UnikpeopleExport.ExportToApiAsync", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        // ── Helpers ──────────────────────────────────────────────────────

        private List<string> GetSelectedEntityTypes()
        {
            // Trims values, drops blanks and removes duplicates regardless of case, so "Absences"
            // and "absences" count once.
            return GetDropDownSelectedValues<string>(ASPxDropDownEditTypes, "listBoxTypes")
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// One fixed export type for the list box: Id is the key the rest of the page matches on,
        /// and Name is the localized label.
        /// </summary>
        private class SimpleItem
        {
            public string Id { get; set; } = string.Empty;
            public string Name { get; set; } = string.Empty;
        }
    }
}
