using System;
using track.domain.Attributes;

namespace track.domain.CloudEntities
{
    /// <summary>
    /// A client account in the account (cloud) database: its tenant database and the state of
    /// its subscription.
    /// </summary>
    [TableName("Accounts")]
    public class AccountDto
    {
        [Key]
        public string Account_id { get; set; }
        public string AccountType_id { get; set; }
        public string ConnectionString { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int State { get; set; }
        public bool ModuleService { get; set; }
    }
}
