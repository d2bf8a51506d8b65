/*
 * Hooks this helper's header-drawing and row-height handlers to a DevExpress GridView's
 * CustomDrawColumnHeader and RowHeightChanged events, and unhooks the same pair. Its private
 * helpers reset the column panel height, turn on row auto height, and size a header from its
 * wrapped text.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace time.track
{
    public partial class AutoHeightHelper
    {
        private readonly GridView view;

        public AutoHeightHelper(GridView view)
        {
            this.view = view;
        }

        
        public void EnableColumnPanelAutoHeight()
        {
            view.CustomDrawColumnHeader += OnCustomDrawColumnHeader;
            view.RowHeightChanged += OnRowHeightChanged;
        }

        private void ResetColumnPanelRowHeight()
        {
            // Writes only when the height is nonzero; a height of 0 is also the condition
            // EnableRowAutoHeight checks.
            if (view.ColumnPanelRowHeight != 0)
            {
                view.ColumnPanelRowHeight = 0;
            }
        }

        private void EnableRowAutoHeight()
        {
            if (view.ColumnPanelRowHeight == 0)
            {
                view.OptionsView.RowAutoHeight = true;
            }
        }

        private Size CalcHeaderSize(GraphicsCache cache, HeaderObjectInfoArgs args, string text)
        {
            // Width pads the bounds by 10 for text over 15 characters, else by 15. Height is the
            // text measured with wrapping at bounds width + 15, plus 10. Example: bounds 100 wide
            // and a 20-character caption give width 110.
            return new Size(
                args.Bounds.Width +
                (text.Length > 15 ? 10 : 15),
                (int)args.Cache.CalcTextSize(
                    text,
                    args.Appearance.Font,
                    args.Bounds.Width + 15).Height + 10);
        }

        public void DisableColumnPanelAutoHeight()
        {
            view.CustomDrawColumnHeader -=
                OnCustomDrawColumnHeader;
            view.RowHeightChanged -=
                OnRowHeightChanged;
        }
    }
}
