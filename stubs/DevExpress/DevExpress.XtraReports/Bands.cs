// Stand-in for the bands of DevExpress.XtraReports.UI (DevExpress XtraReports): report header and
// footer, page header and footer, margins, group header and footer, detail and detail report bands.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public abstract class Band : XRControl
    {
        protected Band()
        {
            SizeF = new System.Drawing.SizeF(650f, 100f);
        }

        public MultiColumn MultiColumn { get; } = new MultiColumn();
        public PageBreak PageBreak { get; set; }
        public bool KeepTogether { get; set; }
    }

    public class MultiColumn
    {
        public MultiColumnMode Mode { get; set; }
        public int ColumnCount { get; set; } = 1;
        public float ColumnWidth { get; set; }
        public float ColumnSpacing { get; set; }
    }

    public class BandCollection : Collection<Band>
    {
        private readonly XtraReportBase _owner;

        public BandCollection(XtraReportBase owner)
        {
            _owner = owner;
        }

        public void AddRange(Band[] bands)
        {
            foreach (Band band in bands)
                Add(band);
        }

        public T GetBandByType<T>() where T : Band
        {
            return this.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// In this stub only inserting a band sets its Parent to the report; replacing a band by
        /// index does not. In DevExpress, any band placed in a report's Bands belongs to that
        /// report.
        /// </summary>
        protected override void InsertItem(int index, Band item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    public class GroupField
    {
        public GroupField()
        {
        }

        public GroupField(string fieldName)
            : this(fieldName, XRColumnSortOrder.Ascending)
        {
        }

        public GroupField(string fieldName, XRColumnSortOrder sortOrder)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; } = XRColumnSortOrder.Ascending;
    }

    public class GroupFieldCollection : Collection<GroupField>
    {
        public void AddRange(GroupField[] fields)
        {
            foreach (GroupField field in fields)
                Add(field);
        }
    }

    public class TopMarginBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    public class ReportHeaderBand : Band
    {
    }

    public class ReportFooterBand : Band
    {
    }

    public class PageHeaderBand : Band
    {
    }

    public class PageFooterBand : Band
    {
    }

    public class DetailBand : Band
    {
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
    }

    public class GroupHeaderBand : Band
    {
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public bool RepeatEveryPage { get; set; }
        public int Level { get; set; }
    }

    public class GroupFooterBand : Band
    {
        public int Level { get; set; }
    }

    /// <summary>A nested report printed for each row of its parent: its data is its own DataSource,
    /// or the DataMember list of the parent's current row.</summary>
    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
    }
}
