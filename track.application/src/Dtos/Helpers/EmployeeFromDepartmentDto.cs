/*
 * Employee id, number, name and department name; defaults are an empty Guid, zero and empty
 * strings.
 */
using System;

namespace track.application.Dtos.Helpers
{
  public class EmployeeFromDepartmentDto
  {
    public Guid IdEmployees { get; set; } = Guid.Empty;
    public int Number { get; set; } = 0;
    public string Name { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
  }
}
