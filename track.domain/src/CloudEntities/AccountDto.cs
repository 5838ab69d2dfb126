using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.domain.CloudEntities
{
    [Table("Accounts")]
    public class AccountDto : EntityBase
    {
        [Key]
        public string Id { get; set; }
        public string ConnectionString { get; set; }
        public string AccountType_id { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string State { get; set; }
        /// <summary>The service runs the minute cycle for this account; without it only its database is kept up to date.</summary>
        public bool HasService { get; set; }
    }
}
