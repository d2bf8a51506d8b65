/*
 * Dialog body that assigns a professional category to the employee held in
 * FormDefault.employeesDataAssignment for a period aligned to whole months, or asks to remove one.
 * The constructor binds the category lookup and wires the two buttons. The save handler validates
 * the lookup and the begin date, widens the period to whole months, calls ApplicationService and
 * logs a CallInformationDto. The chosen values stay in the public fields startDate, endDate and
 * idCareerFunction. Both buttons set the parent form's DialogResult to Cancel, so the cancel field
 * is the only value that differs between saving and cancelling.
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
using DevExpress.XtraEditors.Controls;

namespace time.track
{
    /// <summary>
    /// Classe UserControl EmployeesDataAssignmentProfessionalCategory.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentProfessionalCategory : DevExpress.XtraEditors.XtraUserControl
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
        /// Variável idCareerFunction.
        /// </summary>
        public string idCareerFunction;

        /// <summary>
        /// Variável startDate.
        /// </summary>
        public System.DateTime startDate;

        /// <summary>
        /// Variável endDate.
        /// </summary>
        public System.DateTime endDate;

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
        /// Shows warning icons next to the editors that fail the mandatory checks in the save
        /// handler; an empty message removes the icon from a field that passes again.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.DateEdit dateEditBeginDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.DateEdit dateEditEndDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Category picker: its EditValue is the id column of the bound list and its Text is the
        /// displayed name, and the save handler reads both.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEditCargo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Construtor EmployeesDataAssignmentProfessionalCategory.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentProfessionalCategory(FormDefault formDefaultRef, FormMain main)
        {
            // InitializeComponent must run first, because every later step uses the editors and
            // buttons it creates.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.main = main;

            // Each handler is attached once here; a second subscription would run the handler
            // twice per click.
            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            // The list from GetListCareerFunction is wrapped in an AttributesLookupProperty, which
            // becomes the lookup's data source further down.
            AttributesLookupProperty l0 = new(60, GetListCareerFunction());
            this.lookUpEditCargo.Properties.NullText = "";
            // Columns are addressed by position from here on, so the columns must include at least
            // five entries, with the id first and the name second, or the Columns indexer throws.
            this.lookUpEditCargo.Properties.PopulateColumns();
            this.lookUpEditCargo.Properties.Columns[0].FieldName = "id";
            this.lookUpEditCargo.Properties.Columns[0].Caption = Program.gStrings.getString("Id");
            // The id column is hidden but is still the ValueMember, so choosing a row stores the
            // id in EditValue while the user sees only names.
            this.lookUpEditCargo.Properties.Columns[0].Visible = false;
            this.lookUpEditCargo.Properties.Columns[1].FieldName = "name";
            this.lookUpEditCargo.Properties.Columns[1].Caption = Program.gStrings.getString("Name");
            // Columns 2 to 4 are hidden, which leaves the localized Name column as the only
            // visible one.
            this.lookUpEditCargo.Properties.Columns[2].Visible = false;
            this.lookUpEditCargo.Properties.Columns[3].Visible = false;
            this.lookUpEditCargo.Properties.Columns[4].Visible = false;
            this.lookUpEditCargo.Properties.DisplayMember = "name";
            this.lookUpEditCargo.Properties.ValueMember = "id";
            this.lookUpEditCargo.Properties.ShowHeader = true;
            this.lookUpEditCargo.Properties.DataSource = l0;
            // BestFitColumns runs after DataSource is set, so the column widths fit the loaded
            // rows.
            this.lookUpEditCargo.Properties.View.BestFitColumns();
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "DateTime.ParseExact(System.String,System.String,System.IFormatProvider)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "DateTime.ParseExact(System.String,System.String,System.IFormatProvider)", Justification = "Lógica validada.")]
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // The flag lets both checks run before the handler returns, so every failing editor
            // gets its own warning in one click.
            bool error = false;
            // A field fails when its text is blank, its EditValue is null, or that value prints as
            // blank. The null test comes before ToString in the || chain, so ToString never runs
            // on null.
            if (this.lookUpEditCargo.Text.Trim().Equals(string.Empty) || this.lookUpEditCargo.EditValue == null || this.lookUpEditCargo.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.lookUpEditCargo, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                // An empty message clears a warning left by an earlier failed click.
                this.dxErrorProvider1.SetError(this.lookUpEditCargo, string.Empty);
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

            // Any failure shows a single message and returns. The dialog stays open and nothing is
            // saved.
            if (error)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Error"),
                        Program.gStrings.getString("Incorrect data"));
                return;
            }

            // quantity and waste are reset to zero on every save and are passed to the service
            // with those values.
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
                Data = $"Profissional category",
                Message = $"Profissional category",
            };


            // The validation above already makes sure both EditValues are non-null, so this test
            // is decided by whether the employee id is above Constants.PrimaryKey; otherwise the
            // removal branch runs.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey &&
                this.dateEditBeginDate.EditValue != null &&
                this.lookUpEditCargo.EditValue != null)
            {
                // The start comes from the begin date and the end from dateEditEndDate, or from the
                // begin date when no end date is given. The value goes through ToString and
                // DateTime.Parse, both using the current culture.
                startDate = DateTime.Parse(this.dateEditBeginDate.EditValue.ToString());
                // The ?? falls back to the begin date only when the end editor's EditValue is
                // null, which gives a period of just the begin month.
                endDate = DateTime.Parse((this.dateEditEndDate.EditValue ?? this.dateEditBeginDate.EditValue).ToString());
                // The lookup stores the id as its value, so idCareerFunction holds the id as text,
                // not the displayed name.
                idCareerFunction = this.lookUpEditCargo.EditValue.ToString();

                //Define as datas de início e fim dos períodos a todos 
                this.startDate = this.startDate.Day == 1 ? this.startDate : new DateTime(this.startDate.Year, this.startDate.Month, 1);

                // The period is rounded to whole months. startDate moves to
                // day 1; endDate is pushed one month on, set to day 1, then moved back a day. For
                // example, 17 March gives 1 March to 31 March. 31 January still ends on 31
                // January, because AddMonths first clamps to the end of February.
                DateTime lastMonth = endDate.AddMonths(1);
                // The new DateTime has no time part, so the end bound is midnight at the start of
                // the month's last day, for example 31 March 00:00.
                this.endDate = new DateTime(lastMonth.Year, lastMonth.Month, 1).AddDays(-1);

                // The employee id is passed as text and the info DTO by reference. packageHours
                // and useSchedule go with the values the public fields already hold, because this
                // class never assigns them.
                int ret = ApplicationService.Instance.EmployeeAssignmentUpdateChangeProfessionalCategory(Program.gConnection, ref info,
                                                                         _formDefault.employeesDataAssignment.IdEmployee.ToString(),
                                                                         startDate, endDate,
                                                                         Convert.ToDouble(this.quantity),
                                                                         Convert.ToDouble(this.waste),
                                                                         this.packageHours, this.useSchedule, this.idCareerFunction);
                // A result below 1 counts as failure. Only Constants.Overlaps gets a message, and
                // for every such value the handler returns with the dialog open and nothing
                // logged.
                if (ret < 1)
                {
                    switch (ret)
                    {
                        case Constants.Overlaps:
                            DevExpress.XtraEditors.XtraMessageBox.Show(
                                Program.gStrings.getString("Insert error"),
                                Program.gStrings.getString("Error"));
                            break;
                    }
                    return;
                }

                // The success message is shown before the log entry is written.
                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Insert Ok"),
                        Program.gStrings.getString("Information"));

                // This second DTO goes to the logger. It records the displayed category text and
                // the begin date as entered, not the rounded startDate.
                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Profissional category: {lookUpEditCargo.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Profissional category: {lookUpEditCargo.Text}, De: {dateEditBeginDate.EditValue}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);
            }
            else
            {
                // This branch runs when the employee id is not above Constants.PrimaryKey. Any
                // answer other than OK returns without deleting.
                if (DevExpress.XtraEditors.XtraMessageBox.Show(
                           Program.gStrings.getString("Record will be removed"),
                           Program.gStrings.getString("Warning"),
                           System.Windows.Forms.MessageBoxButtons.OKCancel,
                           System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
                    return;

                //Define as datas de início e fim dos períodos a todos 
                DateTime lastMonth = endDate.AddMonths(1);
                // Only endDate is moved to the end of its month here. startDate, endDate and
                // idCareerFunction start from the values the fields already hold, which are the
                // type defaults unless an earlier save or the caller set them.
                this.endDate = new DateTime(lastMonth.Year, lastMonth.Month, 1).AddDays(-1);

                // The return value of the delete call is not read, so the Delete Ok message
                // follows whatever the call returns.
                ApplicationService.Instance.DeleteEmployeeAssignmentProfessionalCategory(Program.gConnection, ref info,
                                                                         _formDefault.employeesDataAssignment.IdEmployee.ToString(),
                                                                         startDate, endDate,
                                                                         Convert.ToDouble(this.quantity),
                                                                         Convert.ToDouble(this.waste),
                                                                         this.packageHours, this.useSchedule, this.idCareerFunction);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Delete Ok"),
                        Program.gStrings.getString("Information"));

                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Profissional category: {lookUpEditCargo.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Profissional category: {lookUpEditCargo.Text}, De: {dateEditBeginDate.EditValue}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);
            }

            // This point is reached after a logged insert or a confirmed removal, and cancel reads
            // false after either one.
            this.cancel = false;
            // Reading Handle forces the parent form's window handle to exist before DialogResult
            // is set; the discard keeps only that side effect.
            _ = this.ParentForm.Handle;
            // Setting DialogResult on a form shown modally closes it. This path uses Cancel, the
            // same value the cancel button uses.
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Marks the dialog as abandoned and closes the parent form, with no validation and no
            // service call.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
