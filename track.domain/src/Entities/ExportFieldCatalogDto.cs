/*
 * Maps ExportFieldCatalog rows, each naming a field by FieldKey and DataType for an EntityType,
 * with an IsActive flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExportFieldCatalog")]
    public class ExportFieldCatalogDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public string EntityType { get; set; }
        public string FieldKey { get; set; }
        public string DataType { get; set; }
        public bool IsActive { get; set; }
    }
}
