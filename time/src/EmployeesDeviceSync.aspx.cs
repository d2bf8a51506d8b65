/*
 * Queues commands that send employees to, or delete them from, the selected devices. On first load
 * every employee row goes into _dtAllEmployees, and a working copy goes into _dtEmployees, which
 * the grid binds to on every request. Consulting narrows _dtEmployees to the departments ticked in
 * SelectionTree and sorts it by number. Grid edits of privilege are written only into
 * _dtEmployees. Synchronizing loops over every ticked device and grid-selected employee and adds
 * one command per pair through Logic.Core.AddCommandsDeviceDto. The command carries either a
 * delete payload or a pipe-separated send payload built from the row and the send checkboxes.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class EmployeesDeviceSync : BasePageExtended
{
    #region "Properties"
    public string textPassword
    {
        get { return Resx.Password; }
    }
    public string textCard
    {
        get { return Resx.Card; }
    }
    public string textFP
    {
        get { return Resx.Fingerprint; }
    }
    public string textFace
    {
        get { return Resx.Face; }
    }
    public string textFaceVisibleLight
    {
        get { return Resx.Face + " v2"; }
    }
    /// <summary>
    /// Unlike the other labels, this text is fixed and not taken from Resx.
    /// </summary>
    public string textBiophoto
    {
        get { return "Biophoto"; }
    }
    public string textPalm
    {
        get { return Resx.Palm; }
    }

    #endregion

    #region "Methods"

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalDevicesSync)) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeesOnDevices");

            // _dtAllEmployees is reset before loadInitialData and loaded right after it, and the
            // copy gives the grid its own table, so grid-side changes never reach the full set.
            _dtAllEmployees = null;
            this.loadInitialData();
            _dtAllEmployees = DbMethods.GetEmployeesDetailAccess();
            _dtEmployees = _dtAllEmployees.Copy();
        }

        // Binding happens on postbacks and callbacks too, so grid selection and editing work
        // against the current filtered table.
        ASPxGridView1.KeyFieldName = "idEmployees";
        ASPxGridView1.DataSource = _dtEmployees;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Devices, Resx.EmployeesOnDevices);
        SetActiveMenuItems("ParentDevices", "EmployeesOnDevices");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.EmployeesOnDevices;
        ASPxLabel000.Text = Resx.Department + ":";
        Button1.Text = Resx.Synchronize;
        ASPxLabel1.Text = Resx.Devices + ":";
        ASPxCheckBoxDelete.Text = Resx.Delete;
        ASPxCheckBoxSendPassword.Text = Resx.SendPasswords;
        ASPxCheckBoxSendCard.Text = Resx.SendCards;
        ASPxCheckBoxSendFingerPrint.Text = Resx.SendFingerprints;
        ASPxCheckBoxSendFace.Text = Resx.SendFaces;
        ASPxCheckBoxSendVisibleLight.Text = Resx.SendFacesV2;
        ASPxCheckBoxSendPalm.Text = Resx.SendPalms;
        ASPxCheckBoxSendBioPhoto.Text = Resx.SendPhotos;
        ASPxButtonConsult.Text = Resx.Consult;

    }

    private void RefreshGridView()
    {
        string filterName = "";
        // Ticked departments are joined with OR; ticking departments X and Y gives "idDepartment =
        // 'X' OR idDepartment = 'Y'".
        foreach (TreeListNode Node in SelectionTree.TreeDeps.GetSelectedNodes())
        {
            if (filterName != "") filterName += " OR ";
            filterName += string.Format("idDepartment = '{0}'", ((TreeDto)Node.DataItem).Id.ToString());
        }
        // _dtEmployees is rebuilt from _dtAllEmployees, so any privilege edits made in the grid
        // before this consult are replaced by the values loaded at first page load.
        _dtEmployees = DataTableHelper.FilterTable(_dtAllEmployees, filterName);
        DataView sortedView = _dtEmployees.DefaultView;
        sortedView.Sort = "number";
        // ToTable materialises the sorted view as a new table, so the grid receives rows already
        // ordered by employee number.
        _dtEmployees = sortedView.ToTable();

        ASPxGridView1.DataSource = _dtEmployees;
        ASPxGridView1.KeyFieldName = "idEmployees";
        ASPxGridView1.DataBind();
    }

    private void loadInitialData()
    {
        ASPxListBox LB = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        LB.Items.Clear();
        LB.DataSource = Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        LB.ValueField = "IdDevices";
        LB.TextField = "name";
        LB.DataBind();
    }

    protected void ButtonSync_Click(object sender, EventArgs e)
    {

        ASPxListBox LB = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        if (LB.SelectedItems.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
            return;
        }

        List<object> lstSelected = ASPxGridView1.GetSelectedFieldValues("idEmployees");
        if (lstSelected.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        foreach (ListEditItem listEditItem in LB.SelectedItems)
        {
            // Guid.Parse throws FormatException if the list value is not a GUID; nothing in this
            // handler catches it.
            Guid idDevices = Guid.Parse(listEditItem.Value.ToString());
            // Devices missing from DeviceList are skipped without any warning.
            DeviceDto device = Logic.EmployeeDetails.DeviceList.FirstOrDefault(x => x.IdDevices == idDevices);

            if (device != null)
            {
                foreach (object data in lstSelected)
                {
                    Guid idEmployees = Guid.Parse(data.ToString());
                    DataRow[] employee = _dtEmployees.Select($"idEmployees = '{idEmployees.ToString()}'");
                    // An employee selected in the grid but not in the current _dtEmployees, for
                    // example after a later department filter, is skipped.
                    if (employee.Length <= 0)
                    {
                        continue;
                    }

                    // These values come from _dtEmployees, so a privilege changed through
                    // ASPxGridView1_RowUpdating is what gets sent.
                    int eNumber = Convert.ToInt32(employee[0]["number"]);
                    int privilege = Convert.ToInt32(employee[0]["privilege"]);
                    bool password = Convert.ToBoolean(employee[0]["password"]);
                    bool card = Convert.ToBoolean(employee[0]["card"]);
                    bool fingerPrint = Convert.ToBoolean(employee[0]["fingerPrint"]);
                    bool face = Convert.ToBoolean(employee[0]["face"]);
                    bool enabled = true;
                    bool visibleLight = Convert.ToBoolean(employee[0]["face"]);

                    if (ASPxCheckBoxDelete.Checked)
                    {
                        // For a delete the payload is only the employee number, so the send
                        // checkboxes have no effect.
                        Logic.Core.AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsDeleteUsers,
                                                        string.Format("Eliminar utilizador número {0} do terminal",
                                                                      eNumber), eNumber.ToString());
                    }
                    else
                    {
                        // The payload fields run in a fixed order: number, the row's password,
                        // card, fingerprint and face flags, enabled, privilege, 15, visibleLight,
                        // then the send checkboxes for password, card, fingerprint, face, palm,
                        // visible light and photo. Booleans are formatted as True or False, so
                        // employee 12 with a password and no card starts "12|True|False|".
                        Logic.Core.AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSendUser,
                                                        $"Enviar utilizador número {eNumber} para o terminal",
                                                        $"{eNumber}|{password}|{card}|{fingerPrint}|{face}|{enabled}" +
                                                        $"|{privilege}|{15}|{visibleLight}|{ASPxCheckBoxSendPassword.Checked}" +
                                                        $"|{ASPxCheckBoxSendCard.Checked}|{ASPxCheckBoxSendFingerPrint.Checked}" +
                                                        $"|{ASPxCheckBoxSendFace.Checked}|{ASPxCheckBoxSendPalm.Checked}" +
                                                        $"|{ASPxCheckBoxSendVisibleLight.Checked}|{ASPxCheckBoxSendBioPhoto.Checked}");
                    }
                }
            }
        }

        // The success alert is shown even when every device or employee was skipped.
        ShowAlertBox(Resx.ProcessFinished, "Success");
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // One audit entry stores the same action text in four languages, filled with the chosen
        // department and device texts, before the grid is refreshed.
        string ActionREG1 = string.Format(Shared.Rm_GetString("ConsultEmployeesDeviceSync", "PT"), Shared.Rm_GetString("DeviceSynchronization", "PT"), this.SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, Shared.Rm_GetString("ConvertCardNumber", "PT"), Shared.Rm_GetString("Delete", "PT"));
        string ActionREG2 = string.Format(Shared.Rm_GetString("ConsultEmployeesDeviceSync", "EN"), Shared.Rm_GetString("DeviceSynchronization", "EN"), this.SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, Shared.Rm_GetString("ConvertCardNumber", "EN"), Shared.Rm_GetString("Delete", "EN"));
        string ActionREG3 = string.Format(Shared.Rm_GetString("ConsultEmployeesDeviceSync", "FR"), Shared.Rm_GetString("DeviceSynchronization", "FR"), this.SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, Shared.Rm_GetString("ConvertCardNumber", "FR"), Shared.Rm_GetString("Delete", "FR"));
        string ActionREG4 = string.Format(Shared.Rm_GetString("ConsultEmployeesDeviceSync", "ES"), Shared.Rm_GetString("DeviceSynchronization", "ES"), this.SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, Shared.Rm_GetString("ConvertCardNumber", "ES"), Shared.Rm_GetString("Delete", "ES"));
        Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ActionREG1, ActionREG2, ActionREG3, ActionREG4, Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        RefreshGridView();
    }

    #endregion

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The grid's own update is cancelled because the data exists only in memory. The new
        // privilege is stored as a string in the matching row, and ButtonSync_Click later converts
        // it with Convert.ToInt32.
        ASPxGridView1.CancelEdit();
        e.Cancel = true;

        DataRow[] dr = _dtEmployees.Select(string.Format("idEmployees = '{0}'", e.Keys["idEmployees"].ToString()));

        if (dr.Length > 0)
            dr[0]["privilege"] = e.NewValues["privilege"].ToString();
    }
}
