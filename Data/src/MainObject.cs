/*
 * Wraps SQL Server access for the class. SetConnection stores the main connection string and
 * derives a second "master" string from its segments. The Execute helpers run write statements and
 * return the affected-row count, or -1 after logging. Most of them then hand the statement to
 * sendToCloud, which, while the cloud flag is on, stores insert, update and delete text
 * Base64-encoded in SyncToServer on the main database. The GetFromDB helpers return a DataSet or
 * DataTable, or null on failure. SetConnection has to run before any helper that uses the stored
 * strings, and every log line masks the password.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;
using track.infrastructure.logging;
using System.Threading;
using System.Resources;

namespace Data
{
	public partial class MainObject
	{
		/// <summary>
		/// Used by every helper without a custom connection, and by sendToCloud.
		/// </summary>
		private string _connectionString = "";
		/// <summary>
		/// Stays empty unless the main string has at least four segments; the Master helpers then
		/// fail and log, returning -1 or null.
		/// </summary>
		private string _masterConnectionString = "";
		/// <summary>
		/// Read by sendToCloud; when false, nothing is copied to SyncToServer.
		/// </summary>
		private bool _sendToCloud = false;
		public static int MaxTentativas=3;
		/// <summary>
		/// Returns true in every case, since ret is never changed; a split failure only shows in
		/// the log.
		/// </summary>
		protected bool SetConnection(string conn)
		{
			bool ret = true;

			try { 
				
				_connectionString = conn;

				string[] connectionData = _connectionString.Split(';');
				if ( connectionData.Length > 3)
				{
					// Keeps segments 1, 3 and 4 and drops segment 2, so "Server=a;Database=b;User
					// Id=c;Password=d" becomes "Server=a;User Id=c;Password=d". This depends on
					// segment order, not on key names.
					_masterConnectionString = string.Format("{0};{1};{2}", connectionData[0], connectionData[2],connectionData[3]);
				}			
			}
			catch(Exception e)
			{
				AppLog.Log.Error("conn: " + MaskConnection(conn));
				AppLog.Log.Error("SetConnection: " + e.Message, e);
			}

			return ret;
		}


		public string GetConnection()
		{
			return _connectionString;
		}

		public string GetDatabaseName()
		{
			// Reads the value after '=' in the second segment, so "Server=a;Database=b;..." gives
			// "b". It throws if there are fewer than two segments or that segment has no '='.
			return this.GetConnection().Split(';')[1].Split('=')[1];
		}


		public void SetSendToCloud(bool sendToCloud)
		{
			_sendToCloud = sendToCloud;
		}

		/// <summary>
		/// Runs a non-query and returns the affected-row count. It returns -1 on any exception,
		/// except the one column check below.
		/// </summary>
		protected int ExecuteScalar(string strSql, bool ignoreResult = false, bool ignoreSendToCloud = false, bool ignoreSetDateformat = false)
		{
			
			int ret = 1;
			try
			{
				// The check is a case-sensitive substring test anywhere in the text, so a
				// statement that already sets its own format is left unchanged.
				if (!ignoreSetDateformat && !strSql.Contains("SET DATEFORMAT"))
				{
					strSql = "SET DATEFORMAT ymd " + strSql;
				}

				using (SqlConnection connection = new SqlConnection(_connectionString))
				{
					connection.Open();
					ret = SqlHelper.ExecuteNonQuery(connection, CommandType.Text, strSql);
				}
				// ADO.NET reports -1 for statements that affect no rows, such as DDL. Forcing 1
				// keeps that result from looking like this method's failure value.
				if (ignoreResult)
                    ret = 1;

				// Reached only after a successful run; an exception skips the cloud copy.
				if (!ignoreSendToCloud)
				{
					sendToCloud(strSql);
				}
			}
			catch (System.Exception e)
			{
                // This one column-existence statement returns 1 on failure with nothing logged.
                if (strSql.Contains("select * from sys.columns where Name = N'radius' and Object_ID = Object_ID(N'Zones')"))
					return 1;
	
				ret = -1;
				AppLog.Log.Error("ExecuteScalar: " + MaskConnection(_connectionString));
				AppLog.Log.Error("ExecuteScalar: " + strSql);
				AppLog.Log.Error("ExecuteScalar: " + e.Message, e);

			}
			
			return ret;
		}

		/// <summary>
		/// Works like ExecuteScalar but builds its own command so that CommandTimeout can be set,
		/// in seconds (300 by default). It has no special-case statement on failure.
		/// </summary>
		protected int ExecuteScalarTimeOut(string strSql, bool ignoreResult = false, bool ignoreSendToCloud = false, int timeout = 300, bool ignoreSetDateformat = false)
		{
			int ret = 1;
			try
			{
				if (!ignoreSetDateformat && !strSql.Contains("SET DATEFORMAT"))
				{
					strSql = "SET DATEFORMAT ymd " + strSql;
				} 
				using (SqlConnection connection = new SqlConnection(_connectionString))
				{
					connection.Open();
					SqlCommand cmd = new SqlCommand(strSql, connection);
					cmd.CommandTimeout = timeout;
					ret = cmd.ExecuteNonQuery();
				}
				if (ignoreResult)
					ret = 1;

				if (!ignoreSendToCloud)
				{
					sendToCloud(strSql);
				}
			}
			catch (System.Exception e)
			{
				ret = -1;
				AppLog.Log.Error("ExecuteScalarTimeOut: " + MaskConnection(_connectionString));
				AppLog.Log.Error("ExecuteScalarTimeOut: " + strSql);
				AppLog.Log.Error("ExecuteScalarTimeOut: " + e.Message, e);

			}
			return ret;
		}

		/// <summary>
		/// Targets the given connection string. It adds no date-format prefix and has no
		/// ignoreResult, and it logs the failing SQL at Debug rather than Error level.
		/// </summary>
		protected int ExecuteScalarCustomConnection(string strSql, string sqlConnection, bool ignoreSendToCloud = false)
		{
			
			int ret = 1;
			try
			{
				using (SqlConnection connection = new SqlConnection(sqlConnection))
				{
                    ret = SqlHelper.ExecuteNonQuery(connection, CommandType.Text, strSql);
				}

				if (!ignoreSendToCloud)
				{
					sendToCloud(strSql);
				}
			}
			catch (System.Exception e)
			{
				ret = -1;
				AppLog.Log.Error("ExecuteScalarCustomConnection: " + MaskConnection(sqlConnection));
				AppLog.Log.Debug("ExecuteScalarCustomConnection: " + strSql);
				AppLog.Log.Error("ExecuteScalarCustomConnection: " + e.Message, e);

			}


			return ret;
		}


		/// <summary>
		/// Discards the scalar result and returns 1 on success or -1 on an exception. It adds no
		/// date-format prefix.
		/// </summary>
		protected int ExecuteScalarMaster(string strSql, bool ignoreSendToCloud = false)
		{

			int ret = 1;
			try
			{
				using (SqlConnection connection = new SqlConnection(_masterConnectionString))
				{
					SqlHelper.ExecuteScalar(connection, CommandType.Text, strSql);
				}

				if (!ignoreSendToCloud)
				{
					sendToCloud(strSql);
				}
			}
			catch (System.Exception e)
			{
				ret = -1;
				AppLog.Log.Error("ExecuteScalarMaster: " + MaskConnection(_masterConnectionString));
				AppLog.Log.Error("ExecuteScalarMaster: " + strSql);
				AppLog.Log.Error("ExecuteScalarMaster: " + e.Message, e);

			}
			return ret;
		}



        /// <summary>
        /// Attaches the caller's prepared command to a fresh main connection. No prefix is added
        /// and no cloud copy is made; the command keeps pointing at the disposed connection
        /// afterwards.
        /// </summary>
        protected int ExecuteNonQuery(SqlCommand command)
        {
            int ret = 0;
            try
            {
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();
                    command.Connection = connection;
                    ret = command.ExecuteNonQuery();
                }
            }
            catch (System.Exception e)
            {
                ret = -1;

                AppLog.Log.Error("ExecuteNonQuery: " + MaskConnection(_connectionString));
                AppLog.Log.Error("ExecuteNonQuery: " + e.Message, e);

            }

            return ret;
        }


        /// <summary>
        /// Returns null after logging on any failure.
        /// </summary>
        protected DataSet GetFromDB(string strSql, params SqlParameter[] parameters)
		{
			DataSet ret = null;
			try
			{

				// A statement starting with WITH is left unprefixed because T-SQL needs the
				// statement before a CTE to end with a semicolon. The test is case-sensitive and
				// does not trim leading spaces.
				if (!strSql.Contains("SET DATEFORMAT") && !strSql.StartsWith("WITH"))
					strSql = "SET DATEFORMAT ymd " + strSql;

				using (SqlConnection connection = new SqlConnection(_connectionString))
				{
					ret = SqlHelper.ExecuteDataset(connection, CommandType.Text, strSql, parameters);
				}
            }
			catch (System.Exception e)
			{
				AppLog.Log.Error("GetFromDB: " + MaskConnection(_connectionString));
				AppLog.Log.Error("GetFromDB: " + strSql);
				AppLog.Log.Error("GetFromDB: " + e.Message, e);
			}
			return ret;
			
		}


        protected DataTable GetFromDBDataTable(string strSql, int timeout = 0)
        {
            DataTable ret = null;
            try
            {


                if (!strSql.Contains("SET DATEFORMAT") && !strSql.StartsWith("WITH"))
                    strSql = "SET DATEFORMAT ymd " + strSql;

                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    // A timeout of 0 leaves SqlHelper's default command timeout in place; any
                    // other value builds a command with that timeout in seconds.
                    if (timeout == 0)
                    {
                        DataSet ds = SqlHelper.ExecuteDataset(connection, CommandType.Text, strSql);
                        // Only the first result table is returned; the result is null when there
                        // are no tables or the query fails.
                        if (ds != null && ds.Tables.Count > 0)
                            ret = ds.Tables[0];
                    }
                    else
                    {
                        connection.Open();
                        using (var command = new SqlCommand())
                        {
                            command.Connection = connection;
                            command.CommandTimeout = timeout;
                            command.CommandType = CommandType.Text;
                            command.CommandText = strSql;
                            SqlDataAdapter da = new SqlDataAdapter();
                            da.SelectCommand = command;
                            DataSet ds = new DataSet();
                            da.Fill(ds);
                            if (ds != null && ds.Tables.Count > 0)
                                ret = ds.Tables[0];
                        }
                    }

                    
                }
            }
            catch (System.Exception e)
            {
                AppLog.Log.Error("GetFromDBDataTable: " + MaskConnection(_connectionString));
                AppLog.Log.Error("GetFromDBDataTable: " + strSql);
                AppLog.Log.Error("GetFromDBDataTable: " + e.Message, e);
            }
            return ret;

        }

        /// <summary>
        /// No date-format prefix is added here, and the result is null on failure.
        /// </summary>
        protected DataSet GetFromDBCustomConnection(string strSql, string sqlConnection)
		{
			DataSet ret = null;
			try
			{
	
				using (SqlConnection connection = new SqlConnection(sqlConnection))
				{
					ret = SqlHelper.ExecuteDataset(connection, CommandType.Text, strSql);
				}
			}
			catch (System.Exception e)
			{
				AppLog.Log.Error("GetFromDBCustomConnection: " + MaskConnection(sqlConnection));
				AppLog.Log.Error("GetFromDBCustomConnection: " + strSql);
				AppLog.Log.Error("GetFromDBCustomConnection: " + e.Message, e);
			}
			return ret;
		}

		protected DataSet GetFromDBMaster(string strSql)
		{
			DataSet ret = null;
			try
			{

				using (SqlConnection connection = new SqlConnection(_masterConnectionString))
				{
					ret = SqlHelper.ExecuteDataset(connection, CommandType.Text, strSql);
				}
			}
			catch (System.Exception e)
			{
				AppLog.Log.Error("GetFromDBMaster: " + MaskConnection(_masterConnectionString));
				AppLog.Log.Error("GetFromDBMaster: " + strSql);
				AppLog.Log.Error("GetFromDBMaster: " + e.Message, e);
			}
			return ret;
		}

		protected void sendToCloud(string strSql)
		{
			try
			{

				// While the flag is on, every call pauses 100 ms before the keyword test,
				// including calls whose statement is then not stored.
				if (_sendToCloud)
				{
					//funciona como um lock de ordenacao
					Thread.Sleep(100);

					//caso seja isert, deleto ou update ele salva na tabelinha
					if (strSql.ToUpper().Contains("INSERT") || strSql.ToUpper().Contains("UPDATE") || strSql.ToUpper().Contains("DELETE"))
					{
						// The keyword test is a case-insensitive substring match, so a SELECT that
						// mentions a column such as updated_at is stored too. Base64 keeps quotes
						// in the original text from breaking this string-formatted literal; crt_at
						// and upl_at get the same time, and state starts at 0.
						string cmd = "INSERT INTO [SyncToServer] ([oid],[query],[crt_at],[upl_at],[state]) VALUES ('{0}', '{1}', '{2}', '{3}', 0) ";
                        string encoded = Base64Encode(strSql);
						cmd = string.Format(cmd, Guid.NewGuid(), encoded, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));

						using (SqlConnection connection = new SqlConnection(_connectionString))
						{
							// Calling SqlHelper directly, rather than ExecuteScalar, avoids
							// recursing into sendToCloud. A failure here is only logged, so the
							// caller's write still reports success.
							SqlHelper.ExecuteScalar(connection, CommandType.Text, cmd);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				AppLog.Log.Error("sendToCloud: " + MaskConnection(_connectionString), e);

			}

		}

        public static string Base64Encode(string plainText)
        {
            // UTF-8 bytes are Base64-encoded, so "ab" becomes "YWI=".
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Turns each quoted 'NULL' placeholder into a real NULL, leaving alone a 'NULL' that is
        /// part of an escaped text value (a quote doubled beside it).
        /// </summary>
        protected static string SqlNullLiterals(string sql)
        {
            // For example, "SET a='NULL'" becomes "SET a=NULL", while "''NULL''" is unchanged.
            return System.Text.RegularExpressions.Regex.Replace(sql, "(?<!')'NULL'(?!')", "NULL");
        }

        /// <summary>
        /// Replaces any non-empty password with asterisks. Text that cannot be parsed becomes a
        /// fixed placeholder, so logging never throws and never writes the raw string.
        /// </summary>
        private static string MaskConnection(string conn)
        {
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(conn);
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = "*****";
                return builder.ConnectionString;
            }
            catch
            {
                return "(invalid connection string)";
            }
        }
    }

    
}
