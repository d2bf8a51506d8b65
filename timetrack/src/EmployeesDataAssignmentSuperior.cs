/*
 * Dialog body that links a superior, with a numeric level and a level type, to the employee held
 * in FormDefault.employeesDataAssignment. The constructor binds the superior lookup and fills the
 * level-type combo with four localized texts. The save handler validates all three editors, maps
 * the chosen text back to a type code and calls CreateUpdateSuperior. When that call returns
 * Constants.NotDefined, the handler offers to remove the link through DeleteSuperior instead. A
 * successful create reloads the lookup, and a successful create or delete clears the superior data
 * of the displayed EmployeesDataAssignment form before the entry is logged.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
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
    /// Classe UserControl EmployeesDataAssignmentSuperior.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentSuperior : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Variável _formDefault.
        /// </summary>
        private readonly FormDefault _formDefault;

        /// <summary>
        /// Variável formMain.
        /// </summary>
        private readonly FormMain formMain;

        /// <summary>
        /// Variável quantity.
        /// </summary>
        public double quantity;

        /// <summary>
        /// Variável waste.
        /// </summary>
        public double waste;

        /// <summary>
        /// Variável packageHours.
        /// </summary>
        public bool packageHours;

        /// <summary>
        /// Variável useSchedule.
        /// </summary>
        public bool useSchedule;

        /// <summary>
        /// Variável idSuperior.
        /// </summary>
        public string idSuperior;

        /// <summary>
        /// Variável level.
        /// </summary>
        public int level;

        /// <summary>
        /// Variável typeOfLevel.
        /// </summary>
        public string typeOfLevel;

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
        /// Holds warning icons for the three mandatory editors.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        /// <summary>
        /// Its EditValue is the Id of the chosen superior and its Text is the displayed Name.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSuperior;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Level editor whose value is parsed as an int on save.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinEditSuperiorLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        /// <summary>
        /// Holds the four localized level-type texts, and the save handler maps the selected text
        /// back to a code from 1 to 4.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEditTypeOfLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        /// <summary>
        /// Construtor EmployeesDataAssignmentSuperior.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentSuperior(FormDefault formDefaultRef, FormMain main)
        {
            // InitializeComponent runs first so the editors configured below exist.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.formMain = main;

            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            this.lookUpEditSuperior.Properties.NullText = "";
            // Five columns are addressed by position, so the source needs at least five, with Id
            // first and Name second.
            this.lookUpEditSuperior.Properties.PopulateColumns();
            this.lookUpEditSuperior.Properties.Columns[0].FieldName = "Id";
            this.lookUpEditSuperior.Properties.Columns[0].Caption = Program.gStrings.getString("Id");
            // The hidden Id column is still the ValueMember, so EditValue holds the id while names
            // are shown.
            this.lookUpEditSuperior.Properties.Columns[0].Visible = false;
            this.lookUpEditSuperior.Properties.Columns[1].FieldName = "Name";
            this.lookUpEditSuperior.Properties.Columns[1].Caption = Program.gStrings.getString("Name");
            // Columns 2 to 4 are hidden, which leaves only the localized Name column.
            this.lookUpEditSuperior.Properties.Columns[2].Visible = false;
            this.lookUpEditSuperior.Properties.Columns[3].Visible = false;
            this.lookUpEditSuperior.Properties.Columns[4].Visible = false;
            this.lookUpEditSuperior.Properties.DisplayMember = "Name";
            this.lookUpEditSuperior.Properties.ValueMember = "Id";
            this.lookUpEditSuperior.Properties.ShowHeader = true;
            // ParametersLookupProperty wraps the list from GetListSuperiors as the first source; a
            // successful save replaces it.
            this.lookUpEditSuperior.Properties.DataSource = new ParametersLookupProperty(43, GetListSuperiors());
            this.lookUpEditSuperior.Properties.View.BestFitColumns();

            // The four items are localized through gStrings, and the save handler compares
            // EditValue with the same localized texts.
            this.checkedComboBoxEditTypeOfLevel.Properties.Items.AddRange(new string[] { Program.gStrings.getString("Type of Level 1"), Program.gStrings.getString("Type of Level 2"), Program.gStrings.getString("Type of Level 3"), Program.gStrings.getString("Type of Level 4") });
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // The flag lets all three checks run, so each failing editor gets its own warning.
            bool error = false;
            // The null test comes before ToString in the || chain, so ToString never sees null.
            if (this.lookUpEditSuperior.Text.Trim().Equals(string.Empty) || this.lookUpEditSuperior.EditValue == null || this.lookUpEditSuperior.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.lookUpEditSuperior, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                this.dxErrorProvider1.SetError(this.lookUpEditSuperior, string.Empty);
            }

            // The spin editor goes through the same blank checks as the lookup.
            if (this.spinEditSuperiorLevel.Text.Trim().Equals(string.Empty) || this.spinEditSuperiorLevel.EditValue == null || this.spinEditSuperiorLevel.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.spinEditSuperiorLevel, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                this.dxErrorProvider1.SetError(this.spinEditSuperiorLevel, string.Empty);
            }

            // An empty selection in the checked combo fails here, so at least one level type must
            // be checked.
            if (this.checkedComboBoxEditTypeOfLevel.Text.Trim().Equals(string.Empty) || this.checkedComboBoxEditTypeOfLevel.EditValue == null || this.checkedComboBoxEditTypeOfLevel.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.checkedComboBoxEditTypeOfLevel, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                this.dxErrorProvider1.SetError(this.checkedComboBoxEditTypeOfLevel, string.Empty);
            }

            // Any failure shows one message and returns with nothing saved.
            if (error)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Error"),
                        Program.gStrings.getString("Incorrect data"));
                return;
            }

            this.quantity = Convert.ToDouble(0);
            this.waste = Convert.ToDouble(0);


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
                Data = $"Superior",
                Message = $"Superior",
            };

            // After validation all three EditValues are non-null, so this test depends only on the
            // employee id. With an id at or below Constants.PrimaryKey nothing is written and the
            // dialog closes.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey &&
                this.lookUpEditSuperior.EditValue != null &&
                this.spinEditSuperiorLevel.EditValue != null &&
                this.checkedComboBoxEditTypeOfLevel.EditValue != null)
            {
                idSuperior = this.lookUpEditSuperior.EditValue.ToString();
                // int.Parse reads the spin value's text with the current culture. A whole number
                // such as 3 parses, while a fractional value such as 2.5 throws FormatException.
                level = int.Parse(this.spinEditSuperiorLevel.EditValue.ToString());

                // A value that matches none of the four texts, such as a selection of more than
                // one item, leaves typeOfLevel with its previous value, which is null on first
                // use.
                switch (this.checkedComboBoxEditTypeOfLevel.EditValue.ToString())
                {
                    // Each guard fetches the localized text again, and the first match sets a
                    // one-character code from "1" to "4".
                    case string s when s == Program.gStrings.getString("Type of Level 1"):
                        typeOfLevel = "1";
                        break;

                    case string s when s == Program.gStrings.getString("Type of Level 2"):
                        typeOfLevel = "2";
                        break;

                    case string s when s == Program.gStrings.getString("Type of Level 3"):
                        typeOfLevel = "3";
                        break;

                    case string s when s == Program.gStrings.getString("Type of Level 4"):
                        typeOfLevel = "4";
                        break;
                }

                // The service receives the employee and superior ids as text, plus the level and
                // the code. Any result other than Constants.NotDefined takes the reload path.
                int res = ApplicationService.Instance.CreateUpdateSuperior(Program.gConnection, ref info, _formDefault.employeesDataAssignment.IdEmployee.ToString(), this.idSuperior, this.level, this.typeOfLevel);
                if (res != Constants.NotDefined)
                {
                    // GetAllSuperior is queried with the chosen superior's id, and its result
                    // becomes the new lookup source.
                    var dtRes = ApplicationService.Instance.GetAllSuperior(Program.gConnection, this.idSuperior);

                    // The popup is closed and DataSource is cleared before the new source is
                    // assigned, so the editor lets go of the old list before binding the new one.
                    this.lookUpEditSuperior.ClosePopup();
                    this.lookUpEditSuperior.Properties.DataSource = null;
                    // Next, the displayed form, cast to EmployeesDataAssignment, has its superior
                    // DataSet and DataTable emptied. The cast throws InvalidCastException if a
                    // form of another type is displayed.
                    this.lookUpEditSuperior.Properties.DataSource = new ParametersLookupProperty(43, dtRes);

                    ((EmployeesDataAssignment)_formDefault.mf_currentDisplayedForm).employeesSuperiorAssignmentDataSet.Clear();
                    ((EmployeesDataAssignment)_formDefault.mf_currentDisplayedForm).employeesSuperiorAssignmentDataTable.Clear();
                }
                else
                {
                    // This branch runs when CreateUpdateSuperior returns Constants.NotDefined. Any
                    // answer other than OK returns without logging or closing.
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(
                           Program.gStrings.getString("Record will be removed"),
                           Program.gStrings.getString("Warning"),
                           System.Windows.Forms.MessageBoxButtons.OKCancel,
                           System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
                        return;

                    // The removal is keyed by employee, superior and level, and only a
                    // Constants.True result empties the displayed form's superior data.
                    int resDelete = ApplicationService.Instance.DeleteSuperior(Program.gConnection, ref info, _formDefault.employeesDataAssignment.IdEmployee.ToString(), this.idSuperior, this.level);
                    if (resDelete == Constants.True)
                    {
                        ((EmployeesDataAssignment)_formDefault.mf_currentDisplayedForm).employeesSuperiorAssignmentDataSet.Clear();
                        ((EmployeesDataAssignment)_formDefault.mf_currentDisplayedForm).employeesSuperiorAssignmentDataTable.Clear();
                    }
                }

                // This entry is logged for both the create path and the delete path, with the
                // displayed superior name and the level text.
                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Prazos",
                    Message = $"Prazos: {lookUpEditSuperior.Text}, Nivel: {spinEditSuperiorLevel.Text}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                // Insert Ok is also shown after the delete path.
                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Insert Ok"),
                        Program.gStrings.getString("Information"));
            }

            // cancel is cleared once either path has finished.
            this.cancel = false;
            // Reading Handle forces the parent form's window handle to exist before DialogResult
            // is set.
            _ = this.ParentForm.Handle;

            // Closes with Cancel, the same result the cancel button gives.
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Sets cancel and closes the parent form with no service call.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
