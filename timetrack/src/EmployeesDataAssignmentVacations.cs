/*
 * Dialog body that creates or updates a yearly vacation summary for the employee held in
 * FormDefault.employeesDataAssignment. The constructor resets the editors and asks
 * ApplicationService for the first year with vacation data, which becomes the lower bound of the
 * year editor. On save, the year, the two counts, the code and the notes are read into the public
 * fields. getTotalVacations then chooses between InsertVacationResume and UpdateVacationResume. A
 * count that fails to parse or a result other than Constants.True keeps the dialog open; otherwise
 * the parent form closes with OK.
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
    /// Classe UserControl EmployeesDataAssignmentVacations.
    /// </summary>	
    [ToolboxItem(false)]
    public partial class EmployeesDataAssignmentVacations : DevExpress.XtraEditors.XtraUserControl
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
        /// Variável year.
        /// </summary>
        public int year;

        /// <summary>
        /// Variável total.
        /// </summary>
        public int total;

        /// <summary>
        /// Variável older.
        /// </summary>
        public int older;

        /// <summary>
        /// Variável code.
        /// </summary>
        public string code;

        /// <summary>
        /// Variável notes.
        /// </summary>
        public string notes;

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
        /// Year editor; the save handler keeps only the Year of its DateTime value.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEditVacationsResumeYear;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.TextEdit textEditVacationsTotal;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.TextEdit textEditVacationsOlder;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.TextEdit textEditVacationsCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.TextEdit textEditVacationsNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

        /// <summary>
        /// Construtor EmployeesDataAssignmentVacations.
        /// </summary>	
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AttributesLookupProperty.AttributesLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "time.track.AllocationsLookupProperty.AllocationsLookupProperty(System.Int32,System.String)", Justification = "Lógica validada.")]
        public EmployeesDataAssignmentVacations(FormDefault formDefaultRef, FormMain main)
        {                 
            // InitializeComponent runs first so the editors filled below exist.
            InitializeComponent();
            this._formDefault = formDefaultRef;
            this.main = main;

            // Each handler is attached once here.
            this.simpleButtonCancel.Click += m_simpleButtonCancel_Click;
            this.simpleButtonSave.Click += m_simpleButtonSave_Click;

            // These first values are replaced further down: the year editor gets DateTime.Now and
            // the text editors get 0 and empty strings.
            this.dateEditVacationsResumeYear.Text = "2023";
            this.textEditVacationsTotal.Text = this.total.ToString();
            this.textEditVacationsOlder.Text = this.older.ToString();
            this.textEditVacationsCode.Text = this.code;
            this.textEditVacationsNotes.Text = this.notes;

            // The year returned by getFirstAvailableYearVacations becomes a lower bound of 1
            // January of that year, so earlier dates cannot be picked.
            int firstAvailableYear = ApplicationService.Instance.getFirstAvailableYearVacations(Program.gConnection, _formDefault.employeesDataAssignment.IdEmployee);
            this.dateEditVacationsResumeYear.EditValue = DateTime.Now;
            this.dateEditVacationsResumeYear.Properties.MinValue = new DateTime(firstAvailableYear, 1, 1);

            // Every new dialog starts with total and older at 0 and with empty code and notes.
            this.textEditVacationsTotal.Text = "0";
            this.textEditVacationsOlder.Text = "0";
            this.textEditVacationsCode.Text = string.Empty;
            this.textEditVacationsNotes.Text = string.Empty;
        }
        /// <summary>
        /// Evento m_simpleButtonSave_Click.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "System.Convert.ToInt32(System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "System.Convert.ToInt32(System.String)", Justification = "Lógica validada.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1806:Do not ignore method results", MessageId = "System.Convert.ToInt32(System.String)", Justification = "Lógica validada.")]
        private void m_simpleButtonSave_Click(object sender, EventArgs e)
        {
            // quantity and waste are zeroed on every save.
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
                Data = $"Elements",
                Message = $"Elements",
            };

            // With an id at or below Constants.PrimaryKey or no year chosen, nothing is written
            // and the dialog still closes with OK.
            if (_formDefault.employeesDataAssignment.IdEmployee > Constants.PrimaryKey &&
                this.dateEditVacationsResumeYear.EditValue != null)
            {
                // The cast expects a boxed DateTime in EditValue, and only its Year is kept.
                this.year = ((DateTime)this.dateEditVacationsResumeYear.EditValue).Year;
                // Blank, non-numeric or out-of-range text in total or older returns with the
                // dialog open.
                if (!int.TryParse(this.textEditVacationsTotal.Text.Trim(), out this.total) ||
                    !int.TryParse(this.textEditVacationsOlder.Text.Trim(), out this.older))
                    return;
                // Code and notes are trimmed; Convert.ToString returns a string unchanged.
                this.code = Convert.ToString(this.textEditVacationsCode.Text.Trim());
                this.notes = Convert.ToString(this.textEditVacationsNotes.Text.Trim());

                // When getTotalVacations returns Constants.NotDefined for this employee and year,
                // the summary is inserted; any other value takes the update path.
                if (ApplicationService.Instance.getTotalVacations(Program.gConnection, _formDefault.employeesDataAssignment.IdEmployee, year) == Constants.NotDefined)
                {
                    int result = ApplicationService.Instance.InsertVacationResume(Program.gConnection, ref info, 
                                                                                  _formDefault.employeesDataAssignment.IdEmployee, 
                                                                                  this.year, this.total, this.older, this.code, this.notes);
                    // A result other than Constants.True returns with the dialog open and no
                    // message.
                    if (result != Constants.True)
                        return;
                }
                else
                {
                    int result = ApplicationService.Instance.UpdateVacationResume(Program.gConnection, ref info, _formDefault.employeesDataAssignment.IdEmployee, this.year, this.total, this.older, this.code, this.notes);
                    // The update path has the same rule: a result other than Constants.True keeps
                    // the dialog open.
                    if (result != Constants.True)
                        return;
                }
            }

            // Reached after a successful write, or when nothing was to be written.
            this.cancel = false;
            // Reading Handle forces the parent form's window handle to exist before DialogResult
            // is set.
            _ = this.ParentForm.Handle;

            // OK here separates a save from the cancel button's Cancel.
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// Evento m_simpleButtonCancel_Click.
        /// </summary>
        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Sets cancel and closes with Cancel, without writing anything.
            this.cancel = true;
            this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
