/*
 * Lets a user create or edit a zone (name, hours, active flag, a focused employee node and a set
 * of task nodes) together with its map shapes. Page_Load checks rights, resets the session shape
 * list on the first request and, for an existing zone, fills the form and loads stored geofence
 * rows into that list, serialized to poligonosJson for the client script. Between postbacks the
 * browser edits that same list through the AddPolygons and DeletePolygons web methods. Saving
 * writes the zone, then diffs the list against stored geofence rows and the task tree against
 * stored links, adding and deleting rows to match.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using track.domain;
using track.application.Dtos.Helpers;
using track.application.Logic.Objects;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

public partial class ZoneDetails : BasePageExtended
{
    public Polygons[] PolignosData;
    /// <summary>
    /// Holds the idZones query value of the current request, or "-1" when it is absent, and is
    /// reassigned on every load, postbacks included.
    /// </summary>
    public string idZones = "-1";
    /// <summary>
    /// Replaced on every load by the localized text set in loadLanguageResources, so the literal
    /// here only holds until then.
    /// </summary>
    protected string textWarning = "As coordenadas introduzidas não são válidas! Verique se estas se encontram em formato decimal!";
    /// <summary>
    /// JSON of ZonePolygons written by BindDetails for an existing zone; it stays empty when
    /// inserting and on every postback.
    /// </summary>
    protected string poligonosJson = "";
    /// <summary>
    /// Coordinates text of the first stored geofence row with nonblank coordinates, set only by
    /// BindDetails.
    /// </summary>
    protected string firstPolygonCoordinates = "";
    /// <summary>
    /// Zone polygons, including the ones to be added, and those to be updated and/or removed
    /// </summary>
    public List<Polygons> ZonePolygons
    {
        // Session-backed so the static web methods can edit the same list between postbacks; one list
        // per zone (the idZones of the request, none when inserting), reset to empty on every first
        // load of that zone's page.
        get => GetSessionValue<List<Polygons>>("ZonePolygons" + Request.QueryString["idZones"]);
        set => SetSessionValue("ZonePolygons" + Request.QueryString["idZones"], value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
            {
                return;
            }

            loadLanguageResources();

            idZones = Request.QueryString["idZones"] ?? "-1";

            // Only the first GET prepares the form; callbacks and postbacks skip it, so the
            // session list keeps the shapes edited in the browser.
            if (!IsCallback && !IsPostBack)
            {
                var isInserting = Request.QueryString["idZones"] == null;

                // Creating (no idZones in the query) needs the create function and editing needs
                // the update function; lacking the matching one shows a warning pointing to the
                // employee's home URL.
                if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalZonesCreate) && isInserting) ||
                    (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalZonesUpdate) && !isInserting))
                {
                    ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }
                else
                {
                    AddViewPageAudit("Zones", "");
                }

                ASPxTimeEditStartHour.DateTime = AppConstants.GetMinimunDate();
                ASPxTimeEditEndHour.DateTime = AppConstants.GetMinimunDateEndDay();
                // Starting from an empty list discards unsaved client edits from an earlier visit,
                // and BindDetails then refills it from the store.
                ZonePolygons = new List<Polygons>();

                Guid id;
                // An idZones that is not a GUID skips binding and leaves the form at its defaults.
                if (!isInserting && Guid.TryParse(Request.QueryString["idZones"].ToString(), out id))
                {
                    BindDetails(id);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure during load is only logged, and the page renders with whatever was set
            // before it.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void BindDetails(Guid idZones)
    {
        // A null result leaves the form at its defaults and loads no shapes.
        ZoneDto zones = TimeTrackLogic.Logic.CrudService.Get<ZoneDto>(idZones);

        
        if (zones != null)
        {
            ASPxTextBoxName.Text = zones.Name;
            ASPxTimeEditStartHour.DateTime = zones.StartHour;
            ASPxTimeEditEndHour.DateTime = zones.EndHour;
            ASPxCheckBoxActive.Checked = zones.Active;

            var employeesId = zones.IdEmployees;
            // The zone's IdEmployees becomes the focused node of SelectionTree1, which
            // ButtonAdd_Click reads back when saving.
            this.SelectionTree1.SetFocusedNode(employeesId);

            List<ZoneTaskManagementDto> zoneTasks = TimeTrackLogic.Logic.CrudService.GetByColumn<ZoneTaskManagementDto>(idZones, "idZones").ToList();
            if (zoneTasks != null)
            {
                this.SelectionTree.SetTreeFromZoneTaskManagement(zoneTasks);
            }

            firstPolygonCoordinates = string.Empty;

            // Each stored row holds one coordinate entry, and rows sharing IdPolygons make up one
            // shape, so a polygon with five vertices is five rows and a circle is one row carrying
            // its radius.
            var polygons = TimeTrackLogic.Logic.CrudService.GetByColumn<ZoneGeofenceDto>(zones.IdZones, "idZones").ToList();

            if(polygons !=null || polygons.Count > 0)
            {

                foreach (var polygon in polygons)
                {
                    // Rows with blank coordinates are deleted from the store while the page is
                    // merely being viewed, not only on save.
                    if (string.IsNullOrWhiteSpace(polygon.Coordinates))
                    {
                        TimeTrackLogic.Logic.CrudService.Delete<ZoneGeofenceDto>(polygon.Id);
                        continue;
                    }
                    if(string.IsNullOrEmpty(firstPolygonCoordinates))
                    {
                        firstPolygonCoordinates = polygon.Coordinates;
                    }
                    // The first row of an IdPolygons creates the entry with that row's type and
                    // radius; later rows only append their coordinates, so vertices keep the order
                    // GetByColumn returns. Rows A1, A2, B1 give entry A with two points and entry
                    // B with one.
                    if(!ZonePolygons.Where(x => x.idPolygons == polygon.IdPolygons).Any())
                    {
                        ZonePolygons.Add(new Polygons
                        {
                            idPolygons = polygon.IdPolygons,
                            idZones = polygon.IdZones,
                            type = polygon.Type,
                            coordinates = new List<Coordinates>(),
                            radius = polygon.Radius
                        });
                        ZonePolygons.Last().coordinates.Add(new Coordinates
                        {
                            coordinates = polygon.Coordinates
                        });
                    }
                    else if(ZonePolygons.Where(x=>x.idPolygons == polygon.IdPolygons).Any())
                    {
                        ZonePolygons.Where(x => x.idPolygons == polygon.IdPolygons).FirstOrDefault().coordinates.Add(new Coordinates
                        {
                            coordinates = polygon.Coordinates
                        });
                    }
                }

                var serializer = new JavaScriptSerializer();
                this.poligonosJson = serializer.Serialize(ZonePolygons);

                // Asks the browser to run the updateCoordinates script once the page has loaded.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "updateCoordinates", "updateCoordinates();", true);
            }
            
        }
    }

    /// <summary>
    /// Runs on every request, postbacks included, setting the breadcrumb, menu state, control texts
    /// and textWarning.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.Zones);
        SetActiveMenuItems("ParentSettings", "Zones");

        PageHeaderLabel.Text = Resources.Localization.Resx.Zones;
        // The asterisk marks the name as required, the only field ButtonAdd_Click checks for
        // content.
        ASPxLabelName.Text = "*" + Resources.Localization.Resx.Name;
        ASPxLabelDirector.Text = Resources.Localization.Resx.Director;
        ASPxLabelDep.Text = Resources.Localization.Resx.Tasks;

        ASPxCheckBoxActive.Text = Resources.Localization.Resx.ActiveF;

        ButtonSave.Text = Resources.Localization.Resx.Save;
        ButtonBack.Text = Resources.Localization.Resx.Return;

        textWarning = Resources.Localization.Resx.CoordinatesNotValid;
        ASPxLabelStartHour.Text = Resources.Localization.Resx.StartTime;
        ASPxLabelEndHour.Text = Resources.Localization.Resx.EndTime;
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // An empty name stops the save; a name of only spaces passes this check.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
            return;
        }

        var isInserting = Request.QueryString["idZones"] == null;
        // Rights are checked again on save with the same create-or-update rule as Page_Load.
        if ((!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalZonesCreate) && isInserting) ||
            (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalZonesUpdate) && !isInserting))
        {
            ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        var employeeNode = SelectionTree1.GetFocusedNode();

        // When editing, the stored zone is reloaded and only the form's fields are overwritten, so
        // its other stored values are kept.
        ZoneDto zoneDto = isInserting ? new ZoneDto() : TimeTrackLogic.Logic.CrudService.Get<ZoneDto>(Guid.Parse(Request.QueryString["idZones"]));
        zoneDto.Name = ASPxTextBoxName.Text;
        zoneDto.StartHour = ASPxTimeEditStartHour.DateTime;
        zoneDto.EndHour = ASPxTimeEditEndHour.DateTime;
        zoneDto.Active = ASPxCheckBoxActive.Checked;
        // With no focused node the employee id stays as loaded, or at its default for a new zone.
        if (employeeNode != null)
        {
            zoneDto.IdEmployees = employeeNode.Id;
        }

        var response = false;
        if (isInserting)
        {
            response = TimeTrackLogic.Logic.CrudService.Add(zoneDto);
        }
        else
        {
            response = TimeTrackLogic.Logic.CrudService.Update(zoneDto);
        }

        // Shapes and task links are written only after the zone itself was saved; when that fails,
        // nothing else is changed.
        if (response)
        {
            // Stored geofence rows of the zone, the existing side of the diff below.
            var existingPolygons = TimeTrackLogic.Logic.CrudService.GetByColumn<ZoneGeofenceDto>(zoneDto.IdZones, "idZones").ToList() ?? new List<ZoneGeofenceDto>();

            // Flattens the session list back into the stored row shape, one row per coordinate
            // entry carrying its polygon's id, type and radius, so both sides of the diff compare
            // alike.
            IEnumerable<ZoneGeofenceDto> ExpandPolygonList()
            {
                foreach (var p in this.ZonePolygons)
                {
                    foreach (var coord in p.coordinates)
                    {
                        yield return new ZoneGeofenceDto
                        {
                            IdPolygons = p.idPolygons,
                            IdZones = zoneDto.IdZones,
                            Type = p.type,
                            Radius = p.radius,
                            Coordinates = coord.coordinates
                        };
                    }
                }
            }

            var targetPolygons = ExpandPolygonList().ToList();

            // comparação pela tupla (IdPolygons | Type | Radius | Coords)
            string Key(ZoneGeofenceDto x) =>
                $"{x.IdPolygons}|{x.Type}|{x.Radius?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "null"}|{x.Coordinates}";

            var existingKeys = new HashSet<string>(existingPolygons.Select(Key));
            // Hash sets make each membership test cheap; toAdd and toRemove below are the set
            // differences in each direction.
            var targetKeys = new HashSet<string>(targetPolygons.Select(Key));

            // 1. Adicionar os que são novos
            var toAdd = targetPolygons.Where(x => !existingKeys.Contains(Key(x))).ToList();
            // 2. Remover os que já não estão na lista recebida
            var toRemove = existingPolygons.Where(x => !targetKeys.Contains(Key(x))).ToList();

            // ----- Executar Ações -----
            foreach (var poly in toAdd)
            {
                // Blank coordinates are never stored, in line with BindDetails deleting such rows.
                if (string.IsNullOrWhiteSpace(poly.Coordinates))
                {
                    continue;
                }
                // Each new row gets the server's local time as CreatedAt.
                poly.CreatedAt = DateTime.Now;
                TimeTrackLogic.Logic.CrudService.Add(poly);
                System.Threading.Thread.Sleep(10);
            }

            foreach (var poly in toRemove)
            {
                // Deletes go by the stored row's Id; additions run first, so a shape whose key
                // changed has both versions stored until this loop ends.
                TimeTrackLogic.Logic.CrudService.Delete<ZoneGeofenceDto>(poly.Id);
            }

            /****************                ****************/
            /**************** ZONES TASK MGMT ****************/
            /****************                ****************/

            var zoneSelectedIds = this.SelectionTree.GetSelectedNodes();

            // A new zone has no stored links, so the lookup is skipped.
            var existingZoneTaskMgmts = isInserting ? new List<ZoneTaskManagementDto>() : TimeTrackLogic.Logic.CrudService.GetByColumn<ZoneTaskManagementDto>(zoneDto.IdZones, "idZones").ToList();

            // Target set e existing set
            var targetSelectedIds = new HashSet<Guid>(zoneSelectedIds);
            var existingAssignedIds = isInserting
                ? Enumerable.Empty<Guid>()
                : new HashSet<Guid>(existingZoneTaskMgmts.Select(x => x.IdTaskManagement));

            // ADD: ids que estão seleccionados agora mas ainda não existem em DB
            foreach (var idToAdd in targetSelectedIds.Except(existingAssignedIds))
            {
                // Criar o registo de ligação
                var link = new ZoneTaskManagementDto
                {
                    IdZones = zoneDto.IdZones,
                    IdTaskManagement = idToAdd
                };
                // Selected {A, B} with stored links to {B, C} adds a link for A here, deletes the
                // link for C below and leaves B untouched.
                TimeTrackLogic.Logic.CrudService.Add(link);
            }

            // REMOVE: registos que já não estão nos seleccionados ids
            var toRemoveIds = existingZoneTaskMgmts
                .Where(d => !targetSelectedIds.Contains(d.IdTaskManagement))
                .Select(d => d.IdZonesTaskManagement)
                .ToList();

            foreach (var id in toRemoveIds)
            {
                // Links are deleted by their own IdZonesTaskManagement, not by the task id
                // compared above.
                TimeTrackLogic.Logic.CrudService.Delete<ZoneTaskManagementDto>(id);
            }

            /****************                    ****************/
            /**************** FIM ZONES TASK MGMT ****************/
            /****************                    ****************/

            if (isInserting)
            {
                ShowAlertBox(Resources.Localization.Resx.ZonesAddingSuccess, "Success", "ZoneList.aspx");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ZonesUpdatingSuccess, "Success", "ZoneList.aspx");
            }
        }
        else
        {
            if (isInserting)
            {
                ShowAlertBox(Resources.Localization.Resx.ZonesAddingError, "Error", "");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ZonesUpdatingError, "Error", "");
            }
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves without saving; shapes added in the browser remain only in the session list,
        // which the next first load of this zone clears.
        this.Page.Response.Redirect("~/Zones/ZoneList.aspx");
    }

    /// <summary>
    /// Called from browser script with JSON-deserialized arguments: when coords is given, its first
    /// element is the array of vertex objects with lat and lng and the shape is a polygon; when
    /// coords is null, latLong is a circle's centre and radius its radius. Each point becomes the
    /// text "lat, lng" with commas in the numbers turned into dots, so 38.7 and -9.1 give "38.7,
    /// -9.1". The fresh GUID means the new shape's rows never match stored keys and are added on
    /// save. It returns an empty string in every case.
    /// </summary>
    [WebMethod]
    public static string AddPolygons(object coords, object latLong,object radius)
    {
        try
        {
            // Expects Page_Load to have put a list in session, the one of the zone whose page makes the
            // call (the idZones of the calling page's address); any missing value or malformed payload
            // ends in the catch and returns an empty string.
            List<Polygons> polylist = (List<Polygons>)System.Web.HttpContext.Current.Session["ZonePolygons" + System.Web.HttpUtility.ParseQueryString(System.Web.HttpContext.Current.Request.UrlReferrer?.Query ?? "")["idZones"]];
            // The entry is appended before its type is set; if a later step throws, it stays in
            // the list without coordinates and expands to no rows on save.
            polylist.Add(new Polygons
            {
                idPolygons = Guid.NewGuid(),
                coordinates = new List<Coordinates>()
            });
            if (coords != null)
            {
                polylist.Last().type = "polygon";
                foreach (Dictionary<string, object> coord in (object[])((object[])coords)[0])
                {
                    object lat, lng;
                    coord.TryGetValue("lat", out lat);
                    coord.TryGetValue("lng", out lng);
                    polylist.Last().coordinates.Add(new Coordinates
                    {
                        coordinates = lat.ToString().Replace(",", ".") + ", " + lng.ToString().Replace(",", ".")
                    });
                }
            }
            else
            {
                polylist.Last().type = "circle";
                polylist.Last().radius = radius.ToString();
                Dictionary<string, object> latlngObject = (Dictionary<string, object>)latLong;
                object lat, lng;
                latlngObject.TryGetValue("lat", out lat);
                latlngObject.TryGetValue("lng", out lng);
                polylist.Last().coordinates.Add(new Coordinates
                {
                    coordinates = lat.ToString().Replace(",", ".") + ", " + lng.ToString().Replace(",", ".")
                });
            }
            
            
            return "";
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Removes shapes from the session list by their coordinates. A non-empty radius means a
    /// circle: coords is then one lat/lng object, and the first entry whose first point contains
    /// that "lat, lng" text is removed. Otherwise each vertex in coords removes the first polygon
    /// entry holding exactly that point. Removing a missing entry changes nothing, and exceptions
    /// are not caught here, so they reach the caller.
    /// </summary>
    [WebMethod]
    public static string DeletePolygons(object coords, object radius)
    {
        // The list of the zone whose page makes the call, as in AddPolygons.
        List<Polygons> polylist = (List<Polygons>)System.Web.HttpContext.Current.Session["ZonePolygons" + System.Web.HttpUtility.ParseQueryString(System.Web.HttpContext.Current.Request.UrlReferrer?.Query ?? "")["idZones"]];

        if (radius != null && !string.IsNullOrEmpty(radius.ToString()))
        {
            Dictionary<string, object> _coords = (Dictionary<string, object>)coords;
            _coords.TryGetValue("lat", out object _lat);
            _coords.TryGetValue("lng", out object _lng);

            string sCoords =
                _lat.ToString().Replace(",", ".") + ", " +
                _lng.ToString().Replace(",", ".");
            var removedItem = polylist.Where(x => x.coordinates[0].coordinates.Contains(sCoords)).FirstOrDefault();
            polylist.Remove(removedItem);

            return string.Empty;
        }
        else
        {
            if (coords != null)
            {
                foreach (Dictionary<string, object> coord in (object[])((object[])coords)[0])
                {
                    object lat, lng;
                    coord.TryGetValue("lat", out lat);
                    coord.TryGetValue("lng", out lng);
                    var removedItem = polylist.Where(x => x.type == "polygon" && x.coordinates.Where(y => y.coordinates.Equals(lat.ToString().Replace(",", ".") + ", " + lng.ToString().Replace(",", "."))).Any()).FirstOrDefault();
                    polylist.Remove(removedItem);
                }

                return string.Empty;
            }
        }
        // Reached only when radius is empty and coords is null, and then every shape of the zone
        // is dropped from the list.
        polylist.Clear();
        return "";
    }
}
