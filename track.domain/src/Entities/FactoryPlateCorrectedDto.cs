/*
 * Maps FactoryPlateCorrecteds rows that hold just a Guid key and the nullable row times from
 * EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("FactoryPlateCorrecteds")]
    public class FactoryPlateCorrectedDto : EntityBase
    {
        [Key]
        public Guid IdFactoryPlateCorrecteds { get; set; }
    }
}
