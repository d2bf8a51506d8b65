// Stand-in for DevExpress.Utils.FormatInfo (DevExpress WinForms): the display format of a grid
// column, which the grid gives its DataGridView column.
namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
    }
}
