/*
 * Copies an account's password from a cloud Accounts table into one fixed admin user of a tenant
 * database. ApplyIfConfigured reads the password through ReadAccountPassword, passes it through
 * GetMd5Hash and writes the result to the Users row whose id is AppIdentifiers.idUsers. Missing
 * settings or an empty stored password end the call silently. Failures are logged and not
 * rethrown, so callers carry on regardless.
 */
using Dapper;
using System;
using System.Data.SqlClient;
using track.application.Helpers;
using track.domain;
using track.domain.Helpers;
using static track.infrastructure.logging.AppLog;

namespace track.infrastructure.data.Services
{
	public static class CloudAdminPasswordBootstrap
	{
		public static void ApplyIfConfigured(
			string cloudConnectionString,
			string accountId,
			string tenantConnectionString)
		{
			if (string.IsNullOrWhiteSpace(cloudConnectionString) ||
				string.IsNullOrWhiteSpace(accountId) ||
				string.IsNullOrWhiteSpace(tenantConnectionString))
			{
				return;
			}

			try
			{
				string cloudPassword = ReadAccountPassword(
					cloudConnectionString.Trim(),
					accountId.Trim());

				if (string.IsNullOrWhiteSpace(cloudPassword))
				{
					return;
				}

				// The value is trimmed before hashing, so whitespace around the stored password
				// does not change what is written.
				string password = cloudPassword.Trim().GetMd5Hash();

				using (var cnn = new SqlConnection(SqlConnectionStringCompat.Normalize(tenantConnectionString)))
				{
					cnn.Open();
					int updated = cnn.Execute(@"SET DATEFORMAT ymd
                          UPDATE Users
                          SET [password] = @Password
                          WHERE idUsers = @IdUsers",
						new { Password = password, IdUsers = AppIdentifiers.idUsers });

					// Zero rows means the admin id is absent in the tenant; this is logged as an
					// error and the success message is skipped.
					if (updated <= 0)
					{
						Log.Error(
							"Cloud admin password bootstrap: admin user was not found for account '" +
							accountId.Trim() + "'.");
						return;
					}
				}

				Log.Info("Cloud admin password bootstrap applied for account '" + accountId.Trim() + "'.");
			}
			catch (Exception e)
			{
				Log.Error(
					"Cloud admin password bootstrap failed for account '" + accountId.Trim() + "': " +
					e.Message);
			}
		}

		private static string ReadAccountPassword(string cloudConnectionString, string accountId)
		{
			using (var cnn = new SqlConnection(SqlConnectionStringCompat.Normalize(cloudConnectionString)))
			{
				cnn.Open();
				// Only accounts with state above zero are searched, and the id may match either
				// Account_id or Client_id, ignoring case. The first matching row wins, and no row
				// or a null password becomes an empty string.
				return cnn.QueryFirstOrDefault<string>(@"SELECT [Password]
                      FROM Accounts
                      WHERE state > 0
                        AND (LOWER(Account_id) = LOWER(@Id) OR LOWER(Client_id) = LOWER(@Id))",
					new { Id = accountId }) ?? string.Empty;
			}
		}
	}
}
