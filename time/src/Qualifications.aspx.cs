/*
 * Lists academic degrees in an editable grid and keeps two stores in step: each insert, update and
 * delete goes to Logic.CrudService and then to the cached list
 * Logic.AuxiliarTables.AcademicDegrees, which is the grid's data source. Each grid data event
 * cancels the grid's own operation and rebinds from that list. One degree,
 * AppIdentifiers.idAcademicDegree, is the default entry: its row is hidden, and the bulk delete
 * skips it. The delete button is hidden when the user lacks the delete function.
 */
using DevExpress.Web;
using System;
using System.Web.UI;
using System.Collections.Generic;
using track.resources.Resources.Localization;
using track.domain;
using System.Linq;
using track.domain.Entities;
using track.infrastructure.logging;
using System.ComponentModel;
using track.domain.Enums;
using DevExpress.Web.Data;

public partial class AuxiliaryTables_Qualifications : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualifications))
            return;
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Qualifications", "");

            loadLanguageResources();
            if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsDelete))
                ASPxButtonDelete.Visible = false;
        }
        // Rebinds on every request, callbacks included, so grid commands work against the current
        // contents of the cached list.
        BindGridView();
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = Logic.AuxiliarTables.AcademicDegrees;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Qualifications);
        SetActiveMenuItems("ParentAuxiliaryTables", "Qualifications");
        PageHeaderLabel.Text = Resx.Qualifications;
        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsUpdate, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsDelete, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesQualificationsCreate);
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/AuxiliaryTables/QualificationsDetails.aspx");
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Name is read without a null check because RowValidating requires it. An empty
        // Description is stored as an empty string.
        var dto = new AcademicDegreeDto
        {
            Name = e.NewValues["Name"].ToString(),
            Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString()
        };
        Logic.CrudService.Add<AcademicDegreeDto>(dto);
        // Appending to the cached list makes the new degree show on rebind without reloading the
        // table.
        Logic.AuxiliarTables.AcademicDegrees.Add(dto);
        // Cancel keeps the grid from running its own insert, and CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        var idToDelete = (Guid)e.Keys["IdAcademicDegree"];

        // The degree leaves the list only when it is found there and the service reports success;
        // otherwise the grid keeps showing it.
        var dto = Logic.AuxiliarTables.AcademicDegrees.FirstOrDefault(x => x.IdAcademicDegree == idToDelete);
        if (dto != null)
        {
            if (Logic.CrudService.Delete<AcademicDegreeDto>(idToDelete))
                Logic.AuxiliarTables.AcademicDegrees.Remove(dto);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var idToUpdate = (Guid)e.Keys["IdAcademicDegree"];

        var dto = Logic.AuxiliarTables.AcademicDegrees.FirstOrDefault(x => x.IdAcademicDegree == idToUpdate);

        if (dto != null)
        {
            // The DTO held in the cached list is edited in place, so the rebind shows the new
            // values.
            dto.Name = e.NewValues["Name"].ToString();
            dto.Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString();

            Logic.CrudService.Update<AcademicDegreeDto>(dto);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Values come back as objects and are parsed to Guid through their string form below.
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdAcademicDegree");
            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Stays true unless a service delete returns false. Ids not found in the list are
            // skipped without counting as failures. When any delete fails, no message is shown.
            var allDeleted = true;

            foreach (var idToDelete in selectedIds.Select(x => Guid.Parse(x.ToString())))
            {
                if (idToDelete == AppIdentifiers.idAcademicDegree)
                    continue; //Doesn't delete the default info

                var dtoToDelete = Logic.AuxiliarTables.AcademicDegrees.FirstOrDefault(x => x.IdAcademicDegree == idToDelete);
                if (dtoToDelete != null)
                {
                    if (Logic.CrudService.Delete<AcademicDegreeDto>(idToDelete))
                        Logic.AuxiliarTables.AcademicDegrees.Remove(dtoToDelete);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Qualifications), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeWorkCity! ", ex);
        }
    }
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        //Hide the default line
        if (e.RowType == GridViewRowType.Data && Guid.Parse(e.KeyValue.ToString()) == AppIdentifiers.idAcademicDegree)
        {
            // Both hiding the row through its style and dropping it with Visible false keep the
            // default degree out of the page.
            e.Row.Style["display"] = "none";
            e.Row.Visible = false;
        }
    }
}
