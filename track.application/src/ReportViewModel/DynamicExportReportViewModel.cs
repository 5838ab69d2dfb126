/*
 * Carries one flattened export row for an employee, which can describe either a regularization or
 * an absence. It joins employee, company, absence type, quantity, device, task and movement-pair
 * data in one object. It implements IHasEmployeeDisplayInfo, so it can be passed to code that
 * takes that interface. Unset text fields are empty strings and unset dates are DateTime.MinValue,
 * so consumers should read those values as absent.
 */
using System;
using track.application.Interfaces;
using track.domain.Enums;

namespace track.application.ReportViewModel
{
    public class DynamicExportReportViewModel : IHasEmployeeDisplayInfo
    {
        public System.Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        
        // EmployeeReportDetails info
        public string DepartmentName { get; set; } = string.Empty;

        // Employee info
        public string EmployeeNumber { get; set; } = string.Empty;
        /// <summary>
        /// These employee columns are separate properties from Name and DepartmentName above, so
        /// setting one set does not fill the other.
        /// </summary>
        public string EmployeeName { get; set; } = string.Empty;
        public string EmployeeDepartmentName { get; set; } = string.Empty;
        public string EmployeeDepartmentCode { get; set; } = string.Empty;
        public string EmployeeCompanyNumber { get; set; } = string.Empty;
        public string EmployeeCompanyName { get; set; } = string.Empty;

        // Entity (Regularization or Absence)
        public string EntityType { get; set; } = string.Empty; // "Regularization" or "Absence"
        public string EntityTypeText { get; set; } = string.Empty; // AbsenceTypeText or RegularizationTypeText
        /// <summary>
        /// DateTime.MinValue marks a date that was never set. Check for it before formatting, or
        /// the row prints year 1.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.MinValue;
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;

        // AbsenceType info
        public string Code { get; set; } = string.Empty;
        public string Abbreviation { get; set; } = string.Empty;
        public string AbsenceName { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string AbsenceMealAllowance { get; set; } = string.Empty;
        public string VacationMealAllowance { get; set; } = string.Empty;

        // Quantity
        public TimeSpan? Quantity { get; set; }
        /// <summary>
        /// Quantity above is nullable, so rows without a time amount leave it null rather than
        /// using TimeSpan.Zero.
        /// </summary>
        public bool ExportedInDays { get; set; }
        public int AbsenceNumberDays { get; set; }

        // Device (for Regularization)
        public string DeviceCode { get; set; } = string.Empty;
        public string DeviceNumber { get; set; } = string.Empty;

        // Task (for Regularization)
        public string TaskName { get; set; } = string.Empty;
        public string TaskNumber { get; set; } = string.Empty;

        // Movement pair
        public Guid MovementType { get; set; }
        /// <summary>
        /// The entry and exit times and their movement ids are all nullable, so a pair can hold
        /// only one side.
        /// </summary>
        public DateTime? EntryDateTime { get; set; }
        public DateTime? ExitDateTime { get; set; }
        public Guid? EntryMovementId { get; set; }
        public Guid? ExitMovementId { get; set; }

        // MovementTypes info
        public string MovementTypeSap { get; set; } = string.Empty;
        public string MovementWorkCode { get; set; } = string.Empty;
        public string MovementTypeNumeric { get; set; } = string.Empty;
    }
}
