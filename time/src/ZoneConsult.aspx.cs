/*
 * Builds, on the first load only, a JSON array of map polygons for the active zones that have
 * geofences, kept in the protected poligonosJson field for the page. Geofence rows are grouped
 * into polygons by polygon id, with one coordinates entry per row.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

public partial class ZoneConsult : BasePageExtended
{
    /// <summary>
    /// Stays an empty string on postbacks and callbacks because GetPolygons runs only on the first
    /// load; having no active zones gives [] instead.
    /// </summary>
    protected string poligonosJson = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Access here is checked against the zones create function id, not the read id used by
            // the list page.
            if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalZonesCreate))
                return;

            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                this.AddViewPageAudit("Zones", "");

                GetPolygons();

            }
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Settings, track.resources.Resources.Localization.Resx.Zones);
        SetActiveMenuItems("ParentSettings", "Zones");

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Zones;
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Zones/ZoneList.aspx");
    }

    public void GetPolygons()
    {
        var zones = TimeTrackLogic.Logic.CrudService.GetAll<track.domain.Entities.ZoneDto>().OrderBy(x => x.Name).ToList();
        var activeZones = zones?.Where(x => x.Active).ToList();

        if (activeZones == null || activeZones.Count == 0)
        {
            poligonosJson = "[]";
            return;
        }

        var dictionary = new Dictionary<Guid, track.application.Logic.Objects.Polygons>();

        foreach (var zone in activeZones)
        {
            var idZones = zone.IdZones;

            // Para uma zona, obtenha as geofences (FK = idZones)
            var geofences = TimeTrackLogic.Logic.CrudService
                .GetByColumn<track.domain.Entities.ZoneGeofenceDto>(idZones, "idZones")
                .ToList();

            // A zone without geofence rows adds nothing to the output.
            if (geofences != null && geofences.Count > 0)
            {
                // Sanitize aspas duplas no nome para evitar corromper o JSON
                var sanitizedName = (zone?.Name ?? string.Empty).Replace('"', ' ');

                // Rows sharing an IdPolygons form one polygon whose zone, type and radius come
                // from its first row, e.g. three rows for polygon P and one for Q give P with
                // three coordinates entries and Q with one.
                foreach (var geo in geofences)
                {
                    // Agreggate geofences in polygons
                    if (!dictionary.TryGetValue(geo.IdPolygons, out var pol))
                    {
                        pol = new track.application.Logic.Objects.Polygons
                        {
                            zoneName = sanitizedName,
                            idPolygons = geo.IdPolygons, //PK
                            idZones = zone.IdZones, //FK
                            type = geo.Type,
                            coordinates = new List<track.application.Logic.Objects.Coordinates>(),
                            radius = geo.Radius,
                        };

                        dictionary.Add(geo.IdPolygons, pol);
                    }

                    // Populate coordinates
                    pol.coordinates.Add(new track.application.Logic.Objects.Coordinates
                    {
                        coordinates = geo.Coordinates,
                    });
                }
            }
        }

        var polys = dictionary.Values.ToList();

        var serializer = new JavaScriptSerializer();
        // JavaScriptSerializer keeps member names as written, so the JSON uses zoneName,
        // idPolygons, idZones, type, coordinates and radius.
        poligonosJson = serializer.Serialize(polys);
    }
}
