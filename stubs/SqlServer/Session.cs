// Stand-in for SQL Server: one client session. It parses each batch with ScriptDom, runs the
// control flow itself (IF/ELSE, BEGIN/END, WHILE, DECLARE/SET, RAISERROR, PRINT), the database
// statements (CREATE/USE/BACKUP/RESTORE DATABASE as SQLite file copies) and the DDL, and hands
// the rest, translated, to SQLite.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

public sealed class Session : IDisposable
{
    const int CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

    readonly Server _server;
    readonly IResultSink _sink;
    readonly string _loginDatabase;
    SqliteConnection _conn;
    readonly HashSet<string> _attached = new(StringComparer.OrdinalIgnoreCase);
    readonly HashSet<string> _systemViews = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, List<Col>> _columns = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, (bool Identity, string Default)> _extras = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, int> _schemaSeen = new(StringComparer.OrdinalIgnoreCase);
    Dictionary<string, (SqlType Type, object Value)> _variables = new(StringComparer.OrdinalIgnoreCase);
    bool _noCount;
    int _transactions;

    public string Database { get; private set; }
    public string DateFormat { get; private set; } = "mdy";
    public string ServerName => _server.Name;
    public long LastRowCount { get; private set; }
    public SqlError PendingError { get; set; }

    public Session(Server server, string database, IResultSink sink)
    {
        _server = server;
        _sink = sink;
        string db = server.FindDatabase(database)
                    ?? throw new SqlError(4060, $"Cannot open database \"{database}\" requested by the login. The login failed.", 11);
        _loginDatabase = db;
        Open(db);
    }

    void Open(string db)
    {
        _conn?.Dispose();
        _attached.Clear();
        _systemViews.Clear();
        _columns.Clear();
        Database = db;
        _conn = _server.Open(db);
        Functions.Register(_conn, this);
    }

    /// <summary>A pooled connection reused: back to the login's database and defaults.</summary>
    public void Reset()
    {
        if (_transactions > 0) { _transactions = 0; Run("ROLLBACK"); }
        if (!Database.Equals(_loginDatabase, StringComparison.OrdinalIgnoreCase)) Open(_loginDatabase);
        DateFormat = "mdy";
        _noCount = false;
        _variables.Clear();
    }

    public void Dispose() => _conn?.Dispose();

    // BEGIN/COMMIT/ROLLBACK TRAN, and SqlTransaction's transaction manager requests
    public void BeginTransaction()
    {
        if (_transactions++ == 0) Run("BEGIN");
    }

