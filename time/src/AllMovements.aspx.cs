/*
 * Lets a user pick employees and a date range, loads their movements into a list kept in session,
 * and shows that list in a grid. The first request records a page-view audit and fills the date
 * editors from stored filters; later postbacks and callbacks only rebind the grid from the session
 * list. A consult also fills in missing street names by calling a reverse geocoding endpoint,
 * waiting at least one second between calls and caching names by coordinate pair, then saves the
 * updated movements. Deleting a row marks its movement ignored unless the day is locked, then
 * reloads the list.
 */
using System;
using track.domain.Entities;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using track.domain;
using track.infrastructure.logging;
using track.application.ViewModels;

/// <summary>
/// All Movements
/// </summary>
public partial class AllMovements : BasePageExtended
{
    /// <summary>
    /// Shape of the geocoding JSON response; Newtonsoft fills only Address and ignores any other
    /// fields.
    /// </summary>
    private class ReverseGeocodingApiResponse
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// A single static client is shared by every page instance and request and is never disposed,
    /// so connections are reused instead of being opened per lookup.
    /// </summary>
    private static readonly System.Net.Http.HttpClient GeocodingHttpClient = new System.Net.Http.HttpClient();

    /// <summary>
    /// All Movements
    /// </summary>
    public List<MovementAggregateViewModel> AllMovementsList
    {
        // Kept in session, so the list loaded by a consult survives postbacks; BindGridView and
        // RowDeleting read it from here instead of querying again.
        get { return GetSessionValue<List<MovementAggregateViewModel>>("AllMovementsList"); }
        set { SetSessionValue("AllMovementsList", value); }
    }

