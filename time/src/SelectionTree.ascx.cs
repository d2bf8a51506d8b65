/*
 * Hosts a drop-down whose content is a tree list of TreeDto rows (departments, employees, plate
 * types, plates and other lists) and lets a page pick nodes either by multi-select checkboxes or
 * by a single focused node. On the first request OnInit configures the mode, binds the rows chosen
 * by Type and restores the stored employee selection. Page_Load redoes the configuration and
 * binding on postbacks, and Page_PreRender registers the client script that copies picked names
 * into the drop-down text. Several row lists are built on first use and kept on the
 * EmployeeDetails object read from the session, so later requests reuse them. Pages push a
 * selection in through the Set methods and read it back through the Get methods, which turn
 * selected nodes into ids, quoted id strings or report rows.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Data;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.resources.Resources.Localization;
using TimeLogic;

public class SelectionTree : System.Web.UI.UserControl
{
    /// <summary>
    /// The drop-down declared in markup. The tree is looked up inside it by the ID "TreeDeps", and
    /// when that lookup fails both setup paths return before touching anything.
    /// </summary>
    protected DevExpress.Web.ASPxDropDownEdit ddNodes;

    #region Properties

    /// <summary>
    /// Picks the row list in SetTreeDataSource. RemovalsCanteen skips binding in this control
    /// altogether. A value with no case in the switch leaves DataSource as it was, though DataBind
    /// still runs.
    /// </summary>
    public TreeType Type { get; set; }
    /// <summary>
    /// True switches the tree to single focused-node mode: checkbox selection is turned off and the
    /// close-up script reads the focused node instead of the selected ones.
    /// </summary>
    public bool AllowFocusedNode { get; set; } = false;
    public bool TreeFromEmployeesDepartments { get; set; } = false; // para as presencas por exemplo, esta utilizado uma arvore de dep com os funcionarios d esses departamentos apenass. (nada tem a ver com colaboradores no caso de usar o filtro de colaboradores)
    public bool CustomSelection { get; set; } = false; // Para botões fora da caixa dos funcionarios normais para poderem fazer seleção cada um em variaveis diferentes sem se afetar.
    public bool SelectEmployeesFromFilter { get; set; } = true; // Para impedir seleção dos colaboradores caso seja 'False'
    public bool TriggerButtonOnCloseUp { get; set; } = false; // para forçar o botão a fazer consulta assim que se faz determinada seleção
    /// <summary>
    /// Read from the session on every access and null when the session holds no such entry. The
    /// page events check for that; the public methods do not.
    /// </summary>
    public TimeTrack TimeTrackLogic => (TimeTrack)Session["timeTrackLogic"];
    /// <summary>
    /// The three script names are suffixed with the control ID in OnInit, so several instances on
    /// one page get distinct client objects and functions.
    /// </summary>
    protected string ClientInstanceName { get; set; }
    protected string TreeClientInstanceName { get; set; }
    protected string TreeUpdateScript { get; set; }
    /// <summary>
    /// Looked up inside the drop-down on every access rather than cached in a field.
    /// </summary>
    public ASPxTreeList TreeDeps => ddNodes.FindControl("TreeDeps") as ASPxTreeList;

    public DevExpress.Web.ASPxDropDownEdit DdNodes => ddNodes;

    #endregion

    #region Page Events
    /// <summary>
    /// On the first request the tree is configured, bound and given its stored selection here.
    /// Postbacks leave after the name setup and are handled in Page_Load instead.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // Built before the postback check because Page_PreRender and InitializeClientScripts need
        // these names on every request.
        ClientInstanceName = "ddNodes_" + ID;
        TreeClientInstanceName = "TreeDeps_" + ID;
        TreeUpdateScript = "UpdateText_" + ID;

        if (IsPostBack)
            return;
        // If any link in the chain is missing, the tree is left unconfigured and unbound for this
        // request.
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null || TreeDeps == null)
            return;

        // Mode is set before binding, and binding happens before any selection is restored,
        // because CheckInitialSelection looks nodes up by Id among the bound rows.
        ConfigureTreeBehavior();
        if (Type != TreeType.RemovalsCanteen)
            SetTreeDataSource();
        InitializeClientScripts();
        CheckInitialSelection();
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        // The update function's name is suffixed with this control's ID and the handlers are kept
        // in a function scope of their own, so two trees on one page do not overwrite each
        // other's functions.
        string baseScript = $@"
            function {TreeUpdateScript}(value) {{
                {ClientInstanceName}.SetText(value);
            }}
        ";

        // Client ids listed in the app setting get only the update function and no handlers
        // attached. For everyone else the handlers are wrapped in an immediately invoked function,
        // so their helper names stay local.
        if (TimeTrackLogic != null && !IsClientIdInSelectionTreeSkipFocusedNodeUpdateList(TimeTrackLogic.ClientId))
        {
            baseScript += "(function () {";
            // Focused mode updates the text as soon as the focus moves. Selection mode waits 250
            // ms after the last change before reading names: three checkbox clicks within that
            // window reset the timer twice and lead to a single GetSelectedNodeValues call.
            baseScript += AllowFocusedNode ? $@"
                var timeoutId;
        
                function updateTextOnFocus() {{
                    if (typeof {TreeClientInstanceName} !== 'undefined') {{
                        var key = {TreeClientInstanceName}.GetFocusedNodeKey();
                        {TreeClientInstanceName}.GetNodeValues(key, 'name', function(value) {{
                            {ClientInstanceName}.SetText(value);
                        }});
                    }}
                }}

                function delayedUpdateText() {{
                    updateTextOnFocus();
                }}

                function attachEventHandlers() {{
                    if (typeof {TreeClientInstanceName} !== 'undefined') {{
                        {TreeClientInstanceName}.FocusedNodeChanged.RemoveHandler(delayedUpdateText);
                        {TreeClientInstanceName}.FocusedNodeChanged.AddHandler(function(s, e) {{
                            delayedUpdateText();
                        }});
                    }}
                }}
            " : $@"
                var timeoutId;

                function updateTextOnSelection() {{
                    if (typeof {TreeClientInstanceName} !== 'undefined') {{
                        {TreeClientInstanceName}.GetSelectedNodeValues('name', function(value) {{
                            {ClientInstanceName}.SetText(value);
                        }});
                    }}
                }}

                function delayedUpdateText() {{
                    if (timeoutId) {{
                        clearTimeout(timeoutId);
                    }}
                    timeoutId = setTimeout(updateTextOnSelection, 250);
                }}

                function attachEventHandlers() {{
                    if (typeof {TreeClientInstanceName} !== 'undefined') {{
                        {TreeClientInstanceName}.SelectionChanged.RemoveHandler(delayedUpdateText);
                        {TreeClientInstanceName}.SelectionChanged.AddHandler(function(s, e) {{
                            delayedUpdateText();
                        }});
                    }}
                }}
            ";

            // Anexa eventos após findish load
            baseScript += $@"
                // Garante que os eventos sejam reaplicados após postbacks
                document.addEventListener('DOMContentLoaded', function () {{{{
                    attachEventHandlers();
                }}}});

                // Para AJAX Postbacks do DevExpress
                Sys.WebForms.PageRequestManager.getInstance().add_endRequest(function () {{{{
                    attachEventHandlers();
                }}}});
            ";
            baseScript += "})();";
        }

        // Registered on every request, as the drop-down's CloseUp calls the update function after
        // a postback too; the handlers are attached on DOMContentLoaded and on every
        // PageRequestManager endRequest.
        ScriptManager.RegisterStartupScript(this, GetType(), "TreeUpdateScript_" + ID, baseScript, true);
    }

    /// <summary>
    /// The postback counterpart of OnInit. It does not call CheckInitialSelection, so the stored
    /// list's UnselectAll and reselect do not replace the selection the tree holds for this
    /// postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
            return;
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null || TreeDeps == null)
            return;

        ConfigureTreeBehavior();
        if (Type != TreeType.RemovalsCanteen)
            SetTreeDataSource();
        InitializeClientScripts();
    }

    #endregion

    #region Tree Setup Methods

    /// <summary>
    /// Gives the client objects their per-instance names and sets the CloseUp handler. On close the
    /// handler fetches the focused node's name (focused mode) or the selected names and passes them
    /// to the update function. When TriggerButtonOnCloseUp is set, it also clicks a client object
    /// named ASPxButtonConsult, which must then exist on the page.
    /// </summary>
    private void InitializeClientScripts()
    {
        DdNodes.ClientInstanceName = ClientInstanceName;
        TreeDeps.ClientInstanceName = TreeClientInstanceName;

        ddNodes.ClientSideEvents.CloseUp = AllowFocusedNode
            ? $"function(s, e) {{ var key = {TreeClientInstanceName}.GetFocusedNodeKey(); {TreeClientInstanceName}.GetNodeValues(key, 'name', {TreeUpdateScript}); {(TriggerButtonOnCloseUp ? "ASPxButtonConsult.DoClick();" : "")} }}"
            : $"function(s, e) {{ {TreeClientInstanceName}.GetSelectedNodeValues('name', {TreeUpdateScript}); {(TriggerButtonOnCloseUp ? "ASPxButtonConsult.DoClick();" : "")} }}";
    }

    /// <summary>
    /// The two modes are mutually exclusive: focused mode disables selection entirely. Selection
    /// mode is recursive, so checking a parent node also checks its child nodes.
    /// </summary>
    private void ConfigureTreeBehavior()
    {
        TreeDeps.SettingsBehavior.AllowFocusedNode = AllowFocusedNode;
        TreeDeps.SettingsSelection.AllowSelectAll = !AllowFocusedNode;
        TreeDeps.SettingsSelection.Enabled = !AllowFocusedNode;
        TreeDeps.SettingsSelection.Recursive = !AllowFocusedNode;
    }

    /// <summary>
    /// The first four types bind lists already held on EmployeeDetails. The others go through
    /// getters that build their list on first use.
    /// </summary>
    private void SetTreeDataSource()
    {
        switch (Type)
        {
            case TreeType.DepartmentsAll: TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsList; break;
            case TreeType.DepartmentsEmployees: TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesList; break;
            case TreeType.CostCenter: TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeCostCenterList; break;
            case TreeType.CostCenterTask: TreeDeps.DataSource = TimeTrackLogic.Logic.EmployeeDetails.TreeCostCenterTasksList; break;
            case TreeType.WarningsEmployees: TreeDeps.DataSource = GetWarningsEmployeesDataSource(); break;
            case TreeType.SectorsMovements: TreeDeps.DataSource = GetSectorsMovementsDataSource(); break;
            case TreeType.CanteenPlatesType: TreeDeps.DataSource = GetCanteenPlatesTypeDataSource(); break;
            case TreeType.CanteenPlates: TreeDeps.DataSource = GetCanteenPlatesDataSource(); break;
            case TreeType.DepartmentsEmployeesAll: TreeDeps.DataSource = GetDepartmentsEmployeesAllDataSource(); break;
            case TreeType.DepartmentsEmployeesOfTheDepartment: TreeDeps.DataSource = GetDepartmentsEmployeesOfTheDepartmentDataSource(); break;
        }

        TreeDeps.DataBind();
    }

    #endregion

    #region Data Source Methods

    /// <summary>
    /// When the parameter allows warnings to everyone, the full departments-and-employees tree is
    /// used and built if still missing; otherwise the regular departments-employees list is used.
    /// </summary>
    private List<TreeDto> GetWarningsEmployeesDataSource()
    {
        if (TimeTrackLogic.Logic.Parameters.ParametersDto.AllowToSendWarningsToAll)
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesAllList == null)
                InitializeTreeDepartmentEmployeesAll();
            return TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesAllList;
        }
        return TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesList;
    }

    /// <summary>
    /// This getter and the ones below share one pattern: null means the list was never built, so it
    /// is built once and stored on EmployeeDetails. An empty list counts as built and is reused as
    /// is.
    /// </summary>
    private List<TreeDto> GetSectorsMovementsDataSource()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.TreeSectorsMovementsList == null)
            InitializeSectorsMovementsDataSource();
        return TimeTrackLogic.Logic.EmployeeDetails.TreeSectorsMovementsList;
    }

    private List<TreeDto> GetCanteenPlatesTypeDataSource()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.TreeCanteenPlatesTypeList == null)
            InitializeCanteenPlatesTypeDataSource();
        return TimeTrackLogic.Logic.EmployeeDetails.TreeCanteenPlatesTypeList;
    }

    private List<TreeDto> GetCanteenPlatesDataSource()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.TreeCanteenPlatesList == null)
            InitializeCanteenPlatesDataSource();
        return TimeTrackLogic.Logic.EmployeeDetails.TreeCanteenPlatesList;
    }

    private List<TreeDto> GetDepartmentsEmployeesAllDataSource()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesAllList == null)
            InitializeTreeDepartmentEmployeesAll();
        return TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesAllList;
    }

    private List<TreeDto> GetDepartmentsEmployeesOfTheDepartmentDataSource()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesOfTheDepartmentList == null)
            InitializeEmployeesOfTheDepartment();
        return TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesOfTheDepartmentList;
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Builds one flat list that the tree turns into a hierarchy through FatherId. A root row
    /// carries the fixed department id and shows the company name, or the generic "all" label when
    /// that name is empty. Departments hang from their IdFather, and employees hang from their own
    /// department id with FatherName filled, which GetSelectedNodesReport later copies into
    /// DepartmentName. Each employee must have a non-null Department.
    /// </summary>
    private void InitializeTreeDepartmentEmployeesAll()
    {
        var employees = TimeTrackLogic.Logic.UserService.GetEmployeeListDtoByUser(AppIdentifiers.idUsers, true, false, AppIdentifiers.idEmployee);
        List<TreeDto> departments = new List<TreeDto>()
        {
            new TreeDto
            {
                Id = AppIdentifiers.idDepartment,
                FatherId = null,
                Number = "",
                Name = string.IsNullOrEmpty(TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName) ? Resx.AllM : TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName,
                Type = TreeChildType.Department
            }
        };
        foreach (var data in TimeTrackLogic.Logic.EmployeeDetails.DepartmentList)
        {
            // The root row was added by hand, so the matching department is skipped to avoid two
            // rows with the same Id.
            if (data.IdDepartment == AppIdentifiers.idDepartment)
                continue;

            departments.Add(new TreeDto
            {
                Id = data.IdDepartment,
                FatherId = data.IdFather,
                Number = data.Code,
                Name = data.Name,
                Type = TreeChildType.Department
            });
        }
        foreach (var data in employees)
        {
            departments.Add(new TreeDto
            {
                Id = data.IdEmployees,
                FatherId = data.Department.IdDepartment,
                Number = data.Number.ToString(),
                Name = data.Name,
                Type = TreeChildType.Employee,
                RhNumber = data.RhEmployeeNumber,
                FatherName = data.Department.Name
            });
        }

        TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesAllList = departments;
    }

    /// <summary>
    /// Builds the same root, department and employee shape, but the employees come from the
    /// repository filtered by role. Admins leave both filters at their empty defaults. Roles
    /// limited to their own data pass only their employee id. Every other role passes the ids of
    /// the departments in its DepartmentList.
    /// </summary>
    private void InitializeSectorsMovementsDataSource()
    {
        List<Guid> idDepartment = new List<Guid>();
        Guid idEmployees = Guid.Empty;

        // Verifica as permissões do papel
        if (!TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                idEmployees = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
            else
                idDepartment = TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Select(x => x.IdDepartment).ToList();
        }

        // Usa o repositorio para obter os employees por setor dos funcionarios acima conforme permissões do papel.
        var employees = TimeTrackLogic.Logic.EmployeeRepository.GetEmployeesBySectorAvailable(idDepartment, idEmployees);

        List<TreeDto> departments = new List<TreeDto>()
        {
            new TreeDto
            {
                Id = AppIdentifiers.idDepartment,
                FatherId = null,
                Number = "",
                Name = Resx.AllM,
                Type = TreeChildType.Department
            }
        };

        foreach (var data in TimeTrackLogic.Logic.EmployeeDetails.DepartmentList)
        {
            if (data.IdDepartment == AppIdentifiers.idDepartment)
                continue;

            departments.Add(new TreeDto
            {
                Id = data.IdDepartment,
                FatherId = data.IdFather,
                Number = data.Code,
                Name = data.Name,
                Type = TreeChildType.Department
            });
        }

        // These rows take FatherId straight from the employee's IdDepartment and an empty
        // FatherName, so report rows built from this tree have an empty DepartmentName.
        foreach (var data in employees)
        {
            departments.Add(new TreeDto
            {
                Id = data.IdEmployees,
                FatherId = data.IdDepartment,
                Number = data.Number.ToString(),
                Name = data.Name,
                Type = TreeChildType.Employee,
                RhNumber = data.RhEmployeeNumber,
                FatherName = String.Empty
            });
        }

        TimeTrackLogic.Logic.EmployeeDetails.TreeSectorsMovementsList = departments;
    }

    /// <summary>
    /// Two-level shape for plate types: a root row with the fixed plate-type id, then each other
    /// type under its IdFather. Number stays empty for every row.
    /// </summary>
    private void InitializeCanteenPlatesTypeDataSource()
    {
        List<CanteenPlateTypeDto> types = TimeTrackLogic.Logic.CrudService.GetAll<CanteenPlateTypeDto>().ToList();

        List<TreeDto> families = new List<TreeDto>()
        {
            new TreeDto
            {
                Id = AppIdentifiers.idCanteenPlatesType,
                FatherId = null,
                Number = "",
                Name = Resx.AllM,
                Type = TreeChildType.CanteenPlateType
            }
        };

        foreach (CanteenPlateTypeDto type in types)
        {
            if (type.Id == AppIdentifiers.idCanteenPlatesType)
                continue;

            families.Add(new TreeDto
            {
                Id = type.Id,
                FatherId = type.IdFather,
                Number = "",
                Name = type.Name,
                Type = TreeChildType.CanteenPlateType
            });
        }

        TimeTrackLogic.Logic.EmployeeDetails.TreeCanteenPlatesTypeList = families;
    }

    /// <summary>
    /// Same type hierarchy as the plate-types tree, with each plate added as a leaf under its
    /// IdCanteenPlatesType. The type rows come first in the list and the plates are appended after
    /// them.
    /// </summary>
    private void InitializeCanteenPlatesDataSource()
    {
        List<CanteenPlateTypeDto> platesType = TimeTrackLogic.Logic.CrudService.GetAll<CanteenPlateTypeDto>().ToList();
        List<CanteenPlateDto> plates = TimeTrackLogic.Logic.CrudService.GetAll<CanteenPlateDto>().ToList();

        List<TreeDto> list = new List<TreeDto>()
        {
            new TreeDto
            {
                Id = AppIdentifiers.idCanteenPlatesType,
                FatherId = null,
                Number = "",
                Name = Resx.AllM,
                Type = TreeChildType.CanteenPlateType
            }
        };

        foreach (CanteenPlateTypeDto type in platesType)
        {
            if (type.Id == AppIdentifiers.idCanteenPlatesType)
                continue;

            list.Add(new TreeDto
            {
                Id = type.Id,
                FatherId = type.IdFather,
                Number = "",
                Name = type.Name,
                Type = TreeChildType.CanteenPlateType
            });
        }

        foreach (CanteenPlateDto plate in plates)
        {
            list.Add(new TreeDto
            {
                Id = plate.Id,
                FatherId = plate.IdCanteenPlatesType,
                Number = "",
                Name = plate.Name,
                Type = TreeChildType.CanteenPlate
            });
        }

        TimeTrackLogic.Logic.EmployeeDetails.TreeCanteenPlatesList = list;
    }

    /// <summary>
    /// Builds a two-level tree with no department rows below the root. The root takes the current
    /// employee's department id, and every employee is attached directly to it. Admins get the
    /// enabled-employee list. Other roles get the employees of the departments returned by
    /// GetDepartmentAndChildrenIds.
    /// </summary>
    private void InitializeEmployeesOfTheDepartment()
    {
        List<TreeDto> data = new List<TreeDto>()
        {
            new TreeDto
            {
                // O id do departament do colaborador atual
                Id = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdDepartment,
                FatherId = null,
                Number = "",
                Name = Resx.AllM,
                Type = TreeChildType.Department
            }
        };

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
        {
            foreach (EmployeeAggregateDto employee in TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList)
            {
                data.Add(new TreeDto
                {
                    Id = employee.IdEmployees,
                    FatherId = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdDepartment,
                    Number = employee.Number.ToString(),
                    Name = employee.Name,
                    Type = TreeChildType.Employee
                });
            }
        }
        else
        {
            var permissionIdDepList = TimeTrackLogic.Logic.EmployeeDetails.GetDepartmentAndChildrenIds();
            List<EmployeeAggregateDto> employees = TimeTrackLogic.Logic.EmployeeRepository.GetEmployeeAggregateDtoByDepartments(permissionIdDepList);

            foreach (var employee in employees)
            {
                data.Add(new TreeDto
                {
                    Id = employee.IdEmployees,
                    FatherId = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdDepartment,
                    Number = employee.Number.ToString(),
                    Name = employee.Name,
                    Type = TreeChildType.Employee
                });
            }
        }

        TimeTrackLogic.Logic.EmployeeDetails.TreeDepartmentsEmployeesOfTheDepartmentList = data;
    }

    /// <summary>
    /// Only the multi-select DepartmentsEmployees tree restores a stored selection; other types and
    /// focused mode start empty.
    /// </summary>
    private void CheckInitialSelection()
    {
        if (!AllowFocusedNode && Type == TreeType.DepartmentsEmployees)
        {
            CheckSelectedEmployeesTree();
        }
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Clears the tree, then reselects the shared stored list only for the default employee tree:
    /// not the departments variant, not a custom selection, and only with filter selection enabled.
    /// The drop-down text is built from the stored TreeDto names. When the conditions fail, the
    /// text becomes empty.
    /// </summary>
    public void CheckSelectedEmployeesTree()
    {
        TreeDeps.UnselectAll(false);
        List<string> textList = new List<string>();
        if (!TreeFromEmployeesDepartments && !CustomSelection && SelectEmployeesFromFilter && TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSelectedList != null) // !TreeFromEmployeesDepartments && !CustomSelection - Tem a ver com a arvore especifica de presenças e afins, onde apenas podemos seleccionar departamentos
            textList = SetSelectedNodesFromList(TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSelectedList);
        ddNodes.Text = string.Join(", ", textList);
    }

    /// <summary>
    /// The text is made of the names SetSelectedNode returns, so it reflects the rows found in the
    /// tree rather than the DTOs passed in.
    /// </summary>
    public void SetTreeFromZoneTaskManagement(List<ZoneTaskManagementDto> costCenters)
    {
        TreeDeps.UnselectAll(false);
        List<string> textList = new List<string>();
        foreach (var taskManagementCostCenter in costCenters)
        {
            textList.Add(SetSelectedNode(taskManagementCostCenter.IdTaskManagement));
        }
        ddNodes.Text = string.Join(", ", textList);
    }

    /// <summary>
    /// The text here comes from the names passed in, whether or not each id was found in the tree.
    /// </summary>
    public void SetTreeFromEmployeesCostCenter(List<CostCenterDto> costCenters)
    {
        TreeDeps.UnselectAll(false);
        List<string> textList = new List<string>();
        foreach (var costCenter in costCenters)
        {
            SetSelectedNode(costCenter.IdCostCenter);
            textList.Add(costCenter.Name);
        }
        ddNodes.Text = string.Join(", ", textList);
    }

    public void SetTreeFromEmployeesDepartments(List<DepartmentDto> departments)
    {
        TreeDeps.UnselectAll(false);
        List<string> textList = new List<string>();
        foreach (var department in departments)
        {
            SetSelectedNode(department.IdDepartment);
            // The root department id shows the company name from parameters instead of the DTO's
            // own name.
            textList.Add(department.IdDepartment == AppIdentifiers.idDepartment ? TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName : department.Name);
        }
        ddNodes.Text = string.Join(", ", textList);
    }

    /// <summary>
    /// The table must have "idDepartment" and "name" columns. Each id value must parse as a Guid,
    /// or Guid.Parse throws a FormatException partway through the rows.
    /// </summary>
    public void SetTreeFromEmployeesDepartments(DataTable dtUserDepartment)
    {
        TreeDeps.UnselectAll(false);
        List<string> textList = GetSelectedNodesFromDataTable(dtUserDepartment, "idDepartment", "name");
        ddNodes.Text = string.Join(", ", textList);
    }

    /// <summary>
    /// Used by pages with CustomSelection, which keep their own list; the shared
    /// TreeEmployeesSelectedList is not read or written here.
    /// </summary>
    public void SetCustomSelection(List<TreeDto> treeCustomEmployeesSelectedList)
    {
        TreeDeps.UnselectAll(false);
        List<string> textList = SetSelectedNodesFromList(treeCustomEmployeesSelectedList);
        ddNodes.Text = string.Join(", ", textList);
    }

    private List<string> GetSelectedNodesFromDataTable(DataTable table, string idColumn, string nameColumn)
    {
        List<string> textList = new List<string>();
        foreach (DataRow row in table.Rows)
        {
            SetSelectedNode(Guid.Parse(row[idColumn].ToString()));
            textList.Add(row[nameColumn].ToString());
        }

        return textList;
    }

    /// <summary>
    /// Unlike the other setters, this one does not clear the previous selection first, so the ids
    /// passed in are added to whatever is already selected. Ids with no node are left out of the
    /// text: for ids [A, X] where X is not in the tree, the text becomes just A's name.
    /// </summary>
    public void SetSelectedNodesFromList(List<Guid> list)
    {
        List<string> textList = new List<string>();
        foreach (Guid guid in list)
        {
            string name = SetSelectedNode(guid);
            if (!string.IsNullOrEmpty(name))
                textList.Add(name);
        }
        ddNodes.Text = string.Join(", ", textList);
    }

    /// <summary>
    /// Selects each row by Id and collects the DTO names in order, so the result has one name per
    /// input row whether or not its node was found.
    /// </summary>
    private List<string> SetSelectedNodesFromList(List<TreeDto> list)
    {
        List<string> textList = new List<string>();
        foreach (TreeDto guid in list)
        {
            SetSelectedNode(guid.Id);
            textList.Add(guid.Name);
        }

        return textList;
    }

    /// <summary>
    /// Server-side handler that stores the selection back into session state, for the default
    /// employee tree only. It replaces the list with every currently selected node's TreeDto,
    /// departments and employees alike. CheckSelectedEmployeesTree reads that list later.
    /// </summary>
    protected void ddNodes_TextChanged(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            return;
        if (Type == TreeType.DepartmentsEmployees && !TreeFromEmployeesDepartments && !AllowFocusedNode && !CustomSelection) // !TreeFromEmployeesDepartments && !AllowFocusedNode && !CustomSelection - Tem a ver com a arvore especifica de presenças e afins, onde apenas podemos seleccionar departamentos
        {
            TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSelectedList = new List<TreeDto>();
            foreach (TreeListNode item in TreeDeps.GetSelectedNodes())
            {
                TimeTrackLogic.Logic.EmployeeDetails.TreeEmployeesSelectedList.Add((TreeDto)item.DataItem);
            }
        }
    }

    /// <summary>
    /// Focuses the node and shows its name. An unknown id leaves both the focus and the text
    /// unchanged.
    /// </summary>
    public void SetFocusedNode(Guid id)
    {
        TreeListNode node = TreeDeps.FindNodeByFieldValue("Id", id);

        if (node != null)
        {
            node.Focus();
            ddNodes.Text = ((TreeDto)TreeDeps.FocusedNode.DataItem).Name;
        }
    }

    /// <summary>
    /// Sets the text to the given name even when no node has that id, in which case the focus is
    /// left unchanged.
    /// </summary>
    public void SetFocusedNode(Guid id, string name)
    {
        TreeListNode node = TreeDeps.FindNodeByFieldValue("Id", id);

        node?.Focus();
        ddNodes.Text = name;
    }

    /// <summary>
    /// Shared by the setters: marks the node with a matching "Id" field as selected and returns its
    /// name, or an empty string when no node matches.
    /// </summary>
    public string SetSelectedNode(Guid id)
    {
        TreeListNode node = TreeDeps.FindNodeByFieldValue("Id", id);

        if (node != null)
        {
            node.Selected = true;
            return ((TreeDto)node.DataItem).Name;
        }

        return String.Empty;
    }

    /// <summary>
    /// Returns null when nothing is focused, for example when the tree is in selection mode.
    /// </summary>
    public TreeDto GetFocusedNode()
    {
        if (TreeDeps.FocusedNode == null)
            return null;

        return (TreeDto)TreeDeps.FocusedNode.DataItem;
    }

    /// <summary>
    /// Roles limited to their own data get EmployeeDetails.IdEmployeeList regardless of the tree;
    /// every other role gets the selected employee nodes.
    /// </summary>
    public List<Guid> GetSelectedEmployeesByRole()
    {
        return TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool
            ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList
            : GetSelectedNodes(TreeChildType.Employee);
    }

    /// <summary>
    /// Returns all the selected employees in the tree
    /// </summary>
    /// <returns></returns>
    public List<Guid> GetSelectedEmployees()
    {
        return GetSelectedNodes(TreeChildType.Employee);
    }

    /// <summary>
    /// Returns all the selected departments in the tree
    /// </summary>
    /// <returns></returns>
    public List<Guid> GetSelectedDepartments()
    {
        return GetSelectedNodes(TreeChildType.Department);
    }

    /// <summary>
    /// Returns all the selected nodes in the tree
    /// </summary>
    /// <returns></returns>
    public List<Guid> GetSelectedNodes(TreeChildType? type = null)
    {
        // A null type returns the ids of all selected nodes. Nodes whose DataItem is not a TreeDto
        // are dropped rather than failing.
        return TreeDeps.GetSelectedNodes()
            .Select(node => node.DataItem as TreeDto)
            .Where(x => x != null && (type == null || x.Type == type))
            .Select(x => x.Id)
            .ToList();
    }

    /// <summary>
    /// Returns all the selected employees in the tree
    /// </summary>
    /// <returns></returns>
    public List<EmployeeReportDto> GetSelectedNodesReportByRole()
    {
        // Roles limited to their own data get a single row describing the current employee, built
        // from EmployeeDetails and not from the tree.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            return new List<EmployeeReportDto>
            {
                new EmployeeReportDto
                {
                    DepartmentName = TimeTrackLogic.Logic.EmployeeDetails.Department.Name,
                    IdDepartment = TimeTrackLogic.Logic.EmployeeDetails.Department.IdDepartment,
                    IdEmployees = TimeTrackLogic.Logic.EmployeeDetails.IdEmployee,
                    Name = TimeTrackLogic.Logic.EmployeeDetails.Employee.Name,
                    Number = TimeTrackLogic.Logic.EmployeeDetails.Employee.Number,
                    RhEmployeeNumber = TimeTrackLogic.Logic.EmployeeDetails.Employee.RhEmployeeNumber
                }
            };
        }

        return GetSelectedNodesReport();
    }

    /// <summary>
    /// Returns all the selected employees in the tree
    /// </summary>
    /// <returns></returns>
    public List<EmployeeReportDto> GetSelectedNodesReport()
    {
        // Number is parsed back from the row's string: "0123" gives 123 and "" or other
        // non-numeric text gives 0. A missing FatherId falls back to the root department id.
        // Employee rows from the sectors tree carry an empty FatherName, so their DepartmentName
        // is empty.
        return TreeDeps.GetSelectedNodes()
            .Select(node => (TreeDto)node.DataItem)
            .Where(treeDto => treeDto.Type == TreeChildType.Employee)
            .Select(treeDto => new EmployeeReportDto
            {
                IdEmployees = treeDto.Id,
                Number = int.TryParse(treeDto.Number, out int number) ? number : 0,
                Name = treeDto.Name,
                RhEmployeeNumber = treeDto.RhNumber,
                DepartmentName = treeDto.FatherName,
                IdDepartment = treeDto.FatherId ?? AppIdentifiers.idDepartment
            })
            .ToList();
    }

    /// <summary>
    /// Returns all the selected employees in the tree
    /// </summary>
    /// <returns></returns>
    public string GetSelectedIdEmployeesList()
    {
        // Produces single-quoted ids joined by ", ", e.g. 'id1', 'id2', and an empty string when
        // no employee node is selected.
        return string.Join(", ", TreeDeps.GetSelectedNodes()
            .Select(node => node.DataItem as TreeDto)
            .Where(x => x != null && x.Type == TreeChildType.Employee)
            .Select(x => $"'{x.Id}'")
        );
    }

    /// <summary>
    /// Returns true when clientId is present in AppSettings "SelectionTreeSkipFocusedNodeUpdateClientIds" (';' separated, trim).
    /// </summary>
    private static bool IsClientIdInSelectionTreeSkipFocusedNodeUpdateList(string clientId)
    {
        // A blank client id or a blank setting means no match. Otherwise the value is split on ';'
        // with empty parts removed, and each part is trimmed: "A; b ;;C" yields A, b and C, so a
        // client id of "B" matches, since the comparison ignores case.
        if (string.IsNullOrWhiteSpace(clientId))
            return false;
        var raw = ConfigurationManager.AppSettings["SelectionTreeSkipFocusedNodeUpdateClientIds"];
        if (string.IsNullOrWhiteSpace(raw))
            return false;
        return raw.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(id => id.Trim())
            .Any(configuredClientId => string.Equals(configuredClientId, clientId, StringComparison.OrdinalIgnoreCase));
    }

    #endregion
}
