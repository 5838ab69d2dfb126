/*
 * Maps the AuditLog table: each row records an Action by an employee at ActionDate against
 * RecordId in TableName, with the client's app, browser, device and IP address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AuditLog")]
    public class AuditLogDto : EntityBase
    {
        [Key]
        public Guid IdAuditLog { get; set; }
        public string Action { get; set; }
        public DateTime ActionDate { get; set; }
        public string App { get; set; }
        public string Browser { get; set; }
        public string Device { get; set; }
        public Guid IdEmployees { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// OldValues and NewValues are strings, so any before-and-after snapshot is stored as text.
        /// </summary>
        public string NewValues { get; set; }
        public string OldValues { get; set; }
        public Guid RecordId { get; set; }
        public string TableName { get; set; }
    }
}
