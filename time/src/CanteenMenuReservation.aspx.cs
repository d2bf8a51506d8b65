/*
 * Lets a user view, make and cancel canteen reservations for one menu and one week. On the first
 * request, the menu, year, month and week combos are filled, and the week list is built from the
 * selected year and month by LoadWeekArrayListData. RefreshData picks the employee: the signed-in
 * one for data-only roles, or else the employee focused in the selection tree. It then loads that
 * menu's reservations for the chosen week into dtCanteenMenuReservation and the grid. The make and
 * cancel row commands look up their row in that table, pass its rules to a database call, map the
 * result code to an alert and refresh. HtmlRowPrepared shows either the make or the cancel
 * controls per row, depending on its reserved column.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using DevExpress.Web;
using track.application.Dtos.Helpers;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System.Web.UI.WebControls;
using track.domain.Entities;

public partial class CanteenMenuReservation : BasePageExtended
{
    #region Global Variables

        /// <summary>
        /// Text for the cancel confirmation prompt and its two buttons, set on every request by
        /// loadLanguageResources.
        /// </summary>
        public string delete;
        public string yes;
        public string no;

    #endregion

    #region Default

    #region Page Load

    protected void Page_Load(object sender, EventArgs e)
        {
        try
        {
            if (!ValidateUserAccess(module: TimeTrackLogic?.fLicence?.ModuleCanteen))
            {
                return;
            }
            
            loadLanguageResources();

            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("Menu");
                // Cleared on a fresh visit so the grid stays empty until a query is run through
                // RefreshData.
                dtCanteenMenuReservation = null;
                LoadInitData();
            }

            // Rebinding on postbacks gives the grid its rows again before the row commands and row
            // events of the same request run.
            if (IsCallback || IsPostBack)
                {
                if (dtCanteenMenuReservation != null)
                {
                        ASPxGridView1.DataSource = dtCanteenMenuReservation;
                        ASPxGridView1.DataBind();
                }
                }
            }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
        }

    #endregion

    #region Load Resources

    private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Canteen, "Menu");
            SetActiveMenuItems("ParentCanteen", "CanteenMenuReservation");
        ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "Menu";
        delete = "Pretende cancelar o pedido de reserva?";
        yes = Resx.Confirm;
        no = Resx.Cancel;
        }

    private void LoadInitData()
        {
        // Users limited to their own data get no employee tree; RefreshData and the make command
        // then use their own employee id.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelEmployees.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        // Emptied on each fresh visit.
        idsCanteenMenuPlates = "";
        DataTable dtMenu = TimeTrackLogic.DbMethods.GetCanteenMenu("");
        ASPxComboBoxMenu.ValueField = "id";
        ASPxComboBoxMenu.TextField = "name";
        ASPxComboBoxMenu.DataSource = dtMenu;
        ASPxComboBoxMenu.DataBind();

        // Year and month must be set before the weeks are built, since LoadWeekArrayListData reads
        // both selections.
        LoadDataComboBoxYear();

        LoadComboMonth();

        // The week table is created only here and is merely cleared and refilled later, so
        // LoadWeekArrayListData needs this to have run first.
        dtWeeks = new DataTable();
        dtWeeks.Columns.Add("id", typeof(int));
        dtWeeks.Columns.Add("name", typeof(string));
        LoadWeekArrayListData();
    }

    #endregion

    #endregion

    #region Buttons

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
        RefreshData();
    }

    private void RefreshData()
        {
        // The menu is checked before the employee, so a missing menu is reported first.
        if (ASPxComboBoxMenu.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um menu!", "Warning", "");
            return;
        }

        var idEmployees = "";
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            idEmployees = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
        }
        else
        {
            TreeDto tNodeSel = SelectionTree.GetFocusedNode();
            if (tNodeSel == null)
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }

            // A focused node whose id matches a department is rejected, so only an employee node
            // passes.
            var listDepartments = (from q in TimeTrackLogic.Logic.AuxiliarTables.Departments where q.IdDepartment == tNodeSel.Id select q).ToList();
            if (listDepartments.Any())
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }

            idEmployees = tNodeSel.Id.ToString();
        }

        // The week is taken by its position in weeks, not by the week number stored as the combo
        // value, so weeks and the combo rows must stay in the same order.
        WeekDto week = (WeekDto)weeks[Convert.ToInt32(ASPxComboBoxWeek.SelectedIndex)]; 

        dtCanteenMenuReservation = TimeTrackLogic.DbMethods.GetCanteenMenuReservations(ASPxComboBoxMenu.Value.ToString(), idEmployees, week.StartDate, week.EndDate);
        ASPxGridView1.DataSource = dtCanteenMenuReservation;
        ASPxGridView1.DataBind();
    }

    #endregion
    
    #region Month and Year ComboBox events

    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
        // Changing the month rebuilds the week list and reselects a week; the grid is not reloaded
        // until Consult is pressed.
        LoadWeekArrayListData();
    }

    private void LoadComboMonth()
        {
        if (TimeTrackLogic.Logic.Parameters.Months.Count != 0)
            {
            ASPxComboBoxMonth.Items.Clear();
            ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);
            // Selects the current month by position, which assumes Months runs January to
            // December; LoadWeekArrayListData converts back with SelectedIndex + 1.
            ASPxComboBoxMonth.SelectedIndex = (DateTime.Now.Month - 1);
        }
    }

    private void LoadWeekArrayListData()
        {
        dtWeeks.Rows.Clear();
        int month = ASPxComboBoxMonth.SelectedIndex + 1;
        // The year list starts at last year, so indexes 0, 1 and 2 give last, this and next year.
        // With current year N and index 1, the result is N.
        int year = ASPxComboBoxYear.SelectedIndex + (DateTime.Now.Year - 1);
        weeks = this.GetWeeks(new DateTime(year, month, 1));
        int currentWeek = 0;
        for (var i = 0; i < weeks.Count; i++)
        {
            // Uses day i*7+1 of the month, capped at its last day, as the sample date for week i.
            // Week 0 uses day 1, week 1 uses day 8, and week 5 of a 31-day month uses day 31
            // instead of 36.
            DateTime firstDayInMonth = new DateTime(year, month, Math.Min((i * 7) + 1, DateTime.DaysInMonth(year, month)));
            // Week of year with Monday as the first day and the week holding 1 January as week 1;
            // this number becomes the row id and combo value.
            var weekNumber = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(firstDayInMonth, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            WeekDto week = (WeekDto)weeks[i];
                dtWeeks.Rows.Add(weekNumber, week.Name);
            // The combo preselects the last week that contains the current moment; if none in this
            // month does, the first week stays selected.
            if (DateTime.Now >= week.StartDate && DateTime.Now <= week.EndDate)
            {
                currentWeek = i;
            }
            }
        ASPxComboBoxWeek.DataSource = dtWeeks;
        ASPxComboBoxWeek.ValueField = "id";
        ASPxComboBoxWeek.TextField = "name";
        ASPxComboBoxWeek.DataBind();
        ASPxComboBoxWeek.SelectedIndex = currentWeek;
        }

    public ArrayList GetWeeks(DateTime month)
        {
        var monthWeeks = new ArrayList();
        // Copies the weeks that WeekDto.GetData returns for the argument's year and month into an
        // ArrayList; the day part of the argument is not used.
        foreach (WeekDto week in WeekDto.GetData(month.Year, month.Month))
            {
            monthWeeks.Add(week);
            }
        return monthWeeks;
    }

    private void LoadDataComboBoxYear()
        {
        ASPxComboBoxYear.Items.Clear();
        // Each item's text is the year and its value the year number; index 1, the current year,
        // is preselected.
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year - 1), (DateTime.Now.Year - 1));
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year), DateTime.Now.Year);
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year + 1), (DateTime.Now.Year + 1));
        ASPxComboBoxYear.SelectedIndex = 1;
    }

    #endregion

    #region Grid Events

    #region ImageCancelReservation

    protected void ImageCancelReservation_Command(object sender, CommandEventArgs e)
    {
        // The command argument holds fields separated by ';'. The first is the grid row id, and
        // the second is passed to DeleteCanteenMenuReservations.
        string[] param = e.CommandArgument.ToString().Split(';');
        try
        {
            var id = param[0];
            // Single quotes are doubled so the id can sit inside the quoted DataTable.Select
            // filter.
            DataRow[] foundRows = dtCanteenMenuReservation.Select(" id = '" + id.Replace("'", "''") + "'");
            int res = TimeTrackLogic.DbMethods.DeleteCanteenMenuReservations(param[1], Convert.ToDateTime(foundRows[0]["date"]),Convert.ToBoolean(foundRows[0]["reservationsNeedToBeInWeekBefore"]), Convert.ToInt32(foundRows[0]["dayOfWeekUntilAllowReservation"]), Convert.ToInt32(foundRows[0]["minNumberOfDaysToCancel"]), Convert.ToDateTime(foundRows[0]["startTime"]));
            // Zero or more is success and reloads the grid; -1 and -2 show error and deadline
            // alerts, and any other negative value shows no alert.
            if (res >= 0)
                {
                ShowAlertBox("Reserva cancelada com sucesso!", "Success", "");
                RefreshData();
            }
            else if (res == -1)
            {
                ShowAlertBox("Erro ao cancelar reserva!", "Error", "");
            }
            else if (res == -2)
            {
                ShowAlertBox("Já passou a data limite para permitir cancelar esta reserva!", "Warning", "");
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    #endregion
        
    #region ImageMakereservation

    protected void ImageMakereservation_Command(object sender, CommandEventArgs e)
    {
        string[] param = e.CommandArgument.ToString().Split(';');
        
        // Same menu and employee checks as RefreshData, in the same order.
        if (ASPxComboBoxMenu.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um menu!", "Warning", "");
            return;
        }

        var idEmployees = "";
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            idEmployees = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
        }
        else
        {
            TreeDto tNodeSel = SelectionTree.GetFocusedNode();
            if (tNodeSel == null)
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }

            var listDepartments = (from q in TimeTrackLogic.Logic.AuxiliarTables.Departments where q.IdDepartment == tNodeSel.Id select q).ToList();
            if (listDepartments.Any())
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }

            idEmployees = tNodeSel.Id.ToString();
        }

        var id = param[0];
        DataRow[] foundRows = dtCanteenMenuReservation.Select(" id = '" + id.Replace("'", "''") + "'");
        // When no row matches the id, nothing is done and no alert is shown.
        if (foundRows.Length != 0)
        {
            // The first command field serves both as the lookup id above and as the second
            // argument of MakeCanteenMenuReservations; the remaining rules come from the matched
            // row.
            int res = TimeTrackLogic.DbMethods.MakeCanteenMenuReservations(idEmployees, param[0], Convert.ToDateTime(foundRows[0]["date"]), Convert.ToBoolean(foundRows[0]["onlyOnePlateType"]), Convert.ToBoolean(foundRows[0]["allowSelectIndividualPlates"]), Convert.ToBoolean(foundRows[0]["reservationsNeedToBeInWeekBefore"]), Convert.ToInt32(foundRows[0]["dayOfWeekUntilAllowReservation"]), Convert.ToInt32(foundRows[0]["minNumberDaysToMakeReservation"]), Convert.ToDateTime(foundRows[0]["startTime"]));
            // Codes are: zero or more, success with refresh; -1, error; -2, deadline passed; -3, a
            // plate of the same type already reserved; -4, that day already reserved. Other values
            // show no alert.
            if (res >= 0)
            {
                ShowAlertBox("Reserva feita com sucesso!", "Success", "");
                RefreshData();
            }
            else if (res == -1)
            {
                ShowAlertBox("Erro ao fazer reserva!", "Error", "");
            }
            else if (res == -2)
            {
                ShowAlertBox("Já passou a data limite para permitir fazer esta reserva!", "Warning", "");
            }
            else if (res == -3)
            {
                ShowAlertBox("Já tem uma reserva de um prato do mesmo tipo!", "Warning", "");
            }
            else if (res == -4)
            {
                ShowAlertBox("Já tem uma reserva para este dia!", "Warning", "");
            }
        }
        }

    #endregion

    #region ASPxGridView1
    
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
{
        var gridView = sender as ASPxGridView; 
        // Both buttons come from the reservation column's template, while the two images are
        // searched across the whole row.
        var imageMakereservation = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["reservation"] as GridViewDataColumn, "ImageMakereservation");
        var imageCancelReservation = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["reservation"] as GridViewDataColumn, "ImageCancelReservation");
        var imageNotReserved = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotReserved");
        var imageReserved = (Image)gridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageReserved");
        // Only data rows are styled, and only while the logic and employee details exist.
        if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            return;
        }

        // For each data row, one pair shows: a reserved row offers cancel with the reserved image,
        // and any other row offers make with the not-reserved image.
        if (Convert.ToBoolean(e.GetValue("reserved")))
        {
            imageMakereservation.Visible = false;
            imageNotReserved.Visible = false;
            imageCancelReservation.Visible = true;
            imageReserved.Visible = true;

        }
        else
        {
            imageMakereservation.Visible = true;
            imageNotReserved.Visible = true;
            imageCancelReservation.Visible = false;
            imageReserved.Visible = false;
        }
    }
    
    #endregion
    
    #endregion
}
