/*
 * Shows one employee's task movements for a chosen month as a grid with one row per day and up to
 * ten "time - task" cells, and opens client-side panels to add or edit entries. Page_Load checks
 * access and fills the year and month combos. On first load it picks the employee and period from
 * the user's own record, the stored selection or the query string, and otherwise from the tree and
 * combos. LoadData builds the table and stores it along with the chosen employee, year and month.
 * Later postbacks and callbacks rebind that stored table. The New and edit handlers resolve the
 * employee the same way, set the panel properties and register a startup script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using track.domain.Entities;
using track.infrastructure.logging;
using System.Web.UI.WebControls;
using track.domain;
using track.application.Dtos;
using track.application.Logic;
using track.resources.Resources.Localization;
using DevExpress.Web;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Drawing;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using System.Collections.Generic;
using track.infrastructure.export;
using Resources = track.resources.Resources;

public partial class TaskManagement_TaskManagementMovements : BasePageExtended
{

    /// <summary>
    /// Default header text for the markup; loadLanguageResources replaces it with the localized
    /// resource on every request.
    /// </summary>
    protected string textMoviments = "Movimentos";

    protected void Page_Load(object sender, EventArgs e)
    {
        // The first argument is the movement-update function id and the second the licence flag,
        // which is null when the logic object or licence is missing; a failed check ends the load
        // before anything is bound.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdate, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();

        // Set on every request, postbacks included.
        EditTask = true;

        if (!IsCallback && !IsPostBack) // first time load
        {
            AddViewPageAudit("EditMovements", "");
            // The New button is hidden only when the user lacks the separate add-movement
            // function, checked here on first load.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateAddMoviment))
            {
                ASPxButtonNew.Visible = false;
            }

            // Clear the cached table so a fresh visit never shows another employee's month.
            dtTaskManagementMovements = null;
            // These defaults are used only by the query-string branch; missing parameters leave
            // the employee as "0" and the year and month as 0.
            string emp = "0";
            int month = 0, year = 0;

            if (Request.QueryString["emp"] != null)
                emp = Request.QueryString["emp"].ToString();
            // Convert.ToInt32 throws on non-numeric text, and this part of Page_Load has no catch
            // around it.
            if (Request.QueryString["month"] != null)
                month = Convert.ToInt32(Request.QueryString["month"]);
            if (Request.QueryString["year"] != null)
                year = Convert.ToInt32(Request.QueryString["year"]);

            // Must run before the branches below, because they read the year combo's selected item
            // and the month index that this fills.
            LoadInitialData();

            // Users limited to their own data always see their own month; any selection stored in
            // session or passed in the query string is ignored.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                // These are the combo values LoadInitialData just set, so a restricted user first
                // sees the current year and month.
                int Year = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
                int Month = Convert.ToInt32(ASPxComboBoxMonth.SelectedIndex + 1);
                LoadData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), Year, Month);
            }
            else
            {
                Guid idEmployee;

                // Session selection wins over the query string, so returning to the page restores
                // the last employee, year and month shown.
                if (idEmployeeTaskManagementMovements != null && Guid.TryParse(idEmployeeTaskManagementMovements, out idEmployee))
                {
                    var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList
                        .FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (employee != null)
                    {
                        ASPxComboBoxYear.Value = yearTaskManagementMovements;
                        // Stored month is 1 to 12 while the combo index is 0-based.
                        ASPxComboBoxMonth.SelectedIndex = monthTaskManagementMovements - 1;

                        // Focusing the tree on this employee means later Consult, New and edit
                        // clicks resolve to the same employee.
                        SelectionTree.SetFocusedNode(idEmployee, employee.Name);
                        LoadData(idEmployeeTaskManagementMovements, yearTaskManagementMovements, monthTaskManagementMovements);
                    }
                }
                else if (emp != "0" && Guid.TryParse(emp, out idEmployee))
                {
                    var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList
                       .FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (employee != null)
                    {
                        SelectionTree.SetFocusedNode(idEmployee, employee.Name);
                        // If the query string carries an employee but no year or month, both stay
                        // 0, so the DateTime built in LoadData throws and is only logged, leaving
                        // the grid empty.
                        LoadData(emp, year, month);
                    }
                }
                else
                {
                    // "0" means the employee, year and month are read from the tree and the
                    // combos.
                    LoadData("0", 0, 0);
                }
            }

            // Collapses all detail rows and clears focus so the new grid starts with no row
            // selected.
            ASPxGridView1.DetailRows.CollapseAllRows();
            ASPxGridView1.FocusedRowIndex = -1;
        }
        else
        {
            // Null when nothing has been loaded yet, for example when LoadData returned early
            // because no tree node was focused; the grid is then left unbound.
            if (dtTaskManagementMovements != null)
            {
                ASPxGridView1.DataSource = dtTaskManagementMovements;
                ASPxGridView1.DataBind();
            }
        }
    }

    /// <summary>
    /// Runs on every request, so labels follow the current language even on postbacks.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Movements);
        SetActiveMenuItems("ParentTaskManagement", "TaskManagementMovements");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resources.Localization.Resx.Movements;
        ASPxLabel6.Text = Resources.Localization.Resx.Employee + ":";
        ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";
        ASPxLabelMonth.Text = Resources.Localization.Resx.Month + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxButtonNew.Text = Resources.Localization.Resx.New;
        textMoviments = Resources.Localization.Resx.Movements;
    }

    private void LoadInitialData()
    {
        //Years
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = System.DateTime.Now.Year;

        //Months
        ASPxComboBoxMonth.Items.Clear();
        // Throughout the page, combo index i stands for month i + 1, so the Months list is taken
        // in calendar order starting with January.
        ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);
        ASPxComboBoxMonth.SelectedIndex = System.DateTime.Now.Month - 1;
    }

    protected void ButtonConsult_Click(object sender, EventArgs e)
    {
        // Consult and Recalc both do the same full reload through refreshData.
        refreshData();
    }

    protected void ButtonRecalc_Click(object sender, EventArgs e)
    {
        refreshData();
    }

    /// <summary>
    /// Validates the selection for unrestricted users, refuses future months for users limited to
    /// their own data, then reloads and resets the grid's detail rows and focus.
    /// </summary>
    public void refreshData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == false)
        {
            // The focused tree node can be either a department or an employee; the checks below
            // accept only employee nodes.
            var department = this.SelectionTree.GetFocusedNode();

            if (department == null)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            // A focused node whose id matches a department is rejected, because only employee
            // nodes are valid here.
            if ((TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == department.Id)))
            {
                // Clears the tree's dropdown text so the rejected department no longer shows as
                // the selection.
                SelectionTree.DdNodes.Text = "";
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }
        }

        //Getting data from logged employee
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            int Year = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
            int Month = Convert.ToInt32(ASPxComboBoxMonth.SelectedIndex + 1);
            // For example, choosing March 2030 while the current date is earlier gives 2030-03-01,
            // which is later than now, so the alert is shown.
            DateTime selectedDate = new DateTime(Year, Month, 1);

            // Compared with the 1st of the month, so the current month is allowed and only future
            // months are refused.
            if (DateTime.Now < selectedDate)
            {
                ShowAlertBox(Resources.Localization.Resx.YouCanOnlyViewDataForMonthsAlreadyPassed, "Error");
                return;
            }

            LoadData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),Year,Month);
        }
        else
        {
            // Unrestricted users get no future-month check; LoadData takes the employee from the
            // tree and the period from the combos.
            LoadData("0", 0, 0);
        }
        ASPxGridView1.DetailRows.CollapseAllRows();
        ASPxGridView1.FocusedRowIndex = -1;
    }

    /// <summary>
    /// When Emp is "0" the employee comes from the focused tree node and the period from the
    /// combos; otherwise the arguments are used as given. Any failure is logged and the grid keeps
    /// its previous binding.
    /// </summary>
    private void LoadData(string Emp, int Year, int Month)
    {
        try
        {
            DataTable table = CreateTable();
            // At most ten entries are shown per day; any further entries that day are dropped.
            string[] movs = new string[10];

            string emp = "0";
            int year = 0, month = 0;

            if (Emp == "0")
            {
                var department = this.SelectionTree.GetFocusedNode();

                // Returns before the selection is stored or the grid is touched, so the previous
                // view stays.
                if (department == null)
                    return;

                emp = department.Id.ToString();
                year = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
                month = (ASPxComboBoxMonth.SelectedIndex + 1);
            }
            else
            {
                emp = Emp;
                year = Year;
                month = Month;
            }

            // Kept in session so a later first load can restore this view.
            yearTaskManagementMovements = year;
            monthTaskManagementMovements = month;
            idEmployeeTaskManagementMovements = emp;
            
            DateTime initDate = new DateTime(year, month, 1, 0, 0, 0);
            // The last second of the month, e.g. January 2024 gives 2024-01-31 23:59:59.
            DateTime finishDate = (initDate.AddMonths(1)).AddSeconds(-1);
            // A single query covers the whole month, and each day's entries are picked from it in
            // memory below.
            DataTable movimentsWorkCode = TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(emp, initDate, finishDate);

            // Sets the number of rows, for example 29 for February 2024 and 31 for January.
            int days = DateTime.DaysInMonth(year, month);

            for (int i = 0; i < days; i++)
            {
                // A fresh array for each day keeps the previous day's entries out of this day's
                // unused cells, which stay null.
                movs = new string[10];

                // Uses a per-day window from 00:00:00 to 23:59:59; the result rows keep the order
                // the query returned.
                DataRow[] foundRows = movimentsWorkCode.Select(string.Format("date >= '{0}' AND date <= '{1}'", new DateTime(year, month, i + 1, 0, 0, 0).ToString("yyyy-MM-dd HH:mm:ss"), new DateTime(year, month, (i + 1), 23, 59, 59).ToString("yyyy-MM-dd HH:mm:ss")));
                for (int y = 0; y < foundRows.Length && y < 10; y++)
                {
                    // Cell text is "HH:mm - task", e.g. "08:30 - Support".
                    movs[y] = Convert.ToDateTime(foundRows[y]["date"]).ToString("HH:mm") + " - " + foundRows[y]["taskName"]?.ToString();
                }

                // The values follow CreateTable's column order: the zero-based index as id, then
                // the 1-based day, which the string column stores as text such as "7", then the
                // ten entry cells.
                table.Rows.Add(new object[] {
                                    i,

                                    (i+1), /*day*/
                                    movs[0], movs[1], movs[2], movs[3], movs[4],
                                    movs[5], movs[6], movs[7], movs[8], movs[9],

                            });

            }

            // Stored so postbacks and callbacks can rebind without querying again.
            dtTaskManagementMovements = table;
            ASPxGridView1.DataSource = table;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error loadData TaskManagementMovements: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// The column order must match the object array built in LoadData, because rows are added by
    /// position rather than by name.
    /// </summary>
    private DataTable CreateTable()
    {
        DataTable table = new DataTable();

        table.Columns.Add("id", typeof(int));

        table.Columns.Add("day", typeof(string));
        table.Columns.Add("mov1", typeof(string));
        table.Columns.Add("mov2", typeof(string));
        table.Columns.Add("mov3", typeof(string));
        table.Columns.Add("mov4", typeof(string));
        table.Columns.Add("mov5", typeof(string));
        table.Columns.Add("mov6", typeof(string));
        table.Columns.Add("mov7", typeof(string));
        table.Columns.Add("mov8", typeof(string));
        table.Columns.Add("mov9", typeof(string));
        table.Columns.Add("mov10", typeof(string));

        return table;
    }

    protected void ASPxComboBoxDepartments_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Rows in this table have no error, holiday or vacation columns, so those flags fall back to
    /// false through the inner catch.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        //Pintar linhas dos feriados e fim-de-semana a lightgray
        //pintar linhas com erro a vermelho

        try
        {
            // Rows without a key value get no styling.
            if (e.KeyValue != null)
            {
                if (e.GetValue("day").ToString() == "Total")
                {
                    for (int i = 0; i < e.Row.Cells.Count; i++)
                    {
                        e.Row.Cells[i].Style.Add("color", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White));
                        e.Row.Cells[i].Style.Add("background-color", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.DarkGray));
                        e.Row.Cells[i].Style.Add("text-align", "center");
                    }
                }
                else
                {
                    int dia = 0;
                    bool haserror = false;
                    bool isHoliday = false;
                    bool hasVacations = false;
                    try
                    {
                        // The day is converted first, so it keeps its value even when a later flag
                        // conversion throws.
                        dia = Convert.ToInt32(e.GetValue("day"));
                        haserror = Convert.ToBoolean(e.GetValue("hasError"));
                        isHoliday = Convert.ToBoolean(e.GetValue("isHoliday"));
                        hasVacations = Convert.ToBoolean(e.GetValue("hasVacations"));
                    }
                    catch (Exception) { }

                    // Only rows with more than two cells are coloured.
                    if (e.Row.Cells.Count > 2)
                    {
                        // The colouring date comes from the combos as they are now, not from the
                        // period the table was built for.
                        int month = Convert.ToInt32(ASPxComboBoxMonth.SelectedIndex + 1);
                        int year = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
                        int days2 = DateTime.DaysInMonth(year, month);

                        // Recomputed from the combos, which may have changed since the data was
                        // bound; this guard avoids an invalid date.
                        if (dia <= days2)
                        {
                            var data = new DateTime(year, month, dia);

                            // Saturday and Sunday are found by comparing the day-of-week name as
                            // text.
                            if (data.DayOfWeek.ToString().Equals("Saturday") || data.DayOfWeek.ToString().Equals("Sunday"))
                            { //Mudar a cor de fundo para os fins-de-semana
                                for (int i = 0; i < e.Row.Cells.Count; i++)
                                {
                                    e.Row.Cells[i].Style.Add("background-color", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.LightGray));
                                }
                            }
                            // Set after the weekend colour for the same style key, so a holiday or
                            // vacation colour replaces the weekend grey.
                            if (isHoliday || hasVacations)
                            { //Mudar a cor de fundo para os feriados 
                                for (int i = 0; i < e.Row.Cells.Count; i++)
                                    e.Row.Cells[i].Style.Add("background-color", "#E6E6E6");
                            }

                            // Applied last, so the error colour overrides the weekend and holiday
                            // colours.
                            if (haserror)
                            { //Mudar a cor para vermelho
                                for (int i = 0; i < e.Row.Cells.Count; i++)
                                    e.Row.Cells[i].Style.Add("background-color", ColorTranslator.ToHtml(System.Windows.Forms.ControlPaint.Light(Color.Red)));
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { AppLog.Log.Error("", ex); }
    }

    protected void ASPxGridView1_PreRender(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Clears the focused row only on the first load; after postbacks the grid keeps
            // whatever row is focused.
            ASPxGridView1.FocusedRowIndex = -1;
        }
    }

    /// <summary>
    /// Resolves the employee with the same checks as refreshData, without clearing the tree text,
    /// then opens the client panel for a new entry.
    /// </summary>
    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        try
        {
            var idEmployee = Guid.Empty;
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                idEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
            } else
            {
                var department = this.SelectionTree.GetFocusedNode();
                if(department == null)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }
                if ((TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == department.Id)))
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }

                idEmployee = department.Id;
            }

            // Hands the employee, the date and an empty movement id to the panel opened by
            // showPanelNew.
            IdEmployeeToPanel = idEmployee;
            // A new entry defaults to now, not to the month being viewed.
            DateMovimentToPanel = System.DateTime.Now;
            IdMovimentsToPanel = Guid.Empty;
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", "showPanelNew();", true);

        }
        catch (Exception ex) { AppLog.Log.Error("", ex); }
    }

    protected void ImageButtonEditPanel_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // The command argument is the row's day, as text, or "Total", which is ignored.
            string day = e.CommandArgument.ToString();
            if (day != "Total")
            {
                var idEmployee = Guid.Empty;
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
                {
                    idEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
                } else
                {
                    // Unlike the New button, no department check is made and no alert is shown; a
                    // missing node just returns.
                    var department = this.SelectionTree.GetFocusedNode();
                    if (department == null)
                    {
                        return;
                    }
                    idEmployee = department.Id;
                }

                // Builds e.g. "2024-3-7"; Convert.ToDateTime parses it using the current culture.
                string data = ASPxComboBoxYear.SelectedItem.Value?.ToString() + "-" + (ASPxComboBoxMonth.SelectedIndex + 1).ToString() + "-" + day;

                IdEmployeeToPanel = idEmployee;
                DateMovimentToPanel = Convert.ToDateTime(data);
                // Unlike New, IdMovimentsToPanel is left as it is, and the script called is
                // showPanel instead of showPanelNew.
                ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
            }
        }
        catch (Exception ex) { AppLog.Log.Error("", ex); }

    }
}
