/*
 * Maps the AlertsSMS table: each row is one text message with its NumberToSend, MessageToSend and
 * DateSend, linked to an IdEmployeesAlerts entry as AlertsEmailDto is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AlertsSMS")]
    public class AlertsSMSDto : EntityBase
    {
        [Key]
        public Guid IdAlertsSMS { get; set; }
        public DateTime DateSend { get; set; }
        public Guid IdEmployeesAlerts { get; set; }
        public string MessageToSend { get; set; }
        public string NumberToSend { get; set; }
    }
}
