// Stand-in for SQL Server: the server's databases, one SQLite file each in the data folder, with
// the SQL Server type of every column kept in the side table __types, and the catalog views
// (sys.databases, sys.tables, sys.objects, sys.columns, sys.schemas) the code reads.
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public sealed class Server
{
    public string DataDir { get; }
    /// <summary>
    /// The server name is this fixed string, unlike SQL Server, which reports the machine name,
    /// followed by the instance name for a named instance.
    /// </summary>
    public string Name { get; } = "SQLSERVER-STANDIN";
    readonly object _lock = new();
    readonly Dictionary<string, int> _schemaVersions = new(StringComparer.OrdinalIgnoreCase);
    static readonly string[] SystemDatabases = { "master", "tempdb", "model", "msdb" };

    public Server(string dataDir)
    {
        DataDir = Path.GetFullPath(dataDir);
        Directory.CreateDirectory(DataDir);
        foreach (var db in SystemDatabases) EnsureFile(db);
        using var session = new Session(this, "msdb", null);
        session.ExecuteBatch(
            "IF OBJECT_ID('backupset') IS NULL CREATE TABLE backupset (backup_set_id int IDENTITY(1,1) PRIMARY KEY, " +
            "name nvarchar(128), database_name nvarchar(128), position int, type char(1), backup_start_date datetime, " +
            "backup_finish_date datetime, physical_device_name nvarchar(260))", null);
        using var master = new Session(this, "master", null);
        master.ExecuteBatch("IF OBJECT_ID('databases_ids') IS NULL CREATE TABLE databases_ids (name nvarchar(128) PRIMARY KEY, database_id int, create_date datetime)", null);
    }

    public string FilePath(string database) => Path.Combine(DataDir, database + ".sqlite");

    /// <summary>The database's name as created, found case-insensitively; null when there is none.</summary>
    public string FindDatabase(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (var file in Directory.GetFiles(DataDir, "*.sqlite"))
        {
            string db = Path.GetFileNameWithoutExtension(file);
            if (db.Equals(name, StringComparison.OrdinalIgnoreCase)) return db;
        }
        return null;
    }

    public List<(string Name, int Id, DateTime Created)> Databases()
    {
        var list = new List<(string, int, DateTime)>();
        var ids = new Dictionary<string, (int, DateTime)>(StringComparer.OrdinalIgnoreCase);
        using (var c = Open("master"))
        {
            using var cmd = c.CreateCommand();
            cmd.CommandText = "SELECT name, database_id, create_date FROM databases_ids";
            try
            {
                using var r = cmd.ExecuteReader();
                while (r.Read()) ids[r.GetString(0)] = (r.GetInt32(1), Values.ToDateTime(r.GetValue(2), "ymd", SqlType.DateTime));
            }
            catch (SqliteException) { }
        }
        foreach (var file in Directory.GetFiles(DataDir, "*.sqlite"))
        {
            string db = Path.GetFileNameWithoutExtension(file);
            int sys = Array.FindIndex(SystemDatabases, x => x.Equals(db, StringComparison.OrdinalIgnoreCase));
            var (id, created) = sys >= 0 ? (sys + 1, File.GetCreationTime(file)) : ids.TryGetValue(db, out var v) ? v : (0, File.GetCreationTime(file));
            list.Add((db, id, created));
        }
        return list.OrderBy(x => x.Item2 == 0 ? int.MaxValue : x.Item2).ToList();
    }

    public void CreateDatabase(string name)
    {
        lock (_lock)
        {
            if (FindDatabase(name) != null)
                throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
            EnsureFile(name);
            using var c = Open("master");
            using var cmd = c.CreateCommand();
            cmd.CommandText = "INSERT INTO databases_ids (name, database_id, create_date) VALUES ($n, (SELECT max(4, ifnull(max(database_id), 4)) + 1 FROM databases_ids), $d)";
            cmd.Parameters.AddWithValue("$n", name);
            cmd.Parameters.AddWithValue("$d", DateTime.Now.ToString(Values.DateTimeFormat));
            cmd.ExecuteNonQuery();
        }
    }

    public void DropDatabase(string name)
    {
        string db = FindDatabase(name) ?? throw new SqlError(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.");
        SqliteConnection.ClearAllPools();
        foreach (var suffix in new[] { "", "-wal", "-shm" })
            if (File.Exists(FilePath(db) + suffix)) File.Delete(FilePath(db) + suffix);
        using var c = Open("master");
        using var cmd = c.CreateCommand();
        cmd.CommandText = "DELETE FROM databases_ids WHERE name = $n COLLATE NOCASE";
        cmd.Parameters.AddWithValue("$n", db);
        cmd.ExecuteNonQuery();
        SchemaChanged(db);
    }

    void EnsureFile(string database)
    {
        using var c = Open(database);
        using var cmd = c.CreateCommand();
        cmd.CommandText = "PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __types (tbl TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, type TEXT, " +
                          "is_identity INTEGER DEFAULT 0, dflt TEXT, PRIMARY KEY (tbl, col))";
        cmd.ExecuteNonQuery();
    }

    public SqliteConnection Open(string database)
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder
        {
            DataSource = FilePath(database),
            Pooling = false,
            DefaultTimeout = 60
        }.ToString());
        c.Open();
        return c;
    }

    public int SchemaVersion(string database)
    {
        lock (_schemaVersions) return _schemaVersions.TryGetValue(database, out var v) ? v : 0;
    }

    public void SchemaChanged(string database)
    {
        lock (_schemaVersions) _schemaVersions[database] = SchemaVersion(database) + 1;
    }
}

