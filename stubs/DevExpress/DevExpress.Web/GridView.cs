// Stand-in for ASPxGridView of DevExpress.Web (DevExpress ASP.NET grid): a data-bound control that
// renders its columns (with none in its markup, a column per field of its DataSource) over its DataSource as an HTML table, with paging, command buttons (new,
// edit, delete, custom), row selection and an inline edit row, and raises the grid's row events
// with the DevExpress event args. Row values (and KeyFieldName) are kept in view state so keys and values are known
// on a post back even before the page binds again; so are the columns' captions. Its client object holds its JSProperties
// and row keys, for the markup's CustomButtonClick and EndCallback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Web.Data;

namespace DevExpress.Web
{
    /// <summary>
    /// Every grid command here, including the client object's PerformCallback, reaches
    /// RaisePostBackEvent as a full ASP.NET post back, whereas the DevExpress grid by default sends
    /// callbacks that redraw only the grid. Editing is always an inline row. Nothing sorts, filters
    /// or groups, so a visible index is simply a row's position in the bound list, while in
    /// DevExpress it follows the current sort and grouping.
    /// </summary>
    public enum GridViewRowType
    {
        Data,
        Group,
        Header,
        Footer,
        EmptyDataRow,
        InlineEdit,
        EditForm,
        EditingErrorRow,
        Filter,
        Preview,
        Detail,
        Title,
        PagerTop,
        PagerBottom
    }

    public enum GridViewSelectAllCheckBoxMode
    {
        None,
        Page,
        AllPages
    }

    public enum GridViewPagerMode
    {
        ShowPager,
        ShowAllRecords,
        EndlessPaging
    }

    public class GridColumnEditFormSettings
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
        public string Caption { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int ColumnSpan { get; set; }
    }

    public abstract class GridViewColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string ToolTip { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; } = -1;
        public Unit Width { get; set; }
        public ASPxGridView Grid { get; internal set; }
        public int Index => Grid == null ? -1 : Grid.Columns.IndexOf(this);

        internal virtual string HeaderText => Caption ?? Name ?? string.Empty;
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn()
        {
        }

        public GridViewDataColumn(string fieldName)
            : this(fieldName, null)
        {
        }

