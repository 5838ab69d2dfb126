using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps MaterialRequestMessages rows linked to a material request by IdMaterialRequest; this
    /// row holds no message text.
    /// </summary>
    [Table("MaterialRequestMessages")]
    public class MaterialRequestMessageDto : EntityBase
    {
        [Key]
        public Guid IdMaterialRequestMessages { get; set; }
        public Guid IdMaterialRequest { get; set; }
    }
}
