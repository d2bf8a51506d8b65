/*
 * Lets the user tick employees in an organization tree, load their change-scale rows into a grid,
 * and write them to a text file in a chosen folder. This screen has no date range: the refresh
 * button validates only the employee popup, reads the ticked nodes again, and calls
 * Export_SAP_ChangeScale with the id parsed from the refresh button's caption. The tree handlers
 * keep selectedDepartments, selectedEmployees and a count caption current between clicks. The
 * export button fetches its rows again with the current selectedEmployees instead of reusing the
 * grid's list. Failures are shown with main.CustomMessageBox and logged with trackWatchDog.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using track.application.Logic.ImportExport;
using track.application.ViewModels;
using track.infrastructure.logging;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class SAPChangeScale : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Built during field initialisation from Parametro.appLogic.Logic, before the constructor
        /// body, so that value must be set when this control is created. Both refresh and export
        /// call through it.
        /// </summary>
        private readonly SAP sap = new SAP(Parametro.appLogic.Logic);
        /// <summary>
        /// Host window. Setup_Controls reads main.organization without a null check, so the
        /// constructor needs a non-null FormMain.
        /// </summary>
        private readonly FormMain main;

        /// <summary>
        /// Rows from the last refresh, bound to the grid. The export button works from its own
        /// fetch, not from this list.
        /// </summary>
        List<SapViewModel.SapChangeScale> result = new List<SapViewModel.SapChangeScale>();

        Integration_SAP patternForm;
        /// <summary>
        /// selected Groups
        /// </summary>
        System.Collections.ArrayList selectedDepartments = new System.Collections.ArrayList();

        /// <summary>
        /// Selected Employees
        /// </summary>
        System.Collections.ArrayList selectedEmployees = new System.Collections.ArrayList();

        /// <summary>
        /// Designer container whose components Dispose releases when disposing is true.
        /// </summary>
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
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnNumber;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnProfileName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraEditors.TextEdit textEditFilePath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.SimpleButton simpleButtonChooseLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;

        /// <summary>
        /// InitializeComponent must run before Setup_Controls, which uses treeList1 and
        /// gridControl1. main is assigned first so the tree can bind to its organization.
        /// </summary>
        public SAPChangeScale(FormMain main)
        {
            InitializeComponent();

            this.main = main;
            InitializeLanguageResource();
            Setup_Controls();
        }

        /// <summary>
        /// Sets Pattern Form Reference
        /// </summary>
        /// <param name="control"></param>
        public void SetPatternFormReference(Integration_SAP control)
        {
            patternForm = control;
        }

        /// <summary>
        /// Initialize Language from Library Resource
        /// </summary>
        public void InitializeLanguageResource()
        {
        }

        /// <summary>
        /// Binds the tree and keeps the grid disabled until a refresh. No dates are preset because
        /// no date range is used on this screen.
        /// </summary>
        private void Setup_Controls()
        {
            treeList1.BeginUpdate();
            // A null main throws here, during construction.
            treeList1.DataSource = main.organization;
            treeList1.EndUpdate();

            gridControl1.Enabled = false;
        }

        private void treeList1_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
        }

        /// <summary>
        /// Only the space key re-reads the ticked nodes. Handled marks the key as consumed by this
        /// handler.
        /// </summary>
        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                e.Handled = true;
                TreeList_KeyDown_Handler();
            }
        }

        /// <summary>
        /// Any double click in the tree re-reads the selection.
        /// </summary>
        private void treeList1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeList_KeyDown_Handler();
        }

        /// <summary>
        /// Reads the ticked nodes again: GetChecked's entry 0 becomes selectedDepartments and entry
        /// 1 becomes selectedEmployees. With 2 employees ticked the caption reads "2 colaboradores
        /// selecionados", with 1 it takes the singular form, and with none it is cleared.
        /// </summary>
        private void TreeList_KeyDown_Handler()
        {
            System.Collections.ArrayList[] checkedNodesList = global::track.time.common.ComboBox_Entities.GetChecked(treeList1);

            selectedDepartments = checkedNodesList[0];
            selectedEmployees = checkedNodesList[1];

            if (selectedEmployees.Count == 1)
            {
                popupContainerEdit1.Text = selectedEmployees.Count.ToString() + " colaborador selecionado";
            }

            else if (selectedEmployees.Count > 1)
            {
                popupContainerEdit1.Text = selectedEmployees.Count.ToString() + " colaboradores selecionados";
            }

            else
            {
                popupContainerEdit1.Text = string.Empty;
            }
        }

        /// <summary>
        /// Takes a node rather than event arguments. The lists are re-read only when that node's
        /// root has no Tag and has children.
        /// </summary>
        private void TreeList_DataSourceChanged(DevExpress.XtraTreeList.Nodes.TreeListNode e)
        {
            // Updates Tree when Employee.Entity changes a Node
            if (e.RootNode.Tag == null && e.RootNode.HasChildren)
            {
                System.Collections.ArrayList[] checkedNodesList = global::track.time.common.ComboBox_Entities.GetChecked(treeList1);

                selectedDepartments = checkedNodesList[0];
                selectedEmployees = checkedNodesList[1];
            }

            // Keeps whichever phrase the caption already holds and swaps in the new count. An
            // empty caption, or one with neither phrase, stays as it is.
            string ct = popupContainerEdit1.Text;
            if (ct.Contains("colaborador selecionado"))
            {
                popupContainerEdit1.Text = selectedEmployees.Count.ToString() + " colaborador selecionado";
            }
            else if (ct.Contains("colaboradores selecionados"))
            {
                popupContainerEdit1.Text = selectedEmployees.Count.ToString() + " colaboradores selecionados";
            }
        }

        private void popupContainerEdit1_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
        }

        /// <summary>
        /// Changing the subgroup option rebuilds the lists and caption like the tree handlers do.
        /// </summary>
        private void CheckBoxIncludeSubgroups_OnChange(object sender, EventArgs e)
        {
            TreeList_KeyDown_Handler();
        }

        /// <summary>
        /// Validates the popup, re-reads the selection and loads the rows into result and the grid.
        /// Missing items are gathered and reported in a single warning.
        /// </summary>
        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            ValidationProvider provider = new ValidationProvider();

            // Lista de elementos faltando
            List<string> missingInformation = new List<string>();

            // Get SAP
            bool sapResult = int.TryParse(simpleButtonRefresh.Text, out int idParameter);
            // The id is read from the refresh button's own caption. When it is not an integer,
            // idParameter stays 0 and "Parameter" is queued for the warning below, which is shown
            // only if the popup validation passes.
            if (sapResult == false)
            {
                missingInformation.Add("Parameter");
            }

            // Only the employee popup is validated. A rejection ends the click with no message.
            bool validationMainForm = provider.Validate(popupContainerEdit1);

            if (validationMainForm == true)
            {
                try
                {
                    // Gets Selected AccessRules.Rules.EmployeeProcessingData and Departments
                    System.Collections.ArrayList[] checkedNodesList = global::track.time.common.ComboBox_Entities.GetChecked(treeList1);
                    // Reads the ticked nodes at click time rather than trusting the lists kept by
                    // the tree handlers.
                    selectedDepartments = checkedNodesList[0];
                    selectedEmployees = checkedNodesList[1];

                    // Validar se `selectedEmployees` é null ou vazio
                    if (selectedEmployees == null || selectedEmployees.Count == 0)
                    {
                        // With both checks failing, the warning lists "Parameter, -Employee"
                        // between the two Home texts, and no data call is made.
                        missingInformation.Add("-Employee");
                    }

                    // Verifica se a lista de informações em falta tem itens
                    if (missingInformation.Count > 0)
                    {
                        // Exibe a mensagem com os dados obrigatórios em falta
                        MessageBox.Show(Home.e5_0__ + " " + string.Join(", ", missingInformation) + " " + Home.e5_1_, Home.e5, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Ativa o GridControl após validação
                        gridControl1.Enabled = true;
                        // Grid and export button are enabled before the data call. The catch block
                        // turns them off again on an exception, but an empty result leaves them
                        // on.
                        simpleButtonExport.Enabled = true;

                        // Prepara e exporta os dados
                        result = sap.Export_SAP_ChangeScale(idParameter, selectedEmployees);

                        // BeginUpdate and EndUpdate wrap the rebind so the grid redraws once.
                        // Binding happens before the empty check, so an empty result also replaces
                        // earlier rows.
                        gridControl1.BeginUpdate();
                        gridControl1.DataSource = result;
                        gridControl1.EndUpdate();

                        // A null or empty result warns and returns. The grid has already been
                        // rebound above.
                        if (result == null || result.Count == 0)
                        {
                            MessageBox.Show(Translations.no_data_to_export, Home.e5, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The error is shown, logged with message and stack trace, and grid and export
                    // button are disabled again.
                    main.CustomMessageBox(MessageBoxIcon.Error, Translations.error_exporting_data);
                    trackWatchDog.WriteToFile(ex.Message, Log.Error, ex.StackTrace);
                    gridControl1.Enabled = false;
                    simpleButtonExport.Enabled = false;
                }

            }
        }

        /// <summary>
        /// Fetches the rows again and writes them to the folder in textEditFilePath. The file
        /// therefore reflects the selection at export time, not the rows in the grid.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Baixa os dados
                List<SapViewModel.SapChangeScale> result = new List<SapViewModel.SapChangeScale>();

                // The caption is parsed again, and this parse outcome is not checked, so a
                // non-numeric caption sends id 0.
                bool sapResult = int.TryParse(simpleButtonRefresh.Text, out int idParameter);

                // Uses selectedEmployees as last set by a refresh or a tree handler. The local
                // result declared above hides the field, so the grid's list is neither reused nor
                // changed.
                result = sap.Export_SAP_ChangeScale(idParameter, selectedEmployees);

                // An empty fetch stops here, before any file is written.
                if (result == null || result.Count == 0)
                {
                    MessageBox.Show(Translations.no_data_to_export, Home.e5, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Cria o ficheiro com os dados
                string destinationPath = textEditFilePath.Text;

                SAPTextExportV2 sapTextExport = new SAPTextExportV2();
                // Any exception from ExportChangeScale goes to the catch below, so the success
                // message appears only after it returns.
                sapTextExport.ExportChangeScale(result, destinationPath);

                MessageBox.Show(Translations.export_success, Home.e5, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                main.CustomMessageBox(MessageBoxIcon.Error, Translations.error_exporting_data);
                trackWatchDog.WriteToFile(ex.Message, Log.Error, ex.StackTrace);
            }
        }

        /// <summary>
        /// main is non-null here, since construction with null fails in Setup_Controls.
        /// </summary>
        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            main.RemovePopout();
        }

        /// <summary>
        /// Only an OK result updates the path. Cancelling keeps the previous text.
        /// </summary>
        private void simpleButtonChooseLocation_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textEditFilePath.Text = this.folderBrowserDialog1.SelectedPath;

            }
        }

        /// <summary>
        /// Releases the designer components only on an explicit dispose, then lets the base control
        /// clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
