/*
 * Edits overtime types for one country at a time, using a working copy of the list kept in session
 * that the grid binds to. For the default country (AppIdentifiers.idCountry) the copy is a deep
 * clone of AuxiliarTables.TypeExtraHours. Grid edits change only the session copy until Save
 * writes the changed rows to the store and the cache, while inserts and row deletes go to the
 * store at once. For any other country the rows come from its TypeExtraHourByCountryDto records,
 * or from a clone of the default list when it has none. Save then adds or updates that country's
 * records, and the bulk delete removes all of them. LoadInitData must fill the session list on the
 * first GET before BindGridView, which runs on every request, has anything to show.
 */
using DevExpress.Web;
using track.application;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;


public class TypeExtraHourDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonSave;
    protected ASPxLabel ASPxLabelCountry;
    protected ASPxComboBox ASPxComboBoxCountry;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;

    /// <summary>
    /// The list is stored in session so it survives postbacks and callbacks. It uses one fixed key,
    /// so all pages of the same session share the same working copy.
    /// </summary>
    public List<TypeExtraHourDto> TypeExtraHourList
    {
        get { return GetSessionValue<List<TypeExtraHourDto>>("TypeExtraHourList"); }
        set { SetSessionValue("TypeExtraHourList", value); }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
                return;
            // Unlike the holiday page, the labels and grid resources are reapplied on every
            // request, not only on the first load.
            LoadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("OvertimesType", "");
                // Each fresh load resets the page to the default country and discards any unsaved
                // session edits.
                LoadInitData();
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TypeExtraHourList;
        ASPxGridView1.DataBind();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.OvertimesType);
        SetActiveMenuItems("ParentSettings", "OvertimesType");

        PageHeaderLabel.Text = Resx.OvertimesType;
        ASPxButtonSave.Text = Resx.Save;

        ConfigureGridResources(ASPxGridView1);
    }

    private void LoadInitData()
    {
        ASPxComboBoxCountry.Items.Clear();

        ASPxComboBoxCountry.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Countries;
        ASPxComboBoxCountry.DataBind();
        ASPxComboBoxCountry.Value = AppIdentifiers.idCountry;

        // The deep clone keeps grid edits out of the cache until Save copies them across.
        TypeExtraHourList = Conversions.DeepClone(TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours);
        BindGridView();

        // The bulk delete removes only per-country records, so it is disabled while the default
        // country is selected.
        ASPxButtonDelete.Enabled = false;
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdTypeExtraHours"];
        var typeExtraHour = TypeExtraHourList.FirstOrDefault(x => x.IdTypeExtraHours == id);
        if (typeExtraHour != null)
        {
            // These are direct casts, so Factor must arrive as a decimal and NumberHours as an
            // int. RowValidating requires Factor, and InitNewRow seeds NumberHours.
            typeExtraHour.Factor = (decimal)e.NewValues["Factor"];
            typeExtraHour.Code = e.NewValues["Code"].ToString();
            typeExtraHour.Description = e.NewValues["Description"].ToString();
            typeExtraHour.NumberHours = (int)e.NewValues["NumberHours"];
            typeExtraHour.IsByPeriod = Conversions.GetBool(e.NewValues["IsByPeriod"], true);
            typeExtraHour.StartTime = Conversions.GetDateTime(e.NewValues["StartTime"], false);
            typeExtraHour.EndTime = Conversions.GetDateTime(e.NewValues["EndTime"], false);
            // Only the session copy changes here; nothing is persisted until Save is clicked.
            typeExtraHour.UpdatedAt = DateTime.Now;
        }
        ASPxGridView1.CancelEdit();
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxButtonSave_Click(object sender, EventArgs e)
    {
        // The combo must hold a GUID value, or Guid.Parse throws.
        Guid idCountry = Guid.Parse(ASPxComboBoxCountry.Value.ToString());

        if (idCountry == AppIdentifiers.idCountry)
        {
            foreach (var typeExtraHours in TypeExtraHourList)
            {
                var found = TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours
                    .FirstOrDefault(x => x.IdTypeExtraHours == typeExtraHours.IdTypeExtraHours);

                if (found != null)
                {
                    // Only rows whose fields differ from the cached row are written. UpdatedAt is
                    // not compared, and session rows that have no cached match are skipped.
                    if (found.Code != typeExtraHours.Code
                        || found.IsByPeriod != typeExtraHours.IsByPeriod
                        || found.Factor != typeExtraHours.Factor
                        || found.NumberHours != typeExtraHours.NumberHours
                        || found.Description != typeExtraHours.Description
                        || found.StartTime != typeExtraHours.StartTime
                        || found.EndTime != typeExtraHours.EndTime
                        )
                    {
                        // After the store update, the fields are copied one by one into the cached
                        // row, so the cache and the session clone stay separate objects.
                        TimeTrackLogic.Logic.CrudService.Update(typeExtraHours);

                        found.Code = typeExtraHours.Code;
                        found.IsByPeriod = typeExtraHours.IsByPeriod;
                        found.Factor = typeExtraHours.Factor;
                        found.NumberHours = typeExtraHours.NumberHours;
                        found.Description = typeExtraHours.Description;
                        found.StartTime = typeExtraHours.StartTime;
                        found.EndTime = typeExtraHours.EndTime;
                    }
                }
            }
        }
        else
        {
            foreach (var item in TypeExtraHourList)
            {
                // Rows without a per-country id are copies of the default list. Their first Save
                // creates a record and stores the new id in the session row, so the next Save
                // updates it instead of adding it again.
                if (!item.IdTypeExtraHoursByCountry.HasValue)
                {
                    item.IdTypeExtraHoursByCountry = Guid.NewGuid();
                    TimeTrackLogic.Logic.CrudService.Add(item.ToTypeExtraHourByCountryDto(idCountry));
                }
                else
                {
                    TimeTrackLogic.Logic.CrudService.Update(item.ToTypeExtraHourByCountryDto(idCountry));
                }
            }

        }


        BindGridView();
        ShowAlertBox(Resx.DataSavedSuccessfully, "Success");
    }

    protected void ASPxComboBoxCountry_ValueChanged(object sender, EventArgs e)
    {
        string idCountry = ASPxComboBoxCountry.Value.ToString();
        var idCountryPortugal = AppIdentifiers.idCountry;

        if (idCountry == idCountryPortugal.ToString())
        {
            // Switching back to the default country reloads from the cache and drops any unsaved
            // edits.
            TypeExtraHourList = Conversions.DeepClone(TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours);
            ASPxButtonDelete.Enabled = false;
        }
        else
        {
            var typeExtraHourByCountryList = TimeTrackLogic.Logic.CrudService
                .GetByColumn<TypeExtraHourByCountryDto>(Guid.Parse(ASPxComboBoxCountry.Value.ToString()), "idCountry")
                .OrderBy(x => x.Code)
                .ToList();

            // A country with no records of its own shows the default country's types. Saving them
            // then creates records for that country.
            if (typeExtraHourByCountryList == null || typeExtraHourByCountryList.Count == 0)
            {
                // se nao existir nehunhuma valor adicionado do pais seleciona o do portugal
                TypeExtraHourList = Conversions.DeepClone(TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours);
            }
            else
            {
                // Converted rows carry IdTypeExtraHoursByCountry, which tells Save and RowDeleting
                // that a store record exists.
                TypeExtraHourList = typeExtraHourByCountryList.ToTypeExtraHourDtoList();
                ASPxButtonDelete.Enabled = true;
            }
        }

        BindGridView();
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        // Deletes every per-country record of the selected country. On success LoadInitData
        // switches the page back to the default country; on failure the current list is left as it
        // is.
        if (TimeTrackLogic.Logic.CrudService.DeleteByColumn<TypeExtraHourByCountryDto>(Conversions.GetGuid(ASPxComboBoxCountry.Value), "idCountry"))
        {
            ShowAlertBox(Resx.DataSuccessfullyDeleted, "Success");
            LoadInitData();
            return;
        }

        ShowAlertBox(Resx.ErrorToDeletData, "Error");
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {        

        Guid id = (Guid)e.Keys["IdTypeExtraHours"];
        var typeExtraHour = TypeExtraHourList.FirstOrDefault(x => x.IdTypeExtraHours == id);
        if (typeExtraHour != null)
        {
            // For the default country the row is removed from the store, the session list and the
            // cache, but only after the store delete succeeds.
            if (Guid.Parse(ASPxComboBoxCountry.Value.ToString()) == AppIdentifiers.idCountry)
            {
                if (TimeTrackLogic.Logic.CrudService.Delete<TypeExtraHourDto>(id))
                {
                    TypeExtraHourList.Remove(typeExtraHour);

                    TimeTrackLogic.Logic.AuxiliarTables.TypeExtraHours.RemoveAll(x => x.IdTypeExtraHours == id);
                }
            }
            else
            {
                // A row with no per-country id exists only in session and is dropped without a
                // store call.
                if (!typeExtraHour.IdTypeExtraHoursByCountry.HasValue || TimeTrackLogic.Logic.CrudService.Delete<TypeExtraHourByCountryDto>(typeExtraHour.IdTypeExtraHoursByCountry.Value))
                    TypeExtraHourList.Remove(typeExtraHour);
            }
        }
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Code", "Description", "Factor" });
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        if (Guid.Parse(ASPxComboBoxCountry.Value.ToString()) == AppIdentifiers.idCountry)
        {
            TypeExtraHourDto typeExtraHours = new TypeExtraHourDto
            {
                Factor = (decimal)e.NewValues["Factor"],
                Code = e.NewValues["Code"].ToString(),
                Description = e.NewValues["Description"].ToString(),
                NumberHours = (int)e.NewValues["NumberHours"],
                IsByPeriod = Conversions.GetBool(e.NewValues["IsByPeriod"], true),
                StartTime = Conversions.GetDateTime(e.NewValues["StartTime"], false),
                EndTime = Conversions.GetDateTime(e.NewValues["EndTime"], false),
                UpdatedAt = DateTime.Now
            };

            TimeTrackLogic.Logic.CrudService.Add(typeExtraHours);
            // The same instance goes into both the session list and the cache table, so Save finds
            // no differences for it.
            TypeExtraHourList.Add(typeExtraHours);
            AuxiliarTables.TypeExtraHours.Add(typeExtraHours);
        }
        else
        {
            var typeExtraHoursByCountry = new TypeExtraHourDto
            {
                IdTypeExtraHoursByCountry = Guid.NewGuid(),
                Factor = (decimal)e.NewValues["Factor"],
                Code = e.NewValues["Code"].ToString(),
                Description = e.NewValues["Description"].ToString(),
                NumberHours = (int)e.NewValues["NumberHours"],
                IsByPeriod = Conversions.GetBool(e.NewValues["IsByPeriod"], true),
                StartTime = Conversions.GetDateTime(e.NewValues["StartTime"], false),
                EndTime = Conversions.GetDateTime(e.NewValues["EndTime"], false),
                UpdatedAt = DateTime.Now
            }.ToTypeExtraHourByCountryDto(Guid.Parse(ASPxComboBoxCountry.Value.ToString()));

            // The new per-country record is saved at once. LoadInitData then resets the page to
            // the default country, so the new row is not shown until that country is selected
            // again.
            TimeTrackLogic.Logic.CrudService.Add(typeExtraHoursByCountry);
            LoadInitData();
        }

        // Cancelling stops the grid's own insert, and CancelEdit closes the form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // New rows start as by-period, with a zero Factor and zero NumberHours. The start and end
        // times come from AppConstants, and the end is moved back 59 seconds.
        e.NewValues["IsByPeriod"] = true;
        e.NewValues["StartTime"] = AppConstants.GetMinimunDate();
        e.NewValues["EndTime"] = AppConstants.GetMinimunDateEndDay().AddSeconds(-59);
        e.NewValues["NumberHours"] = 0;
        e.NewValues["Factor"] = 0.00m;
    }

    protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
    {
        // Only the delete button is handled here. If the session check fails, the button keeps its
        // default visibility.
        if (e.ButtonID != "deleteButton" || !EnsureSessionForGridCustomButton(e)) return;

        ASPxGridView gridView = sender as ASPxGridView;
        if (gridView == null)
        {
            e.Visible = DevExpress.Utils.DefaultBoolean.False;
            return;
        }
        bool isByPeriod = Convert.ToBoolean(gridView.GetRowValues(e.VisibleIndex, "IsByPeriod"));
        // Rows that are not by-period cannot be deleted from the grid because their delete button
        // is hidden.
        if (!isByPeriod)
        {
            e.Visible = DevExpress.Utils.DefaultBoolean.False;
        }
    }

    protected void ASPxGridView1_CellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
    {
        ASPxGridView gridView = (ASPxGridView)sender;

        if (e.Column.FieldName == "Description" || e.Column.FieldName == "StartTime" || e.Column.FieldName == "EndTime")
        {
            // Description and the time range are always editable on a new row, but on an existing
            // row only if it is by-period.
            if (gridView.IsNewRowEditing)
            {
                e.Editor.ReadOnly = false;
                return;
            }
            bool isByPeriod = Convert.ToBoolean(gridView.GetRowValues(e.VisibleIndex, "IsByPeriod"));
            e.Editor.ReadOnly = !isByPeriod;
        }
        else if (e.Column.FieldName == "NumberHours")
        {
            if (gridView.IsNewRowEditing)
            {
                // On new rows NumberHours stays read-only, so it keeps the 0 set by InitNewRow.
                e.Editor.ReadOnly = true;
                return;
            }
            Guid idTypeExtraHours = (Guid)gridView.GetRowValues(e.VisibleIndex, "IdTypeExtraHours");
            // On existing rows NumberHours is editable only for the two types
            // idTypeExtraHoursUntilLimit and idTypeExtraHoursAfterLimit.
            bool isSuplementary = (idTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit || idTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit);
            e.Editor.ReadOnly = !isSuplementary;
        }
    }
}
