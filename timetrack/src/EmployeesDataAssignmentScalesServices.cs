/*
 * Dialog body that assigns a scale service to the employee held in
 * FormDefault.employeesDataAssignment for a period aligned to whole months, or asks to remove one.
 * The constructor builds the lookup list by fetching every user scale and then, for each scale,
 * its scale service from ApplicationService. The save handler validates the lookup and the begin
 * date and widens the period to whole months. It then sends the period through
 * EmployeeAssignmentUpdateChangeProfessionalCategory, the same call the professional category
 * dialog uses, and logs a CallInformationDto. Save closes the parent form with OK and cancel
 * closes it with Cancel.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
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
    /// Classe UserControl EmployeesDataAssignmentScalesServices.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentScalesServices : DevExpress.XtraEditors.XtraUserControl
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
        /// Variável idScalesServices.
        /// </summary>
        public string idScalesServices;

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
        /// Holds warning icons for editors that fail the mandatory checks; an empty message clears
        /// an icon.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        /// <summary>
        /// Its EditValue is the Id of the chosen scale service and its Text is the Name.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSchedule;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.DateEdit dateEditBeginDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.DateEdit dateEditEndDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// Construtor EmployeesDataAssignmentScalesServices.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentScalesServices(FormDefault formDefaultRef, FormMain main)
        {
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.formMain = main;

            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            // An empty NullText leaves the editor showing nothing until an item is chosen.
            this.lookUpEditSchedule.Properties.NullText = "";
            this.lookUpEditSchedule.Properties.PopulateColumns();
            // Columns are set by position, so the source needs at least two columns, with Id first
            // and Name second. These field names are capitalized, unlike the lowercase id and name
            // in the category lookup.
            this.lookUpEditSchedule.Properties.Columns[0].FieldName = "Id";
            this.lookUpEditSchedule.Properties.Columns[0].Caption = Program.gStrings.getString("Id");
            this.lookUpEditSchedule.Properties.Columns[0].Visible = false;
            this.lookUpEditSchedule.Properties.Columns[1].FieldName = "Name";
            this.lookUpEditSchedule.Properties.Columns[1].Caption = Program.gStrings.getString("Name");
            // Name is displayed and Id is stored as EditValue, which the save handler turns into
            // idScalesServices.
            this.lookUpEditSchedule.Properties.DisplayMember = "Name";
            this.lookUpEditSchedule.Properties.ValueMember = "Id";
            this.lookUpEditSchedule.Properties.ShowHeader = true;

            // The list is loaded once, while the control is built; later changes to user scales
            // are not shown in an open dialog.
            var userScales = ApplicationService.Instance.EmployeeAssignmentGetAllUserScales();
            // Each user scale maps to the scale service for its Schema, and a null scale maps to
            // null. The Where step drops nulls from either source. ToList runs the query at once,
            // so every service lookup happens during construction.
            var scaleservices = userScales.Select(userScale =>
            {
                if (userScale != null)
                    return ApplicationService.Instance.EmployeeAssignmentGetScaleService(userScale.Schema);
                return null;
            }).Where(scaleService => scaleService != null).ToList();

            // BestFitColumns follows the DataSource assignment so the widths fit the loaded
            // services.
            this.lookUpEditSchedule.Properties.DataSource = scaleservices;
            this.lookUpEditSchedule.Properties.View.BestFitColumns();
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // The flag lets both checks run before returning, so each failing editor shows its own
            // warning.
            bool error = false;
            // The null test comes before ToString in the || chain, so a null EditValue never
            // reaches ToString.
            if (this.lookUpEditSchedule.Text.Trim().Equals(string.Empty) || this.lookUpEditSchedule.EditValue == null || this.lookUpEditSchedule.EditValue.ToString().Trim().Equals(string.Empty))
            {
                this.dxErrorProvider1.SetError(this.lookUpEditSchedule, Program.gStrings.getString("Mandatory Field"), ErrorType.Warning);
                error = true;
            }
            else
            {
                // An empty message removes a warning set by an earlier failed click.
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

            // Any failure shows one message and returns with nothing saved and the dialog still
            // open.
            if (error)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Error"),
                        Program.gStrings.getString("Incorrect data"));
                return;
            }

            // quantity and waste are zeroed on every save. packageHours and useSchedule go to the
            // service with the values the public fields already hold.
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
                Data = $"Scale service",
                Message = $"Scale service",
            };


            // Validation has already made both EditValues non-null, so the employee id alone
            // decides between the insert path and the removal branch.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey &&
                this.dateEditBeginDate.EditValue != null &&
                this.lookUpEditSchedule.EditValue != null)
            {
                // Both period bounds are parsed with the current culture; the end bound comes from
                // dateEditEndDate, or from the begin date when no end date is given.
                startDate = DateTime.Parse(this.dateEditBeginDate.EditValue.ToString());
                // When no end date is chosen the end bound takes the begin date, which gives a
                // period of one month.
                endDate = DateTime.Parse((this.dateEditEndDate.EditValue ?? this.dateEditBeginDate.EditValue).ToString());
                // idScalesServices receives the Id of the chosen item as text, not its displayed
                // name.
                idScalesServices = this.lookUpEditSchedule.EditValue.ToString();

                //Define as datas de início e fim dos períodos a todos 
                this.startDate = this.startDate.Day == 1 ? this.startDate : new DateTime(this.startDate.Year, this.startDate.Month, 1);

                // The period runs from the start of the begin month to the end of the end month. For example, 5 December
                // gives 31 December as end: AddMonths moves into January of the next year,
                // and stepping back one day from 1 January lands on 31 December.
                DateTime lastMonth = endDate.AddMonths(1);
                // The new DateTime has no time part, so the end bound is midnight at the start of
                // the month's last day.
                this.endDate = new DateTime(lastMonth.Year, lastMonth.Month, 1).AddDays(-1);

                // The scale service id goes in the last argument, the slot the category dialog
                // fills with idCareerFunction. The info DTO is passed by reference.
                int ret = ApplicationService.Instance.EmployeeAssignmentUpdateChangeProfessionalCategory(Program.gConnection, ref info, 
                                                                         _formDefault.employeesDataAssignment.IdEmployee.ToString(), 
                                                                         startDate, endDate, 
                                                                         Convert.ToDouble(this.quantity), 
                                                                         Convert.ToDouble(this.waste), 
                                                                         this.packageHours, this.useSchedule, this.idScalesServices);
                // Results below 1 are failures. Constants.Overlaps shows a message, any other such
                // value returns without one, and neither case logs or closes the dialog.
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

                // Unlike the category dialog, this one writes the log entry before the success
                // message. The entry records the displayed name and the begin date as entered, not
                // the rounded startDate.
                var removeInformation = new CallInformationDto
                {
                    Module = (int)Modules.COSTCENTER,
                    Origin = (int)Origin.Interface,
                    LogType = (int)LogType.Logging,
                    UserId = Program.gUserOid,
                    Function = (int)Functions.Delete,
                    Resource = _formDefault.employeesDataAssignment.IdEmployee,
                    Task = (int)Constants.NotDefined,
                    Data = $"Scale service: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Scale service: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Insert Ok"),
                        Program.gStrings.getString("Information"));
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
                this.startDate = this.startDate.Day == 1 ? this.startDate : new DateTime(this.startDate.Year, this.startDate.Month, 1);

                DateTime lastMonth = endDate.AddMonths(1);
                this.endDate = new DateTime(lastMonth.Year, lastMonth.Month, 1).AddDays(-1);

                // This call passes no scale service id, and its result is not read, so Delete Ok
                // follows in every case.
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
                    Data = $"Scale service: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                    Message = $"Scale service: {lookUpEditSchedule.Text}, De: {dateEditBeginDate.EditValue}",
                };

                Program.gLogger.Log(removeInformation.LogType, removeInformation);

                DevExpress.XtraEditors.XtraMessageBox.Show(
                        Program.gStrings.getString("Delete Ok"),
                        Program.gStrings.getString("Information"));
            }

            // This point is reached after a logged insert or a confirmed removal.
            this.cancel = false;
            // Reading Handle forces the parent form's window handle to exist before DialogResult
            // is set.
            _ = this.ParentForm.Handle;
  
            // Save closes with OK, while the cancel button closes with Cancel.
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Marks the dialog as abandoned and closes it without validation or any service call.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
