using track.application.Enums;

namespace track.application.Models;

/// <summary>
/// One condition of a generic query: a column, an operator and its value or values. The
/// repository turns it into a parameterised SQL predicate on the bracketed column name.
/// </summary>
public sealed class CrudFilter
{
    public string ColumnName { get; set; } = string.Empty;
    public FilterOperator Operator { get; set; }

    /// <summary>
    /// The value of a single-value operator (Equal, Like, GreaterThan, LessThan and their OrEqual
    /// forms).
    /// </summary>
    public object? Value { get; set; }

    /// <summary>
    /// The values of In, and the two bounds of Between (from, to).
    /// </summary>
    public IEnumerable<object>? Values { get; set; }

    public static CrudFilter Equal(string columnName, object? value) =>
        new() { ColumnName = columnName, Operator = FilterOperator.Equal, Value = value };

    public static CrudFilter GreaterThanOrEqual(string columnName, object? value) =>
        new() { ColumnName = columnName, Operator = FilterOperator.GreaterThanOrEqual, Value = value };

    public static CrudFilter LessThanOrEqual(string columnName, object? value) =>
        new() { ColumnName = columnName, Operator = FilterOperator.LessThanOrEqual, Value = value };

    /// <summary>
    /// Takes any list (Guids, strings, ints); the values are copied, so later changes to the
    /// caller's list do not reach the filter.
    /// </summary>
    public static CrudFilter In<T>(string columnName, IEnumerable<T>? values) =>
        new() { ColumnName = columnName, Operator = FilterOperator.In, Values = values?.Cast<object>().ToList() };

    public static CrudFilter Between(string columnName, object? from, object? to) =>
        new() { ColumnName = columnName, Operator = FilterOperator.Between, Values = new List<object> { from, to } };

    public static CrudFilter IsNull(string columnName) =>
        new() { ColumnName = columnName, Operator = FilterOperator.IsNull };
}
