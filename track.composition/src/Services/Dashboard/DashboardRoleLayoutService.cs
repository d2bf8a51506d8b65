using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.ViewModels;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.composition.Services.Dashboard;

/// <summary>
/// Orquestra o CRUD dos layouts de dashboard por cargo e devolve o layout resolvido pronto para a camada de apresentação.
/// </summary>
public sealed class DashboardRoleLayoutService
{
    public DashboardRoleLayoutDto GetByRole(ICrudService crudService, Guid idRoles, string dashboardKey = "time")
    {
        // An invalid argument returns null, the same as a role with no saved layout.
        if (crudService == null || idRoles == Guid.Empty || string.IsNullOrWhiteSpace(dashboardKey))
            return null;

        var rows = crudService.GetByColumns<DashboardRoleLayoutDto>(new Dictionary<string, object>
        {
            { "IdRoles", idRoles },
            { "DashboardKey", dashboardKey },
        });

        // If more than one row matches the role and key, the first one returned is used.
        return rows?.FirstOrDefault();
    }

    /// <summary>
    /// Lê o layout do cargo e resolve os painéis ativos. Retorna <c>null</c> quando não há layout salvo ou quando o
    /// layout não pode ser resolvido — sinalizando ao chamador que deve voltar ao layout padrão da aplicação.
    /// </summary>
    public DashboardRoleLayoutResolution ResolveForRole(
        ICrudService crudService,
        Guid idRoles,
        HashSet<string> activeDynamicCardIds = null,
        string dashboardKey = "time")
    {
        var row = GetByRole(crudService, idRoles, dashboardKey);
        // Null tells the caller to fall back to the application's default layout.
        if (row == null || string.IsNullOrWhiteSpace(row.LayoutJson))
            return null;

        var document = DashboardRoleLayoutResolver.TryDeserialize(row.LayoutJson);
        var panels = DashboardRoleLayoutResolver.ResolveVisiblePanels(document, activeDynamicCardIds);
        // A null result covers both JSON that cannot be read and a layout with no panels; it is
        // logged and treated as having no layout.
        if (panels == null)
        {
            AppLog.Log.Warn($"DashboardRoleLayout: role {idRoles} has invalid or empty layout JSON for key '{dashboardKey}'.");
            return null;
        }

        return new DashboardRoleLayoutResolution(panels, row.AllowUserChange, row);
    }

    /// <summary>
    /// Cria ou atualiza o layout de um cargo, serializando <paramref name="document"/>.
    /// </summary>
    public bool Save(ICrudService crudService, Guid idRoles, DashboardRoleLayoutDocument document, bool allowUserChange, string dashboardKey = "time")
    {
        if (crudService == null || idRoles == Guid.Empty || document == null)
            return false;

        var json = DashboardRoleLayoutResolver.Serialize(document);
        // Looking up first keeps a single row per role and key: an existing row is updated in
        // place and keeps its id and CreatedAt.
        var existing = GetByRole(crudService, idRoles, dashboardKey);
        var now = DateTime.Now;

        if (existing == null)
        {
            var fresh = new DashboardRoleLayoutDto
            {
                IdDashboardRoleLayout = Guid.NewGuid(),
                IdRoles = idRoles,
                DashboardKey = dashboardKey,
                LayoutJson = json,
                AllowUserChange = allowUserChange,
                CreatedAt = now,
                UpdatedAt = now,
            };
            return crudService.Add(fresh);
        }

        existing.LayoutJson = json;
        existing.AllowUserChange = allowUserChange;
        existing.UpdatedAt = now;
        return crudService.Update(existing);
    }

    public bool Delete(ICrudService crudService, Guid idRoles, string dashboardKey = "time")
    {
        var row = GetByRole(crudService, idRoles, dashboardKey);
        // Deleting a layout that does not exist counts as success, so calling Delete again is
        // harmless.
        if (row == null)
            return true;

        return crudService.Delete<DashboardRoleLayoutDto>(row.IdDashboardRoleLayout);
    }
}

/// <summary>
/// Resultado da resolução de um layout por cargo, incluindo as flags consumidas pela tela de dashboard.
/// </summary>
public sealed class DashboardRoleLayoutResolution
{
    public DashboardRoleLayoutResolution(
        IReadOnlyList<DashboardResolvedPanel> panels,
        bool allowUserChange,
        DashboardRoleLayoutDto source)
    {
        Panels = panels;
        AllowUserChange = allowUserChange;
        Source = source;
    }

    public IReadOnlyList<DashboardResolvedPanel> Panels { get; }

    public bool AllowUserChange { get; }

    public DashboardRoleLayoutDto Source { get; }
}
