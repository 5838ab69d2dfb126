/*
 * Maps an EmployeeWorkCity row that places an employee id in a city id from StartDate until End,
 * where End may be null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeWorkCity")]
    public class EmployeeWorkCityDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeWorkCity { get; set; }
        public DateTime? End { get; set; }
        public Guid IdCity { get; set; }
        /// <summary>
        /// IdEmployee and Start are unmapped aliases that read and write IdEmployees and StartDate,
        /// so both names share one stored value. For example, setting Start also changes StartDate,
        /// and only StartDate reaches the table.
        /// </summary>
        [NotMapped]
        public Guid IdEmployee { get => IdEmployees; set => IdEmployees = value; }
        [NotMapped]
        public DateTime Start { get => StartDate; set => StartDate = value; }
        public Guid IdEmployees { get; set; }
        public DateTime StartDate { get; set; }
    }
}
