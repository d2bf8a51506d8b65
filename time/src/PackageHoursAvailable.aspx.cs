/*
 * Shows each selected employee's package-hours balance for the current month. GetTable loads all
 * stored HourPackageDto rows for those employees and takes the one matching the current month and
 * year. When none exists, it builds an unsaved in-memory row whose balance comes from
 * Core.GetTotalPackageHours. The resulting list is kept in session and rebound on every postback
 * and callback.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;
using track.application.Models;

public partial class PackageHoursAvailable : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxGridView ASPxGridView1;

    public List<PackageHourAvailableViewModel> PackageHoursAvailableList
    {
        get { return GetSessionValue<List<PackageHourAvailableViewModel>>("PackageHoursAvailableList"); }
        set { SetSessionValue("PackageHoursAvailableList", value); }
    }

    protected GenericExport btnExport;

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(
            AppIdentifiers.idFunctionstimetrackPortalPackageHoursAvailable,
            TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModulePackageHours == true))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("PackageHoursTotal", "");
            // For data-only roles the employee selector and its label are hidden, so the query
            // runs on what GetSelectedEmployeesByRole returns for that role.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }
            // The first GET returns before binding, because no list has been built yet.
            return;
        }

        BindGridView();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.PackageHoursTotal);
        SetActiveMenuItems("ParentTime", "PackageHoursTotal");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.PackageHoursTotal;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = PackageHoursAvailableList;
        ASPxGridView1.DataBind();
    }

    public void GetTable()
    {
        var employeeList = SelectionTree.GetSelectedEmployeesByRole();
        // Sorted by employee, then by date descending. When several stored rows share the current
        // month and year, FirstOrDefault below picks the one with the latest Date.
        var hourPackages = CrudService.GetByFilter<HourPackageDto>(CrudFilter.In("IdEmployee", employeeList)).OrderBy(x => x.IdEmployee).ThenByDescending(x => x.Date).ToList();
        int currentMonth = DateTime.Now.Month;
        int currentYear = DateTime.Now.Year;
        var hoursPackageList = new List<HourPackageDto>();

        foreach (var idEmployee in employeeList)
        {
            var hourPackage = hourPackages.FirstOrDefault(x => x.IdEmployee == idEmployee && x.Month == currentMonth && x.Year == currentYear);
            if (hourPackage == null)
            {
                // The fallback row is built only in memory and is never saved here; its dates are
                // the current time.
                float hourPackageBalance = Core.GetTotalPackageHours(idEmployee, DateTime.Now);
                var newHourPackage = new HourPackageDto()
                {
                    IdEmployee = idEmployee,
                    Date = DateTime.Now,
                    Month = currentMonth,
                    Year = currentYear,
                    Balance = hourPackageBalance,
                    CreatedAt = DateTime.Now,
                };
                hoursPackageList.Add(newHourPackage);
            }
            else
            {
                hoursPackageList.Add(hourPackage);
            }
        }

        // Exactly one row is added per selected employee, so the list is empty only when no
        // employee is selected.
        PackageHoursAvailableList = ViewModelFactory.CreateMany(hoursPackageList);
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursAvailableList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        if (PackageHoursAvailableList.Count == 0)
            ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info", "");

        BindGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }
}
