/*
 * Maps SportTeamClassesSportClasses rows. Each holds its own Guid key, a second Guid and a
 * TTeamClasses string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SportTeamClassesSportClasses")]
    public class SportTeamClassSportClassDto : EntityBase
    {
        [Key]
        public Guid IdSportTeamClassesSportClasses { get; set; }
        /// <summary>
        /// A plain column, not the key; the primary key stays IdSportTeamClassesSportClasses.
        /// </summary>
        public Guid IdSportTeamClasses { get; set; }
        public string TTeamClasses { get; set; }
    }
}
