/*
 * Lists holidays for the year picked in a combo box and lets users add, edit and delete them in a
 * DevExpress grid, one row at a time or as a selected batch. Each change is written through
 * CrudService and then mirrored in the in-memory AuxiliarTables.Holidays list. BindGridView reads
 * only that list, so the store and the list must be changed together. The grid's edit events set
 * e.Cancel so the grid never runs its own data operation; the page rebinds itself instead.
 */
using DevExpress.Web;
using OfficeOpenXml;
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
using System.Data;
using System.Linq;
using System.Web.UI;


public class HolidayList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxLabel ASPxLabel4;
    protected ASPxComboBox ASPxComboBoxYear;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without access the method returns before anything is bound, so the grid stays empty.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsHolidaysRead))
                return;
            // One-time setup on the first GET only, so later postbacks keep the year the user
            // picked instead of resetting it to the current year.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Holidays", "");
                loadLanguageResources();
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsHolidaysDelete))
                    ASPxButtonDelete.Visible = false;
                ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
                ASPxComboBoxYear.DataBind();
                ASPxComboBoxYear.Value = DateTime.Now.Year;
            }
            // Runs on every request, callbacks included, because the grid needs a DataSource each
            // time to process its edit and delete events.
            BindGridView();
        }
        catch (Exception ex)
        {
            // Exceptions are logged and not rethrown, so the page renders whatever was set up
            // before the failure.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.Holidays);
        SetActiveMenuItems("ParentSettings", "Holidays");
        PageHeaderLabel.Text = Resx.Holidays;
        ConfigureGridResources(ASPxGridView1, editOid: AppIdentifiers.idFunctionstimetrackPortalConfigurationsHolidaysUpdate,
            deleteOid: AppIdentifiers.idFunctionstimetrackPortalConfigurationsHolidaysDelete,
            addOid: AppIdentifiers.idFunctionstimetrackPortalConfigurationsHolidaysCreate);
    }

    private void BindGridView()
    {
        // The city lookup is filled only if the grid markup has a combo-box column bound to
        // HolidayCity.
        var cityColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "HolidayCity");
        if (cityColumn != null)
        {
            // The city whose id equals AppIdentifiers.idCity is listed as "Todas"; InitNewRow
            // makes that id the default for new rows.
            cityColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Cities.Select(x => new
            {
                x.IdCity,
                Name = x.IdCity == AppIdentifiers.idCity ? "Todas" : x.Name
            });
        }

        // Falls back to the current year if the combo value cannot be converted.
        int year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
        // Fixed holidays show for every year; others show only for their own year. For example,
        // with 2024 selected, a fixed holiday stored with Year 2019 appears, and a non-fixed one
        // with Year 2023 does not.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Holidays
            .Where(x => x.Fixed || x.Year == year)
            .ToList();
        ASPxGridView1.DataBind();
    }

    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGridView();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Missing Day and Month become 1, a missing Year becomes 2000 and Fixed defaults to true.
        // Name is required by RowValidating, and HolidayCity is seeded by InitNewRow.
        HolidayDto holidays = new HolidayDto
        {
            Name = e.NewValues["Name"].ToString(),
            Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString(),
            Day = Conversions.GetInt(e.NewValues["Day"], 1),
            Month = Conversions.GetInt(e.NewValues["Month"], 1),
            Year = Conversions.GetInt(e.NewValues["Year"], 2000),
            Fixed = Conversions.GetBool(e.NewValues["Fixed"], true),
            HolidayCity = (Guid)e.NewValues["HolidayCity"],
            HalfDay = Conversions.GetBool(e.NewValues["HalfDay"], false)
        };
        // The holiday is saved first and then added to the cached list, which is what BindGridView
        // displays.
        TimeTrackLogic.Logic.CrudService.Add(holidays);
        TimeTrackLogic.Logic.AuxiliarTables.Holidays.Add(holidays);
        // Cancelling stops the grid's own insert, and CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdHolidays"];
        var holiday = TimeTrackLogic.Logic.AuxiliarTables.Holidays.FirstOrDefault(x => x.IdHolidays == id);
        // A key that is not in the cache is ignored, and the cache entry is removed only when the
        // store reports a successful delete.
        if (holiday != null)
        {
            if (TimeTrackLogic.Logic.CrudService.Delete<HolidayDto>(id))
                TimeTrackLogic.Logic.AuxiliarTables.Holidays.Remove(holiday);
        }
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdHolidays"];
        // An empty city falls back to the same default city id used for new rows.
        Guid holidaycity = e.NewValues["HolidayCity"] == null ? AppIdentifiers.idCity : (Guid)e.NewValues["HolidayCity"];
        var holiday = TimeTrackLogic.Logic.AuxiliarTables.Holidays.FirstOrDefault(x => x.IdHolidays == id);
        if (holiday != null)
        {
            holiday.Name = e.NewValues["Name"].ToString();
            holiday.Description = e.NewValues["Description"] == null ? string.Empty : e.NewValues["Description"].ToString();
            holiday.Day = Conversions.GetInt(e.NewValues["Day"], 1);
            holiday.Month = Conversions.GetInt(e.NewValues["Month"], 1);
            // Unlike insert, a missing Year becomes 0 here.
            holiday.Year = Conversions.GetInt(e.NewValues["Year"], 0);
            holiday.Fixed = Conversions.GetBool(e.NewValues["Fixed"], true);
            holiday.HolidayCity = holidaycity;
            holiday.HalfDay = Conversions.GetBool(e.NewValues["HalfDay"], false);
            // The cached object is edited in place and that same instance is passed to Update.
            TimeTrackLogic.Logic.CrudService.Update<HolidayDto>(holiday);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "Day", "Month" });
        string msgError = string.Empty;

        if (e.NewValues["Day"] != null && e.NewValues["Month"] != null)
        {
            var IntDay = Conversions.GetInt(e.NewValues["Day"], 1);
            var IntMonth = Conversions.GetInt(e.NewValues["Month"], 1);
            // Fixed holidays are checked against year 2000, a leap year, so 29 February is
            // accepted for them. With Fixed false, Year 2023, Month 2 and Day 29, the string
            // "2023-02-29" fails TryParse. A missing Year becomes 1 and fails the first check.
            var IntYear = Conversions.GetBool(e.NewValues["Fixed"], true) ? 2000 : Conversions.GetInt(e.NewValues["Year"], 1);

            var date = string.Format("{0}-{1:D2}-{2:D2}", IntYear, IntMonth, IntDay);
            if (IntYear < 2000)
            {
                e.Errors[ASPxGridView1.Columns["Year"]] = "O campo 'Ano' não é válido.";
                msgError += "O campo 'Ano' não é válido. ";
            }
            else if (!DateTime.TryParse(date, out DateTime _))
            {
                e.Errors[ASPxGridView1.Columns["Year"]] = "Data não é válida.";
                msgError += "Data não é válida. ";
            }


        }

        // The row error shows only the date messages, but it is set whenever any error exists,
        // including one from ValidateRequiredFields.
        if (e.Errors.Count > 0)
        {
            e.RowError = msgError;
        }
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var list = ASPxGridView1.GetSelectedFieldValues("IdHolidays");

            if (list.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // The success alert appears only if every selected row that was found in the cache was
            // deleted. Keys missing from the cache do not count as failures, and a failed delete
            // shows no message.
            var allDeleted = true;

            foreach (var item in list)
            {
                // A value that is not a GUID throws here and is caught below, and then the grid is
                // not rebound.
                Guid idToDelete = Guid.Parse(item.ToString());
                var holiday = TimeTrackLogic.Logic.AuxiliarTables.Holidays.FirstOrDefault(x => x.IdHolidays == idToDelete);
                if (holiday != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<HolidayDto>(idToDelete))
                        TimeTrackLogic.Logic.AuxiliarTables.Holidays.Remove(holiday);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.CityOfWork), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // New rows start with the default city shown as "Todas".
        e.NewValues["HolidayCity"] = AppIdentifiers.idCity;
    }
}
