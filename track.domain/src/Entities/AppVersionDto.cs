/*
 * Maps the AppVersions table; only the Guid key IdAppVersions is declared on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AppVersions")]
    public class AppVersionDto : EntityBase
    {
        [Key]
        public Guid IdAppVersions { get; set; }
    }
}
