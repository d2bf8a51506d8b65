/*
 * Edits the skill list in a grid bound to the public bindingList, with New, Save and Delete
 * buttons. New appends a record carrying the current time and the current user id, then focuses
 * it. Save blocks on any row whose skillDescription is the empty string; otherwise it calls the
 * skill service for each row and then bindSkillTable(true). Delete compares the list before and
 * after removing the selected grid rows and sends each missing record to the service. All of this
 * goes through main, which setFormMainReference must set first; main also holds the
 * changedSinceLastSave flag that the saves and deletes update.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// Summary description for AuxiliarTableSkills.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class AuxiliarTableSkills : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Filled in by setFormMainReference.
        /// </summary>
        FormMain main;
       
        /// <summary>
        /// The owner assigns this list; Delete finds removed records by how this list changes after
        /// the grid deletes rows.
        /// </summary>
        public BindingList<SkillDto> bindingList;        

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButtonSave;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private SimpleButton simpleButtonClose;
        private LayoutControlItem layoutControlItem3;
        private SimpleButton simpleButtonDel;
        private LayoutControlItem layoutControlItem4;

        public AuxiliarTableSkills()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public void InitializeLanguageResource()
        {
           
        }

        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
        }
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            // The description and other fields are left for the user to enter in the grid.
            var item = new global::track.domain.Entities.SkillDto();

            item.AddedHour = DateTime.Now;
            item.AddedUser = main.credentials.userId;

            bindingList.Add(item);
            // With four rows before the add, RowCount is 5 and handle 4, the new row, is focused.
            gridView1.FocusedRowHandle = gridView1.RowCount - 1;
            gridView1.FocusedColumn = gridView1.VisibleColumns[0];
            gridView1.ShowEditor();
            
            gridView1.UpdateCurrentRow();
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Writes the focused row's edits back to its record before validation reads
            // skillDescription.
            gridView1.UpdateCurrentRow();

            // Only an exactly empty description stops the save; a null description passes this
            // check.
            foreach (var item in bindingList)
                if (item.skillDescription == "")

                {
                    Messages messages = new Messages();
                    messages.FormMainLink = main;
                    messages.Text = Resources.MessageBox_Text_Skill_Name_Warning;
                    messages.ShowDialog();
                    // Whichever row failed, the last row is the one focused and put into edit
                    // mode.
                    gridView1.FocusedRowHandle = gridView1.RowCount - 1;
                    gridView1.FocusedColumn = gridView1.VisibleColumns[0];
                    gridView1.ShowEditor();
                    gridView1.UpdateCurrentRow();
                    return;
                };

            // All rows are sent, changed or not. Any failed row leaves the flag set, whatever
            // later rows return.
            bool allSaved = true;
            foreach (var binding in bindingList)
            {
                if (!this.performSkillTableSave(binding))
                    allSaved = false;
            }
            if (!allSaved)
                main.changedSinceLastSave = true;
            this.bindSkillTable(true);



        }

        private void btnDel_Click(object sender, System.EventArgs e)
        {
            // Deletion goes ahead only when the user confirms with Yes.
            var a = MessageBox.Show(Resources.QID02489, Resources.MessageBox_Info2, MessageBoxButtons.YesNo);
            if (a == DialogResult.Yes)
            {
                // A record counts as deleted when no item still in bindingList equals it after
                // DeleteSelectedRows.
                var previousList = bindingList.ToList();
                gridView1.DeleteSelectedRows();

                main.changedSinceLastSave = false;

                foreach (var binding in previousList)
                {

                    if (bindingList.Any(db => db.Equals(binding)) == false)
                    {
                        try
                        {
                            bool success = main.container.SkillService.DeleteSkill(binding);

                            if (success == true)
                                main.changedSinceLastSave = false;
                        }
                        catch (Exception ex)
                        {
                            // Rethrowing ends the loop at the first failed delete, so records
                            // after it are not deleted and bindSkillTable is not called.
                            Messages message = new Messages();
                            message.errorMsg.Show();
                            message.FormMainLink = main;
                            throw ex;
                        }

                    }
                }

                this.bindSkillTable(true);
            }
        }

        #region Clean Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        
        private bool performSkillTableSave(SkillDto binding)
        {
            // Each call overwrites changedSinceLastSave with this row's result alone, so
            // btnSave_Click sets it again afterwards if any earlier row failed.
            bool success = main.container.SkillService.SaveSkill(binding);
            
            
            if (success == true)
                main.changedSinceLastSave = false;
            else
                main.changedSinceLastSave = true;

            return success;
        }

        #endregion

    }
}
