/*
 * Code-behind for a page that lists movement reasons in a DevExpress grid and lets the user add,
 * rename and delete them. Every request rebinds the grid to AuxiliarTables.MovimentReasons. Each
 * grid edit handler sends the DTO to CrudService, applies the same change to that collection,
 * cancels the grid's own data operation and rebinds. The delete button removes all selected rows
 * in one pass and shows a success alert only when none of the CrudService deletes fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using DevExpress.Web;
using DevExpress.Web.Data;

public partial class AuxiliaryTables_MovimentsReasons : BasePageExtended
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected global::GenericExport btnExport;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDelete;

    /// <summary>
    /// The access check runs first, and a failure returns before any resources, audit or binding.
    /// Resources load on every request, while the page-view audit runs only on the first
    /// non-callback GET. Any exception is logged and swallowed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
			{
				return;
			}
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReasonsOfMovements", string.Empty);
            }
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.ReasonsOfMovements);
        SetActiveMenuItems("ParentAuxiliaryTables", "MovimentsReasons");
        PageHeaderLabel.Text = Resx.ReasonsOfMovements;
		ConfigureGridResources(
			ASPxGridView1
		);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuxiliarTables.MovimentReasons;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Name is read without a check, so ToString on a missing value would throw out of this
    /// handler. The DTO goes to CrudService.Add before it is appended to the bound collection.
    /// Setting e.Cancel stops the grid's own insert, and CancelEdit closes the edit form before the
    /// rebind.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var movimentReasonDto = new MovimentReasonDto
        {
            Name = e.NewValues["Name"].ToString(),
        };
        CrudService.Add(movimentReasonDto);
        AuxiliarTables.MovimentReasons.Add(movimentReasonDto);
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key must be boxed as a Guid or this cast throws. The row leaves the collection only
        // when CrudService.Delete returns true, and an unknown id changes nothing but still
        // rebinds.
        var id = (Guid)e.Keys["IdMovimentsReasons"];
        var movimentReasonDto = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons.FirstOrDefault(x => x.IdMovimentsReasons == id);
        if (movimentReasonDto != null)
        {
            if (CrudService.Delete<MovimentReasonDto>(id))
                AuxiliarTables.MovimentReasons.Remove(movimentReasonDto);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdMovimentsReasons"];
        var movimentReasonDto = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons.FirstOrDefault(x => x.IdMovimentsReasons == id);
        if (movimentReasonDto != null)
        {
            // The DTO found in the collection is changed in place before CrudService.Update, so
            // the grid shows the new name whatever Update does.
            movimentReasonDto.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(movimentReasonDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // The message is a fixed literal passed with the required field list, not a Resx resource.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] 
        { 
            "Name"
        }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var fieldValues = ASPxGridView1.GetSelectedFieldValues("IdMovimentsReasons");

            if (fieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // For example, with three selected ids where the second delete returns false, the
            // first and third are removed and allDeleted becomes false, so no alert appears but
            // the grid still rebinds. Ids not found in the collection are skipped and leave
            // allDeleted true.
            var allDeleted = true;
            foreach (var keyValue in fieldValues)
            {
                // A key that Guid.Parse cannot read throws to the catch, which logs the error and
                // skips the rebind.
                var id = Guid.Parse(keyValue.ToString());
                var typeTransaction = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons
                                                    .FirstOrDefault(x => x.IdMovimentsReasons == id);
                if (typeTransaction != null)
                {
                    if (CrudService.Delete<MovimentReasonDto>(id))
                        AuxiliarTables.MovimentReasons.Remove(typeTransaction);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.ReasonsOfMovements), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }
}
