/*
 * Provides a panel for applying sequential schedules to the selected employees. It is built from a
 * schedule lookup, a profile lookup, a start offset of 1 to 31 days, start and stop dates, a day
 * count, a cyclic check box, a list of days and a grid of schedule rows. setFormMainReference must
 * run before InitializeLanguageResource or the Cancel button, because both use main without
 * checking it. Clean only clears pending state through CancelApply. Cancel first restores the
 * changes held in allSSE, reselects the employees, and then clears that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using track.domain.Entities;
using track.domain.Services;
using track.application.Services;
using track.application;
using System.Data;
using DevExpress.XtraScheduler;
using DevExpress.XtraEditors;

namespace time.track
{
    /// <summary>
    /// Classe responsavel por fazer a aplicação  das escalas sequencias selecionadas nos funcionarios
    /// </summary>
    [ToolboxItem(false)]
    public class SequencialWorkPlaneApply : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Null until setFormMainReference stores the host form. Refresh checks it for null; the
        /// other members that use it do not.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Both hashtables are replaced with empty tables by CancelApply, never set to null there.
        /// </summary>
        Hashtable allSeqSchedulesAux;
        /// <summary>
        /// Cleared to null by CancelApply together with idSelectedProfile and both hashtables.
        /// </summary>
        string idSelectedSS;
        string idSelectedProfile;
        /// <summary>
        /// Handed to Function.showBackAllChanges when Cancel is clicked, so whatever it holds at
        /// that moment is what gets restored.
        /// </summary>
        Hashtable allSSE;
        readonly DataTable sequence;

        /// <summary>
        /// Designer container released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlMain;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSequencialSchedules;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClean;
        private DevExpress.XtraEditors.SimpleButton simpleButtonApply;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControlApplyDays;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditProfile;
        private DevExpress.XtraEditors.DateEdit dateEditStop;
        private DevExpress.XtraEditors.DateEdit dateEditSart;
        private DevExpress.XtraEditors.TextEdit textEditSSnumbDays;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraEditors.CheckEdit checkEditCyclic;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdSchedule;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMinWorkHours;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEntryHour;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExitHour;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnScheduleName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSeqStartNumber;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;

        /// <summary>
        /// Construtor da classe SequencialWorkPlaneApply
        /// </summary>
        public SequencialWorkPlaneApply()
        {
            // Builds the controls and layout and wires the Clean, Cancel and Resize handlers; no
            // data is loaded until InitializeLanguageResource runs.
            InitializeComponent();

            
        }

        #region Metodos relacionados com o backgroud
        /// <summary>
        /// Metodo que actualiza os valores presentes na nomeação da classe
        /// </summary>
        public override void Refresh()
        {
            // Runs only when main is set and no employees are selected. A pending selection is
            // taken from the transaction services and then reset, so it is applied once.
            System.Collections.ArrayList aList;

            if (main != null)
            {
                // A non-empty selection is left as it is, so a pending list never overwrites
                // employees that are already chosen.
                if (main.selectedEmployees.Count == 0)
                {
                    // This is null when nothing is pending, which the check below turns into a
                    // no-op.
                    aList = main.transactionServicesRef.selectedEmployees;

                    if (aList != null)
                    {
                        main.selectEmployees(aList);
                        main.transactionServicesRef.resetSelectedEmployees();
                    }

                }
            }
        }
        #endregion

        #region Metodos relacionados com o preenchimento do Form com valores necessarios
        /// <summary>
        /// Metodo que permite passar os valores do form principal
        /// </summary>
        public void setFormMainReference(FormMain fm)
        {
            // Stores the host form for later calls; nothing else is set up here.
            main = fm;
        }


        /// <summary>
        /// Metodo que Inicializa as linguagem dentro do Form
        /// </summary>
        public void InitializeLanguageResource()
        {

            // Sets the caption shown on the group box that wraps the whole layout.
            groupControlMain.Text = ResourceLoader.GetString2("SequentialScheduleApplication");

            main.addComboBox(ref lookUpEditSequencialSchedules, ResourceLoader.GetString("comboBoxSequential"), 0);

            // Offers 1 to 31 days, with the singular word for the first entry only.
            main.addComboBox(ref comboBoxEditSeqStartNumber,
                     1 + " " + ResourceLoader.GetString2("Day"),
                     2 + " " + ResourceLoader.GetString2("Days"),
                     3 + " " + ResourceLoader.GetString2("Days"),
                     4 + " " + ResourceLoader.GetString2("Days"),
                     5 + " " + ResourceLoader.GetString2("Days"),
                     6 + " " + ResourceLoader.GetString2("Days"),
                     7 + " " + ResourceLoader.GetString2("Days"),
                     8 + " " + ResourceLoader.GetString2("Days"),
                     9 + " " + ResourceLoader.GetString2("Days"),
                     10 + " " + ResourceLoader.GetString2("Days"),
                     11 + " " + ResourceLoader.GetString2("Days"),
                     12 + " " + ResourceLoader.GetString2("Days"),
                     13 + " " + ResourceLoader.GetString2("Days"),
                     14 + " " + ResourceLoader.GetString2("Days"),
                     15 + " " + ResourceLoader.GetString2("Days"),
                     16 + " " + ResourceLoader.GetString2("Days"),
                     17 + " " + ResourceLoader.GetString2("Days"),
                     18 + " " + ResourceLoader.GetString2("Days"),
                     19 + " " + ResourceLoader.GetString2("Days"),
                     20 + " " + ResourceLoader.GetString2("Days"),
                     21 + " " + ResourceLoader.GetString2("Days"),
                     22 + " " + ResourceLoader.GetString2("Days"),
                     23 + " " + ResourceLoader.GetString2("Days"),
                     24 + " " + ResourceLoader.GetString2("Days"),
                     25 + " " + ResourceLoader.GetString2("Days"),
                     26 + " " + ResourceLoader.GetString2("Days"),
                     27 + " " + ResourceLoader.GetString2("Days"),
                     28 + " " + ResourceLoader.GetString2("Days"),
                     29 + " " + ResourceLoader.GetString2("Days"),
                     30 + " " + ResourceLoader.GetString2("Days"),
                     31 + " " + ResourceLoader.GetString2("Days"));


            // Profiles are fetched from the service each time this method runs, so calling it
            // again reloads them.
            ProfileService profileService = new ProfileService();
            Payload<List<Profile>> payload = profileService.FindAll();
            // Explicit cast: a null Entity gives a null list, and an Entity of another type throws
            // InvalidCastException here.
            List<Profile> profilesList = ((List<Profile>)payload.Entity);
            main.addComboBox(ref lookUpEditProfile, profilesList, 0);

            // The first entry becomes the default, and Text is set to the same label.
            comboBoxEditSeqStartNumber.EditValue = comboBoxEditSeqStartNumber.Properties.Items[0]; // Torna o primeiro valor do combobox como DEFAULT.
            // Repeats the text of Items[0], "1" followed by the singular word, so the displayed
            // text matches the selected value.
            comboBoxEditSeqStartNumber.Text = 1 + " " + ResourceLoader.GetString2("Day"); // Da um nome ao combobox quando o resto fica em branco

            // Button captions come from the resource strings, replacing anything set in the
            // designer.
            simpleButtonApply.Text = ResourceLoader.GetString2("ButtonTextApply");
            simpleButtonCancel.Text = ResourceLoader.GetString2("ButtonTextCancel");
            simpleButtonClean.Text = ResourceLoader.GetString2("ButtonTextClean");


            // Id and IdSchedule also get captions, although InitializeComponent does not mark
            // those two columns Visible.
            gridColumnId.Caption = ResourceLoader.GetString2("Id");
            gridColumnIdSchedule.Caption = ResourceLoader.GetString2("IdSchedule");
            gridColumnScheduleName.Caption = ResourceLoader.GetString2("ScheduleDescription");
            gridColumnMinWorkHours.Caption = ResourceLoader.GetString2("MinWorkHours");
            gridColumnEntryHour.Caption = ResourceLoader.GetString2("EntryHour");
            gridColumnExitHour.Caption = ResourceLoader.GetString2("ExitHour");
        }

        /// <summary>
        /// Centres the Apply button at half the control width minus 120, keeping the row position
        /// of its layout item. The resize handler repeats this.
        /// </summary>
        private void AlignApplyButton()
        {
            // Example: with a width of 900 the button's X is 900 / 2 - 120 = 330. Y is read from
            // layoutControlItem11, the item that hosts the button.
            this.simpleButtonApply.Location = new Point(this.Width / 2 - 120, this.layoutControlItem11.Location.Y);
        }
        #endregion

        #region Metodos relacionados com o WorkPlanSequence 
        /// <summary>
        /// Metodo que cancela as alterações efetuadas na aplicação de escalas sequencias, e aplica as mudança anteriores
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // The previous changes are restored from allSSE before reselecting employees and
            // before CancelApply clears allSSE. Reversing this order would restore nothing.
            Function.showBackAllChanges(allSSE);
            // Passes main's own current selection back in, so the employee views are rebuilt after
            // the restore.
            main.selectEmployees(main.selectedEmployees);

            // Runs last so that the restore above still sees the old allSSE.
            CancelApply();
        }

        /// <summary>
        /// Metodo que limpa as alterações efetuadas na aplicação de escalas sequencias.
        /// </summary>
        private void simpleButtonClean_Click(object sender, EventArgs e)
        {
            // Unlike Cancel, this does not call showBackAllChanges, so changes that were already
            // shown stay as they are.
            CancelApply();
        }
        #endregion

        /// <summary>
        /// Clears selections and pending changes, leaving empty tables rather than null.
        /// </summary>
        private void CancelApply()
        {
            // A fresh table is created rather than clearing the old one, so any other holder of
            // the old reference keeps its contents.
            allSeqSchedulesAux = new Hashtable();
            allSSE = new Hashtable();
            // Both selected ids go back to null, the same state the fields have before any
            // selection.
            idSelectedSS = null;
            idSelectedProfile = null;
        }

        /// <summary>
        /// Fires on every size change. Example: at a width of 600 the button moves to X = 600 / 2 -
        /// 120 = 180.
        /// </summary>
        private void SequencialWorkPlaneApply_Resize(object sender, EventArgs e)
        {
            this.simpleButtonApply.Location = new Point(this.Width / 2 - 120, this.layoutControlItem11.Location.Y);

        }

        /// <summary>
        /// Releases the designer container only on an explicit dispose; the base class then
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nests layoutControlMain inside groupControlMain, both docked to fill. The root group
        /// holds three groups: group2 for the input editors, group3 for the grid, and group4 for
        /// the Clean, Cancel and Apply buttons. Layout is suspended while items are added and
        /// resumed at the end, and the initial size is 900 by 600.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControlMain = new DevExpress.XtraEditors.GroupControl();
            this.layoutControlMain = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lookUpEditSequencialSchedules = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonClean = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonApply = new DevExpress.XtraEditors.SimpleButton();
            this.checkedListBoxControlApplyDays = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.lookUpEditProfile = new DevExpress.XtraEditors.LookUpEdit();
            this.dateEditStop = new DevExpress.XtraEditors.DateEdit();
            this.dateEditSart = new DevExpress.XtraEditors.DateEdit();
            this.textEditSSnumbDays = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.checkEditCyclic = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.gridColumnId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIdSchedule = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMinWorkHours = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEntryHour = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnExitHour = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnScheduleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.comboBoxEditSeqStartNumber = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupControlMain.SuspendLayout();
            this.layoutControlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControlMain
            // 
            this.groupControlMain.Controls.Add(this.layoutControlMain);
            this.groupControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControlMain.Name = "groupControlMain";
            // 
            // layoutControlMain
            // 
            this.layoutControlMain.Controls.Add(this.lookUpEditSequencialSchedules);
            this.layoutControlMain.Controls.Add(this.lookUpEditProfile);
            this.layoutControlMain.Controls.Add(this.comboBoxEditSeqStartNumber);
            this.layoutControlMain.Controls.Add(this.dateEditSart);
            this.layoutControlMain.Controls.Add(this.dateEditStop);
            this.layoutControlMain.Controls.Add(this.textEditSSnumbDays);
            this.layoutControlMain.Controls.Add(this.checkEditCyclic);
            this.layoutControlMain.Controls.Add(this.checkedListBoxControlApplyDays);
            this.layoutControlMain.Controls.Add(this.gridControl1);
            this.layoutControlMain.Controls.Add(this.simpleButtonClean);
            this.layoutControlMain.Controls.Add(this.simpleButtonCancel);
            this.layoutControlMain.Controls.Add(this.simpleButtonApply);
            this.layoutControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlMain.Name = "layoutControlMain";
            this.layoutControlMain.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem13,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem9,
            this.layoutControlItem4,
            this.emptySpaceItem1});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem2,
            this.layoutControlItem8,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.emptySpaceItem3});
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            // 
            // lookUpEditSequencialSchedules
            // 
            this.lookUpEditSequencialSchedules.Name = "lookUpEditSequencialSchedules";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lookUpEditSequencialSchedules;
            this.layoutControlItem1.Name = "layoutControlItem1";
            // 
            // lookUpEditProfile
            // 
            this.lookUpEditProfile.Name = "lookUpEditProfile";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lookUpEditProfile;
            this.layoutControlItem2.Name = "layoutControlItem2";
            // 
            // comboBoxEditSeqStartNumber
            // 
            this.comboBoxEditSeqStartNumber.Name = "comboBoxEditSeqStartNumber";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.comboBoxEditSeqStartNumber;
            this.layoutControlItem13.Name = "layoutControlItem13";
            // 
            // dateEditSart
            // 
            this.dateEditSart.Name = "dateEditSart";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dateEditSart;
            this.layoutControlItem5.Name = "layoutControlItem5";
            // 
            // dateEditStop
            // 
            this.dateEditStop.Name = "dateEditStop";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.dateEditStop;
            this.layoutControlItem6.Name = "layoutControlItem6";
            // 
            // textEditSSnumbDays
            // 
            this.textEditSSnumbDays.Name = "textEditSSnumbDays";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.textEditSSnumbDays;
            this.layoutControlItem7.Name = "layoutControlItem7";
            // 
            // checkEditCyclic
            // 
            this.checkEditCyclic.Name = "checkEditCyclic";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkEditCyclic;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.TextVisible = false;
            // 
            // checkedListBoxControlApplyDays
            // 
            this.checkedListBoxControlApplyDays.Name = "checkedListBoxControlApplyDays";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.checkedListBoxControlApplyDays;
            this.layoutControlItem4.Name = "layoutControlItem4";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            // 
            // gridControl1
            // 
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeEdit1});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnId,
            this.gridColumnIdSchedule,
            this.gridColumnScheduleName,
            this.gridColumnMinWorkHours,
            this.gridColumnEntryHour,
            this.gridColumnExitHour});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridColumnId
            // 
            this.gridColumnId.FieldName = "Id";
            this.gridColumnId.Name = "gridColumnId";
            // 
            // gridColumnIdSchedule
            // 
            this.gridColumnIdSchedule.FieldName = "IdSchedule";
            this.gridColumnIdSchedule.Name = "gridColumnIdSchedule";
            // 
            // gridColumnScheduleName
            // 
            this.gridColumnScheduleName.FieldName = "ScheduleDescription";
            this.gridColumnScheduleName.Name = "gridColumnScheduleName";
            this.gridColumnScheduleName.Visible = true;
            // 
            // gridColumnMinWorkHours
            // 
            this.gridColumnMinWorkHours.FieldName = "MinWorkHours";
            this.gridColumnMinWorkHours.Name = "gridColumnMinWorkHours";
            this.gridColumnMinWorkHours.Visible = true;
            // 
            // gridColumnEntryHour
            // 
            this.gridColumnEntryHour.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnEntryHour.FieldName = "EntryHour";
            this.gridColumnEntryHour.Name = "gridColumnEntryHour";
            this.gridColumnEntryHour.Visible = true;
            // 
            // gridColumnExitHour
            // 
            this.gridColumnExitHour.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnExitHour.FieldName = "ExitHour";
            this.gridColumnExitHour.Name = "gridColumnExitHour";
            this.gridColumnExitHour.Visible = true;
            // 
            // repositoryItemTimeEdit1
            // 
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gridControl1;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            // 
            // simpleButtonClean
            // 
            this.simpleButtonClean.Name = "simpleButtonClean";
            this.simpleButtonClean.Click += new System.EventHandler(this.simpleButtonClean_Click);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.simpleButtonClean;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.TextVisible = false;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.simpleButtonCancel;
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.TextVisible = false;
            // 
            // simpleButtonApply
            // 
            this.simpleButtonApply.Name = "simpleButtonApply";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.simpleButtonApply;
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            // 
            // SequencialWorkPlaneApply
            // 
            this.Controls.Add(this.groupControlMain);
            this.Name = "SequencialWorkPlaneApply";
            this.Size = new System.Drawing.Size(900, 600);
            this.Resize += new System.EventHandler(this.SequencialWorkPlaneApply_Resize);
            this.layoutControlMain.ResumeLayout(false);
            this.groupControlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
