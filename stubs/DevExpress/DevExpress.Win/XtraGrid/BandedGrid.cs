// Stand-in for DevExpress.XtraGrid.Views.BandedGrid (DevExpress WinForms): banded views are shown as
// plain grid views; a band keeps its caption.
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class AdvBandedGridView : GridView
    {
    }

    public class BandedGridColumn : GridColumn
    {
    }

    public class GridBand
    {
        public string Caption { get; set; } = "";
    }
}
