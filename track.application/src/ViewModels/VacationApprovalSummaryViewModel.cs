/*
 * Holds one employee's vacation day totals for an approval summary. Every field is stored and set
 * by the caller, and none is computed here.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels;

public class VacationApprovalSummaryViewModel : IHasEmployeeDisplayInfo
{
    public Guid IdEmployee { get; set; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }

    public float TotalVacationDays { get; set; }
    public float ApprovedVacationDays { get; set; }
    public float PendingVacationDays { get; set; }
    /// <summary>
    /// This flag is not worked out from the day counts, so it can disagree with
    /// PendingVacationDays.
    /// </summary>
    public bool IsFullyApproved { get; set; }
}
