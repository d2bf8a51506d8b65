/*
 * Lists the PHC extra-hour types in a grid and exports them to Excel. Refresh overrides the
 * control's own Refresh, so it also runs whenever that method is called on this control. It loads
 * the types from the connector, stores them sorted by Id descending, and binds a copy sorted by
 * Description only when the owning control's filterType is the employee entity code. The export
 * reads the stored list rather than the grid, so its rows follow Id order and appear even when the
 * grid was left unbound.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using track.resources;
using track.domain.Entities;

namespace time.track
{
    [ToolboxItem(false)]
    public partial class PhcTypeExtraHours : XtraUserControl
    {
        /// <summary>
        /// Owning control. Refresh reads its filterType and Close selects it, so it must be set
        /// through SetPatternFormReference before either runs. A null owner makes Refresh fail
        /// inside its try block and show the error box.
        /// </summary>
        Integration_PHC patternForm;
        /// <summary>
        /// Null until Refresh has loaded once. Export treats it as empty before that.
        /// </summary>
        List<TypeExtraHourDto> alltypeExtraHours = null;
        private readonly FormMain main = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFactor;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        public PhcTypeExtraHours(FormMain main)
        {
            InitializeComponent();
            this.main = main;
            InitializeLanguageResource();
        }

        public override void Refresh()
        {
            // The wait cursor is set back to the arrow in finally, so this happens on error too.
            // Example: types with Ids 1, 2 and 3 are stored as 3, 2, 1, while the grid shows them
            // in alphabetical order of Description.
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                alltypeExtraHours = EmployeesConnector.Queries.PhcGetTypeExtraHours().OrderByDescending(x => x.Id)?.ToList();

                // With any other filterType, the grid keeps its previous data source while the
                // stored list is still replaced.
                if (patternForm.filterType == (int)EnumCommonCodes.DataTableEntityRelationID.eDataEmployee)
                {

                    // Clearing the data source first makes the grid rebind to the new list.
                    gridControl1.DataSource = null;
                    gridControl1.DataSource = alltypeExtraHours.OrderBy(x => x.Description).ToList();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(Language.msgErro + "\n\n" + ex.Message, Language.cmnCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }

        public void SetPatternFormReference(Integration_PHC control)
        {
            patternForm = control;
        }

        /// <summary>
        /// Assigns the group title, export label, refresh button text and grid column captions from
        /// the Language resources.
        /// </summary>
        public void InitializeLanguageResource()
        {
            layoutControlGroup1.Text = Language.cmnTypesOfExtraHours;
            layoutControlItem2.Text = Language.cmnExportToExcel;

            gridColumnId.Caption = Language.cmnId;
            gridColumnCode.Caption = Language.cmnCode;
            gridColumnDescription.Caption = Language.cmnDescription;
            gridColumnFactor.Caption = Language.cmnFactor;
            simpleButtonRefresh.Text = Language.cmnRefresh;
        }

        private void simpleButtonRefresh_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            DataTable dataTable = new DataTable();
            // The columns are untyped, so code, description and factor are stored as strings in
            // the export.
            dataTable.Columns.Add(Language.cmnCode);
            dataTable.Columns.Add(Language.cmnDescription);
            dataTable.Columns.Add(Language.cmnFactor);

            foreach (TypeExtraHourDto dto in alltypeExtraHours ?? new List<TypeExtraHourDto>())
            {
                dataTable.Rows.Add(dto.Code, dto.Description, dto.Factor);
            }

            var fac = new ExportExcelFactory();
            // Uses the types title and the factory's default values for its remaining parameters.
            fac.Create(Language.cmnTypesOfExtraHours, dataTable);
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            // Hands focus back to the owning control.
            patternForm.Select();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container, then the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
