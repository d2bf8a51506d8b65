/*
 * Reads a WBS workbook through WbsProjectExcelPortalParser and either shows a preview table or
 * writes cost centers and tasks through logic.CrudService. A WBS becomes a cost center when
 * another WBS in the sheet extends it with a dot, and otherwise becomes a task attached to its
 * parent's cost center. Commit handles keys shallowest first, so each parent's cost center id is
 * in the WBS map before its children look it up. Preview and Commit use the same node/leaf and
 * naming rules, so a change to one should be made in the other. Commit stops at the first hard
 * failure, and this method does not undo rows already written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Import of WBS plans: builds cost center tree and tasks (<see cref="TaskManagementDto.CodeAuxiliar"/> stores the WBS).
/// </summary>
public static class WbsProjectPortalImport
{
    /// <summary>
    /// Name given to the task management profile that is created only when the auxiliary tables
    /// hold no profile.
    /// </summary>
    private const string WbsImportProfileName = "WBS import (auto)";
    private const string WbsImportUnitName = "WBS import (auto)";

    /// <summary>
    /// Columns: <c>wbs</c>, <c>title</c>, <c>kind</c>, <c>importSummary</c> (per-row preview of what Commit will create or update).
    /// </summary>
    public static DataTable LoadPreviewFromFile(string filePath)
    {
        // When the parser finds no rows, the caller still gets the four preview columns, with no
        // rows in them.
        WbsProjectExcelPortalParser.WbsParseResult parseResult = WbsProjectExcelPortalParser.ParseWorkbook(filePath);
        if (parseResult.Rows.Count == 0)
            return CreateEmptyPreview();

        return BuildPreviewDataTable(parseResult);
    }

    /// <summary>
    /// Creates cost centers (parents before children) then tasks. WBS is stored in <see cref="TaskManagementDto.CodeAuxiliar"/>.
    /// </summary>
    public static (bool success, string message, int costCentersInserted, int costCentersUpdated, int tasksInserted, int tasksUpdated) Commit(ILogicContext logic, string filePath)
    {
        WbsProjectExcelPortalParser.WbsParseResult parseResult = WbsProjectExcelPortalParser.ParseWorkbook(filePath);
        if (parseResult.Rows.Count == 0)
            return (false, "No valid WBS rows found (missing \"WBS Number\" header or empty file).", 0, 0, 0, 0);

        // Profile and unit are resolved once, before the loop, and every task written in this run
        // gets the same pair.
        if (!EnsureWbsImportProfileAndUnit(logic, out Guid profileId, out Guid unitId))
            return (false, "Could not ensure task management profile or unit.", 0, 0, 0, 0);

        // Case-insensitive, so "A.1" and "a.1" map to one cost center.
        var wbsToCostCenterId = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
        // Parent for top-level WBS keys, which GetParentWbsKey returns as empty.
        Guid rootCostCenterId = AppIdentifiers.idCostCenter;
        var wbsKeys = new HashSet<string>(parseResult.Rows.Select(r => r.Wbs), StringComparer.OrdinalIgnoreCase);

        // Dot count sets the depth, and length only breaks ties, because it is scaled by 0.0001.
        // For example "10" scores 0.0002 and "1.2" scores 1.0003, so each parent comes before its
        // children.
        var orderedWbs = parseResult.Rows
            .Select(r => r.Wbs)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(w => w.Count(c => c == '.') + w.Length * 0.0001)
            .ToList();

        int ccInserted = 0, ccUpdated = 0, tInserted = 0, tUpdated = 0;
        // Highest numeric task code above 10 across all tasks, or 10 when there is none. New codes
        // count up from this value.
        int nextTaskCode = GetNextTaskNumericCode(logic);

        foreach (string wbs in orderedWbs)
        {
            // When the sheet repeats a WBS, only the first row's title is used.
            WbsProjectExcelPortalParser.WbsRow rowData = parseResult.Rows.First(r => string.Equals(r.Wbs, wbs, StringComparison.OrdinalIgnoreCase));
            // A key is a node only if another key starts with it plus a dot. "1" is a node when
            // "1.2" exists, but not because "10" exists.
            bool isNode = wbsKeys.Any(x => !string.Equals(x, wbs, StringComparison.OrdinalIgnoreCase)
                                           && x.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase));

            // Every intermediate level must be in the sheet. "1.2.3" with "1" present but "1.2"
            // absent fails here, because "1.2" was never mapped.
            string parentKey = GetParentWbsKey(wbs);
            Guid parentId;
            if (string.IsNullOrEmpty(parentKey))
            {
                parentId = rootCostCenterId;
            }
            else if (!wbsToCostCenterId.TryGetValue(parentKey, out parentId))
            {
                return (false, $"Hierarchy error: missing parent for WBS \"{wbs}\".", ccInserted, ccUpdated, tInserted, tUpdated);
            }

            // Apostrophes are removed and the result is trimmed. A title left blank falls back to
            // the WBS itself.
            string title = SanitizeSqlLiteral(rowData.Title);
            if (string.IsNullOrWhiteSpace(title))
            {
                title = wbs;
            }

            string ccName = title;
            // Becomes "1.2 - Design", or just "1.2" when the title already equals the WBS.
            string ccDesc = string.Equals(title, wbs, StringComparison.OrdinalIgnoreCase)
                ? wbs
                : $"{wbs} - {title}";

            if (isNode)
            {
                // Looks up by code together with parent id, so re-importing the same hierarchy
                // updates existing cost centers instead of duplicating them.
                CostCenterDto? existing = FindCostCenterByCodeAndParent(logic, wbs, parentId);
                if (existing == null)
                {
                    var cc = new CostCenterDto
                    {
                        Name = ccName,
                        Description = ccDesc,
                        Code = wbs,
                        IdParent = parentId
                    };

                    if (!logic.CrudService.Add(cc))
                    {
                        return (false, $"Failed to create cost center for WBS \"{wbs}\".", ccInserted, ccUpdated, tInserted, tUpdated);
                    }

                    ccInserted++;
                    // Keeps the in-memory cost center list in step with the store for the rest of
                    // the session.
                    logic.AuxiliarTables.CostCenters ??= new List<CostCenterDto>();
                    logic.AuxiliarTables.CostCenters.Add(cc);
                    // Children read this id through wbsToCostCenterId when they resolve their
                    // parent.
                    wbsToCostCenterId[wbs] = cc.IdCostCenter;
                }
                else
                {
                    existing.Name = ccName;
                    existing.Description = ccDesc;
                    existing.Code = wbs;
                    existing.IdParent = parentId;
                    // A failed update is not counted and does not stop the import. The existing id
                    // is still mapped, so children can attach to it.
                    if (logic.CrudService.Update(existing))
                    {
                        ccUpdated++;
                    }

                    wbsToCostCenterId[wbs] = existing.IdCostCenter;
                }
            }
            else
            {
                // Leaf tasks belong to the parent's cost center, or to the root for a top-level
                // WBS.
                Guid idCostCenter = parentId;
                // When the title equals the WBS, it adds nothing. The task name is then the bare
                // WBS, and the abbreviation is empty.
                string titlePartForAbbrev = string.Equals(title, wbs, StringComparison.OrdinalIgnoreCase) ? string.Empty : title;
                string taskName = string.IsNullOrWhiteSpace(titlePartForAbbrev)
                    ? wbs
                    : $"{wbs} - {titlePartForAbbrev}";

                // Short device name, capped at 24 characters. When there is no abbreviation, it
                // falls back to the first 24 characters of the task name.
                string nameDevice = AbbreviateFromTitle(titlePartForAbbrev);
                if (string.IsNullOrEmpty(nameDevice))
                    nameDevice = taskName.Length > 24 ? taskName.Substring(0, 24) : taskName;
                else if (nameDevice.Length > 24)
                    nameDevice = nameDevice.Substring(0, 24);

                // Finds an existing task in the same cost center that is not soft-deleted. It
                // matches first on CodeAuxiliar and then on Code, so a task whose code equals the
                // WBS is adopted as well.
                var tasksByAux = logic.CrudService.GetByColumn<TaskManagementDto>(wbs, "CodeAuxiliar");
                TaskManagementDto? existingTask = tasksByAux?.FirstOrDefault(t => t.IdCostCenter == idCostCenter && !t.DeletedAt.HasValue)
                                               ?? logic.CrudService.GetByColumn<TaskManagementDto>(wbs, "Code")?.FirstOrDefault(t => t.IdCostCenter == idCostCenter && !t.DeletedAt.HasValue);

                string newTaskCodeStr;
                if (existingTask != null)
                {
                    // An existing task keeps a numeric code above 10. Raising nextTaskCode to that
                    // value keeps later allocations above it.
                    if (TryParseSequentialTaskCode(existingTask.Code, out int existingNumeric))
                    {
                        newTaskCodeStr = existingNumeric.ToString(CultureInfo.InvariantCulture);
                        nextTaskCode = Math.Max(nextTaskCode, existingNumeric);
                    }
                    else
                    {
                        // Any other existing code, such as one equal to the WBS, is replaced with
                        // the next sequential number. For example, 57 becomes 58.
                        nextTaskCode = NextSequentialTaskCodeAfter(nextTaskCode);
                        newTaskCodeStr = nextTaskCode.ToString(CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    nextTaskCode = NextSequentialTaskCodeAfter(nextTaskCode);
                    newTaskCodeStr = nextTaskCode.ToString(CultureInfo.InvariantCulture);
                }

                if (existingTask != null)
                {
                    existingTask.Code = newTaskCodeStr;
                    existingTask.Name = taskName;
                    existingTask.Active = 1;
                    existingTask.IdTaskManagementProfile = profileId;
                    existingTask.IdTaskManagementUnits = unitId;
                    existingTask.IdCostCenter = idCostCenter;
                    existingTask.CodeAuxiliar = wbs;
                    existingTask.NameDevice = nameDevice;
                    // Resets ExpectedHours to the same fixed value used for new tasks, and clears
                    // the barcode.
                    existingTask.ExpectedHours = new DateTime(2000, 1, 1, 0, 0, 0);
                    existingTask.BarcodeNumber = string.Empty;
                    // Unlike a cost center update, a failed task update ends the import with the
                    // counts so far.
                    if (logic.CrudService.Update(existingTask))
                    {
                        tUpdated++;
                    }
                    else
                    {
                        return (false, $"Erro ao gravar tarefa WBS «{wbs}».", ccInserted, ccUpdated, tInserted, tUpdated);
                    }
                }
                else
                {
                    var newTask = new TaskManagementDto
                    {
                        Code = newTaskCodeStr,
                        Name = taskName,
                        IdTaskManagementProfile = profileId,
                        Active = 1,
                        BarcodeNumber = string.Empty,
                        IdParent = Guid.Empty,
                        IdMachine = Guid.Empty,
                        IdTaskManagementUnits = unitId,
                        MinNumberEmployees = 0,
                        MaxNumberEmployees = 0,
                        TaskManagementIndexType = 0,
                        TaskManagementIndexValue = 0,
                        IdCostCenter = idCostCenter,
                        NameDevice = nameDevice,
                        Observations = string.Empty,
                        ExpectedHours = new DateTime(2000, 1, 1, 0, 0, 0),
                        CodeAuxiliar = wbs,
                        IdEmployees = Guid.Empty
                    };

                    if (!logic.CrudService.Add(newTask))
                    {
                        return (false, $"Erro ao gravar tarefa WBS «{wbs}».", ccInserted, ccUpdated, tInserted, tUpdated);
                    }

                    tInserted++;
                }
            }
        }

        // Counts cover only the writes that succeeded. Failed cost center updates are missing from
        // them.
        string msg = $"Import completed. Cost centers created: {ccInserted}, updated: {ccUpdated}; tasks created: {tInserted}, updated: {tUpdated}.";
        return (true, msg, ccInserted, ccUpdated, tInserted, tUpdated);
    }

    /// <summary>
    /// One column schema serves both the empty preview and the filled preview.
    /// </summary>
    private static DataTable CreateEmptyPreview()
    {
        return new DataTable
        {
            Columns =
            {
                { "wbs", typeof(string) },
                { "title", typeof(string) },
                { "kind", typeof(string) },
                { "importSummary", typeof(string) }
            }
        };
    }

    private static DataTable BuildPreviewDataTable(WbsProjectExcelPortalParser.WbsParseResult parseResult)
    {
        DataTable dt = CreateEmptyPreview();
        // Classifies nodes and leaves exactly as Commit does, so the "kind" column predicts what
        // Commit will create.
        HashSet<string> wbsKeys = new(parseResult.Rows.Select(r => r.Wbs), StringComparer.OrdinalIgnoreCase);

        foreach (WbsProjectExcelPortalParser.WbsRow row in parseResult.Rows)
        {
            bool isNode = wbsKeys.Any(x => !string.Equals(x, row.Wbs, StringComparison.OrdinalIgnoreCase)
                                           && x.StartsWith(row.Wbs + ".", StringComparison.OrdinalIgnoreCase));
            string titleTrim = (row.Title ?? string.Empty).Trim();
            // The title is trimmed before sanitizing. The "title" column still shows the trimmed
            // title without apostrophes removed.
            string titlePart = string.IsNullOrWhiteSpace(titleTrim) ? row.Wbs : SanitizeSqlLiteral(titleTrim);
            if (string.IsNullOrWhiteSpace(titlePart))
                titlePart = row.Wbs;

            if (isNode)
            {
                string ccName = titlePart;
                string ccDesc = string.Equals(titlePart, row.Wbs, StringComparison.OrdinalIgnoreCase)
                    ? row.Wbs
                    : $"{row.Wbs} - {titlePart}";
                string importSummary = $"Nome: {ccName}; Descrição: {ccDesc}";
                dt.Rows.Add(row.Wbs, titleTrim, "Centro de custo", importSummary);
            }
            else
            {
                string titlePartForAbbrev = string.Equals(titlePart, row.Wbs, StringComparison.OrdinalIgnoreCase) ? string.Empty : titlePart;
                string taskName = string.IsNullOrWhiteSpace(titlePartForAbbrev)
                    ? row.Wbs
                    : $"{row.Wbs} - {titlePartForAbbrev}";
                // The preview shows "(—)" when there is no abbreviation, whereas Commit falls back
                // to the truncated task name. No code is allocated here, hence "Code: sequential".
                string nameDevice = AbbreviateFromTitle(titlePartForAbbrev);
                if (string.IsNullOrEmpty(nameDevice))
                    nameDevice = "(—)";
                string importSummary =
                    $"Name: {taskName}; Abbreviation: {nameDevice}; Code: sequential; " +
                    $"Aux code (WBS): {row.Wbs}; Barcode: (empty)";
                dt.Rows.Add(row.Wbs, titleTrim, "Task", importSummary);
            }
        }

        return dt;
    }

    /// <summary>
    /// Returns the first existing profile and unit, creating one of each only when its list is null
    /// or empty. Returns false if an Add fails or either id ends up empty.
    /// </summary>
    private static bool EnsureWbsImportProfileAndUnit(ILogicContext logic, out Guid profileId, out Guid unitId)
    {
        profileId = Guid.Empty;
        unitId = Guid.Empty;

        List<TaskManagementProfileDto>? profiles = logic.AuxiliarTables.TaskManagementProfiles;
        if (profiles == null || profiles.Count == 0)
        {
            var p = new TaskManagementProfileDto { Name = WbsImportProfileName };
            if (!logic.CrudService.Add(p))
                return false;
            logic.AuxiliarTables.TaskManagementProfiles ??= new List<TaskManagementProfileDto>();
            logic.AuxiliarTables.TaskManagementProfiles.Add(p);
            profileId = p.IdTaskManagementProfile;
        }
        else
        {
            profileId = profiles[0].IdTaskManagementProfile;
        }

        List<TaskManagementUnitDto>? units = logic.AuxiliarTables.TaskManagementUnits;
        if (units == null || units.Count == 0)
        {
            var u = new TaskManagementUnitDto { Name = WbsImportUnitName };
            if (!logic.CrudService.Add(u))
                return false;
            logic.AuxiliarTables.TaskManagementUnits ??= new List<TaskManagementUnitDto>();
            logic.AuxiliarTables.TaskManagementUnits.Add(u);
            unitId = u.IdTaskManagementUnits;
        }
        else
        {
            unitId = units[0].IdTaskManagementUnits;
        }

        return profileId != Guid.Empty && unitId != Guid.Empty;
    }

    /// <summary>
    /// Codes that do not parse as integers are ignored. Because max starts at 10, codes 1 to 10
    /// never raise it.
    /// </summary>
    private static int GetNextTaskNumericCode(ILogicContext logic)
    {
        int max = 10;
        foreach (TaskManagementDto t in logic.CrudService.GetAll<TaskManagementDto>())
        {
            if (int.TryParse(t.Code?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) && n > max)
                max = n;
        }

        return max;
    }

    /// <summary>First integer &gt; <paramref name="previous"/> that is not in 1..10.</summary>
    private static int NextSequentialTaskCodeAfter(int previous)
    {
        // Skips past the range 1..10. For example, previous 3 gives 11 and previous 57 gives 58.
        int cand = previous + 1;
        while (cand <= 10)
            cand++;
        return cand;
    }

    /// <summary>
    /// Accepts only integer codes above 10. "12" passes, while "5", "A1" or a blank code fails, and
    /// Commit then allocates a new code.
    /// </summary>
    private static bool TryParseSequentialTaskCode(string? code, out int numericCode)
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

        if (n <= 10)
        {
            return false;
        }

        numericCode = n;
        return true;
    }

    /// <summary>
    /// Builds an uppercase acronym from the first letter or digit of each word split on spaces and
    /// tabs. Words with neither contribute nothing. "2nd floor - slab" gives "2FS".
    /// </summary>
    private static string AbbreviateFromTitle(string title)
    {
        if (string.IsNullOrWhiteSpace(title))
            return string.Empty;

        string[] parts = title.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        var sb = new StringBuilder();
        foreach (string word in parts)
        {
            for (int i = 0; i < word.Length; i++)
            {
                char c = word[i];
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
    /// Matches Code and IdParent exactly and takes the first hit, or null when nothing matches.
    /// </summary>
    private static CostCenterDto? FindCostCenterByCodeAndParent(ILogicContext logic, string code, Guid parentId)
    {
        var filters = new Dictionary<string, object>
        {
            { "Code", code },
            { "IdParent", parentId }
        };
        return logic.CrudService.GetByColumns<CostCenterDto>(filters).FirstOrDefault();
    }

    /// <summary>
    /// "1.2.3" gives "1.2". "1", ".5" and blank input give empty, which Commit treats as a
    /// top-level key.
    /// </summary>
    private static string GetParentWbsKey(string wbs)
    {
        if (string.IsNullOrWhiteSpace(wbs))
            return string.Empty;
        int last = wbs.LastIndexOf('.');
        if (last <= 0)
            return string.Empty;
        return wbs.Substring(0, last);
    }

    /// <summary>
    /// Null or empty input gives an empty string. Otherwise it removes single quotes and trims
    /// surrounding whitespace.
    /// </summary>
    private static string SanitizeSqlLiteral(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        return value.Replace("'", string.Empty).Trim();
    }
}
