/*
 * Department table row with a Guid key and code, CSS and name strings. IdFather is a nullable
 * Guid, so a row may carry no such reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Department")]
    public class DepartmentDto : EntityBase
    {
        [Key]
        public Guid IdDepartment { get; set; }
        public string Code { get; set; }
        public string Css { get; set; }
        public Guid? IdFather { get; set; }
        public string Name { get; set; }
    }
}
