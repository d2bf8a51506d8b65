// Stand-in for SQL Server: turns the T-SQL of one statement (parsed by ScriptDom) into SQLite SQL,
// typing every expression as SQL Server would, so that values compare, convert and come back as
// SQL Server gives them. What SQLite lacks is done by the ss_* functions of Functions.cs.
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

/// <summary>
/// Translates one parsed T-SQL statement into SQLite SQL text and tracks a SqlType for each
/// expression it emits. Query, Insert, Update and Delete each open a Scope and first emit the WITH
/// prefix from Ctes. Each FROM item then adds a Source to the scope, and column references are
/// found through FindColumn, searching from the innermost scope outward. That is why Spec
/// translates FROM before the select list and predicates that read it. The tracked types decide
/// where CoerceSql conversions or COLLATE NOCASE are added in comparisons, CASE, IN, BETWEEN and
/// function arguments, and the names of referenced variables collect in Parameters.
/// </summary>
public sealed class Col
{
    public string Name;
    public SqlType Type;
    public Col(string name, SqlType type) { Name = name; Type = type; }
}

/// <summary>A table, view, CTE, derived table or APPLY that a query reads from.</summary>
public sealed class Source
{
    public string Alias;
    public List<Col> Columns;                 // null: unknown (SQLite resolves)
    public Func<string, (string Sql, SqlType Type)> Apply; // an APPLY: one scalar subquery per column
}

public sealed class Scope
{
    public readonly Scope Parent;
    public readonly List<Source> Sources = new();
    public readonly Dictionary<string, Source> Ctes = new(StringComparer.OrdinalIgnoreCase);
    public readonly List<string> ExtraWhere = new();
    public List<(string Name, SqlType Type)> SelectAliases;
    public Scope(Scope parent) { Parent = parent; }

    public Source Cte(string name)
    {
        for (var s = this; s != null; s = s.Parent)
            if (s.Ctes.TryGetValue(name, out var c)) return c;
        return null;
    }
}

/// <summary>A translated query specification, kept in pieces so that APPLY can reuse them.</summary>
sealed class SpecParts
{
    public bool Distinct;
    public List<(string Name, string Sql, SqlType Type, string Variable)> Items = new();
    public string Tail = "";       // FROM ... WHERE ... GROUP BY ... HAVING ...
    public string OrderLimit = ""; // ORDER BY ... LIMIT ...
    public bool SingleRow;
    public bool HasUnknownStar;
    public string Text() =>
        "SELECT " + (Distinct ? "DISTINCT " : "") +
        string.Join(", ", Items.Select(i => i.Name is { Length: > 0 } ? $"{i.Sql} AS {Translator.Q(i.Name)}" : i.Sql)) +
        Tail + OrderLimit;
}

public sealed class Translator
{
    readonly Session _s;
    public readonly HashSet<string> Parameters = new(StringComparer.OrdinalIgnoreCase);
    bool _xmlText; // inside (SELECT ... FOR XML PATH, TYPE).value(...): the text, not the XML

    public Translator(Session session) { _s = session; }

    public static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

    /// <summary>
    /// Every construct this translation does not handle fails with error 102 at severity 15,
    /// whereas SQL Server would run the statement.
    /// </summary>
    static SqlError Unsupported(TSqlFragment f, string what) =>
        new(102, $"The SQL Server stand-in does not support {what} (line {f?.StartLine}).", 15);

    public static string StorageLiteral(object v) => v switch
    {
        null => "NULL",
        long l => l.ToString(CultureInfo.InvariantCulture),
        double d => d.ToString("R", CultureInfo.InvariantCulture),
        byte[] b => "X'" + System.Convert.ToHexString(b) + "'",
        _ => Lit(System.Convert.ToString(v, CultureInfo.InvariantCulture))
    };

    // ---------------------------------------------------------------- queries

    /// <summary>A whole query with its WITH clause; columns null when only SQLite knows them.</summary>
    public string Query(QueryExpression q, WithCtesAndXmlNamespaces with, Scope outer, List<SqlType> coerce, out List<Col> columns)
    {
        var scope = new Scope(outer);
        string prefix = Ctes(with, scope);
        return prefix + QueryExpr(q, scope, coerce, out columns);
    }

    string Ctes(WithCtesAndXmlNamespaces with, Scope scope)
    {
        if (with == null || with.CommonTableExpressions.Count == 0) return "";
        var parts = new List<string>();
        foreach (var cte in with.CommonTableExpressions)
        {
            string name = cte.ExpressionName.Value;
            var names = cte.Columns.Select(c => c.Value).ToList();
            // For a recursive CTE the anchor member gives the columns the recursive member reads.
            var anchor = cte.QueryExpression;
            while (anchor is BinaryQueryExpression b) anchor = b.FirstQueryExpression;
            var probe = new Translator(_s);
            probe.QueryExpr(anchor, new Scope(scope), null, out var anchorCols);
            scope.Ctes[name] = new Source { Alias = name, Columns = Rename(anchorCols, names) };
            string text = QueryExpr(cte.QueryExpression, new Scope(scope), null, out var cols);
            scope.Ctes[name] = new Source { Alias = name, Columns = Rename(cols, names) };
            parts.Add(Q(name) + (names.Count > 0 ? "(" + string.Join(", ", names.Select(Q)) + ")" : "") + " AS (" + text + ")");
        }
        // Every CTE is emitted under WITH RECURSIVE, and no recursion cap or MAXRECURSION hint is
        // applied, unlike SQL Server, which by default stops a recursive CTE after 100 levels with
        // an error.
        return "WITH RECURSIVE " + string.Join(", ", parts) + " ";
    }

    static List<Col> Rename(List<Col> cols, List<string> names)
    {
        if (cols == null || names.Count == 0) return cols;
        return cols.Select((c, i) => new Col(i < names.Count ? names[i] : c.Name, c.Type)).ToList();
    }

