/*
 * Shows extra-hour records in a grid and sends them on for export. Refresh fills result from
 * Export.GetExportPelbevoExtraTime and binds it to the grid. Export keeps one record per employee
 * number and hands that list to sap.ExportExtraHoursPelbevo on a thread-pool task, so Refresh must
 * run first. In the tree list, Space or a double-click toggles the focused node, pushes the state
 * to its whole subtree and to its ancestors below the top level, and stamps each touched node with
 * Language.ExportCode. The start and stop date editors correct each other so that start never
 * falls after stop.
 */
#nullable disable
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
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
    public partial class SAPPelbevoExportExtraHours : DevExpress.XtraEditors.XtraUserControl {
        /// <summary>
        /// Host control, set through SetPatternFormReference.
        /// </summary>
        Integration_SAP patternForm;

        private ArrayList selectedDepartments;
        private ArrayList selectedEmployees;
        /// <summary>
        /// Records from the last Refresh. It stays null until then, which makes Export show the
        /// alert for an empty selection.
        /// </summary>
        private List<SapExtraHourPelbevo> result;
        /// <summary>
        /// Loaded once in the string constructor through TrackApi.GetSAPData, and used by
        /// MainExecute for the export call.
        /// </summary>
        private readonly SAP sap;
        private readonly FormMain main;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraEditors.DateEdit dateEditStop;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnReasonName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndDate;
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
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnHours;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnstartTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnendTime;

        /// <summary>
        /// Chains to the string constructor, which runs first, so main is still null while the grid
        /// and tree are set up.
        /// </summary>
        public SAPPelbevoExportExtraHours(FormMain main) : this(nameof(SAP)) {
            this.main = main;
        }

        public SAPPelbevoExportExtraHours(string SAP) {
            // Data is loaded before InitializeComponent and outside the try below, so a failure
            // here throws out of the constructor.
            sap = TrackApi.GetSAPData();
            InitializeComponent();

            try {
                // Default export folder. InitializeLanguageResource sets the same value again.
                textEditFilePath.Text = ResourceText.MyDocuments;
                // Lets Space toggle the focused node in the same way as
                // treeList1_MouseDoubleClick.
                treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(treeList1_KeyDown);
                treeList1.DataSource = null;
                treeList1.RefreshDataSource();
            }
            catch (Exception ex) {
                TrackFrameworkUtils.RegistaErro(ex, true);
            }

        }

        public void SetPatternFormReference(Integration_SAP control) {
            patternForm = control;
        }

        /// <summary>
        /// Re-applies every caption from Language and resets the path field to the documents
        /// folder, which discards a folder chosen before the call.
        /// </summary>
        public void InitializeLanguageResource() {
            gridColumnNumber.Caption = Language.GetString("number");
            gridColumnName.Caption = Language.GetString("enrolled_name");
            gridColumnStartDate.Caption = Language.GetString("beginning");
            gridColumnEndDate.Caption = Language.GetString("end");
            simpleButtonRefresh.Text = Language.GetString("refresh");
            simpleButtonExport.Text = Language.GetString("export");
            simpleButtonClose.Text = Language.GetString("close");
            gridColumnReasonName.Caption = Language.GetString("exception");
            gridColumnHours.Caption = Language.GetString("hours");
            gridColumnstartTime.Caption = Language.GetString("start_time");
            gridColumnendTime.Caption = Language.GetString("stop_time");
            treeListColumnNumber.Caption = Language.GetString("number");
            treeListColumnName.Caption = Language.GetString("name");
            textEditFilePath.Text = ResourceText.MyDocuments;
            layoutControlGroup1.Text = Language.GetString("Export_Extra_Hours");
            simpleButtonChooseLocation.Text = $"<b>{Language.GetString("browse")}</b>";
            layoutControlItem5.Text = Language.GetString("start_date");
            layoutControlItem6.Text = Language.GetString("end_date");
            layoutControlItem9.Text = Language.GetString("supplier_path");
            layoutControlItem11.Text = Language.GetString("pass");

        }

        /// <summary>
        /// A focused node with ImageIndex 1 is unchecked, ancestors first and then its subtree. Any
        /// other node is stamped with Language.ExportCode and checked, subtree first and then
        /// ancestors. The ancestor walk is wrapped in try because a top-level node has no parent,
        /// and the walk throws on it.
        /// </summary>
        private void treeList1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Space) {
                int type;
                if (treeList1.FocusedNode.ImageIndex == 1) {
                    type = 0;
                    try {
                        treeList1CheckParentNodes(treeList1.FocusedNode, type);
                    }
                    catch (Exception ex) {
                        TrackFrameworkUtils.RegistaErro(ex, true);
                    }

                    treeList1ChildNodesCheckAndUnCheck(treeList1.FocusedNode, type);
                }
                else {
                    type = 1;
                    treeList1.FocusedNode.SetValue(3, Language.ExportCode);
                    treeList1ChildNodesCheckAndUnCheck(treeList1.FocusedNode, type);
                    try {
                        treeList1CheckParentNodes(treeList1.FocusedNode, type);
                    }
                    catch (Exception ex) {
                        TrackFrameworkUtils.RegistaErro(ex, true);
                    }
                }
                // The tree is refreshed and fully expanded after every toggle, so collapsed
                // branches open.
                treeList1.Refresh();
                treeList1.ExpandAll();
                treeList1.Update();
            }
        }

        /// <summary>
        /// Same toggle as Space in treeList1_KeyDown, and likewise applied to FocusedNode.
        /// </summary>
        private void treeList1_MouseDoubleClick(object sender, MouseEventArgs e) {
            int type;
            if (treeList1.FocusedNode.ImageIndex == 1) {
                type = 0;
                try {
                    treeList1CheckParentNodes(treeList1.FocusedNode, type);
                }
                catch (Exception ex) {
                    TrackFrameworkUtils.RegistaErro(ex, true);
                }

                treeList1ChildNodesCheckAndUnCheck(treeList1.FocusedNode, type);
            }
            else {
                type = 1;
                treeList1.FocusedNode.SetValue(3, Language.ExportCode);
                treeList1ChildNodesCheckAndUnCheck(treeList1.FocusedNode, type);
                try {
                    treeList1CheckParentNodes(treeList1.FocusedNode, type);
                }
                catch (Exception ex) {
                    TrackFrameworkUtils.RegistaErro(ex, true);
                }
            }
            treeList1.Refresh();
            treeList1.ExpandAll();
            treeList1.Update();
        }

        /// <summary>
        /// Sets the parent to the given state, then climbs while at least two more levels exist
        /// above it, so top-level nodes are never changed. For example, toggling a node at depth 3
        /// sets its ancestors at depths 2 and 1. Unchecking one child also unchecks its parents,
        /// even when its siblings stay checked.
        /// </summary>
        private void treeList1CheckParentNodes(TreeListNode rootNode, int type) {
            rootNode.ParentNode.CheckState = type == 0 ? CheckState.Unchecked : CheckState.Checked;

            if (rootNode.ParentNode.ParentNode != null && rootNode.ParentNode.ParentNode.ParentNode != null) {
                treeList1CheckParentNodes(rootNode.ParentNode, type);
            }
        }

        /// <summary>
        /// Checked nodes get state image 1; unchecked nodes keep whatever index the event arrived
        /// with.
        /// </summary>
        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e) {
            if (e.Node.Checked) {
                e.NodeImageIndex = 1;
            }
        }

        /// <summary>
        /// This function changes the selecton from the selected checkbox and all
        /// those that are sub-ordinated, or even refused it when type = 0.
        /// If the typified = 1 marks all its sub-alpha arrays if not uncheck all of them
        /// </summary>
        /// <param name="rootNode">Father node that was selected for Check</param>
        /// <param name="type">if 1 = Check; If 0 = UnCheck</param>
        private void treeList1ChildNodesCheckAndUnCheck(TreeListNode rootNode, int type) {
            // Every visited node gets Language.ExportCode in column 3, whether it is being checked
            // or unchecked.
            rootNode.SetValue(3, Language.ExportCode);
            rootNode.CheckState = type == 0 ? CheckState.Unchecked : CheckState.Checked;
            for (int i = 0; i < rootNode.Nodes.Count; i++) {
                TreeListNode childNode = rootNode.Nodes[i];
                childNode.SetValue(3, Language.ExportCode);
                childNode.CheckState = type == 0 ? CheckState.Unchecked : CheckState.Checked;
                // Children and grandchildren are handled inline. Recursion starts at any
                // grandchild that has children of its own; it repeats that grandchild's update and
                // then moves down, so the whole subtree ends in the same state.
                if (childNode.Nodes.Count > 0) {

                    for (int j = 0; j < childNode.Nodes.Count; j++) {
                        TreeListNode childNode1 = rootNode.Nodes[i].Nodes[j];
                        childNode1.SetValue(3, Language.ExportCode);
                        childNode1.CheckState = type == 0 ? CheckState.Unchecked : CheckState.Checked;
                        if (childNode1.Nodes.Count > 0) {
                            treeList1ChildNodesCheckAndUnCheck(childNode1, type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs result from Refresh. It keeps the first record for each employeeNumber, so records
        /// for employees 7, 7 and 9 become two records (the first 7 and the 9), and it passes that
        /// list to MainExecute on a thread-pool task.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                Log.Information("Iniciando processo de exportação de horas extras do SAP.");
                List<SapExtraHourPelbevo> sapExtraHourGriners = new List<SapExtraHourPelbevo>();
                CancellationTokenSource cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;
                // The wait form is closed as soon as the task is queued. The end of the export is
                // reported only by MainExecute's own messages.
                SplashScreenManager.ShowForm(typeof(ResultClass.WaitFormLoading));

                if (result != null)
                {
                    foreach (var listItem in result)
                    {
                        // Scans the list built so far for each record, so de-duplication work
                        // grows with the square of the record count.
                        int count = sapExtraHourGriners.Where(x => x.employeeNumber.Equals(listItem.employeeNumber)).ToList().Count;
                        if (count == 0)
                        {
                            sapExtraHourGriners.Add(listItem as SapExtraHourPelbevo);
                        }
                    }

                    // The task is not awaited. MainExecute's own catch reports any failure inside
                    // it.
                    Task task = Task.Run(() => MainExecute(sapExtraHourGriners), token);
                    SplashScreenManager.CloseForm();
                }
                else
                {
                    TrackMessageBox.ShowAlert(Language.GetString("no_ExtraHour_for_this_selection"));
                    Log.Warning("Nenhuma hora extra encontrada para a seleção realizada.");
                    SplashScreenManager.CloseForm();
                }
                Log.Information("Processo de exportação de horas extras do SAP finalizado.");
            }
            catch (Exception ex)
            {
                // Any failure before the task starts closes the wait form and shows the same alert
                // used for an empty selection.
                SplashScreenManager.CloseForm();
                TrackMessageBox.ShowAlert(Language.GetString("no_ExtraHour_for_this_selection"));
                Log.Error(ex, "Ocorreu um erro durante o processo de exportação de horas extras do SAP.");
            }
        }
        /// <summary>
        /// Receives the de-duplicated list as object and casts it back. The user gets a message
        /// when the export call completes and, with the error, when it fails.
        /// </summary>
        private async Task MainExecute(object arg)
        {
            try
            {
                Log.Information("Iniciando método MainExecute para processamento de horas extras.");
                List<SapExtraHourPelbevo> sapExtraHourGriners = (List<SapExtraHourPelbevo>)arg;
                // A new SAPViewModel goes along with the de-duplicated list.
                await sap.ExportExtraHoursPelbevo(new SAPViewModel(), sapExtraHourGriners);
                Log.Information("Processo de exportação de horas extras concluído com sucesso.");
                TrackMessageBox.ShowInformation(Language.GetString("generation_sucess"));
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante o método MainExecute em SAPPelbevoExportExtraHours.");
                TrackMessageBox.ShowAlert(Language.GetString("msgErro") + "\n\n" + ex.Message);
            }
        }

        /// <summary>
        /// The popup edit must hold a value. A null EditValue throws on ToString, a non-numeric one
        /// throws in int.Parse, and both end in the catch's alert. GetExportPelbevoExtraTime itself
        /// is called without arguments.
        /// </summary>
        private void simpleButtonRefresh_Click(object sender, EventArgs e) {
            try
            {
                Log.Information("Iniciando refresh da consulta de horas extras.");
                // This local Export instance hides the sap field within this method only.
                Export sap = new Export();

                if (!string.IsNullOrEmpty(popupContainerEdit1.EditValue.ToString()))
                {
                    int reasonID = int.Parse(popupContainerEdit1.EditValue.ToString());
                    // result is replaced only when the query succeeds, so after an error Export
                    // still uses the previous list.
                    result = sap.GetExportPelbevoExtraTime();
                    gridControl1.DataSource = result;
                    gridControl1.RefreshDataSource();
                    gridView1.ExpandAllGroups();
                }
                else
                {
                    // An empty popup value shows the alert and leaves result unchanged.
                    TrackMessageBox.ShowAlert(Language.GetString("no_ExtraHour_for_this_selection"));
                    Log.Warning("Nenhuma hora extra encontrada para a seleção realizada.");
                }
                Log.Information("Refresh de consulta de horas extras concluído com sucesso.");
            }
            catch (Exception ex)
            {
                TrackMessageBox.ShowAlert(Language.GetString("no_ExtraHour_for_this_selection"));
                Log.Error(ex, "Ocorreu um erro durante o refresh da consulta de horas extras.");
            }
        }

        /// <summary>
        /// Compares dates only, ignoring time. A stop date moved before start is snapped to start:
        /// with start on the 10th, setting stop to the 8th makes it the 10th. The assignment raises
        /// this event again, but the test then fails and the handler stops.
        /// </summary>
        private void dateEditStop_EditValueChanged(object sender, EventArgs e) {
            try
            {
                if (dateEditStart.EditValue is DateTime && dateEditStop.EditValue is DateTime && ((DateTime)dateEditStart.EditValue).Date > ((DateTime)dateEditStop.EditValue).Date) {
                    dateEditStop.EditValue = dateEditStart.EditValue;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante a alteração da data de termino na exportação de horas extras Pelbevo SAP.");
            }
        }

        /// <summary>
        /// Mirror of the stop handler: a start date moved past stop is pulled back to stop.
        /// </summary>
        private void dateEditStart_EditValueChanged(object sender, EventArgs e) {
            try
            {
                if (dateEditStart.EditValue is DateTime && dateEditStop.EditValue is DateTime && ((DateTime)dateEditStart.EditValue).Date > ((DateTime)dateEditStop.EditValue).Date) {
                    dateEditStart.EditValue = dateEditStop.EditValue;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante a alteração da data de inicio na exportação de horas extras Pelbevo SAP.");
            }
        }

        /// <summary>
        /// The path box takes SelectedPath whichever way the dialog closed, because the returned
        /// DialogResult is not checked.
        /// </summary>
        private void simpleButtonChooseLocation_Click(object sender, EventArgs e) {
            try
            {
                DialogResult result = folderBrowserDialog1.ShowDialog();
                textEditFilePath.Text = folderBrowserDialog1.SelectedPath;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante o botão para procura do path a exportar na Pelbevo SAP.");
            }
        }

        /// <summary>
        /// Disposes the designer components before the base class. Any exception is logged, not
        /// rethrown.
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
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante o fecho de janela de exportação de Horas extras Pelbevo SAP.");
            }
        }

        /// <summary>
        /// Closing is left to the host form, the main window when the screen was built without
        /// one; any failure is only logged.
        /// </summary>
        private void simpleButtonClose_Click(object sender, EventArgs e) {
            try
            {
                (main ?? FormMain.Instance).closePaginaPrincipal();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Ocorreu um erro durante o botão de fechar de exportação de Horas extras Pelbevo SAP.");
            }
        }
    }
}
