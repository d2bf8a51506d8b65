/*
 * Declares two parameterless reads that return AccountDto lists: active accounts and active
 * service accounts.
 */
using System.Collections.Generic;
using track.domain.CloudEntities;

namespace track.application.Interfaces
{
   public interface ITrackCloudAccountRepository
   {
      List<AccountDto> GetActiveAccounts();
      List<AccountDto> GetActiveServiceAccounts();
   }
}
