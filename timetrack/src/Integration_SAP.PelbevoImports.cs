using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace time.track
{
    public partial class Integration_SAP
    {
        public SAPPelbevoImportReasons PelbevoImportReasons { get; private set; }
        public SAPPelbevoImportSchedules PelbevoImportSchedules { get; private set; }

        /// <summary>The Pelbevo imports' pages (the reasons and the work schedules of the customer's SAP).</summary>
        private void AddPelbevoImportPages(FormMain main)
        {
            PelbevoImportReasons = new SAPPelbevoImportReasons(main) { Dock = DockStyle.Fill };
            PelbevoImportReasons.SetPatternFormReference(this);
            PelbevoImportReasons.InitializeLanguageResource();
            AddImportPage(PelbevoImportReasons, "import_hours_reason");
            PelbevoImportSchedules = new SAPPelbevoImportSchedules(main) { Dock = DockStyle.Fill };
            PelbevoImportSchedules.SetPatternFormReference(this);
            PelbevoImportSchedules.InitializeLanguageResource();
            AddImportPage(PelbevoImportSchedules, "import_schedule");
        }

        private void AddImportPage(Control screen, string caption)
        {
            var page = new TabPage(global::track.resources.Language.GetString(caption)) { Name = "tabPage" + screen.Name };
            page.Controls.Add(screen);
            tabs.TabPages.Add(page);
        }
    }

    public static partial class TrackApi
    {
        /// <summary>
        /// The SAP fields whose value a property of another name holds, as the exports send them:
        /// a reason's Code goes to SAP as Subty (SAP.ExportToWS); Atext is the absence type's name.
        /// </summary>
        private static readonly Dictionary<string, string> SapFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Subty"] = "Code",
            ["Atext"] = "Name"
        };

        /// <summary>
        /// One object a row: each column sets the writable property of its name (case aside), or of
        /// the name its SAP field stands for; a column that names none is left.
        /// </summary>
        public static List<T> ConvertToList<T>(DataTable table) where T : new()
        {
            var list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (DataColumn column in table.Columns)
                {
                    PropertyInfo property = typeof(T).GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                        ?? (SapFields.TryGetValue(column.ColumnName, out string name) ? typeof(T).GetProperty(name) : null);
                    if (property != null && property.CanWrite && row[column] != DBNull.Value)
                    {
                        Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        property.SetValue(item, Convert.ChangeType(row[column], type));
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}
