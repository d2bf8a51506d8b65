using System;
using System.Linq;
using System.Web.UI.WebControls;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System.Web.UI;
using System.Security.Policy;

public partial class Schedules_SchedulesChangesBetweenEmployees : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalSchedulesChangesEmployees))
        {
            return;
        }
        if (!IsCallback && !IsPostBack)
        {
            loadLanguageResources();

            AddViewPageAudit("Trocas entre Funcionários", "");
            LoadInitialData();

        }

    }
    /// <summary>
    /// Method that loads the language resources for the page.
    /// </summary>
    /// 
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, "Trocas entre Funcionários");
        SetActiveMenuItems("ParentSchedules", "SchedulesChangesBetweenEmployees");
        // Set all texts for the controls in the page
        PageHeaderLabel.Text = "Trocas entre Funcionários"; 
        ASPxLabelDate.Text = Resx.Date + ":";
        ButtonSave.Text = Resx.Save;
    }

    private void LoadInitialData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree1.TreeDeps.Enabled = false;
            SelectionTree1.TreeDeps.Visible = false;
            ASPxLabelEmployee1.Visible = false;
            SelectionTree1.DdNodes.Visible = false;
        }
        sessionIdSchedulesChange = "0";
        ASPxDateEdit.Date = DateTime.Now;
    }

    private (string idEmployees, string idEmployee2) GetIdEmployees()
    {
        string idEmployees;

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            idEmployees = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
        }
        else
        {
            var node1 = SelectionTree1.GetFocusedNode();
            if (node1 == null)
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return (string.Empty, string.Empty);
            }
            else if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == node1.Id))
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return (string.Empty, string.Empty);
            }

            idEmployees = node1.Id.ToString();
        }

        var node2 = SelectionTree2.GetFocusedNode();
        if (node2 == null)
        {
            ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            return (string.Empty, string.Empty);
        }
        else if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == node2.Id))
        {
            ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            return (string.Empty, string.Empty);
        }

        string idEmployee2 = node2.Id.ToString();

        return (idEmployees, idEmployee2);
    }

    private void LoadSchedulesTime()
    {
        var (idEmployees, idEmployee2) = GetIdEmployees();
        if (string.IsNullOrEmpty(idEmployees) || string.IsNullOrEmpty(idEmployee2))
        {
            return;
        }

        UpdateTextBox(1, idEmployees, ASPxDateEdit.Date);
        UpdateTextBox(2, idEmployee2, ASPxDateEdit.Date);
    }

    private void UpdateTextBox(int option, string idEmployees, DateTime date)
    {
        ScheduleDto scheduleDto = null;

        var resultado = TimeTrackLogic.Logic.CrudService.GetByFilters<ScheduleChangeDto>(new[] {
    CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployees)),
    CrudFilter.Equal("Day", date.Day),
    CrudFilter.Equal("Month", date.Month),
    CrudFilter.Equal("Year", date.Year),
    CrudFilter.Equal("Status", 1) // Adicionando o filtro Status igual a 1
}).OrderByDescending(x => x.IdSchedulesChange).ToList();


        if (resultado != null && resultado.Count > 0)
        {
            scheduleDto = TimeTrackLogic.Logic.CrudService.Get<ScheduleDto>(resultado[0].IdScheduleAfter);
        }
        // Não encontrou a troca?
        else
        {
            scheduleDto = TimeTrackLogic.Logic.Core.GetScheduleFromDate(Guid.Parse(idEmployees), date);
        }

        // Se o Schedule for encontrado, atualiza o TextBox correspondente
        if (scheduleDto != null && scheduleDto.IdSchedules != Guid.Empty)
        {
            if (option == 1)
            {
                ASPxTextBoxEmployee1IdSchedule.Text = scheduleDto.IdSchedules.ToString();
                ASPxTextBoxEmployee1Schedule.Text = scheduleDto.Name;
            }
            else
            {
                ASPxTextBoxEmployee2IdSchedule.Text = scheduleDto.IdSchedules.ToString();
                ASPxTextBoxEmployee2Schedule.Text = scheduleDto.Name;
            }
        }
        else if (option == 1)
        {
            ASPxTextBoxEmployee1IdSchedule.Text = string.Empty;
            ASPxTextBoxEmployee1Schedule.Text = string.Empty;
        }
        else
        {
            ASPxTextBoxEmployee2IdSchedule.Text = string.Empty;
            ASPxTextBoxEmployee2Schedule.Text = string.Empty;
        }
    }

    /// <summary>
    /// Method to convert the time of day of a date into a time span.
    /// </summary>
    /// <param name="value">The date value to be converted.</param>
    /// <returns>The hours, minutes and seconds of the date as a TimeSpan.</returns>
    /// 
    private TimeSpan convertDateTimeToTimeSpan(DateTime value)
    {
        TimeSpan ts = new TimeSpan(value.Hour, value.Minute, value.Second);
        return ts;
    }

    /// <summary>
    /// Method called when the "Add" button is clicked.
    /// Redirects to create a new schedule.
    /// </summary>
    /// 
    protected void ButtonAddSchedule_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("../Schedules/ScheduleDetails.aspx");
    }

    /// <summary>
    /// Method called when the "Save" button is clicked.
    /// Submits a request to swap the schedules of the two selected employees.
    /// </summary>
    /// 
    protected void ButtonChange_Click(object sender, EventArgs e)
    {
        LoadSchedulesTime();
        var (idEmployees, idEmployee2) = GetIdEmployees();

        if (string.IsNullOrEmpty(idEmployees) || string.IsNullOrEmpty(idEmployee2))
        {
            return;
        }

        DateTime date = ASPxDateEdit.Date;
        string idSchedulesEmployee1 = ASPxTextBoxEmployee1IdSchedule.Text;
        string idSchedulesEmployee2 = ASPxTextBoxEmployee2IdSchedule.Text;

        var isEmployee = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool;

        if (!Guid.TryParse(idSchedulesEmployee1, out Guid idSchedule1) || !Guid.TryParse(idSchedulesEmployee2, out Guid idSchedule2))
        {
            ShowAlertBox(Resx.ErrorMakeTheChange, "Error");
            return;
        }
        
        var changeRequest = new ScheduleChangeRequestDto()
        {
            IdEmployeesRequest = Guid.Parse(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()),
            IdEmployeesTarget1 = Guid.Parse(idEmployees),
            IdEmployeesTarget2 = Guid.Parse(idEmployee2),
            IdSchedulesEmployee1 = idSchedule1,
            IdSchedulesEmployee2 = idSchedule2,
            Date = date,
        };


        TimeTrackLogic.Logic.CrudService.Add(changeRequest);
        string id = changeRequest.Id.ToString();
        if (!string.IsNullOrEmpty(id) && (id != "-1"))
        {
            ShowAlertBox(Resx.ChangeWasSuccessful, "Success");
        }
        else
        {
            ShowAlertBox(Resx.ErrorMakeTheChange, "Error");
        }
    }

    protected void ButtonCancelar_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Common/DashboardStack.aspx");
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadSchedulesTime();
    }
}