    public void CommitTransaction()
    {
        if (_transactions == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (--_transactions == 0) Run("COMMIT");
    }

    public void RollbackTransaction()
    {
        if (_transactions == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        _transactions = 0;
        Run("ROLLBACK");
    }

    // ---------------------------------------------------------------- batches

    sealed class ReturnSignal : Exception { }

    public void ExecuteBatch(string sql, Dictionary<string, (SqlType Type, object Value)> parameters)
    {
        _variables = new Dictionary<string, (SqlType, object)>(StringComparer.OrdinalIgnoreCase);
        if (parameters != null)
            foreach (var (name, (type, value)) in parameters) _variables[name] = (type, Values.ToStorage(value));
        var parser = new TSql160Parser(true);
        var script = (TSqlScript)parser.Parse(new StringReader(sql), out var errors);
        if (errors.Count > 0) throw new SqlError(102, errors[0].Message.TrimEnd('.') + ".", 15);
        // GO separates batches for tools; sent to the server it is a syntax error
        if (script.Batches.Count > 1) throw new SqlError(102, "Incorrect syntax near 'GO'.", 15);
        try
        {
            foreach (var batch in script.Batches)
                foreach (var statement in batch.Statements)
                    Execute(statement);
        }
        catch (ReturnSignal) { }
    }

    void Execute(TSqlStatement st)
    {
        switch (st)
        {
            case BeginEndBlockStatement block:
                foreach (var s in block.StatementList.Statements) Execute(s);
                break;
            case IfStatement ifs:
                if (Condition(ifs.Predicate)) Execute(ifs.ThenStatement);
                else if (ifs.ElseStatement != null) Execute(ifs.ElseStatement);
                break;
            case WhileStatement w:
                for (int guard = 0; Condition(w.Predicate); guard++)
                {
                    // The loop ends with error 50000 after about a million passes; SQL Server puts
                    // no such limit on WHILE.
                    if (guard > 1_000_000) throw new SqlError(50000, "WHILE loop ran past the stand-in's limit.");
                    Execute(w.Statement);
                }
                break;
            case DeclareVariableStatement d:
                foreach (var v in d.Declarations)
                {
                    var type = new Translator(this).DataType(v.DataType);
                    _variables[v.VariableName.Value.TrimStart('@')] = (type, null);
                    if (v.Value != null) Assign(v.VariableName.Value, Evaluate(v.Value, out _));
                }
                break;
            case SetVariableStatement sv:
                {
                    if (sv.Expression == null) throw Unsupported(sv);
                    object value = Evaluate(sv.Expression, out _);
                    if (sv.AssignmentKind != AssignmentKind.Equals) throw Unsupported(sv);
                    Assign(sv.Variable.Name, value);
                    break;
                }
            case SetCommandStatement set:
                // Only SET DATEFORMAT has an effect here; other general SET commands such as
                // LANGUAGE or DATEFIRST are accepted and ignored, while SQL Server applies them.
                foreach (var command in set.Commands)
                    if (command is GeneralSetCommand { CommandType: GeneralSetCommandType.DateFormat } g)
                    {
                        string format = (g.Parameter is Literal l ? l.Value : g.Parameter is VariableReference v ? Convert.ToString(_variables[v.Name.TrimStart('@')].Value) : "mdy").ToLowerInvariant();
                        if (format is not ("mdy" or "dmy" or "ymd" or "ydm" or "myd" or "dym"))
                            throw new SqlError(2741, "SET DATEFORMAT date order 'xxx' is invalid.".Replace("xxx", format));
                        DateFormat = format;
                    }
                break;
            case PredicateSetStatement p:
                // Of the predicate SET options only NOCOUNT is kept; ANSI_NULLS, QUOTED_IDENTIFIER
                // and the rest change nothing in this stub.
                if (p.Options.HasFlag(SetOptions.NoCount)) _noCount = p.IsOn;
                break;
            // IDENTITY_INSERT, isolation level, other ON/OFF options and ALTER DATABASE SET are
            // accepted with no effect in this stub, whereas SQL Server applies each of them.
            case SetIdentityInsertStatement:
            case SetTransactionIsolationLevelStatement:
            case SetOnOffStatement:
            case AlterDatabaseSetStatement:
                break;
            case PrintStatement print:
                _sink?.Info(Convert.ToString(Values.ToText(Evaluate(print.Expression, out _), 0)) ?? "");
                break;
            case RaiseErrorStatement raise:
                RaiseError(raise);
                break;
            case ThrowStatement th:
                if (th.ErrorNumber == null) throw new SqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                throw new SqlError((int)Values.ToInteger(Evaluate(th.ErrorNumber, out _), SqlType.Int),
                    Values.ToText(Evaluate(th.Message, out _), 0), 16, (byte)Values.ToInteger(Evaluate(th.State, out _), SqlType.Int));
            case ReturnStatement:
                throw new ReturnSignal();
            case SelectStatement select:
                Select(select);
                break;
            case InsertStatement ins:
                {
                    var tr = new Translator(this);
                    Modify(tr, tr.Insert(ins.InsertSpecification, ins.WithCtesAndXmlNamespaces), CmdInsert);
                    break;
                }
            case UpdateStatement up:
                {
                    var tr = new Translator(this);
                    Modify(tr, tr.Update(up.UpdateSpecification, up.WithCtesAndXmlNamespaces), CmdUpdate);
                    break;
                }
            case DeleteStatement del:
                {
                    var tr = new Translator(this);
                    Modify(tr, tr.Delete(del.DeleteSpecification, del.WithCtesAndXmlNamespaces), CmdDelete);
                    break;
                }
            case UseStatement use:
                Use(use.DatabaseName.Value);
                break;
            case CreateDatabaseStatement create:
                _server.CreateDatabase(create.DatabaseName.Value);
                break;
            case DropDatabaseStatement drop:
                foreach (var db in drop.Databases)
                {
                    if (drop.IsIfExists && _server.FindDatabase(db.Value) == null) continue;
                    // Only this session's own database counts as in use; SQL Server also refuses
                    // the drop while any other connection is using it.
                    if (db.Value.Equals(Database, StringComparison.OrdinalIgnoreCase))
                        throw new SqlError(3702, $"Cannot drop database \"{db.Value}\" because it is currently in use.");
                    _server.DropDatabase(db.Value);
                }
                break;
            case BackupDatabaseStatement backup:
                Backup(backup);
                break;
            case RestoreStatement restore:
                Restore(restore);
                break;
            case CreateTableStatement ct:
                CreateTable(ct);
                break;
            case AlterTableAddTableElementStatement add:
                AlterTableAdd(add);
                break;
            case AlterTableAlterColumnStatement alter:
                {
                    string table = alter.SchemaObjectName.BaseIdentifier.Value;
                    RequireColumns(table);
                    var type = new Translator(this).DataType(alter.DataType);
                    // Only the recorded type changes: stored values are not converted and NULL or
                    // NOT NULL is not applied, unlike SQL Server, which converts the data and
                    // enforces the new nullability.
                    Run("INSERT INTO __types (tbl, col, type) VALUES (@t, @c, @y) ON CONFLICT (tbl, col) DO UPDATE SET type = excluded.type",
                        ("t", table), ("c", alter.ColumnIdentifier.Value), ("y", type.Declaration));
                    SchemaChanged();
                    break;
                }
            case AlterTableDropTableElementStatement dropElement:
                foreach (var element in dropElement.AlterTableDropTableElements)
                {
                    string table = dropElement.SchemaObjectName.BaseIdentifier.Value;
                    if (element.TableElementType != TableElementType.Column) continue; // constraints are not kept
                    Run($"ALTER TABLE {Translator.Q(table)} DROP COLUMN {Translator.Q(element.Name.Value)}");
                    Run("DELETE FROM __types WHERE tbl = @t AND col = @c", ("t", table), ("c", element.Name.Value));
                    SchemaChanged();
                }
                break;
            case AlterTableConstraintModificationStatement:
                break;
            case DropTableStatement dt:
                foreach (var obj in dt.Objects)
                {
                    string table = obj.BaseIdentifier.Value;
                    if (Columns(table, null) == null)
                    {
                        if (dt.IsIfExists) continue;
                        throw new SqlError(3701, $"Cannot drop the table '{table}', because it does not exist or you do not have permission.");
                    }
                    Run($"DROP TABLE {Translator.Q(table)}");
                    Run("DELETE FROM __types WHERE tbl = @t", ("t", table));
                    SchemaChanged();
                }
                break;
            case CreateIndexStatement ci:
                {
                    string table = ci.OnName.BaseIdentifier.Value;
                    RequireColumns(table);
                    string cols = string.Join(", ", ci.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers[^1].Value) +
                                                                            (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
                    Run($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {Translator.Q(table + "." + ci.Name.Value)} ON {Translator.Q(table)} ({cols})");
                    break;
                }
            case DropIndexStatement di:
                foreach (var clause in di.DropIndexClauses)
                    if (clause is DropIndexClause c)
                        Run($"DROP INDEX IF EXISTS {Translator.Q(c.Object.BaseIdentifier.Value + "." + c.Index.Value)}");
                break;
            case TruncateTableStatement tt:
                RequireColumns(tt.TableName.BaseIdentifier.Value);
                // TRUNCATE runs as DELETE, so an identity keeps counting on from its last value
                // (SQLite's AUTOINCREMENT keeps its sequence), unlike SQL Server, where TRUNCATE
                // TABLE resets the identity to its seed.
                Run($"DELETE FROM {Translator.Q(tt.TableName.BaseIdentifier.Value)}");
                break;
            case CreateViewStatement cv:
                CreateView(cv);
                break;
            case DropViewStatement dv:
                foreach (var obj in dv.Objects)
                {
                    Run($"DROP VIEW {(dv.IsIfExists ? "IF EXISTS " : "")}{Translator.Q(obj.BaseIdentifier.Value)}");
                    Run("DELETE FROM __types WHERE tbl = @t", ("t", obj.BaseIdentifier.Value));
                    SchemaChanged();
                }
                break;
            case BeginTransactionStatement:
                BeginTransaction();
                break;
            case CommitTransactionStatement:
                CommitTransaction();
                break;
            case RollbackTransactionStatement:
                RollbackTransaction();
                break;
            case ExecuteStatement ex:
                // Every EXECUTE fails with 2812 because no procedures exist in this stub,
                // including system procedures such as sp_executesql that SQL Server always
                // provides.
                throw new SqlError(2812, $"Could not find stored procedure '{ScriptText(ex.ExecuteSpecification.ExecutableEntity)}'.");
            default:
                throw Unsupported(st);
        }
    }

    static SqlError Unsupported(TSqlFragment f) =>
        new(102, $"The SQL Server stand-in does not support the statement {f.GetType().Name.Replace("Statement", "")} (line {f.StartLine}).", 15);

    static string ScriptText(TSqlFragment f) =>
        f == null ? "" : string.Concat(f.ScriptTokenStream.Skip(f.FirstTokenIndex).Take(f.LastTokenIndex - f.FirstTokenIndex + 1).Select(t => t.Text)).Trim();

    // ---------------------------------------------------------------- variables and expressions

    public SqlType VariableType(string name) => _variables.TryGetValue(name, out var v) ? v.Type : null;

    void Assign(string variable, object value)
    {
        string name = variable.TrimStart('@');
        if (!_variables.TryGetValue(name, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"{variable}\".");
        _variables[name] = (v.Type, Values.Coerce(value, v.Type, 0, DateFormat));
    }

    object Evaluate(ScalarExpression e, out SqlType type)
    {
        var tr = new Translator(this);
        string sql = "SELECT " + tr.Scalar(e, new Scope(null), out type);
        using var cmd = Command(sql, tr.Parameters);
        return Guarded(() => { var v = cmd.ExecuteScalar(); return v is DBNull ? null : v; });
    }

    bool Condition(BooleanExpression b)
    {
        var tr = new Translator(this);
        string sql = "SELECT CASE WHEN " + tr.Predicate(b, new Scope(null)) + " THEN 1 ELSE 0 END";
        using var cmd = Command(sql, tr.Parameters);
        return Guarded(() => Convert.ToInt64(cmd.ExecuteScalar()) == 1);
    }

    void RaiseError(RaiseErrorStatement raise)
    {
        object first = Evaluate(raise.FirstParameter, out _);
        int severity = (int)Values.ToInteger(Evaluate(raise.SecondParameter, out _), SqlType.Int);
        int state = (int)Values.ToInteger(Evaluate(raise.ThirdParameter, out _), SqlType.Int);
        var args = raise.OptionalParameters.Select(p => Evaluate(p, out _)).ToList();
        int number = first is long n ? (int)n : 50000;
        string message = first is string s ? Printf(s, args) : $"Error {number}, severity {severity}, state {state} was raised.";
        if (severity <= 10) _sink?.Info(message, number, (byte)severity);
        else throw new SqlError(number, message, (byte)Math.Min(severity, 18), (byte)Math.Max(state, 0));
    }

    static string Printf(string format, List<object> args)
    {
        int i = 0;
        // Flags, width and precision are matched but ignored, so %5d prints its argument as plain
        // text, whereas SQL Server's RAISERROR pads and truncates by them.
        return Regex.Replace(format, @"%[-+ 0#]*\d*(\.\d+)?(h|l)?[sdiuoxX]|%%", m =>
        {
            if (m.Value == "%%") return "%";
            return i < args.Count ? Values.ToText(args[i++], 0) ?? "(null)" : "(null)";
        });
    }

    // ---------------------------------------------------------------- queries and changes

    SqliteCommand Command(string sql, IEnumerable<string> parameters)
    {
        var cmd = _conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.CommandTimeout = 300;
        foreach (var name in parameters.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            var v = _variables.TryGetValue(name, out var x) ? x.Value : null;
            cmd.Parameters.AddWithValue("@" + name.ToLowerInvariant(), v ?? DBNull.Value);
        }
        return cmd;
    }

    void Run(string sql, params (string Name, object Value)[] parameters)
    {
        using var cmd = _conn.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (name, value) in parameters) cmd.Parameters.AddWithValue("@" + name, value ?? DBNull.Value);
        Guarded(() => cmd.ExecuteNonQuery());
    }

    T Guarded<T>(Func<T> f)
    {
        PendingError = null;
        try
        {
            return f();
        }
        catch (SqliteException e)
        {
            if (PendingError != null) { var p = PendingError; PendingError = null; throw p; }
            throw Map(e);
        }
    }

    SqlError Map(SqliteException e)
    {
        string m = e.Message;
        Match x;
        // SQLite's busy and locked errors become deadlock error 1205 with a fixed process id 51,
        // where SQL Server blocks on the lock and reports 1205 only for a real deadlock.
        if (e.SqliteErrorCode is 5 or 6)
            return new SqlError(1205, "Transaction (Process ID 51) was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction.", 13, 51);
        if ((x = Regex.Match(m, @"no such table: (?:\w+\.)?([^\s']+)")).Success)
            return new SqlError(208, $"Invalid object name '{x.Groups[1].Value.Trim('\'', '"')}'.");
        if ((x = Regex.Match(m, @"no such column: ([^\s']+)")).Success)
            return new SqlError(207, $"Invalid column name '{x.Groups[1].Value.Split('.').Last().Trim('\'', '"')}'.");
        if ((x = Regex.Match(m, @"ambiguous column name: ([^\s']+)")).Success)
            return new SqlError(209, $"Ambiguous column name '{x.Groups[1].Value.Split('.').Last().Trim('\'', '"')}'.");
        // Every UNIQUE failure is reported as a PRIMARY KEY violation named PK_ plus the table,
        // whereas SQL Server names the constraint that failed and reports a unique index as error
        // 2601.
        if ((x = Regex.Match(m, @"UNIQUE constraint failed: ([^.\s]+)\.")).Success)
            return new SqlError(2627, $"Violation of PRIMARY KEY constraint 'PK_{x.Groups[1].Value}'. Cannot insert duplicate key in object 'dbo.{x.Groups[1].Value}'.", 14);
        if ((x = Regex.Match(m, @"NOT NULL constraint failed: ([^.\s]+)\.([^'\s]+)")).Success)
            return new SqlError(515, $"Cannot insert the value NULL into column '{x.Groups[2].Value}', table '{Database}.dbo.{x.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
        if ((x = Regex.Match(m, @"(?:table|index|view) (\S+) already exists")).Success)
            return new SqlError(2714, $"There is already an object named '{x.Groups[1].Value.Trim('"')}' in the database.");
        if ((x = Regex.Match(m, @"duplicate column name: (\S+)")).Success)
            return new SqlError(2705, $"Column names in each table must be unique. Column name '{x.Groups[1].Value}' in table is specified more than once.");
        return new SqlError(102, "Incorrect syntax or unsupported statement: " + Regex.Replace(m, @"^SQLite Error \d+: '(.*)'\.?$", "$1"), 15);
    }

    void Select(SelectStatement select)
    {
        // SELECT ... INTO is refused here, while SQL Server creates the target table from the
        // result.
        if (select.Into != null) throw Unsupported(select);
        var tr = new Translator(this);
        string sql = tr.Query(select.QueryExpression, select.WithCtesAndXmlNamespaces, null, null, out var columns);
        bool assignment = select.QueryExpression is QuerySpecification qs && qs.SelectElements.OfType<SelectSetVariable>().Any();
        using var cmd = Command(sql, tr.Parameters);
        var rows = new List<object[]>();
        List<string> names = null;
        Guarded(() =>
        {
            using var r = cmd.ExecuteReader();
            names = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToList();
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(row);
            }
            return 0;
        });
        LastRowCount = rows.Count;
        if (assignment)
        {
            var vars = ((QuerySpecification)select.QueryExpression).SelectElements.OfType<SelectSetVariable>().ToList();
            foreach (var row in rows)
                for (int i = 0; i < vars.Count && i < row.Length; i++) Assign(vars[i].Variable.Name, row[i]);
            return;
        }
        var result = new ResultSet();
        for (int i = 0; i < names.Count; i++)
        {
            var declared = columns != null && i < columns.Count ? columns[i] : null;
            var type = declared?.Type;
            if (type == null || type.Kind == Kind.Null)
            {
                type = rows.Select(r => r[i]).Where(v => v != null).Select(Values.TypeOfValue)
                           .Aggregate((SqlType)null, (a, b) => a == null ? b : a.Kind == b.Kind ? a : a.IsString || b.IsString ? SqlType.NVarChar : SqlType.Higher(a, b))
                       ?? SqlType.Int;
            }
            if ((type.IsString || type.Kind == Kind.Binary) && type.Length != -1 &&
                rows.Any(r => r[i] is string s && s.Length > 4000 || r[i] is byte[] b && b.Length > 8000))
                type = type.IsString ? SqlType.NVarCharMax : SqlType.VarBinaryMax;
            result.Columns.Add((declared?.Name ?? (columns == null ? names[i] : ""), type));
        }
        foreach (var row in rows)
            result.Rows.Add(row.Select((v, i) => Values.ToClr(v, result.Columns[i].Type)).ToArray());
        _sink?.Rows(result);
        _sink?.Done(CmdSelect, _noCount ? null : rows.Count);
    }

    void Modify(Translator tr, string sql, int command)
    {
        using var cmd = Command(sql, tr.Parameters);
        int count = Guarded(() => cmd.ExecuteNonQuery());
        LastRowCount = count;
        _sink?.Done(command, _noCount ? null : count);
    }

    // ---------------------------------------------------------------- schema

    void SchemaChanged()
    {
        _server.SchemaChanged(Database);
        _columns.Clear();
    }

    void RequireColumns(string table)
    {
        if (Columns(table, null) == null) throw new SqlError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
    }

    /// <summary>The columns of a table or view with their SQL Server types; null when it does not exist.</summary>
    public List<Col> Columns(string table, string database)
    {
        string schema = database == null ? "main" : Attach(database);
        string db = database == null ? Database : _server.FindDatabase(database);
        string key = schema + "." + table;
        int version = _server.SchemaVersion(db);
        if (!_schemaSeen.TryGetValue(db, out var seen) || seen != version)
        {
            _columns.Clear();
            _extras.Clear();
            _schemaSeen[db] = version;
        }
        if (_columns.TryGetValue(key, out var cached)) return cached;
        var cols = new List<Col>();
        var declared = new Dictionary<string, (string Type, bool Identity, string Default)>(StringComparer.OrdinalIgnoreCase);
        using (var cmd = _conn.CreateCommand())
        {
            cmd.CommandText = $"SELECT col, type, is_identity, dflt FROM {Translator.Q(schema)}.__types WHERE tbl = @t";
            cmd.Parameters.AddWithValue("@t", table);
            try
            {
                using var r = cmd.ExecuteReader();
                while (r.Read()) declared[r.GetString(0)] = (r.GetString(1), r.GetInt64(2) != 0, r.IsDBNull(3) ? null : r.GetString(3));
            }
            catch (SqliteException) { }
        }
        using (var cmd = _conn.CreateCommand())
        {
            cmd.CommandText = $"SELECT name, type FROM pragma_table_info(@t, @s)";
            cmd.Parameters.AddWithValue("@t", table);
            cmd.Parameters.AddWithValue("@s", schema);
            using var r = cmd.ExecuteReader();
            while (r.Read())
            {
                string name = r.GetString(0);
                SqlType type = declared.TryGetValue(name, out var d) ? SqlType.Parse(d.Type) : null;
                type ??= r.GetString(1).ToUpperInvariant() switch
                {
                    "INTEGER" => SqlType.BigInt, "REAL" => SqlType.Float, "BLOB" => SqlType.VarBinaryMax, "" => null, _ => SqlType.NVarCharMax
                };
                cols.Add(new Col(name, type));
                if (database == null && declared.TryGetValue(name, out var e)) _extras[table + "." + name] = (e.Identity, e.Default);
            }
        }
        if (cols.Count == 0) cols = null;
        _columns[key] = cols;
        return cols;
    }

    public bool IsIdentity(string table, string column)
    {
        Columns(table, null);
        return _extras.TryGetValue(table + "." + column, out var e) && e.Identity;
    }

    public object ObjectId(string name)
    {
        string bare = name.Split('.').Last().Trim('[', ']', '"', ' ');
        if (bare.StartsWith("#")) return null;
        if (Columns(bare, null) == null) return null;
        uint h = 2166136261;
        foreach (char ch in bare.ToLowerInvariant()) { h ^= ch; h *= 16777619; }
        // The id is a hash of the lowercased name, so a name gives the same id in every database
        // and again after a drop and re-create, unlike SQL Server, which assigns each new object
        // its own id.
        return (long)(h & 0x3FFFFFFF) + 1000;
    }

    public string Attach(string database)
    {
        string db = _server.FindDatabase(database) ?? throw new SqlError(911, $"Database '{database}' does not exist. Make sure that the name is entered correctly.");
        if (db.Equals(Database, StringComparison.OrdinalIgnoreCase)) return "main";
        if (_attached.Add(db)) Run($"ATTACH DATABASE @f AS {Translator.Q(db)}", ("f", _server.FilePath(db)));
        return db;
    }

    public List<Col> SystemView(string name)
    {
        var cols = Catalog.Columns(name);
        if (_systemViews.Add(name))
        {
            if (name.Equals("tables", StringComparison.OrdinalIgnoreCase) || name.Equals("views", StringComparison.OrdinalIgnoreCase)) SystemView("objects");
            Run(Catalog.CreateSql(name.ToLowerInvariant()));
        }
        if (name.Equals("databases", StringComparison.OrdinalIgnoreCase))
        {
            Run("DELETE FROM temp.sys_databases");
            foreach (var (db, id, created) in _server.Databases())
                Run("INSERT INTO temp.sys_databases VALUES (@n, @i, @d, 150, 'SQL_Latin1_General_CP1_CI_AS', 0, 0, 'ONLINE', 0)",
                    ("n", db), ("i", (long)id), ("d", created.ToString(Values.DateTimeFormat, CultureInfo.InvariantCulture)));
        }
        return cols;
    }

    static string Affinity(SqlType t) => t.Kind switch
    {
        Kind.Bit or Kind.TinyInt or Kind.SmallInt or Kind.Int or Kind.BigInt => "INTEGER",
        Kind.Decimal or Kind.Money or Kind.Float or Kind.Real => "REAL",
        Kind.Binary => "BLOB",
        _ => "TEXT COLLATE NOCASE"
    };

    string ColumnSql(ColumnDefinition cd, SqlType type, bool rowidAlias, out string storedDefault)
    {
        var sb = new StringBuilder(Translator.Q(cd.ColumnIdentifier.Value));
        storedDefault = null;
        // The identity column becomes SQLite's AUTOINCREMENT rowid, so the seed and increment of
        // IDENTITY(seed, increment) are ignored and numbering starts at 1 in steps of 1.
        if (rowidAlias) return sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT").ToString();
        sb.Append(' ').Append(Affinity(type));
        // Case-insensitive columns use SQLite's NOCASE, which folds only ASCII letters, while SQL
        // Server's CI collations also match non-ASCII letters regardless of case.
        if (cd.Collation != null && cd.Collation.Value.Contains("_CS", StringComparison.OrdinalIgnoreCase) && type.IsString)
            sb.Length -= " COLLATE NOCASE".Length;
        foreach (var c in cd.Constraints)
        {
            switch (c)
            {
                case NullableConstraintDefinition { Nullable: false }: sb.Append(" NOT NULL"); break;
                case UniqueConstraintDefinition { IsPrimaryKey: true }: sb.Append(" PRIMARY KEY"); break;
                case UniqueConstraintDefinition: sb.Append(" UNIQUE"); break;
            }
        }
        if (cd.DefaultConstraint != null)
        {
            var (sql, constant) = DefaultSql(cd.DefaultConstraint.Expression, type);
            sb.Append(" DEFAULT ").Append(constant ? sql : "(" + sql + ")");
            storedDefault = sql;
        }
        return sb.ToString();
    }

    (string Sql, bool Constant) DefaultSql(ScalarExpression e, SqlType type)
    {
        while (e is ParenthesisExpression p) e = p.Expression;
        var tr = new Translator(this);
        string sql = tr.Scalar(e, new Scope(null), out var from);
        if (e is Literal or UnaryExpression { Expression: Literal })
        {
            object v = Evaluate(e, out _);
            return (Translator.StorageLiteral(Values.Coerce(v, type, 0, DateFormat)), true);
        }
        return (tr.CoerceSql(sql, from, type, e), false);
    }

    void CreateTable(CreateTableStatement ct)
    {
        // Only the base name is used, so a schema written in the statement is ignored and all
        // tables share one namespace, unlike SQL Server.
        string table = ct.SchemaObjectName.BaseIdentifier.Value;
        if (ct.Definition == null) throw Unsupported(ct);
        var tr = new Translator(this);
        var defs = ct.Definition.ColumnDefinitions;
        var pk = ct.Definition.TableConstraints.OfType<UniqueConstraintDefinition>().FirstOrDefault(u => u.IsPrimaryKey);
        var identity = defs.FirstOrDefault(d => d.IdentityOptions != null);
        var parts = new List<string>();
        var types = new List<(string Col, string Type, bool Identity, string Default)>();
        foreach (var cd in defs)
        {
            if (cd.ComputedColumnExpression != null) throw Unsupported(ct);
            var type = tr.DataType(cd.DataType);
            parts.Add(ColumnSql(cd, type, cd == identity, out string dflt));
            types.Add((cd.ColumnIdentifier.Value, type.Declaration, cd == identity, null));
        }
        foreach (var constraint in ct.Definition.TableConstraints)
        {
            if (constraint is not UniqueConstraintDefinition u) continue; // FOREIGN KEY and CHECK are not enforced
            var cols = u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers[^1].Value).ToList();
            if (identity != null && u.IsPrimaryKey && cols.Count == 1 && cols[0].Equals(identity.ColumnIdentifier.Value, StringComparison.OrdinalIgnoreCase))
                continue;
            parts.Add((u.IsPrimaryKey && identity == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", cols.Select(Translator.Q)) + ")");
        }
        // With an identity column, the declared primary key becomes UNIQUE, which accepts NULL
        // unless the column is NOT NULL, whereas SQL Server never lets a primary key column hold
        // NULL.
        if (identity != null)
            for (int i = 0; i < parts.Count; i++)
                if (defs.Count > i && defs[i] != identity) parts[i] = parts[i].Replace(" PRIMARY KEY", " UNIQUE");
        Run($"CREATE TABLE {Translator.Q(table)} ({string.Join(", ", parts)})");
        foreach (var (col, type, isIdentity, dflt) in types)
            Run("INSERT OR REPLACE INTO __types (tbl, col, type, is_identity, dflt) VALUES (@t, @c, @y, @i, @d)",
                ("t", table), ("c", col), ("y", type), ("i", isIdentity ? 1L : 0L), ("d", dflt));
        SchemaChanged();
    }

    void AlterTableAdd(AlterTableAddTableElementStatement add)
    {
        string table = add.SchemaObjectName.BaseIdentifier.Value;
        var existing = Columns(table, null) ?? throw new SqlError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
        var tr = new Translator(this);
        foreach (var cd in add.Definition.ColumnDefinitions)
        {
            var type = tr.DataType(cd.DataType);
            string sql = ColumnSql(cd, type, false, out string dflt);
            string laterDefault = null;
            if (dflt != null && sql.Contains(" DEFAULT (" + dflt + ")"))
            {
                // SQLite takes no expression default in ALTER TABLE ADD: inserts get it from __types
                sql = sql.Replace(" DEFAULT (" + dflt + ")", "").Replace(" NOT NULL", "");
                laterDefault = dflt;
            }
            sql = sql.Replace(" PRIMARY KEY", "").Replace(" UNIQUE", "");
            Run($"ALTER TABLE {Translator.Q(table)} ADD COLUMN {sql}");
            if (laterDefault != null) Run($"UPDATE {Translator.Q(table)} SET {Translator.Q(cd.ColumnIdentifier.Value)} = {laterDefault}");
            if (cd.IdentityOptions != null)
            {
                string q = Translator.Q(cd.ColumnIdentifier.Value), t = Translator.Q(table);
                // An identity added later: the rows there are numbered in order, a new row takes the next number
                Run($"UPDATE {t} SET {q} = (SELECT COUNT(*) FROM {t} AS o WHERE o.rowid <= {t}.rowid)");
                laterDefault = $"(SELECT COALESCE(MAX({q}), 0) + 1 FROM {t})";
            }
            Run("INSERT OR REPLACE INTO __types (tbl, col, type, is_identity, dflt) VALUES (@t, @c, @y, @i, @d)",
                ("t", table), ("c", cd.ColumnIdentifier.Value), ("y", type.Declaration), ("i", cd.IdentityOptions != null ? 1L : 0L), ("d", laterDefault));
        }
        foreach (var constraint in add.Definition.TableConstraints)
        {
            switch (constraint)
            {
                case DefaultConstraintDefinition d when d.Column != null:
                    {
                        var col = existing.FirstOrDefault(c => c.Name.Equals(d.Column.Value, StringComparison.OrdinalIgnoreCase))
                                  ?? throw new SqlError(1752, $"Column '{d.Column.Value}' in table '{table}' is invalid for creating a default constraint.");
                        var (sql, _) = DefaultSql(d.Expression, col.Type);
                        Run("UPDATE __types SET dflt = @d WHERE tbl = @t AND col = @c", ("d", sql), ("t", table), ("c", col.Name));
                        break;
                    }
                case UniqueConstraintDefinition u:
                    {
                        var cols = u.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers[^1].Value));
                        string name = u.ConstraintIdentifier?.Value ?? "UQ_" + Guid.NewGuid().ToString("N");
                        Run($"CREATE UNIQUE INDEX {Translator.Q(table + "." + name)} ON {Translator.Q(table)} ({string.Join(", ", cols)})");
                        break;
                    }
            }
        }
        SchemaChanged();
    }

    /// <summary>Defaults SQLite could not take (added by ALTER TABLE): column and SQL, for INSERT.</summary>
    public IEnumerable<(string Column, string Sql)> LateDefaults(string table)
    {
        Columns(table, null);
        return _extras.Where(e => e.Key.StartsWith(table + ".", StringComparison.OrdinalIgnoreCase) && e.Value.Default != null)
                      .Select(e => (e.Key.Substring(table.Length + 1), e.Value.Default));
    }

    void CreateView(CreateViewStatement cv)
    {
        string name = cv.SchemaObjectName.BaseIdentifier.Value;
        var tr = new Translator(this);
        string sql = tr.Query(cv.SelectStatement.QueryExpression, cv.SelectStatement.WithCtesAndXmlNamespaces, null, null, out var cols);
        var names = cv.Columns.Select(c => c.Value).ToList();
        Run($"CREATE VIEW {Translator.Q(name)}{(names.Count > 0 ? "(" + string.Join(", ", names.Select(Translator.Q)) + ")" : "")} AS {sql}");
        if (cols != null)
            for (int i = 0; i < cols.Count; i++)
                if (cols[i].Type != null)
                    Run("INSERT OR REPLACE INTO __types (tbl, col, type) VALUES (@t, @c, @y)",
                        ("t", name), ("c", i < names.Count ? names[i] : cols[i].Name), ("y", cols[i].Type.Declaration));
        SchemaChanged();
    }

    // ---------------------------------------------------------------- databases

    void Use(string name)
    {
        string db = _server.FindDatabase(name) ?? throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        if (db.Equals(Database, StringComparison.OrdinalIgnoreCase)) return;
        // SQL Server allows USE inside a transaction; this stub refuses it with error 3902.
        if (_transactions > 0) throw new SqlError(3902, "USE inside a transaction is not supported by the stand-in.");
        string old = Database;
        Open(db);
        _sink?.DatabaseChanged(db, old);
    }

    string DevicePath(IList<DeviceInfo> devices)
    {
        var device = devices.FirstOrDefault() ?? throw new SqlError(3206, "No entry in sysdevices for backup device. Update sysdevices and rerun statement.");
        object value = device.PhysicalDevice != null ? Evaluate(device.PhysicalDevice, out _) : device.LogicalDevice?.Value;
        string path = Values.ToText(value, 0);
        if (!File.Exists(path)) path = path.Replace('\\', '/');
        return path;
    }

    string DatabaseName(IdentifierOrValueExpression name) =>
        name.Identifier?.Value ?? Values.ToText(Evaluate(name.ValueExpression, out _), 0);

    void Backup(BackupDatabaseStatement backup)
    {
        string name = DatabaseName(backup.DatabaseName);
        string db = _server.FindDatabase(name) ?? throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        string path = DevicePath(backup.Devices);
        var start = DateTime.Now;
        try
        {
            // An existing file is replaced, so each backup holds one set at position 1, whereas
            // SQL Server by default (NOINIT) appends to the media.
            if (File.Exists(path)) File.Delete(path);
            using var source = _server.Open(db);
            using var target = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            target.Open();
            source.BackupDatabase(target);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or SqliteException)
        {
            throw new SqlError(3201, $"Cannot open backup device '{path}'. Operating system error 5({e.Message}).");
        }
        using (var msdb = _server.Open("msdb"))
        using (var cmd = msdb.CreateCommand())
        {
            cmd.CommandText = "INSERT INTO backupset (name, database_name, position, type, backup_start_date, backup_finish_date, physical_device_name) VALUES ($n, $d, 1, 'D', $s, $f, $p)";
            cmd.Parameters.AddWithValue("$n", db + "-Full Database Backup");
            cmd.Parameters.AddWithValue("$d", db);
            cmd.Parameters.AddWithValue("$s", start.ToString(Values.DateTimeFormat, CultureInfo.InvariantCulture));
            cmd.Parameters.AddWithValue("$f", DateTime.Now.ToString(Values.DateTimeFormat, CultureInfo.InvariantCulture));
            cmd.Parameters.AddWithValue("$p", path);
            cmd.ExecuteNonQuery();
        }
        _sink?.Info($"BACKUP DATABASE successfully processed {new FileInfo(path).Length / 8192 + 1} pages in {(DateTime.Now - start).TotalSeconds:0.000} seconds.", 3014, 0);
    }

    void Restore(RestoreStatement restore)
    {
        string path = DevicePath(restore.Devices);
        if (!File.Exists(path))
            throw new SqlError(3201, $"Cannot open backup device '{path}'. Operating system error 2(The system cannot find the file specified.).");
        if (restore.Kind == RestoreStatementKind.VerifyOnly)
        {
            using var check = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly, Pooling = false }.ToString());
            check.Open();
            using var cmd = check.CreateCommand();
            cmd.CommandText = "PRAGMA quick_check";
            try
            {
                if (!"ok".Equals(cmd.ExecuteScalar())) throw new SqlError(3013, "VERIFY DATABASE is terminating abnormally.");
            }
            catch (SqliteException) { throw new SqlError(3241, "The media family on device is incorrectly formed. SQL Server cannot process this media family."); }
            _sink?.Info("The backup set on file 1 is valid.", 3262, 0);
            return;
        }
        if (restore.Kind != RestoreStatementKind.Database) throw Unsupported(restore);
        string name = DatabaseName(restore.DatabaseName);
        string db = _server.FindDatabase(name);
        if (db == null) { _server.CreateDatabase(name); db = name; }
        // Only this session's own database blocks the restore; SQL Server also needs every other
        // connection to that database closed.
        if (db.Equals(Database, StringComparison.OrdinalIgnoreCase))
            throw new SqlError(3101, "Exclusive access could not be obtained because the database is in use.");
        using (var source = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly, Pooling = false }.ToString()))
        using (var target = _server.Open(db))
        {
            source.Open();
            source.BackupDatabase(target);
        }
        _server.SchemaChanged(db);
        _sink?.Info($"RESTORE DATABASE successfully processed {new FileInfo(path).Length / 8192 + 1} pages.", 3014, 0);
    }
}
