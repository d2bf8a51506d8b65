/*
 * Shows system audit entries for a chosen date range in two separate ways. The refresh button
 * fills the on-screen grid from ISystemAuditAppService, while the generate button loads a table
 * from IAuditAppService, adds each row's login from a credential hashtable, shows a modal wait
 * form and then opens a print preview built on that table. The start and end date editors are the
 * only input both paths share, and main must be set through setFormMainReference before captions
 * are loaded or the cancel button is used.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using track.application.ReportViewModel;
using track.application.Services;
using track.infrastructure.logging;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using track.application;
using DevExpress.Utils;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraGrid.Views.Grid;
using track.infrastructure.reporting;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class ReportSystemAudit : DevExpress.XtraEditors.XtraUserControl
    {
        #region Initialization

        /// <summary>
        /// Host form; it supplies the resource manager for captions and performs the page close on
        /// cancel.
        /// </summary>
        private FormMain main;
        private XRDesignMdiController mdiController;
        private System.Data.DataTable dtResult;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonGenerateReport;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefreshData;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraEditors.DateEdit dateEditEnd;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
        private DevExpress.XtraEditors.SimpleButton bt_designerReport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnApp;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// InitializeComponent creates the designer controls; until it runs, every control field
        /// here is null.
        /// </summary>
        public ReportSystemAudit()
        {
            this.InitializeComponent();
        }

        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
        }

        /// <summary>
        /// Captions here come from main.resourcemanagerin, so setFormMainReference must run first
        /// or main is null.
        /// </summary>
        public void InitializeLanguageResource()
        {
            // Read once into a local so every caption below uses the same manager instance.
            var resourceManager = main.resourcemanagerin;
            
            this.simpleButtonGenerateReport.Text = resourceManager.GetString("GENERATE_REPORT_BUTTON");
            this.simpleButtonCancel.Text = resourceManager.GetString("CANCEL_BUTTON");

            // The group caption reuses the generate button's text rather than a key of its own.
            this.layoutControlGroup1.Text = resourceManager.GetString("GENERATE_REPORT_BUTTON");
            this.layoutControlItem3.Text = resourceManager.GetString("START_DATE");
            this.layoutControlItem8.Text = resourceManager.GetString("END_DATE");

            this.bt_designerReport.Text = resourceManager.GetString("REPORT_BUTTON_DESIGNER");

            this.gridColumnDate.Caption = resourceManager.GetString("DATE");
            this.gridColumnApp.Caption = resourceManager.GetString("APP");
            this.gridColumnName.Caption = resourceManager.GetString("USERNAME");
            this.gridColumnDescription.Caption = resourceManager.GetString("DESCRIPTION");
        }

        #endregion

        #region Events

        /// <summary>
        /// Builds the audit preview for the chosen dates. A Login column is added only when rows
        /// exist, so an empty result reaches the preview without it.
        /// </summary>
        private void simpleButtonGenerateReport_Click(object sender, System.EventArgs e)
        {
            // Both editor values go to the service as they are; nothing here checks that the start
            // date comes before the end date.
            DataTable dataTable = AppServiceInject.Default.ExecuteService<IAuditAppService>().GetAll(dateEditStart.DateTime, dateEditEnd.DateTime);
            if (dataTable.Rows.Count > 0)
            {
                // The column is added to the service's own table, so the preview gets this same
                // table object, now with Login filled in.
                DataColumn dataColumn1 = new DataColumn("Login", typeof(string));
                dataTable.Columns.Add(dataColumn1);
                // Fetched only when there are rows, so an empty result costs no credential lookup.
                System.Collections.Hashtable hashtable = AppServiceInject.Default.ExecuteService<ICredentialBusinessService>().GetHashtable();
                
                // Logins are looked up by each row's IdReference. Rows with no match keep a null
                // Login.
                foreach (DataRow row in dataTable.Rows)
                {
                    object idReference = row["IdReference"];
                    // Hashtable matches keys with Equals, so a row is filled only when its
                    // IdReference has the same type and value as a stored key.
                    if (hashtable.Contains(idReference))
                        row["Login"] = hashtable[idReference];
                }
            }
            // The wait form is shown modally, so the preview opens only after it closes.
            new FormGenerateReportWait(this.main).ShowDialog();
            // Tag is converted with ToString, so it must be set before this button is used.
            new ReportPreview(new ReportPrintTool(new ReportSystemReport()), this.Tag.ToString(), (DateTime?) this.dateEditStart.DateTime, (DateTime?) this.dateEditEnd.DateTime, dataTable, (EndPrintForm) null).Show();
            // Collect, wait for finalizers, collect again: the second pass reclaims objects that
            // the finalizers run in between have released.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Closing is left to main; this control does not dispose or clear anything itself before
        /// the page closes.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, System.EventArgs e) => this.main.closePaginaPrincipal();

        /// <summary>
        /// The grid reads from ISystemAuditAppService while the printed report reads from
        /// IAuditAppService. Refreshing one never changes the other.
        /// </summary>
        private void barButtonRefrestData_Click(object sender, System.EventArgs e)
        {
            // The grid source is replaced wholesale on each refresh, so rows from an earlier range
            // are not kept or merged.
            this.gridControl1.DataSource = AppServiceInject.Default.ExecuteService<ISystemAuditAppService>().GetSystemAudit(this.dateEditStart.DateTime, this.dateEditEnd.DateTime);
        }

        /// <summary>
        /// Designer components are released only on an explicit dispose; when disposing is false,
        /// only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
