/*
 * Maps the RfidCards table to a Guid-keyed entity that holds the card number as a 32-bit int.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("RfidCards")]
    public class RfidCardDto : EntityBase
    {
        [Key]
        public Guid IdRfidCards { get; set; }
        public int Number { get; set; }
    }
}
