using System;

namespace track.domain.Entities
{
    /// <summary>
    /// The row times every table carries. Declared after a class's own properties, so the key stays
    /// the first property of each entity.
    /// </summary>
    public abstract class EntityBase
    {
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
