/*
 * Maps an ExpenseTypes row with a Name, holding both the Id key and a separate IdExpenseTypes
 * Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExpenseTypes")]
    public class ExpenseTypeDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// Not the key; Id above is the primary key.
        /// </summary>
        public Guid IdExpenseTypes { get; set; }
        public string Name { get; set; }
    }
}
