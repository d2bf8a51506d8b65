/*
 * Dialog body that assigns a schedule to the employee held in FormDefault.employeesDataAssignment
 * for a period aligned to whole months, or asks to remove one. The constructor binds the schedule
 * lookup to a ParametersLookupProperty built from GetListSchedules and wires the buttons. On save
 * the lookup and begin date are validated and the period is widened to whole months. The period
 * and the schedule id then go to EmployeeAssignmentUpdateChangeProfessionalCategory, and the
 * outcome is logged and shown. Save closes the parent form with OK and cancel closes it with
 * Cancel.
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
    /// Classe UserControl EmployeesDataAssignmentSchedules.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentSchedules : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Variável formMain.
        /// </summary>
        private readonly FormMain formMain;

        /// <summary>
        /// Variável _formDefault.
        /// </summary>
        private readonly FormDefault _formDefault;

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
        /// Variável idSchedules.
        /// </summary>
        public string idSchedules;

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
        /// Holds the per-editor warning icons that the save handler sets and clears.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        /// <summary>
        /// Its EditValue is the Id of the chosen schedule and its Text is the displayed Name.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSchedule;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.DateEdit dateEditBeginDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.DateEdit dateEditEndDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// Construtor EmployeesDataAssignmentSchedules.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentSchedules(FormDefault formDefaultRef, FormMain main)
        {
            // InitializeComponent runs first because the steps below configure the editors it
            // creates.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.formMain = main;

            // Each handler is attached once; attaching it again would run it twice per click.
            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            // An empty NullText leaves the editor blank while nothing is chosen.
            this.lookUpEditSchedule.Properties.NullText = "";
            this.lookUpEditSchedule.Properties.PopulateColumns();
            // Only two columns are addressed by position, so the source needs at least an Id
            // column followed by a Name column.
            this.lookUpEditSchedule.Properties.Columns[0].FieldName = "Id";
            this.lookUpEditSchedule.Properties.Columns[0].Caption = Program.gStrings.getString("Id");
            // The Id column is hidden but is still the ValueMember, so the stored value is the id
            // while only names are shown.
            this.lookUpEditSchedule.Properties.Columns[0].Visible = false;
            this.lookUpEditSchedule.Properties.Columns[1].FieldName = "Name";
            this.lookUpEditSchedule.Properties.Columns[1].Caption = Program.gStrings.getString("Name");
            this.lookUpEditSchedule.Properties.DisplayMember = "Name";
            this.lookUpEditSchedule.Properties.ValueMember = "Id";
            this.lookUpEditSchedule.Properties.ShowHeader = true;
            // ParametersLookupProperty wraps the list from GetListSchedules. The source is set
            // once, at construction.
            this.lookUpEditSchedule.Properties.DataSource = new ParametersLookupProperty(11, GetListSchedules());
            // Widths are fitted after the source is bound so they match the loaded rows.
            this.lookUpEditSchedule.Properties.View.BestFitColumns();
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // The flag lets both checks run, so each failing editor shows its own warning in one
            // click.
            bool error = false;
            // The text, the EditValue and the printed EditValue must all be non-blank. The null
            // check comes before ToString, so ToString never runs on null.
            if (this.lookUpEditSchedule.Text.Trim().Equals(string.Empty) || this.lookUpEditSchedule.EditValue == null || this.lookUpEditSchedule.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.lookUpEditSchedule, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                // An empty message clears a warning left from an earlier attempt.
                this.dxErrorProvider1.SetError(this.lookUpEditSchedule, string.Empty);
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

            // All failures share one message, and then the handler returns with the dialog open.
            if (error)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Error"),
                        Program.gStrings.getString("Incorrect data"));
                return;
            }

            // quantity and waste are set to zero on every save before they are passed on.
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
                Data = $"Schedule",
                Message = $"Schedule",
            };

            // Validation guarantees both EditValues, so this test is settled by whether the
            // employee id is above Constants.PrimaryKey.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey &&
                this.dateEditBeginDate.EditValue != null &&
                this.lookUpEditSchedule.EditValue != null)
            {
                // Start is taken from the begin date and end from dateEditEndDate, or from the
                // begin date when no end date is given, parsed with the current culture.
                startDate = DateTime.Parse(this.dateEditBeginDate.EditValue.ToString());
                // With no end date the begin date is also the end, so the period covers only the
                // begin month.
                endDate = DateTime.Parse((this.dateEditEndDate.EditValue ?? this.dateEditBeginDate.EditValue).ToString());
                // idSchedules holds the Id of the chosen row as text.
                idSchedules = this.lookUpEditSchedule.EditValue.ToString();

                //Define as datas de início e fim dos períodos a todos 
                this.startDate = this.startDate.Day == 1 ? this.startDate : new DateTime(this.startDate.Year, this.startDate.Month, 1);

                // Rounds to the end date's month. For example, 30 April gives 1 April to 30
                // April: AddMonths gives 30 May, day 1 is 1 May, and one day back is 30 April.
                DateTime lastMonth = endDate.AddMonths(1);
                // The end bound has no time part, so it is midnight at the start of the month's
                // last day.
                this.endDate = new DateTime(lastMonth.Year, lastMonth.Month, 1).AddDays(-1);

                // The schedule id goes in the last argument, the slot the category and scale
                // service dialogs also fill. packageHours and useSchedule are passed with their
                // current field values.
                int ret = ApplicationService.Instance.EmployeeAssignmentUpdateChangeProfessionalCategory(Program.gConnection, ref info,
                                                                         _formDefault.employeesDataAssignment.IdEmployee.ToString(),
                                                                         startDate, endDate,
                                                                         Convert.ToDouble(this.quantity),
                                                                         Convert.ToDouble(this.waste),
                                                                         this.packageHours, this.useSchedule, this.idSchedules);
                // A result below 1 means failure. Only Constants.Overlaps is reported, and in
                // every such case the handler returns without logging or closing.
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

                // The log entry names the displayed schedule and the begin date as entered.
                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Schedule: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Schedule: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                };

                // The entry is logged before the success message is shown.
                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Insert Ok"),
                        Program.gStrings.getString("Information"));
            }
            else
            {
                // This branch runs when the employee id is at or below Constants.PrimaryKey, and
                // only OK leads on to the delete.
                if (DevExpress.XtraEditors.XtraMessageBox.Show(
                           Program.gStrings.getString("Record will be removed"),
                           Program.gStrings.getString("Warning"),
                           System.Windows.Forms.MessageBoxButtons.OKCancel,
                           System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
                    return;

                //Define as datas de início e fim dos períodos a todos 
                DateTime lastMonth = endDate.AddMonths(1);
                this.endDate = new DateTime(lastMonth.Year, lastMonth.Month, 1).AddDays(-1);

                // The delete call passes no schedule id and its result is not read, so Delete Ok
                // follows whatever it returns.
                ApplicationService.Instance.DeleteEmployeeAssignmentProfessionalCategory(Program.gConnection, ref info,
                                                                         _formDefault.employeesDataAssignment.IdEmployee.ToString(),
                                                                         startDate, endDate,
                                                                         Convert.ToDouble(this.quantity),
                                                                         Convert.ToDouble(this.waste),
                                                                         this.packageHours, this.useSchedule);

                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Schedule: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Schedule: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Delete Ok"),
                        Program.gStrings.getString("Information"));
            }

            // After an insert or a confirmed removal, cancel is cleared.
            this.cancel = false;
            // Reading Handle forces the parent form's window handle to be created before
            // DialogResult is set.
            _ = this.ParentForm.Handle;

            // Save closes with OK; the cancel button uses Cancel.
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Sets cancel and closes with Cancel, with no validation or service call.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
