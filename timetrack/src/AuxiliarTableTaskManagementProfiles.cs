/*
 * Manages task management profiles in a grid whose rows come from the public bindingList. New adds
 * a row with the creation time and the current user id, then opens the editor on it. Save requires
 * a non-empty taskProfileDescription on every row before any row goes to the service, then calls
 * bindTaskManagementProfileTable(true). Delete confirms, removes the selected grid rows and
 * deletes in the store each record no longer in the list. setFormMainReference must come first,
 * since the handlers reach the user, the service container and the changedSinceLastSave flag
 * through main.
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
    /// Summary description for AuxiliarTableTaskManagementProfiles.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class AuxiliarTableTaskManagementProfiles : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Set through setFormMainReference.
        /// </summary>
        FormMain main;
       
        /// <summary>
        /// Supplied by the owner; this class adds to it and reads it, but never creates it.
        /// </summary>
        public BindingList<TaskManagementProfileDto> bindingList;        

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

        public AuxiliarTableTaskManagementProfiles()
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
            // Only the audit fields are filled in here; the profile description comes from the
            // grid editor.
            var item = new global::track.domain.Entities.TaskManagementProfileDto();

            item.AddedHour = DateTime.Now;
            item.AddedUser = main.credentials.userId;

            bindingList.Add(item);
            // Focuses the last handle, which is the appended row; with no rows before the add,
            // RowCount is 1 and handle 0 is used.
            gridView1.FocusedRowHandle = gridView1.RowCount - 1;
            gridView1.FocusedColumn = gridView1.VisibleColumns[0];
            gridView1.ShowEditor();
            
            gridView1.UpdateCurrentRow();
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Writes the focused row's edits back to its record so a description typed just before
            // Save is checked.
            gridView1.UpdateCurrentRow();

            // An empty string fails the check, but a null description does not; one failing row
            // cancels the whole save.
            foreach (var item in bindingList)
                if (item.taskProfileDescription == "")

                {
                    Messages messages = new Messages();
                    messages.FormMainLink = main;
                    messages.Text = Resources.MessageBox_Text_TaskProfile_Name_Warning;
                    messages.ShowDialog();
                    // Focus moves to the last row even when an earlier row failed the check.
                    gridView1.FocusedRowHandle = gridView1.RowCount - 1;
                    gridView1.FocusedColumn = gridView1.VisibleColumns[0];
                    gridView1.ShowEditor();
                    gridView1.UpdateCurrentRow();
                    return;
                };

            // Each row is saved separately, edited or not. changedSinceLastSave stays set if any
            // row failed to save.
            bool allSaved = true;
            foreach (var binding in bindingList)
            {
                if (!this.performTaskManagementProfileTableSave(binding))
                    allSaved = false;
            }
            if (!allSaved)
                main.changedSinceLastSave = true;
            this.bindTaskManagementProfileTable(true);



        }

        private void btnDel_Click(object sender, System.EventArgs e)
        {
            // Nothing is removed unless the user answers Yes.
            var a = MessageBox.Show(Resources.QID02489, Resources.MessageBox_Info2, MessageBoxButtons.YesNo);
            if (a == DialogResult.Yes)
            {
                // The list is copied before DeleteSelectedRows; comparing the copy with the live
                // list by Equals finds the records that were removed.
                var previousList = bindingList.ToList();
                gridView1.DeleteSelectedRows();

                main.changedSinceLastSave = false;

                foreach (var binding in previousList)
                {

                    if (bindingList.Any(db => db.Equals(binding)) == false)
                    {
                        try
                        {
                            bool success = main.container.TaskManagementProfileService.DeleteTaskManagementProfile(binding);

                            if (success == true)
                                main.changedSinceLastSave = false;
                        }
                        catch (Exception ex)
                        {
                            // After the message the exception is rethrown, ending the loop so no
                            // later deletes or the rebind run.
                            Messages message = new Messages();
                            message.errorMsg.Show();
                            message.FormMainLink = main;
                            throw ex;
                        }

                    }
                }

                this.bindTaskManagementProfileTable(true);
            }
        }

        #region Clean Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when called with disposing true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        
        private bool performTaskManagementProfileTableSave(TaskManagementProfileDto binding)
        {
            // The flag set here covers only this row and is overwritten by the next row, so
            // btnSave_Click raises it again afterwards if any row failed.
            bool success = main.container.TaskManagementProfileService.SaveTaskManagementProfile(binding);
            
            
            if (success == true)
                main.changedSinceLastSave = false;
            else
                main.changedSinceLastSave = true;

            return success;
        }

        #endregion

    }
}
