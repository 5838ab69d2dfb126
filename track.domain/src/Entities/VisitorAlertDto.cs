/*
 * Entity for the VisitorsAlert table whose own members are just the Guid primary key
 * IdVisitorsAlert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsAlert")]
    public class VisitorAlertDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsAlert { get; set; }
    }
}
