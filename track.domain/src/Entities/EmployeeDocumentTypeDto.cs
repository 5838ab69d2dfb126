/*
 * EmployeesDocumentsType row that, under its own Guid key, links one employee Guid to one document
 * type Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesDocumentsType")]
    public class EmployeeDocumentTypeDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesDocumentsType { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdDocumentsType { get; set; }
    }
}
