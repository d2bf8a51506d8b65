/*
 * Reads employees from a uMan web service into a list held in session, shows it in a grid, and
 * then creates or updates local departments and employees from it. Consult fetches with the
 * entered URL and credentials, and later postbacks rebind the grid from session. Create walks the
 * stored list and creates each missing department by code. It then matches the employee by number
 * or HR number and adds or overwrites it. In cloud mode, entries whose company token differs from
 * the current client id are skipped.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using track.application;
using track.domain;
using track.domain.Entities;
using track.infrastructure.integration;
using track.infrastructure.logging;
using static track.infrastructure.integration.uManWS;
using track.resources.Resources.Localization;
using ILogicContext = track.application.Interfaces.ILogicContext;

namespace time.track_portal.ImportExport
{
    public partial class uManWSImportEmployees : BasePageExtended
    {
        /// <summary>
        /// Kept in session; it is null until a Consult stores a result, and it is the only input
        /// Create reads.
        /// </summary>
        public List<EmployeeUMan> uManWSImportEmployeesList
        {
            get => GetSessionValue<List<EmployeeUMan>>("uManWSImportEmployeesList");
            set => SetSessionValue("uManWSImportEmployeesList", value);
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
                return;
            }

            if (uManWSImportEmployeesList != null)
            {
                ASPxGridView1.DataSource = uManWSImportEmployeesList;
                ASPxGridView1.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, "uMan");
            SetActiveMenuItems("ParentImportExport", "uManImport");
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.Import;
            ConfigureGridResources(ASPxGridView1);
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Runs on a pool thread and waits for it; a failure comes back wrapped in an
            // AggregateException and is shown to the user.
            try
            {
                Task.Run(() => GetDataFromUManAsync()).Wait();
            }
            catch (AggregateException ex)
            {
                AppLog.Log.Error("uManWSImportEmployees", ex);
                ShowAlertBox(Resx.AnErrorOccurredCommunicatingWithTheServerPleaseCheckYourConnectionAndTryAgain, "Error");
            }

            // Bound even after a failure or failed validation, which leaves the session list
            // unchanged.
            ASPxGridView1.DataSource = uManWSImportEmployeesList;
            ASPxGridView1.DataBind();
        }

        private async Task GetDataFromUManAsync()
        {
            if (string.IsNullOrEmpty(ASPxTextBoxWS.Text) || string.IsNullOrEmpty(ASPxTextBoxLogin.Text) || string.IsNullOrEmpty(ASPxTextBoxPassword.Text))
            {
                ShowAlertBox(Resx.YouMustFillAllFieldsWithValidValues, "Error");
                return;
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            uManWS uw = new uManWS(ASPxTextBoxWS.Text, ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text);
            // Replaces the session list with whatever the service returns.
            uManWSImportEmployeesList = await uw.GetEmployees("", 30);
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (uManWSImportEmployeesList == null || uManWSImportEmployeesList.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            // There is no try block here, so an exception ends the request, and entries handled
            // before it are not undone here.
            foreach (EmployeeUMan employee in uManWSImportEmployeesList)
            {
                if (TimeTrackLogic.Logic.UseCloud && employee.companyToken != TimeTrackLogic.Logic.ClientId)
                    continue;

                // Departments are matched by code. A missing one is created with parent
                // AppIdentifiers.idDepartment and cached, so later employees with that code reuse
                // it. It is created even if the employee is then skipped.
                DepartmentDto Department = TimeTrackLogic.Logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == employee.departmentId);
                if (Department == null)
                {
                    Department = new DepartmentDto()
                    {
                        Code = employee.departmentId,
                        Name = employee.departmentDescription,
                        IdFather = AppIdentifiers.idDepartment
                    };
                    TimeTrackLogic.Logic.CrudService.Add<DepartmentDto>(Department);
                    TimeTrackLogic.Logic.AuxiliarTables.Departments.Add(Department);
                }

                // Rows with a non-numeric employee id are skipped.
                if (!int.TryParse(employee.employeeId, out int employeeNumber))
                    continue;
                // The resignation date counts only when it is later than admission; otherwise 31
                // Dec 2100 is used. For example, admission on 10 Jan 2020 with resignation on 1
                // May 2019 gives 31 Dec 2100.
                DateTime ExitDate = employee.resignationDate > employee.admissionDate ? employee.resignationDate : new DateTime(2100, 12, 31);
                // The employee is disabled only once the exit moment has passed. An exit date of
                // today at midnight is already before now, so it disables.
                bool Enable = !(ExitDate < DateTime.Now);

                // Matches on either the local number or the HR number, so an entry can land on a
                // record found by just one of them; the first match wins.
                EmployeeDto Employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.Number == employeeNumber || x.RhEmployeeNumber == employee.employeeId);
                if (Employee == null)
                {
                    Employee = new EmployeeDto()
                    {
                        Number = employeeNumber,
                        RhEmployeeNumber = employee.employeeId,
                        Name = employee.name,
                        IdDepartment = Department.IdDepartment,
                        JoinDateDecrypt = employee.admissionDate,
                        ExitDateDecrypt = ExitDate,
                        CompanyNumber = employee.companyToken,
                        CompanyName = employee.companyToken,
                        Enable = Enable
                    };
                    TimeTrackLogic.Logic.CrudService.Add<EmployeeDto>(Employee);
                    TimeTrackLogic.Logic.AuxiliarTables.Employees.Add(Employee);
                }
                else
                {
                    // Every mapped field is overwritten, the number included; the company token
                    // fills both company number and company name.
                    Employee.Number = employeeNumber;
                    Employee.RhEmployeeNumber = employee.employeeId;
                    Employee.Name = employee.name;
                    Employee.IdDepartment = Department.IdDepartment;
                    Employee.JoinDateDecrypt = employee.admissionDate;
                    Employee.ExitDateDecrypt = ExitDate;
                    Employee.Enable = Enable;
                    Employee.CompanyNumber = employee.companyToken;
                    Employee.CompanyName = employee.companyToken;
                    TimeTrackLogic.Logic.CrudService.Update<EmployeeDto>(Employee);
                }
            }

            // Refreshed once after the whole list is processed.
            RefreshEmployeesDepartmentsData(true, true);
            ShowAlertBox(Resx.ProcessImportCompleted, "Success");
        }
    }
}
