/*
 * Maps the CanteenMenus table; only the Guid key IdCanteenMenus is declared on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CanteenMenus")]
    public class CanteenMenuDto : EntityBase
    {
        [Key]
        public Guid IdCanteenMenus { get; set; }
    }
}
