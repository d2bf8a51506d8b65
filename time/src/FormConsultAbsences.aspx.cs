/*
 * Lists absence records for a chosen date range and lets users approve, reject or delete them, one
 * row at a time or as a grid selection, while each row shows its approval state across levels.
 * Page_Load checks read access and localises the page. On the first request it either waits for
 * Consult or, given idEmployee and date in the query string, preselects that employee and day; on
 * every later request it rebinds the grid to dtAllAbsences so row events can resolve their rows.
 * loadGrid calls GetTable, which validates the range, queries absences, filters them by role and
 * tree selection, adds computed approval columns and stores the result in dtAllAbsences, which
 * ASPxGridView1_HtmlRowPrepared reads to pick icons and buttons. The approve and delete handlers
 * look their record up in dtAllAbsences, stop on a locked day, record the approval or delete the
 * absence, optionally recalculate, send alerts and reload through loadGrid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Logic;
using track.domain.Entities;
using track.infrastructure.logging;
using Resources = track.resources.Resources;
using track.application.Dtos.Helpers;
using track.application.Dtos.Aggregates;
using DevExpress.Web;
using DataLayer;
using track.application.Helpers;
using track.application.Models;
using track.domain;

/// <summary>
/// Uses TimeTrackLogic, dtAllAbsences, ShowAlertBox, ValidateUserAccess, DownloadAbsences and the
/// audit, breadcrumb and menu helpers from BasePageExtended, since this class declares none of
/// them.
/// </summary>
public class FormConsultAbsences : BasePageExtended
{
    /// <summary>
    /// Confirmation text for refusing and deleting, plus the labels for the two confirm choices.
    /// These four public strings are assigned only in loadLanguageResources, on every request that
    /// passes the access check.
    /// </summary>
    public string refuse;
    public string delete;
    public string yes;
    public string no;

    /// <summary>
    /// Server controls from the page markup; ASP.NET binds each field to the control whose ID
    /// matches its name.
    /// </summary>
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonNew;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton editButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonApproveSelected;
    protected ASPxButton ASPxButtonDeleteSelected;

    /// <summary>
    /// Bulk approve and bulk delete prompts. They stay empty until loadLanguageResources fills them
    /// from resources.
    /// </summary>
    protected string questionApprove = "";
    protected string questionDelete = "";

    /// <summary>
    /// Runs on every request, including grid callbacks. Only the first plain request initialises
    /// dates and selection; any other request just rebinds the grid to the table already held.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Without the read permission for absences nothing below runs, so the page is neither
        // localised nor bound.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalAbsencesRead))
        {
            return;
        }

        loadLanguageResources();

        // Hide new button if no create permission
        if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalAbsencesCreate))
        {
            // Only the New button depends on the create permission; row edit and delete rights are
            // handled through the function ids given to ConfigureGridResources.
            this.ASPxButtonNew.Visible = false;
        }

        // Configure edit callback URL
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "FormNewAbsences.aspx?idAbsence=";

        // First plain request only: postbacks and callbacks keep the picker dates, tree selection
        // and grid data already on the page.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Absences", "");

            // Restores the range GetTable last wrote back to EmployeeDetails, so the user sees the
            // same range when returning to the page.
            this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            // A role limited to its own data gets no employee tree and no bulk buttons, and
            // GetTable later filters its rows to the user's own employee id.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                this.ASPxLabelDepartamento.Visible = false;
                this.ASPxButtonApproveSelected.Visible = false;
                this.ASPxButtonDeleteSelected.Visible = false;
            }
            else
            {
                if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    // Deep link built by the alert calls further down
                    // (?idEmployee=<guid>&date=yyyy-MM-dd). idEmployee must parse as a Guid and
                    // date must be present, otherwise the page waits for Consult.
                    if (Guid.TryParse(Request.QueryString["idEmployee"], out Guid idEmployee) && Request.QueryString["date"] != null)
                    {
                        // An id not found among the known employees leaves the page unloaded, just
                        // as if no link had been used.
                        EmployeeDto employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                        if (employee != null)
                        {
                            SelectionTree.SetCustomSelection(new List<TreeDto> { new TreeDto() { Id = idEmployee, Name = employee.Name } });

                            // Convert.ToDateTime parses with the server's current culture; the
                            // links built by this page always pass yyyy-MM-dd.
                            var date = Convert.ToDateTime(Request.QueryString["date"]);
                            this.ASPxDateEdit1.Date = date;
                            this.ASPxDateEdit2.Date = date;

                            // Loads straight away so the linked day's absences appear without
                            // pressing Consult.
                            loadGrid();
                        }
                    }
                }
            }
        }
        else
        {
            // Rebinding without re-querying gives command buttons, selection and row deletion the
            // rows and keys they resolve. KeyFieldName must stay idAbsences, the key read by
            // GetSelectedFieldValues and by RowDeleting's e.Keys.
            ASPxGridView1.KeyFieldName = "idAbsences";
            ASPxGridView1.DataSource = dtAllAbsences;
            ASPxGridView1.DataBind();
        }
    }

    /// <summary>
    /// Sets breadcrumb, active menu, headers, button captions and the prompt strings from the
    /// resource class on each request, so texts follow the current UI culture.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.Absences);
        SetActiveMenuItems("ParentAbsencesVacations", "Absences");

        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalAbsencesUpdate, 
            AppIdentifiers.idFunctionstimetrackPortalAbsencesDelete);

        this.PageHeaderLabel.Text = Resources.Localization.Resx.Absences;
        this.ASPxLabelDepartamento.Text = Resources.Localization.Resx.Employees + ":";
        this.ASPxButtonNew.Text = Resources.Localization.Resx.New;
        this.ASPxButton2.Text = Resources.Localization.Resx.Consult;
        this.ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        this.ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonApproveSelected.Text = Resources.Localization.Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = Resources.Localization.Resx.DeleteSelected;

        questionApprove = Resources.Localization.Resx.WantApproveSelectedRecords;
        questionDelete = Resources.Localization.Resx.WantDeleteSelectedRecords;

        delete = Resources.Localization.Resx.DeleteQuestion;
        refuse = Resources.Localization.Resx.YouWillFailTheRequestForMissingIntendsToContinue;
        yes = Resources.Localization.Resx.Confirm;
        no = Resources.Localization.Resx.Cancel;
    }

    /// <summary>
    /// Builds the filtered, annotated absence table and stores it in dtAllAbsences. It returns
    /// null, leaving dtAllAbsences untouched, when the start is after the end, the query yields
    /// null, or a non-restricted user has no employee selected. loadGrid ignores the return value,
    /// so in those cases the grid is rebound to the previous table.
    /// </summary>
    private DataTable GetTable()
    {
        // Example: a start on the 10th and an end on the 5th shows the error and puts focus on the
        // end picker; nothing is queried.
        if (this.ASPxDateEdit1.Date > this.ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
            this.ASPxDateEdit2.Focus();
            return null;
        }

        // Saved before querying, so an inverted range is never stored but a valid one is kept even
        // if the query then fails.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // The end is stretched to the last second of its day: an end picker at day D 00:00 becomes
        // D 23:59:59, so absences on the end day are included. The start is taken at midnight
        // through .Date.
        DataTable dtAlterar = TimeTrackLogic.DbMethods.GetAllAbsencesWDetailsDates(this.ASPxDateEdit1.Date.Date, this.ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
        if (dtAlterar == null) return null;

        // Garantir colunas extras
        if (!dtAlterar.Columns.Contains("alreadyApproved"))
        {
            // Added only when the query lacks the column. The defaults make every row start with
            // both flags false and an empty name list; ASPxGridView1_HtmlRowPrepared converts the
            // flags with Convert.ToBoolean, and the name building below appends to the empty
            // string.
            var col = new DataColumn("alreadyApproved", typeof(bool)) { DefaultValue = false };
            dtAlterar.Columns.Add(col);
        }

        if (!dtAlterar.Columns.Contains("alreadyApprovedByLower"))
        {
            var col = new DataColumn("alreadyApprovedByLower", typeof(bool)) { DefaultValue = false };
            dtAlterar.Columns.Add(col);
        }

        if (!dtAlterar.Columns.Contains("nameApprovals"))
        {
            var col = new DataColumn("nameApprovals", typeof(string)) { DefaultValue = "" };
            dtAlterar.Columns.Add(col);
        }

        // Filtrar conforme role
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // The employee id is compared as text against the idEmployee column, so the own-data
            // role only sees its own rows.
            string idEmployees = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
            if (idEmployees != "-1")
            {
                dtAlterar = DataTableHelper.FilterTable(dtAlterar, $"idEmployee = '{idEmployees}'"); 
            }
        }
        else
        {
            // Non-restricted users see only the employees picked in the tree; an empty pick stops
            // with a warning instead of listing everyone.
            var selectedNodes = SelectionTree.GetSelectedNodesReportByRole();
            if (selectedNodes.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return null;
            }

            // Clone copies the schema, including the columns added above, without rows; rows are
            // then imported employee by employee, so the result is grouped in selection order.
            DataTable filtered = dtAlterar.Clone();
            foreach (var emp in selectedNodes)
            {
                foreach (var row in dtAlterar.Select($"idEmployee = '{emp.IdEmployees}'"))
                    filtered.ImportRow(row);
            }

            dtAlterar = filtered;
        }

        // Tratamento de aprovação por níveis
        try
        {
            // Annotation runs only when approval by levels is switched on both in general and for
            // absences, and never for the own-data role, whose rows keep the default flags. An
            // exception inside, for instance Guid.Parse on a malformed approver id, is logged and
            // reported as a no-data message, and the rows annotated up to that point are still
            // kept.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsAbsences && !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // 1. pending
                DataRow[] pending = dtAlterar.Select("approved = 'False' ");
                // Pending rows decide whether the current user is the next approver. The
                // descendants of the current user are loaded once and reused for every pending
                // row.
                if (pending != null && pending.Length > 0)
                {
                    DataTable dtDescendants = TimeTrackLogic.DbMethods.GetEmployeeDescendants(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                    foreach (DataRow row in pending)
                    {
                        bool show = true;
                        // Approvals are fetched once per pending row, so the number of pending
                        // rows sets the number of extra database calls.
                        var dtApprovals = TimeTrackLogic.DbMethods.GetApprovalsById(row["idAbsences"].ToString());

                        // Without any approval rows, waiting time counts from the absence start
                        // date and the approved level is 0.
                        DateTime createdAt = Convert.ToDateTime(row["startDate"]);
                        int currentLevel = 0;

                        if (dtApprovals != null && dtApprovals.Rows.Count > 0)
                        {
                            // Only the first approval row supplies the approved level and the time
                            // the wait is measured from; approver names come from every row.
                            currentLevel = Convert.ToInt32(dtApprovals.Rows[0]["levelOfApproval"]);
                            createdAt = Convert.ToDateTime(dtApprovals.Rows[0]["createdAt"]);

                            // An approver on the first row sets alreadyApprovedByLower, which
                            // makes the grid show the already-approved image for a row that is not
                            // yet final.
                            if (dtApprovals.Rows[0]["idEmployeesWhoApproved"].ToString() != "")
                            {
                                row["alreadyApprovedByLower"] = true;

                                foreach (DataRow approval in dtApprovals.Rows)
                                {
                                    // Approver ids are stored as a semicolon list. Empty pieces,
                                    // for example from a trailing separator, are skipped, and ids
                                    // not among the known employees add no name.
                                    string[] ids = approval["idEmployeesWhoApproved"].ToString().Split(';');
                                    for (int i = 0; i < ids.Length; i++)
                                    {
                                        string id = ids[i];
                                        if (string.IsNullOrEmpty(id))
                                            continue;
                                        // Guid.Parse throws on a malformed id, which ends the
                                        // whole annotation through the catch below.
                                        EmployeeDto emp = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(id));
                                        if (emp != null)
                                        {
                                            string name = emp.Name;
                                            string[] splited = name.Split(' ');

                                            // Names are shortened to their first and last word and
                                            // joined with "; ". Approvers "First Middle Last" and
                                            // "Solo" give "First Last; Solo"; a one-word name is
                                            // used whole.
                                            if (splited.Length > 1)
                                            {
                                                row["nameApprovals"] = row["nameApprovals"]?.ToString() + (row["nameApprovals"].ToString() == "" ? splited[0] + " " + splited[splited.Length - 1] : "; " + splited[0] + " " + splited[splited.Length - 1]);
                                            }
                                            else
                                            {
                                                row["nameApprovals"] = row["nameApprovals"]?.ToString() + (row["nameApprovals"].ToString() == "" ? name : "; " + name);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // empLevel is the depth of the absence's employee below the current user,
                        // taken from the descendants table. It stays 0 when the employee is not a
                        // descendant or the table is null.
                        int empLevel = 0;
                        if (dtDescendants != null)
                        {
                            foreach (DataRow rdesc in dtDescendants.Rows)
                            {
                                if (rdesc["idEmployees"].ToString() == row["idEmployees"].ToString())
                                {
                                    empLevel = Convert.ToInt32(rdesc["level"]);
                                    break;
                                }
                            }
                        }

                        // show is cleared only when empLevel is exactly one above the approved
                        // level, either directly or after the escalation below. In every other
                        // case, including empLevel 0 or not above currentLevel, the row is flagged
                        // alreadyApproved, which hides its approve and reject buttons.
                        if (empLevel > currentLevel)
                        {
                            if (empLevel == currentLevel + 1)
                            {
                                show = false;
                            }
                            else if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp)
                            {
                                // Escalation counts down from the whole days waited in steps of
                                // NumberDaysRaiseApprovalLevel, raising currentLevel once per pass
                                // while the counter exceeds the step. With step 3, currentLevel 1
                                // and empLevel 4, a 10-day wait passes at 10 (level 2) and 7
                                // (level 3, and 4 == 3+1 clears show). A 5-day wait reaches only
                                // level 2, so the row stays flagged. A wait no longer than the
                                // step, or a start still in the future, makes no pass.
                                Double totalDates = (DateTime.Now - createdAt).TotalDays;
                                for (int i = (int)totalDates; i > TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel; i = i - TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysRaiseApprovalLevel)
                                {
                                    currentLevel = currentLevel + 1;
                                    if (empLevel == currentLevel + 1)
                                    {
                                        show = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (show)
                        {
                            row["alreadyApproved"] = true;
                        }
                    }
                }

                // Finally approved rows only get their approver names, built the same way as
                // above; their flags stay false, so the grid shows them with the approved image.
                DataRow[] alreadyApproved = dtAlterar.Select("approved = 'True' ");
                if (alreadyApproved != null && alreadyApproved.Length > 0)
                {
                    foreach (DataRow row in alreadyApproved)
                    {
                        var dtApprovals = TimeTrackLogic.DbMethods.GetApprovalsById(row["idAbsences"].ToString());

                        if (dtApprovals != null && dtApprovals.Rows.Count > 0)
                        {
                            foreach (DataRow approval in dtApprovals.Rows)
                            {
                                string[] ids = approval["idEmployeesWhoApproved"].ToString().Split(';');
                                for (int i = 0; i < ids.Length; i++)
                                {
                                    string id = ids[i];
                                    if (string.IsNullOrEmpty(id))
                                        continue;
                                    EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(id));
                                    if (employee != null)
                                    {
                                        string name = employee.Name;
                                        string[] splited = name.Split(' ');
                                        if (splited.Length > 1)
                                        {
                                            row["nameApprovals"] = row["nameApprovals"]?.ToString() + (row["nameApprovals"].ToString() == "" ? splited[0] + " " + splited[splited.Length - 1] : "; " + splited[0] + " " + splited[splited.Length - 1]);
                                        }
                                        else
                                        {
                                            row["nameApprovals"] = row["nameApprovals"]?.ToString() + (row["nameApprovals"].ToString() == "" ? name : "; " + name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
            AppLog.Log.Error("", ex);
        }

        // Every action handler and the postback branch of Page_Load look rows up in this stored
        // table.
        dtAllAbsences = dtAlterar;

        // An empty result still replaces the previous table, so the grid is cleared and the user
        // is told why.
        if (dtAllAbsences.Rows.Count == 0)
            ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");

        return dtAlterar;
    }

    /// <summary>
    /// Sets, for each data row, which status image and which action buttons are visible, from the
    /// approval columns filled in GetTable and from the current user's role. The approve, reject
    /// and download buttons are looked up in the alterarEstado column template; the images are
    /// looked up without naming a column.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        ASPxGridView grid = sender as ASPxGridView;

        var oApprove = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonAprovar");
        var oDiscard = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonRecusar");
        var oToApprove = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
        var oApproved = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
        var oAlreadyApproved = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageAlreadyApproved");

        if (e.RowType == GridViewRowType.Data)
        {
            // Without session logic the row keeps the visibility set in markup.
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            // Rows that are not the user's turn show only the already-approved image, with no
            // approve or reject button.
            if (Convert.ToBoolean(e.GetValue("alreadyApproved")))
            {
                oAlreadyApproved.Visible = true;
                oToApprove.Visible = false;
                oApproved.Visible = false;
                oApprove.Visible = false;
                oDiscard.Visible = false;
                return;
            }

            bool alreadyApprovedByLower = Convert.ToBoolean(e.GetValue("alreadyApprovedByLower"));
            bool approved = Convert.ToBoolean(e.GetValue("approved"));

            // One status image stays visible: ImageApproved for approved rows,
            // ImageAlreadyApproved for rows approved by a lower level, and otherwise
            // ImageNotApproved.
            if (approved)
            {
                oToApprove.Visible = false;
                oAlreadyApproved.Visible = false;
            }
            else if (alreadyApprovedByLower)
            {
                oApproved.Visible = false;
                oToApprove.Visible = false;
            }
            else
            {
                oApproved.Visible = false;
                oAlreadyApproved.Visible = false;
            }

            // Rows without the action template stop here, after their status image is chosen.
            if (oApprove == null || oDiscard == null)
            {
                return;
            }

            // The approve click asks for browser confirmation; returning false from onclick
            // cancels the postback.
            oApprove.Attributes.Add("onclick", "return confirm('" + Resources.Localization.Resx.YouWillApproveTheApplicationForMissingIntendsToContinue + "');");

            // Approved rows can no longer be approved or rejected.
            if (approved)
            {
                oApprove.Visible = false;
                oDiscard.Visible = false;
            }

            string idEmployee = e.GetValue("idEmployee").ToString();
            // The own-data role can still reject but never approve. Other users without
            // AutomaticApproval cannot approve their own absences, the same rule
            // ASPxButtonApproveSelected_Click applies when it skips rows.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                oApprove.Visible = false;
            }
            else if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
            {
                if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() == idEmployee)
                {
                    oApprove.Visible = false;
                }
            }

            // The download button appears only when justificationsCount is above zero.
            System.Web.UI.WebControls.ImageButton buttonDownload = (System.Web.UI.WebControls.ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ImageButtonDownload");
            if (buttonDownload != null)
            {
                int justificationsCount = Convert.ToInt32(e.GetValue("justificationsCount"));
                buttonDownload.Visible = justificationsCount > 0;
            }
        }
    }

    /// <summary>
    /// Opens the creation form without an idAbsence, unlike the edit URL given to the client in
    /// Page_Load.
    /// </summary>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("FormNewAbsences.aspx");
    }

    /// <summary>
    /// Approves one absence from its row button. The first semicolon-separated part of the command
    /// argument is the absence id, which is looked up in dtAllAbsences; an id missing there does
    /// nothing. Exceptions are only logged, with no message, and the grid is then not reloaded.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        try
        {
            string nAbsence = e.CommandArgument.ToString().Split(';')[0];
            DataRow[] atd = dtAllAbsences.Select("idAbsences = '" + nAbsence + "'");
            if (atd != null && atd.Length > 0)
            {
                string employeeID = atd[0]["idEmployee"].ToString();
                DateTime accessDate = Convert.ToDateTime(atd[0]["startDate"]);
                DateTime accessDateEnd = Convert.ToDateTime(atd[0]["endDate"]);
                string comments = atd[0]["comments"].ToString();
                if (string.IsNullOrEmpty(comments))
                {
                    comments += Resources.Localization.Resx.Approved;
                }

                string justify = atd[0]["justify"].ToString();
                string reason = atd[0]["nameReason"].ToString();
                int numberDays = Convert.ToInt32(atd[0]["numberDays"]);
                int hours = Convert.ToInt32(atd[0]["hours"]);
                int minutes = Convert.ToInt32(atd[0]["minutes"]);
                string idReason = atd[0]["idReasons"].ToString();
                DataTable missagens = new DataTable();

                // A locked (validated) start day blocks the approval before anything is written.
                if (Core.CheckIfDayIsLocked(null, Guid.Parse(employeeID), accessDate))
                {
                    ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                //verify
                var dtCheck = TimeTrackLogic.DbMethods.GetEmployeeDatePeriodAbsences(employeeID, accessDate, accessDateEnd);
                // Any absence returned for the employee between the start and end dates stops the
                // approval with an error.
                if (dtCheck.Rows.Count > 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.AlreadyThereIsAnAbsenceInThisPeriodOfTime, "Error");
                    return;
                }

                string nameEmployee = atd[0]["nameEmployee"].ToString();
                // The audit text is formatted from one resource key in Portuguese, English, French
                // and Spanish. It is written before the approval is recorded, so it is logged even
                // when AddOrUpdateApprovals then returns -2.
                string colum1 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "PT"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), reason);
                string colum2 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "EN"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), reason);
                string colum3 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "FR"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), reason);
                string colum4 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "ES"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), reason);
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, colum1, colum2, colum3, colum4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                //Verify if Approved or not
                bool approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("absences", nAbsence, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), employeeID, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval);

                //add approval
                int addApproval = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("absences", nAbsence, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), employeeID, approved);

                // -2 means this user's approval was already recorded while the absence still waits
                // for others; nothing more is done.
                if (addApproval == -2)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals, "Warning");
                    return;
                }

                // A non-final approval only informs the user. When level escalation is enabled it
                // also sends two alerts whose link opens this page for the employee and start
                // date.
                if (!approved)
                {
                    ShowAlertBox(Resources.Localization.Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info");

                    #region Alertas
                    //Alert -> Approval up level
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsAbsences && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp)
                    {
                        TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults.ToString(),
                            accessDate, "", "", "", "", "", nAbsence, "",
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                            Resources.Localization.Resx.Absence, reason);

                        // Pending
                        TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeMarkAbsences.ToString(),
                        accessDate, "", "", "", "", "", nAbsence, "",
                        "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                            Resources.Localization.Resx.Absence, reason);
                    }
                    #endregion
                }
                else
                {
                    // A final approval overwrites both Justify and Comments with a fixed prefix
                    // and the current time formatted yyyy-MM-dd HH:mm:ss.
                    string comment = "Aprovada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    // Approved -> Update through CrudService
                    var absence = TimeTrackLogic.Logic.CrudService.Get<AbsenceDto>(Guid.Parse(nAbsence));
                    // Reason is set again from the row's idReasons; an id that does not parse
                    // becomes Guid.Empty.
                    if (absence != null)
                    {
                        absence.Approved = true;
                        absence.Justify = comment;
                        absence.Comments = comment;
                        absence.Reason = Guid.TryParse(idReason, out Guid reasonGuid) ? reasonGuid : Guid.Empty;
                        absence.UpdatedAt = DateTime.Now;
                        TimeTrackLogic.Logic.CrudService.Update(absence);
                    }

                    // With NeedApprovedBySuperior on and a user who has AdminApprovalBool, the
                    // record is fetched again after the first update and also marked
                    // ApprovedBySuperior.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior && TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                    {
                        var absenceSuper = TimeTrackLogic.Logic.CrudService.Get<AbsenceDto>(Guid.Parse(nAbsence));
                        if (absenceSuper != null)
                        {
                            absenceSuper.Approved = true;
                            absenceSuper.ApprovedBySuperior = true;
                            absenceSuper.Justify = comment;
                            absenceSuper.Comments = comment;
                            absenceSuper.Reason = Guid.TryParse(idReason, out Guid reasonGuid2) ? reasonGuid2 : Guid.Empty;
                            absenceSuper.UpdatedAt = DateTime.Now;
                            TimeTrackLogic.Logic.CrudService.Update(absenceSuper);
                        }
                    }

                    // Recalculation covers the whole span from the absence's start to its end.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        TimeTrackLogic.Logic.Core.RecalcData(null, employeeID, accessDate, accessDateEnd, false);
                    }

                    // Tracking requests receive the approved outcome, not deleted, together with
                    // the acting employee's id.
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(nAbsence, "absences", employeeID, approved, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                    #region Alertas
                    // Both alerts carry the Approved label and a link back to this page for the
                    // employee and start date.
                    TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApprovedRejectedInfo.ToString(),
                        accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Approved,
                        "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                        Resources.Localization.Resx.Absence, reason);

                    TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApproveAbences.ToString(),
                        accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Approved,
                        "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                        Resources.Localization.Resx.Absence, reason);
                    #endregion
                }

                // Reloading re-runs GetTable, so the flags and approver names reflect the new
                // approval.
                loadGrid();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error aprove absence", ex);
        }
    }

    /// <summary>
    /// Rejecting deletes the absence. It runs the same lock check as approval, writes a delete
    /// audit in four languages, removes the record through CrudService, optionally recalculates,
    /// updates tracking requests and sends Disapproved alerts. Exceptions are only logged.
    /// </summary>
    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        try
        {
            string nAbsence = e.CommandArgument.ToString().Split(';')[0];
            DataRow[] atd = dtAllAbsences.Select("idAbsences = '" + nAbsence + "'");
            if (atd != null && atd.Length > 0)
            {
                string employeeID = atd[0]["idEmployee"].ToString();

                string nameEmployee = atd[0]["nameEmployee"].ToString();
                DateTime accessDate = Convert.ToDateTime(atd[0]["startDate"]);

                if (Core.CheckIfDayIsLocked(null, Guid.Parse(employeeID), accessDate))
                {
                    ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                string colum1 = string.Format(Shared.Rm_GetString("DeletedAbsenceForEmployee0WithDate1OfType2", "PT"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), atd[0]["nameReason"].ToString());
                string colum2 = string.Format(Shared.Rm_GetString("DeletedAbsenceForEmployee0WithDate1OfType2", "EN"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), atd[0]["nameReason"].ToString());
                string colum3 = string.Format(Shared.Rm_GetString("DeletedAbsenceForEmployee0WithDate1OfType2", "FR"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), atd[0]["nameReason"].ToString());
                string colum4 = string.Format(Shared.Rm_GetString("DeletedAbsenceForEmployee0WithDate1OfType2", "ES"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), atd[0]["nameReason"].ToString());
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeDelete, colum1, colum2, colum3, colum4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The record is read before Delete because its Reason, SetBySoftware, IdEmployees
                // and DateOfProccess are needed after it is gone.
                var absenceToDelete = System.Linq.Enumerable.FirstOrDefault(TimeTrackLogic.Logic.CrudService.GetByFilters<AbsenceDto>(CrudFilter.Equal(nameof(AbsenceDto.IdAbsences), Guid.Parse(nAbsence))));
                bool deletedAbsence = TimeTrackLogic.Logic.CrudService.Delete<AbsenceDto>(Guid.Parse(nAbsence));

                if (absenceToDelete != null)
                {
                    // Absences with a system-fault reason, or set by software, call
                    // SetWorkResumeSystemAbsencesDeleted for the employee and processed day.
                    if (DomainLogicHelper.IsSystemFault(absenceToDelete.Reason, false) || absenceToDelete.SetBySoftware)
                    {
                        TimeTrackLogic.Logic.Core.SetWorkResumeSystemAbsencesDeleted(absenceToDelete.IdEmployees, absenceToDelete.DateOfProccess);
                    }
                }

                // Admins skip automatic recalculation here, and only the start day is recalculated
                // even for an absence spanning several days.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                {
                    TimeTrackLogic.Logic.Core.RecalcData(null, employeeID, accessDate, accessDate, false);
                }

                // Tracking requests receive not approved and deleted.
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(nAbsence, "absences", employeeID, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                #region Alertas
                TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApprovedRejectedInfo.ToString(),
                    accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Disapproved,
                    "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                    Resources.Localization.Resx.Absence, atd[0]["nameReason"].ToString());

                TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApproveAbences.ToString(),
                    accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Disapproved,
                    "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                    Resources.Localization.Resx.Absence, atd[0]["nameReason"].ToString());
                #endregion

                loadGrid();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error refuse absence", ex);
        }
    }

    /// <summary>
    /// Writes an action audit naming the tree's displayed text and the raw text of both date
    /// pickers, in four languages, then reloads.
    /// </summary>
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        string colum1 = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("AbsencesList", "PT"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
        string colum2 = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("AbsencesList", "EN"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
        string colum3 = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("AbsencesList", "FR"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
        string colum4 = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("AbsencesList", "ES"), this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, colum1, colum2, colum3, colum4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        loadGrid();
    }

    /// <summary>
    /// GetTable's return value is ignored. The grid always binds to dtAllAbsences, which GetTable
    /// replaces only when it gets past its early returns.
    /// </summary>
    private void loadGrid()
    {
        GetTable();

        this.ASPxGridView1.DataSource = this.dtAllAbsences;
        this.ASPxGridView1.KeyFieldName = "idAbsences";
        this.ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Approves every selected row that is still pending. It skips approved rows, the user's own
    /// absences unless AutomaticApproval is set, and rows whose start day is locked, then follows
    /// the same audit, approval, update, recalculation and alert steps as ButtonAprovar_Command.
    /// Each warning or partial approval raises its own alert box.
    /// </summary>
    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // Selection is read through the idAbsences key field set in loadGrid and Page_Load; an
            // empty selection warns and stops.
            List<object> selectedNodes = this.ASPxGridView1.GetSelectedFieldValues(new string[] { "idAbsences" });
            if (selectedNodes.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (object node in selectedNodes)
            {
                DataRow[] row = dtAllAbsences.Select(string.Format("idAbsences = '{0}'", node.ToString()));
                if (row.Length > 0)
                {
                    // Already approved rows are skipped without any message.
                    if (Convert.ToBoolean(row[0]["approved"]))
                    {
                        continue;
                    }

                    string nAbsence = node.ToString();
                    string employeeID = row[0]["idEmployees"].ToString();
                    //verify if user can approve own records (automaticApproval)
                    if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
                    {
                        // Own absences are skipped without a message when the user lacks
                        // AutomaticApproval.
                        if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() == employeeID)
                        {
                            continue;
                        }
                    }
                    DateTime accessDate = Convert.ToDateTime(row[0]["startDate"]);
                    DateTime accessDateEnd = Convert.ToDateTime(row[0]["endDate"]);
                    string comments = Convert.ToString(row[0]["comments"]);
                    if (string.IsNullOrEmpty(comments))
                    {
                        comments += Resources.Localization.Resx.Approved;
                    }

                    string justify = Convert.ToString(row[0]["justify"]);
                    string reason = Convert.ToString(row[0]["nameReason"]);
                    int numberDays = Convert.ToInt32(row[0]["numberDays"]);
                    int hours = Convert.ToInt32(row[0]["hours"]);
                    int minutes = Convert.ToInt32(row[0]["minutes"]);
                    string idReason = row[0]["idReasons"].ToString();
                    string nameEmployee = row[0]["nameEmployee"].ToString();

                    // A locked day skips only this row; the loop goes on with the next one.
                    if (Core.CheckIfDayIsLocked(null, Guid.Parse(employeeID), accessDate))
                    {
                        ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    string colum1 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "PT"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), row[0]["nameReason"].ToString());
                    string colum2 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "EN"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), row[0]["nameReason"].ToString());
                    string colum3 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "FR"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), row[0]["nameReason"].ToString());
                    string colum4 = string.Format(Shared.Rm_GetString("ApprovedAbsenceForEmployee0WithDate1OfType2", "ES"), nameEmployee, accessDate.ToString("yyyy-MM-dd"), row[0]["nameReason"].ToString());
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, colum1, colum2, colum3, colum4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    //Verify if Approved or not
                    bool approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("absences", nAbsence, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), employeeID, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval);

                    //add approval
                    int addApproval = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("absences", nAbsence, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), employeeID, approved);

                    // A repeated approval warns and moves on to the next row instead of ending the
                    // batch.
                    if (addApproval == -2)
                    {
                        ShowAlertBox(Resources.Localization.Resx.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals, "Warning");
                        continue;
                    }

                    if (!approved)
                    {
                        ShowAlertBox(Resources.Localization.Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info");

                        #region Alertas
                        //Alert -> Approval up level
                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsAbsences && TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp)
                        {
                            TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults.ToString(),
                                accessDate, "", "", "", "", "", nAbsence, "",
                                "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                                Resources.Localization.Resx.Absence, reason);

                            // Pending
                            TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeMarkAbsences.ToString(),
                            accessDate, "", "", "", "", "", nAbsence, "",
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                            Resources.Localization.Resx.Absence, reason);
                        }
                        #endregion
                    }
                    else
                    {
                        //Aprove
                        string comment = "Aprovada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                        // Approved -> Update through CrudService
                        var absenceRec = TimeTrackLogic.Logic.CrudService.Get<AbsenceDto>(Guid.Parse(nAbsence));
                        if (absenceRec != null)
                        {
                            absenceRec.Approved = true;
                            absenceRec.Justify = comment;
                            absenceRec.Comments = comment;
                            absenceRec.Reason = Guid.TryParse(idReason, out Guid reasonGuid) ? reasonGuid : Guid.Empty;
                            absenceRec.UpdatedAt = DateTime.Now;
                            TimeTrackLogic.Logic.CrudService.Update(absenceRec);
                        }

                        // As with a single approval, the record may be updated twice, the second
                        // time adding ApprovedBySuperior.
                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior && TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                        {
                            var absenceSup = TimeTrackLogic.Logic.CrudService.Get<AbsenceDto>(Guid.Parse(nAbsence));
                            if (absenceSup != null)
                            {
                                absenceSup.Approved = true;
                                absenceSup.ApprovedBySuperior = true;
                                absenceSup.Justify = comment;
                                absenceSup.Comments = comment;
                                absenceSup.Reason = Guid.TryParse(idReason, out Guid reasonGuid2) ? reasonGuid2 : Guid.Empty;
                                absenceSup.UpdatedAt = DateTime.Now;
                                TimeTrackLogic.Logic.CrudService.Update(absenceSup);
                            }
                        }

                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                        {
                            TimeTrackLogic.Logic.Core.RecalcData(null, employeeID, accessDate, accessDateEnd, false);
                        }

                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(nAbsence, "absences", employeeID, approved, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                        #region Alertas
                        TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApprovedRejectedInfo.ToString(),
                            accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Approved,
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                            Resources.Localization.Resx.Absence, reason);

                        TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApproveAbences.ToString(),
                            accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Approved,
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                            Resources.Localization.Resx.Absence, reason);
                        #endregion
                    }
                }
            }
            // Reloaded once after all rows, so the grid reflects every change made in the loop.
            loadGrid();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Deletes every selected absence whose start day is not locked, with the same post-delete
    /// steps as ButtonRecusar_Command but without an audit entry. Locked rows warn and are skipped;
    /// exceptions are logged and end the remaining loop.
    /// </summary>
    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> selectedNodes = this.ASPxGridView1.GetSelectedFieldValues(new string[] { "idAbsences" });
            if (selectedNodes.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            foreach (object node in selectedNodes)
            {
                DataRow[] row = dtAllAbsences.Select(string.Format("idAbsences = '{0}'", node.ToString()));
                if (row.Length > 0)
                {
                    string nAbsence = node.ToString();
                    string employeeID = row[0]["idEmployees"].ToString();
                    string idReason = row[0]["idReasons"].ToString();
                    string nameEmployee = row[0]["nameEmployee"].ToString();
                    DateTime accessDate = Convert.ToDateTime(row[0]["startDate"]);

                    if (Core.CheckIfDayIsLocked(null, Guid.Parse(employeeID), accessDate))
                    {
                        ShowAlertBox(Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    // Read before deletion for the system-fault check below.
                    var absenceToDelete = System.Linq.Enumerable.FirstOrDefault(TimeTrackLogic.Logic.CrudService.GetByFilters<AbsenceDto>(CrudFilter.Equal(nameof(AbsenceDto.IdAbsences), Guid.Parse(nAbsence))));
                    bool deletedAbsence = TimeTrackLogic.Logic.CrudService.Delete<AbsenceDto>(Guid.Parse(nAbsence));
                    if (absenceToDelete != null)
                    {
                        if (DomainLogicHelper.IsSystemFault(absenceToDelete.Reason, false) || absenceToDelete.SetBySoftware)
                        {
                            TimeTrackLogic.Logic.Core.SetWorkResumeSystemAbsencesDeleted(absenceToDelete.IdEmployees, absenceToDelete.DateOfProccess);
                        }
                    }

                    // Admins skip recalculation, and only the start day is recalculated.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                    {
                        TimeTrackLogic.Logic.Core.RecalcData(null, employeeID, accessDate, accessDate, false);
                    }

                    //Tracking request
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(nAbsence, "absences", employeeID, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                    #region Alertas
                    TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApprovedRejectedInfo.ToString(),
                        accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Disapproved,
                        "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                        Resources.Localization.Resx.Absence, row[0]["nameReason"].ToString());

                    TimeTrackLogic.Logic.Core.needToSendAlert(employeeID, AppIdentifiers.idAlertsTypeApproveAbences.ToString(),
                        accessDate, "", "", "", "", "", nAbsence, Resources.Localization.Resx.Disapproved,
                        "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employeeID + "&date=" + accessDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl,
                        Resources.Localization.Resx.Absence, row[0]["nameReason"].ToString());
                    #endregion
                }
            }
            // One reload after the loop refreshes all deleted rows at once.
            loadGrid();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Picking a start date snaps the range to that whole month. A pick on the 17th of a 30-day
    /// month sets the start to the 1st and the end to the 30th; DaysInMonth also gives 29 for
    /// February in leap years.
    /// </summary>
    protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
    {
        this.ASPxDateEdit2.Date = new DateTime(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month, DateTime.DaysInMonth(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month));
        this.ASPxDateEdit1.Date = new DateTime(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month, 1);
    }

    /// <summary>
    /// Any end date the user picks is replaced by the last day of the start date's month. With a
    /// start on the 1st of a 31-day month, the end becomes the 31st whatever was chosen.
    /// </summary>
    protected void ASPxDateEdit2_DateChanged(object sender, EventArgs e)
    {
        this.ASPxDateEdit2.Date = new DateTime(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month, DateTime.DaysInMonth(this.ASPxDateEdit1.Date.Year, this.ASPxDateEdit1.Date.Month));
    }

    /// <summary>
    /// Handles the grid's built-in delete. Cancelling stops the grid from deleting from its data
    /// source itself; the outcome reaches client script through the cpAlertIcon and cpAlertMessage
    /// JS properties.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        e.Cancel = true;

        // The key comes from KeyFieldName idAbsences, set in Page_Load and loadGrid.
        string nAbsence = e.Keys["idAbsences"].ToString();

        DataRow[] atd = dtAllAbsences.Select("idAbsences = '" + nAbsence + "'");
        if (atd != null && atd.Length > 0)
        {
            string employeeID = atd[0]["idEmployee"].ToString();
            // returnValue starts at 0 and becomes -1 only when Delete returns false. A locked day
            // returns early with a warning and skips both messages below.
            int returnValue = 0;

            try
            {
                string nameEmployee = atd[0]["nameEmployee"].ToString();
                DateTime accessDate = Convert.ToDateTime(atd[0]["startDate"]);
                if (Core.CheckIfDayIsLocked(null, Guid.Parse(employeeID), accessDate))
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    return;
                }

                var absenceToDelete = System.Linq.Enumerable.FirstOrDefault(TimeTrackLogic.Logic.CrudService.GetByFilters<AbsenceDto>(CrudFilter.Equal(nameof(AbsenceDto.IdAbsences), Guid.Parse(nAbsence))));
                // The record is read before the delete, for the system-fault check that follows.
                returnValue = TimeTrackLogic.Logic.CrudService.Delete<AbsenceDto>(Guid.Parse(nAbsence)) ? 0 : -1;
                if (absenceToDelete != null)
                {
                    if (DomainLogicHelper.IsSystemFault(absenceToDelete.Reason, false) || absenceToDelete.SetBySoftware)
                    {
                        TimeTrackLogic.Logic.Core.SetWorkResumeSystemAbsencesDeleted(absenceToDelete.IdEmployees, absenceToDelete.DateOfProccess);
                    }
                }

                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                {
                    TimeTrackLogic.Logic.Core.RecalcData(null, employeeID, accessDate, accessDate, false);
                }

                //Tracking request
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(nAbsence, "absences", employeeID, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error simpleButtonDel_Click on EmployeesOuts", ex);
            }

            if (returnValue == -1)
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeletingAbsence;
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.AbsenceHasBeenDeletedSuccessfully;

                // Only the success branch reloads the grid.
                loadGrid();
            }
        }
    }

    /// <summary>
    /// Passes the command argument unchanged to DownloadAbsences.
    /// </summary>
    protected void ImageButtonDownload_Command(object sender, CommandEventArgs e)
    {
        DownloadAbsences(e.CommandArgument.ToString());
    }
}
