/*
 * Maps the Contingent table as a Guid key plus a Name column, with no other members declared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Contingent")]
    public class ContingentDto : EntityBase
    {
        [Key]
        public Guid IdContingent { get; set; }
        public string Name { get; set; }
    }
}
