/*
 * Looks screen texts up in time.track.Resources, following the current UI culture, and writes them
 * onto WinForms controls and DevExpress grid columns by their Name. A key with no entry returns
 * the key itself. The two Load methods leave a control's text or a column's caption unchanged when
 * its name has no entry.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace time.track
{
    /// <summary>
    /// The screens' texts by key (ResourceLoader.GetString/GetString2, the message properties), read
    /// from time.track.Resources; a key with no text gives the key. LoadControlResources and
    /// LoadResourcesOnGridView put the text stored under a control's or a column's name on it.
    /// </summary>
    public static partial class ResourceLoader
    {
        public static string GetString(string key)
        {
            // For example, a missing key "Foo" returns "Foo", so a screen shows the key rather
            // than an empty string.
            return Resources.ResourceManager.GetString(key) ?? key;
        }

        public static string GetString2(string key)
        {
            return GetString(key);
        }

        public static void LoadControlResources(Control control)
        {
            foreach (Control child in control.Controls)
            {
                string text = Resources.ResourceManager.GetString(child.Name);
                if (text != null)
                {
                    child.Text = text;
                }
                // Recurses depth-first so that nested containers, such as panels inside a layout,
                // are covered at every level.
                LoadControlResources(child);
            }
        }

        public static void LoadResourcesOnGridView(GridView view)
        {
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.Columns)
            {
                // Keyed by the column's Name, such as gridColumnDate, not by its FieldName. Only
                // this view's Columns are touched.
                string text = Resources.ResourceManager.GetString(column.Name);
                if (text != null)
                {
                    column.Caption = text;
                }
            }
        }

        public static string Message_NotSelectedText => GetString(nameof(Message_NotSelectedText));
        public static string Message_NotSelected_Title => GetString(nameof(Message_NotSelected_Title));
        public static string keyboard_OK => GetString(nameof(keyboard_OK));
        public static string buttonCancel => GetString(nameof(buttonCancel));
        public static string serviceShowExceptions_ExceptionsIgnore => GetString(nameof(serviceShowExceptions_ExceptionsIgnore));
        public static string serviceShowExceptions_ExceptionError => GetString(nameof(serviceShowExceptions_ExceptionError));
        public static string Message_Error => GetString(nameof(Message_Error));
        public static string Message_LogInError_Message => GetString(nameof(Message_LogInError_Message));
        public static string Message_LogInError_Title => GetString(nameof(Message_LogInError_Title));
    }
}
