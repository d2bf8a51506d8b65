using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace time.track
{
    /// <summary>
    /// The members of the header-height helper that the scales screens call: the field names whose
    /// headers it sizes (Fields), the tooltip it shows, and the handlers Enable attaches.
    /// </summary>
    public partial class AutoHeightHelper
    {
        private readonly ToolTipController toolTipController;

        public AutoHeightHelper()
        {
        }

        public AutoHeightHelper(int rowHeight, ToolTipController toolTipController)
        {
            this.toolTipController = toolTipController;
        }

        /// <summary>The field names of the columns whose headers are sized to their captions.</summary>
        public List<string> Fields { get; } = new List<string>();

        /// <summary>Lets the tooltip show the long captions of the sized headers as formatted text.</summary>
        public void InitializeTooltip()
        {
            if (toolTipController != null)
            {
                toolTipController.AllowHtmlText = true;
            }
        }

        /// <summary>Draws the header of a listed column (or of any column when none is listed) at the height its caption needs.</summary>
        private void OnCustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null || (Fields.Count > 0 && !Fields.Contains(e.Column.FieldName)))
            {
                return;
            }
            Size size = CalcHeaderSize(e.Cache, e.Info, e.Column.GetCaption());
            if (size.Height > view.ColumnPanelRowHeight)
            {
                view.ColumnPanelRowHeight = size.Height;
            }
        }

        private void OnRowHeightChanged(object sender, EventArgs e)
        {
            ResetColumnPanelRowHeight();
            EnableRowAutoHeight();
        }
    }
}
