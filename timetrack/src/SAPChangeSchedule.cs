/*
 * Lets the user tick employees in an organization tree, pick a date range, load their
 * change-schedule rows into a grid, and write them to a text file in a chosen folder. The tree
 * handlers (space key, double click and the subgroup option) keep selectedDepartments,
 * selectedEmployees and a count caption in the popup editor up to date. The refresh button
 * validates the editors and reads the ticked nodes again. It then calls Export_SAP_ChangeSchedule
 * with the range widened to whole days and stores the returned list in result, which also feeds
 * the grid. The export button writes that stored list through SAPTextExportV2, so a refresh must
 * come first for the file to hold rows. Failures are shown with main.CustomMessageBox and logged
 * with trackWatchDog.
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
    public partial class SAPChangeSchedule : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Built during field initialisation from Parametro.appLogic.Logic, before any constructor
        /// body, so that value must be set when this control is created.
        /// </summary>
        private readonly SAP sap = new SAP(Parametro.appLogic.Logic);
        /// <summary>
        /// Host window that supplies the organization tree and closes the screen. It stays null
        /// when the string constructor is used.
        /// </summary>
        private readonly FormMain main;

        /// <summary>
        /// Rows from the last refresh, bound to the grid and written by the export button. It
        /// starts empty. A refresh that throws keeps the earlier rows, because the assignment
        /// follows Export_SAP_ChangeSchedule returning.
        /// </summary>
        List<SapViewModel.SapChangeSchedule> result = new List<SapViewModel.SapChangeSchedule>();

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
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnScheduleName;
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
        /// InitializeComponent runs first because Setup_Controls uses the tree, the date editors
        /// and the grid. main is set before Setup_Controls so the tree can bind to
        /// main.organization.
        /// </summary>
        public SAPChangeSchedule(FormMain main)
        {
            InitializeComponent();

            this.main = main;
            InitializeLanguageResource();
            Setup_Controls();
        }

        /// <summary>
        /// Leaves main null, so Setup_Controls binds the tree to a null source and the close button
        /// uses FormMain.Instance.
        /// </summary>
        public SAPChangeSchedule(string SAP)
        {
            InitializeComponent();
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
        /// Binds the organization tree and presets the range from the first day of the previous
        /// month until now. It keeps the grid disabled until a refresh.
        /// </summary>
        private void Setup_Controls()
        {
            treeList1.BeginUpdate();
            // The null-conditional gives the tree a null data source instead of throwing when main
            // is null.
            treeList1.DataSource = main?.organization;
            treeList1.EndUpdate();

            // AddMonths(-1) crosses the year boundary: run in January, this gives December of the
            // year before, and the next line pins the day to the 1st.
            DateTime lastMonthStart = DateTime.Now.AddMonths(-1);
            dateEditStart.DateTime = new DateTime(lastMonthStart.Year, lastMonthStart.Month, 1);
            // The stop keeps the current time of day, which the refresh widens to 23:59:59.
            dateEditStop.DateTime = DateTime.Now;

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
        /// Any double click in the tree re-reads the selection, wherever the click lands.
        /// </summary>
        private void treeList1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeList_KeyDown_Handler();
        }

        /// <summary>
        /// Reads the ticked nodes again: GetChecked's entry 0 becomes selectedDepartments and entry
        /// 1 becomes selectedEmployees. With 4 employees ticked the caption becomes "4
        /// colaboradores selecionados", with 1 it takes the singular form, and with none it is
        /// cleared.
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

            // The caption keeps its existing phrase and only the count changes. A caption with
            // neither phrase, such as an empty one, is left alone.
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
        /// Changing the subgroup option rebuilds the lists and caption through the same path as the
        /// tree handlers.
        /// </summary>
        private void CheckBoxIncludeSubgroups_OnChange(object sender, EventArgs e)
        {
            TreeList_KeyDown_Handler();
        }

        /// <summary>
        /// Validates the editors, then loads rows for the ticked employees into result and the
        /// grid. A rejected editor ends the click silently. Items found missing afterwards are
        /// reported together in one warning.
        /// </summary>
        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            ValidationProvider provider = new ValidationProvider();

            // Lista de elementos faltando
            List<string> missingInformation = new List<string>();

            // Get SAP
            bool sapResult = int.TryParse(simpleButtonRefresh.Text, out int idParameter);
            // The id is parsed from the refresh button's own caption. On failure idParameter stays
            // 0 and "Parameter" is queued for the warning below, which only appears if editor
            // validation passes.
            if (sapResult == false)
            {
                missingInformation.Add("Parameter");
            }

            // The && chain stops at the first failing editor, so the later ones are not validated
            // on that click.
            bool validationMainForm = provider.Validate(dateEditStart) &&
                                      provider.Validate(dateEditStop) &&
                                      provider.Validate(popupContainerEdit1);

            if (validationMainForm == true)
            {
                try
                {
                    // Gets Selected AccessRules.Rules.EmployeeProcessingData and Departments
                    System.Collections.ArrayList[] checkedNodesList = global::track.time.common.ComboBox_Entities.GetChecked(treeList1);
                    // Reads the ticked nodes at click time rather than using the lists kept by the
                    // tree handlers.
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
                        // Ajusta o formato da data
                        string startDate = dateEditStart.DateTime.ToString("yyyy-MM-dd 00:00:00");
                        // Fixed time text replaces the time of day: a start picked at 09:15
                        // becomes 00:00:00 of that day and the stop becomes 23:59:59, so both end
                        // days are covered completely.
                        string endDate = dateEditStop.DateTime.ToString("yyyy-MM-dd 23:59:59");

                        // Ativa o GridControl após validação
                        gridControl1.Enabled = true;
                        // Grid and export button are enabled before the data call. The catch block
                        // disables them if it throws, while an empty result leaves them enabled.
                        simpleButtonExport.Enabled = true;

                        // Prepara e exporta os dados

                        DateTime startDateTime = DateTime.Parse(startDate);
                        // Parsing the formatted strings back gives the whole-day bounds passed on
                        // below.
                        DateTime endDateTime = DateTime.Parse(endDate);

                        // Replaces result with the rows for this id, range and employee list,
                        // which the export button later writes.
                        result = sap.Export_SAP_ChangeSchedule(idParameter, startDateTime, endDateTime, selectedEmployees);

                        // BeginUpdate and EndUpdate wrap the rebind so the grid redraws once.
                        gridControl1.BeginUpdate();
                        gridControl1.DataSource = result;
                        gridControl1.EndUpdate();

                        // Binding came first, so an empty or null result also replaces the rows
                        // from an earlier refresh before the warning.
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
        /// Writes the rows held in result to the folder in textEditFilePath without loading
        /// anything. The file reflects the last refresh, or the empty starting list if none has
        /// run.
        /// </summary>
        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Cria o ficheiro com os dados
                string destinationPath = textEditFilePath.Text;

                SAPTextExportV2 sapTextExport = new SAPTextExportV2();
                // Any exception from ExportChangeSchedule goes to the catch below, so success is
                // reported only after it returns.
                sapTextExport.ExportChangeSchedule(result, destinationPath);

                MessageBox.Show(Translations.export_success, Home.e5, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                main.CustomMessageBox(MessageBoxIcon.Error, Translations.error_exporting_data);
                trackWatchDog.WriteToFile(ex.Message, Log.Error, ex.StackTrace);
            }
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            // Built without a host form (the string constructor), the main window closes the screen.
            (main ?? FormMain.Instance).RemovePopout();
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