    /// <summary>
    /// Page Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, EventArgs e)
    {
        // When the access check fails, the rest of page setup is skipped.
        if (!ValidateUserAccess())
        {
            return;
        }

        // Runs on every request, before the branch below, so labels and grid settings are also set
        // on postbacks and callbacks.
        LoadLanguageResources();

        // The first request loads no movements; data appears only after Consult. On postbacks and
        // callbacks, rebinding from session keeps the grid populated.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AllMovements", "");
            InitData();
        }
        else
        {
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Time, track.resources.Resources.Localization.Resx.AllMovements);
        SetActiveMenuItems("ParentTime", "AllMovements");
        ConfigureGridResources(ASPxGridView1, null, AppIdentifiers.idFunctionstimetrackPortalMovimentsDelete, null, null);

        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.AllMovements;
        ASPxLabelEmployees.Text = track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabelStartDate.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonConsult.Text = track.resources.Resources.Localization.Resx.Consult;
    }

    /// <summary>
    /// Bind data on grid view
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = AllMovementsList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Load movements of the selected employees and interval
    /// </summary>
    private void GetTable()
    {
        // Equal dates pass, giving a one-day range.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate);
            return;
        }

        // Storing the chosen dates here lets InitData show them again the next time the page
        // opens.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        var employeesIds = SelectionTree.GetSelectedEmployeesByRole();

        // With nothing selected, the session list keeps its previous contents.
        if (employeesIds.Count == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // The end date is widened to the last second of that day, so a chosen end day D at 00:00
        // becomes D 23:59:59 and that day's movements are included.
        AllMovementsList = track.application.ViewModels.ViewModelFactory.CreateMany(TimeTrackLogic.Logic.MovementRepository.GetAggregateList(new track.application.Models.MovementAggregateFilter
        {
            EmployeeIds = employeesIds,
            StartDate = ASPxDateEditStartDate.Date,
            EndDate = ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1)
        }));
        MergeEmployee(AllMovementsList);

        // When BrandConfig is true, an empty list skips geocoding. Otherwise the candidates are
        // movements with no street name and two non-zero coordinates.
        var movementsWithCoordinatesForStreetName = TimeTrackLogic.BrandConfig
            ? new List<MovementAggregateViewModel>()
            : AllMovementsList.Where(m =>
                    string.IsNullOrEmpty(m.StreetName) &&
                    m.Latitude is not null &&
                    m.Longitude is not null &&
                    m.Latitude != 0 &&
                    m.Longitude != 0)
                .ToList();

        if (movementsWithCoordinatesForStreetName.Count > 0)
        {
            // The cache is seeded from movements that already have a street name. For duplicate
            // coordinates, the first name found wins.
            var streetNameCacheByCoordinates = new Dictionary<string, string>();

            foreach (var movementWithStreet in AllMovementsList.Where(m =>
                         !string.IsNullOrEmpty(m.StreetName) &&
                         m.Latitude is not null &&
                         m.Longitude is not null &&
                         m.Latitude != 0 &&
                         m.Longitude != 0))
            {
                // Commas are replaced by dots so the culture's decimal separator does not affect
                // the key; for example, 38,7 and -9,1 become "38.7_-9.1".
                var coordinateKey = $"{movementWithStreet.Latitude.ToString().Replace(",", ".")}_{movementWithStreet.Longitude.ToString().Replace(",", ".")}";

                if (!streetNameCacheByCoordinates.ContainsKey(coordinateKey))
                {
                    streetNameCacheByCoordinates.Add(coordinateKey, movementWithStreet.StreetName);
                }
            }

            var updatedMovements = new List<MovementAggregateViewModel>();
            TimeSpan minimumRequestInterval = TimeSpan.FromSeconds(1);
            DateTime? lastReverseGeocodingRequestAt = null;

            foreach (var movementWithoutStreet in movementsWithCoordinatesForStreetName)
            {
                string coordinateKey = $"{movementWithoutStreet.Latitude.ToString().Replace(",", ".")}_{movementWithoutStreet.Longitude.ToString().Replace(",", ".")}";
                string streetName;

                // A cached " " marks an earlier empty lookup and is copied as is. Any other cached
                // name falls through to the assignment below without an API call.
                if (streetNameCacheByCoordinates.TryGetValue(coordinateKey, out streetName))
                {
                    if (streetName == " ")
                    {
                        movementWithoutStreet.StreetName = " ";
                        updatedMovements.Add(movementWithoutStreet);
                        continue;
                    }
                }
                else
                {
                    // Keeps calls at least one second apart. If 0.3 s have passed since the last
                    // call, the thread blocks for another 0.7 s before this one.
                    if (lastReverseGeocodingRequestAt.HasValue)
                    {
                        TimeSpan elapsedSinceLastRequest = DateTime.UtcNow - lastReverseGeocodingRequestAt.Value;
                        if (elapsedSinceLastRequest < minimumRequestInterval)
                        {
                            Task.Delay(minimumRequestInterval - elapsedSinceLastRequest).GetAwaiter().GetResult();
                        }
                    }

                    streetName = GetStreetNameFromApi(
                        movementWithoutStreet.Latitude.ToString().Replace(",", "."),
                        movementWithoutStreet.Longitude.ToString().Replace(",", "."));
                    // Taken after the call returns, so the interval is measured from the end of
                    // the previous response.
                    lastReverseGeocodingRequestAt = DateTime.UtcNow;

                    if (!string.IsNullOrEmpty(streetName))
                    {
                        if (streetName == "-1")
                        {
                            // A "-1" result is neither cached nor saved, so a later movement with
                            // the same coordinates calls the API again.
                            continue;
                        }

                        streetNameCacheByCoordinates[coordinateKey] = streetName;
                    }
                    else
                    {
                        // An empty result is stored as a single space. The space is non-empty, so
                        // a later consult will not select the movement again, and duplicate
                        // coordinates reuse it without another call.
                        streetName = " ";
                        streetNameCacheByCoordinates[coordinateKey] = " ";
                    }
                }

                movementWithoutStreet.StreetName = streetName;
                updatedMovements.Add(movementWithoutStreet);
            }

            // Persists the underlying movement entity of each movement given a street name. This
            // runs only after every lookup has finished.
            foreach (var movementWithStreet in updatedMovements)
            {
                CrudService.Update(movementWithStreet.Movement.Movement);
            }
        }

        // The info alert is shown, and the grid is still bound so the previous rows are cleared.
        if (AllMovementsList.Count == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }

        BindGridView();
    }

    /// <summary>
    /// Returns an empty string when no endpoint is configured, when the status is not a success,
    /// when the payload or Address is null, or when any exception occurs. GetTable turns that empty
    /// string into " ".
    /// </summary>
    private string GetStreetNameFromApi(string latitude, string longitude)
    {
        try
        {
            var endpoint = GetReverseGeocodingEndpoint();
            if (string.IsNullOrWhiteSpace(endpoint))
            {
                return string.Empty;
            }

            // Coordinates arrive already dot-formatted and are URL-encoded as query parameters.
            var requestUrl = $"{endpoint}?latitude={System.Web.HttpUtility.UrlEncode(latitude)}&longitude={System.Web.HttpUtility.UrlEncode(longitude)}";
            using var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, requestUrl);

            // A bearer token is attached only when AiAccessToken is not blank.
            if (!string.IsNullOrWhiteSpace(AiAccessToken))
            {
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", AiAccessToken);
            }

            // Blocks the page thread until the asynchronous send completes.
            var response = GeocodingHttpClient.SendAsync(request).GetAwaiter().GetResult();

            if (!response.IsSuccessStatusCode)
            {
                AppLog.Log.Debug($"Reverse geocoding API request failed. Status: {(int)response.StatusCode}. Url: {requestUrl}");
                return string.Empty;
            }

            var content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            var payload = Newtonsoft.Json.JsonConvert.DeserializeObject<ReverseGeocodingApiResponse>(content);

            return payload?.Address ?? string.Empty;
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error calling reverse geocoding API.", ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// An explicit ReverseGeocodingEndpoint setting wins after trimming. Otherwise ApiUrl loses its
    /// trailing slashes and gains the path, so "X/" becomes "X/api/internal/geocoding/address". The
    /// result is empty when neither setting is present.
    /// </summary>
    private static string GetReverseGeocodingEndpoint()
    {
        var direct = System.Configuration.ConfigurationManager.AppSettings["ReverseGeocodingEndpoint"];
        if (!string.IsNullOrWhiteSpace(direct))
        {
            return direct.Trim();
        }

        var apiUrl = System.Configuration.ConfigurationManager.AppSettings["ApiUrl"];
        if (string.IsNullOrWhiteSpace(apiUrl))
        {
            return string.Empty;
        }

        return apiUrl.TrimEnd('/') + "/api/internal/geocoding/address";
    }

    /// <summary>
    /// Initialize data for selection tree and date filters
    /// </summary>
    private void InitData()
    {
        // When this role flag is set, the employee tree, its dropdown and the employees label are
        // hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelEmployees.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    /// <summary>
    /// Row created on grid view
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxGridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {

            // Only data rows are handled, and nothing happens when the logic context or employee
            // details are missing.
            if (e.RowType != DevExpress.Web.GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            DevExpress.Web.ASPxGridView gridView = sender as DevExpress.Web.ASPxGridView;
            Image image = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonCoordinates");

            // The coordinates image starts hidden and is shown only when the Coordinates text is
            // not empty, "0, 0" or "0,0". If an exception occurs, it is logged and the row keeps
            // its current state.
            image.Visible = false;

            var cord = ((object)gridView.GetRowValues(e.VisibleIndex, "Coordinates")).ToString();

            if (cord != "0, 0" && cord != "" && cord != "0,0")
            {
                image.Visible = true;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Consult all movements
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        try
        {
            // The grid's own delete is always cancelled, so the movement is soft-deleted by hand
            // below.
            e.Cancel = true;

            Guid IdMoviments = Guid.Parse(e.Keys["IdMoviments"].ToString());
            // The key is looked up in the session list; when nothing matches, nothing happens.
            var value = AllMovementsList.FirstOrDefault(x => x.IdMoviments == IdMoviments);

            if (value != null)
            {
                if (Core.CheckIfDayIsLocked(null, value.IdEmployee, value.Date))
                {
                    // These JSProperties values are sent to client script to show the alert, and
                    // the movement is left unchanged.
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    return;
                }

                //Delete Movement
                value.Ignored = true;
                CrudService.Update(value.Movement.Movement);

                //Calc data
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    // Recalculation runs only when the automatic recalculation parameter is on.
                    Core.RecalcData(value.IdEmployee, value.Date, true);
                }

                //Tracking
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(IdMoviments, "moviments", value.IdEmployee, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);

                // Reloads with the current editors and selection, which also repeats street-name
                // geocoding.
                GetTable();
            }

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error refuse movement", ex);
        }

    }
}
