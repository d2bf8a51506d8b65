/*
 * Lists the scheduled cloud services in a DevExpress grid, reachable only on a cloud installation
 * or when the licence includes the service module. The rows are kept in session. The first request
 * loads them sorted by name, later requests rebind from that copy, and every insert, update or
 * delete writes through CrudService and then reloads the copy. Inline editing includes a template
 * list box for the repeat days, which is filled from the session row on data binding and read back
 * on save. Each save recomputes the next run date from the edited fields.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class ServiceList : BasePageExtended
{
    #region Session I/O

    /// <summary>
    /// Session copy of the services. BindGridView and the list box DataBound handler both read it,
    /// and LoadInitData replaces it after each change.
    /// </summary>
    public List<CloudServiceDto> ServiceListDto
    {
        get { return GetSessionValue<List<CloudServiceDto>>("ServiceListDto"); }
        set { SetSessionValue("ServiceListDto", value); }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // No function id is passed here, so access rests on the second argument: true on a
            // cloud installation or when the licence has the service module. A null TimeTrackLogic
            // or licence counts as false.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || TimeTrackLogic?.fLicence?.ModuleService == true))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Service", "");
                LoadInitData();
            }
            else
            {
                BindGridView();
            }

            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = ("ServiceDetails.aspx?idService=");

        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.Service);
        SetActiveMenuItems("ParentSettings", "Service");

        ConfigureGridResources(ASPxGridView1);


        PageHeaderLabel.Text = Resx.Service;
        ButtonNew.Text = Resx.New;

    }

    private void BindGridView()
    {

        // On every bind the service type combo column takes its items from the cached
        // CloudServiceTypes, so IdCloudServiceType values can be shown by type. If the column is
        // missing, the grid binds without it.
        var gridLookup = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>()
                                            .FirstOrDefault(c => c.FieldName == "IdCloudServiceType");

        if (gridLookup != null)
            gridLookup.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.CloudServiceTypes;
        
        ASPxGridView1.DataSource = ServiceListDto;
        ASPxGridView1.DataBind();
    }

    private void LoadInitData()
    {

        ServiceListDto = CrudService.GetAll<CloudServiceDto>()
            .OrderBy(x => x.Name).ToList();

        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Configurations/ServiceDetails.aspx");
    }
    //Metodo de update e delete na lista
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {

        // The grid's own delete is cancelled. A key that is not a Guid does nothing and sets no
        // alert.
        e.Cancel = true;
        if (Guid.TryParse(e.Keys["IdCloudService"].ToString(), out Guid key))
        {
            var isDeleted = TimeTrackLogic.Logic.CrudService.Delete<CloudServiceDto>(key);
            if (isDeleted)
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleteService;
                // Only a successful delete reloads the session list.
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleteService;
            }
        }
    }

    protected void ASPxListBoxDaysToRepeat_DataBound(object sender, EventArgs e)
    {
        var ASPxListBoxDaysToRepeat = (ASPxListBox)sender;
        // Clearing first keeps a selection from another row out of this editor. When the row has
        // no key value, the box stays cleared.
        ASPxListBoxDaysToRepeat.UnselectAll();

        //Find Edit Template Container: 
        var container = ASPxListBoxDaysToRepeat.NamingContainer as GridViewEditItemTemplateContainer;
        //Get the current cell line number: 
        if (container != null)
        {
            var visibleIndex = container.VisibleIndex;
            var grid = container.Grid;
            if (grid.GetRowValues(visibleIndex, grid.KeyFieldName) != null)
            {
                //Get the key for this row: 
                var rowKey = Guid.Parse(container.Grid.GetRowValues(visibleIndex, grid.KeyFieldName).ToString());
                // The saved days come from the session copy rather than the store, so they match
                // what was last loaded.
                var curService = ServiceListDto.FirstOrDefault(x => x.IdCloudService == rowKey);

                if (curService != null)
                {
                    SetValuesToDevExpressListBox(ASPxListBoxDaysToRepeat, curService.DaysToRepeat);
                }
            }
        }


    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdCloudService"];
        var serviceDto = TimeTrackLogic.Logic.CrudService.Get<CloudServiceDto>(id);

        if (serviceDto != null)
        {
            serviceDto.Name = e.NewValues["Name"].ToString();
            serviceDto.IdCloudServiceType = e.NewValues["IdCloudServiceType"].GetGuid();
            serviceDto.TimeDateTime = e.NewValues["TimeDateTime"].GetDateTime();
            serviceDto.Date = e.NewValues["Date"].GetDateTime();
            serviceDto.Active = (e.NewValues["Active"].GetBool() == true ? 1 : 0);
            serviceDto.Repeat = (e.NewValues["Repeat"].GetBool() == true ? 1 : 0);
            // The repeat days are read from the edit row's template list box, found by GetListBox,
            // rather than from NewValues.
            serviceDto.DaysToRepeat = BasePageExtended.GetListBoxSelectedValues(GetListBox(sender));
            serviceDto.NumberDaysBack = e.NewValues["NumberDaysBack"].GetInt(1);
            serviceDto.RepeatTime = e.NewValues["RepeatTime"].GetBool();
            serviceDto.TimeToRepeatDateTime = e.NewValues["TimeToRepeatDateTime"].GetDateTime();
            serviceDto.RepeatDurationDateTime = e.NewValues["RepeatDurationDateTime"].GetDateTime();
            // NextRun is computed after every schedule field is set, so it reflects the edited
            // values. Computing it earlier would use the old ones.
            serviceDto.NextRun = serviceDto.GetNextRunDate();
            TimeTrackLogic.Logic.CrudService.Update<CloudServiceDto>(serviceDto);
        }

        // Saving is already done, so the grid's own update is cancelled, the editor is closed and
        // the session list is reloaded.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadInitData();
    }
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Besides Name, the service type and all three time fields must be filled before a row can
        // be saved.
        BasePageExtended.ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "IdCloudServiceType", "TimeDateTime", "TimeToRepeatDateTime", "RepeatDurationDateTime" });
    }

    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // Defaults for a new row: today's date, the AppConstants minimum date in all three time
        // fields, one day back, active and repeating, and a days list of seven entries, each
        // followed by a semicolon.
        e.NewValues["Date"] = DateTime.Now.Date;
        e.NewValues["TimeDateTime"] = AppConstants.GetMinimunDate();
        e.NewValues["TimeToRepeatDateTime"] = AppConstants.GetMinimunDate();
        e.NewValues["RepeatDurationDateTime"] = AppConstants.GetMinimunDate();
        e.NewValues["NumberDaysBack"] = 1;
        e.NewValues["Active"] = 1;
        e.NewValues["Repeat"] = 1;
        e.NewValues["DaysToRepeat"] = "1;2;3;4;5;6;7;";
    }

    private ASPxListBox GetListBox(object sender)
    {
        var grid = (ASPxGridView)sender;
        var col = grid.Columns["DaysToRepeatString"] as GridViewDataColumn;
        // Returns null when the DaysToRepeatString column is absent, or when its edit template
        // holds no ASPxListBox with that ID.
        if (col == null) return null;
        return grid.FindEditRowCellTemplateControl(col, "ASPxListBoxDaysToRepeat")
            as ASPxListBox;
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Active, Repeat and RepeatTime pass true to GetBool here, while the update handler passes
        // no argument.
        var serviceDto = new CloudServiceDto()
        {
            Name = e.NewValues["Name"].ToString(),
            IdCloudServiceType = e.NewValues["IdCloudServiceType"].GetGuid(),
            TimeDateTime = e.NewValues["TimeDateTime"].GetDateTime(),
            Date = e.NewValues["Date"].GetDateTime(),
            Active = (e.NewValues["Active"].GetBool(true) == true ? 1 : 0),
            Repeat = (e.NewValues["Repeat"].GetBool(true) == true ? 1 : 0),
            DaysToRepeat = BasePageExtended.GetListBoxSelectedValues(GetListBox(sender)),
            NumberDaysBack = e.NewValues["NumberDaysBack"].GetInt(1),
            RepeatTime = e.NewValues["RepeatTime"].GetBool(true),
            TimeToRepeatDateTime = e.NewValues["TimeToRepeatDateTime"].GetDateTime(),
            RepeatDurationDateTime = e.NewValues["RepeatDurationDateTime"].GetDateTime(),
        };
        serviceDto.NextRun = serviceDto.GetNextRunDate();
        TimeTrackLogic.Logic.CrudService.Add<CloudServiceDto>(serviceDto);
        // The service is added through CrudService, so the grid's own insert is cancelled, the
        // editor is closed and the list is reloaded to show the new row.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadInitData();


    }
}
