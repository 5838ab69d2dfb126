/*
 * Groups an employee, department, parameter settings and schedule list as one input. None of the
 * four has a default, so all start null.
 */
using System.Collections.Generic;
using track.application.Dtos.Helpers;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class EmployeeRecalcDto
{
    public EmployeeDto Employee {get; set;}
    public DepartmentDto Department {get; set;}
    public EmployeeParameterSettings EmployeeParameters {get; set;}
    public List<ScheduleDto> ScheduleList {get; set;}
}
