/*
 * Maps Training rows: an IdEmployee Guid, a Name and a DateTime DateTraining.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Training")]
    public class TrainingDto : EntityBase
    {
        [Key]
        public Guid IdTraining { get; set; }
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// Stored as a string, so summing or comparing hours needs parsing first.
        /// </summary>
        public string NumberOfHours { get; set; }
        public DateTime DateTraining { get; set; }
        public string Name { get; set; }
    }
}
