/*
 * Read-only dialog body that shows one training record for an employee. The constructor copies the
 * public fields into the editors and then disables every editor, so nothing can be changed. Both
 * buttons close the parent form with Cancel and write nothing; the save button differs only by
 * clearing the cancel field.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using System;
using System.ComponentModel;
using track.composition;
using track.domain;
using track.domain.Entities;
using track.resources;
using time.track;
using time.track.Administration;
using time.track.AdministrationAttributes;

namespace time.track
{
    /// <summary>
    /// Classe UserControl EmployeesDataAssignmentTraining.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentTraining : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Variável _formDefault.
        /// </summary>
        private readonly FormDefault _formDefault;

        /// <summary>
        /// Variável main.
        /// </summary>
        private readonly FormMain main;

        /// <summary>
        /// Variável name.
        /// </summary>
        public string name;

        /// <summary>
        /// Variável date.
        /// </summary>
        public System.DateTime date;

        /// <summary>
        /// Variável description.
        /// </summary>
        public string description;

        /// <summary>
        /// Variável hours.
        /// </summary>
        public int hours;

        /// <summary>
        /// Variável presence.
        /// </summary>
        public bool presence;

        /// <summary>
        /// Variável efficiency.
        /// </summary>
        public bool efficiency;

        /// <summary>
        /// Variável area.
        /// </summary>
        public string area;

        /// <summary>
        /// Variável initiative.
        /// </summary>
        public string initiative;

        /// <summary>
        /// Variável schedule.
        /// </summary>
        public string schedule;

        /// <summary>
        /// Variável entity.
        /// </summary>
        public string entity;

        /// <summary>
        /// Variável certified.
        /// </summary>
        public string certified;

        /// <summary>
        /// Variável theme.
        /// </summary>
        public string theme;

        /// <summary>
        /// Variável entityName.
        /// </summary>
        public string entityName;

        /// <summary>
        /// Variável value.
        /// </summary>
        public string value;

        /// <summary>
        /// Variável cancel.
        /// </summary>
        public bool cancel;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Each text editor shows one of the public fields, and none of them is read back.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEditTrainingName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.CheckEdit checkEditEfficiency;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.CheckEdit checkEditPresence;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.TextEdit textEditTrainingDescription;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.DateEdit dateEditTraining;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.TextEdit textEditTrainingHours;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.TextEdit textEditTrainingArea;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.TextEdit textEditTrainingInitiative;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.TextEdit textEditTrainingSchedule;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.TextEdit textEditTrainingEntity;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.TextEdit textEditTrainingCertified;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraEditors.TextEdit textEditTrainingTheme;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.TextEdit textEditTrainingEntityName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraEditors.TextEdit textEditTrainingValue;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;

        /// <summary>
        /// Construtor EmployeesDataAssignmentTraining.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentTraining(FormDefault formDefaultRef, FormMain main)
        {                 
            // InitializeComponent runs first so the editors exist before they are filled.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.main = main;

            // Each handler is attached once here.
            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            // The fields are read while the constructor runs, before any object initializer or
            // later assignment can set them. So the string editors get null and the check boxes
            // get false.
            this.textEditTrainingName.Text = this.name;
            // The date editor shows the current local date and time, not the date field.
            this.dateEditTraining.EditValue = DateTime.Now;
            this.textEditTrainingDescription.Text = this.description;
            // Hours always starts as the text 0, not the hours field.
            this.textEditTrainingHours.Text = "0";
            this.textEditTrainingArea.Text = this.area;
            this.textEditTrainingInitiative.Text = this.initiative;
            this.textEditTrainingSchedule.Text = this.schedule;
            this.textEditTrainingEntity.Text = this.entity;
            this.textEditTrainingCertified.Text = this.certified;
            this.textEditTrainingTheme.Text = this.theme;
            this.textEditTrainingEntityName.Text = this.entityName;
            this.textEditTrainingValue.Text = this.value;
            // The check boxes take presence and efficiency, which are false at this point.
            this.checkEditPresence.Checked = this.presence;
            this.checkEditEfficiency.Checked = this.efficiency;

            // Every editor is disabled, which makes the control display-only. Even an enabled
            // editor would save nothing, because the save handler reads no editor.
            this.textEditTrainingName.Enabled = false;
            this.dateEditTraining.Enabled = false;
            this.textEditTrainingDescription.Enabled = false;
            this.textEditTrainingHours.Enabled = false;
            this.textEditTrainingArea.Enabled = false;
            this.textEditTrainingInitiative.Enabled = false;
            this.textEditTrainingSchedule.Enabled = false;
            this.textEditTrainingEntity.Enabled = false;
            this.textEditTrainingCertified.Enabled = false;
            this.textEditTrainingTheme.Enabled = false;
            this.textEditTrainingEntityName.Enabled = false;
            this.textEditTrainingValue.Enabled = false;
            this.checkEditPresence.Enabled = false;
            this.checkEditEfficiency.Enabled = false;
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // Save clears cancel and closes with Cancel, without reading or storing any value.
            this.cancel = false;
            // Reading Handle forces the parent form's window handle to exist before DialogResult
            // is set.
            _ = this.ParentForm.Handle;

            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Sets cancel and closes with Cancel; apart from that flag, this is the same result
            // the save button gives.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
