/*
 * Edits user roles through one shared RoleDto held in role. Focusing a row in the role grid loads
 * that row into role, and the function grid's check editor writes permission ticks into it through
 * chgFunction. Save copies the detail editors onto role before posting or putting it through
 * main.RoleProxy. Clean and Copy replace role with a blank or cloned role, and Delete sends role's
 * Id. setFormMainReference must run before InitializeLanguageResource and before any handler,
 * since it sets main, the parent and the first role; after a successful save or delete,
 * RoleProxy's cache is cleared and refreshRoles reloads the list.
 */
namespace time.track
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using global::track.domain.Entities;
    using global::track.domain.Helpers;
    using time.track.Properties;

    [ToolboxItem(false)]
    public partial class RolesAdministration : XtraUserControl
    {
        /// <summary>
        /// Edits role profiles and their function permissions. The role being edited is held in
        /// role. A Guid.Empty Id marks a role not yet stored, which Save inserts instead of
        /// updating.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Shared by every handler. The focus handler, Clean, Copy and Save replace it, and both
        /// the check editor and Save write into whatever object it holds at that moment.
        /// </summary>
        private RoleDto role;
        /// <summary>
        /// Clean sets it to null and Copy carries its earlier value across that reset;
        /// fillPermissions runs after both.
        /// </summary>
        private List<FunctionDto> functionList;
        /// <summary>
        /// Owns dxErrorProvider1, which is created with this container, so Dispose releases the
        /// provider along with it.
        /// </summary>
        private IContainer components;
        private GroupControl groupControl1;
        private LayoutControl layoutControl1;
        private SimpleButton simpleButtonClose;
        private GridControl gridControl2;
        private GridView gridView2;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private TextEdit textEditName;
        private LayoutControlItem layoutControlItem3;
        private MemoEdit memoEditDesc;
        /// <summary>
        /// Bound to the Name field and shown first, despite its name.
        /// </summary>
        private GridColumn gridColumnId;
        /// <summary>
        /// Bound to the Id field and given no visible index; Save locates the saved row through it
        /// by Id.
        /// </summary>
        private GridColumn gridColumnName;
        private GridColumn gridColumnDescription;
        private GridColumn gridColumnSystem;
        /// <summary>
        /// Its CheckedChanged handler is the only place in this class that calls chgFunction, so it
        /// is how permission ticks reach role.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private LayoutControlItem layoutControlItem4;
        private SimpleButton simpleButtonClean;
        private SimpleButton simpleButtonSave;
        private SimpleButton simpleButtonDel;
        private GridControl gridControl1;
        private GridView gridView1;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Bound to each function row's Checked field and edited with repositoryItemCheckEdit1.
        /// </summary>
        private GridColumn gridColumnChecked;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        /// <summary>
        /// Shows the function's Description and is read-only through AllowEdit false.
        /// </summary>
        private GridColumn gridColumnFuncName;
        private LayoutControlGroup layoutControlGroup2;
        /// <summary>
        /// Save clears its error on textEditName once the name passes the blank check.
        /// </summary>
        private DXErrorProvider dxErrorProvider1;
        private LayoutControlGroup layoutControlGroup3;
        private CheckEdit checkEditAccessRole;
        /// <summary>
        /// Starts disabled in InitializeComponent and Clean disables it again, yet Save still
        /// stores its Checked value as OnlyTimeRoles.
        /// </summary>
        private CheckEdit checkEditOnlyIsData;
        private CheckEdit checkEditTimeRole;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        private SimpleButton simpleButtonCopy;
        private LayoutControlItem layoutControlItem12;

        /// <summary>
        /// Builds the controls only; main and role stay null until setFormMainReference runs.
        /// </summary>
        public RolesAdministration()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must run after setFormMainReference, because the last assignment writes Parent.Text.
        /// With no parent that exception is only logged, so every caption set before it is still
        /// applied.
        /// </summary>
        public void InitializeLanguageResource()
        {
            try
            {
                this.checkEditTimeRole.Text = time.track.Properties.Resources.IsTimeRole;
                this.groupControl1.Text = Resources.EFP_TIME_ADMIN_PROFILE;
                this.simpleButtonSave.Text = time.track.Properties.Resources.btn_save;
                this.simpleButtonClean.Text = time.track.Properties.Resources.btn_clear;
                this.simpleButtonDel.Text = time.track.Properties.Resources.btn_delete;
                this.layoutControlGroup1.Text = time.track.Properties.Resources.roles;
                this.layoutControlGroup2.Text = time.track.Properties.Resources.functions;
                this.layoutControlGroup3.Text = time.track.Properties.Resources.details;
                // Layout item labels get a trailing " :", while grid column captions and check box
                // texts use the bare resource string.
                this.layoutControlItem2.Text = time.track.Properties.Resources.name + " :";
                this.layoutControlItem3.Text = time.track.Properties.Resources.description + " :";
                this.gridColumnDescription.Caption = time.track.Properties.Resources.description;
                // gridColumnId is bound to the Name field and gridColumnName to Id, so each
                // caption follows the bound field rather than the member name.
                this.gridColumnId.Caption = time.track.Properties.Resources.name;
                this.gridColumnName.Caption = time.track.Properties.Resources.id;
                this.gridColumnSystem.Caption = time.track.Properties.Resources.system;
                // Resources and time.track.Properties.Resources name the same class through the
                // using directive, so the mixed forms are equivalent.
                this.gridColumnChecked.Caption = Resources.EFP_ACCESS;
                this.gridColumnFuncName.Caption = time.track.Properties.Resources.description;
                this.checkEditAccessRole.Text = time.track.Properties.Resources.accessRole;
                // The same resource text serves as this check box's caption and, with " :", as the
                // label on layoutControlItem12.
                this.checkEditOnlyIsData.Text = time.track.Properties.Resources.CanEditTimeRolesInAccessPassword;
                this.layoutControlItem9.Text = time.track.Properties.Resources.accessRole + " :";
                // The IsTimeRole text labels the check box that Save stores as Manager.
                this.layoutControlItem10.Text = time.track.Properties.Resources.IsTimeRole + " :";
                this.layoutControlItem12.Text = time.track.Properties.Resources.CanEditTimeRolesInAccessPassword + " :";
                this.simpleButtonCopy.Text = time.track.Properties.Resources.COPY_PROFILE;
				this.Parent.Text = Resources.EFP_TIME_ADMIN_PROFILE;
            }
            catch (Exception exception)
            {
                // Logs at most the first 150 characters of the message. Math.Min keeps the range
                // valid for shorter messages.
                FormMain.WriteMessageToLogFile($"EXCEPTION:{exception.Message[..Math.Min(exception.Message.Length, 150)]}");
            }
        }

        /// <summary>
        /// Puts the control in the main tab group. It also starts with an empty role, so the
        /// handlers have a role before the first row is focused.
        /// </summary>
        public void setFormMainReference(FormMain fm)
        {
            // Must be set first, because every handler shows its message boxes with
            // main.LookAndFeel and reaches RoleProxy through main.
            this.main = fm;
            // Assigning Parent places the control in the main form's tab group.
            // InitializeLanguageResource later writes that parent's Text.
            this.Parent = this.main.tabbedControlGroupMain;
            // Its Id is the default Guid, so a Save before any row is focused takes the insert
            // path.
            this.role = new RoleDto();
        }

        /// <summary>
        /// Makes a new, unsaved role from the focused one. It requires exactly one role row and at
        /// least one function row to be selected.
        /// </summary>
        private void simpleButtonCopy_Click(object sender, EventArgs e)
        {
            // The is-not-1 test rejects both an empty selection and a multi-row selection.
            if (this.gridView1.GetSelectedRows().Length is not 1)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.roles_selection, time.track.Properties.Resources.file, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Any number of selected function rows above zero passes.
            if (this.gridView2.GetSelectedRows().Length is 0)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.no_access_roles, time.track.Properties.Resources.file, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A copy of the grid's role, so that clearing its Id leaves the listed role as stored.
            var roleCopy = ((RoleDto)this.gridView1.GetFocusedRow()).DeepClone();
            // Copies the reference only, so functionsCopy and functionList point to the same list.
            var functionsCopy = this.functionList;
            // The clean handler replaces role and nulls functionList, so both are captured before
            // it runs and restored after it.
            this.simpleButtonClean_Click(sender, e);
            this.role = roleCopy;
            this.functionList = functionsCopy;
            // Clearing the name forces a new one, since Save rejects a blank name. The empty Id
            // sends the copy down the insert path.
            this.textEditName.Text = string.Empty;
            // With Id emptied, the next Save takes the Post path and the Id comes from the
            // server's answer. The role in the grid keeps its own Id.
            this.role.Id = Guid.Empty;
            // Cleared like the IdPerson of the other new records built in this code.
            this.role.IdPerson = null;
            // Runs last, once role and functionList hold the copied values again.
            this.fillPermissions();
        }

        /// <summary>
        /// Wired to gridView1.FocusedRowChanged, so the detail area follows every focus change,
        /// including the one a reload causes.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, EventArgs e)
        {
            // GetFocusedRow returns null when no row is focused, so role can be null after this
            // line.
            this.role = (RoleDto)this.gridView1.GetFocusedRow();
            // Called on every focus change, including when role has just become null.
            this.fillPermissions();
        }

        /// <summary>
        /// Wired to repositoryItemCheckEdit1.CheckedChanged, so it runs for each tick in the
        /// function grid's Checked column. The sender is the in-place CheckEdit, whose Checked
        /// already holds the new state.
        /// </summary>
        private void repositoryItemCheckEdit1_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the change when no function row is selected or no row is focused.
            if (this.gridView2.GetSelectedRows().Length is 0)
            {
                return;
            }

            // The focused row is treated as the edited one; the check above only counts selected
            // rows.
            var function = (FunctionDto)this.gridView2.GetFocusedRow();

            if (function is null)
            {
                return;
            }

            // Writes into the object currently in role. After a focus change, that is the grid's
            // own row object.
            this.role.chgFunction(function.Id, ((CheckEdit)sender).Checked);
        }

        /// <summary>
        /// Returns the form to a new-role state. A new RoleDto has a default Id, so the next Save
        /// inserts.
        /// </summary>
        private void simpleButtonClean_Click(object sender, EventArgs e)
        {
            // Cleared first. Copy captures it before calling this method.
            this.functionList = null;
            this.textEditName.Text = string.Empty;
            this.memoEditDesc.Text = string.Empty;
            this.checkEditTimeRole.Checked = false;
            // Name and Description are set to empty strings instead of being left at their
            // defaults.
            this.role = new RoleDto
            {
                Name = string.Empty,
                Description = string.Empty
            };
            this.checkEditAccessRole.Checked = false;
            this.checkEditOnlyIsData.Checked = false;
            // Kept disabled here, matching its initial state in InitializeComponent.
            this.checkEditOnlyIsData.Enabled = false;
            // Called last, so it runs against the blank role and the null functionList.
            this.fillPermissions();
        }

        /// <summary>
        /// Deletes the loaded role after checking that exactly one grid row is selected.
        /// </summary>
        private void simpleButtonDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Same one-row rule as Copy, checked before the wait form is shown.
                if (this.gridView1.GetSelectedRows().Length is not 1)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.roles_selection, time.track.Properties.Resources.file, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                FormMain.Instance.SplashScreenManagerMain.ShowWaitForm();
                FormMain.Instance.SplashScreenManagerMain.SetWaitFormCaption(Resources.DELETING);
                // Set after the wait form opens and reset in finally on every path.
                FormMain.Instance.Processing = true;
                // Sends role's Id, which the focus handler keeps in step with the focused row; the
                // selection check does not read which row is selected.
                List<RoleDto> deleted = this.main.RoleProxy.Delete(new List<Guid> { this.role.Id });
                // An empty result means the server deleted nothing, and the cache is cleared only
                // when something was removed. The form is cleared and the list reloaded in both
                // cases.
                if (deleted.Count < 1)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, Resources.ROLE_CANNOT_BE_DELETED, string.Concat(Resources.user_role, " : ", this.role.Name), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    this.main.RoleProxy.clearCache();
                }
                // Clean runs before the reload, so role no longer holds the deleted role when
                // refreshRoles runs.
                this.simpleButtonClean_Click(sender, e);
                this.refreshRoles();
            }
            catch (Exception exception)
            {
                // Exceptions from the proxy or the reload end up here, and finally still closes
                // the wait form.
                XtraMessageBox.Show(this.main.LookAndFeel, exception.Message, time.track.Properties.Resources.user_role, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally 
            {
                // Also runs on the early return, so the wait form may be closed without ever
                // having been shown.
                FormMain.Instance.SplashScreenManagerMain.CloseWaitForm();
                FormMain.Instance.Processing = false;
            }
        }

        /// <summary>
        /// Validates the name, copies the detail editors onto role, resets every notification
        /// setting and blocks the administrator names. It then inserts or updates through
        /// main.RoleProxy and refocuses the saved role in the reloaded grid.
        /// </summary>
        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled for the whole call to block a second click. The finally block
                // re-enables it on every path, early returns included.
                this.simpleButtonSave.Enabled = false;
                // The name is checked after trimming, so a name of only spaces counts as blank.
                if (this.textEditName.Text.Trim().Length is 0)
                {
                    XtraMessageBox.Show(this.main.LookAndFeel, time.track.Properties.Resources.role_description_annotation, time.track.Properties.Resources.user_role, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Reached only once the trimmed name is non-empty.
                this.dxErrorProvider1.SetError(this.textEditName, string.Empty);
                this.role.Description = this.memoEditDesc.Text.Trim();
                // The time-role check box is stored as Manager.
                this.role.Manager = this.checkEditTimeRole.Checked;
                this.role.AccessControl = this.checkEditAccessRole.Checked;
                // Read even while the box is disabled, so it saves whatever state Clean or earlier
                // edits left in it.
                this.role.OnlyTimeRoles = this.checkEditOnlyIsData.Checked;
                // This screen exposes none of the e-mail or warning settings. Every save therefore
                // sends all of them as false and the address and state lists as empty.
                this.role.UsedInEmailNotifications = false;
                this.role.UseOnlyEmailFromSelectedUser = false;
                this.role.Receive_Email_EmployeeScheduleHasAssigned = false;
                this.role.Receive_Email_EmployeeScheduleWasApproved = false;
                this.role.Receive_Email_EmployeeScheduleWasCancelled = false;
                this.role.Receive_Email_EmployeeVacationHasAssigned = false;
                this.role.Receive_Email_EmployeeVacationWasApproved = false;
                this.role.Receive_Email_EmployeeVacationWasCancelled = false;
                this.role.Receive_Email_EmployeeScheduleNeedsApproval = false;
                this.role.Receive_Email_EmployeeVacationNeedsApproval = false;
                this.role.Receive_Email_EmployeeVacationWasMovedToAnotherDate = false;
                this.role.Receive_Email_EmployeeScheduleWasMovedToAnotherDate = false;
                this.role.Receive_Email_DRHSchedulesWithUnknownPlanning = false;
                this.role.Receive_Email_ScheduleRequest = false;
                this.role.Receive_Email_AccessWithoutAuthorization = false;
                this.role.Receive_Email_JustificationsWithDocuments = false;
                this.role.Receive_Email_DailyAlertsElapsedTime = false;
                this.role.Receive_Email_DailyAlertsTimeBalance = false;
                this.role.Receive_Email_SitesAlerts_RegisterNAccess = false;
                this.role.Receive_Email_SitesAlerts_RegisterNTA = false;
                this.role.Receive_Email_IllnessCertEmail = false;
                this.role.Receive_Email_VacationRequest = false;
                this.role.Receive_Email_AutomaticFormJustification = false;
                this.role.Receive_Email_BimestralTimeBalance = false;
                this.role.Receive_Email_IncompleteJustifications = false;
                this.role.StringEmailsToSendEmail = string.Empty;
                this.role.StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite = string.Empty;
                this.role.WarnSchedOutsideGuestsVisits = false;
                this.role.WarnAboutLatePeersEvaluation = false;
                this.role.WarnAboutMeetingProposal = false;
                this.role.WarnAboutOnlineTrainingStart = false;
                this.role.WarnAboutTrainingEnd = false;
                this.role.WarnAboutSuggestions = false;
                this.role.WarnAboutFlexibleJustification = false;
                this.role.WarnAboutSchedulesWithUnknownPlanning = false;
                this.role.WarnAboutScheduleRequest = false;
                this.role.WarnAboutAccessControl_Register = false;
                this.role.WarnAboutSitesAlerts_RegisterNTA = false;
                this.role.WarnAboutSitesAlerts_RegisterNAccess = false;
                this.role.WarnAboutIllnessCertificate = false;
                this.role.WarnAboutVacationRequest = false;
                this.role.WarnAboutJustificationsWithDocuments = false;
                this.role.WarnAboutAutomaticFormJustification = false;
                this.role.WarnAboutBimestralBalance = false;
                this.role.WarnAboutIncompleteJustifications = false;
                // The collection expression gives an empty collection of the property's type.
                this.role.IdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite = [];
                // Set after the resets and trimmed, so "  Clerks " is stored as "Clerks".
                this.role.Name = this.textEditName.Text.Trim();
                // The match is exact and case-sensitive after trimming, so "administrator" in
                // lower case passes this check.
                if (this.role.Name is "Administrador" or "Administrator")
                {
                    XtraMessageBox.Show(Resources.NOT_ALLOWED_ADMIN);
                    return;
                }
                List<RoleDto> saved;
                // new Guid() is Guid.Empty, meaning not yet stored: insert with Post. Any other Id
                // updates with Put.
                if (this.role.Id.CompareTo(new Guid()) is 0)
                {
                    // The wait form opens only after validation has passed, just before the server
                    // call.
                    FormMain.Instance.SplashScreenManagerMain.ShowWaitForm();
                    FormMain.Instance.SplashScreenManagerMain.SetWaitFormCaption(Resources.SAVING);
                    FormMain.Instance.Processing = true;
                    // Posts a one-element list built with a collection expression.
                    saved = this.main.RoleProxy.Post([this.role]);
                    if (saved.Count < 1)
                    {
                        // When the list is empty, FirstOrDefault gives null and the angle brackets
                        // hold nothing.
                        XtraMessageBox.Show(this.main.LookAndFeel, string.Concat(Resources.ROLE_NOT_INSERT, "  <", saved.FirstOrDefault()?.Error, ">"));
                        return;
                    }
                    // Cleared only after the server has returned at least one role.
                    this.main.RoleProxy.clearCache();
                    // The local copy takes its Id from the role the server returned. It gets local
                    // audit values before being appended to saved.
                    var found = saved[0];
                    if (found is not null)
                    {
                        this.role.Id = found.Id;
                    }
                    // CreatedOn and ModifiedOn come from two separate now() calls, so they can
                    // differ by the time between them.
                    this.role.CreatedBy = this.main.RoleProxy.CurrentUser;
                    this.role.CreatedOn = Framework.LocalMachine.now();
                    this.role.ModifiedBy = this.main.RoleProxy.CurrentUser;
                    this.role.ModifiedOn = Framework.LocalMachine.now();
                    // Appending makes this.role the last entry, which the saved[^1] read below
                    // relies on.
                    saved.Add(this.role);
                }
                else
                {
                    this.role.ModifiedBy = this.main.RoleProxy.CurrentUser;
                    this.role.ModifiedOn = Framework.LocalMachine.now();
                    // For an existing role the stored name wins: the typed name is replaced by the
                    // server's. A stored administrator name blocks the update.
                    var original = this.main.RoleProxy.Get(new List<Guid> { this.role.Id });
                    // When the server returns nothing for that Id, the typed name is kept.
                    if (original.Count is not 0)
                    {
                        if (original[0].Name is "Administrador" or "Administrator")
                        {
                            XtraMessageBox.Show(Resources.NOT_ALLOWED_ADMIN);
                            return;
                        }
                        this.role.Name = original[0].Name;
                    }
                    FormMain.Instance.SplashScreenManagerMain.ShowWaitForm();
                    FormMain.Instance.SplashScreenManagerMain.SetWaitFormCaption(Resources.SAVING);
                    FormMain.Instance.Processing = true;
                    // Sent with the stored name and the editors' other values.
                    saved = this.main.RoleProxy.Put([this.role]);
                    if (saved.Count < 1)
                    {
                        XtraMessageBox.Show(this.main.LookAndFeel, string.Concat(Resources.ROLE_NOT_UPDATE, "  <", saved.FirstOrDefault()?.Error, ">"), time.track.Properties.Resources.user_role, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // As on the insert path, cleared only after a non-empty result.
                    this.main.RoleProxy.clearCache();
                }
                // After an insert this is this.role itself; after an update it is the last role
                // the server returned.
                this.role = saved[^1] as RoleDto;
                // The reload runs before the row lookup, so the lookup searches the refreshed
                // list.
                this.refreshRoles();
                // gridColumnName is bound to Id, so this finds the saved role's row after the
                // reload and refocuses it. The reload's focus change replaces role, so the Id is
                // read from saved.
                int rowHandle = this.gridView1.LocateByValue(0, this.gridColumnName, saved[^1].Id);
                // When no row holds that Id, LocateByValue returns an invalid handle, and that
                // handle is what gets assigned.
                this.gridView1.FocusedRowHandle = rowHandle;
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show(this.main.LookAndFeel, exception.Message, time.track.Properties.Resources.user_role, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally 
            {
                // Runs after every path, including the validation returns that never showed the
                // wait form.
                this.simpleButtonSave.Enabled = true;
                FormMain.Instance.SplashScreenManagerMain.CloseWaitForm();
                FormMain.Instance.Processing = false;
            }
        }

        /// <summary>
        /// Releases the container's components, including the error provider, before the base
        /// control disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, binds the grid columns by FieldName and wires the handlers.
        /// Layout stays suspended on the group, the layout control and this control until the end,
        /// so they are arranged once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupControl1 = new GroupControl();
            this.layoutControl1 = new LayoutControl();
            this.simpleButtonCopy = new SimpleButton();
            this.checkEditAccessRole = new CheckEdit();
            this.checkEditOnlyIsData = new CheckEdit();
            this.checkEditTimeRole = new CheckEdit();
            this.simpleButtonClean = new SimpleButton();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonDel = new SimpleButton();
            this.simpleButtonClose = new SimpleButton();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.gridColumnId = new GridColumn();
            this.gridColumnName = new GridColumn();
            this.gridColumnDescription = new GridColumn();
            this.gridColumnSystem = new GridColumn();
            this.repositoryItemCheckEdit2 = new RepositoryItemCheckEdit();
            this.textEditName = new TextEdit();
            this.memoEditDesc = new MemoEdit();
            this.gridControl2 = new GridControl();
            this.gridView2 = new GridView();
            this.gridColumnChecked = new GridColumn();
            this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            this.gridColumnFuncName = new GridColumn();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.layoutControlItem10 = new LayoutControlItem();
            this.layoutControlItem11 = new LayoutControlItem();
            this.layoutControlItem12 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.dxErrorProvider1 = new DXErrorProvider(this.components);
            this.groupControl1.SuspendLayout();
            this.layoutControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.gridControl2);
            this.layoutControl1.Controls.Add(this.textEditName);
            this.layoutControl1.Controls.Add(this.memoEditDesc);
            this.layoutControl1.Controls.Add(this.checkEditAccessRole);
            this.layoutControl1.Controls.Add(this.checkEditTimeRole);
            this.layoutControl1.Controls.Add(this.checkEditOnlyIsData);
            this.layoutControl1.Controls.Add(this.simpleButtonClean);
            this.layoutControl1.Controls.Add(this.simpleButtonSave);
            this.layoutControl1.Controls.Add(this.simpleButtonDel);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Controls.Add(this.simpleButtonCopy);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // gridControl1
            // 
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemCheckEdit2 });
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new GridColumn[] { this.gridColumnId, this.gridColumnName, this.gridColumnDescription, this.gridColumnSystem });
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.FocusedRowChanged += this.gridView1_FocusedRowChanged;
            // 
            // gridColumnId
            // 
            this.gridColumnId.FieldName = "Name";
            this.gridColumnId.Name = "gridColumnId";
            this.gridColumnId.Visible = true;
            this.gridColumnId.VisibleIndex = 0;
            // 
            // gridColumnName
            // 
            this.gridColumnName.FieldName = "Id";
            this.gridColumnName.Name = "gridColumnName";
            // 
            // gridColumnDescription
            // 
            this.gridColumnDescription.FieldName = "Description";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.Visible = true;
            this.gridColumnDescription.VisibleIndex = 1;
            // 
            // gridColumnSystem
            // 
            this.gridColumnSystem.ColumnEdit = this.repositoryItemCheckEdit2;
            this.gridColumnSystem.FieldName = "System";
            this.gridColumnSystem.Name = "gridColumnSystem";
            this.gridColumnSystem.Visible = true;
            this.gridColumnSystem.VisibleIndex = 2;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // gridControl2
            // 
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemCheckEdit1 });
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView2 });
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new GridColumn[] { this.gridColumnChecked, this.gridColumnFuncName });
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            // 
            // gridColumnChecked
            // 
            this.gridColumnChecked.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumnChecked.FieldName = "Checked";
            this.gridColumnChecked.Name = "gridColumnChecked";
            this.gridColumnChecked.Visible = true;
            this.gridColumnChecked.VisibleIndex = 0;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.CheckedChanged += this.repositoryItemCheckEdit1_CheckedChanged;
            // 
            // gridColumnFuncName
            // 
            this.gridColumnFuncName.FieldName = "Description";
            this.gridColumnFuncName.Name = "gridColumnFuncName";
            this.gridColumnFuncName.OptionsColumn.AllowEdit = false;
            this.gridColumnFuncName.Visible = true;
            this.gridColumnFuncName.VisibleIndex = 1;
            // 
            // textEditName
            // 
            this.textEditName.Name = "textEditName";
            // 
            // memoEditDesc
            // 
            this.memoEditDesc.Name = "memoEditDesc";
            // 
            // checkEditAccessRole
            // 
            this.checkEditAccessRole.Name = "checkEditAccessRole";
            // 
            // checkEditTimeRole
            // 
            this.checkEditTimeRole.Name = "checkEditTimeRole";
            // 
            // checkEditOnlyIsData
            // 
            this.checkEditOnlyIsData.Enabled = false;
            this.checkEditOnlyIsData.Name = "checkEditOnlyIsData";
            // 
            // simpleButtonClean
            // 
            this.simpleButtonClean.Name = "simpleButtonClean";
            this.simpleButtonClean.Click += this.simpleButtonClean_Click;
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Click += this.simpleButtonSave_Click;
            // 
            // simpleButtonDel
            // 
            this.simpleButtonDel.Name = "simpleButtonDel";
            this.simpleButtonDel.Click += this.simpleButtonDel_Click;
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Name = "simpleButtonClose";
            // 
            // simpleButtonCopy
            // 
            this.simpleButtonCopy.Name = "simpleButtonCopy";
            this.simpleButtonCopy.Click += this.simpleButtonCopy_Click;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlGroup3, this.layoutControlGroup2 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem4 });
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem2, this.layoutControlItem3, this.layoutControlItem9, this.layoutControlItem10, this.layoutControlItem12, this.emptySpaceItem1, this.layoutControlItem11, this.layoutControlItem5, this.layoutControlItem6, this.layoutControlItem7, this.layoutControlItem8, this.emptySpaceItem2 });
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.textEditName;
            this.layoutControlItem2.Name = "layoutControlItem2";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.memoEditDesc;
            this.layoutControlItem3.Name = "layoutControlItem3";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.gridControl2;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.simpleButtonClean;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.simpleButtonSave;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.simpleButtonDel;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.simpleButtonClose;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkEditAccessRole;
            this.layoutControlItem9.Name = "layoutControlItem9";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.checkEditTimeRole;
            this.layoutControlItem10.Name = "layoutControlItem10";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.simpleButtonCopy;
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.checkEditOnlyIsData;
            this.layoutControlItem12.Name = "layoutControlItem12";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // RolesAdministration
            // 
            this.Controls.Add(this.groupControl1);
            this.Name = "RolesAdministration";
            this.Size = new System.Drawing.Size(900, 600);
            this.layoutControl1.ResumeLayout(false);
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
