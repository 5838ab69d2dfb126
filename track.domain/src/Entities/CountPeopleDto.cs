using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CountPeople")]
    public class CountPeopleDto : EntityBase
    {
        [Key]
        public Guid IdCountPeople { get; set; }
        public DateTime RegisterDate { get; set; }
        public string TypeRegister { get; set; }
        /// <summary>
        /// The entry and exit counts are strings, so sums or numeric comparisons need parsing
        /// first.
        /// </summary>
        public string EntryValue { get; set; }
        public Guid IdDevices { get; set; }
        public string ExitValue { get; set; }
    }
}
