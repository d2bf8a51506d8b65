/*
 * Builds a list of time exceptions for the employees picked in SelectionTree over the range set by
 * two date editors, and shows it in gridExceptionList. ButtonRefreshData_Click audits the consult,
 * saves the dates on EmployeeDetails and calls GenerateData. GenerateData validates the input,
 * runs one query per employee and copies the rows into sessionDtNotTrated. LoadColumnToDataTable
 * then adds localized names to that table, and the grid receives a copy. On every later postback
 * Page_Load rebinds the grid to that same table. A grid command hands a date, an employee and an
 * exception id to a client-side panel.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using track.application.Logic;

using track.application.ViewModels;
using track.domain.Entities;
using track.resources.Resources;

using domain = track.domain;
using Resources = track.resources.Resources;

public partial class Schedules_ShowExceptions : BasePageExtended
{
    /// <summary>
    /// Starts as the Portuguese default and is replaced by the localized Movements text on each
    /// request that passes the access check.
    /// </summary>
    protected string textMoviments = "Movimentos";

    /// Controlo de navegação na página
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(domain.AppIdentifiers.idFunctionstimetrackPortalExceptions))
            return;

        loadLanguageResources();

        // A second check against FunctionExists for the same id shows a warning, passing HomeUrl
        // to ShowAlertBox, and stops the handler.
        if (!TimeTrackLogic.Logic.FunctionExists(domain.AppIdentifiers.idFunctionstimetrackPortalExceptions))
        {
            ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // EditTask is reset to false on every request before any data work.
        EditTask = false;

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Exceptions", "");

            LoadInitialData();
        }
        else
        {
            // Postbacks and callbacks rebind to the table from the last GenerateData run. It
            // already carries nameException, because LoadColumnToDataTable adds the column to that
            // very instance.
            gridExceptionList.DataSource = sessionDtNotTrated;
            gridExceptionList.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.Exceptions);
        SetActiveMenuItems("ParentTime", "Exceptions");

        ConfigureGridResources(gridExceptionList);

        PageHeaderLabel.Text = Resources.Localization.Resx.Exceptions;
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        textMoviments = Resources.Localization.Resx.Movements;
    }

    /// <summary>
    /// Adds a nameException column to the table it receives and returns that same instance. Rows
    /// whose exceptionType equals one of five known ids get both nameException and comments
    /// replaced by the matching localized text. Other rows keep their comments and get no name. The
    /// table must not have nameException yet: otherwise Columns.Add throws and the empty catch
    /// returns the table unchanged.
    /// </summary>
    private DataTable LoadColumnToDataTable(DataTable dt)
    {
        try
        {
            IEnumerable<ExceptionTypeDto> typesList = TimeTrackLogic.Logic.CrudService.GetAll<ExceptionTypeDto>();

            string name = string.Empty;

            dt.Columns.Add("nameException", typeof(string));

            for (int i = 0; i < dt.Rows.Count; i++)
            {

                foreach (ExceptionTypeDto type in typesList)
                {

                    if (type.IdExceptionType.ToString() == dt.Rows[i]["exceptionType"].ToString())
                    {
                        try
                        {
                            name = type.Name;
                            break;
                        }
                        catch
                        {
                        }
                    }

                }


                // Example: a row whose exceptionType text equals
                // idExceptionTypeForgotExit.ToString() ends with nameException and comments both
                // set to ForgotToRegisterExit, so its stored comment is not shown.
                if (dt.Rows[i]["exceptionType"].ToString() == domain.AppIdentifiers.idExceptionTypeExtraHours.ToString())
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.ExtraHours;
                    dt.Rows[i]["comments"] = Resources.Localization.Resx.ExtraHours;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == domain.AppIdentifiers.idExceptionTypeForgotEntry.ToString())
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.ForgotToPunchEntry;
                    dt.Rows[i]["comments"] = Resources.Localization.Resx.ForgotToPunchEntry;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == domain.AppIdentifiers.idExceptionTypeForgotExit.ToString())
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.ForgotToRegisterExit;
                    dt.Rows[i]["comments"] = Resources.Localization.Resx.ForgotToRegisterExit;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == domain.AppIdentifiers.idExceptionTypeNotDefined.ToString())
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.NotDefined;
                    dt.Rows[i]["comments"] = Resources.Localization.Resx.NotDefined;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == domain.AppIdentifiers.idExceptionTypeMovimentInAbsence.ToString())
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.MovementInAbsence;
                    dt.Rows[i]["comments"] = Resources.Localization.Resx.MovementInAbsence;
                }
            }
        }
        catch
        {
        }

        return dt;
    }

    /// <summary>
    /// Data initialization
    /// </summary>
    private void LoadInitialData()
    {
        //Session initializaion
        sessionDtNotTrated = new DataTable();

        //Date Time Edit data inicialization
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        // Both dates come back from the EmployeeDetails filters that ButtonRefreshData_Click
        // writes, so the last consulted range is offered again. sessionDtNotTrated has just been
        // reset to a table without columns, so a postback before any consult binds an empty grid.
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

    }

    /// <summary>
    /// Refresh results based on filtering
    /// </summary>
    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        // The audit text is built in PT, EN, FR and ES from the ConsultMoviments format. It is
        // filled with the ExceptionsList label, the selection tree's text and both date texts as
        // typed.
        string textPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("ExceptionsList", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string textEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("ExceptionsList", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string textFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("ExceptionsList", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        string textES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("ExceptionsList", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        // The audit is written before any validation, so consults later refused for a bad range or
        // an empty selection are recorded too.
        TimeTrackLogic.Logic.Core.addSystemAudit(domain.AppIdentifiers.idSystemAuditTypeAction, textPT, textEN, textFR, textES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        // The filters are saved before GenerateData validates them, so an inverted range is still
        // what LoadInitialData offers next time.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        GenerateData();
    }

    /// <summary>
    /// Obtains records to apply in list based on filters applied
    /// </summary>
    private void GenerateData()
    {
        //dataTable to be filled with information from database
        DataTable dt = new DataTable();

        // Any exception inside is reported to the user and the grid is cleared.
        try
        {
            //Validate selected dates 
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                // This check runs before sessionDtNotTrated is replaced, so the previous results
                // stay both in the grid and in the table used on postback.
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // From here on the table is new. The return for an empty selection below leaves it
            // without rows, so the next postback shows an empty grid.
            sessionDtNotTrated = new DataTable();

            //Construct datatable
            sessionDtNotTrated.Columns.Add("idException", typeof(string));
            // These fifteen columns must stay in the same order as the values passed to Rows.Add
            // below. name, number and dep come from the selected employee, not from the exception
            // rows.
            sessionDtNotTrated.Columns.Add("day", typeof(int));
            sessionDtNotTrated.Columns.Add("month", typeof(int));
            sessionDtNotTrated.Columns.Add("year", typeof(int));
            sessionDtNotTrated.Columns.Add("date", typeof(DateTime));
            sessionDtNotTrated.Columns.Add("idEmployee", typeof(string));
            sessionDtNotTrated.Columns.Add("idMoviment", typeof(string));
            sessionDtNotTrated.Columns.Add("exceptionType", typeof(string));
            sessionDtNotTrated.Columns.Add("priority", typeof(Int32));
            sessionDtNotTrated.Columns.Add("comments", typeof(string));
            sessionDtNotTrated.Columns.Add("trated", typeof(bool));
            sessionDtNotTrated.Columns.Add("ignored", typeof(bool));

            //Support table columns
            sessionDtNotTrated.Columns.Add("name", typeof(string));
            sessionDtNotTrated.Columns.Add("number", typeof(Int32));
            sessionDtNotTrated.Columns.Add("dep", typeof(string));

            //Store selected employees data
            List<track.application.Dtos.Aggregates.EmployeeReportDto> listSelectedNodesInfo = SelectionTree.GetSelectedNodesReport();

            //Validates user selection
            if (listSelectedNodesInfo.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }
            else
            {
                //Loop through selected employees - populating datatable
                foreach (track.application.Dtos.Aggregates.EmployeeReportDto nodeInfo in listSelectedNodesInfo)
                {

                    string idEmployee = nodeInfo.IdEmployees.ToString();
                    int number = nodeInfo.Number;
                    string name = nodeInfo.Name;
                    string deparment = nodeInfo.DepartmentName;
                    DateTime date1 = ASPxDateEdit1.Date;
                    DateTime date2 = ASPxDateEdit2.Date;

                    // Each selected employee gets one query over the same date range, and dt is
                    // replaced on each pass.
                    dt = TimeTrackLogic.DbMethods.GetEmployeeExceptionFromDateInterval(idEmployee, date1, date2);

                    if (dt.Rows.Count != 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string idException = dt.Rows[i]["idException"].ToString();
                            // Convert.ToInt32 and Convert.ToBoolean throw on a DBNull cell. That
                            // reaches the outer catch, which clears the whole result.
                            int day1 = Convert.ToInt32(dt.Rows[i]["day"]);
                            int month1 = Convert.ToInt32(dt.Rows[i]["month"]);
                            int year1 = Convert.ToInt32(dt.Rows[i]["year"]);
                            DateTime date1a = Convert.ToDateTime(dt.Rows[i]["date"]);
                            string idEmployee1 = dt.Rows[i]["idEmployee"].ToString();
                            string idMovim = dt.Rows[i]["idMoviment"].ToString();
                            string exceptionType = dt.Rows[i]["exceptionType"].ToString();
                            Int32 priority = Convert.ToInt32(dt.Rows[i]["priority"]);
                            string comments = dt.Rows[i]["comments"].ToString();
                            bool trated = Convert.ToBoolean(dt.Rows[i]["trated"]);
                            bool ignored = Convert.ToBoolean(dt.Rows[i]["ignored"]);

                            string name1 = name;
                            int number1 = number;
                            string departmentName = deparment;

                            sessionDtNotTrated.Rows.Add(idException, day1, month1, year1, date1a, idEmployee1, idMovim, exceptionType, priority, comments, trated, ignored, name1, number1, departmentName);
                        }
                    }
                }


                // The grid gets a copy, so the sessionDtNotTrated instance is not itself the data
                // source. The no-data notice comes after binding, so the grid is already cleared
                // when it shows.
                gridExceptionList.DataSource = (LoadColumnToDataTable(sessionDtNotTrated)).Copy();
                gridExceptionList.DataBind();

                if (sessionDtNotTrated.Rows.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info", "");
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure leaves an empty table both in the grid and in sessionDtNotTrated, and
            // shows the raw exception message.
            sessionDtNotTrated = new DataTable();
            gridExceptionList.DataSource = sessionDtNotTrated;
            gridExceptionList.DataBind();
            ShowAlertBox(ex.Message, "Error", "");
        }
    }

    protected void ImageButtonEditPanel_Command(object sender, CommandEventArgs e)
    {
        // Expects a CommandArgument of the form "date;employeeId;exceptionId". Fewer than three
        // parts raise IndexOutOfRangeException, and the date is parsed with the current culture.
        string[] args = e.CommandArgument.ToString().Split(';');

        DateMovimentToPanel = Convert.ToDateTime(args[0]);
        IdEmployeeToPanel = domain.Helpers.Conversions.GetGuid(args[1].Trim());
        idExceptionTrated = args[2].Trim();

        // The three values are stored before a startup script is registered that calls the
        // client-side showPanel().
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);

    }

}
