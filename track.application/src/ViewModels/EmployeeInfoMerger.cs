/*
 * Copies an employee's number, name, photo and department name from employee aggregates onto every
 * view model whose IdEmployee matches an aggregate. Targets with no match are left as they were.
 */
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>
    /// Fills employee display data (number, name, photo, department) into view models.
    /// </summary>
    public static class EmployeeInfoMerger
    {
        public static void MergeEmployeeDisplayInfo<T>(IEnumerable<T> targets, IEnumerable<EmployeeAggregateDto> aggregates) where T : IHasEmployeeDisplayInfo
        {
            if (targets == null || aggregates == null) return;

            // ToDictionary throws ArgumentException on a duplicate employee id before any target
            // is changed. If the aggregate list is empty, nothing is merged.
            var byEmployeeId = aggregates.ToDictionary(a => a.Employee.IdEmployees);

            foreach (var target in targets)
            {
                // An unmatched IdEmployee, including Guid.Empty, is skipped silently.
                if (byEmployeeId.TryGetValue(target.IdEmployee, out var aggregate))
                {
                    target.Number = aggregate.Employee.Number;
                    target.Name = aggregate.Employee.Name;
                    target.PhotoUrl = aggregate.Employee.PhotoUrl;
                    // A missing Department gives an empty name rather than null.
                    target.DepartmentName = aggregate.Department?.Name ?? string.Empty;
                }
            }
        }
    }
}
