/*
 * Joins a reason to a contingent in ReasonsContingent through the Guid values IdReasons and
 * IdContingent, under its own Guid key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ReasonsContingent")]
    public class ReasonContingentDto : EntityBase
    {
        [Key]
        public Guid IdReasonsContingent { get; set; }
        public Guid IdReasons { get; set; }
        public Guid IdContingent { get; set; }
    }
}
