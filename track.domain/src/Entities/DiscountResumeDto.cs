/*
 * Entity for the DiscountResumes table; the Guid primary key is the only column it declares
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DiscountResumes")]
    public class DiscountResumeDto : EntityBase
    {
        [Key]
        public Guid IdDiscountResumes { get; set; }
    }
}
