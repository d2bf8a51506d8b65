/*
 * Serves an editable grid of contingents from the in-memory list
 * TimeTrackLogic.Logic.AuxiliarTables.Contingents. Page_Load checks access, runs one-time setup on
 * the first request and rebinds the grid on every request. The row events and the bulk delete
 * button write through CrudService and then mirror each change in that list before rebinding.
 * Every row event sets e.Cancel so the grid never writes to its data source itself, which leaves
 * the list and the service to be kept in step by hand.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AuxiliaryTables_Contingents : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Returning here skips the bind, so no rows are loaded for a user without access.
            if (!ValidateUserAccess
                (AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingents))
            {
                return;
            }

            // Setup needed only on the first request: the audit entry, the texts, and hiding the
            // bulk delete button from users without the delete function. Callbacks and postbacks
            // skip it.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Contingents", "");
                loadLanguageResources();
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            //Preenche Grid
            BindGridView();
        }
        catch (Exception ex)
        {
            // Errors are only logged, so a failure here leaves the page without data and without a
            // message.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AuxiliaryTables, Resources.Localization.Resx.Contingents);
        SetActiveMenuItems("ParentAuxiliaryTables", "Contingents");

        //Label
        PageHeaderLabel.Text = Resources.Localization.Resx.Contingents;

        ////Tooltips
        ConfigureGridResources(ASPxGridView1,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsUpdate,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsDelete,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContingentsCreate);
    }

    /// <summary>
    /// Runs on every request, callbacks included, because a DataSource assigned in code is not kept
    /// between requests and the grid needs it to page, sort and edit. Each of the three combo
    /// columns is found by field name and skipped if absent. Its items are cleared and replaced by
    /// the matching Dto's GetData list, with ValueField naming the stored value and TextField the
    /// shown label.
    /// </summary>
    private void BindGridView()
    {

        GridViewDataComboBoxColumn columnCalcOptions = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "CalcValues");
        if (columnCalcOptions != null)
        {
            columnCalcOptions.PropertiesComboBox.Items.Clear();
            columnCalcOptions.PropertiesComboBox.DataSource = ContingentCalcValuesDto.GetData();
            columnCalcOptions.PropertiesComboBox.ValueField = "CalcValues";
            columnCalcOptions.PropertiesComboBox.TextField = "Name";
        }

        GridViewDataComboBoxColumn columnPeriodOptions = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "Period");
        if (columnPeriodOptions != null)
        {
            columnPeriodOptions.PropertiesComboBox.Items.Clear();
            columnPeriodOptions.PropertiesComboBox.DataSource = ContingentPeriodDto.GetData();
            columnPeriodOptions.PropertiesComboBox.ValueField = "Period";
            columnPeriodOptions.PropertiesComboBox.TextField = "Name";
        }

        GridViewDataComboBoxColumn columnDaysOrHoursOptions = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "DaysOrHours");
        if (columnDaysOrHoursOptions != null)
        {
            columnDaysOrHoursOptions.PropertiesComboBox.Items.Clear();
            columnDaysOrHoursOptions.PropertiesComboBox.DataSource = ContingentDaysOrHoursDto.GetData();
            columnDaysOrHoursOptions.PropertiesComboBox.ValueField = "DaysOrHours";
            columnDaysOrHoursOptions.PropertiesComboBox.TextField = "Name";
        }

        // The grid binds to the shared cached list itself, so the Add and Remove calls in the
        // handlers below are what the next bind shows.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Contingents;
        ASPxGridView1.DataBind();

        
    }

    //Insert
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // A missing numeric field becomes 0 and a missing Code or Description becomes an empty
        // string. Name is read without a null check and relies on RowValidating listing it as
        // required.
        ContingentDto contingentDto = new ContingentDto
        {
            Name = e.NewValues["Name"].ToString(),
            FixedValue = e.NewValues["FixedValue"] == null ? 0 : Convert.ToDouble(e.NewValues["FixedValue"]),
            CalcValues = e.NewValues["CalcValues"] == null ? 0 : Convert.ToInt32(e.NewValues["CalcValues"]),
            Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString(),
            DaysOrHours = e.NewValues["DaysOrHours"] == null ? 0 : Convert.ToInt32(e.NewValues["DaysOrHours"]),
            Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString(),
            Period = e.NewValues["Period"] == null ? 0 : Convert.ToInt32(e.NewValues["Period"])

        };
        // The record is saved through the service and then appended to the cached list, so the
        // rebind shows it without reloading.
        TimeTrackLogic.Logic.CrudService.Add(contingentDto);
        TimeTrackLogic.Logic.AuxiliarTables.Contingents.Add(contingentDto);
        // Cancel tells the grid the insert was handled here; CancelEdit closes the edit form and
        // BindGridView reloads the rows from the list.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    //Delete
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdContingent"];

        ContingentDto contingentDto = TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(x => x.IdContingent == id);

        if (contingentDto != null)
        {

            // The cached entry is removed only when the service reports success, so a failed
            // delete leaves the row visible after the rebind; an id not in the cache is ignored.
            if (TimeTrackLogic.Logic.CrudService.Delete<ContingentDto>(id))
                TimeTrackLogic.Logic.AuxiliarTables.Contingents.Remove(contingentDto);
        }


        ////Cancelar o evento de delete
        e.Cancel = true;
        BindGridView();
    }

    //Update
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdContingent"];

        // The found entry is the cached object itself, so the assignments below change the list
        // directly before Update is called.
        ContingentDto contingentDto = TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(x => x.IdContingent == id);


        if (contingentDto != null)
        {
            contingentDto.Name = e.NewValues["Name"].ToString();
            contingentDto.CalcValues = Convert.ToInt32(e.NewValues["CalcValues"]);
            contingentDto.FixedValue = Convert.ToDouble(e.NewValues["FixedValue"]);
            contingentDto.DaysOrHours = Convert.ToInt32(e.NewValues["DaysOrHours"]);
            contingentDto.Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString();
            contingentDto.Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString();
            contingentDto.Period = Convert.ToInt32(e.NewValues["Period"]);
            
            TimeTrackLogic.Logic.CrudService.Update(contingentDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }
    /// <summary>
    /// Name, FixedValue, CalcValues, DaysOrHours and Period must be filled. Code and Description
    /// are optional, which is why both handlers default them to an empty string.
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e,
            new string[] { "Name", "FixedValue", "CalcValues", "DaysOrHours", "Period" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Obtém os IDs selecionados
            var selectedIDSList = ASPxGridView1.GetSelectedFieldValues("IdContingent");

            if (selectedIDSList.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Stays true unless a contingent found in the cache fails to delete; ids missing from
            // the cache are skipped and do not clear it. For example, with three rows selected and
            // one failing, two are removed, no success message appears, and the grid is still
            // rebound.
            var allDeleted = true;

            // Itera pela lista de IDs selecionados
            foreach (var id in selectedIDSList)
            {
                // GetSelectedFieldValues returns the values as objects, so each one is turned back
                // into a Guid through its string form.
                Guid idToDelete = Guid.Parse(id.ToString());
                ContingentDto contingentDto = TimeTrackLogic.Logic.AuxiliarTables.Contingents.FirstOrDefault(x => x.IdContingent == idToDelete);

                if (contingentDto != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<ContingentDto>(idToDelete))
                        TimeTrackLogic.Logic.AuxiliarTables.Contingents.Remove(contingentDto);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.Contingents), "Success");
            BindGridView();

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }
}
