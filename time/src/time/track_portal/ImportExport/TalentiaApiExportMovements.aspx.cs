/*
 * Pairs each selected employee's time movements into entry/exit rows for a date range and sends
 * those pairs to the Talentia API. The Consult button checks the dates and employee selection,
 * rebuilds a session-held DataTable and fills it by calling LoadEmployeeData once per selected
 * employee. Page_Load rebinds the grid from that table on every later request. The Export button
 * needs a filled table and all three connection fields, then blocks while GetDataFromUManAsync
 * posts every row that has an exit, one call at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.integration;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class TalentiaApiExportMovements : BasePageExtended
    {
        /// <summary>
        /// Kept in session so the consulted pairs survive postbacks and can be read later by the
        /// export click; it stays null until the first consult.
        /// </summary>
        public DataTable TalentiaApiExportMovementsList
        {
            get { return GetSessionValue<DataTable>(nameof(TalentiaApiExportMovementsList)); }
            set { SetSessionValue(nameof(TalentiaApiExportMovementsList), value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //Access control of pages without master page
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            //Load language resources
            loadLanguageResources();

            #region Check if page is not in async or initial load!
            // On the first GET the page records the view and seeds both date editors from the
            // employee filter dates, then returns before any grid binding, since nothing has been
            // consulted yet.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Talentia", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                return;
            }
            #endregion

            #region Load Grid
            // Later requests rebind the grid from the session table each time, so the grid keeps
            // showing the last consult across postbacks and callbacks.
            if (TalentiaApiExportMovementsList != null)
            {
                ASPxGridView1.DataSource = TalentiaApiExportMovementsList;
                ASPxGridView1.DataBind();
            }
            #endregion
        }

        /// <summary>
        /// Load language resources from resx
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "Talentia");
            SetActiveMenuItems("ParentImportExport", "Talentia");

            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.Export;

            ConfigureGridResources(ASPxGridView1);
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The table is rebuilt on every consult, dropping rows from earlier queries; column
            // order must match the Rows.Add call in LoadEmployeeData.
            TalentiaApiExportMovementsList = new DataTable();
            TalentiaApiExportMovementsList.Columns.Add("idMovimentsEntry");
            TalentiaApiExportMovementsList.Columns.Add("idMovimentsExit");
            TalentiaApiExportMovementsList.Columns.Add("number");
            TalentiaApiExportMovementsList.Columns.Add("name");
            TalentiaApiExportMovementsList.Columns.Add("department");
            TalentiaApiExportMovementsList.Columns.Add("entry");
            TalentiaApiExportMovementsList.Columns.Add("exit");
            // Pairs for all selected employees are appended to the one table, grouped by employee
            // in the order the selection returns them.
            List<EmployeeReportDto> something = SelectionTree.GetSelectedNodesReport();

            foreach (var me in something)
            {
                LoadEmployeeData(me.IdEmployees.ToString());
            }

            ASPxGridView1.DataSource = TalentiaApiExportMovementsList;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Pairs one employee's movements in the order the query returns them. Example with entry
        /// 08:00, exit 12:00, entry 13:00 and exit 17:00 on one workday: 08:00 is held, 12:00
        /// writes the row 08:00–12:00 and resets the hold, 13:00 is held, and 17:00 writes
        /// 13:00–17:00. A movement still held when the loop ends produces no row.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            // Guid.Parse throws FormatException if the id is not a GUID, which ends the whole
            // consult.
            Guid idemp = Guid.Parse(idEmployee);
            List<Guid> idEmployees = new List<Guid>
            {
                idemp
            };
            var startDate = ASPxDateEdit1.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            var timeTrackDb = TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startDate, endDate, false);
            // With no movements the work-resume lookup is skipped and the employee adds no rows.
            if (timeTrackDb == null || timeTrackDb.Rows.Count <= 0) return;

            var workResumeAggregate = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(idEmployees,
                startDate,
                endDate, false, false, false, false, false, false, false);

            // default(DateTime) works as the "nothing held" marker. The first row's workday always
            // differs from it, so the first row always starts a pair.
            DateTime dataCalc = new DateTime();
            DateTime data = new DateTime();
            string idmov = "";
            foreach (DataRow row in timeTrackDb.Rows)
            {
                DateTime datamov = Convert.ToDateTime(row["date"]);
                string movType = row["movimentType"].ToString();
                DateTime dataresumo = datamov.Date;
                // A movement inside a work resume's StartOfDay–EndOfDay span counts toward that
                // resume's Date. For example, an exit at 02:00 on a shift that started the evening
                // before is paired with that evening's entry. Without a match, the calendar date
                // is used.
                var workresumodia = workResumeAggregate.FirstOrDefault(x => x.WorkResume.StartOfDay <= datamov && x.WorkResume.EndOfDay >= datamov);
                if (workresumodia != null)
                    dataresumo = workresumodia.WorkResume.Date;
                // A movement on a new workday becomes the held start whatever its type, so a pair
                // never spans two workdays.
                if (dataCalc != dataresumo)
                {
                    data = datamov;
                    dataCalc = dataresumo;
                    idmov = row["idMoviments"].ToString();
                }
                else
                {
                    // A non-entry movement closes the pair. Resetting the marker makes the next
                    // movement start a new pair, even on the same workday.
                    if (!DomainLogicHelper.IsEntryMovement(movType, false))
                    {
                        TalentiaApiExportMovementsList.Rows.Add(idmov, row["idMoviments"].ToString(), row["number"].ToString(), row["name"].ToString(), row["depName"].ToString(), data.ToString("yyyy-MM-dd HH:mm:ss"), datamov.ToString("yyyy-MM-dd HH:mm:ss"));
                        data = new DateTime();
                        dataCalc = new DateTime();
                        idmov = "";
                    }
                    else
                    {
                        // A second entry before any exit replaces the held entry, so only the
                        // latest entry is paired.
                        data = datamov;
                        dataCalc = dataresumo;
                        idmov = row["idMoviments"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Sends each paired row to the Talentia API.
        /// </summary>
        private async Task GetDataFromUManAsync()
        {
            // ServicePointManager settings apply to the whole process, not only to this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            TalentiaApi talent = new TalentiaApi(TimeTrackLogic.Logic, ASPxTextBoxWS.Text, ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text);
            talent.Token = "";

            // Each call is awaited before the next. An exception stops the remaining rows and goes
            // up to ButtonCreate_Click.
            foreach (DataRow dr in TalentiaApiExportMovementsList.Rows)
            {
                if (dr["exit"].ToString() != "")
                {
                    await talent.AddMovements(new TalentiaApi.Movements
                    {
                        UserIdentifier = dr["number"].ToString(),
                        Startdate = Convert.ToDateTime(dr["entry"]).ToString("yyyy-MM-dd HH:mm:ss"),
                        Enddate = Convert.ToDateTime(dr["exit"]).ToString("yyyy-MM-dd HH:mm:ss")

                    });
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (TalentiaApiExportMovementsList == null || TalentiaApiExportMovementsList.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            if (string.IsNullOrEmpty(ASPxTextBoxWS.Text) || string.IsNullOrEmpty(ASPxTextBoxLogin.Text) || string.IsNullOrEmpty(ASPxTextBoxPassword.Text))
            {
                ShowAlertBox(Resx.YouMustFillAllFieldsWithValidValues, "Error");
                return;
            }

            // Blocks the request until every row has been sent. A failure reaches the page wrapped
            // in an AggregateException, and then the success alert is not shown.
            Task.Run(() => GetDataFromUManAsync()).Wait();
            ShowAlertBox(Resx.ProcessImportCompleted, "Success");
        }
    }
}
