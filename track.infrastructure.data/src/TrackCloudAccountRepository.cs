/*
 * Reads cloud accounts through a generic repository built from the connection string and keeps
 * those with positive State, type "TIMETRACK_CLOUD" and an expiration date of today or later,
 * ordered by Account_id. The service query narrows that list to accounts with ModuleService set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using track.application.Interfaces;
using track.domain.CloudEntities;
using static track.infrastructure.logging.AppLog;

namespace track.infrastructure.data.Repositories
{
	public sealed class TrackCloudAccountRepository : ITrackCloudAccountRepository
	{
		private readonly GenericRepositoryCloud _repository;

		public TrackCloudAccountRepository(string connectionString)
		{
			_repository = new GenericRepositoryCloud(connectionString);
		}

		public List<AccountDto> GetActiveAccounts()
		{
			try
			{
				// Only the date parts are compared, so an account expiring today is still active;
				// a null ExpirationDate excludes it.
				return _repository.GetAll<AccountDto>()
					.Where(account =>
						account.State > 0 &&
						account.AccountType_id == "TIMETRACK_CLOUD" &&
						account.ExpirationDate.HasValue &&
						account.ExpirationDate.Value.Date >= DateTime.Now.Date)
					.OrderBy(account => account.Account_id)
					.ToList();
			}
			catch (Exception ex)
			{
				Log.Error("Error loading active cloud accounts.", ex);
				// Callers get the same empty list for a failed load as for no matching accounts.
				return new List<AccountDto>();
			}
		}

		public List<AccountDto> GetActiveServiceAccounts()
		{
			try
			{
				// Reuses the active filter, which already logs and swallows its own load errors.
				return GetActiveAccounts()
					.Where(account => account.ModuleService)
					.OrderBy(account => account.Account_id)
					.ToList();
			}
			catch (Exception ex)
			{
				Log.Error("Error loading active service cloud accounts.", ex);
				return new List<AccountDto>();
			}
		}
	}
}
