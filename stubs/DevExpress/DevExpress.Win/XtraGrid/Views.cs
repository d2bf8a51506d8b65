// Stand-in for the DevExpress.XtraGrid views (DevExpress WinForms): BaseView, ColumnView and GridView
// over the GridControl's DataGridView. A row handle is the DataGridView row index; row values come
// from the bound items through their property descriptors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class BaseView : Component
    {
        private GridControl gridControl;

        public string Name { get; set; } = "";
        public object Tag { get; set; }

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                if (value != null && value.MainView == null) value.MainView = this;
            }
        }

        /// <summary>Raised with the mouse position (DXMouseEventArgs) when the grid is double-clicked.</summary>
        public event EventHandler DoubleClick;

        internal void RaiseDoubleClick(DXMouseEventArgs e) => DoubleClick?.Invoke(this, e);

        public void RefreshData() => gridControl?.RefreshDataSource();
    }

    public class ColumnView : BaseView
    {
        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();

        internal bool IsEditable => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;

        /// <summary>The shown columns, in display order.</summary>
        public GridColumnReadOnlyCollection VisibleColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList());

        /// <summary>The rows of the data source as the grid lists them (a DataView for a DataTable).</summary>
        public object DataSource => GridControl?.DataSource == null ? null : ListBindingHelper.GetList(GridControl.DataSource);

        public int RowCount => GridControl?.Rows.Count ?? 0;

        public int SelectedRowsCount => GetSelectedRows().Length;

        public int FocusedRowHandle
        {
            get => GridControl?.CurrentCell?.RowIndex ?? GridControl.InvalidRowHandle;
            set
            {
                var grid = GridControl;
                if (grid == null || value < 0 || value >= grid.Rows.Count) return;
                var cell = grid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (cell == null) return;
                grid.CurrentCell = cell;
                grid.ClearSelection();
                grid.Rows[value].Selected = true;
            }
        }

        public GridColumn FocusedColumn
        {
            get => GridControl?.ColumnAt(GridControl.CurrentCell?.ColumnIndex ?? -1);
            set
            {
                var grid = GridControl;
                var column = value == null ? null : grid?.GridColumnFor(value);
                if (column != null && grid.CurrentCell != null) grid.CurrentCell = grid.Rows[grid.CurrentCell.RowIndex].Cells[column.Index];
            }
        }

        internal bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;

        /// <summary>
        /// Returns the list index unchanged. In DevExpress the row handle depends on the view's
        /// sorting, grouping and filtering, so the two can differ there.
        /// </summary>
        public int GetRowHandle(int listSourceRowIndex) => listSourceRowIndex;

        /// <summary>The bound item of a row (a DataRowView for a DataTable).</summary>
        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? GridControl.Rows[rowHandle].DataBoundItem : null;
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var column = Columns.ColumnByFieldName(fieldName);
            if (column != null && column.UnboundType != UnboundColumnType.Bound) return GetRowCellValue(rowHandle, column);
            return Field(GetRow(rowHandle), fieldName);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null) return null;
            if (column.UnboundType == UnboundColumnType.Bound) return Field(GetRow(rowHandle), column.FieldName);
            // For an unbound column, this returns the DataGridView cell's FormattedValue, which is
            // its display-formatted value. DevExpress returns the value itself, as supplied
            // through CustomUnboundColumnData.
            var cell = GridControl?.GridColumnFor(column);
            return cell == null || !IsValidRowHandle(rowHandle) ? null : GridControl.Rows[rowHandle].Cells[cell.Index].FormattedValue;
        }

        /// <summary>The selected rows; without a multi-row selection, the focused row.</summary>
        public int[] GetSelectedRows()
        {
            var grid = GridControl;
            if (grid == null) return new int[0];
            var rows = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
            if (rows.Length == 0 && grid.CurrentCell != null) rows = new[] { grid.CurrentCell.RowIndex };
            return rows;
        }

        /// <summary>The first row from the start whose field equals the value, or InvalidRowHandle.</summary>
        public int LocateByValue(string fieldName, object value) => LocateByValue(0, fieldName, value);

        public int LocateByValue(int startRowHandle, GridColumn column, object value) => column == null ? GridControl.InvalidRowHandle : LocateByValue(startRowHandle, column.FieldName, value);

        private int LocateByValue(int startRowHandle, string fieldName, object value)
        {
            for (var i = Math.Max(0, startRowHandle); i < RowCount; i++)
                if (ValuesEqual(GetRowCellValue(i, fieldName), value)) return i;
            return GridControl.InvalidRowHandle;
        }

        /// <summary>Removes the row from the data source.</summary>
        public void DeleteRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null) return;
            if (row is DataRowView view) view.Delete();
            else if (ListBindingHelper.GetList(GridControl.DataSource) is IList list && !list.IsReadOnly && !list.IsFixedSize) list.Remove(row);
            RefreshData();
        }

        public void DeleteSelectedRows()
        {
            var rows = GetSelectedRows().Select(GetRow).Where(r => r != null).ToList();
            foreach (var row in rows)
            {
                if (row is DataRowView view) view.Delete();
                else if (ListBindingHelper.GetList(GridControl.DataSource) is IList list && !list.IsReadOnly && !list.IsFixedSize) list.Remove(row);
            }
            RefreshData();
        }

        public bool UpdateCurrentRow() => GridControl == null || GridControl.EndEdit();

        public void ShowEditor() => GridControl?.BeginEdit(true);

        /// <summary>Makes a visible column for each field of the grid's data source.</summary>
        public void PopulateColumns() => PopulateColumns(GridControl?.DataSource);

        internal void PopulateColumns(object dataSource)
        {
            if (dataSource == null) return;
            GridControl?.BeginUpdate();
            try
            {
                Columns.Clear();
                var index = 0;
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(dataSource)))
                {
                    if (!OptionsBehavior.PopulateServiceColumns && IsServiceType(property.PropertyType)) continue;
                    Columns.Add(new GridColumn { FieldName = property.Name, Name = "col" + property.Name, VisibleIndex = index++ });
                }
            }
            finally { GridControl?.EndUpdate(); }
        }

        internal Type FieldType(GridColumn column)
        {
            if (GridControl?.DataSource == null) return null;
            var property = ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(GridControl.DataSource)).Find(column.FieldName, true);
            var type = property?.PropertyType;
            return type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
        }

        internal void OnColumnChanged(GridColumn column) => GridControl?.Bind();

        internal virtual void ApplyOptions(GridControl grid)
        {
            grid.ReadOnly = !IsEditable;
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event EventHandler ColumnFilterChanged;

        internal void RaiseFocusedRowChanged(int previous, int focused) => FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, focused));
        /// <summary>
        /// The action passed is always Refresh here. DevExpress reports Add or Remove when a single
        /// row's selection changes.
        /// </summary>
        internal void RaiseSelectionChanged(int controllerRow) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, controllerRow));
        internal void RaiseCustomUnboundColumnData(CustomColumnDataEventArgs e) => CustomUnboundColumnData?.Invoke(this, e);

        internal static object Field(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            if (row is DataRowView view) return view.Row.Table.Columns.Contains(fieldName) ? view[fieldName] : null;
            return TypeDescriptor.GetProperties(row).Find(fieldName, true)?.GetValue(row);
        }

        private static bool ValuesEqual(object a, object b)
        {
            if (a is DBNull) a = null;
            if (b is DBNull) b = null;
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            return string.Equals(a.ToString(), b.ToString(), StringComparison.Ordinal);
        }

        private static bool IsServiceType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]) || type == typeof(DateTimeOffset));
        }
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool PopulateServiceColumns { get; set; }

        public bool AutoSelectAllInEditor { get; set; } = true;
    }

    public class ColumnViewOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetAction, object row)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Value = value;
            IsGetData = isGetAction;
            Row = row;
        }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }

        public object Row { get; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    /// <summary>Stand-in for DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs: a grid part being painted.</summary>
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
        }
        public Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public class GridView : ColumnView
    {
        private int columnPanelRowHeight;

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewPrintAppearances AppearancePrint { get; } = new GridViewPrintAppearances();
        public string GroupPanelText { get; set; } = "";

        /// <summary>The header row height; 0 lets the grid size it.</summary>
        public int ColumnPanelRowHeight
        {
            get => columnPanelRowHeight;
            set
            {
                columnPanelRowHeight = value;
                if (GridControl != null && value > 0) GridControl.ColumnHeadersHeight = value;
            }
        }

        public void BestFitColumns() => GridControl?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        public void ExpandAllGroups() { }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo();
            if (GridControl == null) return info;
            var hit = GridControl.HitTest(point.X, point.Y);
            info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle;
            info.Column = GridControl.ColumnAt(hit.ColumnIndex);
            // Only RowCell, RowIndicator, Column and None come out here. DevExpress also reports
            // hits on other parts, such as the footer, the group panel and the empty area below
            // the rows.
            info.HitTest = hit.Type == DataGridViewHitTestType.Cell ? GridHitTest.RowCell
                : hit.Type == DataGridViewHitTestType.RowHeader ? GridHitTest.RowIndicator
                : hit.Type == DataGridViewHitTestType.ColumnHeader ? GridHitTest.Column
                : GridHitTest.None;
            return info;
        }

        /// <summary>The rows laid out on screen.</summary>
        public object GetViewInfo()
        {
            var info = new GridViewInfo();
            if (GridControl != null)
                foreach (DataGridViewRow row in GridControl.Rows)
                    if (row.Displayed) info.RowsInfo.Add(new GridRowInfo { RowHandle = row.Index });
            return info;
        }

        internal override void ApplyOptions(GridControl grid)
        {
            base.ApplyOptions(grid);
            grid.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            if (columnPanelRowHeight > 0) grid.ColumnHeadersHeight = columnPanelRowHeight;
        }

        public event RowCellStyleEventHandler RowCellStyle;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event FooterCellCustomDrawEventHandler CustomDrawFooterCell;
        public event EventHandler RowHeightChanged;

        internal void RaiseRowCellStyle(RowCellStyleEventArgs e) => RowCellStyle?.Invoke(this, e);
        internal void RaiseCustomDrawColumnHeader(ColumnHeaderCustomDrawEventArgs e) => CustomDrawColumnHeader?.Invoke(this, e);
        internal void RaiseRowHeightChanged() => RowHeightChanged?.Invoke(this, EventArgs.Empty);
    }

    public class GridOptionsView
    {
        public bool RowAutoHeight { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
    }

    public class GridViewPrintAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = new AppearanceObject { BackColor = Color.Empty, ForeColor = Color.Empty };
        }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, GridColumn column, Utils.Drawing.HeaderObjectInfoArgs info)
            : base(cache, info.Bounds, info.Appearance)
        {
            Column = column;
            Info = info;
        }
        public GridColumn Column { get; }
        public Utils.Drawing.HeaderObjectInfoArgs Info { get; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class FooterCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public FooterCellCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, int rowHandle, GridColumn column, Rectangle bounds, AppearanceObject appearance)
            : base(cache, bounds, appearance)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Row, RowCell, RowIndicator, Column, ColumnPanel, GroupPanel, Footer, EmptyRow }

    public class GridHitInfo
    {
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public GridHitTest HitTest { get; set; }
        public bool InRow => HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
    }

    public class GridViewInfo
    {
        public List<GridRowInfo> RowsInfo { get; } = new List<GridRowInfo>();
    }

    public class GridRowInfo
    {
        public int RowHandle { get; set; }
    }
}
