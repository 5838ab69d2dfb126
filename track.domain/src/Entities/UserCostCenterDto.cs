/*
 * Maps UsersCostCenter rows. Each pairs an IdUsers Guid with an IdCostCenter Guid under its own
 * Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersCostCenter")]
    public class UserCostCenterDto : EntityBase
    {
        [Key]
        public Guid IdUsersCostCenter { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdCostCenter { get; set; }
    }
}
