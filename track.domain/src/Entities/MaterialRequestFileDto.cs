using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps MaterialRequestFiles rows, each a FileName tied to a material request through
    /// IdMaterialRequest; the file content itself is not held on this row.
    /// </summary>
    [Table("MaterialRequestFiles")]
    public class MaterialRequestFileDto : EntityBase
    {
        [Key]
        public Guid IdMaterialRequestFiles { get; set; }
        public string FileName { get; set; }
        public Guid IdMaterialRequest { get; set; }
    }
}
