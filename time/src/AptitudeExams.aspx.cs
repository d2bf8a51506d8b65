/*
 * Maintains the aptitude exam lookup table in an editable grid bound to the shared list
 * Logic.AuxiliarTables.AptitudeExams. Each insert, update or delete writes through CrudService and
 * then applies the same change to that list, so the grid shows it without reloading the table.
 * Every data handler cancels the grid's own operation and rebinds. A button deletes all selected
 * rows at once and is hidden without delete permission.
 */
using System;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AuxiliaryTables_AptitudeExams : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExams)) return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AptitudeExams");

                // Labels and grid resources are set only on the first request.
                loadLanguageResources();
                
                if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsDelete))
                    ASPxButtonDelete.Visible = false;
            }

            // This runs on every request, the first load included, so the grid always has the list
            // when it processes callbacks.
            BindGridView();
        }
        catch (Exception exception)
        {
            AppLog.Log.Error(exception.Message,exception);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AuxiliaryTables, Resources.Localization.Resx.AptitudeExams);
        SetActiveMenuItems("ParentAuxiliaryTables", "AptitudeExams");

        PageHeaderLabel.Text = Resources.Localization.Resx.AptitudeExams;

        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsUpdate,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsDelete, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesAptitudeExamsCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = Logic.AuxiliarTables.AptitudeExams;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var newRow = new AptitudeExamDto
        {
            Name = e.NewValues["Name"].ToString()
        };

        Logic.CrudService.Add(newRow);

        // The new object also goes into the shared list, so the grid shows it at once without
        // fetching the table again.
        Logic.AuxiliarTables.AptitudeExams.Add(newRow);
        // Cancelling stops the grid's own insert, since the row is already stored above, and
        // CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The cast throws if the key is not a Guid. A key missing from the shared list deletes
        // nothing, but the grid is still rebound.
        var idRow = (Guid)e.Keys["IdAptitudeExams"];
        var row = Logic.AuxiliarTables.AptitudeExams.FirstOrDefault(x => x.IdAptitudeExams == idRow);
        if (row != null)
        {
            Logic.CrudService.Delete<AptitudeExamDto>(idRow);

            Logic.AuxiliarTables.AptitudeExams.Remove(row);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var idRow = (Guid)e.Keys["IdAptitudeExams"];
        var row = Logic.AuxiliarTables.AptitudeExams.FirstOrDefault(x => x.IdAptitudeExams == idRow);

        if (row != null)
        {
            // The shared list's object is changed in place before Update, so the list and the
            // store carry the same name.
            row.Name = e.NewValues["Name"].ToString();

            Logic.CrudService.Update(row);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        var grid = (ASPxGridView) sender;
        // The grid raises this before RowInserting and RowUpdating, so the Name check here runs
        // before those handlers read the value.
        ValidateRequiredFields(grid,e,new []{"Name"}, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // This returns the key of each checked row. If none is checked, a warning is shown and
            // the click ends.
            var selectedValues = ASPxGridView1.GetSelectedFieldValues("IdAptitudeExams");
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var value in selectedValues)
            {
                // A value that fails to parse throws into the catch, which only logs, and
                // deletions already made in the loop stay.
                var idToDelete = Guid.Parse(value.ToString());
                var rowToDelete = Logic.AuxiliarTables.AptitudeExams.FirstOrDefault(x => x.IdAptitudeExams == idToDelete);
                
                if (rowToDelete != null)
                {
                    Logic.CrudService.Delete<AptitudeExamDto>(idToDelete);

                    Logic.AuxiliarTables.AptitudeExams.Remove(rowToDelete);
                }
            }

            // The message is shown once after the loop, however many of the selected ids were
            // found in the list.
            ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.AptitudeExams), "Success");

            BindGridView();
        }
        catch (Exception exception)
        {
            AppLog.Log.Error("Error delete! ",exception);
        }
    }
}
