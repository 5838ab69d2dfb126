/*
 * Maps an ExtraHours row: a decimal Quantity of one extra-hour type for an employee on Date, with
 * a DateOfProccess and an optional by-country type id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExtraHours")]
    public class ExtraHourDto : EntityBase
    {
        [Key]
        public Guid IdExtraHours { get; set; }
        public DateTime Date { get; set; }
        public DateTime DateOfProccess { get; set; }
        /// <summary>
        /// This is an unmapped alias, so reading or writing IdEmployee goes straight to
        /// IdEmployees, the stored column.
        /// </summary>
        [NotMapped]
        public Guid IdEmployee { get => IdEmployees; set => IdEmployees = value; }
        public Guid IdEmployees { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        public Guid? IdTypeExtraHoursByCountry { get; set; }
        public decimal Quantity { get; set; }
    }
}
