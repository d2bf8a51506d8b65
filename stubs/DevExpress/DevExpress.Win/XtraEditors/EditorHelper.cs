// Shared pieces of the DevExpress.XtraEditors stand-in: the tooltip every editor's ToolTip property
// shows through, and value conversion helpers.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    internal static class EditorHelper
    {
        private static readonly ToolTip toolTip = new ToolTip();

        public static void SetToolTip(Control control, string text) => toolTip.SetToolTip(control, text ?? "");

        public static bool IsNull(object value) => value == null || value is DBNull;
    }
}
