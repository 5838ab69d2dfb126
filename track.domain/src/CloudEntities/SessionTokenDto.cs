/*
 * Maps the SessionTokens table with a string key Id and one DateTime column, Last_Upd, whose
 * underscore is part of the property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.domain.CloudEntities
{
    [Table("SessionTokens")]
    public class SessionTokenDto : EntityBase
    {
        [Key]
        public string Id { get; set; }
        public DateTime Last_Upd { get; set; }
    }
}
