/*
 * Imports a WBS export from an .xlsx workbook over several postbacks. The upload handler saves the
 * file under the temp path and keeps that path in session. "Consult" parses the file into a
 * preview DataTable, which is also kept in session. "Import" parses the same file again and writes
 * records. The nested parser finds a "WBS Number" header on the first sheet and yields rows of
 * dotted numeric codes with titles. A code that prefixes another code (such as 1.2 before 1.2.1)
 * becomes a cost center under its parent's cost center, and every other code becomes a task in its
 * parent's cost center, with a sequential numeric code and the first cached or a newly created
 * task profile and unit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources;
using track.resources.Resources.Localization;
using ClosedXML.Excel;

namespace time.track_portal.ImportExport
{
    /// <summary>
    /// Importa uma exportação WBS (ficheiro Excel .xlsx) como estrutura de centros de custo (hierarquia pela estrutura de tópicos) e tarefas.
    /// </summary>
    public class WbsProjectImport : BasePageExtended
    {
        /// <summary>Perfil por omissão quando ainda não existe nenhum perfil de tarefas na base (obrigatório para a tarefa).</summary>
        private const string WbsImportProfileName = "WBS import (auto)";

        /// <summary>Unidade por omissão quando ainda não existe nenhuma unidade na base.</summary>
        private const string WbsImportUnitName = "WBS import (auto)";

        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected DevExpress.Web.ASPxButton ButtonImport;
        protected DevExpress.Web.ASPxUploadControl UploadControl;
        protected DevExpress.Web.ASPxGridView ASPxGridView1;

        /// <summary>Caminho do ficheiro Excel guardado para o passo de importação.</summary>
        public string WbsProjectImportFileName
        {
            get
            {
                // Session storage lets the path survive from the upload request to the later
                // Consult and Import postbacks; it stays null until a file has been uploaded in
                // this session.
                return GetSessionValue<string>("WbsProjectImportFileName");
            }
            set
            {
                SetSessionValue("WbsProjectImportFileName", value);
            }
        }

        /// <summary>Dados da grelha de pré-visualização (preenchidos com «Consultar»).</summary>
        private DataTable WbsPreviewDataTable
        {
            get
            {
                // Kept in session so the grid can be rebound on every later postback without
                // reading the workbook again; Import only checks that this table has rows and then
                // reads the file again instead of using it.
                return GetSessionValue<DataTable>("WbsProjectImportPreviewDt");
            }
            set
            {
                SetSessionValue("WbsProjectImportPreviewDt", value);
            }
        }

        /// <summary>
        /// Returns before any UI setup when access is denied. Access needs the export module unless
        /// the deployment is cloud, in which case true is passed to the check. On a first GET it
        /// also audits the view and prepares the temp path and grid resources; on every permitted
        /// load it refreshes captions and the preview grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, (bool?)((TimeTrackLogic?.IsCloud() ?? false) ? true : (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))))
            {
                return;
            }
            // Second gate: without the task management module the page stops here, so captions and
            // the grid are never set up.
            if (!(TimeTrackLogic?.fLicence?.ModuleTaskManagement ?? false))
            {
                return;
            }

            LoadLanguageResources();
            // Audit, temp path and grid resources are set once per page visit; callbacks and
            // postbacks skip them.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("WbsProjectImport", "");
                UpdateTempPath();
                ConfigureGridResources(ASPxGridView1);
            }
            // Runs on every permitted load, callbacks included, so the grid stays visible whenever
            // the session holds preview rows.
            RefreshWbsPreviewGridVisibilityAndData();
        }

        /// <summary>
        /// Sets the breadcrumb, menu and captions; it runs on every permitted load, postbacks
        /// included, so the localized text is applied again each time.
        /// </summary>
        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "WBS project import");
            SetActiveMenuItems("ParentImportExport", "ParentImportExport");

            PageHeaderLabel.Text = "WBS — Importar projeto";

            ButtonImport.Text = Resx.Import;
            UploadControl.BrowseButton.Text = Resx.WbsProjectImportBrowseFile;

            ConfigureWbsPreviewGridCaptions();
        }

        /// <summary>
        /// Each caption is set only when a data column with that field name exists; the names match
        /// the columns built in BuildPreviewDataTable, so renaming one side means renaming the
        /// other.
        /// </summary>
        private void ConfigureWbsPreviewGridCaptions()
        {
            if (ASPxGridView1.Columns["wbs"] is DevExpress.Web.GridViewDataColumn colWbs)
            {
                colWbs.Caption = Resx.WbsProjectImportGridWbs;
            }

            if (ASPxGridView1.Columns["title"] is DevExpress.Web.GridViewDataColumn colTitle)
            {
                colTitle.Caption = Resx.WbsProjectImportGridExcelTitle;
            }

            if (ASPxGridView1.Columns["tipo"] is DevExpress.Web.GridViewDataColumn colTipo)
            {
                colTipo.Caption = Resx.Type;
            }

            if (ASPxGridView1.Columns["nomeImport"] is DevExpress.Web.GridViewDataColumn colNomeImport)
            {
                colNomeImport.Caption = Resx.WbsProjectImportGridImportResult;
            }
        }

        private void RefreshWbsPreviewGridVisibilityAndData()
        {
            if (WbsPreviewDataTable != null && WbsPreviewDataTable.Rows.Count > 0)
            {
                ASPxGridView1.Visible = true;
                if (!IsCallback)
                {
                    // DataBind only on full postback.
                    ASPxGridView1.DataSource = WbsPreviewDataTable;
                    ASPxGridView1.DataBind();
                }
            }
            else
            {
                // Hidden when the session has no table or an empty one, e.g. before Consult or
                // after a Consult that found no rows.
                ASPxGridView1.Visible = false;
            }
        }

        /// <summary>
        /// Stores the uploaded file in the temp directory using only the client file name, so any
        /// path part sent by the browser is dropped and a second upload with the same name replaces
        /// the first file.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            // tempPath can be unset here because this request may not have gone through the
            // first-load setup in Page_Load.
            if (string.IsNullOrEmpty(tempPath))
            {
                UpdateTempPath();
            }
            WbsProjectImportFileName = Path.Combine(tempPath, Path.GetFileName(e.UploadedFile.FileName));
            e.UploadedFile.SaveAs(WbsProjectImportFileName);
        }

        /// <summary>
        /// «Consultar»: lê o .xlsx, mostra a grelha e fixa a estrutura em memória (gravação só em «Importar»).
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // Order matters: the saved file must exist, then it is parsed, and only a non-empty
            // result replaces the preview in session.
            try
            {
                if (string.IsNullOrEmpty(WbsProjectImportFileName) || !File.Exists(WbsProjectImportFileName))
                {
                    ShowAlertBox("O envio do ficheiro não foi concluído. Tente novamente.", "Warning" );
                    return;
                }

                WbsProjectExcelParser.WbsParseResult parseResult = WbsProjectExcelParser.ParseWorkbook(WbsProjectImportFileName);
                // An empty row list means either that no header row was found or that no data row
                // carried a valid numeric code; the old preview is cleared so Import cannot run on
                // stale data.
                if (parseResult == null || parseResult.Rows.Count == 0)
                {
                    WbsPreviewDataTable = null;
                    ASPxGridView1.Visible = false;
                    ShowAlertBox(
                        "Não foram encontradas linhas WBS válidas (cabeçalho «WBS Number» em falta ou ficheiro vazio).",
                        "Error" );
                    return;
                }

                WbsPreviewDataTable = BuildPreviewDataTable(parseResult);
                ASPxGridView1.Visible = true;
                ASPxGridView1.DataSource = WbsPreviewDataTable;
                ASPxGridView1.DataBind();

                ShowAlertBox(
                    "Ficheiro carregado. Revise a pré-visualização e clique em Importar.",
                    "Success" );
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("WBS import preview failed.", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error" );
            }
        }

        /// <summary>
        /// Requires both a saved file and a non-empty preview, then parses the file again instead
        /// of reading the preview, so the records reflect the file's contents at import time.
        /// Processing stops at the first hierarchy or save error, the counters are shown only when
        /// the whole loop finishes, and nothing here undoes records written before an error.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(WbsProjectImportFileName) || !File.Exists(WbsProjectImportFileName))
            {
                ShowAlertBox("Selecione primeiro um ficheiro Excel (.xlsx).", "Warning" );
                return;
            }

            if (WbsPreviewDataTable == null || WbsPreviewDataTable.Rows.Count == 0)
            {
                ShowAlertBox(
                    "Carregue o ficheiro e aguarde a pré-visualização na grelha antes de importar.",
                    "Warning" );
                return;
            }

            try
            {
                // Runs before parsing because every task needs a profile id and a unit id.
                if (!EnsureWbsImportProfileAndUnit(out Guid profileId, out Guid unitId))
                {
                    ShowAlertBox("Não foi possível garantir perfil ou unidade de tarefas. Verifique os logs.", "Error" );
                    return;
                }

                WbsProjectExcelParser.WbsParseResult parseResult = WbsProjectExcelParser.ParseWorkbook(WbsProjectImportFileName);
                if (parseResult == null || parseResult.Rows.Count == 0)
                {
                    ShowAlertBox(
                        "Não foram encontradas linhas WBS válidas (cabeçalho «WBS Number» em falta ou ficheiro vazio).",
                        "Error" );
                    return;
                }

                // Holds only the codes that became cost centers, mapping each code to its cost
                // center id so that children can find their parent; lookups ignore case.
                Dictionary<string, Guid> wbsToCostCenterId = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
                Guid rootParentId = AppIdentifiers.idCostCenter;

                // Every code in the file, used to decide whether a code has any descendant.
                HashSet<string> allKeys = new HashSet<string>(parseResult.Rows.Select(r => r.Wbs), StringComparer.OrdinalIgnoreCase);
                // The sort key is the number of dots, plus length times 0.0001 as a tie breaker
                // within a level, e.g. "2" → 0.0001, "1.2" → 1.0003, "1.10" → 1.0004, "1.2.1" →
                // 2.0005. Valid codes are at most 80 characters, so the fraction stays below 1.
                // Each parent is therefore handled before its children, and its id is already in
                // the map when they need it.
                List<string> orderedWbs = parseResult.Rows
                    .Select(r => r.Wbs)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .OrderBy(w => w.Count(c => c == '.') + w.Length * 0.0001)
                    .ToList();

                int costCentersCreated = 0;
                int costCentersUpdated = 0;
                int tasksCreated = 0;
                int tasksUpdated = 0;
                // Starts at the highest numeric task code in the database, at least 10; new codes
                // are taken above it.
                int nextTaskCode = GetNextTaskNumericCode();

                foreach (string wbs in orderedWbs)
                {
                    // When a code appears on several rows, only the first row's title is used.
                    WbsProjectExcelParser.WbsRow firstRow = parseResult.Rows.First(r => string.Equals(r.Wbs, wbs, StringComparison.OrdinalIgnoreCase));
                    // A code is a cost center when another code starts with it plus a dot, e.g.
                    // "1.2" with "1.2.1"; "1.20" is not a child of "1.2" because the dot is
                    // required.
                    bool hasChildDeeper = allKeys.Any(x => !string.Equals(x, wbs, StringComparison.OrdinalIgnoreCase) && x.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase));

                    // Top-level codes (no dot, e.g. "3") get an empty key and are placed under the
                    // root cost center id.
                    string parentWbs = GetParentWbsKey(wbs);
                    Guid parentOfThis;
                    if (string.IsNullOrEmpty(parentWbs))
                    {
                        parentOfThis = rootParentId;
                    }
                    else if (!wbsToCostCenterId.TryGetValue(parentWbs, out parentOfThis))
                    {
                        // Reached when the parent code is absent from the file, e.g. "1.2.1"
                        // without "1.2", because leaf codes never enter the map.
                        AppLog.Log.Error("WBS import: parent cost center not found for WBS " + wbs + ".");
                        ShowAlertBox("Erro de hierarquia: pai em falta para WBS «" + wbs + "».", "Error" );
                        return;
                    }

                    // Apostrophes are removed and the title is trimmed; a blank result falls back
                    // to the code itself.
                    string titlePart = SanitizeSqlLiteral(firstRow.Title);
                    if (string.IsNullOrWhiteSpace(titlePart))
                    {
                        titlePart = wbs;
                    }

                    // The description is "code - title", e.g. "1.2 - Foundations", or just the
                    // code when the title equals it.
                    string descCc = string.Equals(titlePart, wbs, StringComparison.OrdinalIgnoreCase) ? wbs : (wbs + " - " + titlePart);

                    if (hasChildDeeper)
                    {
                        // An existing cost center is matched on the same code under the same
                        // parent, so importing the file again updates it instead of duplicating
                        // it; the same code under a different parent creates a new one.
                        CostCenterDto cc = FindCostCenterByCodeAndParent(wbs, parentOfThis);
                        if (cc == null)
                        {
                            cc = new CostCenterDto
                            {
                                Name = titlePart,
                                Description = descCc,
                                Code = wbs,
                                IdParent = parentOfThis
                            };
                            if (!TimeTrackLogic.Logic.CrudService.Add(cc))
                            {
                                AppLog.Log.Error("WBS import: failed to add cost center " + wbs + ".");
                                ShowAlertBox($"Erro ao criar centro de custo WBS «{wbs}».", "Error" );
                                return;
                            }
                            costCentersCreated++;
                            // The new DTO is appended to the cached lists so that later reads see
                            // it without a reload.
                            TimeTrackLogic.Logic.AuxiliarTables.CostCenters.Add(cc);
                            if (TimeTrackLogic.Logic.EmployeeDetails.CostCenterList != null)
                            {
                                TimeTrackLogic.Logic.EmployeeDetails.CostCenterList.Add(cc);
                            }
                        }
                        else
                        {
                            // Update overwrites name, description, code and parent; a failed
                            // update is not counted and does not stop the import, unlike a failed
                            // add.
                            cc.Name = titlePart;
                            cc.Description = descCc;
                            cc.Code = wbs;
                            cc.IdParent = parentOfThis;
                            if (TimeTrackLogic.Logic.CrudService.Update(cc))
                            {
                                costCentersUpdated++;
                            }
                        }

                        // Stored for new and existing centers alike, so that deeper codes can
                        // resolve this one as their parent.
                        wbsToCostCenterId[wbs] = cc.IdCostCenter;
                    }
                    else
                    {
                        // Folha: tarefa no centro de custo pai (hierarquia em wbsToCostCenterId).
                        Guid taskCostCenterId = parentOfThis;
                        // An empty row title means the title was only the code, so the name is the
                        // code alone; otherwise it is e.g. "1.2.1 - Pour slab".
                        string taskRowTitle = string.Equals(titlePart, wbs, StringComparison.OrdinalIgnoreCase) ? string.Empty : titlePart;
                        string taskName = string.IsNullOrWhiteSpace(taskRowTitle) ? wbs : (wbs + " - " + taskRowTitle);
                        // The abbreviation comes from the title's initials, cut to 24 characters;
                        // with no initials it uses the first 24 characters of the task name.
                        string abbr = AbbreviateFromTitle(taskRowTitle);
                        if (string.IsNullOrEmpty(abbr))
                        {
                            abbr = taskName.Length > 24 ? taskName.Substring(0, 24) : taskName;
                        }
                        else if (abbr.Length > 24)
                        {
                            abbr = abbr.Substring(0, 24);
                        }

                        // An existing task is sought first by an auxiliary code equal to the WBS
                        // code, then by a main code equal to it, in both cases only within the
                        // same cost center.
                        TaskManagementDto existingTask = TimeTrackLogic.Logic.CrudService.GetByColumn<TaskManagementDto>(wbs, "CodeAuxiliar")?
                            .FirstOrDefault(t => t.IdCostCenter == taskCostCenterId);
                        existingTask = existingTask ?? TimeTrackLogic.Logic.CrudService.GetByColumn<TaskManagementDto>(wbs, "Code")?
                            .FirstOrDefault(t => t.IdCostCenter == taskCostCenterId);

                        // "-1" as the id asks AddOrUpdateTaskManagement for a new record.
                        string taskIdToUpdate = "-1";
                        string taskCodeNumeric;
                        if (existingTask != null)
                        {
                            taskIdToUpdate = existingTask.IdTaskManagement.ToString();
                            // An existing task keeps its code when it is an integer above 10, and
                            // the counter is raised to it so that new codes skip it; otherwise the
                            // task gets the next fresh code. Example: with the counter at 42,
                            // existing code "57" is kept and the counter becomes 57, while
                            // existing code "5" is replaced by 43.
                            if (TryParseSequentialTaskCode(existingTask.Code, out int existingNumeric))
                            {
                                taskCodeNumeric = existingNumeric.ToString(CultureInfo.InvariantCulture);
                                nextTaskCode = Math.Max(nextTaskCode, existingNumeric);
                            }
                            else
                            {
                                nextTaskCode = NextSequentialTaskCodeAfter(nextTaskCode);
                                taskCodeNumeric = nextTaskCode.ToString(CultureInfo.InvariantCulture);
                            }
                        }
                        else
                        {
                            nextTaskCode = NextSequentialTaskCodeAfter(nextTaskCode);
                            taskCodeNumeric = nextTaskCode.ToString(CultureInfo.InvariantCulture);
                        }

                        // The WBS code goes into the auxiliary code, which is what the lookup
                        // above searches on a later import; profile, unit and cost center are
                        // passed as id strings.
                        string taskResult = TimeTrackLogic.DbMethods.AddOrUpdateTaskManagement(
                            idTaskManagement: taskIdToUpdate,
                            code: taskCodeNumeric,
                            name: taskName,
                            idTaskManagementUser: profileId.ToString(),
                            state: 1,
                            externalProcessingBlockedDesc: "",
                            description: "",
                            controversy: "",
                            idTaskManagementUnit: unitId.ToString(),
                            isPredictableTime: 0,
                            isLunchDiscounted: 0,
                            isAutomaticTimeEvaluation: 0,
                            predictedManHour: 0,
                            idCostCenter: taskCostCenterId.ToString(),
                            abbreviation: abbr,
                            globalCode: "",
                            endDate: new DateTime(2000, 1, 1, 0, 0, 0),
                            idIcon: "",
                            dateEntry: "",
                            barCode: null,
                            codeAuxiliar: wbs,
                            udf1: "",
                            udf2: "",
                            udf3: "",
                            udf4: "",
                            udf5: "",
                            udf6: "",
                            udf7: "",
                            udf8: "",
                            udf9: "",
                            moveCode: false);

                        // These three results count as save failures and stop the import; any
                        // other value counts as success.
                        if (taskResult == "-2" || taskResult == "-3" || taskResult == "-1")
                        {
                            AppLog.Log.Error("WBS import: AddOrUpdateTaskManagement failed for WBS " + wbs + ", result " + taskResult + ".");
                            ShowAlertBox($"Erro ao gravar tarefa WBS «{wbs}».", "Error" );
                            return;
                        }

                        // Counted by whether a record was found before the save, not by what the
                        // save returned.
                        if (existingTask == null)
                        {
                            tasksCreated++;
                        }
                        else
                        {
                            tasksUpdated++;
                        }
                    }
                }

                string summary = string.Format(
                    "Importação concluída. CC criados: {0}, CC atualizados: {1}, Tarefas criadas: {2}, Tarefas atualizadas: {3}.",
                    costCentersCreated,
                    costCentersUpdated,
                    tasksCreated,
                    tasksUpdated);
                ShowAlertBox(summary, "Success" );
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("WBS import failed.", ex);
                ShowAlertBox(Resx.AnErrorOccurredImportProcessMakeSure, "Error" );
            }
        }

        /// <summary>
        /// Uses the first cached task profile and the first cached unit. When a list is null or
        /// empty it creates one named by the constants and adds it to the cache. Returns false if a
        /// creation fails or if either id is still empty.
        /// </summary>
        private bool EnsureWbsImportProfileAndUnit(out Guid profileId, out Guid unitId)
        {
            profileId = Guid.Empty;
            unitId = Guid.Empty;

            List<TaskManagementProfileDto> profiles = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles;
            if (profiles == null || profiles.Count == 0)
            {
                TaskManagementProfileDto p = new TaskManagementProfileDto { Name = WbsImportProfileName };
                if (!TimeTrackLogic.Logic.CrudService.Add(p))
                {
                    AppLog.Log.Error("WBS import: could not create TaskManagementProfile.");
                    return false;
                }
                TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles.Add(p);
                profileId = p.IdTaskManagementProfile;
            }
            else
            {
                profileId = profiles[0].IdTaskManagementProfile;
            }

            List<TaskManagementUnitDto> units = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits;
            if (units == null || units.Count == 0)
            {
                TaskManagementUnitDto u = new TaskManagementUnitDto { Name = WbsImportUnitName };
                if (!TimeTrackLogic.Logic.CrudService.Add(u))
                {
                    AppLog.Log.Error("WBS import: could not create TaskManagementUnit.");
                    return false;
                }
                TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.Add(u);
                unitId = u.IdTaskManagementUnits;
            }
            else
            {
                unitId = units[0].IdTaskManagementUnits;
            }

            return profileId != Guid.Empty && unitId != Guid.Empty;
        }

        /// <summary>Último código sequencial já usado na base (mínimo 10).</summary>
        private int GetNextTaskNumericCode()
        {
            // Scans every task and ignores codes that are not integers after trimming. Example:
            // codes "5", "42", "A7" → 42; with no numeric code above 10 the result is 10.
            int max = 10;
            foreach (TaskManagementDto t in TimeTrackLogic.Logic.CrudService.GetAll<TaskManagementDto>())
            {
                if (int.TryParse(t.Code?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) && n > max)
                {
                    max = n;
                }
            }
            return max;
        }

        /// <summary>Próximo código válido (> 10), ignorando o intervalo 1–10.</summary>
        private static int NextSequentialTaskCodeAfter(int previous)
        {
            // Returns previous + 1 but never less than 11: 10 → 11, 3 → 11, 42 → 43.
            int n = previous + 1;
            while (n <= 10)
            {
                n++;
            }
            return n;
        }

        /// <summary>
        /// Whitespace around the code is trimmed before parsing; on any false result numericCode is
        /// 0.
        /// </summary>
        private static bool TryParseSequentialTaskCode(string code, out int numericCode)
        {
            numericCode = 0;
            if (string.IsNullOrWhiteSpace(code))
            {
                return false;
            }

            if (!int.TryParse(code.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
            {
                return false;
            }

            // 1–10 ficam reservados; tarefas automáticas seguem só para códigos > 10.
            if (n <= 10)
            {
                return false;
            }

            numericCode = n;
            return true;
        }

        /// <summary>
        /// Adds one row per parsed row in sheet order, duplicates included, and applies the same
        /// cost center or task decision and the same naming rules as Import, as text for the grid.
        /// Column names must match the grid's field names.
        /// </summary>
        private static DataTable BuildPreviewDataTable(WbsProjectExcelParser.WbsParseResult parseResult)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("wbs", typeof(string));
            dt.Columns.Add("title", typeof(string));
            dt.Columns.Add("tipo", typeof(string));
            dt.Columns.Add("nomeImport", typeof(string));

            HashSet<string> allKeys = new HashSet<string>(
                parseResult.Rows.Select(r => r.Wbs),
                StringComparer.OrdinalIgnoreCase);

            foreach (WbsProjectExcelParser.WbsRow row in parseResult.Rows)
            {
                bool hasChildDeeper = allKeys.Any(x =>
                    !string.Equals(x, row.Wbs, StringComparison.OrdinalIgnoreCase)
                    && x.StartsWith(row.Wbs + ".", StringComparison.OrdinalIgnoreCase));

                string titleExcel = (row.Title ?? string.Empty).Trim();
                // Blank Excel titles fall back to the code; the raw trimmed title stays in the
                // "title" column so both can be compared.
                string titlePart = string.IsNullOrWhiteSpace(titleExcel) ? row.Wbs : SanitizeSqlLiteral(titleExcel);
                if (string.IsNullOrWhiteSpace(titlePart))
                {
                    titlePart = row.Wbs;
                }

                if (hasChildDeeper)
                {
                    string descCc = string.Equals(titlePart, row.Wbs, StringComparison.OrdinalIgnoreCase) ? row.Wbs : (row.Wbs + " - " + titlePart);
                    string importCc = "Nome: " + titlePart + "; Descrição: " + descCc;
                    dt.Rows.Add(row.Wbs, titleExcel, "Centro de custo", importCc);
                }
                else
                {
                    string taskRowTitle = string.Equals(titlePart, row.Wbs, StringComparison.OrdinalIgnoreCase) ? string.Empty : titlePart;
                    string taskName = string.IsNullOrWhiteSpace(taskRowTitle) ? row.Wbs : (row.Wbs + " - " + taskRowTitle);
                    string abbr = AbbreviateFromTitle(taskRowTitle);
                    // The preview shows a placeholder here and applies neither the 24-character
                    // cut nor the fallback to the task name that Import uses.
                    if (abbr == string.Empty)
                    {
                        abbr = "(—)";
                    }
                    // The code is shown as "sequential" because the actual number is only chosen
                    // during Import.
                    string importTask = "Nome: " + taskName + "; Abreviatura: " + abbr + "; Código: sequencial; Código auxiliar (WBS): " + row.Wbs + "; Código de barras: (vazio)";
                    dt.Rows.Add(row.Wbs, titleExcel, "Tarefa", importTask);
                }
            }

            return dt;
        }

        /// <summary>
        /// Words are split on spaces and tabs; letters are upper-cased, other characters before the
        /// first letter or digit are skipped, and words with neither add nothing. Example: "Install
        /// new pump" → "INP", "Phase 2 tests" → "P2T", "- -" → "".
        /// </summary>
        private static string AbbreviateFromTitle(string title)
        {
            if (string.IsNullOrWhiteSpace(title))
            {
                return string.Empty;
            }

            string[] words = title.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            foreach (string w in words)
            {
                // Primeira letra ou algarismo de cada palavra (ex.: 3.1.3 → 31).
                for (int i = 0; i < w.Length; i++)
                {
                    char c = w[i];
                    if (char.IsLetter(c))
                    {
                        sb.Append(char.ToUpperInvariant(c));
                        break;
                    }
                    if (char.IsDigit(c))
                    {
                        sb.Append(c);
                        break;
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Filters on both Code and IdParent and returns the first match, or null when none
        /// matches.
        /// </summary>
        private CostCenterDto FindCostCenterByCodeAndParent(string code, Guid parentId)
        {
            Dictionary<string, dynamic> filter = new Dictionary<string, dynamic>
            {
                { "Code", code },
                { "IdParent", parentId }
            };
            return TimeTrackLogic.Logic.CrudService.GetByColumns<CostCenterDto>(filter).FirstOrDefault();
        }

        /// <summary>Prefixo antes do último ponto (ex.: 1.2.3.1.1 → 1.2.3.1). Primeiro nível → IdParent = raiz.</summary>
        private static string GetParentWbsKey(string wbs)
        {
            // Returns null for blank input and "" for a top-level code or one whose only dot is
            // its first character. Example: "4" → "", ".5" → "".
            if (string.IsNullOrWhiteSpace(wbs))
            {
                return null;
            }

            int idx = wbs.LastIndexOf('.');
            if (idx <= 0)
            {
                return "";
            }

            return wbs.Substring(0, idx);
        }

        /// <summary>
        /// Removes every single quote and trims; null or empty gives "". Example: "O'Brien's task "
        /// → "OBriens task".
        /// </summary>
        private static string SanitizeSqlLiteral(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return value.Replace("'", string.Empty).Trim();
        }

        /// <summary>
        /// Leitura do XLSX: primeira folha, coluna «WBS Number», título na zona de colunas «Task name» da linha da tarefa.
        /// </summary>
        private sealed class WbsProjectExcelParser
        {
            /// <summary>
            /// Opens the file, reads only the first worksheet, and returns an empty row list when
            /// no header is found. Data rows run from just below the header to the last used row.
            /// Rows whose WBS cell is not a dotted numeric code are skipped, so totals and blank
            /// lines drop out.
            /// </summary>
            public static WbsParseResult ParseWorkbook(string path)
            {
                WbsParseResult result = new WbsParseResult
                {
                    Rows = new List<WbsRow>()
                };

                using (XLWorkbook wb = new XLWorkbook(path))
                {
                    IXLWorksheet ws = wb.Worksheet(1);
                    int headerRow = FindHeaderRow(ws, out int colWbs, out int colTitle, out int maxCol);
                    if (headerRow < 1 || colWbs < 0 || colTitle < 0)
                    {
                        return result;
                    }

                    int titleColumnEnd = FindTitleColumnEnd(ws, headerRow, colWbs, maxCol);
                    // Reads the fixed row 4 as the project name, wherever the header was found.
                    result.ProjectNameFromRow4 = ReadProjectNameFromRow4(ws, 4, maxCol);

                    int lastUsedRow = ws.LastRowUsed()?.RowNumber() ?? headerRow;
                    for (int r = headerRow + 1; r <= lastUsedRow; r++)
                    {
                        string rawWbs = GetCellTextMergedAware(ws, r, colWbs).Trim();
                        if (string.IsNullOrEmpty(rawWbs) || !IsValidNumericWbsCode(rawWbs))
                        {
                            continue;
                        }

                        string title = ReadDataRowTitle(ws, r, colWbs, colTitle, titleColumnEnd, rawWbs);
                        result.Rows.Add(new WbsRow
                        {
                            Wbs = rawWbs,
                            Title = title
                        });
                    }
                }

                return result;
            }

            /// <summary>WBS só com dígitos e pontos (ex.: 1.2.3.1.1); exclui totais e linhas de resumo do projeto.</summary>
            private static bool IsValidNumericWbsCode(string wbs)
            {
                // Example: "1.2.10" passes; "1..2", ".1", "1.", "1.a" and "Total" fail, as does
                // any code longer than 80 characters.
                if (string.IsNullOrWhiteSpace(wbs) || wbs.Length > 80)
                {
                    return false;
                }
                if (wbs[0] == '.' || wbs[wbs.Length - 1] == '.')
                {
                    return false;
                }
                string[] parts = wbs.Split('.');
                foreach (string p in parts)
                {
                    if (p.Length == 0)
                    {
                        return false;
                    }
                    for (int i = 0; i < p.Length; i++)
                    {
                        if (!char.IsDigit(p[i]))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// Scans the first 50 rows and 40 columns for a cell equal to "WBS Number", ignoring
            /// case, and returns its row, or -1 when none is found. maxCol is returned as well, so
            /// later scans use the same 40-column cap.
            /// </summary>
            private static int FindHeaderRow(IXLWorksheet ws, out int colWbs, out int colTitle, out int maxCol)
            {
                colWbs = -1;
                colTitle = -1;
                maxCol = Math.Min(ws.LastColumnUsed()?.ColumnNumber() ?? 1, 40);
                int maxRow = Math.Min(ws.LastRowUsed()?.RowNumber() ?? 1, 50);

                for (int r = 1; r <= maxRow; r++)
                {
                    for (int c = 1; c <= maxCol; c++)
                    {
                        string text = GetCellText(ws.Row(r).Cell(c)).Trim();
                        if (text.Equals("WBS Number", StringComparison.OrdinalIgnoreCase))
                        {
                            colWbs = c;
                            // Look for the header cell with the task label.
                            for (int tc = 1; tc <= maxCol; tc++)
                            {
                                string h = GetCellText(ws.Row(r).Cell(tc)).Trim();
                                // Any header starting with "Task name" qualifies; the leftmost
                                // such column in the header row is taken.
                                if (h.Equals("Task name / Title", StringComparison.OrdinalIgnoreCase)
                                    || h.Equals("Task name", StringComparison.OrdinalIgnoreCase)
                                    || h.StartsWith("Task name", StringComparison.OrdinalIgnoreCase))
                                {
                                    colTitle = tc;
                                    break;
                                }
                            }

                            if (colTitle < 0)
                            {
                                // Without a task name header, the title is assumed to start one
                                // column to the right of the WBS column.
                                colTitle = colWbs + 1;
                            }

                            return r;
                        }
                    }
                }

                return -1;
            }

            /// <summary>
            /// Limit of the title zone: stop before «Assigned», «Planned start» or «Planned end».
            /// </summary>
            private static int FindTitleColumnEnd(IXLWorksheet ws, int headerRow, int colWbs, int maxCol)
            {
                // Example: WBS in column 2 and "Assigned" in column 6 → 5. Without such a header
                // the zone ends 15 columns to the right of the WBS column, capped at maxCol.
                for (int c = colWbs + 1; c <= maxCol; c++)
                {
                    string h = GetCellText(ws.Row(headerRow).Cell(c)).Trim();
                    if (h.StartsWith("Assigned", StringComparison.OrdinalIgnoreCase)
                        || h.StartsWith("Planned start", StringComparison.OrdinalIgnoreCase)
                        || h.StartsWith("Planned end", StringComparison.OrdinalIgnoreCase))
                    {
                        return Math.Max(colWbs + 1, c - 1);
                    }
                }

                return Math.Min(maxCol, colWbs + 15);
            }

            /// <summary>Longest text in the given row, taken as the project title.</summary>
            private static string ReadProjectNameFromRow4(IXLWorksheet ws, int rowNum, int maxCol)
            {
                // Merged cells give their top-left text, so a banner spanning several columns is
                // still read whole from any of them; the longest text wins and ties keep the
                // leftmost.
                string best = string.Empty;
                for (int c = 1; c <= maxCol; c++)
                {
                    string t = GetCellTextMergedAware(ws, rowNum, c).Trim();
                    if (t.Length > best.Length)
                    {
                        best = t;
                    }
                }

                return best;
            }

            /// <summary>
            /// Returns the first non-empty cell text in the title range that is not the WBS code
            /// itself, so a sheet that repeats the code in the title zone still yields the real
            /// title; returns "" when there is none.
            /// </summary>
            private static string ReadDataRowTitle(IXLWorksheet ws, int row, int colWbs, int colTitleFirst, int colTitleEnd, string wbsNormalized)
            {
                for (int c = colTitleFirst; c <= colTitleEnd; c++)
                {
                    string t = GetCellTextMergedAware(ws, row, c).Trim();
                    if (string.IsNullOrEmpty(t))
                    {
                        continue;
                    }

                    if (string.Equals(t, wbsNormalized, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    return t;
                }

                return string.Empty;
            }

            /// <summary>Resolves merged ranges to the top-left cell text (typical for banner/title cells).</summary>
            private static string GetCellTextMergedAware(IXLWorksheet ws, int row, int col)
            {
                // Any exception from the merge lookup is swallowed and the cell's own text is
                // used.
                IXLCell cell = ws.Cell(row, col);
                try
                {
                    if (cell.IsMerged())
                    {
                        IXLRange range = cell.MergedRange();
                        if (range != null)
                        {
                            return GetCellText(range.FirstCell());
                        }
                    }
                }
                catch
                {
                    // Rare worksheet bugs: fall back to single cell.
                }

                return GetCellText(cell);
            }

            /// <summary>
            /// Turns a cell value into trimmed text: numbers within 1e-9 of an integer lose their
            /// decimals (3.0 → "3"), other numbers use invariant general format (1.5 → "1.5"), NaN
            /// and infinity give "", dates use the invariant short date, and anything else goes
            /// through ToString.
            /// </summary>
            private static string GetCellText(IXLCell cell)
            {
                if (cell.IsEmpty())
                {
                    return string.Empty;
                }

                XLCellValue value = cell.Value;
                if (value.IsBlank)
                {
                    return string.Empty;
                }
                if (value.IsText)
                {
                    return (value.GetText() ?? string.Empty).Trim();
                }
                if (value.IsNumber)
                {
                    double d = value.GetNumber();
                    if (double.IsNaN(d) || double.IsInfinity(d))
                    {
                        return string.Empty;
                    }
                    if (Math.Abs(d - Math.Round(d)) < 1e-9)
                    {
                        return Math.Round(d).ToString("0", CultureInfo.InvariantCulture);
                    }
                    return d.ToString("G", CultureInfo.InvariantCulture);
                }
                if (value.IsDateTime)
                {
                    return value.GetDateTime().ToString("d", CultureInfo.InvariantCulture);
                }

                return value.ToString().Trim();
            }

            /// <summary>
            /// Result of one parse; Rows is never null and is empty when no header or no valid row
            /// was found.
            /// </summary>
            public sealed class WbsParseResult
            {
                public string ProjectNameFromRow4 { get; set; }
                public List<WbsRow> Rows { get; set; }
            }

            /// <summary>
            /// One data row: the WBS code as read from the cell and the first title text found on
            /// that row; the same code may appear on several rows.
            /// </summary>
            public sealed class WbsRow
            {
                public string Wbs { get; set; }
                public string Title { get; set; }
            }
        }
    }
}
