/*
 * Maps rows of the MaterialRequestOptions table onto an EntityBase subclass that holds only a Guid
 * primary key and a name string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MaterialRequestOptions")]
    public class MaterialRequestOptionDto : EntityBase
    {
        [Key]
        public Guid IdMaterialRequestOptions { get; set; }
        public string Name { get; set; }
    }
}
