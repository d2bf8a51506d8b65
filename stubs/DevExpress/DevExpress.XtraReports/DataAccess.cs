// Stand-in for DevExpress.DataAccess (DevExpress Data Access library): the object data source that
// hands a list to a report, and the SQL data source that fills its queries from SQL Server through
// System.Data.SqlClient.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DevExpress.DataAccess.ObjectBinding
{
    public class Parameter
    {
        public Parameter()
        {
        }

        public Parameter(string name, Type type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
    }

    public class ParameterList : Collection<Parameter>
    {
    }

    /// <summary>Hands the object (a list or a single item) in DataSource to the report.</summary>
    public class ObjectDataSource : Component
    {
        public ObjectDataSource()
        {
        }

        public ObjectDataSource(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public ParameterList Parameters { get; } = new ParameterList();

        /// <summary>The type of the data: DataSource's own type, or the type the layout named.</summary>
        public Type DataSourceType
        {
            get { return _dataSourceType ?? DataSource?.GetType(); }
            set { _dataSourceType = value; }
        }

        private Type _dataSourceType;
    }
}

namespace DevExpress.DataAccess.ConnectionParameters
{
    public enum MsSqlAuthorizationType
    {
        Windows,
        SqlServer
    }

    public abstract class DataConnectionParametersBase
    {
        internal abstract string ToConnectionString();
    }

    public class MsSqlConnectionParameters : DataConnectionParametersBase
    {
        public MsSqlConnectionParameters()
        {
        }

        public MsSqlConnectionParameters(string serverName, string databaseName, string userName, string password, MsSqlAuthorizationType authorizationType)
        {
            ServerName = serverName;
            DatabaseName = databaseName;
            UserName = userName;
            Password = password;
            AuthorizationType = authorizationType;
        }

        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public MsSqlAuthorizationType AuthorizationType { get; set; }

        internal override string ToConnectionString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder
            {
                DataSource = ServerName ?? string.Empty,
                InitialCatalog = DatabaseName ?? string.Empty
            };
            if (AuthorizationType == MsSqlAuthorizationType.Windows)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = UserName ?? string.Empty;
                builder.Password = Password ?? string.Empty;
            }
            return builder.ConnectionString;
        }
    }
}

namespace DevExpress.DataAccess.Sql
{
    using DevExpress.DataAccess.ConnectionParameters;

    public abstract class SqlQuery
    {
        public string Name { get; set; }
    }

    public class CustomSqlQuery : SqlQuery
    {
        public CustomSqlQuery()
        {
        }

        public CustomSqlQuery(string name, string sql)
        {
            Name = name;
            Sql = sql;
        }

        public string Sql { get; set; }
    }

    /// <summary>A query over one table, written as SQL when the source is filled.</summary>
    public class SelectQuery : SqlQuery
    {
        internal string Table;
        internal readonly System.Collections.Generic.List<string> Columns = new System.Collections.Generic.List<string>();
        internal readonly System.Collections.Generic.List<System.Tuple<string, ListSortDirection>> Sorting = new System.Collections.Generic.List<System.Tuple<string, ListSortDirection>>();

        public string ToSql()
        {
            string columns = Columns.Count == 0 ? "*" : string.Join(", ", Columns.Select(Quote));
            string sql = "SELECT " + columns + " FROM " + Quote(Table);
            if (Sorting.Count > 0)
                sql += " ORDER BY " + string.Join(", ", Sorting.Select(s => Quote(s.Item1) + (s.Item2 == ListSortDirection.Descending ? " DESC" : " ASC")));
            return sql;
        }

        private static string Quote(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
    }

    public class SelectQueryFluentBuilder
    {
        private readonly SelectQuery _query = new SelectQuery();

        public static SelectQueryFluentBuilder AddTable(string tableName)
        {
            SelectQueryFluentBuilder builder = new SelectQueryFluentBuilder();
            builder._query.Table = tableName;
            return builder;
        }

        public SelectQueryFluentBuilder SelectAllColumnsFromTable()
        {
            _query.Columns.Clear();
            return this;
        }

        public SelectQueryFluentBuilder SortBy(string column, ListSortDirection direction)
        {
            _query.Sorting.Add(System.Tuple.Create(column, direction));
            return this;
        }

        public SelectQuery Build(string queryName)
        {
            _query.Name = queryName;
            return _query;
        }
    }

    public class SqlQueryCollection : Collection<SqlQuery>
    {
        public SqlQuery this[string name] => this.FirstOrDefault(q => string.Equals(q.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Runs its queries on SQL Server; Fill puts each result in a table named like its query.</summary>
    public class SqlDataSource : Component
    {
        public SqlDataSource()
        {
        }

        public SqlDataSource(DataConnectionParametersBase connectionParameters)
        {
            ConnectionParameters = connectionParameters;
        }

        public string Name { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
        public SqlQueryCollection Queries { get; } = new SqlQueryCollection();
        /// <summary>
        /// Result is a DataSet in this stub, holding one DataTable per query named after that
        /// query; in DevExpress, SqlDataSource.Result is a ResultSet of ResultTable objects.
        /// </summary>
        public DataSet Result { get; private set; } = new DataSet();

        public void Fill()
        {
            DataSet result = new DataSet();
            using (SqlConnection connection = new SqlConnection(ConnectionParameters.ToConnectionString()))
            {
                connection.Open();
                foreach (SqlQuery query in Queries)
                {
                    // Only SelectQuery and CustomSqlQuery are turned into SQL here, and no query
                    // parameters are bound. DevExpress also runs stored procedure queries and
                    // passes each query's parameters when it fills.
                    string sql = query is SelectQuery select ? select.ToSql() : ((CustomSqlQuery)query).Sql;
                    using (SqlCommand command = new SqlCommand(sql, connection))
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        DataTable table = new DataTable(query.Name);
                        adapter.Fill(table);
                        result.Tables.Add(table);
                    }
                }
            }
            Result = result;
        }
    }
}
