/*
 * Maps an Expenses row: one employee's expense request with a type id, a description, request and
 * expected payment dates, an integer Status and ApprovalLevel, and Paid and RequestedValue stored
 * as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Expenses")]
    public class ExpenseDto : EntityBase
    {
        /// <summary>
        /// The key is named plain Id, while the related approval and attachment rows name their
        /// link IdExpenses.
        /// </summary>
        [Key]
        public Guid Id { get; set; }
        public Guid IdEmployees { get; set; }
        public int Status { get; set; }
        public Guid IdExpenseTypes { get; set; }
        public string Paid { get; set; }
        public DateTime RequestDate { get; set; }
        public int ApprovalLevel { get; set; }
        public bool ApprovedValue { get; set; }
        public string Description { get; set; }
        public DateTime ExpectedPaymentDate { get; set; }
        public string RequestedValue { get; set; }
    }
}
