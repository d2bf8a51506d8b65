/*
 * Lists telework movements for a date range, either for the logged-in employee alone or for
 * employees picked in a department tree. On the first request, LoadInitialData hides the tree for
 * users limited to their own data, restores the saved filter dates and binds an initial query.
 * RefreshData then runs at once when the user is limited or a department filter is already set,
 * and later requests rebind the stored table. RefreshData checks the range and selection, saves
 * the dates as filters, queries and binds, and edit links pass a movement id on to the pictures
 * page.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Linq;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class Telework_ListMovementsTelework : BasePageExtended
{
    #region Eventos da pagina
    /// <summary>
    /// Default label text, replaced by the localized value in loadLanguageResources on each
    /// request.
    /// </summary>
    protected string textMoviments = "Movimentos";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Verificamos o acesso a esta página
        bool? idModule = TimeTrackLogic?.fLicence?.ModuleTelework;

        if (!ValidateUserAccess(null, idModule))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            // Escrevemos os dados de auditoria nas trilhas
            AddViewPageAudit("Telework", "");

            LoadInitialData();

            // The initial query is replaced straight away for users limited to their own data, or
            // when a department filter is already chosen; otherwise it stays until the user
            // consults.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || idDepartmentFilterSelected != null)
                RefreshData();
        }
        else
        {
            // Postbacks and callbacks rebind the table from the last query so the grid keeps its
            // rows.
            gridList.DataSource = dtTeleworkMovements;
            gridList.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        // Actualizamos os Breadcrumbs
        UpdateBreadcrumbText(Resx.Telework, Resx.Telework);

        // Definimos a página activa no Menu
        SetActiveMenuItems("ParentTelework", "Telework");
        ConfigureGridResources(gridList);

        PageHeaderLabel.Text = Resx.Telework;
        ASPxButtonConsult.Text = Resx.Consult;
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabelDep.Text = Resx.Department + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";

        textMoviments = Resx.Movements;
    }

    private void LoadInitialData()
    {
        // Users limited to their own data get no department tree or label, since RefreshData uses
        // their own employee id for them.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelDep.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        // Datas indicadas (before the initial query, which reads them)
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        // The initial query below passes AppIdentifiers.idEmployee wrapped in single quotes, the
        // quoted list format RefreshData also builds, and uses the same end-of-day range.
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // Dados Iniciais
        dtTeleworkMovements = TimeTrackLogic.DbMethods.GetTeleworkPictures(string.Format("'{0}'", AppIdentifiers.idEmployee),
                                                                            ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

        // Indicamos os dados a serem apresentados na tabela
        gridList.DataSource = dtTeleworkMovements;
        gridList.DataBind();
    }

    public void PopulateTree(DataRow dr, TreeViewNode pNode, DataTable loggedEmployeeDepartments)
    {
        // Adds under pNode every department whose idFather equals this row's idDepartment, then
        // recurses into each one, so one call for a root builds its whole subtree. Each node's
        // Name holds the department id and its text holds the name.
        DataRow[] children = loggedEmployeeDepartments.Select("idFather = '" + dr["idDepartment"].ToString() + "'");
        foreach (DataRow childDr in children)
        {
            TreeViewNode tnode = new TreeViewNode(childDr["name"].ToString())
            {
                Name = childDr["idDepartment"].ToString()
            };

            // When the node is the remembered filter department, its name goes into the dropdown
            // text so the selection shows after the page reloads.
            if (idDepartmentFilterSelected != null && tnode.Name == idDepartmentFilterSelected)
            {
                SelectionTree.DdNodes.Text = childDr["name"].ToString();
            }

            pNode.Nodes.Add(tnode);
            PopulateTree(childDr, tnode, loggedEmployeeDepartments);
        }
    }

    #endregion Eventos da pagina

    #region Eventos controlos

    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        // Escrevemos os dados de auditoria nas trilhas
        string strMessagePT = string.Format(Shared.Rm_GetString("ConsultContacts", "PT"), Shared.Rm_GetString("Telework", "PT"), SelectionTree.DdNodes.Text);
        string strMessageEN = string.Format(Shared.Rm_GetString("ConsultContacts", "EN"), Shared.Rm_GetString("Telework", "EN"), SelectionTree.DdNodes.Text);
        string strMessageFR = string.Format(Shared.Rm_GetString("ConsultContacts", "FR"), Shared.Rm_GetString("Telework", "FR"), SelectionTree.DdNodes.Text);
        string strMessageES = string.Format(Shared.Rm_GetString("ConsultContacts", "ES"), Shared.Rm_GetString("Telework", "ES"), SelectionTree.DdNodes.Text);

        // The four messages fill the ConsultContacts template in each language with the telework
        // label and the selected tree text. The audit is recorded against the current user before
        // the query runs.
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, strMessagePT, strMessageEN, strMessageFR, strMessageES,
            TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
        RefreshData();
    }

    #endregion Eventos controlos

    #region DataControllers

    private void RefreshData()
    {
        try
        {
            // Validamos se a data de início nao e superior à data de fim
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                // An inverted range stops here with an error, before the filter dates are saved.
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Se for somente para os dados pessoas escolhe o idfuncionário do utilizador caso contrario valida que existe algum id selecionado
            string idEmployeesList = "";
            // The employee list is a quoted id string. Users limited to their own data get their
            // own employee id, others get the tree selection, and an empty selection stops with an
            // error.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                idEmployeesList = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            else
                idEmployeesList = SelectionTree.GetSelectedIdEmployeesList();

            if (idEmployeesList == "")
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }

            // Guardamos as datas de filtros selecionadas
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            // For the query below, the end date is moved to the last second of its day: the date
            // part plus one day minus one second, so an end date at any time becomes 23:59:59 on
            // that day.
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Obtemos os Dados
            dtTeleworkMovements = TimeTrackLogic.DbMethods.GetMovimentsTeleworkIdEmployees(idEmployeesList, ASPxDateEdit1.Date.Date,
                ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

            // Validar que existem dados
            if (dtTeleworkMovements == null || dtTeleworkMovements.Rows.Count == 0)
            {
                // An empty result still reaches the binding below, so the grid is cleared and the
                // user gets an info message.
                ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info", "");
            }

            // Indicamos os dados a serem apresentados na tabela
            gridList.DataSource = dtTeleworkMovements;
            gridList.DataBind();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    #endregion DataControllers

    #region Gestão de Movimentos

    protected void ImageButtonEdit_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Obtemos a identificação do utilizador seleecionado
        string idMove = e.CommandArgument.ToString();

        // The id is stored in idMovementTelework before Response.Redirect ends this response, so
        // it is already set when the pictures page is requested.
        idMovementTelework = idMove;
        Response.Redirect("~/Telework/ListPicturesTelework.aspx");
    }

    #endregion Gestão de Movimentos
}
