/*
 * Edits one school schedule. AddDataToForm loads a record by id into the editors and remembers
 * that id; Save sends every editor value with that id to the school schedules facade and returns
 * to the ShowSchoolSchedules list. After a successful save a log entry goes to the migration
 * logger, and any logging exception is swallowed so it cannot stop the return to the list.
 * setFormMainReference must be called before any button is clicked.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows.Forms;
using track.application;
using track.domain.Entities;
using track.resources.FormsResources;
using UtilLibrary;
using track.domain.Constants;
using track.application.Services;
using track.domain.Providers;
using track.application.Providers;
using time.track.Construction.LookUp;
using track.infrastructure.migration;
using track.infrastructure.logging;
using track.domain.PO.Response;
using track.infrastructure.logging.Module;
using track.infrastructure.logging.Response;
using track.infrastructure.logging.Module.Galvaro;
using track.infrastructure.logging.Module.Permissions;
using track.infrastructure.logging.Module.SchoolSchedules;
using track.infrastructure.logging.Module.Administrators;

namespace time.track.Construction
{
    public partial class SchoolSchedulesDetails : UserControl
    {
        /// <summary>
        /// FormMain used for navigation. It is null until setFormMainReference runs.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Id of the schedule being edited. It is set only when AddDataToForm receives a non-null
        /// id, passed back on save, and keeps its previous value when AddDataToForm receives null.
        /// </summary>
        private String _idSchoolSchedules;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.TextEdit textEditName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemName;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.TimeEdit timeEditStartHour;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.TimeEdit timeEditEndHour;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.TextEdit textEditMatter;
        private DevExpress.XtraEditors.TextEdit textEditAcademicGroup;
        private DevExpress.XtraEditors.TextEdit textEditNumber;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.TextEdit textEditNumberCourse;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditCostCenter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.TextEdit textEditModel;
        private DevExpress.XtraEditors.TextEdit textEditSection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.TextEdit textEditCourse;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;

        public DevExpress.XtraEditors.Controls.ClosedEventHandler popupContainerEditCostCenter_Closed { get; set; }


        /// <summary>
        /// The designer layout is created first so translation and event wiring find the controls
        /// in place.
        /// </summary>
        public SchoolSchedulesDetails()
        {
            InitializeComponent();

            InitializeLanguageResource();

            InitializeEvents();
      
        }

        public void setFormMainReference(FormMain fm)
        {
            main = fm;
        }

        /// <summary>
        /// Leaves without saving: hides this control and shows the schedule list filling its
        /// parent, in front of sibling views.
        /// </summary>
        void simpleButtonClose_Click(object sender, EventArgs e)
        {
            Hide();
            GetToolBaseMain().getShowSchoolSchedules().Show();
            GetToolBaseMain().getShowSchoolSchedules().Dock = DockStyle.Fill;
            GetToolBaseMain().getShowSchoolSchedules().BringToFront();
        }

        /// <summary>
        /// The save continues only when GetDataFromForm returns 1 and CheckRequiredMethod returns
        /// false. A null facade response ends it with no message.
        /// </summary>
        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            int result = GetDataFromForm();
            if (result == 1)
            {
                if (CheckRequiredMethod())
                {
                    return;
                }

                try
                {
                    // Editor values go to UpdateOrInsert as separate arguments along with the
                    // remembered id. Start and end come from TimeEdit.Time, and the cost center is
                    // the lookup's EditValue converted to a string.
                    var Find = GetFacade().getSchoolSchedulesFacade().UpdateOrInsert(_idSchoolSchedules, textEditName.Text, textEditCourse.Text, timeEditStartHour.Time, timeEditEndHour.Time,
                                                                    textEditMatter.Text, textEditAcademicGroup.Text, textEditNumber.Text, textEditNumberCourse.Text, lookUpEditCostCenter.EditValue.ToString(),
                                                                    textEditModel.Text, textEditSection.Text);
                    
                    if (Find == null)
                        return;

                    if (Find.getSuccess())
                    {
                        try
                        {
                            // Logs the update with the schedule re-read by _idSchoolSchedules. Any
                            // exception while building or writing the entry is caught and ignored,
                            // so a save that succeeded still navigates back.
                            UniversalLogInfoDto logInfo = UniversalLogInfoDto.Builder()
                                                                             .CreateModule(new SchoolSchedulesModule()
                                                                                            .SchoolSchedules(GetFacade().getSchoolSchedulesFacade().Find(_idSchoolSchedules))
                                                                                           .Build())
                                                                             .CreateProcess(new ProcessUpdate())
                                                                             .Build();

                            LoggerFactory.getInstance(LoggerFactory.MIGRATION, GetFacade().getConnectionFacade()).getILogger().Log(logInfo);
                        }
                        catch (Exception)
                        {
                        }

                        // The list grid re-reads its data source before the list is opened, so it
                        // reflects the facade's current data.
                        GetToolBaseMain().getShowSchoolSchedules().getgridControlSearch().RefreshDataSource();

                        main.OpenForm(main.getShowSchoolSchedules(), "", true);

                        GetToolBaseMain().getShowSchoolSchedules().Dock = DockStyle.Fill;
                        GetToolBaseMain().getShowSchoolSchedules().BringToFront();
                    }
                    else
                    {
                        // A rejected save shows the facade's message and leaves the form open with
                        // its input.
                        MessageBox.Show(Find.getMessage(), Messages.TEXT_INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                catch (FaultException<ServiceError> err)
                {
                    // Service faults show their ServiceError detail and end the save without
                    // navigating.
                    UtilToolbox.ShowErrorMessage(err.Detail.ToString());
                    return;
                }
                catch (Exception ex)
                {
                    // Other exceptions are written to the console and rethrown out of the click
                    // handler.
                    Console.WriteLine(ex.ToString());
                    throw;
                }
            }
            else
                return;
        }

        /// <summary>
        /// Loads the schedule by id and copies each property into its editor. For example, a Number
        /// of 3 is shown as the text "3". A null id loads nothing, and the method returns 1 either
        /// way.
        /// </summary>
        public int AddDataToForm(String idSchoolSchedules)
        {
            if (idSchoolSchedules != null)
            {
                var result = GetFacade().getSchoolSchedulesFacade().GetSchoolScheduleById(idSchoolSchedules);
                this._idSchoolSchedules = result.Id;
                textEditName.Text = result.Name;
                textEditCourse.Text = result.Course;
                timeEditStartHour.EditValue = result.Start;
                timeEditEndHour.EditValue = result.End;
                textEditMatter.Text = result.Matter;
                textEditAcademicGroup.Text = result.AcademicGroup;
                textEditNumber.Text = result.Number.ToString();
                textEditNumberCourse.Text = result.NumberCourse.ToString();
                lookUpEditCostCenter.EditValue = result.CostCenter;
                textEditModel.Text = result.Model;
                textEditSection.Text = result.Section;

                // Only after an existing record is loaded are the Name item and layoutControlItem1
                // disabled, so that record's name cannot be changed here.
                layoutControlItemName.Enabled = false;
                layoutControlItem1.Enabled = false;


            }

            return 1;
        }

        #region methods
        /// <summary>
        /// Translates every top-level child control through LookUpLanguageResource.
        /// </summary>
        private void InitializeLanguageResource()
        {
            FormSchoolSchedulesDetails rm = new FormSchoolSchedulesDetails();


            foreach (Control control in Controls)
                LookUpLanguageResource(control);
        }
        #endregion

        #region events 

        private void InitializeEvents()
        {
            simpleButtonClose.Click += new EventHandler(simpleButtonClose_Click);
            simpleButtonSave.Click += new EventHandler(simpleButtonSave_Click);
        }

        /// <summary>
        /// Recurses through container controls and sets label, group and check-box text from
        /// GetTranslation of each control's Tag. Other control types are left as they are.
        /// </summary>
        private void LookUpLanguageResource(Control field)
        {
            if (field is DevExpress.XtraEditors.PanelControl)
            {
                foreach (Control control in field.Controls)
                    LookUpLanguageResource(control);
            }
            else if (field is DevExpress.XtraEditors.LabelControl)
            {
                (field as DevExpress.XtraEditors.LabelControl).Text = GetTranslation((field as DevExpress.XtraEditors.LabelControl).Tag);
            }
            else if (field is DevExpress.XtraEditors.GroupControl)
            {
                (field as DevExpress.XtraEditors.GroupControl).Text = GetTranslation((field as DevExpress.XtraEditors.GroupControl).Tag);
                foreach (Control control in field.Controls)
                    LookUpLanguageResource(control);
            }
            else if (field is DevExpress.XtraEditors.RadioGroup)
            {
                foreach (Control control in field.Controls)
                    LookUpLanguageResource(control);
            }

            else if (field is DevExpress.XtraEditors.CheckEdit)
            {
                (field as DevExpress.XtraEditors.CheckEdit).Text = GetTranslation((field as DevExpress.XtraEditors.CheckEdit).Tag);
            }
            else
            {
            }
        }

        #endregion

        #region Utils

        /// <summary>
        /// Throws NullReferenceException if setFormMainReference has not been called.
        /// </summary>
        private ToolBase GetToolBaseMain()
        {
            return main.getToolBaseMain();
        }

        /// <summary>
        /// Releases the components container only when disposing is true, then defers to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
