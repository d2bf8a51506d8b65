// Stands in for the Microsoft Data Access Application Block (Microsoft.ApplicationBlocks.Data.SqlHelper):
// only the overloads the project calls, run over System.Data.SqlClient. A connection that is
// closed on entry is opened for the call and closed again afterwards.
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        private SqlHelper() { }

        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Run(connection, commandType, commandText, commandParameters, command => command.ExecuteNonQuery());
        }

        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return Run(connection, commandType, commandText, commandParameters, command =>
            {
                var dataSet = new DataSet();
                using (var adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(dataSet);
                }
                return dataSet;
            });
        }

        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText)
        {
            return Run(connection, commandType, commandText, null, command => command.ExecuteScalar());
        }

        private static T Run<T>(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters, System.Func<SqlCommand, T> execute)
        {
            // A null connection fails here with a NullReferenceException. The Application Block
            // checks for it first and throws ArgumentNullException.
            bool mustClose = connection.State != ConnectionState.Open;
            if (mustClose)
            {
                connection.Open();
            }
            try
            {
                using (var command = new SqlCommand(commandText, connection) { CommandType = commandType })
                {
                    if (commandParameters != null)
                    {
                        // Null Values are added as they are in this stub, whereas the Application
                        // Block replaces them with DBNull.Value.
                        foreach (var parameter in commandParameters)
                        {
                            command.Parameters.Add(parameter);
                        }
                    }
                    T result = execute(command);
                    command.Parameters.Clear();
                    return result;
                }
            }
            finally
            {
                if (mustClose)
                {
                    connection.Close();
                }
            }
        }
    }
}
