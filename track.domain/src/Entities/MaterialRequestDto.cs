using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps a MaterialRequest row: an employee's request with Description, Quantity and Size held
    /// as text, an integer Status, and an optional options id.
    /// </summary>
    [Table("MaterialRequest")]
    public class MaterialRequestDto : EntityBase
    {
        [Key]
        public Guid IdMaterialRequest { get; set; }
        public string Description { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// This is nullable, so a request can exist with no options row linked.
        /// </summary>
        public Guid? IdMaterialRequestOptions { get; set; }
        public string Quantity { get; set; }
        public string Size { get; set; }
        public int Status { get; set; }
    }
}
