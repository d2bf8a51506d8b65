// Stand-in for DevExpress.XtraGrid.Views.BandedGrid (DevExpress WinForms): banded views are shown as
// plain grid views; bands only group their columns' captions.
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView
    {
        public GridBandCollection Bands { get; } = new GridBandCollection();
    }

    public class AdvBandedGridView : BandedGridView
    {
    }

    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; set; }
        public int RowIndex { get; set; }
        public int ColVIndex { get; set; }
    }

    public class GridBand
    {
        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        public bool Visible { get; set; } = true;
        public int Width { get; set; }
        public List<BandedGridColumn> Columns { get; } = new List<BandedGridColumn>();
        public GridBandCollection Children { get; } = new GridBandCollection();
    }

    public class GridBandCollection : List<GridBand>
    {
        public void AddRange(GridBand[] bands) => base.AddRange(bands);
    }
}
