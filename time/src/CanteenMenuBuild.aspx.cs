/*
 * Builds a canteen menu week by week. On first load it fills the menu, year, month, week and
 * weekday combo boxes, and Consult loads the plates of the chosen menu for the chosen week into
 * the grid. Whenever the month changes, the week list is rebuilt from the chosen year and month.
 * The weeks field it fills is indexed by the week combo's selected position in Consult, Add and
 * Edit, so the two must stay in step. Add and Edit turn the chosen weekday into a date inside that
 * week, store the food items picked in the selection tree with a submenu number, then reload the
 * grid.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

using track.infrastructure.logging;
using track.domain;
using track.resources.Resources.Localization;

using DevExpress.Web;
using track.application.Dtos.Helpers;

using track.domain.Enums;
using DevExpress.Web.Data;
using track.domain.Entities;


public partial class CanteenMenuBuild : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // O 1º parâmetro é o idFunction, o 2º é para verificar se tem módulo da cantina na licença, assim não é verificada as funcionalidades.
            bool? moduleCanteen = (TimeTrackLogic?.fLicence?.ModuleCanteen);
            if (!ValidateUserAccess(null, moduleCanteen))
                return;

            loadLanguageResources();

            // First request only: audit the view, drop any previously loaded plate table and fill
            // the combos. Later requests keep the user's selections.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Construir menu", "");
                dtCanteenMenuBuild = null;
                LoadInitData();
            }

            // On callbacks and postbacks the grid is rebound from the plate table last loaded by
            // RefreshData, so grid paging and row commands see the same rows. Before any Consult
            // the table is null and the grid is left unbound.
            if (IsCallback || IsPostBack)
            {
                if (dtCanteenMenuBuild != null)
                {
                    ASPxGridView1.DataSource = dtCanteenMenuBuild;
                    ASPxGridView1.DataBind();
                }
            }
        }
        catch (Exception ex)
        {
            // A failure anywhere in the load is logged and not rethrown, so the page still
            // renders.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Canteen, "Construir menu");
        SetActiveMenuItems("ParentCanteen", "CanteenMenuBuild");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = "Construir menu";
    }

    /// <summary>
    /// Order matters here: the year and month combos must be filled before LoadWeekArrayListData
    /// reads their selected indexes, and dtWeeks must exist before that method clears its rows.
    /// </summary>
    private void LoadInitData()
    {
        // Resets the plate id list that the Edit button hands to DeleteCanteenMenuPlates.
        idsCanteenMenuPlates = "";

        DataTable dtCanteenMenu = DbMethods.GetCanteenMenu("");

        ASPxComboBoxMenu.ValueField = "id";
        ASPxComboBoxMenu.TextField = "name";
        ASPxComboBoxMenu.DataSource = dtCanteenMenu;
        ASPxComboBoxMenu.DataBind();

        LoadDataComboBoxYear();
        LoadComboMonth();

        dtWeeks = new DataTable();
        dtWeeks.Columns.Add("id", typeof(int));
        dtWeeks.Columns.Add("name", typeof(string));

        LoadWeekArrayListData();

        // A weekday id is added as days to the week's StartDate in Add and Edit, so Thursday (3)
        // gives StartDate plus three days.
        DataTable dtDays = new DataTable();
        dtDays.Columns.Add("id", typeof(int));
        dtDays.Columns.Add("name", typeof(string));
        dtDays.Rows.Add(0, Resx.Monday);
        dtDays.Rows.Add(1, Resx.Tuesday);
        dtDays.Rows.Add(2, Resx.Wednesday);
        dtDays.Rows.Add(3, Resx.Thursday);
        dtDays.Rows.Add(4, Resx.Friday);
        dtDays.Rows.Add(5, Resx.Saturday);
        dtDays.Rows.Add(6, Resx.Sunday);

        ASPxComboBoxDate.ValueField = "id";
        ASPxComboBoxDate.TextField = "name";
        ASPxComboBoxDate.DataSource = dtDays;
        ASPxComboBoxDate.DataBind();

        ASPxComboBoxDate.SelectedIndex = 0;
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Canteen/CanteenMenuCreateEdit.aspx");
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshData();
    }

    private void RefreshData()
    {
        // Without a menu there is nothing to query, so the grid keeps whatever it showed before.
        if (ASPxComboBoxMenu.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um menu!", "Warning");
            return;
        }

        // The week combo's position indexes the weeks list built by LoadWeekArrayListData. Its
        // value, the week number, is not used here.
        WeekDto dBeginEnd = (WeekDto)weeks[Convert.ToInt32(ASPxComboBoxWeek.SelectedIndex)];

        // Kept in dtCanteenMenuBuild so that Page_Load can rebind the grid on later callbacks.
        dtCanteenMenuBuild = DbMethods.GetCanteenMenuPlates(ASPxComboBoxMenu.Value.ToString(), dBeginEnd.StartDate, dBeginEnd.EndDate);


        ASPxGridView1.DataSource = dtCanteenMenuBuild;
        ASPxGridView1.DataBind();
    }

    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadWeekArrayListData();
    }

    private void LoadComboMonth()
    {
        if (Logic.Parameters.Months.Count != 0)
        {
            ASPxComboBoxMonth.Items.Clear();
            ASPxComboBoxMonth.Items.AddRange(Logic.Parameters.Months);
            // Index month - 1 selects the current month when the list runs January to December; in
            // March it selects index 2.
            ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
        }
    }
    private void LoadWeekArrayListData()
    {
        dtWeeks.Rows.Clear();
        // Combo positions become numbers. Month index 0 is January. Year index 0, 1 or 2 maps to
        // last, this or next year, matching LoadDataComboBoxYear; if the current year is Y, index
        // 2 gives Y + 1.
        int nMonth = ASPxComboBoxMonth.SelectedIndex + 1;
        int nYear = ASPxComboBoxYear.SelectedIndex + (DateTime.Now.Year - 1);

        // GetWeeks starts a new weeks list and fills it for the chosen month.
        weeks = GetWeeks(new DateTime(nYear, nMonth, 1));

        // Defaults to the first week unless one of the month's weeks contains the current time.
        // When browsing another month none does, so the first week stays selected.
        int nSelectedWeek = 0;

        for (int i = 0; i < weeks.Count; i++)
        {

            // The week number shown is for day 1, 8, 15 and so on of the month, one per week
            // entry; a day past the month's end is held at the last day of the month.
            DateTime dayInWeek = new DateTime(nYear, nMonth, Math.Min(i * 7 + 1, DateTime.DaysInMonth(nYear, nMonth)));

            // Weeks start on Monday and week 1 is the one holding 1 January. For a fifth entry in
            // a 28-day February, 4 * 7 + 1 = 29 is held at 28. This number becomes the combo
            // value, and the DTO's Name is its text.
            int week = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(
                dayInWeek,
                System.Globalization.CalendarWeekRule.FirstDay,
                DayOfWeek.Monday);

            WeekDto dto = (WeekDto)weeks[i];

            dtWeeks.Rows.Add(week, dto.Name);

            // Both ends are inclusive, so a time exactly on EndDate still selects that week.
            if (DateTime.Now >= dto.StartDate && DateTime.Now <= dto.EndDate)
                nSelectedWeek = i;

        }

        ASPxComboBoxWeek.DataSource = dtWeeks;
        ASPxComboBoxWeek.ValueField = "id";
        ASPxComboBoxWeek.TextField = "name";
        ASPxComboBoxWeek.DataBind();

        ASPxComboBoxWeek.SelectedIndex = nSelectedWeek;
    }


    /// <summary>
    /// Replaces the weeks field with a new list of the WeekDto intervals for the date's year and
    /// month, and returns that same list. The day of the date plays no part.
    /// </summary>
    public ArrayList GetWeeks(DateTime month)
    {
        weeks = new ArrayList();
        foreach (WeekDto dInterval in WeekDto.GetData(month.Year, month.Month))
        {
            weeks.Add(dInterval);
        }
        return weeks;
    }

    /// <summary>
    /// Three entries are shown, always in this order: last year, this year, next year. The middle
    /// one is selected. LoadWeekArrayListData turns the selected index back into a year on the
    /// assumption of this order.
    /// </summary>
    private void LoadDataComboBoxYear()
    {
        ASPxComboBoxYear.Items.Clear();
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year - 1), DateTime.Now.Year - 1);
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year), DateTime.Now.Year);
        ASPxComboBoxYear.Items.Add(Convert.ToString(DateTime.Now.Year + 1), DateTime.Now.Year + 1);
        ASPxComboBoxYear.SelectedIndex = 1;
    }

    protected void ASPxButtonAddMenu_Click(object sender, EventArgs e)
    {
        if (ASPxComboBoxMenu.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um menu!", "Warning");
            return;
        }

        // Only food nodes of the selection tree are taken. With none selected, nothing is stored.
        List<Guid> ids = SelectionTree.GetSelectedNodes(TreeChildType.Food);
        if (ids.Count == 0)
        {
            ShowAlertBox("Tem de escolher pelo menos um prato!", "Warning");
            return;
        }

        WeekDto dBeginEnd = (WeekDto)weeks[Convert.ToInt32(ASPxComboBoxWeek.SelectedIndex)];

        // The plate's date is the week start plus the weekday offset, so Wednesday (2) gives
        // StartDate plus two days.
        DateTime dDay = dBeginEnd.StartDate.AddDays(Convert.ToInt32(ASPxComboBoxDate.Value));
        List<string> l = ids.Select(x => x.ToString()).ToList();
        DbMethods.AddCanteenMenuPlates(ASPxComboBoxMenu.Value.ToString(), l, dDay, Convert.ToInt32(ASPxSpinEditSubmenuNumber.Value));

        // Clears the tree's selection and its dropdown text so the next add starts from an empty
        // choice.
        SelectionTree.TreeDeps.UnselectAll();
        SelectionTree.DdNodes.Text = "";

        RefreshData();
    }


    protected void ASPxButtonEditMenu_Click(object sender, EventArgs e)
    {
        // The button is disabled on entry, so it is disabled even when one of the checks below
        // stops the edit.
        ASPxButtonEditMenu.Enabled = false;

        if (ASPxComboBoxMenu.SelectedItem == null)
        {
            ShowAlertBox("Tem de escolher um menu!", "Warning");
            return;
        }

        List<Guid> ids = SelectionTree.GetSelectedNodes(TreeChildType.Food);
        if (ids.Count == 0)
        {
            ShowAlertBox("Tem de escolher pelo menos um prato!", "Warning");
            return;
        }

        WeekDto dBeginEnd = (WeekDto)weeks[Convert.ToInt32(ASPxComboBoxWeek.SelectedIndex)];

        DateTime dDay = dBeginEnd.StartDate.AddDays(Convert.ToInt32(ASPxComboBoxDate.Value));
        // The plates listed in idsCanteenMenuPlates are deleted before the new selection is added,
        // so the edit replaces those plates instead of appending to them.
        DbMethods.DeleteCanteenMenuPlates(idsCanteenMenuPlates);

        List<string> l = ids.Select(x => x.ToString()).ToList();
        DbMethods.AddCanteenMenuPlates(ASPxComboBoxMenu.Value.ToString(), l, dDay, Convert.ToInt32(ASPxSpinEditSubmenuNumber.Value));

        SelectionTree.TreeDeps.UnselectAll();
        SelectionTree.DdNodes.Text = "";

        RefreshData();
    }

    /// <summary>
    /// Resets the tree, the edit button and the plate id list to the state that follows the first
    /// load.
    /// </summary>
    protected void ASPxButtonClear_Click(object sender, EventArgs e)
    {
        ASPxButtonEditMenu.Enabled = false;
        SelectionTree.TreeDeps.UnselectAll();
        SelectionTree.DdNodes.Text = "";
        idsCanteenMenuPlates = "";
    }


    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid's own delete. The row is deleted through DbMethods, and the
        // grid is refilled by RefreshData only on success.
        e.Cancel = true;

        // Get the key of the record to be deleted.
        string keyValue = e.Keys["id"].ToString();

        try
        {
            // A result of zero or more counts as success; a negative result counts as failure.
            if (DbMethods.DeleteCanteenMenuPlates(keyValue) >= 0)
            {
                // cpAlertIcon and cpAlertMessage reach the client after the callback, with "s"
                // marking success and "e" marking an error.
                this.ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                this.ASPxGridView1.JSProperties["cpAlertMessage"] = "Menu eliminado com sucesso!";
                RefreshData();
            }
            else
            {
                this.ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                this.ASPxGridView1.JSProperties["cpAlertMessage"] = "Erro ao eliminar menu!";
            }
                                            
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete menu: " + ex.Message, ex);
            this.ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            this.ASPxGridView1.JSProperties["cpAlertMessage"] = "Erro ao eliminar menu!";
        }

    }
}
