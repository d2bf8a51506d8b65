/*
 * Shows a live people-counting dashboard for chosen access zones. On first load the zone list is
 * filled with every zone selected and the device combo is filled; RefreshData then reads today's
 * readings for the selected zones, sums zone capacity, derives entry and exit totals per device,
 * marks each grid row as a net entry or exit, and shows a green or red image by comparing
 * occupancy with capacity. Both lists live in session, so postbacks and grid callbacks rebind from
 * them without a new query, and saving manual device counts ends with the same refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public class DashboardCountPeople : BasePageExtended
{
    #region Controls

    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonImport;
    protected ASPxLabel ASPxLabelAccessZones;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl div_count_people;
    protected ASPxLabel ASPxLabelLotation;
    protected ASPxLabel ASPxLabelLotationValue;
    protected ASPxImage ASPxImageEntries;
    protected ASPxLabel ASPxLabelEntries;
    protected ASPxLabel ASPxLabelEntriesValue;
    protected ASPxImage ASPxImageExits;
    protected ASPxLabel ASPxLabelExits;
    protected ASPxLabel ASPxLabelExitsValue;
    protected ASPxLabel ASPxLabelTotal;
    protected ASPxImage ASPxImageGreen;
    protected ASPxImage ASPxImageRed;
    protected ASPxGridView ASPxGridView1;
    protected ASPxLabel ASPxLabelDevice;
    protected ASPxComboBox ASPxComboBoxDevice;
    protected ASPxLabel ASPxLabelnumberEntries;
    protected ASPxSpinEdit ASPxSpinEditnumberEntries;
    protected ASPxLabel ASPxLabelnumberExits;
    protected ASPxSpinEdit ASPxSpinEditnumberExits;
    protected ASPxButton ASPxButtonManualValues;
    protected GenericExport btnExport;

    #endregion

    #region Properties

    /// <summary>
    /// Filled by RefreshData with readings from midnight to now; Page_Load rebinds the grid from it
    /// on every postback or callback.
    /// </summary>
    public List<DashboardCountPeopleDto> DashboardCountPeopleList
    {
        get => GetSessionValue<List<DashboardCountPeopleDto>>("DashboardCountPeopleList");
        set => SetSessionValue("DashboardCountPeopleList", value);
    }

    /*ZONES*/
    public List<AccessZoneDto> AccessZoneList
    {
        // Enabled zones ordered by name, set on first load; RefreshData looks up each selected
        // zone's MaxCapacity here, so it must be filled before RefreshData runs.
        get => GetSessionValue<List<AccessZoneDto>>("AccessZoneList");
        set => SetSessionValue("AccessZoneList", value);
    }

    #endregion

    #region Page Load
    private void Page_Load(object sender, EventArgs e)
    {
        // Nothing is loaded or bound when the user lacks the dashboard function.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessCountPeopleDashboard))
            return;

        LoadLanguageResources();

        // Only the first GET builds the lists and queries; later requests reuse the session list,
        // because the grid needs its data source set again on each request.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeesList", "");
            LoadInitialData();
        }
        else
        {
            BindGridView();
        }
    }
    #endregion

    #region Functions
    private void BindGridView()
    {
        ASPxGridView1.DataSource = DashboardCountPeopleList;
        ASPxGridView1.DataBind();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.PeopleCounting, Resx.Dashboard);
        SetActiveMenuItems("ParentCountPeople", "CountPeopleDashboard");

        ConfigureGridResources(ASPxGridView1);
        ButtonImport.Text = Resx.Consult;
    }

    private void LoadInitialData()
    {
        AccessZoneList = CrudService.GetAll<AccessZoneDto>()
                                    .Where(x => x.Enable )
                                    .OrderBy(x => x.Name)
                                    .ToList();

        //ASPXLISTBOX Zone
        var listboxZones = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        listboxZones.Items.Clear();
        listboxZones.DataSource = AccessZoneList;
        listboxZones.DataBind();
        // Every zone starts selected, so the first refresh covers all enabled zones and the
        // dropdown text lists all their names joined by commas.
        listboxZones.SelectAll();
        ASPxDropDownEdit1.Text = string.Join(",", AccessZoneList.Select(x => x.Name).ToList());

        //COMBOBOX Device
        ASPxComboBoxDevice.Items.Clear();
        // Values are bound to idDevices so the manual-values handler can parse the selection as a
        // Guid.
        ASPxComboBoxDevice.DataSource = Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        ASPxComboBoxDevice.ValueField = "idDevices";
        ASPxComboBoxDevice.TextField = "name";
        ASPxComboBoxDevice.DataBind();

        // Runs last because it reads the selected list items and AccessZoneList filled above.
        RefreshData();


    }

    #endregion

    #region events

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        RefreshData();

    }

    public void RefreshData()
    {
        try
        {
            var listboxZones = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // With no zone selected, an alert is shown and the labels, grid and images keep their
            // previous state.
            if (listboxZones.SelectedItems.Count == 0)
            {
                ShowAlertBox("Tem de escolher uma zona", "Warning");
                return;
            }
            // A value that is not a Guid makes Guid.Parse throw; the catch below only logs it.
            var idAccessZones = listboxZones.SelectedItems.Cast<ListEditItem>().Select(x => Guid.Parse(x.Value.ToString())).ToList();

            // Loads data
            DashboardCountPeopleList = Logic.ReportRepository.GetDashboardCountPeopleListDto(DateTime.Now.Date, DateTime.Now, null, idAccessZones);

            // Capacity is the sum of MaxCapacity over the selected zones, e.g. zones of 50 and 30
            // give 80; ids missing from AccessZoneList add nothing.
            var totalLotation = 0;
            foreach (var idAccessZone in idAccessZones)
            {
                var zone = AccessZoneList.Find(x => x.IdAccessZones == idAccessZone);

                if (zone != null)
                {
                    totalLotation += zone.MaxCapacity;
                }
            }
            ASPxLabelLotationValue.Text = totalLotation.ToString();


            // Totals use only the first row of each device, taking its EntryValue and ExitValue as
            // that device's counts, e.g. device A first seen at 120/80 and device B at 30/10 give
            // 150 entries and 90 exits.
            var devicesIds = new List<Guid>();
            var totalEntries = 0;
            var totalExits = 0;


            if (DashboardCountPeopleList != null && DashboardCountPeopleList.Count > 0)
            {
                for (int i = 0; i < DashboardCountPeopleList.Count; i++)
                {
                    var dashboardCountPeople = DashboardCountPeopleList[i];

                    //Add value to totalEntries or totalExits
                    if (!devicesIds.Contains(dashboardCountPeople.IdDevices))
                    {
                        devicesIds.Add(dashboardCountPeople.IdDevices);
                        totalEntries += dashboardCountPeople.EntryValue;
                        totalExits += dashboardCountPeople.ExitValue;
                    }

                    //Get the entry and exit values of the previous event of the same device
                    var entrySomWorkBefore = 0;
                    var exitSomWorkBefore = 0;

                    // Takes the nearest later row of the same device; with none, both stay 0 and
                    // the net equals the row's raw values.
                    for (int j = i + 1; j < DashboardCountPeopleList.Count; j++)
                    {
                        var itemsharedcard = DashboardCountPeopleList[j];

                        if (itemsharedcard.IdDevices == dashboardCountPeople.IdDevices)
                        {
                            entrySomWorkBefore = itemsharedcard.EntryValue;
                            exitSomWorkBefore = itemsharedcard.ExitValue;

                            break;
                        }

                    }


                    //Get the net value of entries and exits
                    var numberOfEntries = dashboardCountPeople.EntryValue - entrySomWorkBefore;
                    var numberOfExits = dashboardCountPeople.ExitValue - exitSomWorkBefore;


                    // A row at 120/80 whose matching later row is 100/75 nets 20 entries and 5
                    // exits, so it gets type 0 and NumberEntryExit 20. Equal nets assign neither
                    // field, leaving the row's values as loaded.
                    if (numberOfEntries > numberOfExits)
                    {
                        dashboardCountPeople.MovimentTypeImg = 0;
                        dashboardCountPeople.NumberEntryExit = numberOfEntries;
                    }
                    else if (numberOfEntries < numberOfExits)
                    {
                        dashboardCountPeople.MovimentTypeImg = 1;
                        dashboardCountPeople.NumberEntryExit = numberOfExits;
                    }
                }
            }
            // Bound after the loop so the grid sees the values just set on the session rows.
            BindGridView();

            var totalImage = totalEntries - totalExits;

            if (totalImage < 0)
            {
                totalImage = 0;
            }

            // ENTRIES
            ASPxLabelEntriesValue.Text = totalEntries.ToString();
            //EXITS
            ASPxLabelExitsValue.Text = totalExits.ToString();
            //CALCULATES IMAGE
            if (totalEntries - totalExits >= totalLotation)
            {
                // The test uses the unfloored difference, e.g. 150 - 90 = 60 against capacity 60
                // shows red; with capacity 0 any non-negative occupancy is red.
                ASPxImageGreen.Visible = false;
                ASPxImageRed.Visible = true;
            }
            else
            {
                ASPxImageGreen.Visible = true;
                ASPxImageRed.Visible = false;
            }
            //TOTAL
            ASPxLabelTotal.Text = totalImage.ToString();
            // Pads to at least six digits, e.g. 60 becomes "000060"; longer numbers stay as they
            // are.
            while (ASPxLabelTotal.Text.Length < 6)
            {
                ASPxLabelTotal.Text = "0" + ASPxLabelTotal.Text;
            }

            // Reached only when the whole refresh succeeded; an exception skips it and is only
            // logged.
            div_count_people.Visible = true;


        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }

    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != GridViewRowType.Data) return;
            var grid = sender as ASPxGridView;


            var ImageHasDone = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageHasDone");
            var ImageNotHasDone = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotHasDone");

            ImageHasDone.Visible = false;
            ImageNotHasDone.Visible = false;

            // Convert.ToInt32 turns null into 0, so rows with 0 or no value show ImageHasDone and
            // any other value shows ImageNotHasDone.
            if (Convert.ToInt32(grid.GetRowValues(e.VisibleIndex, "MovimentTypeImg")) == 0)
            {
                ImageHasDone.Visible = true;
            }
            else
            {
                ImageNotHasDone.Visible = true;
            }

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }

    }


    protected void ASPxButtonManualValues_Click(object sender, EventArgs e)
    {
        // Without a device there is no Guid to store, so nothing is saved.
        if (ASPxComboBoxDevice.Value == null)
        {
            ShowAlertBox(Resx.MustChooseDevice, "Error");
            return;
        }

        // Stored with the current time; an empty spin edit converts to 0.
        Logic.CrudService.Add(new CountPeopleManualValueDto
        {
            IdDevices = Guid.Parse(ASPxComboBoxDevice.Value.ToString()),
            Date = DateTime.Now,
            NumberEntries = Convert.ToInt32(ASPxSpinEditnumberEntries.Value),
            NumberExits = Convert.ToInt32(ASPxSpinEditnumberExits.Value)
        });

        ASPxComboBoxDevice.Value = null;

        ShowAlertBox(Resx.SuccessfullyAdded, "Success");

        RefreshData();

    }
    #endregion
}
