/*
 * Maps the AlertsEmail table: each row is one email composed for an IdEmployeesAlerts entry,
 * holding recipients, subject, body, an attachment path and DateSend.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AlertsEmail")]
    public class AlertsEmailDto : EntityBase
    {
        [Key]
        public Guid IdAlertsEmail { get; set; }
        public string AttachPath { get; set; }
        public string BodyToSend { get; set; }
        /// <summary>
        /// EmailsToSend is one string column, not a collection.
        /// </summary>
        public string EmailsToSend { get; set; }
        public Guid IdEmployeesAlerts { get; set; }
        public string SubjecToSend { get; set; }
        public DateTime DateSend { get; set; }
    }
}
