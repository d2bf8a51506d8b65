/*
 * Gathers clock movements for employees picked in a selection tree over a date range, shows them
 * in a grid and sends them to a uMan web service. Consult queries the database and stores the list
 * in session, and later postbacks rebind the grid from it. Export sends only that stored list, so
 * Consult must run first. A changed date range or selection is not sent until Consult runs again.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Threading.Tasks;
using track.application;
using track.domain;
using track.domain.Entities;
using track.infrastructure.integration;
using static track.infrastructure.integration.uManWS;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using ILogicContext = track.application.Interfaces.ILogicContext;

namespace time.track_portal.ImportExport
{
    public partial class uManWSExportMovements : BasePageExtended
    {
        /// <summary>
        /// Kept in session so the consulted list survives until Export; it is null before the first
        /// Consult.
        /// </summary>
        public List<MovementUMan> uManWSExportMovementsList
        {
            get => GetSessionValue<List<MovementUMan>>("uManWSExportMovementsList");
            set => SetSessionValue("uManWSExportMovementsList", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            bool? pageAccess = TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation ?? false;
            if (!ValidateUserAccess(null, pageAccess))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("uMan");

                // Only the first visit seeds the date range from the employee detail filters;
                // later postbacks keep what the user entered.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                return;
            }

            if (uManWSExportMovementsList != null)
            {
                ASPxGridView1.DataSource = uManWSExportMovementsList;
                ASPxGridView1.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, "uMan");
            SetActiveMenuItems("ParentImportExport", "uManExport");
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.Export;
            ConfigureGridResources(ASPxGridView1);
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal start and end dates pass, giving a one-day range.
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

            // Replaced with an empty list before the query, so a failing query leaves no rows from
            // a previous Consult.
            uManWSExportMovementsList = new List<MovementUMan>();
            string IdEmployeesList = SelectionTree.GetSelectedIdEmployeesList();
            // The end is pushed to the last second of its day: a range of 1 to 31 January queries
            // from 1 Jan 00:00:00 to 31 Jan 23:59:59.
            DataRowCollection drArray = TimeTrackLogic.DbMethods.GetEmployeesMovimentsFromInterval(IdEmployeesList, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1)).Rows;
            foreach (DataRow dr in drArray)
            {
                // The HR employee number becomes the uMan employee id, and the terminal code
                // becomes its terminal id.
                uManWSExportMovementsList.Add(new MovementUMan()
                {
                    EmployeeId = dr["rhEmployeeNumber"].ToString(),
                    Timestamp = Convert.ToDateTime(dr["date"]),
                    TerminalId = dr["code"].ToString(),
                    EmployeeCompany = dr["CompanyNumber"].ToString()
                });
            }

            ASPxGridView1.DataSource = uManWSExportMovementsList;
            ASPxGridView1.DataBind();
        }
        
        private async Task GetDataFromUManAsync()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            uManWS uw = new uManWS(ASPxTextBoxWS.Text, ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text);
            // The list is read into a local while still on the request thread, so the pool thread
            // never touches session.
            List<MovementUMan> movements = uManWSExportMovementsList;
            // ConfigureAwait(false) lets the rest of this method finish without the request
            // context, which ButtonCreate_Click is blocking while it waits.
            await Task.Run(() => uw.SendMovementsAsync(movements)).ConfigureAwait(false);
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (uManWSExportMovementsList == null || uManWSExportMovementsList.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            // The service URL and credentials are checked only here, before sending.
            if (string.IsNullOrEmpty(ASPxTextBoxWS.Text) || string.IsNullOrEmpty(ASPxTextBoxLogin.Text) || string.IsNullOrEmpty(ASPxTextBoxPassword.Text))
            {
                ShowAlertBox(Resx.YouMustFillAllFieldsWithValidValues, "Error");
                return;
            }

            try
            {
              // Blocks until the send completes. GetResult rethrows the original exception rather
              // than an AggregateException, so its message reaches the alert below.
              GetDataFromUManAsync().GetAwaiter().GetResult();
                ShowAlertBox(Resx.ProcessImportCompleted, "Success");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Erro no envio para uMan", ex);
                ShowAlertBox($"Erro ao enviar movimentos: {ex.Message}", "Error");
            }
        }
    }
}
