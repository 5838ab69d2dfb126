using System;

namespace track.application.Interfaces
{
    /// <summary>
    /// A view model row that shows an employee's number, name, photo and department, filled in by
    /// EmployeeInfoMerger from the row's IdEmployee.
    /// </summary>
    public interface IHasEmployeeDisplayInfo
    {
        Guid IdEmployee { get; set; }
        int Number { get; set; }
        string Name { get; set; }
        string PhotoUrl { get; set; }
        string DepartmentName { get; set; }
    }
}
