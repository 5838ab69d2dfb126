using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps ManualSmsResponses rows consisting of a Guid key and the nullable row times from
    /// EntityBase.
    /// </summary>
    [Table("ManualSmsResponses")]
    public class ManualSmsResponseDto : EntityBase
    {
        [Key]
        public Guid IdManualSmsResponses { get; set; }
    }
}
