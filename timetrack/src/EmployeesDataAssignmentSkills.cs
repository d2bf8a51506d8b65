/*
 * Dialog body that records a skill for the employee held in FormDefault.employeesDataAssignment on
 * a single date, or asks to remove one. The constructor fills the skill lookup from GetListSkills
 * and wires the buttons. The save handler validates the lookup and the date. It calls
 * EmployeeAssignmentUpdateSkills when the employee id is above Constants.PrimaryKey, and otherwise
 * calls DeleteUpdateSkills after a confirmation. Unlike the period dialogs, the date is stored as
 * given, without rounding to months. Both buttons close the parent form with Cancel, so the cancel
 * field tells the outcomes apart.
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
    /// Classe UserControl EmployeesDataAssignmentSkills.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentSkills : DevExpress.XtraEditors.XtraUserControl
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
        /// Variável idSkill.
        /// </summary>
        public string idSkill;

        /// <summary>
        /// Variável date.
        /// </summary>
        public System.DateTime date;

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
        /// <summary>
        /// Holds warning icons for the two mandatory editors.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.DateEdit dateEditBeginDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Skill picker whose EditValue is the id column and whose Text is the displayed name.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSkill;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Construtor EmployeesDataAssignmentSkills.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentSkills(FormDefault formDefaultRef, FormMain main)
        {
            // InitializeComponent must run before the editors are configured below.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.main = main;

            // Each handler is attached once, so one click runs it once.
            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            // The list from GetListSkills is wrapped in an AttributesLookupProperty and bound as
            // the data source further down.
            AttributesLookupProperty l0 = new(51, GetListSkills());
            this.lookUpEditSkill.Properties.NullText = "";
            // Five columns are addressed by position, so the source must give at least five, with
            // id first and name second.
            this.lookUpEditSkill.Properties.PopulateColumns();
            this.lookUpEditSkill.Properties.Columns[0].FieldName = "id";
            this.lookUpEditSkill.Properties.Columns[0].Caption = Program.gStrings.getString("Id");
            // The hidden id column is still the ValueMember, so EditValue holds the id while the
            // user sees names.
            this.lookUpEditSkill.Properties.Columns[0].Visible = false;
            this.lookUpEditSkill.Properties.Columns[1].FieldName = "name";
            this.lookUpEditSkill.Properties.Columns[1].Caption = Program.gStrings.getString("Name");
            // Columns 2 to 4 are hidden, which leaves only the localized Name column visible.
            this.lookUpEditSkill.Properties.Columns[2].Visible = false;
            this.lookUpEditSkill.Properties.Columns[3].Visible = false;
            this.lookUpEditSkill.Properties.Columns[4].Visible = false;
            this.lookUpEditSkill.Properties.DisplayMember = "name";
            this.lookUpEditSkill.Properties.ValueMember = "id";
            this.lookUpEditSkill.Properties.ShowHeader = true;
            this.lookUpEditSkill.Properties.DataSource = l0;
            // Widths are fitted after the source is bound.
            this.lookUpEditSkill.Properties.View.BestFitColumns();
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "DateTime.ParseExact(System.String,System.String,System.IFormatProvider)", Justification = "Lógica validada.")]
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // The flag collects both checks, so every failing editor shows a warning in a single
            // click.
            bool error = false;
            // Null is tested before ToString in the || chain, so ToString never sees null.
            if (this.lookUpEditSkill.Text.Trim().Equals(string.Empty) || this.lookUpEditSkill.EditValue == null || this.lookUpEditSkill.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.lookUpEditSkill, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                // An empty message clears an earlier warning.
                this.dxErrorProvider1.SetError(this.lookUpEditSkill, string.Empty);
            }

            if (this.dateEditBeginDate.Text.Trim().Equals(string.Empty) || this.dateEditBeginDate.EditValue == null || this.dateEditBeginDate.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.dateEditBeginDate, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                this.dxErrorProvider1.SetError(this.dateEditBeginDate, string.Empty);
            }

            // Any failure gives one message and returns with the dialog open and nothing saved.
            if (error)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Error"),
                        Program.gStrings.getString("Incorrect data"));
                return;
            }

            //CALLER INFORMATION
            var info = new CallInformationDto
            {
                Module = (int)Modules.COSTCENTER,
                Origin = (int)Origin.Interface,
                LogType = (int)LogType.Logging,
                UserId = Program.gUserOid,
                Function = (int)Functions.Delete,
                Resource = _formDefault.employeesDataAssignment.IdEmployee,
                Task = (int)Constants.NotDefined,
                Data = $"Skills",
                Message = $"Skills",
            };

            // Validation already guarantees both EditValues, so the employee id alone chooses
            // between the insert path and the removal branch.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey &&
                this.dateEditBeginDate.EditValue != null &&
                this.lookUpEditSkill.EditValue != null)
            {
                // The date goes through ToString and DateTime.Parse with the current culture and
                // keeps any time part it has, because no month rounding follows.
                this.date = DateTime.Parse(this.dateEditBeginDate.EditValue.ToString());
                // idSkill holds the id of the chosen skill as text.
                idSkill = this.lookUpEditSkill.EditValue.ToString();

                // The result is discarded, so Insert Ok is shown whatever the service returns.
                _ = ApplicationService.Instance.EmployeeAssignmentUpdateSkills(Program.gConnection, ref info, _formDefault.employeesDataAssignment.IdEmployee.ToString(), date, this.idSkill);

                // The log entry records the displayed skill name and the date as entered.
                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Skill: {lookUpEditSkill.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Skill: {lookUpEditSkill.Text}, De: {dateEditBeginDate.EditValue}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Insert Ok"),
                        Program.gStrings.getString("Information"));
            }
            else
            {
                // This branch runs for an employee id at or below Constants.PrimaryKey. Any answer
                // other than OK returns without deleting.
                if (DevExpress.XtraEditors.XtraMessageBox.Show(
                           Program.gStrings.getString("Record will be removed"),
                           Program.gStrings.getString("Warning"),
                           System.Windows.Forms.MessageBoxButtons.OKCancel,
                           System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
                    return;

                // date and idSkill are not read from the editors in this branch; they hold
                // whatever values the fields already contain.
                ApplicationService.Instance.DeleteUpdateSkills(Program.gConnection, ref info, _formDefault.employeesDataAssignment.IdEmployee.ToString(), date, this.idSkill);

                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Skill: {lookUpEditSkill.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Skill: {lookUpEditSkill.Text}, De: {dateEditBeginDate.EditValue}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Delete Ok"),
                        Program.gStrings.getString("Information"));
            }

            // cancel is cleared after an insert or a confirmed removal.
            this.cancel = false;
            // Reading Handle forces the parent form's window handle to exist before DialogResult
            // is set.
            _ = this.ParentForm.Handle;
            // Cancel here is the same result the cancel button gives.
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Sets cancel and closes the parent form with Cancel, without any service call.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
