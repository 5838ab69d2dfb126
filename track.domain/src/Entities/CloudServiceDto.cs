/*
 * Maps the CloudServices table as a Guid key plus a Name column, with no other members declared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CloudServices")]
    public class CloudServiceDto : EntityBase
    {
        [Key]
        public Guid IdCloudServices { get; set; }
        public string Name { get; set; }
    }
}
