/*
 * Maps the AlertsEmailTemplates table with a Guid key and a Name; no template text is declared on
 * this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AlertsEmailTemplates")]
    public class AlertsEmailTemplateDto : EntityBase
    {
        [Key]
        public Guid IdAlertsEmailTemplates { get; set; }
        public string Name { get; set; }
    }
}
