using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps HourPackageRealTimeResumes rows by a Guid key alone, with the nullable row times
    /// inherited from EntityBase.
    /// </summary>
    [Table("HourPackageRealTimeResumes")]
    public class HourPackageRealTimeResumeDto : EntityBase
    {
        [Key]
        public Guid IdHourPackageRealTimeResumes { get; set; }
    }
}
