/*
 * Maps the WarningDepartments table through the Table and Key annotations. The class declares only
 * its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("WarningDepartments")]
    public class WarningDepartmentDto : EntityBase
    {
        [Key]
        public Guid IdWarningDepartments { get; set; }
    }
}
