/*
 * Maps the Profile table to a Guid-keyed entity with a code, name, description, work type, an
 * enabled flag and a boolean AvailableToAllDepartments. All of them are plain stored columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Profile")]
    public class ProfileDto : EntityBase
    {
        [Key]
        public Guid IdProfile { get; set; }
        public bool AvailableToAllDepartments { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public string Name { get; set; }
        public string WorkType { get; set; }
    }
}
