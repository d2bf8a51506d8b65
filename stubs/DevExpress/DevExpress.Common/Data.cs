// Stand-in for DevExpress.Data (DevExpress Data library): the summary and unbound column kinds that
// grids use.
namespace DevExpress.Data
{
    public enum SummaryItemType
    {
        Sum,
        Min,
        Max,
        Count,
        Custom,
        Average,
        None
    }

    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }

    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }
}
