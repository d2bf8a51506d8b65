    /*
     * Exports whatever grid sits next to this control on its host page to a PDF or Excel download.
     * GetVisibleDataFromGrid first looks for the grid by ID in the parent's naming container, then
     * searches the parent's control tree. It copies the exportable columns and rows into a
     * DataTable. Each column gets a typed schema from ResolveColumnDataType, and each cell is read
     * through GetExportCellValue and ConvertCellValue. The click handlers name the file after
     * GetTitle and hand the table to the host page, which must be a BasePageExtended.
     * TranslateColumns is a separate helper that copies a table with localized headers, all of
     * string type.
     */
    using DevExpress.Web;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using global::track.infrastructure.logging;
    using global::track.resources.Resources.Localization;

    public partial class GenericExport : UserControl
    {
        /// <summary>
        /// Maps raw column names to localized header text. Because the Lazy is static, the resource
        /// strings are read once, on first access, and then shared by every later request.
        /// </summary>
        private static readonly Lazy<Dictionary<string, string>> LazyColumnTranslations = new Lazy<Dictionary<string, string>>(() => new Dictionary<string, string>
        {
            {"number", Resx.Number},
            {"name", Resx.Name},
            {"date", Resx.Date},
            {"hour", Resx.Hour},
            {"mtName", Resx.Type},
            {"justification", Resx.Observations},
            {"deviceName", Resx.Device},
            {"coordinates", Resx.Coordinates}
        });

        private static Dictionary<string, string> ColumnTranslations => LazyColumnTranslations.Value;

        /// <summary>
        /// Matched against GridViewDataColumn.Name in ShouldExportColumn and against DataColumn
        /// names in TranslateColumns.
        /// </summary>
        private static readonly List<string> IgnoredColumns = new List<string>
        {
            "delete",
            "photo"
        };

        /// <summary>
        /// Fixed types keyed by grid column Name. ResolveColumnDataType checks them before anything
        /// else, so a column named "hour" becomes TimeSpan whatever its caption says.
        /// </summary>
        private static readonly Dictionary<string, Type> ColumnTypeMappings = new Dictionary<string, Type>
        {
            { "number", typeof(int) },
            { "date", typeof(DateTime) },
            { "hour", typeof(TimeSpan) }
        };

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns one of four type keywords into a CLR type. Any other text, including null, yields
        /// string.
        /// </summary>
        private Type GetColumnType(string typeInfo)
        {
            if (typeInfo == "int")
            {
                return typeof(int);
            }

            if (typeInfo == "decimal")
            {
                return typeof(decimal);
            }

            if (typeInfo == "datetime")
            {
                return typeof(DateTime);
            }

            if (typeInfo == "timespan")
            {
                return typeof(TimeSpan);
            }

            return typeof(string); // Tipo predeterminado si no se reconoce ninguno
        }

        /// <summary>
        /// Values are later read by FieldName, so an unbound column with an empty FieldName is left
        /// out along with hidden columns and those whose Name is in IgnoredColumns.
        /// </summary>
        private static bool ShouldExportColumn(GridViewDataColumn dataColumn)
        {
            if (!dataColumn.Visible || IgnoredColumns.Contains(dataColumn.Name))
            {
                return false;
            }

            return !string.IsNullOrEmpty(dataColumn.FieldName);
        }

        // Resolves the funcional type of the column for Excel export, avoiding DBNull with type int/decimal.
        // Strategy: mapping by column name -> mapping by caption/settings -> fallback by column type.
        private Type ResolveColumnDataType(GridViewDataColumn dataColumn)
        {
            Type mappedType;
            if (!string.IsNullOrEmpty(dataColumn.Name) &&
                ColumnTypeMappings.TryGetValue(dataColumn.Name, out mappedType))
            {
                return mappedType;
            }

            // The edit-form caption acts as a type hint, and only the four exact keywords are
            // honoured. An ordinary caption such as a display label falls through to the
            // column-kind checks.
            var infoBlock = dataColumn.EditFormSettings?.Caption;
            if (!string.IsNullOrEmpty(infoBlock))
            {
                if (infoBlock == "int" || infoBlock == "decimal" || infoBlock == "datetime" || infoBlock == "timespan")
                {
                    return GetColumnType(infoBlock);
                }
            }

            // Check columns become bool and date columns DateTime. Every other kind, including
            // combo columns whose display text is exported, stays string.
            if (dataColumn is GridViewDataCheckColumn)
            {
                return typeof(bool);
            }

            if (dataColumn is GridViewDataDateColumn)
            {
                return typeof(DateTime);
            }

            return typeof(string);
        }

        // Normalizes the value to the target type so that Excel doesn't fail with DBNull in non-nullable columns.
        private static object ConvertCellValue(object value, Type targetType)
        {
            // Both null and DBNull come back as DBNull, so an empty cell never needs a conversion.
            if (value == null || value == DBNull.Value)
            {
                return DBNull.Value;
            }

            var valueType = value.GetType();
            // A value that already is the target type, or derives from it, is returned unchanged.
            if (targetType.IsAssignableFrom(valueType))
            {
                return value;
            }

            // Numbers, strings and DateTime values are converted using the current culture. For
            // example, the string "3,5" becomes the decimal 3.5 under a culture that uses the
            // comma as its decimal separator. A failed conversion throws, which ends the whole
            // export in the click handler's catch.
            if (value is IConvertible)
            {
                return Convert.ChangeType(value, targetType, CultureInfo.CurrentCulture);
            }

            // Fallback: try from string
            return Convert.ChangeType(value.ToString(), targetType, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads one visible row's raw field value. For combo-box columns it returns the matching
        /// item's display text instead, falling back to the raw value when no text is found.
        /// </summary>
        private static object GetExportCellValue(ASPxGridView grid, int visibleRowIndex, GridViewDataColumn dataColumn)
        {
            var rowValue = grid.GetRowValues(visibleRowIndex, dataColumn.FieldName);
            var comboColumn = dataColumn as GridViewDataComboBoxColumn;
            if (comboColumn != null)
            {
                var displayText = ResolveComboBoxDisplayText(comboColumn, rowValue);
                if (!string.IsNullOrEmpty(displayText))
                {
                    return displayText;
                }
            }

            return rowValue;
        }

        /// <summary>
        /// Scans the combo's data source in order and compares each item's ValueField with the cell
        /// value using Equals, so the types must match: a boxed int 5 does not equal a long 5.
        /// Returns null when the value is empty, the data source or either field name is missing,
        /// or nothing matches.
        /// </summary>
        private static string ResolveComboBoxDisplayText(GridViewDataComboBoxColumn comboColumn, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            var properties = comboColumn.PropertiesComboBox;
            if (properties?.DataSource == null ||
                string.IsNullOrEmpty(properties.ValueField) ||
                string.IsNullOrEmpty(properties.TextField))
            {
                return null;
            }

            foreach (var item in (System.Collections.IEnumerable)properties.DataSource)
            {
                var itemValue = DataBinder.Eval(item, properties.ValueField);
                if (itemValue != null && itemValue.Equals(value))
                {
                    return DataBinder.Eval(item, properties.TextField)?.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Works in two passes over the grid's columns that apply the same filter and naming rule.
        /// The first pass adds the typed columns; the second runs once per visible row and uses the
        /// identical names to find each cell's column. With no grid found, the table has no columns
        /// or rows, and the click handlers then skip the download.
        /// </summary>
        private DataTable GetVisibleDataFromGrid()
        {
            var table = new DataTable();
            // FindControl searches only the parent's naming container. The recursive search is the
            // fallback and returns the first grid found depth-first.
            var grid = this.Parent.FindControl("ASPxGridView1") as ASPxGridView;
            if (grid == null)
            {
                grid = FindControlRecursive(this.Parent, typeof(ASPxGridView)) as ASPxGridView;
            }

            if (grid != null)
            {
                // Counts how often each header text has appeared, so repeated captions get a
                // numeric suffix.
                var addedColumnNames = new Dictionary<string, int>();

                foreach (var column in grid.Columns)
                {
                    var dataColumn = column as GridViewDataColumn;
                    if (dataColumn != null && ShouldExportColumn(dataColumn))
                    {
                        var columnName = !string.IsNullOrEmpty(dataColumn.Caption) ? dataColumn.Caption : dataColumn.FieldName;

                        // With three columns all captioned "Name", the headers become "Name",
                        // "Name2" and "Name3".
                        if (addedColumnNames.ContainsKey(columnName))
                        {
                            addedColumnNames[columnName]++;
                            columnName += addedColumnNames[columnName];
                        }
                        else
                        {
                            addedColumnNames[columnName] = 1;
                        }

                        // Keep the functional type of the column even if exported values are null.
                        // If we use typeof(object) and all values are null in a page (e.g., assets without username),
                        // ClosedXML cannot infer a numeric/date type and throws InvalidCastException.
                        var columnType = ResolveColumnDataType(dataColumn);

                        table.Columns.Add(columnName, columnType);
                    }
                }

                for (int i = 0; i < grid.VisibleRowCount; i++)
                {
                    var row = table.NewRow();
                    // The counter is reset for every row so that the same columns regenerate the
                    // same suffixed names as in the header pass.
                    addedColumnNames.Clear();

                    foreach (var column in grid.Columns)
                    {
                        var dataColumn = column as GridViewDataColumn;
                        if (dataColumn != null && ShouldExportColumn(dataColumn))
                        {
                            var columnName = !string.IsNullOrEmpty(dataColumn.Caption) ? dataColumn.Caption : dataColumn.FieldName;

                            if (addedColumnNames.ContainsKey(columnName))
                            {
                                addedColumnNames[columnName]++;
                                columnName += addedColumnNames[columnName];
                            }
                            else
                            {
                                addedColumnNames[columnName] = 1;
                            }

                            // Guards against a row-pass name that the header pass never added.
                            if (table.Columns.Contains(columnName))
                            {
                                // Adjust the value to the type declared in the target column.
                                var cellValue = GetExportCellValue(grid, i, dataColumn);
                                if (cellValue != null && cellValue != DBNull.Value)
                                {
                                    var targetType = table.Columns[columnName].DataType;
                                    cellValue = ConvertCellValue(cellValue, targetType);
                                }
                                // A DataRow cell cannot hold a plain null, so empty values are
                                // stored as DBNull.
                                row[columnName] = cellValue ?? DBNull.Value;
                            }
                        }
                    }

                    table.Rows.Add(row);
                }
            }

            return table;
        }

        /// <summary>
        /// Pre-order depth-first search. It tests a control, then all of that control's
        /// descendants, then the next sibling, and returns the first control whose type is or
        /// derives from controlType, or null if there is none.
        /// </summary>
        private Control FindControlRecursive(Control parent, Type controlType)
        {
            foreach (Control control in parent.Controls)
            {
                if (controlType.IsAssignableFrom(control.GetType()))
                {
                    return control;
                }

                var foundControl = FindControlRecursive(control, controlType);
                if (foundControl != null)
                {
                    return foundControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Picks the file-name base in priority order: the non-blank text of the "ASPxLabelTitle"
        /// label, then the page title, then a resource default. For example, a label text of
        /// "Report " yields "Report.pdf".
        /// </summary>
        protected string GetTitle()
        {
            var lblTitleGrid = this.Parent.FindControl("ASPxLabelTitle") as Label;
            if (lblTitleGrid != null && !string.IsNullOrWhiteSpace(lblTitleGrid.Text))
            {
                return lblTitleGrid.Text.Trim();
            }

            if (!string.IsNullOrWhiteSpace(Page.Title))
            {
                return Page.Title.Trim();
            }

            return Resx.File; // Título predeterminado si no hay Label ni Title del HTML
        }

        /// <summary>
        /// Downloads only when at least one row was exported. Any exception, including a failed
        /// cast of a host page that is not a BasePageExtended, is logged and swallowed so the
        /// postback still completes.
        /// </summary>
        protected void ImageButtonPDF_Click1(object sender, ImageClickEventArgs e)
        {
            try
            {
                var table = GetVisibleDataFromGrid();
                if (table != null && table.Rows.Count > 0)
                {
                    var filename = GetTitle() + ".pdf";
                    ((BasePageExtended)Page).DownloadPdfFile(filename, table);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error exporting Excel file.", ex);
            }
        }

        /// <summary>
        /// Same flow as the PDF handler, but builds an .xlsx download.
        /// </summary>
        protected void ImageButtonXLS_Click1(object sender, ImageClickEventArgs e)
        {
            try
            {
                var table = GetVisibleDataFromGrid();
                if (table != null && table.Rows.Count > 0)
                {
                    var filename = GetTitle() + ".xlsx";
                    ((BasePageExtended)Page).DownloadExcelFile(filename, table);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error exporting Excel file.", ex);
            }
        }

        /// <summary>
        /// Returns a copy with string-typed columns. It drops ignored columns and any column whose
        /// name starts with "id" in any letter case (e.g. "idUser" or "IDS"), and renames the rest
        /// through ColumnTranslations, so "mtName" takes the localized Type text.
        /// </summary>
        private DataTable TranslateColumns(DataTable originalTable)
        {
            DataTable translatedTable = new DataTable();

            // Create the new columns with translated names and filter out ignored columns
            foreach (DataColumn column in originalTable.Columns)
            {
                if (!IgnoredColumns.Contains(column.ColumnName) && !column.ColumnName.StartsWith("id", StringComparison.OrdinalIgnoreCase))
                {
                    string newColumnName = ColumnTranslations.ContainsKey(column.ColumnName)
                        ? ColumnTranslations[column.ColumnName]
                        : column.ColumnName;
                    translatedTable.Columns.Add(newColumnName, typeof(string));
                }
            }

            // Copy the data from the original table, skipping ignored columns
            foreach (DataRow row in originalTable.Rows)
            {
                DataRow newRow = translatedTable.NewRow();
                foreach (DataColumn column in originalTable.Columns)
                {
                    if (!IgnoredColumns.Contains(column.ColumnName) && !column.ColumnName.StartsWith("id", StringComparison.OrdinalIgnoreCase))
                    {
                        string newColumnName = ColumnTranslations.ContainsKey(column.ColumnName)
                            ? ColumnTranslations[column.ColumnName]
                            : column.ColumnName;
                        // The same filter and rename from the schema pass are recomputed here, so
                        // each value lands in its translated column.
                        newRow[newColumnName] = row[column.ColumnName];
                    }
                }
                translatedTable.Rows.Add(newRow);
            }

            return translatedTable;
        }

    }
