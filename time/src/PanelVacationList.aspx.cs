/*
 * Shows the vacations for the employee and day selected in the employee treatment view and lets
 * the user view, edit observations, create or delete them. Loaded rows live in
 * PanelVacationDtoList, which the grid rebinds to on postbacks and callbacks and which the edit
 * and delete handlers search by IdVacations. Deleting removes the vacation, subtracts its days
 * from that year's vacation summary, reports to the tracking requests and reloads. New and See put
 * the chosen view model in PanelVacationVacationSelected and signal the client to show a panel.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Models;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using _loc = track.resources.Resources.Localization.Resx;

public partial class PanelVacationList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton processOnServerSeeButton;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected ASPxButton ASPxButtonRefresh;
    protected ASPxButton ButtonNew;
    /// <summary>
    /// Default caption for the movements text, replaced by the localized value in
    /// loadLanguageResources.
    /// </summary>
    protected string textMoviments = "Férias";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Load errors are logged and swallowed, so a failure leaves the page rendered with
        // whatever was bound.
        try
        {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                this.AddViewPageAudit("Vacations", "");
                LoadInitData();
            }
            else
            {
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = PanelVacationDtoList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        ConfigureGridResources(ASPxGridView1);

        ButtonNew.Text = _loc.New;
        textMoviments = _loc.Vacations;
    }

    private void LoadInitData()
    {
        // Loads only when both a treatment list and a selected row exist; otherwise the previous
        // list stays bound. The query covers one day, using the selected work resume's date for
        // both bounds.
        if (EmployeesTreatmentList != null && EmployeeTreatmentViewModelSelected != null)
        {
            var vacationsList = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(new List<Guid>() { EmployeeTreatmentViewModelSelected.IdEmployee }, EmployeeTreatmentViewModelSelected.WorkResume.Date, EmployeeTreatmentViewModelSelected.WorkResume.Date);
            PanelVacationDtoList = ViewModelFactory.CreateMany(vacationsList);
            this.MergeEmployee(PanelVacationDtoList);
            BindGridView();
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // IsNew marks the empty vacation for creation, and the startup script asks the client to
        // open the panel.
        PanelVacationVacationSelected = new VacationViewModel { Vacation = new VacationDto() { IsNew = true } };
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
    }

    protected void ImageDeletePlane_Command(object sender, CommandEventArgs e)
    {
        // The argument holds five semicolon-separated parts: vacation id, employee id, day count,
        // a date string for the year, and a processing-period id. Fewer parts make the indexing
        // below throw, and the catch logs it.
        string[] values = e.CommandArgument.ToString().Split(';');
        try
        {
            string idVacations = values[0];
            string idEmployee = values[1];
            double numberDays = Conversions.GetDouble(values[2], 0);
            string year = values[3];
            string idVacationsProcessingPeriod = values[4];

            ArrayList ret = new ArrayList();
            // The list holds 0 on success or -1 on failure, and the later checks look for -1.
            ret.Add(TimeTrackLogic.Logic.VacationRepository.DeleteVacation(Guid.Parse(idEmployee), Guid.Parse(idVacations)) ? 0 : -1);

            // Finds the vacation summary for that employee and the year parsed from the date
            // string.
            var vacationResume = TimeTrackLogic.Logic.CrudService.GetByFilters<VacationResumeDto>(
                new[]
                {
                    CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                    CrudFilter.Equal("Year", Convert.ToDateTime(year).Year)
                },
                new[] { CrudOrderBy.Ascending("Year") }
            );

            // Days go back to the year's used count only when the delete succeeded; for example,
            // removing a 3-day vacation drops Used from 10 to 7.
            if (vacationResume.Count > 0 && !ret.Contains(-1))
            {
                VacationResumeDto vac = vacationResume[0];
                vac.Used -= Convert.ToSingle(numberDays);
                TimeTrackLogic.Logic.CrudService.Update(vac);
            }

            // Tracking requests are checked whether or not the delete succeeded.
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(idVacations, "vacations", idEmployee, true, true);

            if (ret.Contains(-1))
                ShowAlertBox(_loc.ErrorDeletingVacation, "Error");
            else
            {
                ShowAlertBox(_loc.TheVacationWereSuccessfullyEliminated, "Success");
            }

            LoadInitData();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete scale: " + values[0], ex);
        }
    }

    protected void ASPxButtonRefresh_Click(object sender, EventArgs e)
    {
        LoadInitData();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid's own delete, because the removal is done here; the client
        // reads the cp properties to show the result.
        e.Cancel = true;

        // A key that is not a Guid, or that is not in the loaded list, leaves everything unchanged
        // and sets no message.
        if (Guid.TryParse(e.Keys["IdVacations"].ToString(), out var idVacations))
        {
            var vacation = PanelVacationDtoList.FirstOrDefault(x => x.IdVacations == idVacations);
            if (vacation != null)
            {
                if (TimeTrackLogic.Logic.VacationRepository.DeleteVacation(vacation.IdEmployee, idVacations))
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = _loc.TheVacationWereSuccessfullyEliminated;

                    // The summary is found by employee and the year of the processing date, unlike
                    // the command handler, which takes the year from its argument.
                    var vacResume = TimeTrackLogic.Logic.CrudService.GetByColumns<VacationResumeDto>(new Dictionary<string, object> { { "idEmployee", vacation.IdEmployee }, { "year", vacation.DateOfProccess.Year } }).FirstOrDefault();

                    if (vacResume != null)
                    {
                        vacResume.Used -= vacation.NumberDays;
                        TimeTrackLogic.Logic.CrudService.Update(vacResume);
                    }

                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idVacations, "vacations", vacation.IdEmployee, true, true, EmployeeDetails.Employee.IdEmployees);

                    // Recalculation uses the selected treatment day rather than the vacation's own
                    // dates.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        TimeTrackLogic.Logic.Core.RecalcData(new List<Guid> { vacation.IdEmployee }, EmployeeTreatmentViewModelSelected.WorkResume.Date);
                    }
                    LoadInitData();
                }
                else
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = _loc.ErrorDeletingVacation;
                }
            }
        }
    }


    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid idVacations = (Guid)e.Keys["IdVacations"];
        var vacation = PanelVacationDtoList.FirstOrDefault(x => x.IdVacations == idVacations);
        if (vacation != null)
        {
            // Only Observations is taken from the edit, and a null value becomes an empty string;
            // other edited columns are not saved.
            vacation.Observations = e.NewValues["Observations"] == null ? string.Empty : e.NewValues["Observations"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(vacation.Vacation);
        }

        // Cancelling and closing the editor keeps the grid from applying the edit itself; the
        // reload then shows the saved text.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        LoadInitData();
    }

    protected void ASPxGridView1_CustomButtonCallback(object sender, DevExpress.Web.ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        // A negative index has no data row to read, so the callback ends there.
        if (e.VisibleIndex < 0) return;
        if (e.ButtonID == "processOnServerSeeButton")
        {
            Guid id = Conversions.GetGuid(ASPxGridView1.GetRowValues(e.VisibleIndex, "IdVacations"), null);
            PanelVacationVacationSelected = PanelVacationDtoList.FirstOrDefault(x => x.IdVacations == id);
            if (PanelVacationVacationSelected != null)
            {
                // The client is asked to open the panel only when the row's vacation is found in
                // the loaded list.
                ASPxGridView1.JSProperties["cpShowPanel"] = "true";
            }

        }
    }

}
