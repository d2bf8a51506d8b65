/*
 * Prepares DevExpress XtraReports layouts for advanced reports at design time and binds their data
 * at run time. At design time, EnsureDesignTimeDataSource loads layout XML and lets
 * TryEnsureDesignTimeMetadataOnReport add the standard parameters and an ObjectDataSource holding
 * an empty typed list. It then saves the layout and, when the saved XML has no Parameters element,
 * splices in a fixed parameter block. At run time, TryBindRuntimeDataAsync fills a SqlDataSource
 * from a connection string, or replaces an ObjectDataSource's list with data from the provider
 * whose ViewModelType matches the resolved item type. Item types come from the current data, the
 * report key registry or the source's DataSourceType, in that order.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;
using track.application.Interfaces;
using track.infrastructure.logging;
using track.application.Reporting.Advanced;

namespace track.infrastructure.reporting.PortalXtraReports;

/// <summary>
/// Sets up and loads XtraReports layouts for advanced operations reports.
/// </summary>
public static class AdvancedReportLayoutHelper
{
    /// <summary>
    /// Name given to an attached ObjectDataSource when AdvancedReportDataSourceDisplayNames has no
    /// display name for the report key.
    /// </summary>
    private const string DefaultObjectDataSourceName = "advancedReportObjectDataSource";

    /// <summary>
    /// Builds a report with top margin, detail and bottom margin bands and no data source or
    /// parameters, ready for TryEnsureDesignTimeMetadataOnReport.
    /// </summary>
    public static XtraReport CreateBlankReport()
    {
        return new XtraReport
        {
            Bands =
            {
                new TopMarginBand(),
                new DetailBand(),
                new BottomMarginBand()
            }
        };
    }

    /// <summary>
    /// Adds standard <see cref="AdvancedReportRegisteredParameters.All"/> definitions to a layout that was created without
    /// an <see cref="ObjectDataSource"/> (and therefore no parameters from load).
    /// </summary>
    public static byte[] EnsureDesignTimeDataSource(byte[] layoutBytes, string reportKey)
    {
        // There is nothing to load: null becomes an empty array and an empty array is returned as
        // it is.
        if (layoutBytes == null || layoutBytes.Length == 0)
        {
            return layoutBytes ?? Array.Empty<byte>();
        }

        try
        {
            using XtraReport report = new XtraReport();
            using MemoryStream input = new MemoryStream(layoutBytes);
            report.LoadLayoutFromXml(input, false);

            // A false result means there is nothing worth saving, for example a SQL-bound layout
            // whose parameters were already present, so the input bytes are returned without being
            // serialized again.
            if (!TryEnsureDesignTimeMetadataOnReport(report, reportKey))
            {
                return layoutBytes;
            }

            using MemoryStream output = new MemoryStream();
            // The saved XML is patched as text afterwards, and only when it contains no Parameters
            // element.
            report.SaveLayoutToXml(output);
            return AdvancedReportLayoutParameterXml.EnsureStandardParametersInLayoutXml(output.ToArray());
        }
        catch (Exception ex)
        {
            // Any failure while loading, updating or saving is logged with the report key, and the
            // caller gets back the bytes it passed in.
            AppLog.Log.Error(
                $"AdvancedReportLayoutHelper: failed ensuring design-time data source for '{reportKey}'.",
                ex);

            return layoutBytes;
        }
    }

    /// <summary>
    /// Ensures an existing <see cref="XtraReport"/> has an <see cref="ObjectDataSource"/> with an empty list when no SQL source is present.
    /// </summary>
    public static bool TryEnsureDesignTimeDataSourceOnReport(XtraReport report, string reportKey)
    {
        // Has the same return rules as TryEnsureDesignTimeMetadataOnReport, including adding
        // parameters and renaming the source.
        return TryEnsureDesignTimeMetadataOnReport(report, reportKey);
    }

    /// <summary>
    /// Ensures <see cref="AdvancedReportRegisteredParameters.All"/> exist on the report and, when there is no data source,
    /// an empty <see cref="ObjectDataSource"/> derived from <see cref="AdvancedReportDataSourceTypeRegistry"/>.
    /// </summary>
    public static bool TryEnsureDesignTimeMetadataOnReport(XtraReport? report, string reportKey)
    {
        if (report == null)
        {
            return false;
        }

        // Parameters are ensured first, so they are added even on the branches that leave the data
        // source alone.
        bool changed = AdvancedReportRuntimeParameterBinder.EnsureDesignTimeParameters(report);

        // An existing ObjectDataSource gets a list only if its DataSource is null, and a
        // registered friendly name. The method then returns true whether or not anything changed,
        // so EnsureDesignTimeDataSource always saves this case again.
        if (TryGetObjectDataSource(report, out ObjectDataSource objectDataSource))
        {
            EnsureDesignTimeObjectList(objectDataSource, reportKey);
            changed |= EnsureFriendlyObjectDataSourceName(objectDataSource, reportKey);
            return true;
        }

        // SQL sources are kept as they are; only a parameter change is reported.
        if (report.DataSource is SqlDataSource)
        {
            return changed;
        }

        // Without a registered default root type for the key there is no item type to build a list
        // from, so no source is attached.
        if (!AdvancedReportDataSourceTypeRegistry.TryGetPilotDefaultRootType(reportKey, out Type pilotRootType))
        {
            return changed;
        }

        // Attaching always counts as a change.
        AttachObjectDataSource(report, pilotRootType, reportKey, designTimeOnly: true);

        return true;
    }

    /// <summary>
    /// Attaches an <see cref="ObjectDataSource"/> bound to an empty list typed from <paramref name="itemType"/>.
    /// </summary>
    public static void AttachObjectDataSource(XtraReport report, Type itemType, string reportKey, bool designTimeOnly)
    {
        string dataSourceName = AdvancedReportDataSourceDisplayNames.GetDisplayNameOrDefault(reportKey, DefaultObjectDataSourceName);
        // A List of itemType with no rows, so the source carries the element type without data.
        IList emptyList = CreateEmptyList(itemType);

        ObjectDataSource objectDataSource = new ObjectDataSource
        {
            Name = dataSourceName,
            DataSource = emptyList
        };

        // Every earlier ObjectDataSource is removed first, so the component storage ends with only
        // this one.
        RemoveObjectDataSources(report);

        report.ComponentStorage.Add(objectDataSource);
        report.DataSource = objectDataSource;
        // An empty DataMember binds the report to the list itself rather than to a member of it.
        report.DataMember = string.Empty;

        // With designTimeOnly false the source still holds the empty list until
        // TryBindObjectDataSourceAsync replaces it with provider data.
        if (!designTimeOnly)
        {
            return;
        }

        objectDataSource.DataSource = emptyList;
    }

    /// <summary>
    /// Injects report data from a registered provider when the layout uses an ObjectDataSource.
    /// </summary>
    public static async Task<bool> TryBindRuntimeDataAsync(
        XtraReport? report,
        AdvancedReportFilterContext? filters,
        ILogicContext logic,
        IEnumerable<IAdvancedReportDataProvider> providers,
        string? connectionString,
        string? reportKey = null,
        string? reportKindKey = null)
    {
        if (report == null)
        {
            return false;
        }

        // SQL sources take priority. Otherwise the ObjectDataSource is found either as the
        // report's DataSource or in its component storage, and the second case also makes it the
        // report's DataSource.
        if (report.DataSource is SqlDataSource sqlDataSource)
        {
            return TryBindSqlDataSource(sqlDataSource, connectionString);
        }

        if (!TryGetObjectDataSource(report, out ObjectDataSource objectDataSource))
        {
            return false;
        }

        return await TryBindObjectDataSourceAsync(objectDataSource, filters, logic, providers, reportKey, reportKindKey);
    }

    /// <summary>
    /// Loads an advanced report layout from a file.
    /// </summary>
    /// <returns><c>true</c> when the file existed and was loaded; <c>false</c> when missing or blank path.</returns>
    public static bool TryLoadLayout(XtraReport? report, string? layoutPath)
    {
        // A missing file or blank path returns false, but errors raised by LoadLayout for a file
        // that exists are not caught here.
        if (report == null || string.IsNullOrWhiteSpace(layoutPath) || !File.Exists(layoutPath))
        {
            return false;
        }

        report.LoadLayout(layoutPath);
        return true;
    }

    private static async Task<bool> TryBindObjectDataSourceAsync(
        ObjectDataSource objectDataSource,
        AdvancedReportFilterContext? filters,
        ILogicContext logic,
        IEnumerable<IAdvancedReportDataProvider> providers,
        string? reportKey,
        string? reportKindKey)
    {
        // Resolving the type may also put an empty list on a source whose DataSource is null, when
        // the report key has a registered type.
        if (!TryResolveItemType(objectDataSource, reportKey, out Type itemType))
        {
            AppLog.Log.Error("AdvancedReportLayoutHelper: could not resolve ObjectDataSource item type from layout.");
            return false;
        }

        IAdvancedReportDataProvider? provider = ResolveProvider(providers, itemType, reportKindKey);
        if (provider == null)
        {
            AppLog.Log.Error($"AdvancedReportLayoutHelper: no {nameof(IAdvancedReportDataProvider)} registered for '{itemType.FullName}'.");
            return false;
        }

        // The provider's result replaces whatever the source held, including a design-time empty
        // list, and its type is not checked against itemType.
        object data = await provider.GetDataAsync(filters, logic);
        objectDataSource.DataSource = data;

        return true;
    }

    private static IAdvancedReportDataProvider? ResolveProvider(
        IEnumerable<IAdvancedReportDataProvider> providers,
        Type itemType,
        string? reportKindKey)
    {
        // Matching uses exact type equality, so a provider registered for a base or derived type
        // is not chosen.
        List<IAdvancedReportDataProvider> byRoot = providers
            .Where(candidate => candidate.ViewModelType == itemType)
            .ToList();

        if (byRoot.Count == 0)
        {
            return null;
        }

        // A kind key narrows the choice with a case-insensitive match. Without a key or a match,
        // the first matching provider in enumeration order wins: with kinds "A" and "B" for one
        // type, key "b" picks B while key "c" picks A.
        if (!string.IsNullOrWhiteSpace(reportKindKey))
        {
            IAdvancedReportDataProvider? exact = byRoot.FirstOrDefault(candidate =>
                string.Equals(candidate.ReportKindKey, reportKindKey, StringComparison.OrdinalIgnoreCase));
            if (exact != null)
            {
                return exact;
            }
        }

        return byRoot[0];
    }

    private static bool TryBindSqlDataSource(SqlDataSource sqlDataSource, string? connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            AppLog.Log.Error("AdvancedReportLayoutHelper: SqlDataSource report requires a tenant connection string.");
            return false;
        }

        // The connection parameters are replaced before Fill, so the queries run against the given
        // connection string; Fill is synchronous.
        sqlDataSource.ConnectionParameters = AdvancedReportSqlConnectionHelper.BuildConnectionParameters(connectionString);
        sqlDataSource.Fill();
        return true;
    }

    /// <summary>
    /// Only an ObjectDataSource is checked for rows. A SQL source, or a report with no
    /// ObjectDataSource at all, is treated as having data.
    /// </summary>
    public static bool HasBoundObjectDataRows(XtraReport? report)
    {
        if (report == null)
        {
            return false;
        }

        if (report.DataSource is SqlDataSource)
        {
            return true;
        }

        if (!TryGetObjectDataSource(report, out ObjectDataSource objectDataSource))
        {
            return true;
        }

        return CountDataRows(objectDataSource.DataSource) > 0;
    }

    private static int CountDataRows(object? data)
    {
        if (data == null)
        {
            return 0;
        }

        // An ICollection reports its count without being enumerated; other enumerables are walked
        // in full.
        if (data is ICollection collection)
        {
            return collection.Count;
        }

        if (data is IEnumerable enumerable and not string)
        {
            int count = 0;
            foreach (object _ in enumerable)
            {
                count++;
            }

            return count;
        }

        // Any other non-null value, including a string, counts as one row: "abc" gives 1, not 3.
        return 1;
    }

    /// <summary>
    /// The report's own DataSource is preferred. Otherwise the first ObjectDataSource in component
    /// storage is returned and also assigned as the report's DataSource, a side effect callers
    /// depend on.
    /// </summary>
    private static bool TryGetObjectDataSource(XtraReport report, out ObjectDataSource objectDataSource)
    {
        objectDataSource = null!;

        if (report.DataSource is ObjectDataSource directSource)
        {
            objectDataSource = directSource;
            return true;
        }

        foreach (object component in report.ComponentStorage)
        {
            if (component is ObjectDataSource attached)
            {
                objectDataSource = attached;
                report.DataSource = attached;
                return true;
            }
        }

        return false;
    }

    private static void EnsureDesignTimeObjectList(ObjectDataSource objectDataSource, string reportKey)
    {
        // When no type can be resolved the source is left untouched, and existing data is never
        // replaced.
        if (!TryResolveItemType(objectDataSource, reportKey, out Type itemType))
        {
            return;
        }

        if (objectDataSource.DataSource == null)
        {
            objectDataSource.DataSource = CreateEmptyList(itemType);
        }
    }

    /// <summary>
    /// Returns true only when the name was actually changed. The comparison is ordinal, so a case
    /// difference counts as a change.
    /// </summary>
    private static bool EnsureFriendlyObjectDataSourceName(ObjectDataSource objectDataSource, string reportKey)
    {
        if (!AdvancedReportDataSourceDisplayNames.TryGetDisplayName(reportKey, out string friendlyName))
        {
            return false;
        }

        if (string.Equals(objectDataSource.Name, friendlyName, StringComparison.Ordinal))
        {
            return false;
        }

        objectDataSource.Name = friendlyName;
        return true;
    }

    private static bool TryResolveItemType(ObjectDataSource objectDataSource, string? reportKey, out Type itemType)
    {
        // A false result leaves itemType as object.
        itemType = typeof(object);

        object? currentData = objectDataSource.DataSource;
        if (currentData != null)
        {
            Type dataType = currentData.GetType();
            // For a List<T>, T is used even when the list is empty; List<Order> gives Order.
            if (dataType.IsGenericType && dataType.GetGenericTypeDefinition() == typeof(List<>))
            {
                itemType = dataType.GetGenericArguments()[0];
                return true;
            }

            // Strings are excluded so they are not read as character sequences. The runtime type
            // of the first non-null element is used, and empty or all-null enumerables fall
            // through to the registry.
            if (currentData is IEnumerable enumerable && dataType != typeof(string))
            {
                foreach (object item in enumerable)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    itemType = item.GetType();
                    return true;
                }
            }
        }

        // The registry type wins over DataSourceType and fills a null DataSource with an empty
        // list as it resolves.
        if (!string.IsNullOrWhiteSpace(reportKey)
            && AdvancedReportDataSourceTypeRegistry.TryGetPilotDefaultRootType(reportKey, out Type pilotRootType))
        {
            itemType = pilotRootType;
            if (objectDataSource.DataSource == null)
            {
                objectDataSource.DataSource = CreateEmptyList(itemType);
            }

            return true;
        }

        Type? dataSourceType = objectDataSource.DataSourceType;
        if (dataSourceType != null)
        {
            itemType = UnwrapCollectionItemType(dataSourceType);
            // An unwrapped type of object or Type is rejected, since neither describes report
            // rows.
            if (itemType != typeof(object) && itemType != typeof(Type))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only List&lt;T&gt; is unwrapped; any other type, such as Order[], is returned as it is.
    /// </summary>
    private static Type UnwrapCollectionItemType(Type type)
    {
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            return type.GetGenericArguments()[0];
        }

        return type;
    }

    private static IList CreateEmptyList(Type itemType)
    {
        Type listType = typeof(List<>).MakeGenericType(itemType);
        return (IList)Activator.CreateInstance(listType)!;
    }

    private static void RemoveObjectDataSources(XtraReport report)
    {
        // ToList takes a snapshot so that removing items does not change the collection being
        // enumerated.
        foreach (ObjectDataSource existing in report.ComponentStorage.OfType<ObjectDataSource>().ToList())
        {
            report.ComponentStorage.Remove(existing);
        }
    }

}

/// <summary>
/// Adds a standard parameter block to serialized layout XML by text insertion rather than through
/// the report object model.
/// </summary>
internal static class AdvancedReportLayoutParameterXml
{
    /// <summary>
    /// Ten hidden string parameters whose names and descriptions match the entries in
    /// AdvancedReportParameterDisplayNames; the trailing blank line keeps the closing root tag on
    /// its own line.
    /// </summary>
    private const string ParametersBlock =
        "  <Parameters>\r\n" +
        "    <Item1 Ref=\"9001\" Visible=\"false\" Description=\"Utilizador\" Name=\"Username\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\" \" />\r\n" +
        "    <Item2 Ref=\"9002\" Visible=\"false\" Description=\"Data início\" Name=\"StartDate\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"01-01-2026\" />\r\n" +
        "    <Item3 Ref=\"9003\" Visible=\"false\" Description=\"Data fim\" Name=\"EndDate\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"31-01-2026\" />\r\n" +
        "    <Item4 Ref=\"9004\" Visible=\"false\" Description=\"Nome da empresa\" Name=\"CompanyName\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"Empresa demonstração\" />\r\n" +
        "    <Item5 Ref=\"9005\" Visible=\"false\" Description=\"Morada\" Name=\"CompanyAddress\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"Rua Exemplo, 1\" />\r\n" +
        "    <Item6 Ref=\"9006\" Visible=\"false\" Description=\"Código postal\" Name=\"CompanyZipCode\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"1000-001\" />\r\n" +
        "    <Item7 Ref=\"9007\" Visible=\"false\" Description=\"Localidade\" Name=\"CompanyCity\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"Lisboa\" />\r\n" +
        "    <Item8 Ref=\"9008\" Visible=\"false\" Description=\"País\" Name=\"CompanyCountry\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"Portugal\" />\r\n" +
        "    <Item9 Ref=\"9009\" Visible=\"false\" Description=\"Telefone\" Name=\"CompanyPhone\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"+351 210 000 000\" />\r\n" +
        "    <Item10 Ref=\"9010\" Visible=\"false\" Description=\"E-mail\" Name=\"CompanyEmail\" Type=\"System.String, System.Private.CoreLib, Version=10.0.0.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e\" ValueInfo=\"empresa@exemplo.pt\" />\r\n" +
        "  </Parameters>\r\n" +
        "\r\n";

    internal static byte[] EnsureStandardParametersInLayoutXml(byte[] layoutBytes)
    {
        if (layoutBytes == null || layoutBytes.Length == 0)
        {
            return layoutBytes ?? Array.Empty<byte>();
        }

        // The bytes are decoded and re-encoded as UTF-8.
        string xml = System.Text.Encoding.UTF8.GetString(layoutBytes);
        // Any occurrence of the exact text "<Parameters>" counts as existing parameters, and the
        // layout is then returned unchanged.
        if (xml.IndexOf("<Parameters>", StringComparison.Ordinal) >= 0)
        {
            return layoutBytes;
        }

        // The block goes just before the last closing root tag. If that tag is absent the XML is
        // not a recognised layout and is returned unchanged.
        int insertAt = xml.LastIndexOf("</XtraReportsLayoutSerializer>", StringComparison.Ordinal);
        if (insertAt < 0)
        {
            return layoutBytes;
        }

        xml = xml.Insert(insertAt, ParametersBlock);
        return System.Text.Encoding.UTF8.GetBytes(xml);
    }
}