        public GridViewDataColumn(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public GridColumnEditFormSettings EditFormSettings { get; } = new GridColumnEditFormSettings();
        public string DisplayFormatString { get; set; }

        [TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate DataItemTemplate { get; set; }

        [TemplateContainer(typeof(GridViewEditItemTemplateContainer))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate EditItemTemplate { get; set; }

        internal override string HeaderText => Caption ?? FieldName ?? Name ?? string.Empty;

        internal virtual Control CreateEditor()
        {
            return new ASPxTextBox();
        }
    }

    public class GridViewDataTextColumn : GridViewDataColumn
    {
        public GridViewDataTextColumn()
        {
        }

        public GridViewDataTextColumn(string fieldName, string caption)
            : base(fieldName, caption)
        {
        }
    }

    public class GridViewDataCheckColumn : GridViewDataColumn
    {
        internal override Control CreateEditor()
        {
            return new ASPxCheckBox();
        }
    }

    public class GridViewDataDateColumn : GridViewDataColumn
    {
        internal override Control CreateEditor()
        {
            return new ASPxDateEdit();
        }
    }

    public class GridViewDataTimeEditColumn : GridViewDataColumn
    {
        internal override Control CreateEditor()
        {
            return new ASPxTimeEdit();
        }
    }

    public class GridViewDataSpinEditColumn : GridViewDataColumn
    {
        internal override Control CreateEditor()
        {
            return new ASPxSpinEdit();
        }
    }

    /// <summary>
    /// This column has no editor of its own, so it edits through the base text box, and its cells
    /// show the value as plain text. The DevExpress image column renders the value as an image.
    /// </summary>
    public class GridViewDataImageColumn : GridViewDataColumn
    {
    }

    public class GridViewDataColorEditColumn : GridViewDataColumn
    {
        internal override Control CreateEditor()
        {
            return new ASPxColorEdit();
        }
    }

    public class ComboBoxProperties
    {
        public ListEditItemCollection Items { get; } = new ListEditItemCollection();
        public object DataSource { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
        [TypeConverter(typeof(ValueTypeConverter))]
        public Type ValueType { get; set; } = typeof(string);
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();
        public string ClientInstanceName { get; set; }
    }

    public class GridViewDataComboBoxColumn : GridViewDataColumn
    {
        public ComboBoxProperties PropertiesComboBox { get; } = new ComboBoxProperties();

        internal override Control CreateEditor()
        {
            ASPxComboBox comboBox = new ASPxComboBox { TextField = PropertiesComboBox.TextField, ValueField = PropertiesComboBox.ValueField, ValueType = PropertiesComboBox.ValueType,
                ClientSideEvents = PropertiesComboBox.ClientSideEvents, ClientInstanceName = PropertiesComboBox.ClientInstanceName };
            if (PropertiesComboBox.DataSource != null)
            {
                comboBox.DataSource = PropertiesComboBox.DataSource;
                comboBox.DataBind();
            }
            else
            {
                comboBox.Items.AddRange(PropertiesComboBox.Items.Select(i => new ListEditItem(i.Text, i.Value)).ToList());
            }
            return comboBox;
        }

        internal string TextOf(object value)
        {
            ListEditItem item = PropertiesComboBox.Items.FindByValue(value);
            if (item != null)
                return item.Text;
            if (PropertiesComboBox.DataSource is IEnumerable rows && !string.IsNullOrEmpty(PropertiesComboBox.ValueField) && !string.IsNullOrEmpty(PropertiesComboBox.TextField))
            {
                foreach (object row in rows)
                {
                    if (ListEditState.Key(DataBinder.GetPropertyValue(row, PropertiesComboBox.ValueField)) == ListEditState.Key(value))
                        return Convert.ToString(DataBinder.GetPropertyValue(row, PropertiesComboBox.TextField), CultureInfo.CurrentCulture);
                }
            }
            return null;
        }
    }

    public class GridViewCommandColumnCustomButton
    {
        public string ID { get; set; }
        public string Text { get; set; }
        public GridViewCustomButtonVisibility Visibility { get; set; } = GridViewCustomButtonVisibility.AllDataRows;
    }

    /// <summary>Where a custom command button shows: in every data row, or nowhere.</summary>
    public enum GridViewCustomButtonVisibility
    {
        /// <summary>
        /// The DevExpress enum also has values for browsable, editable and filter rows; this stub
        /// knows only these two.
        /// </summary>
        AllDataRows,
        Invisible
    }

    public class GridViewCommandColumnCustomButtonCollection : List<GridViewCommandColumnCustomButton>
    {
    }

    public class GridViewCommandColumn : GridViewColumn
    {
        public GridViewCommandColumn()
        {
        }

        public GridViewCommandColumn(string caption)
        {
            Caption = caption;
        }

        public bool ShowNewButton { get; set; }
        public bool ShowNewButtonInHeader { get; set; }
        public bool ShowEditButton { get; set; }
        public bool ShowDeleteButton { get; set; }
        public bool ShowSelectCheckbox { get; set; }
        /// <summary>
        /// This flag is stored but never read, because the stub renders no filter row. DevExpress
        /// puts a clear-filter button in that row.
        /// </summary>
        public bool ShowClearFilterButton { get; set; }
        /// <summary>
        /// The stub renders no select-all check box in the header, whatever this mode is.
        /// DevExpress shows one in the command column's header when the mode is Page or AllPages.
        /// </summary>
        public GridViewSelectAllCheckBoxMode SelectAllCheckboxMode { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewCommandColumnCustomButtonCollection CustomButtons { get; } = new GridViewCommandColumnCustomButtonCollection();
    }

    public class GridViewColumnCollection : Collection<GridViewColumn>
    {
        private readonly ASPxGridView _grid;

        internal GridViewColumnCollection(ASPxGridView grid)
        {
            _grid = grid;
        }

        /// <summary>A column by its name, field name or caption.</summary>
        public GridViewColumn this[string name] =>
            this.FirstOrDefault(c => c.Name == name)
            ?? this.OfType<GridViewDataColumn>().FirstOrDefault(c => c.FieldName == name)
            ?? this.FirstOrDefault(c => c.Caption == name);

        protected override void InsertItem(int index, GridViewColumn item)
        {
            item.Grid = _grid;
            base.InsertItem(index, item);
        }
    }

    public class GridViewCommandButtonSettings
    {
        public string Text { get; set; }
    }

    public class GridViewCommandButtons
    {
        public GridViewCommandButtonSettings NewButton { get; } = new GridViewCommandButtonSettings { Text = "New" };
        public GridViewCommandButtonSettings EditButton { get; } = new GridViewCommandButtonSettings { Text = "Edit" };
        public GridViewCommandButtonSettings DeleteButton { get; } = new GridViewCommandButtonSettings { Text = "Delete" };
        public GridViewCommandButtonSettings UpdateButton { get; } = new GridViewCommandButtonSettings { Text = "Update" };
        public GridViewCommandButtonSettings CancelButton { get; } = new GridViewCommandButtonSettings { Text = "Cancel" };
    }

    public class GridViewLoadingPanelSettings
    {
        /// <summary>
        /// This text is never shown. DevExpress displays it in a loading panel while a callback
        /// runs.
        /// </summary>
        public string Text { get; set; }
    }

    public class PagerButtonSettings
    {
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class PagerSummaryProperties
    {
        public string Text { get; set; } = "Page {0} of {1} ({2} items)";
        public string AllPagesText { get; set; } = "Pages: {0} - {1} ({2} items)";
    }

    public class GridViewPagerSettings
    {
        public int PageSize { get; set; } = 10;
        public GridViewPagerMode Mode { get; set; }
        public PagerButtonSettings AllButton { get; } = new PagerButtonSettings { Text = "All", Visible = false };
        public PagerButtonSettings NextPageButton { get; } = new PagerButtonSettings { Text = "Next" };
        public PagerButtonSettings PrevPageButton { get; } = new PagerButtonSettings { Text = "Prev" };
        public PagerSummaryProperties Summary { get; } = new PagerSummaryProperties();
    }

    public class GridViewTextSettings
    {
        public string ConfirmDelete { get; set; }
        public string EmptyDataRow { get; set; } = "No data to display";
        /// <summary>
        /// This text is never read, because the stub renders no group panel.
        /// </summary>
        public string GroupPanel { get; set; }
    }

    public class GridViewBehaviorSettings
    {
        public bool ConfirmDelete { get; set; }
        /// <summary>
        /// In this stub the setting only adds a CSS class to the row at FocusedRowIndex. Clicking a
        /// row never moves the focus, whereas DevExpress focuses the clicked row.
        /// </summary>
        public bool AllowFocusedRow { get; set; }
        /// <summary>
        /// This flag is never read, so clicking a row selects nothing. DevExpress selects the row
        /// when this is true.
        /// </summary>
        public bool AllowSelectByRowClick { get; set; }
    }

    public class ASPxSummaryItem
    {
        public ASPxSummaryItem()
        {
        }

        public ASPxSummaryItem(string fieldName, SummaryItemType summaryType)
        {
            FieldName = fieldName;
            SummaryType = summaryType;
        }

        public string FieldName { get; set; }
        public string ShowInColumn { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class ASPxSummaryItemCollection : List<ASPxSummaryItem>
    {
        public ASPxSummaryItem Add(SummaryItemType summaryType, string fieldName)
        {
            ASPxSummaryItem item = new ASPxSummaryItem(fieldName, summaryType);
            Add(item);
            return item;
        }
    }

    /// <summary>The keys of the selected rows.</summary>
    public class GridViewSelection
    {
        private readonly ASPxGridView _grid;
        internal readonly HashSet<string> Keys = new HashSet<string>();

        internal GridViewSelection(ASPxGridView grid)
        {
            _grid = grid;
        }

        public int Count => Keys.Count;

        public bool IsRowSelected(int visibleIndex)
        {
            return Keys.Contains(_grid.KeyText(visibleIndex));
        }

        public void SelectRow(int visibleIndex)
        {
            SetSelection(visibleIndex, true);
        }

        public void SetSelection(int visibleIndex, bool selected)
        {
            string key = _grid.KeyText(visibleIndex);
            if (selected)
                Keys.Add(key);
            else
                Keys.Remove(key);
        }

        public void SelectAll()
        {
            for (int i = 0; i < _grid.VisibleRowCount; i++)
                Keys.Add(_grid.KeyText(i));
        }

        public void UnselectAll()
        {
            Keys.Clear();
        }
    }

    /// <summary>The grid's detail rows: the grid renders none, so there is nothing to collapse.</summary>
    public class GridViewDetailRows
    {
        public void CollapseAllRows()
        {
        }
    }

    public class GridViewClientSideEvents : ClientSideEvents
    {
        /// <summary>
        /// Only CustomButtonClick and the inherited EndCallback are written into the page.
        /// RowClick, RowDblClick, SelectionChanged and FocusedRowChanged are stored but never run
        /// on the client, unlike in the DevExpress grid.
        /// </summary>
        public string RowClick { get; set; }
        public string RowDblClick { get; set; }
        public string CustomButtonClick { get; set; }
        public string SelectionChanged { get; set; }
        public string FocusedRowChanged { get; set; }
    }

    public class GridViewDataItemTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        internal GridViewDataItemTemplateContainer(ASPxGridView grid, GridViewDataColumn column, int visibleIndex)
        {
            Grid = grid;
            Column = column;
            VisibleIndex = visibleIndex;
        }

        public ASPxGridView Grid { get; }
        public GridViewDataColumn Column { get; }
        public int VisibleIndex { get; }
        public object KeyValue => Grid.GetRowKey(VisibleIndex);
        public object DataItem => Grid.GetRow(VisibleIndex);
        public string Text => Convert.ToString(Grid.GetRowValues(VisibleIndex, Column.FieldName), CultureInfo.CurrentCulture);
        int IDataItemContainer.DataItemIndex => VisibleIndex;
        int IDataItemContainer.DisplayIndex => VisibleIndex;
    }

    public class GridViewEditItemTemplateContainer : GridViewDataItemTemplateContainer
    {
        internal GridViewEditItemTemplateContainer(ASPxGridView grid, GridViewDataColumn column, int visibleIndex)
            : base(grid, column, visibleIndex)
        {
        }
    }

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        private readonly ASPxGridView _grid;

        internal ASPxGridViewTableRowEventArgs(ASPxGridView grid, TableRow row, GridViewRowType rowType, int visibleIndex)
        {
            _grid = grid;
            Row = row;
            RowType = rowType;
            VisibleIndex = visibleIndex;
        }

        public TableRow Row { get; }
        public GridViewRowType RowType { get; }
        public int VisibleIndex { get; }
        public object KeyValue => VisibleIndex < 0 ? null : _grid.GetRowKey(VisibleIndex); // header, footer and empty rows have no key

        public object GetValue(string fieldName)
        {
            return _grid.GetRowValues(VisibleIndex, fieldName);
        }
    }

    public class ASPxGridViewTableDataCellEventArgs : EventArgs
    {
        private readonly ASPxGridView _grid;

        internal ASPxGridViewTableDataCellEventArgs(ASPxGridView grid, TableCell cell, GridViewDataColumn column, int visibleIndex, object value)
        {
            _grid = grid;
            Cell = cell;
            DataColumn = column;
            VisibleIndex = visibleIndex;
            CellValue = value;
        }

        public TableCell Cell { get; }
        public GridViewDataColumn DataColumn { get; }
        public int VisibleIndex { get; }
        public object CellValue { get; }
        public object KeyValue => _grid.GetRowKey(VisibleIndex);

        public object GetValue(string fieldName)
        {
            return _grid.GetRowValues(VisibleIndex, fieldName);
        }
    }

    public class ASPxGridViewCustomButtonEventArgs : EventArgs
    {
        internal ASPxGridViewCustomButtonEventArgs(string buttonId, int visibleIndex, GridViewCommandColumn column)
        {
            ButtonID = buttonId;
            VisibleIndex = visibleIndex;
            Column = column;
        }

        public string ButtonID { get; }
        public int VisibleIndex { get; }
        public GridViewCommandColumn Column { get; }
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
        /// <summary>
        /// Enabled is never read, so a custom button is rendered as an active link even when a
        /// handler sets it to False. DevExpress shows such a button disabled.
        /// </summary>
        public DefaultBoolean Enabled { get; set; } = DefaultBoolean.Default;
        public string Text { get; set; }
    }

    public class ASPxGridViewCustomButtonCallbackEventArgs : EventArgs
    {
        internal ASPxGridViewCustomButtonCallbackEventArgs(string buttonId, int visibleIndex)
        {
            ButtonID = buttonId;
            VisibleIndex = visibleIndex;
        }

        public string ButtonID { get; }
        public int VisibleIndex { get; }
    }

    public class ASPxGridViewCustomCallbackEventArgs : EventArgs
    {
        internal ASPxGridViewCustomCallbackEventArgs(string parameters)
        {
            Parameters = parameters;
        }

        public string Parameters { get; }
    }

    public class ASPxGridViewEditorEventArgs : EventArgs
    {
        internal ASPxGridViewEditorEventArgs(GridViewDataColumn column, ASPxEditBase editor, int visibleIndex, object keyValue, object value)
        {
            Column = column;
            Editor = editor;
            VisibleIndex = visibleIndex;
            KeyValue = keyValue;
            Value = value;
        }

        public GridViewDataColumn Column { get; }
        public ASPxEditBase Editor { get; }
        public int VisibleIndex { get; }
        public object KeyValue { get; }
        public object Value { get; }
    }

    public class ASPxGridViewColumnDataEventArgs : EventArgs
    {
        private readonly ASPxGridView _grid;

        internal ASPxGridViewColumnDataEventArgs(ASPxGridView grid, GridViewDataColumn column, int listSourceRowIndex)
        {
            _grid = grid;
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
        }

        public GridViewDataColumn Column { get; }
        public int ListSourceRowIndex { get; }
        /// <summary>
        /// The value is always true, because this stub only asks handlers for unbound values.
        /// DevExpress also raises the event with IsGetData false (IsSetData true) to hand edited
        /// unbound values back.
        /// </summary>
        public bool IsGetData => true;
        public object Value { get; set; }

        public object GetListSourceFieldValue(string fieldName)
        {
            return _grid.GetRowValues(ListSourceRowIndex, fieldName);
        }
    }

    public delegate void ASPxGridViewTableRowEventHandler(object sender, ASPxGridViewTableRowEventArgs e);
    public delegate void ASPxGridViewTableDataCellEventHandler(object sender, ASPxGridViewTableDataCellEventArgs e);
    public delegate void ASPxGridViewCustomButtonEventHandler(object sender, ASPxGridViewCustomButtonEventArgs e);
    public delegate void ASPxGridViewCustomButtonCallbackEventHandler(object sender, ASPxGridViewCustomButtonCallbackEventArgs e);
    public delegate void ASPxGridViewCustomCallbackEventHandler(object sender, ASPxGridViewCustomCallbackEventArgs e);
    public delegate void ASPxGridViewEditorEventHandler(object sender, ASPxGridViewEditorEventArgs e);
    public delegate void ASPxGridViewColumnDataEventHandler(object sender, ASPxGridViewColumnDataEventArgs e);

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxGridView : DataBoundControl, INamingContainer, IPostBackEventHandler, IPostBackDataHandler
    {
        private List<object> _items;
        private PropertyDescriptorCollection _itemProperties;
        private object[][] _values;
        private string[] _fields = new string[0];
        private readonly Dictionary<string, GridViewDataItemTemplateContainer> _cellTemplates = new Dictionary<string, GridViewDataItemTemplateContainer>();
        private readonly Dictionary<GridViewDataColumn, Control> _editors = new Dictionary<GridViewDataColumn, Control>();
        private readonly Dictionary<GridViewDataColumn, GridViewEditItemTemplateContainer> _editTemplates = new Dictionary<GridViewDataColumn, GridViewEditItemTemplateContainer>();
        private string _rowError;

        public ASPxGridView()
        {
            Columns = new GridViewColumnCollection(this);
            Selection = new GridViewSelection(this);
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get; }
        public GridViewSelection Selection { get; }
        public GridViewDetailRows DetailRows { get; } = new GridViewDetailRows();
        /// <summary>Kept in view state (as the grid's other settings), so a page that sets it when it binds still has its keys on a post back that does not bind again.</summary>
        public string KeyFieldName
        {
            get { return (string)ViewState["KeyFieldName"]; }
            set { ViewState["KeyFieldName"] = value; }
        }

        public string ClientInstanceName { get; set; }
        public GridViewClientSideEvents ClientSideEvents { get; } = new GridViewClientSideEvents();
        public GridViewCommandButtons SettingsCommandButton { get; } = new GridViewCommandButtons();
        public GridViewLoadingPanelSettings SettingsLoadingPanel { get; } = new GridViewLoadingPanelSettings();
        public GridViewPagerSettings SettingsPager { get; } = new GridViewPagerSettings();
        public GridViewTextSettings SettingsText { get; } = new GridViewTextSettings();
        public GridViewBehaviorSettings SettingsBehavior { get; } = new GridViewBehaviorSettings();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ASPxSummaryItemCollection TotalSummary { get; } = new ASPxSummaryItemCollection();
        public Dictionary<string, object> JSProperties { get; } = new Dictionary<string, object>();

        public int VisibleRowCount => _values?.Length ?? 0;

        public int FocusedRowIndex
        {
            get { return (int?)ViewState["FocusedRowIndex"] ?? -1; }
            set { ViewState["FocusedRowIndex"] = value; }
        }

        public int PageIndex
        {
            get { return (int?)ViewState["PageIndex"] ?? 0; }
            set { ViewState["PageIndex"] = value; }
        }

        public int EditingRowVisibleIndex
        {
            get { return (int?)ViewState["EditingRowVisibleIndex"] ?? -1; }
            private set { ViewState["EditingRowVisibleIndex"] = value; }
        }

        public bool IsNewRowEditing
        {
            get { return (bool?)ViewState["IsNewRowEditing"] ?? false; }
            private set { ViewState["IsNewRowEditing"] = value; }
        }

        public bool IsEditing => IsNewRowEditing || EditingRowVisibleIndex >= 0;

        public event ASPxDataInsertingEventHandler RowInserting;
        public event ASPxDataUpdatingEventHandler RowUpdating;
        public event ASPxDataDeletingEventHandler RowDeleting;
        public event ASPxDataInitNewRowEventHandler InitNewRow;
        public event ASPxDataValidationEventHandler RowValidating;
        public event ASPxStartRowEditingEventHandler StartRowEditing;
        public event ASPxGridViewCustomButtonCallbackEventHandler CustomButtonCallback;
        public event ASPxGridViewCustomButtonEventHandler CustomButtonInitialize;
        public event ASPxGridViewCustomCallbackEventHandler CustomCallback;
        public event ASPxGridViewTableRowEventHandler HtmlRowPrepared;
        /// <summary>Raised for each rendered row just before HtmlRowPrepared, with the same arguments.</summary>
        public event ASPxGridViewTableRowEventHandler HtmlRowCreated;

        private void RaiseRowEvents(ASPxGridViewTableRowEventArgs args)
        {
            HtmlRowCreated?.Invoke(this, args);
            HtmlRowPrepared?.Invoke(this, args);
        }
        public event ASPxGridViewTableDataCellEventHandler HtmlDataCellPrepared;
        public event ASPxGridViewEditorEventHandler CellEditorInitialize;
        public event ASPxGridViewColumnDataEventHandler CustomUnboundColumnData;
        public event EventHandler SelectionChanged;
        public event EventHandler CancelRowEditing;

        private IEnumerable<GridViewColumn> VisibleColumns =>
            Columns.Where(c => c.Visible).Select((c, i) => new { c, i }).OrderBy(x => x.c.VisibleIndex < 0 ? int.MaxValue : x.c.VisibleIndex).ThenBy(x => x.i).Select(x => x.c);

        private IEnumerable<GridViewDataColumn> DataColumns => Columns.OfType<GridViewDataColumn>();

        protected override void PerformDataBinding(IEnumerable data)
        {
            _items = data == null ? new List<object>() : data.Cast<object>().ToList();
            _itemProperties = data is ITypedList typed ? typed.GetItemProperties(null) : data?.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(i => TypeDescriptor.GetProperties(i.GetGenericArguments()[0])).FirstOrDefault();
            if (Columns.Count == 0 && _itemProperties != null)
                GenerateColumns(_itemProperties.Cast<PropertyDescriptor>().Select(p => new Pair(p.PropertyType, p.Name)));
            _fields = DataColumns.Select(c => c.FieldName).Concat(new[] { KeyFieldName })
                .Concat(TotalSummary.Select(s => s.FieldName))
                .Where(f => !string.IsNullOrEmpty(f)).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            _values = _items.Select(item => _fields.Select(f => Storable(FieldValue(item, f))).ToArray()).ToArray();
            if (PageIndex * PageSize >= VisibleRowCount && PageSize > 0)
                PageIndex = 0;
            EnsureChildControls();
            CreateRowTemplates();
            foreach (GridViewDataItemTemplateContainer container in _cellTemplates.Values)
                container.DataBind();
        }

        private Pair[] _generated;

        /// <summary>With no columns of its own the grid makes a column per field of its data source (AutoGenerateColumns, on by
        /// default), named by the field and typed by it as GridViewEditDataColumn.CreateColumn does; they stay in view state.</summary>
        private void GenerateColumns(IEnumerable<Pair> fields)
        {
            _generated = fields.ToArray();
            foreach (Pair field in _generated)
            {
                Type type = Nullable.GetUnderlyingType((Type)field.First) ?? (Type)field.First;
                GridViewDataColumn column = type == typeof(DateTime) ? new GridViewDataDateColumn() : type == typeof(bool) ? new GridViewDataCheckColumn() : (GridViewDataColumn)new GridViewDataTextColumn();
                column.FieldName = column.Name = (string)field.Second;
                Columns.Add(column);
            }
        }

        private int PageSize => SettingsPager.Mode == GridViewPagerMode.ShowAllRecords || ViewState["ShowAll"] != null ? 0 : SettingsPager.PageSize;

        private static object FieldValue(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field))
                return null;
            try
            {
                object value = DataBinder.GetPropertyValue(item, field);
                return value is DBNull ? null : value;
            }
            catch (HttpException)
            {
                if (item is DataRowView rowView && rowView.Row.Table.Columns.Contains(field))
                    return rowView[field] is DBNull ? null : rowView[field];
                return null;
            }
        }

        /// <summary>Values view state can hold are kept as they are; others as their text.</summary>
        private static object Storable(object value)
        {
            if (value == null || value is string || value is Guid || value is DateTime || value is TimeSpan || value is bool || value is decimal || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public object GetRow(int visibleIndex)
        {
            return _items != null && visibleIndex >= 0 && visibleIndex < _items.Count ? _items[visibleIndex] : null;
        }

        public DataRow GetDataRow(int visibleIndex)
        {
            return (GetRow(visibleIndex) as DataRowView)?.Row ?? GetRow(visibleIndex) as DataRow;
        }

        /// <summary>One field gives its value; several give an object[] of values.</summary>
        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            object[] values = fieldNames.Select(f => RowValue(visibleIndex, f)).ToArray();
            return values.Length == 1 ? values[0] : values;
        }

        public object GetRowValuesByKeyValue(object keyValue, params string[] fieldNames)
        {
            int index = FindVisibleIndexByKeyValue(keyValue);
            return index < 0 ? null : GetRowValues(index, fieldNames);
        }

        public int FindVisibleIndexByKeyValue(object keyValue)
        {
            string key = ListEditState.Key(keyValue);
            for (int i = 0; i < VisibleRowCount; i++)
            {
                if (KeyText(i) == key)
                    return i;
            }
            return -1;
        }

        public List<object> GetSelectedFieldValues(params string[] fieldNames)
        {
            List<object> values = new List<object>();
            for (int i = 0; i < VisibleRowCount; i++)
            {
                if (Selection.IsRowSelected(i))
                    values.Add(GetRowValues(i, fieldNames));
            }
            return values;
        }

        public object GetRowKey(int visibleIndex)
        {
            return string.IsNullOrEmpty(KeyFieldName) ? visibleIndex : RowValue(visibleIndex, KeyFieldName);
        }

        internal string KeyText(int visibleIndex)
        {
            return ListEditState.Key(GetRowKey(visibleIndex));
        }

        private object RowValue(int visibleIndex, string field)
        {
            if (visibleIndex < 0 || visibleIndex >= VisibleRowCount || string.IsNullOrEmpty(field))
                return null;
            object item = GetRow(visibleIndex);
            if (item != null)
                return FieldValue(item, field);
            int index = Array.FindIndex(_fields, f => string.Equals(f, field, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? null : _values[visibleIndex][index];
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            EnsureChildControls();
            GridViewDataItemTemplateContainer container;
            if (column == null) // no column: the first template cell of the row holding the control
                return _cellTemplates.Where(t => t.Key.StartsWith(visibleIndex + "_")).Select(t => t.Value.FindControl(id)).FirstOrDefault(c => c != null);
            return _cellTemplates.TryGetValue(visibleIndex + "_" + Columns.IndexOf(column), out container) ? container.FindControl(id) : null;
        }

        public Control FindEditRowCellTemplateControl(GridViewDataColumn column, string id)
        {
            EnsureChildControls();
            GridViewEditItemTemplateContainer container;
            return column != null && _editTemplates.TryGetValue(column, out container) ? container.FindControl(id) : null;
        }

        public void StartEdit(int visibleIndex)
        {
            ASPxStartRowEditingEventArgs args = new ASPxStartRowEditingEventArgs(GetRowKey(visibleIndex));
            StartRowEditing?.Invoke(this, args);
            if (args.Cancel)
                return;
            IsNewRowEditing = false;
            EditingRowVisibleIndex = visibleIndex;
            RecreateEditors(DataColumns.ToDictionary(c => c, c => RowValue(visibleIndex, c.FieldName)));
        }

        public void AddNewRow()
        {
            ASPxDataInitNewRowEventArgs args = new ASPxDataInitNewRowEventArgs();
            InitNewRow?.Invoke(this, args);
            IsNewRowEditing = true;
            EditingRowVisibleIndex = -1;
            RecreateEditors(DataColumns.ToDictionary(c => c, c => string.IsNullOrEmpty(c.FieldName) ? null : args.NewValues[c.FieldName]));
        }

        public void CancelEdit()
        {
            bool wasEditing = IsEditing;
            IsNewRowEditing = false;
            EditingRowVisibleIndex = -1;
            _rowError = null;
            RecreateEditors(null);
            if (wasEditing)
                CancelRowEditing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Validates the edit row's values, then raises RowInserting or RowUpdating; the
        /// edit ends unless validation failed.</summary>
        public void UpdateEdit()
        {
            if (!IsEditing)
                return;
            EnsureChildControls();
            int index = EditingRowVisibleIndex;
            ASPxDataValidationEventArgs validation = new ASPxDataValidationEventArgs(IsNewRowEditing);
            if (!IsNewRowEditing)
                validation.Keys[KeyFieldName ?? "key"] = GetRowKey(index);
            foreach (GridViewDataColumn column in DataColumns.Where(c => !string.IsNullOrEmpty(c.FieldName)))
            {
                if (!IsNewRowEditing)
                    validation.OldValues[column.FieldName] = RowValue(index, column.FieldName) ?? (GetRow(index) is DataRowView ? DBNull.Value : null);
                Control editor;
                if (_editors.TryGetValue(column, out editor))
                    validation.NewValues[column.FieldName] = AsFieldType(column.FieldName, EditorValue(editor));
                else if (!IsNewRowEditing)
                    validation.NewValues[column.FieldName] = RowValue(index, column.FieldName);
            }
            RowValidating?.Invoke(this, validation);
            if (validation.HasErrors)
            {
                // Each column's error is folded into the single error row here. DevExpress shows a
                // column's error beside that column's editor and keeps RowError for the error row.
                _rowError = validation.RowError ?? string.Join("; ", validation.Errors.Values);
                return;
            }

            if (IsNewRowEditing)
            {
                ASPxDataInsertingEventArgs args = new ASPxDataInsertingEventArgs(validation.NewValues);
                RowInserting?.Invoke(this, args);
                // When the grid is not bound by DataSourceID and the handler does not cancel,
                // nothing happens here. DevExpress throws a not-supported exception in that case.
                if (!args.Cancel && IsBoundUsingDataSourceID)
                    GetData().Insert(args.NewValues, (r, ex) => true);
            }
            else
            {
                ASPxDataUpdatingEventArgs args = new ASPxDataUpdatingEventArgs(validation.Keys, validation.NewValues, validation.OldValues);
                RowUpdating?.Invoke(this, args);
                if (!args.Cancel && IsBoundUsingDataSourceID)
                    GetData().Update(args.Keys, args.NewValues, args.OldValues, (r, e) => true);
            }
            // The edit ends here even when a RowInserting or RowUpdating handler set Cancel. In
            // DevExpress a cancelled insert or update leaves the row in edit mode until the
            // handler calls CancelEdit.
            if (IsEditing)
                CancelEdit();
        }

        public void DeleteRow(int visibleIndex)
        {
            ASPxDataDeletingEventArgs args = new ASPxDataDeletingEventArgs();
            args.Keys[KeyFieldName ?? "key"] = GetRowKey(visibleIndex);
            foreach (GridViewDataColumn column in DataColumns.Where(c => !string.IsNullOrEmpty(c.FieldName)))
                args.Values[column.FieldName] = RowValue(visibleIndex, column.FieldName);
            RowDeleting?.Invoke(this, args);
            // An uncancelled delete on a grid not bound by DataSourceID is silently skipped.
            // DevExpress throws in that case.
            if (!args.Cancel && IsBoundUsingDataSourceID)
                GetData().Delete(args.Keys, args.Values, (r, e) => true);
        }

        /// <summary>An edit value converted to the type of its bound field (as the rows hold it, else as the bound items declare it), as the grid hands edit values on.</summary>
        private object AsFieldType(string field, object value)
        {
            Type declared = _itemProperties?.Find(field, true)?.PropertyType;
            Type type = Enumerable.Range(0, VisibleRowCount).Select(i => RowValue(i, field)).FirstOrDefault(v => v != null)?.GetType()
                ?? (declared == null ? null : Nullable.GetUnderlyingType(declared) ?? declared);
            if (value == null || type == null || type == value.GetType() || !(value is IConvertible) || !(type.IsPrimitive || type == typeof(decimal)))
                return value;
            try { return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture); }
            catch (FormatException) { return value; }
        }

        private static object EditorValue(Control editor)
        {
            switch (editor)
            {
                case ASPxCheckBox checkBox:
                    return checkBox.Checked;
                case ASPxComboBox comboBox:
                    return comboBox.Value;
                case ASPxTextEdit textEdit:
                    return textEdit.Value;
                default:
                    return null;
            }
        }

        private static void SetEditorValue(Control editor, object value)
        {
            switch (editor)
            {
                case ASPxCheckBox checkBox:
                    checkBox.Checked = value is bool b && b;
                    break;
                case ASPxComboBox comboBox:
                    comboBox.Value = value;
                    break;
                case ASPxTextEdit textEdit:
                    textEdit.Value = value;
                    break;
            }
        }

        private Dictionary<GridViewDataColumn, object> _pendingEditorValues;
        private readonly Control _rowTemplates = new Control { ID = "RT" };
        private readonly Control _editRow = new Control { ID = "ER" };

        private void RecreateEditors(Dictionary<GridViewDataColumn, object> values)
        {
            EnsureChildControls();
            _pendingEditorValues = values;
            CreateEditRow();
            _pendingEditorValues = null;
        }

        /// <summary>The row templates follow the bound rows; the edit row's editors live apart, so a
        /// new DataBind keeps the values posted to them.</summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();
            Controls.Add(_rowTemplates);
            Controls.Add(_editRow);
            CreateRowTemplates();
            CreateEditRow();
        }

        private readonly Dictionary<string, string> _templateKeys = new Dictionary<string, string>();

        /// <summary>A row whose key is unchanged keeps its template controls across a rebind, so a
        /// button posted from it (found before Page_Load rebinds) is still in the tree when its event is raised.</summary>
        private void CreateRowTemplates()
        {
            Dictionary<string, GridViewDataItemTemplateContainer> old = new Dictionary<string, GridViewDataItemTemplateContainer>(_cellTemplates);
            _rowTemplates.Controls.Clear();
            _cellTemplates.Clear();
            for (int row = 0; row < VisibleRowCount; row++)
            {
                foreach (GridViewDataColumn column in DataColumns.Where(c => c.DataItemTemplate != null))
                {
                    string cell = row + "_" + Columns.IndexOf(column);
                    GridViewDataItemTemplateContainer container;
                    string key;
                    if (!old.TryGetValue(cell, out container) || container.Column != column || !_templateKeys.TryGetValue(cell, out key) || key != KeyText(row))
                    {
                        container = new GridViewDataItemTemplateContainer(this, column, row) { ID = "R" + row + "C" + Columns.IndexOf(column) };
                        column.DataItemTemplate.InstantiateIn(container);
                    }
                    _rowTemplates.Controls.Add(container);
                    _cellTemplates[cell] = container;
                    _templateKeys[cell] = KeyText(row);
                }
            }
        }

        private void CreateEditRow()
        {
            _editRow.Controls.Clear();
            _editors.Clear();
            _editTemplates.Clear();
            if (!IsEditing)
                return;
            int index = EditingRowVisibleIndex;
            foreach (GridViewDataColumn column in DataColumns.Where(c => c.EditFormSettings.Visible != DefaultBoolean.False))
            {
                if (column.EditItemTemplate != null)
                {
                    GridViewEditItemTemplateContainer container = new GridViewEditItemTemplateContainer(this, column, index) { ID = "ET" + Columns.IndexOf(column) };
                    column.EditItemTemplate.InstantiateIn(container);
                    _editRow.Controls.Add(container);
                    _editTemplates[column] = container;
                    if (_pendingEditorValues != null) // an edit that starts binds its templates
                        container.DataBind();
                    continue;
                }
                if (string.IsNullOrEmpty(column.FieldName) || column.ReadOnly)
                    continue;
                Control editor = column.CreateEditor();
                editor.ID = "E" + Columns.IndexOf(column);
                _editRow.Controls.Add(editor);
                _editors[column] = editor;
                object value = null;
                if (_pendingEditorValues != null && _pendingEditorValues.TryGetValue(column, out value))
                    SetEditorValue(editor, value);
                if (editor is ASPxEditBase edit)
                    CellEditorInitialize?.Invoke(this, new ASPxGridViewEditorEventArgs(column, edit, index, IsNewRowEditing ? null : GetRowKey(index), value));
            }
        }

        protected override object SaveViewState()
        {
            return new object[] { base.SaveViewState(), _fields, _values, Selection.Keys.ToArray(), _generated, Columns.Select(c => (object)c.Caption).ToArray() };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = savedState as object[];
            if (state == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(state[0]);
            _fields = (string[])state[1] ?? new string[0];
            _values = (object[][])state[2];
            Selection.Keys.Clear();
            foreach (string key in (string[])state[3] ?? new string[0])
                Selection.Keys.Add(key);
            if (Columns.Count == 0 && state[4] != null)
                GenerateColumns((Pair[])state[4]);
            object[] captions = (object[])state[5];
            for (int i = 0; i < Columns.Count && i < captions.Length; i++) // a column's caption is kept as the control keeps it
                Columns[i].Caption = (string)captions[i];
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page?.RegisterRequiresPostBack(this);
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (postCollection[UniqueID + "$selposted"] == null)
                return false;
            HashSet<string> shown = new HashSet<string>((postCollection[UniqueID + "$selshown"] ?? string.Empty).Split(new[] { '\u001f' }, StringSplitOptions.RemoveEmptyEntries));
            HashSet<string> posted = new HashSet<string>(postCollection.GetValues(UniqueID + "$sel") ?? new string[0]);
            bool changed = false;
            foreach (string key in shown)
            {
                bool selected = posted.Contains(key);
                changed |= selected != Selection.Keys.Contains(key);
                if (selected)
                    Selection.Keys.Add(key);
                else
                    Selection.Keys.Remove(key);
            }
            return changed;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Commands posted by the grid's own links: NEW, EDIT|i, UPDATE, CANCEL, DELETE|i,
        /// CUSTOM|id|i, PAGE|n, ALL, FOCUS|i, and the client's PerformCallback(parameter).</summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            string[] parts = (eventArgument ?? string.Empty).Split('|');
            int number = parts.Length > 1 ? ParseInt(parts[parts.Length - 1]) : -1;
            switch (parts[0])
            {
                case "NEW":
                    AddNewRow();
                    break;
                case "EDIT":
                    StartEdit(number);
                    break;
                case "UPDATE":
                    UpdateEdit();
                    break;
                case "CANCEL":
                    CancelEdit();
                    break;
                case "DELETE":
                    DeleteRow(number);
                    break;
                case "CUSTOM":
                    CustomButtonCallback?.Invoke(this, new ASPxGridViewCustomButtonCallbackEventArgs(parts[1], number));
                    break;
                case "PAGE":
                    PageIndex = Math.Max(0, number);
                    ViewState.Remove("ShowAll");
                    break;
                case "ALL":
                    ViewState["ShowAll"] = true;
                    break;
                case "FOCUS":
                    FocusedRowIndex = number;
                    break;
                default:
                    CustomCallback?.Invoke(this, new ASPxGridViewCustomCallbackEventArgs(eventArgument));
                    break;
            }
        }

        private static int ParseInt(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : -1;
        }

        private string PostBack(string argument)
        {
            return Page.ClientScript.GetPostBackEventReference(new PostBackOptions(this, argument), true);
        }

        /// <summary>The client object's name: ClientInstanceName, else the ClientID, as DevExpress names it.</summary>
        private string ClientName => string.IsNullOrEmpty(ClientInstanceName) ? ClientID : ClientInstanceName;

        /// <summary>The grid's client object holds its JSProperties and its rows' keys (GetRowKey(visibleIndex)), and deletes a row
        /// (DeleteRow) or starts its edit (StartEditRow) as the row's Delete and Edit links do; after a
        /// post back with JSProperties, EndCallback runs with it as s.</summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.Register(this, ClientName, null);
            if (Page == null)
                return;
            string client = "window[" + HttpUtility.JavaScriptStringEncode(ClientName, true) + "]";
            string properties = string.Join(",", JSProperties.Select(p => HttpUtility.JavaScriptStringEncode(p.Key, true) + ":" + HttpUtility.JavaScriptStringEncode(Convert.ToString(p.Value, CultureInfo.InvariantCulture), true)));
            string keys = string.Join(",", Enumerable.Range(0, VisibleRowCount).Select(i => HttpUtility.JavaScriptStringEncode(KeyText(i), true)));
            string confirm = DeleteConfirmation == null ? string.Empty : "if (!confirm(" + HttpUtility.JavaScriptStringEncode(DeleteConfirmation, true) + ")) return; ";
            Page.ClientScript.RegisterStartupScript(GetType(), ClientID + "_client", "(function(s){ var keys = [" + keys + "]; s.GetRowKey = function(i){ return keys[i]; };"
                + " s.DeleteRow = function(i){ " + confirm + "s.PerformCallback('DELETE|' + i); }; s.StartEditRow = function(i){ s.PerformCallback('EDIT|' + i); }; Object.assign(s, {" + properties + "}); })(" + client + ");", true);
            // This runs only when JSProperties has entries, and on any render, the first page load
            // included. DevExpress runs EndCallback after every callback and only after callbacks.
            if (JSProperties.Count > 0 && !string.IsNullOrWhiteSpace(ClientSideEvents.EndCallback))
                Page.ClientScript.RegisterStartupScript(GetType(), ClientID + "_end", "(" + ClientSideEvents.EndCallback + ")(" + client + ", {});", true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            List<GridViewColumn> columns = VisibleColumns.ToList();
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, string.IsNullOrEmpty(CssClass) ? "dxgvControl" : CssClass);
            if (!Visible)
                return;
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "dxgvTable");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            TableRow header = new TableRow();
            foreach (GridViewColumn column in columns)
            {
                TableHeaderCell cell = new TableHeaderCell();
                if (!column.Width.IsEmpty)
                    cell.Width = column.Width;
                cell.ToolTip = column.ToolTip;
                cell.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(column.HeaderText)));
                if (column is GridViewCommandColumn command && (command.ShowNewButtonInHeader || command.ShowNewButton))
                    cell.Controls.Add(new LiteralControl(" " + Link(SettingsCommandButton.NewButton.Text, "NEW", null)));
                header.Cells.Add(cell);
            }
            RaiseRowEvents(new ASPxGridViewTableRowEventArgs(this, header, GridViewRowType.Header, -1));
            header.RenderControl(writer);

            if (IsNewRowEditing)
                RenderEditRow(writer, columns, -1);

            int first = PageSize > 0 ? PageIndex * PageSize : 0;
            int last = PageSize > 0 ? Math.Min(VisibleRowCount, first + PageSize) : VisibleRowCount;
            List<string> shownKeys = new List<string>();
            for (int i = first; i < last; i++)
            {
                shownKeys.Add(KeyText(i));
                if (i == EditingRowVisibleIndex && !IsNewRowEditing)
                    RenderEditRow(writer, columns, i);
                else
                    RenderDataRow(writer, columns, i);
            }
            if (VisibleRowCount == 0)
            {
                TableRow empty = new TableRow();
                empty.Cells.Add(new TableCell { ColumnSpan = Math.Max(columns.Count, 1), Text = HttpUtility.HtmlEncode(SettingsText.EmptyDataRow ?? string.Empty) });
                RaiseRowEvents(new ASPxGridViewTableRowEventArgs(this, empty, GridViewRowType.EmptyDataRow, -1));
                empty.RenderControl(writer);
            }
            RenderFooter(writer, columns);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$selposted");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$selshown");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, string.Join("\u001f", shownKeys));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            RenderPager(writer);
            writer.RenderEndTag();
        }

        private void RenderDataRow(HtmlTextWriter writer, List<GridViewColumn> columns, int index)
        {
            TableRow row = new TableRow();
            if (index == FocusedRowIndex && SettingsBehavior.AllowFocusedRow)
                row.CssClass = "dxgvFocusedRow";
            List<KeyValuePair<TableCell, GridViewDataColumn>> dataCells = new List<KeyValuePair<TableCell, GridViewDataColumn>>();
            foreach (GridViewColumn column in columns)
            {
                TableCell cell = new TableCell();
                if (column is GridViewCommandColumn command)
                {
                    cell.Controls.Add(new LiteralControl(CommandButtons(command, index)));
                }
                else if (column is GridViewDataColumn dataColumn)
                {
                    GridViewDataItemTemplateContainer container;
                    if (_cellTemplates.TryGetValue(index + "_" + Columns.IndexOf(dataColumn), out container))
                        cell.Controls.Add(new TemplateRenderer(container));
                    else
                        cell.Text = HttpUtility.HtmlEncode(DisplayText(dataColumn, index));
                    dataCells.Add(new KeyValuePair<TableCell, GridViewDataColumn>(cell, dataColumn));
                }
                row.Cells.Add(cell);
            }
            foreach (KeyValuePair<TableCell, GridViewDataColumn> pair in dataCells)
                HtmlDataCellPrepared?.Invoke(this, new ASPxGridViewTableDataCellEventArgs(this, pair.Key, pair.Value, index, CellValue(pair.Value, index)));
            RaiseRowEvents(new ASPxGridViewTableRowEventArgs(this, row, GridViewRowType.Data, index));
            row.RenderControl(writer);
        }

        private object CellValue(GridViewDataColumn column, int index)
        {
            if (column.UnboundType != UnboundColumnType.Bound && CustomUnboundColumnData != null)
            {
                ASPxGridViewColumnDataEventArgs args = new ASPxGridViewColumnDataEventArgs(this, column, index);
                CustomUnboundColumnData(this, args);
                return args.Value;
            }
            return RowValue(index, column.FieldName);
        }

        private string DisplayText(GridViewDataColumn column, int index)
        {
            object value = CellValue(column, index);
            if (column is GridViewDataComboBoxColumn comboBoxColumn)
                return comboBoxColumn.TextOf(value) ?? Convert.ToString(value, CultureInfo.CurrentCulture);
            if (column is GridViewDataCheckColumn)
                return value is bool b && b ? "\u2611" : "\u2610";
            if (value is Color color)
                return ASPxColorEdit.Html(color);
            if (!string.IsNullOrEmpty(column.DisplayFormatString) && value != null)
                return string.Format(CultureInfo.CurrentCulture, column.DisplayFormatString.Contains("{") ? column.DisplayFormatString : "{0:" + column.DisplayFormatString + "}", value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private string CommandButtons(GridViewCommandColumn command, int index)
        {
            List<string> parts = new List<string>();
            if (command.ShowSelectCheckbox)
            {
                parts.Add("<input type=\"checkbox\" name=\"" + UniqueID + "$sel\" value=\"" + HttpUtility.HtmlAttributeEncode(KeyText(index)) + "\"" + (Selection.IsRowSelected(index) ? " checked=\"checked\"" : string.Empty) + " />");
            }
            if (command.ShowEditButton)
                parts.Add(Link(SettingsCommandButton.EditButton.Text, "EDIT|" + index, null));
            if (command.ShowDeleteButton)
                parts.Add(Link(SettingsCommandButton.DeleteButton.Text, "DELETE|" + index, DeleteConfirmation));
            foreach (GridViewCommandColumnCustomButton button in command.CustomButtons)
            {
                ASPxGridViewCustomButtonEventArgs args = new ASPxGridViewCustomButtonEventArgs(button.ID, index, command) { Text = button.Text };
                CustomButtonInitialize?.Invoke(this, args);
                if (args.Visible == DefaultBoolean.False || (args.Visible == DefaultBoolean.Default && button.Visibility == GridViewCustomButtonVisibility.Invisible))
                    continue;
                parts.Add(string.IsNullOrWhiteSpace(ClientSideEvents.CustomButtonClick) ? Link(args.Text, "CUSTOM|" + button.ID + "|" + index, null) : CustomButtonLink(args.Text, button.ID, index));
            }
            return string.Join(" ", parts);
        }

        private string Link(string text, string argument, string confirm)
        {
            string script = PostBack(argument);
            if (!string.IsNullOrEmpty(confirm))
                script = "if (!confirm(" + HttpUtility.JavaScriptStringEncode(confirm, true) + ")) return false; " + script;
            return Anchor(text, script);
        }

        /// <summary>The question a row's delete asks first (ConfirmDelete), else null.</summary>
        private string DeleteConfirmation => SettingsBehavior.ConfirmDelete ? SettingsText.ConfirmDelete ?? "?" : null;

        private static string Anchor(string text, string script)
        {
            return "<a href=\"#\" onclick=\"" + HttpUtility.HtmlAttributeEncode(script + "; return false;") + "\">" + HttpUtility.HtmlEncode(text ?? string.Empty) + "</a>";
        }

        /// <summary>A custom button with a client CustomButtonClick runs it (s the grid's client object; e its buttonID,
        /// visibleIndex and processOnServer, false unless the handler sets it) and posts back only when processOnServer is true.</summary>
        private string CustomButtonLink(string text, string id, int index)
        {
            string script = "var e = { buttonID: " + HttpUtility.JavaScriptStringEncode(id, true) + ", visibleIndex: " + index + ", processOnServer: false }; ("
                + ClientSideEvents.CustomButtonClick + ")(window[" + HttpUtility.JavaScriptStringEncode(ClientName, true) + "], e); if (e.processOnServer) " + PostBack("CUSTOM|" + id + "|" + index);
            return Anchor(text, script);
        }

        private void RenderEditRow(HtmlTextWriter writer, List<GridViewColumn> columns, int index)
        {
            EnsureChildControls();
            TableRow row = new TableRow { CssClass = "dxgvEditingRow" };
            foreach (GridViewColumn column in columns)
            {
                TableCell cell = new TableCell();
                GridViewDataColumn dataColumn = column as GridViewDataColumn;
                Control editor;
                GridViewEditItemTemplateContainer template;
                if (column is GridViewCommandColumn)
                    cell.Controls.Add(new LiteralControl(Link(SettingsCommandButton.UpdateButton.Text, "UPDATE", null) + " " + Link(SettingsCommandButton.CancelButton.Text, "CANCEL", null)));
                else if (dataColumn != null && _editTemplates.TryGetValue(dataColumn, out template))
                    cell.Controls.Add(new TemplateRenderer(template));
                else if (dataColumn != null && _editors.TryGetValue(dataColumn, out editor))
                    cell.Controls.Add(new TemplateRenderer(editor));
                else if (dataColumn != null && index >= 0)
                    cell.Text = HttpUtility.HtmlEncode(DisplayText(dataColumn, index));
                row.Cells.Add(cell);
            }
            // The edit row is always raised and drawn as an InlineEdit row. DevExpress's default
            // editing mode is the edit form, and the Caption, VisibleIndex and ColumnSpan of
            // EditFormSettings, which only that form uses, are ignored here; only Visible is read.
            RaiseRowEvents(new ASPxGridViewTableRowEventArgs(this, row, GridViewRowType.InlineEdit, index));
            row.RenderControl(writer);
            if (!string.IsNullOrEmpty(_rowError))
            {
                TableRow error = new TableRow { CssClass = "dxgvEditingErrorRow" };
                error.Cells.Add(new TableCell { ColumnSpan = Math.Max(columns.Count, 1), Text = HttpUtility.HtmlEncode(_rowError) });
                error.RenderControl(writer);
            }
        }

        private void RenderFooter(HtmlTextWriter writer, List<GridViewColumn> columns)
        {
            if (TotalSummary.Count == 0)
                return;
            TableRow footer = new TableRow { CssClass = "dxgvFooter" };
            foreach (GridViewColumn column in columns)
            {
                string field = (column as GridViewDataColumn)?.FieldName;
                IEnumerable<ASPxSummaryItem> items = TotalSummary.Where(s => (s.ShowInColumn ?? s.FieldName) == field || (!string.IsNullOrEmpty(column.Name) && s.ShowInColumn == column.Name));
                footer.Cells.Add(new TableCell { Text = HttpUtility.HtmlEncode(string.Join(" ", items.Select(Summary))) });
            }
            RaiseRowEvents(new ASPxGridViewTableRowEventArgs(this, footer, GridViewRowType.Footer, -1));
            footer.RenderControl(writer);
        }

        private string Summary(ASPxSummaryItem item)
        {
            List<object> values = Enumerable.Range(0, VisibleRowCount).Select(i => RowValue(i, item.FieldName)).Where(v => v != null).ToList();
            object result;
            switch (item.SummaryType)
            {
                case SummaryItemType.Count:
                    result = values.Count;
                    break;
                case SummaryItemType.Min:
                    result = values.OrderBy(v => v, Comparer<object>.Default).FirstOrDefault();
                    break;
                case SummaryItemType.Max:
                    result = values.OrderBy(v => v, Comparer<object>.Default).LastOrDefault();
                    break;
                case SummaryItemType.Average:
                    result = values.Count == 0 ? 0m : values.Average(v => Convert.ToDecimal(v, CultureInfo.CurrentCulture));
                    break;
                case SummaryItemType.Sum:
                    result = values.Sum(v => Convert.ToDecimal(v, CultureInfo.CurrentCulture));
                    break;
                default:
                    return string.Empty;
            }
            string format = string.IsNullOrEmpty(item.DisplayFormat) ? "{0}" : item.DisplayFormat.Contains("{") ? item.DisplayFormat : "{0:" + item.DisplayFormat + "}";
            return string.Format(CultureInfo.CurrentCulture, format, result);
        }

        private void RenderPager(HtmlTextWriter writer)
        {
            if (PageSize <= 0 || VisibleRowCount <= PageSize)
            {
                if (PageSize <= 0 && VisibleRowCount > SettingsPager.PageSize && SettingsPager.Mode != GridViewPagerMode.ShowAllRecords)
                    writer.Write(Link(SettingsPager.Summary.AllPagesText == null ? "1" : string.Format(CultureInfo.CurrentCulture, SettingsPager.Summary.AllPagesText, 1, PageCount, VisibleRowCount), "PAGE|0", null));
                return;
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "dxgvPager");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.WriteEncodedText(string.Format(CultureInfo.CurrentCulture, SettingsPager.Summary.Text ?? "{0}/{1}", PageIndex + 1, PageCount, VisibleRowCount) + " ");
            if (PageIndex > 0)
                writer.Write(Link(SettingsPager.PrevPageButton.Text, "PAGE|" + (PageIndex - 1), null) + " ");
            for (int page = 0; page < PageCount; page++)
                writer.Write(page == PageIndex ? "<b>" + (page + 1) + "</b> " : Link((page + 1).ToString(CultureInfo.InvariantCulture), "PAGE|" + page, null) + " ");
            if (PageIndex < PageCount - 1)
                writer.Write(Link(SettingsPager.NextPageButton.Text, "PAGE|" + (PageIndex + 1), null) + " ");
            if (SettingsPager.AllButton.Visible)
                writer.Write(Link(SettingsPager.AllButton.Text, "ALL", null));
            writer.RenderEndTag();
        }

        private int PageCount => PageSize <= 0 ? 1 : (VisibleRowCount + PageSize - 1) / PageSize;

        /// <summary>Renders a control that lives in the grid's own Controls inside a table cell.</summary>
        private sealed class TemplateRenderer : Control
        {
            private readonly Control _target;

            public TemplateRenderer(Control target)
            {
                _target = target;
            }

            protected override void Render(HtmlTextWriter writer)
            {
                _target.RenderControl(writer);
            }
        }

        protected override void RenderChildren(HtmlTextWriter writer)
        {
        }
    }
}

namespace DevExpress.Web.Data
{
    public class ASPxDataInsertingEventArgs : CancelEventArgs
    {
        public ASPxDataInsertingEventArgs(OrderedDictionary newValues)
        {
            NewValues = newValues;
        }

        public OrderedDictionary NewValues { get; }
    }

    public class ASPxDataUpdatingEventArgs : CancelEventArgs
    {
        public ASPxDataUpdatingEventArgs(OrderedDictionary keys, OrderedDictionary newValues, OrderedDictionary oldValues)
        {
            Keys = keys;
            NewValues = newValues;
            OldValues = oldValues;
        }

        public OrderedDictionary Keys { get; }
        public OrderedDictionary NewValues { get; }
        public OrderedDictionary OldValues { get; }
    }

    public class ASPxDataDeletingEventArgs : CancelEventArgs
    {
        public OrderedDictionary Keys { get; } = new OrderedDictionary();
        public OrderedDictionary Values { get; } = new OrderedDictionary();
    }

    public class ASPxDataInitNewRowEventArgs : EventArgs
    {
        public OrderedDictionary NewValues { get; } = new OrderedDictionary(StringComparer.OrdinalIgnoreCase);
    }

    public class ASPxDataValidationEventArgs : EventArgs
    {
        public ASPxDataValidationEventArgs(bool isNewRow)
        {
            IsNewRow = isNewRow;
        }

        public bool IsNewRow { get; }
        public OrderedDictionary Keys { get; } = new OrderedDictionary();
        public OrderedDictionary NewValues { get; } = new OrderedDictionary();
        public OrderedDictionary OldValues { get; } = new OrderedDictionary();
        public Dictionary<GridViewColumn, string> Errors { get; } = new Dictionary<GridViewColumn, string>();
        public string RowError { get; set; }
        public bool HasErrors => Errors.Count > 0 || !string.IsNullOrEmpty(RowError);
    }

    public class ASPxStartRowEditingEventArgs : CancelEventArgs
    {
        public ASPxStartRowEditingEventArgs(object editingKeyValue)
        {
            EditingKeyValue = editingKeyValue;
        }

        public object EditingKeyValue { get; }
    }

    public delegate void ASPxDataInsertingEventHandler(object sender, ASPxDataInsertingEventArgs e);
    public delegate void ASPxDataUpdatingEventHandler(object sender, ASPxDataUpdatingEventArgs e);
    public delegate void ASPxDataDeletingEventHandler(object sender, ASPxDataDeletingEventArgs e);
    public delegate void ASPxDataInitNewRowEventHandler(object sender, ASPxDataInitNewRowEventArgs e);
    public delegate void ASPxDataValidationEventHandler(object sender, ASPxDataValidationEventArgs e);
    public delegate void ASPxStartRowEditingEventHandler(object sender, ASPxStartRowEditingEventArgs e);
}
