/*
 * Lists package-hours resume records for the selected employees within a date range and lets
 * authorized users switch each row between approved and not approved. The chosen range is written
 * back to the user's stored date filters, which prefill the editors on the next first load. The
 * list lives in session and is rebound on postbacks and callbacks. Row approval arrives as an
 * "approve:" custom callback and disapproval as the grid's row-delete command. Both go through
 * ProcessHoursPackageResume and then GetTable reloads.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using track.application.Models;

public partial class PackageHoursResume : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel4;
    protected ASPxDateEdit ASPxDateEditStart;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEditEnd;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton approveButton;
    protected GridViewCommandColumnCustomButton disapproveButton;
    protected GenericExport btnExport;

    public List<PackageHoursViewModel> PackageHoursResumeList
    {
        get { return GetSessionValue<List<PackageHoursViewModel>>("PackageHoursResumeList"); }
        set { SetSessionValue("PackageHoursResumeList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(
            AppIdentifiers.idFunctionstimetrackPortalPackageHoursResume,
            TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModulePackageHours == true))
            return;
        // Stops before any control is touched when the session is not ready.
        if (!IsSessionReady()) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("PackageHours", "");
            // The editors start from the filters stored by the last GetTable call.
            ASPxDateEditStart.Date = EmployeeDetails.StartDateFilters;
            ASPxDateEditEnd.Date = EmployeeDetails.EndDateFilters;

            // Data-only roles lose the employee selector, so selection falls back to
            // GetSelectedEmployeesByRole.
            if (EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }
        }
        else
        {
            // Rebinds the session list on postbacks and callbacks, so grid paging and row
            // callbacks have data.
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.PackageHours);
        SetActiveMenuItems("ParentTime", "PackageHours");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.PackageHours;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.EndDate + ":";
        ASPxLabel4.Text = Resx.StartDate + ":";
        ASPxButton2.Text = Resx.Consult;
    }

    private void BindGridView()
    {
        BindGridViewSafe(ASPxGridView1, PackageHoursResumeList);
    }

    public void GetTable()
    {
        // Checked again because GetTable also runs from grid callbacks, not only from the Consult
        // click.
        if (!IsSessionReady()) return;

        // Only a start strictly after the end is rejected. Start and end on the same day pass and
        // query a single day.
        if (ASPxDateEditStart.Date > ASPxDateEditEnd.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }
        // The filters are stored before the employee check, so a valid range is kept even when no
        // employee is selected.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStart.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEnd.Date;

        List<Guid> Ids = SelectionTree.GetSelectedEmployeesByRole();
        if (Ids.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
            return;
        }

        // Replaces the session list as a whole with the repository result for the selected ids and
        // the range.
        PackageHoursResumeList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.HourPackageRepository.GetHourPackageResumeListDto(Ids, ASPxDateEditStart.Date, ASPxDateEditEnd.Date, false));
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursResumeList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        if (PackageHoursResumeList.Count == 0)
            ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info", "");

        BindGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    /// <summary>
    /// Shows or hides the row-level Approve/Disapprove custom buttons for each row based
    /// on the employee's permissions and the current approval state.
    /// 
    /// Rules:
    /// - The role must be allowed to modify data (OnlyIsDataBool == false)
    /// - The employee cannot authorize their own hours unless EmployeeDetails.User.AutomaticApproval == true
    /// - If approved (Approved=true), show only disapproveButton (to revoke)
    /// - If not approved (Approved=false), show only approveButton (to approve)
    /// </summary>
    protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
    {
        if (e.ButtonID != "approveButton" && e.ButtonID != "disapproveButton")
            return;

        if (!EnsureSessionForGridCustomButton(e))
            return;

        var grid = sender as ASPxGridView;
        if (grid == null)
        {
            e.Visible = DevExpress.Utils.DefaultBoolean.False;
            return;
        }

        // Get the employee ID and approval state from the row
        object rowIdEmployeeObj = grid.GetRowValues(e.VisibleIndex, "IdEmployee");
        if (rowIdEmployeeObj != null)
        {
            if (Guid.TryParse(rowIdEmployeeObj.ToString(), out Guid rowIdEmployee))
            {
                bool permitirModificar = true;

                // Regla 1: El empleado debe tener derecho a modificar (OnlyIsDataBool == false)
                if (EmployeeDetails.Role.OnlyIsDataBool)
                {
                    permitirModificar = false;
                }
                // Regla 2: No puede modificar sus propias horas si no tiene aprobación automática
                else if (EmployeeDetails.User != null &&
                    EmployeeDetails.Employee != null &&
                    !EmployeeDetails.User.AutomaticApproval &&
                    EmployeeDetails.Employee.IdEmployees == rowIdEmployee)
                {
                    permitirModificar = false;
                }

                if (!permitirModificar)
                {
                    e.Visible = DevExpress.Utils.DefaultBoolean.False;
                    return;
                }

                e.Visible = DevExpress.Utils.DefaultBoolean.True;

                // Regla 3: Mostrar solo el botón correspondiente al estado actual
                object approvedObj = grid.GetRowValues(e.VisibleIndex, "Approved");
                // If the row has no Approved value, both buttons stay visible. Otherwise exactly
                // one shows: Approve for rows not yet approved, Disapprove for approved rows.
                if (approvedObj != null)
                {
                    // Converts the cell value with false passed as the fallback.
                    bool approved = Conversions.GetBool(approvedObj, false);

                    if (e.ButtonID == "approveButton")
                    {
                        // Mostrar solo si NO está aprobado (para aprobar)
                        e.Visible = approved ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
                    }
                    else if (e.ButtonID == "disapproveButton")
                    {
                        // Mostrar solo si está aprobado (para desaprobar)
                        e.Visible = approved ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The delete command serves as Disapprove. Cancel is always set, so the grid removes nothing,
    /// and the record is saved with Approved false.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        if (!EnsureSessionForGridCallback())
        {
            e.Cancel = true;
            return;
        }

        e.Cancel = true;
        ProcessHoursPackageResume(Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()), false);
        GetTable();
    }
    protected void ASPxGridView1_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
    {
        if (!EnsureSessionForGridCallback())
            return;

        // Client script sends "approve:" followed by the record Guid. Other parameters, and ids
        // that are not Guids, do nothing and do not reload.
        if (e.Parameters.StartsWith("approve:"))
        {
            var idString = e.Parameters.Substring("approve:".Length);
            if (Guid.TryParse(idString, out Guid idHoursPackageResume))
            {
                ProcessHoursPackageResume(idHoursPackageResume, true);
                GetTable();
            }
        }
    }

    /// <summary>
    /// Sets the Approved flag on a package hours resume and, when approving,
    /// disapproves the employee's extra hours for that date.
    /// </summary>
    private void ProcessHoursPackageResume(Guid idHoursPackageResume, bool approved)
    {
        // Looks the id up in the session list, so an id that is not in the last loaded result is
        // ignored silently.
        PackageHoursViewModel hpr = PackageHoursResumeList.FirstOrDefault(x => x.IdHoursPackageResume == idHoursPackageResume);
        if (hpr != null)
        {
            // Data-only roles and self-approval without automatic approval return without any
            // message, matching the button visibility rules.
            if (EmployeeDetails.Role.OnlyIsDataBool)
                return;
            if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == hpr.IdEmployee)
                return;
            // A locked day always shows the alert box, whether the call came from a grid callback
            // or not.
            if (Core.CheckIfDayIsLocked(null, hpr.IdEmployee, hpr.Date))
            {
                ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                return;
            }
            // Only the Approved flag changes; the record's real type is left untouched.
            hpr.HourPackageResume.Approved = approved;
            TimeTrackLogic.Logic.CrudService.Update(hpr.HourPackageResume);

            // Disapproving only clears the flag and does nothing to the employee's extra hours for
            // that date.
            if (approved)
                TimeTrackLogic.Logic.Core.DisapproveExtraHoursForEmployeeDate(hpr.IdEmployee, hpr.Date);
        }
    }
}
