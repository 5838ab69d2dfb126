/*
 * Flat view of one expense with its employee, type, amounts, approval level, status and payment
 * state. The text fields default to an empty string, while the display fields BgColour, ImgSrc and
 * PhotoUri are nullable.
 */
using System;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates
{
    public class ExpenseWithApprovalsDto
    {
        public Guid IdExpenses { get; set; }
        public Guid IdEmployees { get; set; }
        public int EmployeeNumber { get; set; }
        public string EmployeeName { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string ExpenseType { get; set; } = string.Empty;
        public Guid IdExpenseTypes { get; set; }
        public string Description { get; set; } = string.Empty;
        public decimal RequestedValue { get; set; }
        public decimal ApprovedValue { get; set; }
        public int ApprovalLevel { get; set; }
        public int Status { get; set; }
        public bool Paid { get; set; }
        public DateTime? ExpectedPaymentDate { get; set; }
        public string Approvals { get; set; } = string.Empty;
        public DateTime RequestDate { get; set; }

        public string? BgColour { get; set; }
        public string? ImgSrc { get; set; }
        public Uri? PhotoUri { get; set; }
        /// <summary>
        /// isSelected is a public field, not a property. Tools that only handle properties, such as
        /// System.Text.Json with default options, skip it.
        /// </summary>
        public bool isSelected = false;
    }
}
