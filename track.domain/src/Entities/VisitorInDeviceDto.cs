/*
 * Maps one VisitorsInDevice row: a Guid primary key plus the IdVisitors and IdDevices Guids it
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsInDevice")]
    public class VisitorInDeviceDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsInDevice { get; set; }
        public Guid IdVisitors { get; set; }
        public Guid IdDevices { get; set; }
    }
}
