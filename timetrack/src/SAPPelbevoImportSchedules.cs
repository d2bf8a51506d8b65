/*
 * Lists schedule records and synchronises them. Refresh stores the DataTable from
 * sap.GetPelbevoSchedules in result and binds it to the grid. Import turns those rows into
 * OWorkConditionDto objects with TrackApi.ConvertToList and passes them to
 * sap.ExportPelbevoSchedules on a thread-pool task, so Refresh has to run first. A fault in that
 * task is reported by a continuation that runs on the UI thread's synchronization context.
 */
#nullable disable
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using track.application.Logic.ImportExport;
using track.application.ViewModels.SapViewModel;
using track.domain.Entities;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using track.infrastructure.integration;
using static track.domain.Entities.EmployeeDto;
using track.resources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors.Controls;
using Serilog;
using System.Threading;
using DevExpress.XtraWaitForm;
using DevExpress.XtraSplashScreen;
using track.infrastructure.logging;
using track.infrastructure.reporting;
using DevExpress.XtraGrid.Columns;
using track.application.ViewModels;

namespace time.track {
    [ToolboxItem(false)]
    public partial class SAPPelbevoImportSchedules : DevExpress.XtraEditors.XtraUserControl {
        Integration_SAP patternForm;

        private ArrayList selectedDepartments;
        private ArrayList selectedEmployees;
        /// <summary>
        /// Schedule rows from the last Refresh. While it is still null, Import throws on Rows and
        /// falls into its catch.
        /// </summary>
        private DataTable result;
        /// <summary>
        /// Obtained through TrackApi.GetSAPData once the layout exists, and shared by the query and
        /// the sync call.
        /// </summary>
        private readonly SAP sap;
        private readonly FormMain main;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonImport;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSchkz;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRtext;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraEditors.TextEdit textEditFilePath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.SimpleButton simpleButtonChooseLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.TextEdit textEditLogin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        public SAPPelbevoImportSchedules(FormMain main) {
            InitializeComponent();
            this.main = main;
            sap = TrackApi.GetSAPData();
        }

        public void SetPatternFormReference(Integration_SAP control) {
            patternForm = control;
        }

        /// <summary>
        /// Sets the captions from Language and puts the documents folder back in the path field.
        /// </summary>
        public void InitializeLanguageResource() {
            gridColumnSchkz.Caption = Language.GetString("sap_code");
            gridColumnRtext.Caption = Language.GetString("schedule");
            simpleButtonRefresh.Text = Language.GetString("refresh");
            simpleButtonImport.Text = Language.GetString("syncronize_schedule");
            simpleButtonClose.Text = Language.GetString("close");
            layoutControlGroup1.Text = Language.GetString("import_schedule");
            treeListColumnNumber.Caption = Language.GetString("number");
            treeListColumnName.Caption = Language.GetString("name");
            layoutControlItem9.Text = Language.GetString("file_path");
            simpleButtonChooseLocation.Text = $"<b>{Language.GetString("browse")}</b>";
            layoutControlItem11.Text = Language.GetString("pass");
            textEditFilePath.Text = ResourceText.MyDocuments;

        }

        /// <summary>
        /// Requires a prior Refresh. Rows present are converted to OWorkConditionDto on a worker
        /// thread and sent by MainExecute; an empty table only raises the alert.
        /// </summary>
        private void simpleButtonImport_Click(object sender, EventArgs e) {
            try
            {
                Log.Information("Iniciando sincronização do SAP Pelbevo para horários.");
                Task task = null;
                CancellationTokenSource cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;
                // The wait form covers the queuing step only, since CloseForm follows Task.Run
                // without waiting for the sync.
                SplashScreenManager.ShowForm(typeof(ResultClass.WaitFormLoading));
                if (result.Rows.Count > 0)
                {
                    // Conversion happens inside the task, so bad rows fault the task and are
                    // handled by the continuation, not by the catch below.
                    task = Task.Run(() => MainExecute(TrackApi.ConvertToList<OWorkConditionDto>(result)), token);
                    // Fires only for a faulted task, marshalled to the UI context captured at
                    // click time. It logs the exception and shows the alert.
                    task.ContinueWith(t =>
                    {
                        Log.Error(t.Exception, "Ocorreu um erro durante a sincronização do SAP Pelbevo para horários.");
                        TrackMessageBox.ShowAlert(Language.GetString("no_schedule_for_this_selection"));
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    Log.Warning("Nenhum horário encontrado para as selecções indicadas.");
                    // No schedules gives the same alert as a failed sync.
                    TrackMessageBox.ShowAlert(Language.GetString("no_schedule_for_this_selection"));
                }

                SplashScreenManager.CloseForm();
                Log.Information("Sincronização do SAP Pelbevo para horários concluída.");
            }
            catch (Exception ex)
            {
                // Errors while starting the sync close the wait form and show the alert.
                SplashScreenManager.CloseForm();
                TrackMessageBox.ShowAlert( Language.GetString("no_schedule_for_this_selection"));
                Log.Error(ex, "Ocorreu um erro durante a sincronização do SAP Pelbevo para horários.");
            }
        }
        /// <summary>
        /// Without a catch here, failures from ExportPelbevoSchedules fault the task for the
        /// continuation to report. The success message follows only a completed await.
        /// </summary>
        private async Task MainExecute(object arg)
        {
            List<OWorkConditionDto> oWorkConditionDtos = (List<OWorkConditionDto>)arg;
            await sap.ExportPelbevoSchedules(oWorkConditionDtos);
            TrackMessageBox.ShowInformation(Language.GetString("generation_sucess"));
        }

        /// <summary>
        /// Replaces result and the grid source. If the query throws, both keep their previous
        /// contents and the error is just logged.
        /// </summary>
        private void simpleButtonRefresh_Click(object sender, EventArgs e) {
            try
            {
                Log.Information("Iniciando consulta de horários do SAP Pelbevo.");
                result = sap.GetPelbevoSchedules();
                gridControl1.DataSource = result;
                gridControl1.RefreshDataSource();
                gridView1.ExpandAllGroups();
                Log.Information("Consulta de horários do SAP Pelbevo concluída.");
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante a consulta de horários do SAP Pelbevo.");
            }
        }

        private void simpleButtonChooseLocation_Click(object sender, EventArgs e) {
            try
            {
                DialogResult result = folderBrowserDialog1.ShowDialog();
                // The text box takes SelectedPath even when the dialog was cancelled.
                textEditFilePath.Text = folderBrowserDialog1.SelectedPath;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante o botão de consular caminho dos dados a sinronizar.");
            }
        }

        /// <summary>
        /// Releases the designer components, then the base control; any exception is logged instead
        /// of propagating.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch ( Exception ex )
            {
                Log.Error(ex, "Ocorreu um erro durante o fecho da janela de sincronização do SAP Pelbevo para horários.");
            }
        }

        /// <summary>
        /// Closes through the main form passed to the constructor. An exception, including one from
        /// a null main, is only logged.
        /// </summary>
        private void simpleButtonClose_Click(object sender, EventArgs e) {
            try
            {
                main.closePaginaPrincipal();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante o botão de fechar na sincronização do SAP Pelbevo para horários.");
            }
        }
    }
}
