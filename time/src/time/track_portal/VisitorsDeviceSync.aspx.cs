/*
 * Queues commands that push selected visitors to selected devices, or remove them from those
 * devices. On first load it fills a device list box inside a dropdown and caches the active
 * visitors, sorted by Number, in session. Later requests rebind the grid from that cache.
 * ButtonSync_Click takes the selected devices and selected grid rows and adds one device command
 * for each pair. The "option" query value changes only the breadcrumb and the highlighted menu
 * item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.domain;
using track.domain.Entities;
using Resources = track.resources.Resources;

namespace time.track_portal { 
public partial class VisitorsDeviceSync : BasePageExtended
    {
        #region
        /// <summary>
        /// Holds the session-cached active visitors; ButtonSync_Click looks up selected rows in
        /// this list, so it must be filled by loadInitialData before a sync.
        /// </summary>
        public List<VisitorDto> VisitorList
        {
            get
            {
                return GetSessionValue<List<VisitorDto>>(nameof(VisitorList));
            }
            set
            {
                SetSessionValue(nameof(VisitorList), value);
            }
        }
        #endregion

        #region Global variables
        private string option;

        #endregion

        #region Events

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Defaults to "1", the visitors section, when the query value is missing.
            option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";

            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalDevicesSync))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SendToTerminals", "");
                loadInitialData();
            }
            else
            {
                BindGridView();
            }
        }

        /// <summary>
        /// BindGridView
        /// </summary>
        private void BindGridView()
        {
            // Rebinding on every postback and callback keeps grid selection and paging tied to the
            // cached rows.
            ASPxGridView1.DataSource = this.VisitorList;
            ASPxGridView1.DataBind();
        }

        private void loadLanguageResources()
        {
            PageHeaderLabel.Text = Resources.Localization.Resx.SendToTerminals;

            if (option == "1")
            {
                UpdateBreadcrumbText(Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentVisitors","VisitorsDeviceSync");
            }
            else if (option == "2")
            {
                UpdateBreadcrumbText(Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
                SetActiveMenuItems("ParentSport", "ClientsDeviceSync");
            }

            // Passing null means no edit function id is given for this grid.
            ConfigureGridResources(ASPxGridView1, null);
            Button1.Text = Resources.Localization.Resx.Synchronize;
            ASPxLabel1.Text = Resources.Localization.Resx.Devices + ":";

            ASPxCheckBoxDelete.Text = Resources.Localization.Resx.Delete;

        }

        private void loadInitialData()
        {
            // The list box is a child of the dropdown's template, so it has to be found by its
            // "listBox" ID; a missing control would fail at the Items call.
            DevExpress.Web.ASPxListBox box = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            box.Items.Clear();
            // Values are device ids and text is the device name; ButtonSync_Click parses each
            // selected value back into a Guid.
            box.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
            box.ValueField = "IdDevices";

            box.TextField = "name";
            box.DataBind();

            // Only active visitors are offered for synchronisation.
            this.VisitorList = CrudService.GetAll<VisitorDto>().Where(x => x.Active == true).OrderBy(x => x.Number).ToList();

            BindGridView();

        }

        protected void ButtonSync_Click(object sender, EventArgs e)
        {
            DevExpress.Web.ASPxListBox listBox = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // Checks that at least one device is selected before it reads any grid selection.
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, "Warning", "");
                return;
            }
            List<object> idsVisitors = ASPxGridView1.GetSelectedFieldValues("IdVisitors");
            if (idsVisitors.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }
            // Queues one command for each device and visitor pair, so 2 devices and 3 visitors
            // give 6 commands. A device not found in DeviceList, or a visitor id missing from the
            // cached list, is skipped without notice.
            foreach (DevExpress.Web.ListEditItem li in listBox.SelectedItems)
            {
                Guid idDevice = Guid.Parse(li.Value.ToString());

                var infoDevice = TimeTrackLogic.Logic.EmployeeDetails.DeviceList.FirstOrDefault(x => x.IdDevices == idDevice);
                if (infoDevice != null)
                {
                    foreach (object dataEmployee in idsVisitors)
                    {
                        Guid idVisitors = Guid.Parse(dataEmployee.ToString());
                        VisitorDto visitors = VisitorList.FirstOrDefault(x => x.IdVisitors == idVisitors);
                        if (visitors != null)
                        {
                            // When the delete box is checked, the command payload is just the
                            // visitor number; otherwise a send-user command is built.
                            if (ASPxCheckBoxDelete.Checked)
                            {
                                TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(idDevice, AppIdentifiers.idCommandsDeleteUsers, String.Format("Eliminar utilizador número {0} do terminal", visitors.Number), visitors.Number.ToString());
                            }
                            else
                            {
                                string pUserSn = visitors.Number.ToString();
                                string pPrivilege = true.ToString();
                                string pEnabled = true.ToString();
                                string pAccessGroup = false.ToString();
                                string pVerifyMethod = false.ToString();
                                string pHasUserPicture = true.ToString();
                                int pUserPictureSize = 99;
                                int pUserPictureResizeTo = 15;
                                string pAllowDuressFingerprints = false.ToString();
                                string pBiosensorPictureExist = true.ToString();
                                string pBioPhotoSize = true.ToString();
                                string pBioPhotoWebString = true.ToString();
                                string pBioPhotoStringSize = true.ToString();
                                string pBioPhotoStringResizeTo = true.ToString();
                                string pBioPhotoStringBase64 = true.ToString();
                                // The payload joins 16 values with "|": the visitor number, the
                                // flag and size values above, and a final "True". Boolean values
                                // appear as "True" or "False", and the field order must match what
                                // the device command handler expects.
                                TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(idDevice, AppIdentifiers.idCommandsSendUser, String.Format("Enviar utilizador número {0} para o terminal", visitors.Number), String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}", pUserSn, pPrivilege, pEnabled, pAccessGroup, pVerifyMethod, pHasUserPicture, pUserPictureSize, pUserPictureResizeTo, pAllowDuressFingerprints, pBiosensorPictureExist, pBioPhotoSize, pBioPhotoWebString, pBioPhotoStringSize, pBioPhotoStringResizeTo, pBioPhotoStringBase64, true.ToString()));
                            }
                        }
                    }
                }
            }
            // Shown once after the loops, whatever number of commands were queued.
            ShowAlertBox(Resources.Localization.Resx.InformationSavedDatabase, "Success", "");
        }

        /// <summary>
        /// Cancels the grid's own update and leaves edit mode. It then writes the edited privilege
        /// into the first row of _dtEmployees whose idEmployees matches the key, with single quotes
        /// doubled so the key stays a valid DataTable filter literal.
        /// </summary>
        protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            ASPxGridView1.CancelEdit();
            e.Cancel = true;
            DataRow[] row;
            row = _dtEmployees.Select("idEmployees = '" + e.Keys["idEmployees"].ToString().Replace("'", "''") + "'");
            if (row.Length >= 1)
            {
                row[0]["privilege"] = e.NewValues["privilege"].ToString();
            }
        }
        #endregion
    }
}
