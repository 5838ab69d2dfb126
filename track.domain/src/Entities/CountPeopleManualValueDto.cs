/*
 * Entity for the CountPeopleManualValues table; its only declared column is the Guid primary key,
 * and everything else comes from EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CountPeopleManualValues")]
    public class CountPeopleManualValueDto : EntityBase
    {
        [Key]
        public Guid IdCountPeopleManualValues { get; set; }
    }
}
