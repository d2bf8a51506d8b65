using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using track.domain.Entities;

namespace time.track.Construction
{
    /// <summary>The reasons list's own members: its data, selection, delete, export and the send screen.</summary>
    public partial class ShowReasons
    {
        private ToolBase GetToolBaseMain() => main.getToolBaseMain();

        private Facade GetFacade() => main.getFacade();

        /// <summary>Fills the grid with the stored reasons, by name.</summary>
        public void LoadReasons()
        {
            gridControlSearch.DataSource = GetFacade().getReasonFacade().GetAll();
            gridViewReasons.RefreshData();
        }

        /// <summary>Rows are picked whole, several at a time (delete, send, export).</summary>
        private void EnableRowSelectionTracking(ref GridView view)
        {
            view.OptionsBehavior.Editable = false;
            view.GridControl.MultiSelect = true;
            view.GridControl.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>Focuses the row and makes it the only selected one.</summary>
        private void HandleRowSelecion(int rowHandle, GridView view)
        {
            view.GridControl.ClearSelection();
            view.FocusedRowHandle = rowHandle;
            view.GridControl.Rows[rowHandle].Selected = true;
        }

        /// <summary>Delete only works on a reason, so it follows whether a row is focused.</summary>
        private void gridViewReasons_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            simpleButtonDelete.Enabled = e.FocusedRowHandle >= 0;
        }

        /// <summary>The name column's footer shows how many reasons there are.</summary>
        private void gridViewReasons_CustomDrawFooterCell(object sender, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs e)
        {
            if (e.Column == gridColumnName && e.Graphics != null)
            {
                e.Graphics.DrawString(gridViewReasons.RowCount.ToString(), Font, System.Drawing.Brushes.Black, e.Bounds);
                e.Handled = true;
            }
        }

        private void SimpleButtonSendReasons_Click(object sender, EventArgs e)
        {
            main.OpenSendReasons();
        }

        /// <summary>After a confirmation, deletes the selected reasons and lists the rest.</summary>
        private void SendDeleteReasons()
        {
            List<ReasonDto> selected = GetSelectedReasons();
            if (selected.Count == 0)
            {
                return;
            }
            if (XtraMessageBox.Show(Messages.CONFIRM_DELETE, Messages.TEXT_INFORMATION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            foreach (ReasonDto reason in selected)
            {
                GetFacade().getReasonFacade().Delete(reason.IdReasons);
            }
            LoadReasons();
        }

        /// <summary>Writes the listed reasons (the visible columns, captions first) to a CSV file the user picks.</summary>
        private void ExportToFile()
        {
            using (var dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = groupControlSearch.Text + ".csv" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                var columns = gridViewReasons.VisibleColumns.ToList();
                var text = new StringBuilder();
                text.AppendLine(string.Join(";", columns.Select(c => c.Caption)));
                for (int row = 0; row < gridViewReasons.RowCount; row++)
                {
                    text.AppendLine(string.Join(";", columns.Select(c => Convert.ToString(gridViewReasons.GetRowCellValue(row, c)))));
                }
                File.WriteAllText(dialog.FileName, text.ToString(), Encoding.UTF8);
            }
        }
    }
}
