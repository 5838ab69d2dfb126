/*
 * Maps an ExpenseApprovals row linking an employee id to an expense id, with an ApprovalDate and
 * an ApprovalStatus kept as free text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExpenseApprovals")]
    public class ExpenseApprovalDto : EntityBase
    {
        [Key]
        public Guid IdExpenseApprovals { get; set; }
        public DateTime ApprovalDate { get; set; }
        public string ApprovalStatus { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdExpenses { get; set; }
    }
}
