/*
 * Maps ExpenseAttachments rows linked to an expense by IdExpenses; the row holds no file name or
 * content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExpenseAttachments")]
    public class ExpenseAttachmentDto : EntityBase
    {
        [Key]
        public Guid IdExpenseAttachments { get; set; }
        public Guid IdExpenses { get; set; }
    }
}
