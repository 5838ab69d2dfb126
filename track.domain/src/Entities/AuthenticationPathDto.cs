/*
 * Maps the AuthenticationPaths table; only the Guid key IdAuthenticationPaths is declared on the
 * class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AuthenticationPaths")]
    public class AuthenticationPathDto : EntityBase
    {
        [Key]
        public Guid IdAuthenticationPaths { get; set; }
    }
}
