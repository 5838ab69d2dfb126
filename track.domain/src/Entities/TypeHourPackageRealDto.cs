/*
 * Maps rows of the TypeHourPackageReals table, declaring only IdTypeHourPackageReals as the Guid
 * primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TypeHourPackageReals")]
    public class TypeHourPackageRealDto : EntityBase
    {
        [Key]
        public Guid IdTypeHourPackageReals { get; set; }
    }
}
