/*
 * Maps ExportModelGroups rows: a named group with an IsActive flag, whose Id ExportModelDto holds
 * in IdExportModelGroup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExportModelGroups")]
    public class ExportModelGroupDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
