using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps HourPackageReasonConfigurations rows consisting of a Guid key and nothing else beyond
    /// the EntityBase row times.
    /// </summary>
    [Table("HourPackageReasonConfigurations")]
    public class HourPackageReasonConfigurationDto : EntityBase
    {
        [Key]
        public Guid IdHourPackageReasonConfigurations { get; set; }
    }
}
