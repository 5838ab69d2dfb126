/*
 * Maps the CanteenMenuReservations table; only the Guid key IdCanteenMenuReservations is declared
 * on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CanteenMenuReservations")]
    public class CanteenMenuReservationDto : EntityBase
    {
        [Key]
        public Guid IdCanteenMenuReservations { get; set; }
    }
}
