/*
 * Maps the AlertsType table with a Name, a ResourceKey string and an IsTime flag; AlertDto holds a
 * matching IdAlertType column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AlertsType")]
    public class AlertsTypeDto : EntityBase
    {
        [Key]
        public Guid IdAlertsType { get; set; }
        public bool IsTime { get; set; }
        public string Name { get; set; }
        public string ResourceKey { get; set; }
    }
}
