/*
 * Holds a portal report's key, display name, data source types (empty by default) and an optional
 * customization permission function id.
 */
namespace track.application.Reporting.Portal;

using System.Collections.Generic;

public sealed class PortalReportDefinition
{
    public string Key {get;set;}=string.Empty;

    public string DisplayName {get;set;}=string.Empty;

    public IReadOnlyList<System.Type> DataSourceTypes {get;set;}=System.Array.Empty<System.Type>();

    public string? CustomizePermissionFunctionId {get;set;}
}
