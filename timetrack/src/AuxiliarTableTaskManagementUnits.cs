/*
 * Grid editor for a bound list of TaskManagementUnitDto rows, backed by the unit service held on
 * FormMain. setFormMainReference must run before any button is used, because every handler
 * dereferences main. The Save handler copies each row, checks that it has a name, then creates or
 * edits it and commits one row at a time. The Close handler deletes the current unit after
 * refusing active units and asking for confirmation, then stores an undo snapshot of the rows that
 * remain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using track.domain.Entities;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class AuxiliarTableTaskManagementUnits : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Null until setFormMainReference runs. InitializeLanguageResource skips its work while
        /// this is null.
        /// </summary>
        private FormMain main;
        /// <summary>
        /// Assigned from outside. The New handler adds here and then moves
        /// main.bindingSourceUnidadeGestao to its last item, so focus lands on the new row only if
        /// that source shows this same list.
        /// </summary>
        public BindingList<TaskManagementUnitDto> bindingList;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        public AuxiliarTableTaskManagementUnits()
        {
            InitializeComponent();
            InitializeLanguageResource();
        }

       public void InitializeLanguageResource()
       {
           // The constructor calls this before main is set, so it returns at once there and the
           // label keeps its designer text until it is called again after setFormMainReference.
           if (main == null)
               return;
           layoutControlItem1.Text = main.Resource.GetString("name");
       }

        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
        }

        private void simpleButtonNew_Click(object sender, EventArgs e)
        {
            // The new row is saved only when Save is pressed. If its Id is still Guid.Empty at
            // that point, Save sends it to create.
            bindingList.Add(new TaskManagementUnitDto());
            main.bindingSourceUnidadeGestao.MoveLast();
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            foreach (TaskManagementUnitDto binding in bindingList)
            {
                // The JSON round trip produces a separate object, so the Id assigned in
                // EditsOnTaskManagementUnits lands on this copy and not on the item in
                // bindingList.
                var bd = JsonConvert.SerializeObject(binding);
                var db = JsonConvert.DeserializeObject<TaskManagementUnitDto>(bd);
                var b = true;

                // A null or empty Name fails. Each failing row shows its own alert, and the loop
                // goes on to the next row.
                if (String.IsNullOrEmpty(db.Name))
                {
                    b = false;
                }
                if (b)
                {
                    EditsOnTaskManagementUnits(db);
                }
                else
                {
                    // AlertControl measures AutoFormDelay in milliseconds, so each alert closes
                    // after one second.
                    main.main.alertControlMessage.AutoFormDelay = 1000;
                    main.main.alertControlMessage.Show(this.FindForm(), main.Resource.GetString("dataValidate"), main.Resource.GetString("dataValidate") + Environment.NewLine + main.Resource.GetString("nameIsRequired") + Environment.NewLine );
                }
            }
        }

        /// <summary>
        /// Always returns true, and the Save handler ignores the result.
        /// </summary>
        private bool EditsOnTaskManagementUnits(TaskManagementUnitDto entity)
        {
            // A unit not stored yet is created, a stored one edited; the change is committed at once.
            if (entity.Id != Guid.Empty && main.unitTaskManagementBLL.Exists(entity.Id))
            {
                main.unitTaskManagementBLL.edit(entity);
            }
            else
            {
                // create receives a fresh Guid, and its return value becomes the entity's Id.
                entity.Id = main.unitTaskManagementBLL.create(entity, Guid.NewGuid());
            }
            // Commits after every entity, so saving three valid rows commits three times.
            main.unitTaskManagementBLL.Save();
            return true;
        }
        /// <summary>
        /// Despite its name, this handler deletes the current unit. The first block refuses active
        /// units before any prompt appears.
        /// </summary>
        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            if (main.bindingSourceUnidadeGestao.Current != null)
            {
                // Formatting the Guid and parsing it back yields the same Guid.
                Guid g = Guid.Parse(((TaskManagementUnitDto)main.bindingSourceUnidadeGestao.Current).Id.ToString());
               
                // temp is null when the current item has no match by Id in bindingList.
                var temp = bindingList.FirstOrDefault(c =>c.Id==g);


                if (temp.IsActive == true)
                {
                    XtraMessageBox.Show(main.Resource.GetString("notPossibleToEliminateUnitTaskManagement"), main.Resource.GetString("warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
           

            if (main.bindingSourceUnidadeGestao.Current != null && XtraMessageBox.Show(main.Resource.GetString("deleteEmployeeUnitTaskManagement"), main.Resource.GetString("prompt"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {

                Guid g = Guid.Parse(((TaskManagementUnitDto)main.bindingSourceUnidadeGestao.Current).Id.ToString());

                // The delete is committed to the store before the row leaves the list.
                main.unitTaskManagementBLL.Delete(g);
                main.unitTaskManagementBLL.Save();

                bindingList.Remove(bindingList.FirstOrDefault(c => c.Id == g));

                // The snapshot is taken after the removal, so it holds only the remaining rows.
                DataPersistence.AddUndo("TaskManagementUnit","Update",JsonConvert.SerializeObject(bindingList));

                main.bindingSourceUnidadeGestao.RemoveCurrent();
            }
        }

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
