/*
 * Maps the Countries table as an EntityBase subclass, keyed by an integer Id rather than a Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.domain.CloudEntities
{
    [Table("Countries")]
    public class CloudCountryDto : EntityBase
    {
        [Key]
        public int Id { get; set; }
    }
}
