/*
 * Groups vacation rows for the employees of a department under one month.
 */
using System.Collections.Generic;

namespace track.application.ViewModels;

public class VacationByDepartmentViewModel
{
    public int Month { get; set; }
    /// <summary>
    /// This starts as an empty list, so it is never null by default.
    /// </summary>
    public List<VacationByDepartmentRowViewModel> Employees { get; set; } = new();
}
