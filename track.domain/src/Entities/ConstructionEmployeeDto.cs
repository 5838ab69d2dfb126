/*
 * Maps the ConstructionEmployees table; only the Guid key IdConstructionEmployees is declared on
 * the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ConstructionEmployees")]
    public class ConstructionEmployeeDto : EntityBase
    {
        [Key]
        public Guid IdConstructionEmployees { get; set; }
    }
}
