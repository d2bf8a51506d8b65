/*
 * Dialog body that sets the work city of the employee held in FormDefault.employeesDataAssignment.
 * The constructor binds the city lookup from GetListWorkCity. The save handler checks that a city
 * is chosen and, for an employee id above Constants.PrimaryKey, passes the city's id to
 * UpdateEmployeeAssignmentWorkCity, then logs and confirms. Both buttons close the parent form
 * with Cancel, so the cancel field tells the outcomes apart.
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
    /// Classe UserControl EmployeesDataAssignmentWorkCity.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentWorkCity : DevExpress.XtraEditors.XtraUserControl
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
        /// Variável workCity.
        /// </summary>
        public string workCity;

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
        /// Holds the warning icon for the city editor.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Its EditValue is the id of the chosen city, which becomes workCity on save.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEditWorkCity;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWorkCity;

        /// <summary>
        /// Construtor EmployeesDataAssignmentWorkCity.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentWorkCity(FormDefault formDefaultRef, FormMain main)
        {
            // InitializeComponent runs first so the lookup configured below exists.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.formMain = main;

            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            // The list from GetListWorkCity is wrapped in an AttributesLookupProperty and bound as
            // the data source further down.
            AttributesLookupProperty l0 = new(616, GetListWorkCity());
            this.lookUpEditWorkCity.Properties.NullText = "";
            // Five columns are addressed by position, so the source must give at least five, with
            // id first and name second.
            this.lookUpEditWorkCity.Properties.PopulateColumns();
            this.lookUpEditWorkCity.Properties.Columns[0].FieldName = "id";
            this.lookUpEditWorkCity.Properties.Columns[0].Caption = Program.gStrings.getString("Id");
            // The hidden id column is still the ValueMember, so EditValue is the id while names
            // are shown.
            this.lookUpEditWorkCity.Properties.Columns[0].Visible = false;
            this.lookUpEditWorkCity.Properties.Columns[1].FieldName = "name";
            this.lookUpEditWorkCity.Properties.Columns[1].Caption = Program.gStrings.getString("Name");
            // Columns 2 to 4 are hidden, which leaves only the localized Name column.
            this.lookUpEditWorkCity.Properties.Columns[2].Visible = false;
            this.lookUpEditWorkCity.Properties.Columns[3].Visible = false;
            this.lookUpEditWorkCity.Properties.Columns[4].Visible = false;
            this.lookUpEditWorkCity.Properties.DisplayMember = "name";
            this.lookUpEditWorkCity.Properties.ValueMember = "id";
            this.lookUpEditWorkCity.Properties.ShowHeader = true;
            this.lookUpEditWorkCity.Properties.DataSource = l0;
            // Widths are fitted after the source is bound.
            this.lookUpEditWorkCity.Properties.View.BestFitColumns();
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            bool error = false;
            // A city counts as missing when the text is blank, EditValue is null, or the value
            // prints as blank. The null test comes before ToString.
            if (this.lookUpEditWorkCity.Text.Trim().Equals(string.Empty) || this.lookUpEditWorkCity.EditValue == null || this.lookUpEditWorkCity.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.lookUpEditWorkCity, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                // An empty message clears a warning from an earlier attempt.
                this.dxErrorProvider1.SetError(this.lookUpEditWorkCity, string.Empty);
            }

            // A missing city shows one message and returns with the dialog open.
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
                Data = $"Work City",
                Message = $"Work City",
            };

            // Validation makes sure EditValue is set, so only the employee id decides whether
            // anything is written. Otherwise the dialog closes without a service call.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey &&
                this.lookUpEditWorkCity.EditValue != null)
            {
                // workCity holds the city id as text, not its displayed name.
                this.workCity = this.lookUpEditWorkCity.EditValue.ToString();

                // Program.gOidTPAEmployeeImportExport is passed along with the employee id and the
                // city. The return value is not read, so Insert Ok follows regardless.
                ApplicationService.Instance.UpdateEmployeeAssignmentWorkCity(Program.gConnection, ref info, _formDefault.employeesDataAssignment.IdEmployee.ToString(), Program.gOidTPAEmployeeImportExport, this.workCity);

                // The log entry records the displayed city name.
                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Work City: {lookUpEditWorkCity.Text}",
                    Message = $"Work City: {lookUpEditWorkCity.Text}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Insert Ok"),
                        Program.gStrings.getString("Information"));
            }

            // cancel is cleared once the save path has finished.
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
            // Sets cancel and closes the parent form without any service call.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
