/*
 * Builds a JSON list of links to active export model groups for the dynamic import/export
 * dashboard. The page exposes this list both raw and escaped for use inside a JavaScript string
 * literal. Page_Load checks access, localises the header, audits only the first GET, and then
 * rebuilds the list on every request. Each active group with a non-blank category and at least one
 * active export model becomes a link to DynamicExport.aspx carrying the group id, tagged with one
 * output format chosen from its models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using DevExpress.Web;
using track.application.Models;
using track.composition;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources;
using Resources = track.resources.Resources;

public partial class DashboardImportExportDynamic : BasePageExtended
{
    /// <summary>
    /// Both default to an empty JSON array so the markup has valid data before the load runs; the
    /// encoded form is the same text escaped with JavaScriptStringEncode.
    /// </summary>
    protected string ExportModelGroupsJson { get; set; } = "[]";
    protected string ExportModelGroupsJsonEncoded { get; set; } = "[]";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalImportExport))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
            AddViewPageAudit("ImportExport");

        // Called outside the first-load check, so the database is queried and the JSON rebuilt on
        // every postback and callback as well.
        LoadExportModelGroupsJson();
    }
    
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport);

        SetActiveMenuItems("ParentImportExport", "ParentImportExport");
        PageHeaderLabel.Text = Resources.Localization.Resx.ImportExport;
    }

    private void LoadExportModelGroupsJson()
    {
        try
        {
            // Groups come back sorted by name, which fixes the order of the links in the JSON.
            List<ExportModelGroupDto> lExportModelGroups = TimeTrackLogic.Logic.CrudService
                                        .GetByFilter<ExportModelGroupDto>(CrudFilter.Equal("IsActive", true))
                                        .OrderBy(x => x.Name)
                                        .ToList();

            if (lExportModelGroups == null)
                lExportModelGroups = new List<ExportModelGroupDto>();

            List<ExportModelGroupLinkVm> lLinks = new List<ExportModelGroupLinkVm>();

            foreach (ExportModelGroupDto group in lExportModelGroups.Where(x => x != null))
            {
                string category = (group.Category ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(category))
                    continue;

                // Runs one query per kept group; its models are ordered by entity type before
                // their formats are inspected.
                List<ExportModelDto> entityTypes = TimeTrackLogic.Logic.CrudService
                    .GetByFilters<ExportModelDto>(new[]
                    {
                        CrudFilter.Equal("IdExportModelGroup", group.Id),
                        CrudFilter.Equal("IsActive", true)
                    })
                    .OrderBy(x => x.EntityType)
                    .ToList();

                if (entityTypes == null || entityTypes.Count == 0)
                    continue;

                string preferredFormat = ResolvePreferredOutputFormat(entityTypes.Select(x => x.OutputFormat));

                lLinks.Add(new ExportModelGroupLinkVm
                {
                    Id = group.Id,
                    Name = (group.Name ?? string.Empty).Trim(),
                    Description = (string.IsNullOrWhiteSpace(group.Description) ? group.Name : group.Description).Trim(),
                    Category = category,
                    OutputFormat = preferredFormat,
                    Url = $"DynamicExport.aspx?idExportModelGroup={group.Id}"
                });
            }

            var lJavaScriptSerializer = new JavaScriptSerializer();
            ExportModelGroupsJson = lJavaScriptSerializer.Serialize(lLinks);
            // Any exception in either query or in serialisation lands in the catch, which leaves
            // both properties as an empty array so the page shows no links instead of failing.
            ExportModelGroupsJsonEncoded = HttpUtility.JavaScriptStringEncode(ExportModelGroupsJson);
        }
        catch (Exception lEx)
        {
            AppLog.Log.Error("DashboardImportExportDynamic.LoadExportModelGroupsJson", lEx);
            ExportModelGroupsJson = "[]";
            ExportModelGroupsJsonEncoded = HttpUtility.JavaScriptStringEncode(ExportModelGroupsJson);
        }
    }

    /// <summary>
    /// Picks one format by fixed priority after trimming, lowercasing and dropping blanks: txt,
    /// then csv, xlsx and xls, otherwise the first remaining format, or txt when none remain. For
    /// example, " CSV", "xls" and null give csv; only "PDF" gives pdf; an empty or null sequence
    /// gives txt.
    /// </summary>
    private static string ResolvePreferredOutputFormat(IEnumerable<string> formats)
    {
        var normalizedFormats = (formats ?? Enumerable.Empty<string>())
            .Where(x => !string.IsNullOrWhiteSpace(x))
            .Select(x => x.Trim().ToLowerInvariant())
            .Distinct()
            .ToList();

        if (normalizedFormats.Contains("txt"))
            return "txt";

        if (normalizedFormats.Contains("csv"))
            return "csv";

        if (normalizedFormats.Contains("xlsx"))
            return "xlsx";

        if (normalizedFormats.Contains("xls"))
            return "xls";

        return normalizedFormats.FirstOrDefault() ?? "txt";
    }

    /// <summary>
    /// Shape of each JSON link; JavaScriptSerializer writes the property names as they stand, so
    /// renaming one changes what client script reads.
    /// </summary>
    private class ExportModelGroupLinkVm
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string OutputFormat { get; set; } = string.Empty;
        public string Url { get; set; } = string.Empty;
    }
}
