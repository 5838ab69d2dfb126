/*
 * Maps the AccessZoneEmployees table; the class itself declares only its Guid key,
 * IdAccessZoneEmployees, on top of EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AccessZoneEmployees")]
    public class AccessZoneEmployeeDto : EntityBase
    {
        [Key]
        public Guid IdAccessZoneEmployees { get; set; }
    }
}
