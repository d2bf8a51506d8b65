// Stand-in for DevExpress.XtraGrid.Columns (DevExpress WinForms): the columns of a grid view. Each
// visible column becomes a DataGridView column bound to its FieldName; a change to a column
// rebuilds the grid's columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private string fieldName = "";
        private string caption;
        private bool visible;
        private int visibleIndex = -1;
        private int width;
        private RepositoryItem columnEdit;
        private UnboundColumnType unboundType;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn(Changed);
        }

        public string Name { get; set; } = "";
        internal ColumnView View { get; set; }

        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }

        /// <summary>The header text; the field name when none is set.</summary>
        public string Caption { get => caption ?? ""; set { caption = value; Changed(); } }

        /// <summary>Shown in the grid; setting it true puts the column after the visible ones.</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                if (value && visibleIndex < 0) visibleIndex = View == null ? 0 : View.Columns.Count(c => c.visible && c != this);
                if (!value) visibleIndex = -1;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                visibleIndex = value;
                visible = value >= 0;
                Changed();
            }
        }

        public int Width { get => width; set { width = value; Changed(); } }

        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(); } }

        public UnboundColumnType UnboundType { get => unboundType; set { unboundType = value; Changed(); } }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; }

        public string GetCaption() => string.IsNullOrEmpty(caption) ? FieldName : caption;

        private void Changed() => View?.OnColumnChanged(this);

        public override string ToString() => GetCaption();
    }

    public class OptionsColumn
    {
        private readonly Action changed;
        private bool allowEdit = true;
        private bool readOnly;

        internal OptionsColumn(Action changed) { this.changed = changed; }

        public bool AllowEdit { get => allowEdit; set { allowEdit = value; changed(); } }
        public bool ReadOnly { get => readOnly; set { readOnly = value; changed(); } }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private readonly ColumnView view;

        internal GridColumnCollection(ColumnView view) { this.view = view; }

        public GridColumn this[int index] => (GridColumn)List[index];

        /// <summary>The column with this field name.</summary>
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

        public GridColumn Add(GridColumn column) { List.Add(column); return column; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) List.Add(c); }
        public bool Contains(GridColumn column) => List.Contains(column);
        internal GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));

        protected override void OnInsertComplete(int index, object value)
        {
            ((GridColumn)value).View = view;
            view.OnColumnChanged(null);
        }

        protected override void OnClear()
        {
            foreach (GridColumn c in List) c.View = null;
        }

        protected override void OnClearComplete() => view.OnColumnChanged(null);

        public new IEnumerator<GridColumn> GetEnumerator() => InnerList.Cast<GridColumn>().GetEnumerator();
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The visible columns of a view, in display order.</summary>
    public class GridColumnReadOnlyCollection : ReadOnlyCollectionBase, IEnumerable<GridColumn>
    {
        internal GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) { foreach (var c in columns) InnerList.Add(c); }
        public GridColumn this[int index] => (GridColumn)InnerList[index];
        public new IEnumerator<GridColumn> GetEnumerator() => InnerList.Cast<GridColumn>().GetEnumerator();
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() => GetEnumerator();
    }
}
