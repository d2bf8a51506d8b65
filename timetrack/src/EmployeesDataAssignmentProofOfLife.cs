/*
 * Dialog body that records the next proof-of-life date for the employee held in
 * FormDefault.employeesDataAssignment. The save handler checks the date editor and copies its
 * value into dateNextProofOfLife. It writes the date through ApplicationService when the employee
 * id is above Constants.PrimaryKey, then closes the parent form with OK; the cancel button closes
 * it with Cancel.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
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
    /// Classe UserControl EmployeesDataAssignmentProofOfLife.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentProofOfLife : DevExpress.XtraEditors.XtraUserControl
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
        /// Variável dateNextProofOfLife.
        /// </summary>
        public DateTime dateNextProofOfLife;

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
        private DevExpress.XtraEditors.DateEdit dateEditdateNextProofOfLife;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// Construtor EmployeesDataAssignmentProofOfLife.
        /// </summary>	
        public EmployeesDataAssignmentProofOfLife(FormDefault formDefaultRef, FormMain main)
        {
            // InitializeComponent creates the date editor and the buttons that the next steps wire
            // up.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.main = main;

            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // Blank text, a null EditValue or a value that prints as blank puts a warning on the
            // editor and returns with the dialog open.
            if (this.dateEditdateNextProofOfLife.Text.Trim().Equals(string.Empty) || this.dateEditdateNextProofOfLife.EditValue == null || this.dateEditdateNextProofOfLife.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.dateEditdateNextProofOfLife, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                return;
            }

            // Focus moves to the save button before the value is read, and the bool that Focus
            // returns is discarded.
            _ = this.simpleButtonSave.Focus();
            // The cast expects a boxed DateTime in EditValue; any other type throws
            // InvalidCastException here.
            this.dateNextProofOfLife = (DateTime)this.dateEditdateNextProofOfLife.EditValue;

            // For an id at or below Constants.PrimaryKey nothing is written, but the date stays in
            // dateNextProofOfLife and the dialog still closes with OK.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey)
            {
                //Atualiza em bd
                var result = ApplicationService.Instance.setProofOfLifeDate(Program.gConnection, _formDefault.employeesDataAssignment.IdEmployee, (DateTime)this.dateEditdateNextProofOfLife.EditValue);
                // Only Constants.False and Constants.True get a message; any other result closes
                // the dialog without one.
                switch (result)
                {
                    case Constants.False:
                        DevExpress.XtraEditors.XtraMessageBox.Show(
                            Program.gStrings.getString("Insert error"),
                            Program.gStrings.getString("Error"));
                        break;

                    case Constants.True:
                        DevExpress.XtraEditors.XtraMessageBox.Show(
                            Program.gStrings.getString("Insert Ok"),
                            Program.gStrings.getString("Information"));
                        break;
                }
            }

            this.cancel = false;
            // Reading Handle forces the parent form's window handle to be created before
            // DialogResult is set.
            _ = this.ParentForm.Handle;

            // OK here separates this outcome from the Cancel result of the cancel button.
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Sets cancel and closes with Cancel, leaving dateNextProofOfLife unchanged.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
