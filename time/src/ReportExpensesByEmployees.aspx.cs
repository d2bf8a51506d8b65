/*
 * Builds an expense report for chosen employees over a date range and shows it in a web document
 * viewer. On the first load, the page checks access to the expense-report function, sets the
 * labels and fills the dates from the user's stored filters; it hides the employee picker for
 * users limited to their own data. Generating validates the dates, then GenerateData stores the
 * employees and their expenses in session and GenerateReport reads those lists back to bind the
 * report. GenerateData clears the expense list on an empty selection or an error, so
 * GenerateReport shows its no-data message instead of a previous result.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System.Linq;
using track.infrastructure.reporting.XtraReports;
using track.application.Helpers;

public partial class ReportExpensesByEmployees : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelEmployee;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    public List<ExpenseWithApprovalsDto> ReportExpensesByEmployeesList
        {
            get { return GetSessionValue<List<ExpenseWithApprovalsDto>>("ReportExpensesByEmployeesList"); }
            set { SetSessionValue("ReportExpensesByEmployeesList", value); }
        }

        public List<EmployeeReportDto> SelectedEmployeesExpensesByEmployees
        {
            get { return GetSessionValue<List<EmployeeReportDto>>("SelectedEmployeesExpensesByEmployees"); }
            set { SetSessionValue("SelectedEmployeesExpensesByEmployees", value); }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Access is tied to the employee expense report function; without it the load ends
            // here.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalExpensesReportEmployee)) return;

        // The dates are only filled on the first load, so the user's changes survive later
        // postbacks.
        if (!IsCallback && !IsPostBack)
            {
                loadLanguageResources();
                ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Employees, "Despesas por funcionário");
            SetActiveMenuItems("ParentEmployees", "ReportExpenseEmployee");
            PageHeaderLabel.Text = "Despesas por funcionário";
            ASPxLabelEmployee.Text = Resx.Employees + ":";
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ASPxButtonReport.Text = Resx.GenerateReport;
        }

        private void InitData()
        {
            // Filtro por empregado desativado para quem não acede a mais que um empregado. 
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployee.Visible = false;
            }
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Verifica se a data inicial é maior que a data final
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Gerar dados
            GenerateData();

            //Gerar report
            GenerateReport();
        }

        private void GenerateData()
        {
            try
            {
                //Pequisar dados dos empregados do filtro
                SelectedEmployeesExpensesByEmployees = Logic.EmployeeDetails.Role.OnlyIsDataBool
                    ? Logic.EmployeeDetails.EmployeeReportList
                    : SelectionTree.GetSelectedNodesReport();

                if (SelectedEmployeesExpensesByEmployees.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    // Clearing the list makes GenerateReport stop at its no-data check.
                    ReportExpensesByEmployeesList = null;
                    return;
                }

                //Executa função
                ReportExpensesByEmployeesList = Logic.ExpenseRepository.GetExpenseListDto(
                    SelectedEmployeesExpensesByEmployees.Select(x => x.IdEmployees).ToList(),
                    ASPxDateEditStartDate.Date.Date,
                    AppConstants.GetEndDay(ASPxDateEditEndDate.Date),
                    Convert.ToInt32(ASPxRadioButtonList.Value)
                    );

            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
                // A null list sends GenerateReport down its no-data path after this error box.
                ReportExpensesByEmployeesList = null;
                ShowAlertBox("Erro ao gerar os dados do relatório.", "Error");
            }
        }

        private void GenerateReport()
        {
            // Verifica se há dados para o relatório
            if (ReportExpensesByEmployeesList == null || ReportExpensesByEmployeesList.Count == 0)
            {
                // Hiding the viewer removes any report shown by an earlier run.
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            XtraReport xtraReport;

            // Adiciona em xtraReportByEmployees os dados
            var xtraReportByEmployees = new XtraReportExpensesByEmployees(Logic);
            xtraReportByEmployees.addData(
                ReportExpensesByEmployeesList,         // Info de cada entrada de despesas de funcionario
                SelectedEmployeesExpensesByEmployees,  // Info do funcionario para o cabecalho do relatorio
                ASPxDateEditStartDate.Date.Date,       // Start Date
                ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1),  // End Date com o hora, para filtro de hora de inicio e fim de cada expense
                TimeTrackLogic.BrandConfig             // Informação do brand para completar layout do report
                );
            
            xtraReport = xtraReportByEmployees;

            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a cached web source for the viewer to open.
            var source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(xtraReport);

            // Abrir o relatório
            ASPxWebDocumentViewer1.OpenReport(source);
        }
}