    string QueryExpr(QueryExpression q, Scope scope, List<SqlType> coerce, out List<Col> columns)
    {
        switch (q)
        {
            case QuerySpecification spec:
                {
                    var parts = Spec(spec, scope, coerce);
                    columns = parts.HasUnknownStar ? null : parts.Items.Select(i => new Col(i.Name, i.Type)).ToList();
                    if (spec.ForClause is XmlForClause xml) return ForXmlPath(parts, xml);
                    return parts.Text();
                }
            case QueryParenthesisExpression p:
                {
                    string inner = QueryExpr(p.QueryExpression, scope, coerce, out columns);
                    string order = OrderAndLimit(p.OrderByClause, p.OffsetClause, null, scope, columns, compound: true);
                    return order.Length > 0 ? "SELECT * FROM (" + inner + ")" + order : inner;
                }
            case BinaryQueryExpression b:
                {
                    string left = Member(b.FirstQueryExpression, scope, coerce, out var lc);
                    string right = Member(b.SecondQueryExpression, scope, coerce, out var rc);
                    string op = b.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => b.All ? " UNION ALL " : " UNION ",
                        BinaryQueryExpressionType.Except => " EXCEPT ",
                        _ => " INTERSECT "
                    };
                    columns = lc == null ? null : lc.Select((c, i) => new Col(c.Name, rc != null && i < rc.Count ? SqlType.Higher(c.Type, rc[i].Type) : c.Type)).ToList();
                    // Ordered over the compound's result, as SQL Server does: SQLite's own compound ORDER BY with COLLATE
                    // fails to bind the grouped members' columns ("no such column").
                    string order = OrderAndLimit(b.OrderByClause, b.OffsetClause, null, scope, columns, compound: true);
                    return order.Length > 0 ? "SELECT * FROM (" + left + op + right + ")" + order : left + op + right;
                }
            default:
                throw Unsupported(q, q.GetType().Name);
        }
    }

    /// <summary>A member of UNION/EXCEPT/INTERSECT: SQLite takes no parentheses, ORDER BY or LIMIT there.</summary>
    string Member(QueryExpression q, Scope scope, List<SqlType> coerce, out List<Col> columns)
    {
        string text = QueryExpr(q, scope, coerce, out columns);
        bool wrap = q is QueryParenthesisExpression || q.OrderByClause != null || q is QuerySpecification { TopRowFilter: not null };
        return wrap ? "SELECT * FROM (" + text + ")" : text;
    }

    string ForXmlPath(SpecParts parts, XmlForClause xml)
    {
        // Only the PATH option and its element name are read here, so ROOT adds no root element,
        // unlike SQL Server. A column named with a leading @ also becomes an element rather than
        // an attribute of the row element, as SQL Server would make it.
        var path = xml.Options.FirstOrDefault(o => o.OptionKind == XmlForClauseOptions.Path);
        if (path == null || parts.Items.Count == 0) throw Unsupported(xml, "FOR XML other than PATH");
        string row = path.Value is StringLiteral s ? s.Value : "row";
        var pieces = parts.Items.Select(i =>
            string.IsNullOrEmpty(i.Name) || i.Name == "text()" ? (_xmlText ? i.Sql : $"ss_xml({i.Sql})") : $"'<{i.Name}>' || ss_xml({i.Sql}) || '</{i.Name}>'");
        string value = string.Join(" || ", pieces.Select(p => "ifnull(" + p + ", '')"));
        if (row.Length > 0) value = $"'<{row}>' || {value} || '</{row}>'";
        return $"SELECT group_concat(v, '') FROM (SELECT {value} AS v{parts.Tail}{parts.OrderLimit})";
    }

    SpecParts Spec(QuerySpecification q, Scope outer, List<SqlType> coerce)
    {
        var scope = new Scope(outer);
        var parts = new SpecParts { Distinct = q.UniqueRowFilter == UniqueRowFilter.Distinct };
        var tail = new StringBuilder();
        if (q.FromClause != null)
            tail.Append(" FROM ").Append(string.Join(", ", q.FromClause.TableReferences.Select(t => TableRef(t, scope)).Where(t => t.Length > 0)));
        bool aggregate = false;
        foreach (var element in q.SelectElements)
        {
            switch (element)
            {
                case SelectScalarExpression e:
                    {
                        string sql = Scalar(e.Expression, scope, out var type);
                        aggregate |= IsAggregate(e.Expression);
                        string name = e.ColumnName?.Value ?? (e.Expression is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value : "");
                        parts.Items.Add((name, sql, type, null));
                        break;
                    }
                case SelectSetVariable v:
                    {
                        string sql = Scalar(v.Expression, scope, out var type);
                        aggregate |= IsAggregate(v.Expression);
                        parts.Items.Add(("", sql, type, v.Variable.Name));
                        break;
                    }
                case SelectStarExpression star:
                    {
                        string qualifier = star.Qualifier?.Identifiers.Last().Value;
                        var sources = scope.Sources.Where(s => qualifier == null || s.Alias.Equals(qualifier, StringComparison.OrdinalIgnoreCase)).ToList();
                        if (sources.Count == 0) throw new SqlError(4104, $"The multi-part identifier \"{qualifier}\" could not be bound.");
                        foreach (var s in sources)
                        {
                            if (s.Columns == null)
                            {
                                parts.HasUnknownStar = true;
                                parts.Items.Add(("", Q(s.Alias) + ".*", null, null));
                                continue;
                            }
                            foreach (var c in s.Columns)
                            {
                                var (sql, type) = s.Apply != null ? s.Apply(c.Name) : (Q(s.Alias) + "." + Q(c.Name), c.Type);
                                parts.Items.Add((c.Name, sql, type, null));
                            }
                        }
                        break;
                    }
                default:
                    throw Unsupported(element, element.GetType().Name);
            }
        }
        if (coerce != null)
            for (int i = 0; i < parts.Items.Count && i < coerce.Count; i++)
            {
                var it = parts.Items[i];
                parts.Items[i] = (it.Name, CoerceSql(it.Sql, it.Type, coerce[i], null), coerce[i] ?? it.Type, it.Variable);
            }
        var where = new List<string>(scope.ExtraWhere);
        if (q.WhereClause?.SearchCondition != null) where.Add(Predicate(q.WhereClause.SearchCondition, scope));
        if (where.Count > 0) tail.Append(" WHERE ").Append(string.Join(" AND ", where.Select(w => "(" + w + ")")));
        if (q.GroupByClause != null)
        {
            var groups = q.GroupByClause.GroupingSpecifications.Select(g => g is ExpressionGroupingSpecification eg
                ? Scalar(eg.Expression, scope, out _) : throw Unsupported(g, "this GROUP BY"));
            tail.Append(" GROUP BY ").Append(string.Join(", ", groups));
        }
        if (q.HavingClause != null) tail.Append(" HAVING ").Append(Predicate(q.HavingClause.SearchCondition, scope));
        parts.Tail = tail.ToString();
        scope.SelectAliases = parts.Items.Select(i => (i.Name, i.Type)).ToList();
        parts.OrderLimit = OrderAndLimit(q.OrderByClause, q.OffsetClause, q.TopRowFilter, scope, null, compound: false);
        parts.SingleRow = q.TopRowFilter?.Expression is IntegerLiteral { Value: "1" } ||
                          q.TopRowFilter?.Expression is ParenthesisExpression { Expression: IntegerLiteral { Value: "1" } } ||
                          aggregate && q.GroupByClause == null;
        return parts;
    }

    static bool IsAggregate(ScalarExpression e) => e switch
    {
        FunctionCall f => f.OverClause == null && f.FunctionName.Value.ToUpperInvariant() is "COUNT" or "COUNT_BIG" or "SUM" or "AVG" or "MIN" or "MAX" or "STRING_AGG"
                          || f.Parameters.Any(IsAggregate),
        ParenthesisExpression p => IsAggregate(p.Expression),
        BinaryExpression b => IsAggregate(b.FirstExpression) || IsAggregate(b.SecondExpression),
        CoalesceExpression c => c.Expressions.Any(IsAggregate),
        CastCall c => IsAggregate(c.Parameter),
        ConvertCall c => IsAggregate(c.Parameter),
        _ => false
    };

    string OrderAndLimit(OrderByClause order, OffsetClause offset, TopRowFilter top, Scope scope, List<Col> columns, bool compound)
    {
        var sb = new StringBuilder();
        if (order != null)
        {
            var items = new List<string>();
            foreach (var o in order.OrderByElements)
            {
                string sql;
                SqlType type;
                if (compound)
                {
                    if (o.Expression is ColumnReferenceExpression c)
                    {
                        string name = c.MultiPartIdentifier.Identifiers.Last().Value;
                        sql = Q(name);
                        type = columns?.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Type;
                    }
                    else if (o.Expression is IntegerLiteral i) { sql = i.Value; type = null; }
                    else throw Unsupported(o, "an expression in the ORDER BY of a UNION");
                }
                else sql = OrderTerm(o.Expression, scope, out type);
                // COLLATE NOCASE folds case only for ASCII letters and is applied whatever
                // collation the column has. SQL Server instead follows the column's or database's
                // collation, which may be case-sensitive or may also fold non-ASCII letters.
                if (type?.IsString == true) sql += " COLLATE NOCASE";
                items.Add(sql + (o.SortOrder == SortOrder.Descending ? " DESC" : ""));
            }
            sb.Append(" ORDER BY ").Append(string.Join(", ", items));
        }
        if (top != null)
        {
            if (top.Percent) throw Unsupported(top, "TOP ... PERCENT");
            // The WITH TIES flag of TOP is not read, so rows tied with the last one are cut off at
            // the limit, unlike SQL Server's TOP ... WITH TIES.
            sb.Append(" LIMIT ").Append(Scalar(top.Expression, scope, out _));
        }
        else if (offset != null)
        {
            sb.Append(" LIMIT ").Append(offset.FetchExpression != null ? Scalar(offset.FetchExpression, scope, out _) : "-1");
            sb.Append(" OFFSET ").Append(Scalar(offset.OffsetExpression, scope, out _));
        }
        return sb.ToString();
    }

    string OrderTerm(ScalarExpression e, Scope scope, out SqlType type)
    {
        // ORDER BY may name a select alias; SQLite resolves those itself.
        if (e is ColumnReferenceExpression { MultiPartIdentifier.Count: 1 } c && scope.SelectAliases != null)
        {
            string name = c.MultiPartIdentifier.Identifiers[0].Value;
            var alias = scope.SelectAliases.FirstOrDefault(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (alias.Name != null && FindColumn(scope, null, name, out _, out _) == null)
            {
                type = alias.Type;
                return Q(alias.Name);
            }
        }
        if (e is IntegerLiteral il) { type = null; return il.Value; }
        return Scalar(e, scope, out type);
    }

    // ---------------------------------------------------------------- FROM

    string TableRef(TableReference t, Scope scope)
    {
        switch (t)
        {
            case NamedTableReference n:
                {
                    var (sql, cols, baseName) = TableName(n.SchemaObject, scope);
                    string alias = n.Alias?.Value ?? baseName;
                    scope.Sources.Add(new Source { Alias = alias, Columns = cols });
                    return sql + " AS " + Q(alias);
                }
            case QueryDerivedTable d:
                {
                    string text = QueryExpr(d.QueryExpression, new Scope(scope), null, out var inner);
                    var names = d.Columns.Select(c => c.Value).ToList();
                    var cols = Rename(inner, names);
                    scope.Sources.Add(new Source { Alias = d.Alias.Value, Columns = cols });
                    if (names.Count > 0)
                        // a derived table's column list, as a CTE column list
                        text = "WITH \"__d\"(" + string.Join(", ", names.Select(Q)) + ") AS (" + text + ") SELECT * FROM \"__d\"";
                    return "(" + text + ") AS " + Q(d.Alias.Value);
                }
            case InlineDerivedTable v:
                {
                    var names = v.Columns.Select(c => c.Value).ToList();
                    var rows = v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(x => Scalar(x, scope, out _))) + ")");
                    var types = v.RowValues[0].ColumnValues.Select(x => { Scalar(x, scope, out var ty); return ty; }).ToList();
                    string text = "SELECT " + string.Join(", ", names.Select((n, i) => $"column{i + 1} AS {Q(n)}")) + " FROM (VALUES " + string.Join(", ", rows) + ")";
                    scope.Sources.Add(new Source { Alias = v.Alias.Value, Columns = names.Select((n, i) => new Col(n, types[i])).ToList() });
                    return "(" + text + ") AS " + Q(v.Alias.Value);
                }
            case QualifiedJoin j:
                {
                    string left = TableRef(j.FirstTableReference, scope);
                    string right = TableRef(j.SecondTableReference, scope);
                    string kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.LeftOuter => " LEFT JOIN ",
                        QualifiedJoinType.RightOuter => " RIGHT JOIN ",
                        QualifiedJoinType.FullOuter => " FULL JOIN ",
                        _ => " INNER JOIN "
                    };
                    return left + kind + right + " ON " + Predicate(j.SearchCondition, scope);
                }
            case UnqualifiedJoin u:
                {
                    string left = TableRef(u.FirstTableReference, scope);
                    if (u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin)
                        return left + " CROSS JOIN " + TableRef(u.SecondTableReference, scope);
                    AddApply(u.SecondTableReference, u.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply, scope);
                    return left;
                }
            case JoinParenthesisTableReference p:
                return "(" + TableRef(p.Join, scope) + ")";
            default:
                throw Unsupported(t, t.GetType().Name);
        }
    }

    /// <summary>CROSS/OUTER APPLY of a subquery giving at most one row: each column read becomes a correlated scalar subquery.</summary>
    void AddApply(TableReference t, bool cross, Scope scope)
    {
        if (t is not QueryDerivedTable { QueryExpression: QuerySpecification spec } d)
            throw Unsupported(t, "APPLY of anything but a subquery");
        var inner = Spec(spec, new Scope(scope), null);
        if (!inner.SingleRow) throw Unsupported(t, "APPLY of a subquery that can give more than one row");
        string alias = d.Alias.Value;
        var columns = inner.Items.Select(i => new Col(i.Name, i.Type)).ToList();
        var items = inner.Items;
        string tail = inner.Tail + inner.OrderLimit;
        if (cross && !(spec.GroupByClause == null && spec.SelectElements.OfType<SelectScalarExpression>().All(e => IsAggregate(e.Expression))))
            scope.ExtraWhere.Add("EXISTS (SELECT 1" + tail + ")");
        scope.Sources.Add(new Source
        {
            Alias = alias,
            Columns = columns,
            Apply = name =>
            {
                var item = items.FirstOrDefault(i => i.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (item.Sql == null) throw new SqlError(207, $"Invalid column name '{name}'.");
                return ("(SELECT " + item.Sql + tail + ")", item.Type);
            }
        });
    }

    /// <summary>A table name: this database's, another database's (attached), a CTE or a catalog view.</summary>
    (string Sql, List<Col> Columns, string BaseName) TableName(SchemaObjectName name, Scope scope)
    {
        string baseName = name.BaseIdentifier.Value;
        string schema = name.SchemaIdentifier?.Value;
        string database = name.DatabaseIdentifier?.Value;
        if (schema != null && schema.Equals("sys", StringComparison.OrdinalIgnoreCase))
        {
            var cols = _s.SystemView(baseName);
            return (Q("sys_" + baseName.ToLowerInvariant()), cols, baseName);
        }
        if (database == null && schema == null)
        {
            var cte = scope.Cte(baseName);
            if (cte != null) return (Q(baseName), cte.Columns, baseName);
        }
        if (database != null && !database.Equals(_s.Database, StringComparison.OrdinalIgnoreCase))
        {
            string attached = _s.Attach(database);
            return (Q(attached) + "." + Q(baseName), _s.Columns(baseName, database), baseName);
        }
        return (Q(baseName), _s.Columns(baseName, null), baseName);
    }

    // ---------------------------------------------------------------- data modification

    public string Insert(InsertSpecification ins, WithCtesAndXmlNamespaces with)
    {
        var scope = new Scope(null);
        string prefix = Ctes(with, scope);
        if (ins.Target is not NamedTableReference target) throw Unsupported(ins.Target, "INSERT into this target");
        var (table, tableCols, _) = TableName(target.SchemaObject, scope);
        if (tableCols == null) throw new SqlError(208, $"Invalid object name '{target.SchemaObject.BaseIdentifier.Value}'.");
        List<Col> cols = ins.Columns.Count > 0
            ? ins.Columns.Select(c =>
            {
                string n = c.MultiPartIdentifier.Identifiers.Last().Value;
                return tableCols.FirstOrDefault(x => x.Name.Equals(n, StringComparison.OrdinalIgnoreCase))
                       ?? throw new SqlError(207, $"Invalid column name '{n}'.");
            }).ToList()
            : tableCols.Where(c => !_s.IsIdentity(target.SchemaObject.BaseIdentifier.Value, c.Name)).ToList();
        // defaults that ALTER TABLE added and SQLite could not keep
        var late = _s.LateDefaults(target.SchemaObject.BaseIdentifier.Value)
                     .Where(d => !cols.Any(c => c.Name.Equals(d.Column, StringComparison.OrdinalIgnoreCase))).ToList();
        string lateValues = string.Concat(late.Select(d => ", " + d.Sql));
        string head = prefix + "INSERT INTO " + table + " (" + string.Join(", ", cols.Select(c => Q(c.Name)).Concat(late.Select(d => Q(d.Column)))) + ") ";
        switch (ins.InsertSource)
        {
            case ValuesInsertSource { IsDefaultValues: true }:
                return prefix + "INSERT INTO " + table + " DEFAULT VALUES";
            case ValuesInsertSource v:
                {
                    var rows = new List<string>();
                    foreach (var row in v.RowValues)
                    {
                        if (row.ColumnValues.Count != cols.Count)
                            throw new SqlError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of columns in the VALUES clause must match the number of columns specified in the INSERT statement.");
                        rows.Add("(" + string.Join(", ", row.ColumnValues.Select((x, i) =>
                        {
                            if (x is DefaultLiteral) return Q("__default__");
                            string sql = Scalar(x, scope, out var type);
                            return CoerceSql(sql, type, cols[i].Type, x);
                        })) + lateValues + ")");
                    }
                    if (rows.Any(r => r.Contains("\"__default__\""))) throw Unsupported(ins, "DEFAULT in VALUES");
                    return head + "VALUES " + string.Join(", ", rows);
                }
            case SelectInsertSource s:
                {
                    string query = QueryExpr(s.Select, scope, cols.Select(c => c.Type).ToList(), out _);
                    return head + (late.Count == 0 ? query : "SELECT *" + lateValues + " FROM (" + query + ")");
                }
            default:
                throw Unsupported(ins.InsertSource, "this INSERT source");
        }
    }

    public string Update(UpdateSpecification up, WithCtesAndXmlNamespaces with)
    {
        var scope = new Scope(null);
        string prefix = Ctes(with, scope);
        var (table, tableCols, targetAlias, fromSql) = ModificationTarget(up.Target, up.FromClause, scope);
        var sets = new List<string>();
        foreach (var clause in up.SetClauses)
        {
            if (clause is not AssignmentSetClause a || a.Column == null) throw Unsupported(clause, "this SET clause");
            string name = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
            var col = tableCols?.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                      ?? throw new SqlError(207, $"Invalid column name '{name}'.");
            string value = Scalar(a.NewValue, scope, out var type);
            if (a.AssignmentKind != AssignmentKind.Equals)
            {
                string op = a.AssignmentKind switch
                {
                    AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-",
                    AssignmentKind.MultiplyEquals => "*", AssignmentKind.DivideEquals => "/", _ => throw Unsupported(a, "this assignment")
                };
                string current = Q(targetAlias) + "." + Q(col.Name);
                value = op == "+" && col.Type.IsString ? $"({current} || {value})" : $"({current} {op} {value})";
                type = col.Type;
            }
            sets.Add(Q(col.Name) + " = " + CoerceSql(value, type, col.Type, a.NewValue));
        }
        string where = up.WhereClause?.SearchCondition != null ? Predicate(up.WhereClause.SearchCondition, scope) : null;
        where = AndAll(scope.ExtraWhere.Concat(where == null ? Array.Empty<string>() : new[] { where }));
        if (fromSql == null)
        {
            if (up.TopRowFilter != null)
                return prefix + $"UPDATE {table} AS {Q(targetAlias)} SET {string.Join(", ", sets)} WHERE rowid IN (SELECT rowid FROM {table} AS {Q(targetAlias)}{(where != null ? " WHERE " + where : "")} LIMIT {Scalar(up.TopRowFilter.Expression, scope, out _)})";
            return prefix + $"UPDATE {table} AS {Q(targetAlias)} SET {string.Join(", ", sets)}" + (where != null ? " WHERE " + where : "");
        }
        return prefix + $"UPDATE {table} AS \"__target\" SET {string.Join(", ", sets)} FROM {fromSql} WHERE \"__target\".rowid = {Q(targetAlias)}.rowid" +
               (where != null ? " AND (" + where + ")" : "");
    }

    public string Delete(DeleteSpecification del, WithCtesAndXmlNamespaces with)
    {
        var scope = new Scope(null);
        string prefix = Ctes(with, scope);
        var (table, _, targetAlias, fromSql) = ModificationTarget(del.Target, del.FromClause, scope);
        string where = del.WhereClause?.SearchCondition != null ? Predicate(del.WhereClause.SearchCondition, scope) : null;
        where = AndAll(scope.ExtraWhere.Concat(where == null ? Array.Empty<string>() : new[] { where }));
        string limit = del.TopRowFilter != null ? " LIMIT " + Scalar(del.TopRowFilter.Expression, scope, out _) : "";
        if (fromSql == null && limit.Length == 0)
            return prefix + $"DELETE FROM {table} AS {Q(targetAlias)}" + (where != null ? " WHERE " + where : "");
        fromSql ??= table + " AS " + Q(targetAlias);
        return prefix + $"DELETE FROM {table} WHERE rowid IN (SELECT {Q(targetAlias)}.rowid FROM {fromSql}" + (where != null ? " WHERE " + where : "") + limit + ")";
    }

    static string AndAll(IEnumerable<string> parts)
    {
        var list = parts.ToList();
        return list.Count == 0 ? null : string.Join(" AND ", list.Select(p => "(" + p + ")"));
    }

    /// <summary>The table an UPDATE/DELETE changes, found by name or by its alias in FROM.</summary>
    (string Table, List<Col> Columns, string Alias, string FromSql) ModificationTarget(TableReference target, FromClause from, Scope scope)
    {
        if (target is not NamedTableReference n) throw Unsupported(target, "this UPDATE/DELETE target");
        if (from == null)
        {
            var (sql, cols, baseName) = TableName(n.SchemaObject, scope);
            string alias = n.Alias?.Value ?? baseName;
            if (cols == null) throw new SqlError(208, $"Invalid object name '{baseName}'.");
            scope.Sources.Add(new Source { Alias = alias, Columns = cols });
            return (sql, cols, alias, null);
        }
        string fromSql = string.Join(", ", from.TableReferences.Select(t => TableRef(t, scope)).Where(t => t.Length > 0));
        string targetName = n.SchemaObject.BaseIdentifier.Value;
        // the target names an alias in FROM, or a table in FROM by its name
        var named = new List<NamedTableReference>();
        foreach (var t in from.TableReferences) CollectNamed(t, named);
        var match = named.FirstOrDefault(x => x.Alias != null && x.Alias.Value.Equals(targetName, StringComparison.OrdinalIgnoreCase))
                    ?? named.FirstOrDefault(x => x.SchemaObject.BaseIdentifier.Value.Equals(targetName, StringComparison.OrdinalIgnoreCase));
        if (match == null)
        {
            // UPDATE T ... FROM other tables: T joins them by its own name
            var (sql, cols, baseName) = TableName(n.SchemaObject, scope);
            scope.Sources.Add(new Source { Alias = baseName, Columns = cols });
            return (sql, cols, baseName, fromSql + ", " + sql + " AS " + Q(baseName));
        }
        var (table, columns, b) = TableName(match.SchemaObject, scope);
        return (table, columns, match.Alias?.Value ?? b, fromSql);
    }

    static void CollectNamed(TableReference t, List<NamedTableReference> list)
    {
        switch (t)
        {
            case NamedTableReference n: list.Add(n); break;
            case JoinTableReference j: CollectNamed(j.FirstTableReference, list); CollectNamed(j.SecondTableReference, list); break;
            case JoinParenthesisTableReference p: CollectNamed(p.Join, list); break;
        }
    }

    // ---------------------------------------------------------------- predicates

    public string Predicate(BooleanExpression b, Scope scope)
    {
        switch (b)
        {
            case BooleanBinaryExpression bb:
                return "(" + Predicate(bb.FirstExpression, scope) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Predicate(bb.SecondExpression, scope) + ")";
            case BooleanNotExpression n:
                return "NOT (" + Predicate(n.Expression, scope) + ")";
            case BooleanParenthesisExpression p:
                return "(" + Predicate(p.Expression, scope) + ")";
            case BooleanIsNullExpression isnull:
                return Scalar(isnull.Expression, scope, out _) + (isnull.IsNot ? " IS NOT NULL" : " IS NULL");
            case BooleanComparisonExpression c:
                return Compare(c.FirstExpression, c.SecondExpression, c.ComparisonType, scope);
            case LikePredicate like:
                {
                    string l = Scalar(like.FirstExpression, scope, out var lt);
                    if (lt != null && !lt.IsString) l = CoerceSql(l, lt, SqlType.NVarChar, like.FirstExpression);
                    string r = Scalar(like.SecondExpression, scope, out _);
                    string esc = like.EscapeExpression != null ? " ESCAPE " + Scalar(like.EscapeExpression, scope, out _) : "";
                    if (like.SecondExpression is StringLiteral sl && sl.Value.Contains('[') && like.EscapeExpression == null)
                        return (like.NotDefined ? "NOT " : "") + $"ss_like({l}, {r})";
                    return l + (like.NotDefined ? " NOT LIKE " : " LIKE ") + r + esc;
                }
            case InPredicate inp:
                {
                    string l = Scalar(inp.Expression, scope, out var lt);
                    string list;
                    if (inp.Subquery != null)
                        list = QueryExpr(inp.Subquery.QueryExpression, new Scope(scope), null, out _);
                    else
                        list = string.Join(", ", inp.Values.Select(v =>
                        {
                            string sql = Scalar(v, scope, out var vt);
                            return Special(lt) && !Special(vt) ? CoerceSql(sql, vt, lt, v) : sql;
                        }));
                    if (lt?.IsString == true || lt?.Kind == Kind.Guid) l += " COLLATE NOCASE";
                    return l + (inp.NotDefined ? " NOT IN (" : " IN (") + list + ")";
                }
            case ExistsPredicate ex:
                return "EXISTS (" + QueryExpr(ex.Subquery.QueryExpression, new Scope(scope), null, out _) + ")";
            case BooleanTernaryExpression t:
                {
                    string v = Scalar(t.FirstExpression, scope, out var vt);
                    string lo = Scalar(t.SecondExpression, scope, out var lot);
                    string hi = Scalar(t.ThirdExpression, scope, out var hit);
                    if (Special(vt)) { lo = CoerceIfNeeded(lo, lot, vt, t.SecondExpression); hi = CoerceIfNeeded(hi, hit, vt, t.ThirdExpression); }
                    else if ((vt == null || vt.IsString) && (Special(lot) || Special(hit))) v = CoerceSql(v, vt, Special(lot) ? lot : hit, t.FirstExpression);
                    string collate = vt?.IsString == true ? " COLLATE NOCASE" : "";
                    return v + collate + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") + lo + " AND " + hi;
                }
            case SubqueryComparisonPredicate sq:
                {
                    string l = Scalar(sq.Expression, scope, out _);
                    string sub = QueryExpr(sq.Subquery.QueryExpression, new Scope(scope), null, out _);
                    string op = CompareOp(sq.ComparisonType);
                    // the subquery's one column renamed through a CTE column list
                    return sq.SubqueryComparisonPredicateType == SubqueryComparisonPredicateType.All
                        ? $"NOT EXISTS (WITH \"__s\"(\"__v\") AS ({sub}) SELECT 1 FROM \"__s\" WHERE NOT ({l} {op} \"__s\".\"__v\"))"
                        : $"EXISTS (WITH \"__s\"(\"__v\") AS ({sub}) SELECT 1 FROM \"__s\" WHERE {l} {op} \"__s\".\"__v\")";
                }
            default:
                throw Unsupported(b, b.GetType().Name);
        }
    }

    static string CompareOp(BooleanComparisonType t) => t switch
    {
        BooleanComparisonType.Equals => "=",
        BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => "<>",
        BooleanComparisonType.GreaterThan => ">",
        BooleanComparisonType.GreaterThanOrEqualTo => ">=",
        BooleanComparisonType.LessThan => "<",
        BooleanComparisonType.LessThanOrEqualTo => "<=",
        BooleanComparisonType.NotLessThan => ">=",
        BooleanComparisonType.NotGreaterThan => "<=",
        _ => "="
    };

    /// <summary>bit, uniqueidentifier, dates and numbers compared with text: the text is converted, as SQL Server does.</summary>
    static bool Special(SqlType t) => t != null && (t.Kind is Kind.Bit or Kind.Guid || t.IsDateLike || t.Kind == Kind.Time || t.IsNumeric);

    string CoerceIfNeeded(string sql, SqlType from, SqlType to, ScalarExpression node) =>
        from == null || from.IsString || from.Kind == Kind.Null ? CoerceSql(sql, from, to, node) : sql;

    string Compare(ScalarExpression a, ScalarExpression b, BooleanComparisonType type, Scope scope)
    {
        string l = Scalar(a, scope, out var lt);
        string r = Scalar(b, scope, out var rt);
        string op = CompareOp(type);
        // A uniqueidentifier is compared as text here, so < and > order GUIDs by their characters,
        // whereas SQL Server orders uniqueidentifier values by byte groups starting from the last
        // six bytes.
        if (Special(lt) && (rt == null || rt.IsString) && !(lt.IsNumeric && rt == null))
            r = CoerceSql(r, rt, lt, b);
        else if (Special(rt) && (lt == null || lt.IsString) && !(rt.IsNumeric && lt == null))
            l = CoerceSql(l, lt, rt, a);
        else if (lt?.IsString == true && rt?.IsString == true || lt?.Kind == Kind.Guid || rt?.Kind == Kind.Guid)
            return $"{l} {op} {r} COLLATE NOCASE";
        return $"{l} {op} {r}";
    }

    // ---------------------------------------------------------------- scalar expressions

    /// <summary>Converts an expression to a type: literals at once, the rest through ss_convert.</summary>
    public string CoerceSql(string sql, SqlType from, SqlType to, ScalarExpression node)
    {
        if (to == null || to.Kind == Kind.Null) return sql;
        if (from != null && from.Kind == to.Kind && !(to.Kind == Kind.String && to.Length > 0 && (from.Length == -1 || from.Length > to.Length)) && to.Kind != Kind.Decimal)
            return sql;
        if (node is Literal lit && node is not NullLiteral)
        {
            // converted now; a value that does not convert fails only when a row needs it, as in SQL Server
            try { return StorageLiteral(Values.Coerce(LiteralValue(lit), to, 0, _s.DateFormat)); }
            catch (SqlError) { }
        }
        if (node is NullLiteral) return "NULL";
        if (to.Kind == Kind.String && (from == null || from.IsString)) return sql;
        return $"ss_convert({sql}, {Lit(to.Declaration)}, 0, {Lit(from?.Name ?? "")})";
    }

    static object LiteralValue(Literal lit) => lit switch
    {
        IntegerLiteral i => long.TryParse(i.Value, out var l) ? (object)l : double.Parse(i.Value, CultureInfo.InvariantCulture),
        NumericLiteral n => double.Parse(n.Value, CultureInfo.InvariantCulture),
        RealLiteral r => double.Parse(r.Value, CultureInfo.InvariantCulture),
        MoneyLiteral m => double.Parse(m.Value.TrimStart('$'), CultureInfo.InvariantCulture),
        BinaryLiteral b => System.Convert.FromHexString(b.Value.Substring(2).Length % 2 == 1 ? "0" + b.Value.Substring(2) : b.Value.Substring(2)),
        NullLiteral => null,
        _ => lit.Value
    };

    public string Scalar(ScalarExpression e, Scope scope, out SqlType type)
    {
        string sql = ScalarCore(e, scope, out type);
        // Any explicit COLLATE clause becomes NOCASE whatever collation it names, so a
        // case-sensitive collation still compares without case here, unlike SQL Server.
        if (e is PrimaryExpression { Collation: not null }) sql += " COLLATE NOCASE";
        return sql;
    }

    string ScalarCore(ScalarExpression e, Scope scope, out SqlType type)
    {
        switch (e)
        {
            case NullLiteral:
                type = SqlType.Null; return "NULL";
            case StringLiteral s:
                type = new SqlType(Kind.String, s.IsNational ? "nvarchar" : "varchar", Math.Max(1, s.Value.Length));
                return Lit(s.Value);
            case IntegerLiteral i:
                {
                    var v = LiteralValue(i);
                    type = v is long l && l is >= int.MinValue and <= int.MaxValue ? SqlType.Int : v is long ? SqlType.BigInt : SqlType.Decimal;
                    return i.Value;
                }
            case NumericLiteral n:
                {
                    int dot = n.Value.IndexOf('.');
                    byte scale = (byte)(dot < 0 ? 0 : n.Value.Length - dot - 1);
                    type = new SqlType(Kind.Decimal, "numeric", 0, (byte)Math.Min(38, n.Value.Replace(".", "").TrimStart('0').Length + 1), scale);
                    return n.Value.StartsWith(".") ? "0" + n.Value : n.Value;
                }
            case RealLiteral r:
                type = SqlType.Float; return StorageLiteral(LiteralValue(r));
            case MoneyLiteral m:
                type = new SqlType(Kind.Money, "money", 0, 19, 4); return StorageLiteral(LiteralValue(m));
            case BinaryLiteral bl:
                type = SqlType.VarBinaryMax; return StorageLiteral(LiteralValue(bl));
            case DefaultLiteral:
                throw Unsupported(e, "DEFAULT here");
            case VariableReference v:
                {
                    string name = v.Name.TrimStart('@');
                    type = _s.VariableType(name) ?? throw new SqlError(137, $"Must declare the scalar variable \"{v.Name}\".");
                    Parameters.Add(name);
                    return "@" + name.ToLowerInvariant();
                }
            case GlobalVariableExpression g:
                return GlobalVariable(g, out type);
            case ColumnReferenceExpression c:
                return Column(c, scope, out type);
            case ParenthesisExpression p:
                return "(" + Scalar(p.Expression, scope, out type) + ")";
            case UnaryExpression u:
                {
                    string x = Scalar(u.Expression, scope, out type);
                    return u.UnaryExpressionType switch
                    {
                        UnaryExpressionType.Negative => "-(" + x + ")",
                        UnaryExpressionType.BitwiseNot => "~(" + x + ")",
                        _ => x
                    };
                }
            case BinaryExpression b:
                return Binary(b, scope, out type);
            case ScalarSubquery sq:
                {
                    string text = QueryExpr(sq.QueryExpression, new Scope(scope), null, out var cols);
                    type = cols?.FirstOrDefault()?.Type;
                    if (sq.QueryExpression.ForClause is XmlForClause) type = SqlType.NVarCharMax;
                    return "(" + text + ")";
                }
            case CastCall cc:
                return Conversion(cc.Parameter, cc.DataType, null, false, scope, out type);
            case ConvertCall cv:
                return Conversion(cv.Parameter, cv.DataType, cv.Style, false, scope, out type);
            case TryCastCall tc:
                return Conversion(tc.Parameter, tc.DataType, null, true, scope, out type);
            case TryConvertCall tv:
                return Conversion(tv.Parameter, tv.DataType, tv.Style, true, scope, out type);
            case SearchedCaseExpression sc:
                {
                    var sb = new StringBuilder("CASE");
                    SqlType t = null;
                    foreach (var w in sc.WhenClauses)
                    {
                        string then = Scalar(w.ThenExpression, scope, out var tt);
                        t = SqlType.Higher(t, tt);
                        sb.Append(" WHEN ").Append(Predicate(w.WhenExpression, scope)).Append(" THEN ").Append(then);
                    }
                    if (sc.ElseExpression != null) { sb.Append(" ELSE ").Append(Scalar(sc.ElseExpression, scope, out var et)); t = SqlType.Higher(t, et); }
                    type = t;
                    return sb.Append(" END").ToString();
                }
            case SimpleCaseExpression simple:
                {
                    string input = Scalar(simple.InputExpression, scope, out var it);
                    var sb = new StringBuilder("CASE ").Append(input);
                    if (it?.IsString == true) sb.Append(" COLLATE NOCASE");
                    SqlType t = null;
                    foreach (var w in simple.WhenClauses)
                    {
                        string when = Scalar(w.WhenExpression, scope, out var wt);
                        if (Special(it) && (wt == null || wt.IsString)) when = CoerceSql(when, wt, it, w.WhenExpression);
                        string then = Scalar(w.ThenExpression, scope, out var tt);
                        t = SqlType.Higher(t, tt);
                        sb.Append(" WHEN ").Append(when).Append(" THEN ").Append(then);
                    }
                    if (simple.ElseExpression != null) { sb.Append(" ELSE ").Append(Scalar(simple.ElseExpression, scope, out var et)); t = SqlType.Higher(t, et); }
                    type = t;
                    return sb.Append(" END").ToString();
                }
            case IIfCall iif:
                {
                    string whenTrue = Scalar(iif.ThenExpression, scope, out var trueType);
                    string whenFalse = Scalar(iif.ElseExpression, scope, out var falseType);
                    type = SqlType.Higher(trueType, falseType);
                    return $"CASE WHEN {Predicate(iif.Predicate, scope)} THEN {whenTrue} ELSE {whenFalse} END";
                }
            case CoalesceExpression co:
                {
                    SqlType t = null;
                    var args = co.Expressions.Select(x => { string s = Scalar(x, scope, out var xt); t = SqlType.Higher(t, xt); return s; }).ToList();
                    type = t;
                    return "coalesce(" + string.Join(", ", args) + ")";
                }
            case NullIfExpression ni:
                {
                    string a = Scalar(ni.FirstExpression, scope, out type);
                    string b2 = Scalar(ni.SecondExpression, scope, out var bt);
                    if (Special(type) && (bt == null || bt.IsString)) b2 = CoerceSql(b2, bt, type, ni.SecondExpression);
                    return $"nullif({a}, {b2})";
                }
            case LeftFunctionCall lf:
                {
                    string s = Scalar(lf.Parameters[0], scope, out var st);
                    type = st?.IsString == true ? st : SqlType.NVarChar;
                    return $"substr({AsText(s, st)}, 1, {Scalar(lf.Parameters[1], scope, out _)})";
                }
            case RightFunctionCall rf:
                {
                    string s = Scalar(rf.Parameters[0], scope, out var st);
                    type = st?.IsString == true ? st : SqlType.NVarChar;
                    return $"ss_right({AsText(s, st)}, {Scalar(rf.Parameters[1], scope, out _)})";
                }
            case FunctionCall f:
                return Function(f, scope, out type);
            case ParameterlessCall pc when pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp:
                type = SqlType.DateTime; return "ss_getdate()";
            case ParameterlessCall:
                // CURRENT_USER, SESSION_USER, SYSTEM_USER and USER all give the fixed text 'dbo'
                // in this stub, whereas SQL Server returns the current session's user or login
                // name.
                type = SqlType.NVarChar; return Lit("dbo");
            default:
                throw Unsupported(e, e.GetType().Name);
        }
    }

    string AsText(string sql, SqlType t) =>
        t == null || t.IsString ? sql : $"ss_convert({sql}, 'nvarchar(4000)', 0, {Lit(t.Name)})";

    string GlobalVariable(GlobalVariableExpression g, out SqlType type)
    {
        switch (g.Name.ToUpperInvariant())
        {
            case "@@ROWCOUNT": type = SqlType.Int; return _s.LastRowCount.ToString(CultureInfo.InvariantCulture);
            case "@@IDENTITY": type = SqlType.Decimal; return "last_insert_rowid()";
            // Both are always 0 in this stub, whereas SQL Server gives the last statement's error
            // number and the number of open transactions.
            case "@@ERROR": case "@@TRANCOUNT": type = SqlType.Int; return "0";
            // A fixed 51 in this stub, where SQL Server gives the current session's id.
            case "@@SPID": type = new SqlType(Kind.SmallInt, "smallint"); return "51";
            // A fixed text in this stub, where SQL Server reports the running server's own build
            // and edition.
            case "@@VERSION": type = SqlType.NVarChar; return Lit("Microsoft SQL Server 2019 (SQL Server stand-in over SQLite)");
            case "@@SERVERNAME": type = SqlType.NVarChar; return Lit(_s.ServerName);
            default: throw new SqlError(137, $"Must declare the scalar variable \"{g.Name}\".");
        }
    }

    string Column(ColumnReferenceExpression c, Scope scope, out SqlType type)
    {
        if (c.ColumnType == ColumnType.Wildcard) { type = null; return "*"; }
        if (c.MultiPartIdentifier == null)
        {
            // $IDENTITY, $ROWGUID and the like
            throw Unsupported(c, "this column reference");
        }
        var ids = c.MultiPartIdentifier.Identifiers;
        string name = ids[^1].Value;
        string qualifier = ids.Count >= 2 ? ids[^2].Value : null;
        var found = FindColumn(scope, qualifier, name, out var source, out var col);
        if (found == null)
        {
            if (qualifier == null)
            {
                // a date part keyword, a select alias, or a column only SQLite knows
                var aliased = scope.SelectAliases?.FirstOrDefault(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                type = aliased?.Type;
                return Q(name);
            }
            throw new SqlError(4104, $"The multi-part identifier \"{string.Join(".", ids.Select(i => i.Value))}\" could not be bound.");
        }
        if (source.Apply != null)
        {
            var (sql, t) = source.Apply(col?.Name ?? name);
            type = t;
            return sql;
        }
        type = col?.Type;
        return Q(source.Alias) + "." + Q(col?.Name ?? name);
    }

    /// <summary>Finds the source (innermost scope first) that holds a column.</summary>
    static Source FindColumn(Scope scope, string qualifier, string name, out Source source, out Col col)
    {
        for (var s = scope; s != null; s = s.Parent)
        {
            foreach (var src in s.Sources)
            {
                if (qualifier != null && !src.Alias.Equals(qualifier, StringComparison.OrdinalIgnoreCase)) continue;
                if (src.Columns == null)
                {
                    if (qualifier != null) { source = src; col = null; return src; }
                    continue;
                }
                var c = src.Columns.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (c != null) { source = src; col = c; return src; }
                if (qualifier != null) throw new SqlError(207, $"Invalid column name '{name}'.");
            }
        }
        source = null; col = null;
        return null;
    }

    string Binary(BinaryExpression b, Scope scope, out SqlType type)
    {
        string l = Scalar(b.FirstExpression, scope, out var lt);
        string r = Scalar(b.SecondExpression, scope, out var rt);
        switch (b.BinaryExpressionType)
        {
            case BinaryExpressionType.Add:
                if (lt?.IsString == true && rt?.IsString == true || lt?.IsString == true && rt?.Kind == Kind.Null || rt?.IsString == true && lt?.Kind == Kind.Null)
                {
                    type = SqlType.Higher(lt, rt);
                    if (lt.Length > 0 && rt?.Length > 0) type = new SqlType(Kind.String, type.Name, Math.Min(8000, lt.Length + rt.Length));
                    return $"({l} || {r})";
                }
                if (lt?.IsDateLike == true && rt?.IsDateLike != true) { type = lt; return $"ss_dateadd('day', {r}, {l})"; }
                if (rt?.IsDateLike == true && lt?.IsDateLike != true) { type = rt; return $"ss_dateadd('day', {l}, {r})"; }
                if (lt?.IsDateLike == true && rt?.IsDateLike == true) { type = lt; return $"ss_datesum({l}, {r})"; }
                if (lt == null || rt == null || lt.Kind == Kind.Null || rt.Kind == Kind.Null)
                {
                    type = lt == null || lt.Kind == Kind.Null ? rt : lt;
                    return $"ss_add({l}, {r})";
                }
                if (lt.IsString) l = CoerceSql(l, lt, rt, b.FirstExpression);
                if (rt.IsString) r = CoerceSql(r, rt, lt, b.SecondExpression);
                type = Arithmetic(lt, rt, '+');
                return $"({l} + {r})";
            case BinaryExpressionType.Subtract:
                if (lt?.IsDateLike == true && rt?.IsDateLike == true) { type = SqlType.DateTime; return $"ss_datesub({l}, {r})"; }
                if (lt?.IsDateLike == true) { type = lt; return $"ss_dateadd('day', -({r}), {l})"; }
                type = Arithmetic(lt, rt, '-');
                return $"({l} - {r})";
            case BinaryExpressionType.Multiply:
                type = Arithmetic(lt, rt, '*'); return $"({l} * {r})";
            case BinaryExpressionType.Divide:
                type = Arithmetic(lt, rt, '/');
                return $"ss_div({l}, {r})";
            case BinaryExpressionType.Modulo:
                type = Arithmetic(lt, rt, '%'); return $"({l} % {r})";
            case BinaryExpressionType.BitwiseAnd:
                type = SqlType.Higher(lt, rt); return $"({l} & {r})";
            case BinaryExpressionType.BitwiseOr:
                type = SqlType.Higher(lt, rt); return $"({l} | {r})";
            case BinaryExpressionType.BitwiseXor:
                type = SqlType.Higher(lt, rt); return $"(({l} | {r}) - ({l} & {r}))";
            default:
                throw Unsupported(b, b.BinaryExpressionType.ToString());
        }
    }

    static SqlType Arithmetic(SqlType a, SqlType b, char op)
    {
        var t = SqlType.Higher(a, b);
        if (t == null) return null;
        if (t.Kind == Kind.Bit) return SqlType.Int;
        if (t.Kind == Kind.Decimal)
        {
            int sa = a?.Kind == Kind.Decimal ? a.Scale : 0, sb = b?.Kind == Kind.Decimal ? b.Scale : 0;
            int scale = op switch { '*' => sa + sb, '/' => Math.Max(6, sa + (b?.Precision ?? 10) + 1), _ => Math.Max(sa, sb) };
            return new SqlType(Kind.Decimal, "decimal", 0, 38, (byte)Math.Min(scale, 18));
        }
        return t;
    }

    public SqlType DataType(DataTypeReference d)
    {
        string name = d.Name.BaseIdentifier.Value;
        if (d is ParameterizedDataTypeReference p && p.Parameters.Count > 0)
            name += "(" + string.Join(",", p.Parameters.Select(x => x is MaxLiteral ? "max" : x.Value)) + ")";
        return SqlType.Parse(name) ?? throw new SqlError(243, $"Type {name} is not a defined system type.");
    }

    string Conversion(ScalarExpression value, DataTypeReference to, ScalarExpression style, bool tryConvert, Scope scope, out SqlType type)
    {
        string sql = Scalar(value, scope, out var from);
        type = DataType(to);
        string styleSql = style == null ? "0" : Scalar(style, scope, out _);
        if (value is Literal lit && style == null && !tryConvert)
        {
            if (value is NullLiteral) return "NULL";
            try { return StorageLiteral(Values.Coerce(LiteralValue(lit), type, 0, _s.DateFormat)); }
            catch (SqlError) { }
        }
        return $"{(tryConvert ? "ss_tryconvert" : "ss_convert")}({sql}, {Lit(type.Declaration)}, {styleSql}, {Lit(from?.Name ?? "")})";
    }

    static string DatePart(ScalarExpression e) => e switch
    {
        ColumnReferenceExpression c => c.MultiPartIdentifier.Identifiers[^1].Value.ToLowerInvariant(),
        Literal s => s.Value.ToLowerInvariant(),
        _ => throw new SqlError(155, "Invalid date part.")
    };

    string Function(FunctionCall f, Scope scope, out SqlType type)
    {
        string name = f.FunctionName.Value.ToUpperInvariant();
        var ps = f.Parameters;
        var argTypes = new List<SqlType>();
        List<string> Args(int skip = 0) => ps.Skip(skip).Select(p => { string s = Scalar(p, scope, out var t); argTypes.Add(t); return s; }).ToList();
        string A(int i) => Scalar(ps[i], scope, out _);
        string AT(int i, out SqlType t) => Scalar(ps[i], scope, out t);
        if (f.CallTarget is ExpressionCallTarget { Expression: var target } && name == "VALUE")
        {
            // (SELECT ... FOR XML PATH(''), TYPE).value('.', 'nvarchar(max)'): the concatenated text
            bool was = _xmlText;
            _xmlText = true;
            try { string inner = Scalar(target, scope, out _); type = SqlType.NVarCharMax; return inner; }
            finally { _xmlText = was; }
        }
        if (f.CallTarget != null) throw Unsupported(f, "method calls on values");
        string over = f.OverClause != null ? Over(f.OverClause, scope) : "";
        string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
        switch (name)
        {
            case "COUNT":
                type = SqlType.Int;
                return ps.Count == 1 && ps[0] is ColumnReferenceExpression { ColumnType: ColumnType.Wildcard } ? "count(*)" + over : $"count({distinct}{A(0)})" + over;
            case "COUNT_BIG":
                type = SqlType.BigInt;
                return ps.Count == 1 && ps[0] is ColumnReferenceExpression { ColumnType: ColumnType.Wildcard } ? "count(*)" + over : $"count({distinct}{A(0)})" + over;
            case "SUM":
                {
                    string a = AT(0, out var t);
                    // SUM and AVG of bit are accepted and typed int in this stub, whereas SQL
                    // Server rejects both with error 8117, as it does for MIN and MAX below.
                    type = t?.Kind is Kind.Bit or Kind.TinyInt or Kind.SmallInt ? SqlType.Int :
                           t?.Kind == Kind.Decimal ? new SqlType(Kind.Decimal, "decimal", 0, 38, t.Scale) : t;
                    return $"sum({distinct}{a})" + over;
                }
            case "AVG":
                {
                    string a = AT(0, out var t);
                    type = t?.Kind is Kind.Bit or Kind.TinyInt or Kind.SmallInt ? SqlType.Int :
                           t?.Kind == Kind.Decimal ? new SqlType(Kind.Decimal, "decimal", 0, 38, Math.Max(t.Scale, (byte)6)) : t;
                    return t?.IsInteger == true ? $"CAST(avg({distinct}{a}){over} AS INTEGER)" : $"avg({distinct}{a})" + over;
                }
            case "MIN": case "MAX":
                {
                    string a = AT(0, out type);
                    if (type?.Kind == Kind.Bit) throw new SqlError(8117, $"Operand data type bit is invalid for {name.ToLowerInvariant()} operator.");
                    return $"{name.ToLowerInvariant()}({a}{(type?.IsString == true ? " COLLATE NOCASE" : "")})" + over;
                }
            case "STRING_AGG":
                // WITHIN GROUP (ORDER BY ...) and any OVER clause are not read, so the pieces come
                // in whatever order group_concat yields, whereas SQL Server concatenates in the
                // WITHIN GROUP order.
                type = SqlType.NVarCharMax; return $"group_concat({A(0)}, {A(1)})";
            case "ROW_NUMBER": case "RANK": case "DENSE_RANK": case "NTILE":
                type = SqlType.BigInt; return $"{name.ToLowerInvariant()}({string.Join(", ", Args())})" + over;
            case "LAG": case "LEAD": case "FIRST_VALUE": case "LAST_VALUE":
                {
                    var args = Args(); type = argTypes[0];
                    return $"{name.ToLowerInvariant()}({string.Join(", ", args)})" + over;
                }
            case "ISNULL":
                {
                    string a = AT(0, out var at);
                    string b = AT(1, out var bt);
                    type = at == null || at.Kind == Kind.Null ? bt : at;
                    if (Special(at) && (bt == null || bt.IsString)) b = CoerceSql(b, bt, at, ps[1]);
                    return $"ifnull({a}, {b})";
                }
            case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP":
                type = name == "SYSDATETIME" ? new SqlType(Kind.DateTime2, "datetime2") : SqlType.DateTime; return "ss_getdate()";
            case "GETUTCDATE": case "SYSUTCDATETIME":
                // Both are typed datetime in this stub, whereas SQL Server types SYSUTCDATETIME as
                // datetime2(7).
                type = SqlType.DateTime; return "ss_getutcdate()";
            case "NEWID": case "NEWSEQUENTIALID":
                type = SqlType.Guid; return "ss_newid()";
            case "LEN":
                { string a = AT(0, out var t); type = SqlType.Int; return $"ss_len({AsText(a, t)})"; }
            case "DATALENGTH":
                { string a = AT(0, out var t); type = SqlType.Int; return $"ss_datalength({a}, {Lit(t?.Name ?? "")})"; }
            case "LOWER": case "UPPER": case "LTRIM": case "RTRIM": case "TRIM":
                {
                    string a = AT(0, out var t);
                    type = t?.IsString == true ? t : SqlType.NVarChar;
                    string extra = ps.Count > 1 ? ", " + A(1) : "";
                    return $"{name.ToLowerInvariant()}({AsText(a, t)}{extra})";
                }
            case "REPLACE":
                {
                    var args = Args(); type = argTypes[0]?.IsString == true ? SqlType.NVarCharMax : SqlType.NVarChar;
                    return $"ss_replace({AsText(args[0], argTypes[0])}, {args[1]}, {args[2]})";
                }
            case "SUBSTRING":
                {
                    var args = Args(); type = argTypes[0]?.IsString == true ? argTypes[0] : SqlType.NVarChar;
                    return $"ss_substring({AsText(args[0], argTypes[0])}, {args[1]}, {args[2]})";
                }
            case "CHARINDEX":
                type = SqlType.Int; return $"ss_charindex({string.Join(", ", Args())})";
            case "PATINDEX":
                type = SqlType.Int; return $"ss_patindex({string.Join(", ", Args())})";
            case "STUFF":
                {
                    var args = Args(); type = argTypes[0]?.IsString == true ? SqlType.NVarCharMax : SqlType.NVarChar;
                    return $"ss_stuff({string.Join(", ", args)})";
                }
            case "CONCAT":
                {
                    var args = Args();
                    type = SqlType.NVarCharMax;
                    return "(" + string.Join(" || ", args.Select((a, i) => $"ifnull({AsText(a, argTypes[i])}, '')")) + ")";
                }
            case "CONCAT_WS":
                type = SqlType.NVarCharMax; return $"ss_concat_ws({string.Join(", ", Args())})";
            case "REPLICATE":
                type = SqlType.NVarCharMax; return $"ss_replicate({A(0)}, {A(1)})";
            case "SPACE":
                type = SqlType.NVarChar; return $"ss_replicate(' ', {A(0)})";
            case "REVERSE":
                type = SqlType.NVarChar; return $"ss_reverse({A(0)})";
            case "STR":
                type = SqlType.NVarChar; return $"ss_str({string.Join(", ", Args())})";
            case "CHAR": case "NCHAR":
                // Both map to SQLite's char(), which returns the Unicode character for any code
                // point. SQL Server's CHAR gives NULL outside 0 to 255 and maps 128 to 255 through
                // the varchar code page.
                type = SqlType.NVarChar; return $"char({A(0)})";
            case "ASCII": case "UNICODE":
                // Both map to SQLite's unicode(), the code point of the first character, whereas
                // SQL Server's ASCII gives the code-page byte for characters beyond ASCII.
                type = SqlType.Int; return $"unicode({A(0)})";
            case "ABS": case "SIGN":
                { string a = AT(0, out type); return $"{name.ToLowerInvariant()}({a})"; }
            case "ROUND":
                { var args = Args(); type = argTypes[0]; return $"ss_round({string.Join(", ", args)})"; }
            case "FLOOR": case "CEILING":
                { string a = AT(0, out type); if (type?.Kind == Kind.Decimal) type = new SqlType(Kind.Decimal, "decimal", 0, 38, 0); return $"ss_{name.ToLowerInvariant()}({a})"; }
            case "POWER": case "SQRT": case "EXP": case "LOG": case "LOG10": case "PI":
                {
                    var args = Args(); type = name == "POWER" ? argTypes[0] : SqlType.Float;
                    return $"ss_math({Lit(name)}{string.Concat(args.Select(a => ", " + a))})";
                }
            case "RAND":
                // Any seed argument is ignored and random() is evaluated per row. SQL Server's
                // RAND(seed) repeats a fixed sequence, and RAND() without a seed gives one value
                // for all rows of a query.
                type = SqlType.Float; return "(abs(random()) % 1000000) / 1000000.0";
            case "YEAR": case "MONTH": case "DAY":
                type = SqlType.Int; return $"ss_datepart({Lit(name.ToLowerInvariant())}, {A(0)})";
            case "DATEPART":
                type = SqlType.Int; return $"ss_datepart({Lit(DatePart(ps[0]))}, {A(1)})";
            case "DATENAME":
                type = SqlType.NVarChar; return $"ss_datename({Lit(DatePart(ps[0]))}, {A(1)})";
            case "DATEDIFF":
                type = SqlType.Int; return $"ss_datediff({Lit(DatePart(ps[0]))}, {A(1)}, {A(2)})";
            case "DATEDIFF_BIG":
                type = SqlType.BigInt; return $"ss_datediff({Lit(DatePart(ps[0]))}, {A(1)}, {A(2)})";
            case "DATEADD":
                {
                    string d = AT(2, out var dt);
                    type = dt?.IsDateLike == true || dt?.Kind == Kind.Time ? dt : SqlType.DateTime;
                    return $"ss_dateadd({Lit(DatePart(ps[0]))}, {A(1)}, {d})";
                }
            case "EOMONTH":
                type = SqlType.Date; return $"ss_eomonth({string.Join(", ", Args())})";
            case "DATEFROMPARTS":
                type = SqlType.Date; return $"ss_datefromparts({string.Join(", ", Args())})";
            case "DATETIMEFROMPARTS":
                type = SqlType.DateTime; return $"ss_datefromparts({string.Join(", ", Args())})";
            case "FORMAT":
                {
                    string v = AT(0, out var vt);
                    type = SqlType.NVarChar;
                    return $"ss_format({v}, {A(1)}, {(ps.Count > 2 ? A(2) : "NULL")}, {Lit(vt?.Name ?? "")})";
                }
            case "ISNUMERIC":
                type = SqlType.Int; return $"ss_isnumeric({A(0)})";
            case "ISDATE":
                type = SqlType.Int; return $"ss_isdate({A(0)})";
            case "DB_NAME":
                // A database id argument is ignored and the current database's name always comes
                // back, unlike SQL Server's DB_NAME(id), which names the database with that id.
                type = SqlType.NVarChar; return Lit(_s.Database);
            case "OBJECT_ID":
                type = SqlType.Int; return $"ss_objectid({string.Join(", ", Args())})";
            case "SCOPE_IDENTITY": case "IDENT_CURRENT":
                // The table name given to IDENT_CURRENT is not read, and both calls give SQLite's
                // last inserted rowid on this connection. SQL Server's IDENT_CURRENT gives the
                // last identity value of the named table from any session.
                type = new SqlType(Kind.Decimal, "numeric", 0, 38, 0); return "last_insert_rowid()";
            case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": case "HOST_NAME": case "APP_NAME":
                // A fixed 'sa' for all five in this stub, where SQL Server returns the session's
                // login, user, workstation and application names.
                type = SqlType.NVarChar; return Lit("sa");
            case "COALESCE":
                {
                    var args = Args(); type = argTypes.Aggregate((SqlType)null, SqlType.Higher);
                    return $"coalesce({string.Join(", ", args)})";
                }
            default:
                throw new SqlError(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name.");
        }
    }

    string Over(OverClause o, Scope scope)
    {
        var parts = new List<string>();
        if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(p => Scalar(p, scope, out _))));
        if (o.OrderByClause != null)
            parts.Add("ORDER BY " + string.Join(", ", o.OrderByClause.OrderByElements.Select(x =>
            {
                string s = Scalar(x.Expression, scope, out var t);
                if (t?.IsString == true) s += " COLLATE NOCASE";
                return s + (x.SortOrder == SortOrder.Descending ? " DESC" : "");
            })));
        return " OVER (" + string.Join(" ", parts) + ")";
    }
}
