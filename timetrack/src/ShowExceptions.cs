/*
 * Shows the exceptions that are not yet treated in a grid and lets the user build a report from
 * them, ignore them or resolve them. Refresh loads the untreated-exceptions table from the
 * exceptions service and binds it to the grid. The button handlers then read the grid's selected
 * or focused rows and call the exceptions service. The report path reads notTrated directly, so
 * Refresh has to run before it. The logging and report calls use main, which is assigned through
 * setFormMainReference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler;
using track.resources;
using track.composition;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraReports.Parameters;
using track.domain.Entities;

namespace time.track {
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ShowExceptions : XtraUserControl {
        FormMain main;
        /// <summary>
        /// Holds the untreated exceptions bound to the grid and stays null until Refresh runs. Both
        /// report paths read it: one previews it whole and the other clones its schema.
        /// </summary>
        System.Data.DataTable notTrated;
        private IEnumerable<ExceptionTypeDto> exceptionsTypes;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdException;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnHour;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdEmployee;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdMoviment;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExceptionType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnComments;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFuncNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFuncName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDepartment;
        private DevExpress.XtraEditors.SimpleButton simpleButtonIgnoreExceptions;
        private DevExpress.XtraEditors.SimpleButton simpleButtonGenerateReport;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExceptionTreatment;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        public ShowExceptions() {
            InitializeComponent();

            // Hides the clear button of the date editor, so a date cell cannot be emptied through
            // that editor.
            this.repositoryItemDateEdit1.ShowClear = false;
        }

        /// <summary>
        /// Overrides the standard repaint request so that it also reloads the data. The base
        /// repaint runs first, then both lists are fetched again, so the grid shows the service's
        /// current state.
        /// </summary>
        public override void Refresh() {
            base.Refresh();

            exceptionsTypes = serviceFactory.ExceptionTypeService.getAllExceptionTypes();
            notTrated = serviceFactory.ExceptionsService.getAllNotTratedExceptions();
            gridControl1.DataSource = notTrated;
        }

        public void InitializeLanguageResource() {
            ResourceLoader.LoadControlResources(this);
            ResourceLoader.LoadResourcesOnGridView(this.gridView1);
        }

        public void setFormMainReference(FormMain fm) {
            this.main = fm;
        }

        /// <summary>
        /// With no rows selected, it offers to report every untreated exception. Otherwise it
        /// builds a table holding only the selected exceptions and previews that instead.
        /// </summary>
        private void simpleButtonGenerateReport_Click(object sender, EventArgs e) {
            var gridSelectedRows = gridView1.GetSelectedRows();
            if (gridSelectedRows.Count() == 0) {
                PrintConfirmationDialog printConfirmationDialog = new PrintConfirmationDialog(ResourceLoader.Message_NotSelectedText, 
                    ResourceLoader.Message_NotSelected_Title, ResourceLoader.keyboard_OK, ResourceLoader.buttonCancel, caption : "");
                // Only Cancel stops here. Any other result goes on to the full report.
                if (printConfirmationDialog.ShowDialog() == DialogResult.Cancel) return;

                // The report receives the same DataTable instance that is bound to the grid.
                DataTable exceptionsReport = this.notTrated;

                ExceptionsReport exceptionsReportWindow = new ExceptionsReport(main, exceptionsReport);
                ReportPreview reportPreview1 = new ReportPreview(exceptionsReportWindow);

                reportPreview1.Show();

                return;
            }

            // Clone copies only the columns, so the report table starts empty with the grid
            // table's schema. ID_Exception is then dropped before any rows are merged in.
            DataTable exceptionsSelectedReport = this.notTrated.Clone();
            exceptionsSelectedReport.Columns.Remove("ID_Exception");
            foreach(int rowIndex in gridSelectedRows) {
                System.Data.DataRow selectedRow = this.gridView1.GetDataRow(rowIndex);
                // Reads the row's ID_Excepcao as a string and escapes XML special characters with
                // SecurityElement.Escape before using it as the lookup code.
                var exceptionSelectedRow = System.Security.SecurityElement.Escape(selectedRow.Field<string>("ID_Excepcao"));
                var dt = serviceFactory.ExceptionsService.getAllExceptionsByCode(exceptionSelectedRow);
                // Merge appends the fetched rows. Under its default MissingSchemaAction.Add, any
                // column the fetched table has and the report table lacks is added.
                exceptionsSelectedReport.Merge(dt);
            }

            ExceptionsReport exceptionsReportWindow1 = new ExceptionsReport(main, exceptionsSelectedReport);
            ReportPreview reportPreview2 = new ReportPreview(exceptionsReportWindow1);

            reportPreview2.Show();
        }      

        /// <summary>
        /// After an OK/Cancel confirmation, marks each selected exception as ignored through the
        /// service and removes its row from the grid.
        /// </summary>
        private void simpleButtonIgnoreExceptions_Click(object sender, EventArgs e) {

            int[] selectedRows = this.gridView1.GetSelectedRows();
            
            if (selectedRows.Count() == 0) return;

            var result = global::track.application.FlexibleMessageBox.Show(Environment.NewLine + ResourceLoader.serviceShowExceptions_ExceptionsIgnore, this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel)
                return;                       
          
            // Goes through the handles in reverse so a deletion does not shift handles still to be
            // visited. With rows 2 and 5 selected, deleting 5 first leaves 2 in place, while
            // deleting 2 first would move the old row 5 to handle 4.
            foreach (int a in Enumerable.Reverse(selectedRows)) {
                global::track.domain.Entities.ExceptionsDto exceptionsDto = new global::track.domain.Entities.ExceptionsDto
                {
                    Code = Convert.ToString(gridView1.GetRowCellValue(a, "ID_Excepcao")),
                };

                // The row is removed only if the service call did not throw. A failure is logged
                // with its stack trace and the loop continues with the remaining rows.
                try {
                    serviceFactory.ExceptionsService.ignoreException(exceptionsDto);
                    gridView1.DeleteRow(a);
                }
                catch (Exception ex) {
                    main.writeToLogOperationStatus(ex.Message + " : " + ex.StackTrace, true, false, false);
                }
            }
        }

        /// <summary>
        /// Runs only when at least one row is selected, but it takes its values from the focused
        /// row. It asks for a password, authenticates the employee of that row, and resolves the
        /// exception only when authentication succeeds.
        /// </summary>
        private void simpleButtonExceptionTreatment_Click(object sender, EventArgs e) {

            if (gridView1.GetSelectedRows().Length != 0) {

                // Cells are read by position: column 0 is the exception id and column 1 the
                // employee id. Convert.ToInt32 throws if the first cell is not numeric.
                int idExcepcao = Convert.ToInt32(this.gridView1.GetFocusedDataRow()[0]);
                string idEmp = this.gridView1.GetFocusedDataRow()[1].ToString();
                string password = new PasswordKeyboardFunction().getPassword();

                // do nothing if user cancel password dialog or did not introduced password
                if (string.IsNullOrWhiteSpace(password)) return;

                if(serviceFactory.EmployeeService.authenticateEmployee(idEmp,password, false)) {

                    // The focused row is removed only when the service reports success. A false
                    // result shows the error box instead.
                    if(serviceFactory.ExceptionsService.resolveException(new global::track.domain.Entities.ExceptionsDto { Code = idExcepcao.ToString() }))
                        gridView1.DeleteRow(gridView1.FocusedRowHandle);
                    else {
                        DevExpress.XtraEditors.XtraMessageBox.Show(ResourceLoader.Message_Error + Environment.NewLine + ResourceLoader.serviceShowExceptions_ExceptionError,
                            ResourceLoader.Message_Error);
                        Cursor = Cursors.Default;
                    }
                } else {
                    DevExpress.XtraEditors.XtraMessageBox.Show(ResourceLoader.Message_LogInError_Message,
                                    ResourceLoader.Message_LogInError_Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container's components only when called with disposing true, then
        /// hands over to the base control.
        /// </summary>
        protected override void Dispose(bool disposing) {

            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
