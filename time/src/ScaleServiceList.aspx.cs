/*
 * Code-behind for a DevExpress grid page that lists scale services and lets users delete or
 * inline-edit them. Each load checks module access, localises the labels and rebinds the grid to
 * the session's EmployeeDetails.ScaleServiceList. Deletes and updates cancel the grid's own data
 * operation and call CrudService directly. They then patch two in-memory lists,
 * EmployeeDetails.ScaleServiceList and AuxiliarTables.ScalesServices, and report the outcome to
 * the client through the JSProperties alert keys.
 */
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using System;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.Data;

public partial class ScaleServiceList : BasePageExtended
{
	protected void Page_Load(object sender, EventArgs e)
    {
        // In cloud mode access is granted outright; otherwise the licence's scale-services module
        // flag decides, and a missing TimeTrackLogic, licence or flag yields false.
        bool? accessPageId = !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleScalesServices).GetValueOrDefault() : true;

        if (!ValidateUserAccess(null, accessPageId)) 
        {
            return;
        }
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Services", "");
        }

        // The grid is bound on every request, callbacks included, because it has no persisted data
        // source between requests.
        BindGridView();
        // The URL ends with "idService=", so a service id has to be appended to it before it can
        // be used.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = $@"ScaleServiceDetails.aspx?idService=";
    }


    #region Methods

    private void BindGridView()
    {
        ASPxGridView1.DataSource = EmployeeDetails.ScaleServiceList;
        ASPxGridView1.DataBind();
    }


    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.Services);
        SetActiveMenuItems("ParentSchedules", "Services");

        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.Services;

        ASPxButtonNew.Text = Resx.New;
    }

    #endregion


    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect($@"~/ServiceScales/ScaleServiceDetails.aspx");
    }
    
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting through its own data source; the delete is done
        // by hand below.
        e.Cancel = true;
        
        Guid id = (Guid)e.Keys["Id_ScalesServices"];
        var entityToDelete = TimeTrackLogic.Logic.EmployeeDetails.ScaleServiceList
        .FirstOrDefault(x => x.Id_ScalesServices == id);

        if(entityToDelete == null){
            return;
        }
        
        // The record is removed from storage first; the in-memory lists are touched only when this
        // succeeds, so a failed delete leaves them as they were.
        var isDeleteSuccess = TimeTrackLogic.Logic.CrudService.Delete<ScaleServiceDto>(entityToDelete.Id_ScalesServices);

        if (!isDeleteSuccess) 
        {
	        ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            return;
        }

        TimeTrackLogic.Logic.EmployeeDetails.ScaleServiceList.Remove(entityToDelete);

        // The same service is also cached in AuxiliarTables, so it is removed there too to keep
        // both lists in step.
        var entityToDeleteAux = TimeTrackLogic.Logic.AuxiliarTables.ScalesServices.FirstOrDefault(x => x.Id_ScalesServices == id);

        if (entityToDeleteAux != null) {
            TimeTrackLogic.Logic.AuxiliarTables.ScalesServices.Remove(entityToDeleteAux);
        }
        
	    ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
        ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["Id_ScalesServices"];

        // The edited object comes from AuxiliarTables, not the grid's source list. If no match is
        // found, nothing is saved and the edit simply closes.
        var scaleServiceDto = AuxiliarTables.ScalesServices.FirstOrDefault(x=> x.Id_ScalesServices == id);

        if(scaleServiceDto != null) {

            // The object is changed in place before Update, so these snapshots allow a rollback if
            // persisting fails.
            var oldName = scaleServiceDto.Name;
            var oldDescription = scaleServiceDto.Description;
            var oldMinEmpQuant = scaleServiceDto.MinEmpQuant;
            var oldMaxEmpQuant = scaleServiceDto.MaxEmpQuant;
            var oldNumberOfHoursPerWorkingDay = scaleServiceDto.NumberOfHoursPerWorkingDay;

            scaleServiceDto.Name = e.NewValues["Name"].ToString();
            scaleServiceDto.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty;
            scaleServiceDto.MinEmpQuant = Conversions.GetInt(e.NewValues["MinEmpQuant"], scaleServiceDto.MinEmpQuant);
            scaleServiceDto.MaxEmpQuant = Conversions.GetInt(e.NewValues["MaxEmpQuant"], scaleServiceDto.MaxEmpQuant);
            scaleServiceDto.NumberOfHoursPerWorkingDay = Conversions.GetInt(e.NewValues["NumberOfHoursPerWorkingDay"], scaleServiceDto.NumberOfHoursPerWorkingDay);
            
            var isUpdateSuccess = TimeTrackLogic.Logic.CrudService.Update(scaleServiceDto);

            if (!isUpdateSuccess)
            {
                // Restoring the old values keeps the cached object in line with what is actually
                // stored.
                scaleServiceDto.Name = oldName;
                scaleServiceDto.Description = oldDescription;
                scaleServiceDto.MinEmpQuant = oldMinEmpQuant;
                scaleServiceDto.MaxEmpQuant = oldMaxEmpQuant;
                scaleServiceDto.NumberOfHoursPerWorkingDay = oldNumberOfHoursPerWorkingDay;
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorUpdatingService;
                e.Cancel = true;
                ASPxGridView1.CancelEdit();
                BindGridView();
                return;
            }

            // The saved values are copied to the matching entry in the list the grid is bound to,
            // so the refreshed grid shows them.
            var entityToDeleteAux = TimeTrackLogic.Logic.EmployeeDetails.ScaleServiceList.FirstOrDefault(x=> x.Id_ScalesServices == id);
            if(entityToDeleteAux != null)
            {
                entityToDeleteAux.Name = scaleServiceDto.Name;
                entityToDeleteAux.Description = scaleServiceDto.Description;
                entityToDeleteAux.MinEmpQuant = scaleServiceDto.MinEmpQuant;
                entityToDeleteAux.MaxEmpQuant = scaleServiceDto.MaxEmpQuant;
                entityToDeleteAux.NumberOfHoursPerWorkingDay = scaleServiceDto.NumberOfHoursPerWorkingDay;
            }
        }
          
        // The grid's own update is cancelled because persistence already happened above;
        // CancelEdit closes the edit form before rebinding.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { nameof(ScaleServiceDto.Name) }, "Campo obrigatório");
    }
}