/// <summary>The catalog views, as temporary SQLite objects of each connection.</summary>
static class Catalog
{
    static readonly SqlType SysName = new(Kind.String, "nvarchar", 128);
    static readonly SqlType SmallInt = new(Kind.SmallInt, "smallint");
    static readonly SqlType TinyInt = new(Kind.TinyInt, "tinyint");

    static readonly Dictionary<string, (List<Col> Columns, string Sql)> Views = new(StringComparer.OrdinalIgnoreCase)
    {
        ["databases"] = (new()
        {
            new("name", SysName), new("database_id", SqlType.Int), new("create_date", SqlType.DateTime),
            new("compatibility_level", TinyInt), new("collation_name", SysName), new("user_access", TinyInt),
            new("state", TinyInt), new("state_desc", new SqlType(Kind.String, "nvarchar", 60)), new("is_read_only", SqlType.Bit)
        }, "CREATE TEMP TABLE sys_databases (name TEXT COLLATE NOCASE, database_id INTEGER, create_date TEXT, compatibility_level INTEGER, " +
           "collation_name TEXT, user_access INTEGER, state INTEGER, state_desc TEXT, is_read_only INTEGER)"),
        ["objects"] = (new()
        {
            new("name", SysName), new("object_id", SqlType.Int), new("schema_id", SqlType.Int),
            new("type", new SqlType(Kind.String, "char", 2)), new("type_desc", new SqlType(Kind.String, "nvarchar", 60)),
            new("create_date", SqlType.DateTime), new("modify_date", SqlType.DateTime)
        }, "CREATE TEMP VIEW sys_objects AS SELECT name, ss_objectid(name) AS object_id, 1 AS schema_id, " +
           "CASE type WHEN 'table' THEN 'U ' ELSE 'V ' END AS type, CASE type WHEN 'table' THEN 'USER_TABLE' ELSE 'VIEW' END AS type_desc, " +
           "NULL AS create_date, NULL AS modify_date FROM main.sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%' AND name <> '__types'"),
        ["tables"] = (new()
        {
            new("name", SysName), new("object_id", SqlType.Int), new("schema_id", SqlType.Int),
            new("type", new SqlType(Kind.String, "char", 2)), new("type_desc", new SqlType(Kind.String, "nvarchar", 60)),
            new("create_date", SqlType.DateTime), new("modify_date", SqlType.DateTime)
        }, "CREATE TEMP VIEW sys_tables AS SELECT * FROM sys_objects WHERE type = 'U '"),
        ["views"] = (new()
        {
            new("name", SysName), new("object_id", SqlType.Int), new("schema_id", SqlType.Int),
            new("type", new SqlType(Kind.String, "char", 2)), new("type_desc", new SqlType(Kind.String, "nvarchar", 60)),
            new("create_date", SqlType.DateTime), new("modify_date", SqlType.DateTime)
        }, "CREATE TEMP VIEW sys_views AS SELECT * FROM sys_objects WHERE type = 'V '"),
        ["columns"] = (new()
        {
            new("object_id", SqlType.Int), new("name", SysName), new("column_id", SqlType.Int),
            new("system_type_id", TinyInt), new("max_length", SmallInt), new("is_nullable", SqlType.Bit), new("is_identity", SqlType.Bit)
        }, "CREATE TEMP VIEW sys_columns AS SELECT ss_objectid(m.name) AS object_id, p.name AS name, p.cid + 1 AS column_id, " +
           "COALESCE((SELECT ss_typeid(t.type) FROM main.__types AS t WHERE t.tbl = m.name AND t.col = p.name), 0) AS system_type_id, 0 AS max_length, CASE p.\"notnull\" WHEN 0 THEN 1 ELSE 0 END AS is_nullable, ss_isidentity(m.name, p.name) AS is_identity " +
           "FROM main.sqlite_master AS m, pragma_table_info(m.name) AS p WHERE m.type IN ('table', 'view') AND m.name NOT LIKE 'sqlite_%' AND m.name <> '__types'"),
        // Constraints are not kept (a default lives with its column), so none is listed.
        ["default_constraints"] = (new() { new("name", SysName), new("object_id", SqlType.Int), new("parent_object_id", SqlType.Int), new("parent_column_id", SqlType.Int) },
            "CREATE TEMP VIEW sys_default_constraints AS SELECT NULL AS name, NULL AS object_id, NULL AS parent_object_id, NULL AS parent_column_id WHERE 0"),
        ["schemas"] = (new() { new("name", SysName), new("schema_id", SqlType.Int), new("principal_id", SqlType.Int) },
            "CREATE TEMP VIEW sys_schemas AS SELECT 'dbo' AS name, 1 AS schema_id, 1 AS principal_id"),
    };


    public static List<Col> Columns(string view) =>
        Views.TryGetValue(view, out var v) ? v.Columns : throw new SqlError(208, $"Invalid object name 'sys.{view}'.");

    public static string CreateSql(string view) => Views[view].Sql;
}
