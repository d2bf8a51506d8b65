/*
 * Grid editor for TypeExtraHourDto rows, following the same flow as the task management unit
 * editor but using typeExtraHourBLL. New rows get a fresh Guid immediately, so Save validates only
 * that the Id is not Guid.Empty. EditsOnTypeExtraHour then creates the row when the store lacks
 * that Id, or edits it otherwise. Each saved row is committed and followed by an undo snapshot of
 * the whole list. Deletion is refused while any parameters reference the current type.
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
    public partial class AuxiliarTableTypeExtraHour : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Null until setFormMainReference runs. The handlers dereference it without checking.
        /// </summary>
        private FormMain main;
        public BindingList<TypeExtraHourDto> bindingTypeExtraHour;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumndescription;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnfactor;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnnumberHours;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNew;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStartTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIsByPeriod;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;

        public AuxiliarTableTypeExtraHour()
        {
            InitializeComponent();
            InitializeLanguageResource();
        }

       /// <summary>
       /// Called from the constructor while main is still null, so it has no effect until it is
       /// called again after the reference is set.
       /// </summary>
       public void InitializeLanguageResource()
       {
           if (main == null)
               return;
           layoutControlItem1.Text = main.Resource.GetString("id");
       }

        public void setFormMainReference(FormMain fm)
        {
            this.main = fm;
        }

        private void simpleButtonNew_Click(object sender, EventArgs e)
        {
            // Because the Id is set here, this same Guid is the one later passed to create, since
            // Exists will not find it in the store.
            bindingTypeExtraHour.Add(new TypeExtraHourDto { Id = Guid.NewGuid() });
            main.bindingSourceTypeExtraHour.MoveLast();
        }

        /// <summary>
        /// Walks every row. A row with an empty Id raises one alert per row and is skipped
        /// without stopping the loop.
        /// </summary>
        private void simpleButtonSave_Click(object sender, EventArgs e)
        {

            foreach (TypeExtraHourDto binding in bindingTypeExtraHour)
            {
                // A JSON copy of the row. Ids assigned during create land on this copy, not on the
                // bound item.
                var bd = JsonConvert.SerializeObject(binding);
                var db = JsonConvert.DeserializeObject<TypeExtraHourDto>(bd);
                var b = true;
                
                if (db.Id == Guid.Empty)
                {
                    b = false;
                }
                if (b)
                {
                    EditsOnTypeExtraHour(db);
                    // Focus moves to the row whose Id column matches, so after the loop it rests
                    // on the last row that was saved.
                    gridView1.FocusedRowHandle = gridView1.LocateByValue(Convert.ToString("Id"), db.Id);
                }
                else
                {
                    main.main.alertControlMessage.AutoFormDelay = 1000;
                    main.main.alertControlMessage.Show(this.FindForm(), main.Resource.GetString("dataValidate"), main.Resource.GetString("dataValidate") + Environment.NewLine + main.Resource.GetString("codeIsAlreadyUse") + Environment.NewLine );
                }
            }
        }

        /// <summary>
        /// Chooses among three paths: create with the row's own Id, edit, or create with a fresh
        /// Guid.
        /// </summary>
        private void EditsOnTypeExtraHour(TypeExtraHourDto entity)
        {
            Guid g = default(Guid);

            // A Guid's ToString is never null or empty, and TryParse always reads it back, so the
            // branch depends only on g being non-empty. For example, Guid.Empty parses back to
            // Guid.Empty and takes the else branch.
            if (!String.IsNullOrEmpty(entity.Id.ToString()) && Guid.TryParse((entity.Id.ToString()), out g) && g != default(Guid))
            {
                // A non-empty Id unknown to the store, such as one assigned by the New button, is
                // created under that same Id.
                if (!main.typeExtraHourBLL.Exists(g))
                {
                    var id = main.typeExtraHourBLL.create(entity, g);
                    entity.Id = id;
                }
                else
                {
                    main.typeExtraHourBLL.edit(entity);
                }
            }
            else
            {
                // A Guid.Empty Id is replaced by a fresh Guid, which is returned by create.
                var id = main.typeExtraHourBLL.create(entity, Guid.NewGuid());
                entity.Id = id;

            }

            main.typeExtraHourBLL.Save();
            // Runs once per saved row, so saving four rows pushes four snapshots of the full list.
            DataPersistence.AddUndo("TypeExtraHour","Update",JsonConvert.SerializeObject(bindingTypeExtraHour));
        }
        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            if (main.bindingSourceTypeExtraHour.Current != null)
            {
                Guid g = ((TypeExtraHourDto)main.bindingSourceTypeExtraHour.Current).Id;
                // Checked before the confirmation prompt, so a referenced type is refused without
                // asking.
                if (main.parametersBLL.IfExistsTypeExtraHoursParameters(g))
                {
                    XtraMessageBox.Show("Não é possível eliminar este tipo de hora extra, por estar atribuido em alguns parâmetros", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Current is tested again because this condition stands on its own, apart from the
            // first block.
            if (main.bindingSourceTypeExtraHour.Current != null && XtraMessageBox.Show(main.Resource.GetString("deleteErrorCorrection"), main.Resource.GetString("prompt"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Guid g = ((TypeExtraHourDto)main.bindingSourceTypeExtraHour.Current).Id;

                // Delete and commit both happen before the list and the binding source are
                // updated.
                main.typeExtraHourBLL.Delete(g);

                main.typeExtraHourBLL.Save();
                bindingTypeExtraHour.Remove(bindingTypeExtraHour.FirstOrDefault(c => c.Id == g));
                // The snapshot comes after the removal and holds the remaining rows.
                DataPersistence.AddUndo("TypeExtraHour","Update",JsonConvert.SerializeObject(bindingTypeExtraHour));
                main.bindingSourceTypeExtraHour.RemoveCurrent();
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
