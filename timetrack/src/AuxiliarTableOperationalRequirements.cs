/*
 * Lets the user keep a list of operational requirement records in a grid backed by the public
 * bindingList. New appends a row stamped with the current time and the user id, then opens it for
 * editing. Save stops if any row has no requirement type; otherwise it sends every row to the
 * service and then calls bindOperationalRequirementsTable(true). Delete removes the selected rows
 * and asks the service to delete each record that has left the list. setFormMainReference has to
 * run before the buttons are used, because the handlers reach the credentials, the service
 * container and the shared changedSinceLastSave flag through main.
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
    /// Summary description for AuxiliarTableOperationalRequirements.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class AuxiliarTableOperationalRequirements : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Assigned only by setFormMainReference.
        /// </summary>
        FormMain main;       
        /// <summary>
        /// Not created in this class, so the owner must assign it before New, Save or Delete is
        /// used; Delete relies on grid deletions showing up in this list.
        /// </summary>
        public BindingList<OperationalRequirementDto> bindingList;        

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

        public AuxiliarTableOperationalRequirements()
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
            // Only AddedHour and AddedUser are set here; the user fills in the remaining fields in
            // the grid.
            var item = new global::track.domain.Entities.OperationalRequirementDto();

            item.AddedHour = DateTime.Now;
            item.AddedUser = main.credentials.userId;

            bindingList.Add(item);
            // RowCount - 1 is the last row handle; with two existing rows RowCount becomes 3 and
            // handle 2 gets focus and an open editor.
            gridView1.FocusedRowHandle = gridView1.RowCount - 1;
            gridView1.FocusedColumn = gridView1.VisibleColumns[0];
            gridView1.ShowEditor();
            
            gridView1.UpdateCurrentRow();
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Writes the focused row's edits back to its record so the checks below see current
            // values.
            gridView1.UpdateCurrentRow();

            // Validation runs before any save, so one row with a null requirement type blocks
            // saving for every row.
            foreach (var item in bindingList)
                if (item.personnelOperationalRequirementTypeId == null)

                {
                    Messages messages = new Messages();
                    messages.FormMainLink = main;
                    messages.Text = Resources.ErrorMessage_SpecifyOperationalRequirementDescription;
                    messages.ShowDialog();
                    // Focus goes to the last row, whichever row failed the check; with three rows
                    // and the first one missing its type, handle 2 is opened.
                    gridView1.FocusedRowHandle = gridView1.RowCount - 1;
                    gridView1.FocusedColumn = gridView1.VisibleColumns[0];
                    gridView1.ShowEditor();
                    gridView1.UpdateCurrentRow();
                    return;
                };

            // Every row is sent, edited or not. If any row fails, changedSinceLastSave stays raised
            // after the loop.
            bool allSaved = true;
            foreach (var binding in bindingList)
            {
                if (!this.performOperationalRequirementTableSave(binding))
                    allSaved = false;
            }
            if (!allSaved)
                main.changedSinceLastSave = true;
            this.bindOperationalRequirementsTable(true);



        }

        private void btnDel_Click(object sender, System.EventArgs e)
        {
            // Any answer other than Yes leaves both the grid and the stored data as they were.
            var a = MessageBox.Show(Resources.QID02489, Resources.MessageBox_Info2, MessageBoxButtons.YesNo);
            if (a == DialogResult.Yes)
            {
                // Snapshot taken before deletion: with rows A, B, C and B selected, only B is
                // missing from bindingList afterwards, so only B is sent to the service.
                var previousList = bindingList.ToList();
                gridView1.DeleteSelectedRows();

                main.changedSinceLastSave = false;

                foreach (var binding in previousList)
                {

                    if (bindingList.Any(db => db.Equals(binding)) == false)
                    {
                        try
                        {
                            bool success = main.container.OperationalRequirementService.DeleteOperationalRequirement(binding);

                            if (success == true)
                                main.changedSinceLastSave = false;
                        }
                        catch (Exception ex)
                        {
                            // The exception is rethrown, so the loop stops, later removed records
                            // are not sent and the rebind below does not run.
                            Messages message = new Messages();
                            message.errorMsg.Show();
                            message.FormMainLink = main;
                            throw ex;
                        }

                    }
                }

                this.bindOperationalRequirementsTable(true);
            }
        }

        #region Clean Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; otherwise only the base cleanup
            // runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        
        private bool performOperationalRequirementTableSave(OperationalRequirementDto binding)
        {
            // The flag reflects this row alone, and each call overwrites the previous row's
            // result, which is why btnSave_Click tracks failures on its own.
            bool success = main.container.OperationalRequirementService.SaveOperationalRequirement(binding);
            
            
            if (success == true)
                main.changedSinceLastSave = false;
            else
                main.changedSinceLastSave = true;

            return success;
        }

        #endregion

    }
}
