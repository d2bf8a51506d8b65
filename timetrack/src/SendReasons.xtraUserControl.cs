/*
 * Lets the user choose reasons and the terminal devices to send them to. SetFormMainReference is
 * the entry point. It loads the terminals into a checked combo first and then builds the reason
 * list, whose company-specific reasons depend on those devices. The add and remove buttons move
 * ReasonDto objects between two lists that are bound directly to the grids. OK hands the selection
 * to a ClockPeopleInSelectedDevices dialog. The clock-people button opens a FormPriority dialog
 * for replicating reasons when Local_Type is above DEMO.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using track.domain.Entities;
using System.Configuration;
using track.application;
using DevExpress.XtraPrinting;
using System.Linq;
using track.application.Services;
using track.domain.Dtos.Device;
using track.infrastructure.reporting;
using time.track.Properties;
using static track.domain.Dtos.Device.ReasonNewClockDto;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class SendReasons : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Null until SetFormMainReference supplies it; the Exit button dereferences it.
        /// </summary>
        FormMain main;
        /// <summary>
        /// Reasons offered in the left grid. Both lists are bound directly, and List&lt;T&gt;
        /// raises no change notifications, so the views must be refreshed after every change.
        /// </summary>
        List<ReasonDto> listReasonToSelect = null;
        /// <summary>
        /// Reasons picked for sending, recreated empty by every LoadFromReasons.
        /// </summary>
        List<ReasonDto> listReasonSelected = null;
        /// <summary>
        /// Images and data wait for SetFormMainReference.
        /// </summary>
        public SendReasons()
        {
            InitializeComponent();
            InitializeLanguageResource();
            main = null;
            imageCollection1.ImageSize = new Size(24, 24);
        }

        private static bool AcceptAnyDevice(DeviceConnections.DeviceConnection device)
        {
            return true;
        }

        public override void Refresh()
        {
            InitializeLanguageResource();
        }

        public void InitializeLanguageResource()
        {
            groupControlMain.Text = LanguageResource.SendReasons;
            simpleButtonOk.Text = LanguageResource.OK;
            simpleButtonExit.Text = LanguageResource.Exit;
            layoutControlGroupFrom.Text = LanguageResource.AllReasons;
            layoutControlGroupTo.Text = LanguageResource.ReasonsToSendToDevices;
        }

        /// <summary>
        /// A null form only clears main. A real one sets images and captions, then loads devices
        /// before reasons, because LoadFromReasons reads the device items that LoadToDevices fills.
        /// </summary>
        public void SetFormMainReference(FormMain mainForm)
        {
            main = mainForm;
            if (main != null)
            {
                imageCollection1.Images.Clear();
                // With EMP_xBase set, the delete button and its layout item are both hidden and
                // disabled.
                simpleButtonDelEmployee.Visible = !Settings.Default.EMP_xBase;
                simpleButtonDelEmployee.Enabled = !Settings.Default.EMP_xBase;
                layoutControlItemDelUserDevice.Visible = !Settings.Default.EMP_xBase;
                layoutControlItemDelUserDevice.Enabled = !Settings.Default.EMP_xBase;
                main.LoadSmallImagesToImageCollection(imageCollection1);
                layoutControlItemSync.Text = FormMain.BTN_NEW_CLOCK_SUPPORTED_DEVICES_TEXT;
                layoutControlItemSync.Image = imageCollection1.Images["sync_24x24"];
                simpleButtonClockPeople.Text = FormMain.BTN_CLOCK_PEOPLE_TEXT;
                simpleButtonClockPeople.Image = imageCollection1.Images["hand_24x24"];
                simpleButtonOk.Image = imageCollection1.Images["ok_24x24"];
                simpleButtonAdd.Image = imageCollection1.Images["forward_24x24"];
                simpleButtonAddAll.Image = imageCollection1.Images["fast_forward_24x24"];
                simpleButtonRemove.Image = imageCollection1.Images["step_back_24x24"];
                simpleButtonRemoveAll.Image = imageCollection1.Images["fast_backward_24x24"];
                simpleButtonExit.Image = imageCollection1.Images["exit_24x24"];
                LoadToDevices();
                LoadFromReasons();
            }
        }

        /// <summary>
        /// Fills the checked combo with the company's supported devices of TERMINAL type, each with
        /// value IdSupportedDevice, text Name, and unchecked. Without main or a current company the
        /// list stays empty. An exception while adding one device is dropped so that the remaining
        /// devices still load.
        /// </summary>
        private void LoadToDevices()
        {
            checkedComboBoxEditToDevices.Properties.Items.Clear();
            List<SupportedDeviceDto> listSupportedDevice = null;
            if (main != null && main.currentCompanyTrack != null)
                global::track.DataAccessShared.Services.CompaniesService.GetSupportedDevicesFromCompany(main.currentCompanyTrack.Key, out listSupportedDevice);

            if (listSupportedDevice != null)
            {
                var listSupportedDevices = listSupportedDevice.Where(x => x.Type == (int)SupportedDeviceType.TERMINAL).ToList();
                foreach (var supportedevice in listSupportedDevices)
                {
                    try
                    {
                        if (supportedevice != null)
                        {
                            checkedComboBoxEditToDevices.Properties.Items.Add(new CheckedListBoxItem(supportedevice.IdSupportedDevice, supportedevice.Name, CheckState.Unchecked, true));
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }

            if (checkedComboBoxEditToDevices.Properties.Items.Count > 0)
            {
                checkedComboBoxEditToDevices.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Reasons with empty Data are offered for every device. Reasons with Data belong to
        /// companies. Such a reason is added only when a listed device maps, through its device
        /// UUID and local connection record, to a company whose IntegrationRefId appears in that
        /// Data.
        /// </summary>
        private void LoadFromReasons()
        {
            listReasonToSelect = global::track.DataAccessShared.Services.CronJobServices.GetListReasonEmployee();

            var reasonsByCompanies = listReasonToSelect.Where(x => x.Data != null && x.Data.ToString().Length > 0).ToList();
            listReasonToSelect = listReasonToSelect.Where(x => x.Data == null || x.Data.ToString().Length <= 0).ToList();
            if (reasonsByCompanies != null && reasonsByCompanies.Count > 0 && checkedComboBoxEditToDevices != null && checkedComboBoxEditToDevices.Properties.Items != null && checkedComboBoxEditToDevices.Properties.Items.Count > 0)
            {
                var arrToCheck = null as string[];
                var companyIdBind = "";
                string strarrToCheck = "";


                for (int k = 0; k < checkedComboBoxEditToDevices.Properties.Items.Count; k++)
                {
                    var supportedDeviceId = checkedComboBoxEditToDevices.Properties.Items[k].Value;
                    if (string.IsNullOrEmpty(Convert.ToString(supportedDeviceId)))
                        continue;

                    // A device is skipped when its record, its local connection company or the
                    // company itself cannot be found.
                    if (!global::track.DataAccessShared.Services.CronJobServices.GetSupportedDevices(new Guid(supportedDeviceId.ToString()), out SupportedDeviceDto supportedDevice))
                        continue;

                    var deviceConnectionInfo = global::track.DataAccessLocal.Services.CronJobServices.FindLocalIdAndIpByUUID(supportedDevice.OracleDeviceUid.ToString());
                    if (deviceConnectionInfo.companyId == null)
                        continue;

                    if (!global::track.DataAccessShared.Services.CronJobServices.GetCompaniesAsync(Guid.Parse(deviceConnectionInfo.companyId), out CompanyDto supportedCompany))
                        continue;

                    string supportedCompanyRafId = supportedCompany.IntegrationRefId.ToString();

                    // The first company reason that mentions the ref id supplies the bind key.
                    // Braces are stripped and the text before the first comma is kept. Example:
                    // Data "{A,B}" becomes "A,B", splits into A and B, and A is the key.
                    var reasonToCheck = reasonsByCompanies.FirstOrDefault(x => x.Data.ToString().Contains(supportedCompanyRafId));
                    if (reasonToCheck == null)
                        continue;

                    strarrToCheck = reasonToCheck.Data.ToString().Replace("{", "").Replace("}", "");
                    arrToCheck = strarrToCheck.Split(',');
                    if (arrToCheck != null && arrToCheck[0] != null)
                        companyIdBind = arrToCheck[0];

                    // Reasons mentioning the bind key are kept only if they also contain the
                    // company's ref id. There is no duplicate check, so a reason that matches
                    // several devices is listed once per device.
                    var reasonsForCompany = reasonsByCompanies.Where(x => x.Data != null &&
                   x.Data.ToString().Contains(companyIdBind)).ToList();

                    foreach (var reason in reasonsForCompany)
                    {
                        if (reason.Data.ToString().Contains(supportedCompany.IntegrationRefId.ToString()))
                            listReasonToSelect.Add(reason);
                    }

                }

                // arrToCheck stays null when no device reached a matching company reason. The
                // whole offer list is then emptied, including the reasons with empty Data.
                if (arrToCheck == null)
                {
                    listReasonToSelect.Clear();
                }
            }

            // The picked list starts empty on each load, and both grids are rebound to the two
            // lists.
            listReasonSelected = new List<ReasonDto>();

            gridControlFrom.DataSource = listReasonToSelect;
            gridViewFrom.RefreshData();

            gridControlTo.DataSource = listReasonSelected;
            gridViewTo.RefreshData();


        }

        /// <summary>
        /// Needs at least one checked device and at least one picked reason. The checked values are
        /// device ids, joined with commas into the confirmation text.
        /// </summary>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            if (checkedComboBoxEditToDevices.Properties.Items.GetCheckedValues().Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.YouMustSelectDevices, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (listReasonSelected == null || listReasonSelected.Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.YouMustSelectReasons, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var listSelectedDevicesForSupportedDevices = checkedComboBoxEditToDevices.Properties.Items.GetCheckedValues();

            var strDeviceNames = string.Join(", ", checkedComboBoxEditToDevices.Properties.Items.GetCheckedValues());
            // The six-hash marker is replaced before the four-hash one. In the other order, the
            // four-hash replacement would match four of the six hashes and leave two behind. Both
            // lists are passed by ref, so the dialog may reassign them.
            ClockPeopleInSelectedDevices form = new ClockPeopleInSelectedDevices(null, listReasonSelected, null, null, null, null, null, null, true, "", LanguageResource.YouAreAboutToSendReasons.Replace("######", strDeviceNames).Replace("####", listReasonSelected.Count.ToString()), ref listSelectedDevicesForSupportedDevices, ref listReasonSelected);
            form.ProcessByMilisseconds = global::track.DataAccessShared.Services.CronJobServices.GetClockVisualMilissecondsSupportedDevice();
            form.ImageOk = imageCollection1.Images["ok_24x24"];
            form.ShowDialog();
        }

        /// <summary>
        /// Moves the selected rows to the right. Row handles are resolved through the left view,
        /// so sorting or filtering does not change which reasons move.
        /// </summary>
        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {
            // Picks are gathered first and removed after the loop, because removing from the bound
            // list while reading handles would shift the later rows. With no selection nothing
            // moves and no warning is shown.
            List<ReasonDto> reasonsToRemove = new List<ReasonDto>();
            if (listReasonToSelect != null)
            {
                foreach (var item in gridViewFrom.GetSelectedRows())
                {
                    ReasonDto reasonsSelected = (ReasonDto)gridViewFrom.GetRow(item);
                    if (!listReasonSelected.Contains(reasonsSelected))
                        listReasonSelected.Add(reasonsSelected);
                    reasonsToRemove.Add(reasonsSelected);
                }
                for (int i = 0; i < reasonsToRemove.Count; i++)
                {
                    listReasonToSelect.Remove(reasonsToRemove[i]);
                }
            }
            gridViewFrom.RefreshData();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// Copies every offered reason that is not already picked. The offer list is cleared only
        /// after the loop, because changing a List&lt;T&gt; during foreach throws.
        /// </summary>
        private void simpleButtonAddAll_Click(object sender, EventArgs e)
        {
            if (listReasonToSelect != null)
            {
                foreach (var reasonsSelected in listReasonToSelect)
                {
                    if (!listReasonSelected.Contains(reasonsSelected))
                        listReasonSelected.Add(reasonsSelected);

                }
            }

            listReasonToSelect.Clear();
            gridViewFrom.RefreshData();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// Mirror of the add handler for the right view, resolving row handles the same way. An
        /// empty selection shows a warning.
        /// </summary>
        private void simpleButtonRemove_Click(object sender, EventArgs e)
        {
            List<ReasonDto> reasonsToRemove = new List<ReasonDto>();
            int[] arr = gridViewTo.GetSelectedRows();
            if (arr.Length == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.MustSelectItem, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            foreach (int i in gridViewTo.GetSelectedRows())
            {
                ReasonDto reasonsSelected = (ReasonDto)gridViewTo.GetRow(i);
                if (!listReasonToSelect.Contains(reasonsSelected))
                    listReasonToSelect.Add(reasonsSelected);
                reasonsToRemove.Add(reasonsSelected);
            }
            // Removal waits until every selected row has been read, as in the add handler.
            for (int i = 0; i < reasonsToRemove.Count; i++)
            {
                listReasonSelected.Remove(reasonsToRemove[i]);
            }
            gridViewFrom.RefreshData();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// At least one row must be selected on the right. Every picked reason then moves back,
        /// except those already offered.
        /// </summary>
        private void simpleButtonRemoveAll_Click(object sender, EventArgs e)
        {
            int[] arr = gridViewTo.GetSelectedRows();
            if (arr.Length == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.YouMustSelectItem, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (listReasonSelected != null)
            {
                foreach (var reasonsSelected in listReasonSelected)
                {
                    if (!listReasonToSelect.Contains(reasonsSelected))
                        listReasonToSelect.Add(reasonsSelected);

                }
            }

            listReasonSelected.Clear();
            gridViewFrom.RefreshData();
            gridViewTo.RefreshData();
        }

        /// <summary>
        /// Closes the panel through main, so SetFormMainReference must have run first.
        /// </summary>
        private void simpleButtonExit_Click(object sender, EventArgs e)
        {
            main.closeControlPanel();
        }
        /// <summary>
        /// Runs only when Local_Type is set and above DEMO; otherwise a warning is shown instead.
        /// </summary>
        private void simpleButtonClockPeople_Click(object sender, EventArgs e)
        {
            FormPriority form;
            if (!Convert.IsDBNull(ConfigurationManager.AppSettings["Local_Type"]) && ConfigurationManager.AppSettings["Local_Type"] != null && Convert.ToInt32(ConfigurationManager.AppSettings["Local_Type"]) > (int)LocalTypes.DEMO)
            {
                // Reads the picked list back from the right grid's data source. Checked devices
                // and at least one reason are both required.
                listReasonSelected = gridControlTo.DataSource as List<ReasonDto>;
                if (checkedComboBoxEditToDevices.Properties.Items.GetCheckedValues().Count == 0 || listReasonSelected.Count == 0)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.YouMustSelectReasonsToReplicate, LanguageResource.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Any exception while building or showing the dialog is caught and dropped without
                // a message.
                try
                {
                    // These timestamps, covering the last 30 days, feed only the debug trace
                    // below. Debug calls are compiled into debug builds only.
                    var startTime = DateTime.Now.AddDays(-30);
                    var endTime = DateTime.Now;
                    var createDate = DateTime.Now;
                    var updateDate = DateTime.Now;

                    Debug.WriteLine(LanguageResource.StartShiftRequest + startTime.ToString());
                    Debug.WriteLine(LanguageResource.EndShiftRequest + endTime.ToString());
                    Debug.WriteLine(LanguageResource.CreateDateShiftRequest + createDate.ToString());
                    Debug.WriteLine(LanguageResource.UpdateDateShiftRequest + updateDate.ToString());
                    Debug.WriteLine(LanguageResource.ReplicateReasonsInFollowingDevices);
                    Debug.Write(LanguageResource.Selected_Reasons);
                    Debug.Write(LanguageResource.Selected_Companies);

                    foreach (ReasonDto selectedReasons in listReasonSelected)
                    {
                        Debug.WriteLine(selectedReasons.Code);
                    }

                    foreach (Guid companySelected in checkedComboBoxEditToDevices.Properties.Items.GetCheckedValues())
                    {
                        Debug.WriteLine(companySelected);
                    }

                    // FormPriority gets the picked reasons from the grid's data source and the
                    // checked combo values, cast to Guid, as its company id list.
                    form = new FormPriority(null, true,
                       null, null, null, null, null, null, null,
                        LanguageResource.YouWillReplicateReasonsToSelectedDevices,
                        LanguageResource.Replicate_Reasons_To_Selected_Devices_, "", true);

                    form.Fields1 = LanguageResource.Select_Start_Date2;
                    form.Fields2 = LanguageResource.Select_End_Date2;
                    form.Fields3 = LanguageResource.Selected_Reasons;
                    form.Fields4 = LanguageResource.Selected_Companies;
                    form.BtnSave = LanguageResource.Save;
                    form.BtnCancel = LanguageResource.Cancel;
                    form.listReasonSelected = (List<ReasonDto>)gridControlTo.DataSource;
                    form.listCompanyIdSelected = checkedComboBoxEditToDevices.Properties.Items.GetCheckedValues().Cast<Guid>().ToList();
                    form.ImageOk = imageCollection1.Images["ok_24x24"];
                    form.ImageCancel = imageCollection1.Images["error2_24x24"];
                    form.ShowDialog();
                }
                catch (Exception ex) { }
            }
            else
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(LanguageResource.NoProgram, LanguageResource.Warning, MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Disposes the component container before handing over to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlMain;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEditToDevices;
        private DevExpress.XtraGrid.GridControl gridControlFrom;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFrom;
        private DevExpress.XtraGrid.GridControl gridControlTo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupFrom;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupTo;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExit;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSync;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemoveAll;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdReasons;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFromIdReasons;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFromCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFromName;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDelEmployee;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDelUserDevice;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
    }
}
