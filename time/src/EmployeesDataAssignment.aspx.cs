/*
 * Lets a user select employees in a grid and pick an attribute type, then calls the client-side
 * function for that type. On the first GET it fills the type combo with numbered types sorted by
 * display name and loads the enabled employees into a session list, narrowed to the departments
 * ticked in the selection tree when there are any. Later postbacks and callbacks rebind the grid
 * from that session list instead of querying again; only RefreshGridView replaces it.
 * ButtonSync_Click checks that a type and at least one employee are chosen, stores the selected
 * employee ids, and registers a startup script whose function is chosen by the type's number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Enums;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using track.domain.Entities;

public partial class EmployeesDataAssignment : BasePageExtended
{
    /// <summary>
    /// Default labels, replaced by localized resources in LoadLanguageResources on every request;
    /// being protected, they can be read by the page markup.
    /// </summary>
    protected string textDepartment = "Departamento";
    protected string textSchedules = "Horários";
    protected string textAutomaticInOut = "Marcações Automáticas";
    protected string textLeaders = "Chefias";
    protected string textVacations = "Férias";
    protected string textParameters = "Parâmetros do funcionário";
    protected string textPackageHours = "Bolsa de Horas";
    protected string textProfessionalCategory = "Categoria Profissional";
    protected string textCompetences = "Competências";
    protected string textTraining = "Formação";
    protected string textMaritalStatus = "Estado Civil";
    protected string textGender = "Sexo";
    protected string textZones = "Zonas";
    protected string textTasks = "Tarefas";
    protected string textEmployeesTypeExtraHours = "Tipos de horas extra";
    protected string textWorkCity = "Cidade de trabalho";
    protected string textDocumentsType = "Zonas";
    protected string textScalesServices = "Escalas de serviço";
    protected string textAiSchedules = "Escalas automáticas";

    /// <summary>
    /// Session-backed employee list bound to the grid; RefreshGridView replaces it and BindGridView
    /// reads it, so postbacks keep showing the last loaded set until RefreshGridView runs again.
    /// </summary>
    public List<EmployeeAggregateDto> EmployeesDataAssignmentList
    {
        get { return GetSessionValue<List<EmployeeAggregateDto>>("EmployeesDataAssignmentList"); }
        set { SetSessionValue("EmployeesDataAssignmentList", value); }
    }

    /// <summary>
    /// Localized texts are applied on every request, before the first-load branch, so labels and
    /// text fields are set on first loads and postbacks alike.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalEmployeesDataAssignment))
            return;

        LoadLanguageResources();

        // First GET: record the page view, fill the type combo, load the employees and bind them,
        // then return so the grid is not bound a second time below.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DataAtribs");
            LoadInitialData();
            RefreshGridView();            
            return;
        }

        // Postbacks and callbacks rebind from the session list without re-querying, so the grid
        // has its data on requests such as the one where ButtonSync_Click reads the selected
        // values.
        BindGridView();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.DataAtribs);
        SetActiveMenuItems("ParentEmployees", "EmployeesDataAssignment");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.DataAtribs;
        ASPxLabelDepartments.Text = $"{Resx.Department}:";
        ASPxLabelType.Text = $"{Resx.Type}:";
        ButtonApply.Text = Resx.Apply;
        ASPxButtonConsult.Text = Resx.Consult;

        textAiSchedules = Resx.AutomaticScales;
        textAutomaticInOut = Resx.AutomaticInsAndOuts;
        textCompetences = Resx.Competencies;
        textDepartment = Resx.Department;
        textDocumentsType = Resx.TypeOfDocuments;
        textEmployeesTypeExtraHours = Resx.OvertimesType;
        textGender = Resx.Gender;
        textLeaders = Resx.Leaders;
        textMaritalStatus = Resx.MaritalStatus;
        textPackageHours = Resx.PackageHours;
        textParameters = Resx.EmployeeParameters;
        textProfessionalCategory = Resx.ProfessionalCategory;
        textScalesServices = Resx.ServiceScales;
        textSchedules = Resx.Schedules;
        textTasks = Resx.Tasks;
        textTraining = Resx.Training;
        textVacations = Resx.Vacations;
        textWorkCity = Resx.CityOfWork;
        textZones = Resx.Zones;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = EmployeesDataAssignmentList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Numbers 1 to 23 are the values switched on in ButtonSync_Click; the list is sorted by
    /// display name, so combo order does not follow the numbers, and a new type needs a matching
    /// case there.
    /// </summary>
    private void LoadInitialData()
    {
        var items = new List<GenericDto>
        {
            new GenericDto { Number = 1, Name = Resx.Department },
            new GenericDto { Number = 2, Name = Resx.Schedules },
            new GenericDto { Number = 3, Name = Resx.AutomaticInsAndOuts },
            new GenericDto { Number = 4, Name = Resx.Leaders },
            new GenericDto { Number = 5, Name = Resx.Vacations },
            new GenericDto { Number = 6, Name = Resx.EmployeeParameters },
            new GenericDto { Number = 7, Name = Resx.PackageHours },
            new GenericDto { Number = 8, Name = Resx.ProfessionalCategory },
            new GenericDto { Number = 9, Name = Resx.Competencies },
            new GenericDto { Number = 10, Name = Resx.Training },
            new GenericDto { Number = 11, Name = Resx.MaritalStatus },
            new GenericDto { Number = 12, Name = Resx.Gender },
            new GenericDto { Number = 13, Name = Resx.Zones },
            new GenericDto { Number = 14, Name = Resx.Tasks },
            new GenericDto { Number = 15, Name = Resx.OvertimesType },
            new GenericDto { Number = 16, Name = Resx.CityOfWork },
            new GenericDto { Number = 17, Name = "Prova de vida" },
            new GenericDto { Number = 18, Name = Resx.TypeOfDocuments },
            new GenericDto { Number = 19, Name = Resx.ServiceScales },
            new GenericDto { Number = 20, Name = Resx.Movements },
            new GenericDto { Number = 21, Name = Resx.VacationsBooking },
            new GenericDto { Number = 22, Name = Resx.HolidaysNotAllowed }
        };

        // Type 23 is added only when the licence has the automatic scales module; without it the
        // combo lists 22 types.
        if (TimeTrackLogic.fLicence.ModuleAutomaticScales)
        {
            items.Add(new GenericDto { Number = 23, Name = Resx.AutomaticScales });
        }

        // Sorting uses the localized names, so the order can differ between languages.
        ASPxComboBoxAction.DataSource = items.OrderBy(x => x.Name).ToList();

        ASPxComboBoxAction.DataBind();
    }

    /// <summary>
    /// Starts from all enabled employees and, when any department is ticked, keeps only those whose
    /// department id is in the ticked set. Employees without a department are dropped in that case
    /// but kept when nothing is ticked. E.g. with employees in departments A and C plus one without
    /// a department, ticking A and B leaves only the employees in A.
    /// </summary>
    private void RefreshGridView()
    {
        EmployeesDataAssignmentList = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

        var branches = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Department);

        if (branches.Count > 0)
        {
            // A hash set makes each employee's department lookup constant-time instead of a scan
            // over the ticked departments.
            var selectedDepartmentIds = branches.Select(d => d.Id).ToHashSet();
            EmployeesDataAssignmentList = EmployeesDataAssignmentList
                .Where(x => x.Department != null && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                .ToList();
        }

        BindGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    protected void ButtonSync_Click(object sender, EventArgs e)
    {
        // Checks run in order: a type must be chosen, then at least one row selected; each failure
        // shows a warning and returns before anything is stored.
        if (ASPxComboBoxAction.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um tipo para atribuir!", "Warning");
            return;
        }

        // OfType keeps only Guid values, so any other value in the selected keys is dropped before
        // the count check.
        var employeesIds = ASPxGridView1.GetSelectedFieldValues("IdEmployees").OfType<Guid>().ToList();

        if (employeesIds.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // The ids are stored whenever the checks pass, even when the type number matches no case
        // below.
        EmployeesDataAssignmentIdsSelected = employeesIds;

        // Each case registers one startup script, keyed by the function's name, that calls a
        // single client function. E.g. choosing number 5 runs showPanelVacations() on the client.
        // A number outside 1 to 23 reaches the default case and registers nothing.
        switch (Conversions.GetInt(ASPxComboBoxAction.SelectedItem.Value))
        {
            case 1:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelDepartment", "showPanelDepartment();", true);
                break;
            case 2:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelSchedule", "showPanelSchedule();", true);
                break;
            case 3:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelAutomaticInOut", "showPanelAutomaticInOut();", true);
                break;
            case 4:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelLeaders", "showPanelLeaders();", true);
                break;
            case 5:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelVacations", "showPanelVacations();", true);
                break;
            case 6:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelParameters", "showPanelParameters();", true);
                break;
            case 7:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelPackageHours", "showPanelPackageHours();", true);
                break;
            case 8:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelProfessionalCategory", "showPanelProfessionalCategory();", true);
                break;
            case 9:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelCompetences", "showPanelCompetences();", true);
                break;
            case 10:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelTraining", "showPanelTraining();", true);
                break;
            case 11:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelMaritalStatus", "showPanelMaritalStatus();", true);
                break;
            case 12:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelGender", "showPanelGender();", true);
                break;
            case 13:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelZones", "showPanelZones();", true);
                break;
            case 14:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelTasks", "showPanelTasks();", true);
                break;
            case 15:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelEmployeesTypeExtraHours", "showPanelEmployeesTypeExtraHours();", true);
                break;
            case 16:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelWorkCity", "showPanelWorkCity();", true);
                break;
            case 17:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelProofOfLife", "showPanelProofOfLife();", true);
                break;
            case 18:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelDocumentsType", "showPanelDocumentsType();", true);
                break;
            case 19:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelScalesServices", "showPanelScalesServices();", true);
                break;
            case 20:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelMovements", "showPanelMovements();", true);
                break;
            case 21:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelVacationsCreate", "showPanelVacationsCreate();", true);
                break;
            case 22:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelVacationsNotAllowed", "showPanelVacationsNotAllowed();", true);
                break;
            case 23:
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanelAiSchedule", "showPanelAiSchedule();", true);
                break;
            default:
                break;
        }
    }
}
