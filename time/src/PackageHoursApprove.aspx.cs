/*
 * Lets a user load pending package-hours resume records for employees picked in the selection
 * tree, then approve or discard them one at a time from grid row buttons or in bulk from selected
 * rows. The loaded list is kept in session and rebound to the grid on every postback and callback.
 * Every action goes through ProcessHoursPackageResume, which checks the role, self-approval and
 * locked days before saving. GetTable then reloads the list from the repository so the grid shows
 * the saved state. Approving also disapproves the employee's extra hours for that date and raises
 * an alert.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.application.Models;

public partial class PackageHoursApprove : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxCheckBox ASPxCheckBoxShowDeleted;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton approveButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonApproveSelected;
    protected ASPxButton ASPxButtonDeleteSelected;

    /// <summary>
    /// Session-backed lista de <see cref="PackageHoursViewModel"/> que alimenta ASPxGridView1.
    /// </summary>
    public List<PackageHoursViewModel> PackageHoursApproveViewModel
    {
        // Getter and setter share one session key, so the list survives between requests of the
        // same session; GetTable is the only writer on this page.
        get { return GetSessionValue<List<PackageHoursViewModel>>("PackageHoursApproveViewModel"); }
        set { SetSessionValue("PackageHoursApproveViewModel", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // The second argument is true when running in the cloud or when the licence has the
        // package-hours module. The null-conditional operators make a missing TimeTrackLogic or
        // licence count as false. On denial nothing else on the page runs.
        if (!ValidateUserAccess(
            AppIdentifiers.idFunctionstimetrackPortalPackageHoursApprove,
            TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModulePackageHours == true))
            return;
        if (!IsSessionReady()) return;

        LoadLanguageResources();

        // On the first GET only the audit is recorded and nothing is bound, because no query has
        // run yet. On postbacks and callbacks the session list is rebound so grid paging, sorting
        // and callbacks have data.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApprovePackageHours", "");
        }
        else
        {
            BindGridView();
        }
    }

    private void BindGridView()
    {
        BindGridViewSafe(ASPxGridView1, PackageHoursApproveViewModel);
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.ApprovePackageHours);
        SetActiveMenuItems("ParentTime", "ApprovePackageHours");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.ApprovePackageHours;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
        ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;
    }

    private void GetTable()
    {
        // Without a selected node the warning is shown and the previous session list stays as it
        // was.
        if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
            return;
        }

        // Replaces the session list as a whole; the ShowDeleted checkbox is passed through to the
        // repository query.
        PackageHoursApproveViewModel = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.HourPackageRepository.GetHourPackageResumeListDtoToApproveByEmployees(SelectionTree.GetSelectedEmployees(), ASPxCheckBoxShowDeleted.Checked));
        // Fills employee display fields on the view models from the current user's employee list
        // before binding.
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(PackageHoursApproveViewModel, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        if (PackageHoursApproveViewModel.Count == 0)
            ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info", "");

        BindGridView();
    }

    /// <summary>
    /// Looks the id up in the session list, so an id missing from the current list is ignored
    /// silently. Delete and approve differ only in the real type saved. fromGrid picks the alert
    /// channel: inside a grid callback the message goes into JSProperties for client script,
    /// otherwise through ShowAlertBox.
    /// </summary>
    private void ProcessHoursPackageResume(Guid idHoursPackageResume, bool delete, bool fromGrid = false)
    {
        PackageHoursViewModel hpr = PackageHoursApproveViewModel.FirstOrDefault(x => x.IdHoursPackageResume == idHoursPackageResume);
        if (hpr != null)
        {
            // A data-only role returns without any message.
            if (EmployeeDetails.Role.OnlyIsDataBool)
                return;
            // The user may not process their own rows unless their account has automatic approval;
            // this also returns silently.
            if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == hpr.IdEmployee)
                return;
            // A locked day stops the change before anything is written.
            if (Core.CheckIfDayIsLocked(null, hpr.IdEmployee, hpr.Date))
            {
                if (fromGrid)
                {
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                }
                else
                {
                    ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                }
                return;
            }
            // Approve and delete both set Approved to true. Approve saves the PackageHours real
            // type and delete saves the Ignore type.
            hpr.HourPackageResume.Approved = true;
            hpr.HourPackageResume.IdTypeHourPackageReal = delete ? AppIdentifiers.idTypeHoursPackageRealIgnore : AppIdentifiers.idTypeHoursPackageRealPackageHours;
            TimeTrackLogic.Logic.CrudService.Update(hpr.HourPackageResume);

            // Only on approval: extra hours for the same employee and date are disapproved, then
            // an alert is queued. The alert links back to this page with the employee id and the
            // date formatted as yyyy-MM-dd.
            if (!delete && hpr.HourPackageResume.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealPackageHours)
            {
                TimeTrackLogic.Logic.Core.DisapproveExtraHoursForEmployeeDate(hpr.IdEmployee, hpr.Date);
                string url = "PackageHours/PackageHoursApprove.aspx?idEmployee=" + hpr.IdEmployee + "&date=" + hpr.Date.ToString("yyyy-MM-dd");
                TimeTrackLogic.Logic.Core.NeedToSendAlert(hpr.IdEmployee, AppIdentifiers.idAlertsTypeApprovePackageHours, hpr.Date, "", "", "", "", "", hpr.HourPackageResume.IdHoursPackageResume,
                    Resx.Approved, url, "", TimeTrackLogic.PortalUrl, "", "", -1, "", "", "", "", "", "");
            }
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // Values come back as objects and are parsed as Guids. If a parse throws, the catch
            // below logs it; records processed before the failure stay saved and GetTable is not
            // called.
            List<object> selectedValues = ASPxGridView1.GetSelectedFieldValues("IdHoursPackageResume");
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }
            foreach (var value in selectedValues)
            {
                ProcessHoursPackageResume(Guid.Parse(value.ToString()), false);
            }
            // Reloads once after the whole loop, so the grid drops or refreshes every processed
            // row together.
            GetTable();
        }
        catch (Exception ex)
        {
            // Errors are only logged; the user gets no alert.
            AppLog.Log.Error(string.Empty, ex);
        }
    }
    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            // Same flow as approval, but each record is saved with the Ignore real type.
            List<object> selectedValues = ASPxGridView1.GetSelectedFieldValues("IdHoursPackageResume");
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }
            foreach (var value in selectedValues)
            {
                ProcessHoursPackageResume(Guid.Parse(value.ToString()), true);
            }
            GetTable();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(string.Empty, ex);
        }
    }

    /// <summary>
    /// Shows the row-level Approve/Delete custom buttons only when the role may
    /// modify data (OnlyIsDataBool == false) and the row is not the employee's own
    /// row while the employee lacks automatic approval.
    /// </summary>
    protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
    {
        // Buttons other than these two keep their default visibility.
        if (e.ButtonID != "approveButton" && e.ButtonID != "deleteButton")
            return;

        if (!EnsureSessionForGridCustomButton(e))
            return;

        var grid = sender as ASPxGridView;
        if (grid == null)
        {
            e.Visible = DevExpress.Utils.DefaultBoolean.False;
            return;
        }

        // When IdEmployee is null or not a Guid, the button keeps its default visibility. These
        // checks mirror the guards in ProcessHoursPackageResume, which still re-checks on the
        // server.
        object rowIdEmployeeObj = grid.GetRowValues(e.VisibleIndex, "IdEmployee");
        if (rowIdEmployeeObj != null)
        {
            if (Guid.TryParse(rowIdEmployeeObj.ToString(), out Guid rowIdEmployee))
            {
                bool permitirModificar = !(EmployeeDetails.Role.OnlyIsDataBool);

                // Si no tiene auto-aprobación y es su propia fila, ocultar
                if (EmployeeDetails.User != null && EmployeeDetails.Employee != null &&
                    !EmployeeDetails.User.AutomaticApproval && EmployeeDetails.Employee.IdEmployees == rowIdEmployee)
                {
                    permitirModificar = false;
                }

                e.Visible = permitirModificar ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            }
        }
    }

    /// <summary>
    /// Cancel is always set, so the grid never removes the row from its data source. The delete
    /// command is turned into a discard through ProcessHoursPackageResume, with alerts sent through
    /// JSProperties.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        if (!EnsureSessionForGridCallback())
        {
            e.Cancel = true;
            return;
        }

        e.Cancel = true;
        ProcessHoursPackageResume(Guid.Parse(e.Keys["IdHoursPackageResume"].ToString()), true, true);
        GetTable();
    }

    /// <summary>
    /// Client script sends "approve:" followed by the record Guid. Other parameters, and ids that
    /// are not Guids, are ignored without reloading.
    /// </summary>
    protected void ASPxGridView1_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
    {
        if (!EnsureSessionForGridCallback())
            return;

        if (e.Parameters.StartsWith("approve:"))
        {
            var idString = e.Parameters.Substring("approve:".Length);
            if (Guid.TryParse(idString, out Guid idHoursPackageResume))
            {
                ProcessHoursPackageResume(idHoursPackageResume, false, true);
                GetTable();
            }
        }
    }
}
