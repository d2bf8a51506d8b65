/*
 * Exports movements for selected employees in a date range as an Excel file with two columns.
 * Consult validates the range and the selection and saves the dates back to the EmployeeDetails
 * filters. It then loads movements into view models, adds employee display info, and keeps the
 * list in session under the property's name. Every postback or callback rebinds the grid from that
 * session list, and Create file turns it into an xlsx download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using track.application.Models;
using track.application.ViewModels;
using track.composition;
using track.domain;
using track.domain.Constants;
using track.resources;
using Resources = track.resources.Resources;

public partial class GesAutarquia : BasePageExtended
{
    /// <summary>
    /// Kept in session so the query result survives between requests; the first load resets it to
    /// an empty list.
    /// </summary>
    public List<MovementsViewModel> GesAutarquiaList
    {
        get => GetSessionValue<List<MovementsViewModel>>(nameof(GesAutarquiaList));
        set => SetSessionValue(nameof(GesAutarquiaList), value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(null,
            TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            return;

        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("GesAutarquia");
            LoadInitialData();
        }
        else
        {
            // The grid has no data source of its own across requests, so it is rebound here from
            // the session list on every postback and callback.
            BindGridView();
        }
    }

    private void LoadInitialData()
    {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        GesAutarquiaList = new List<MovementsViewModel>();
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = GesAutarquiaList;
        ASPxGridView1.DataBind();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "GesAutarquia");
        SetActiveMenuItems("ParentImportExport", "GesAutarquia");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = "GesAutarquia";
        ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEmployees.Text = Resources.Localization.Resx.Employees + ":";
        ButtonImport.Text = Resources.Localization.Resx.Consult;
        ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        var employees = SelectionTree.GetSelectedEmployees();
        // Unlike the CSV export page, an empty employee selection is rejected before any query
        // runs.
        if (employees.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Error");
            return;
        }

        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        // The start is cut to midnight and the end date goes through GetEndDay; the two boolean
        // flags are passed to GetList as they stand.
        GesAutarquiaList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.MovementRepository.GetList(employees, ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date), true, false));
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(GesAutarquiaList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
        BindGridView();
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        if (GesAutarquiaList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
            return;
        }
        // Only Number and Date are exported, and the dictionary maps them to the Portuguese column
        // headers written in the file.
        DownloadExcelFile("GesAutarquia.xlsx", GesAutarquiaList.Select(x => new
        {
            Number = x.Number,
            Date = x.Date
        }).ToList(), 
        new Dictionary<string, string> {
                { "Number", "Nº de Funcionário" },
                { "Date", "Data/Hora do registo" }
        });
    }
}
