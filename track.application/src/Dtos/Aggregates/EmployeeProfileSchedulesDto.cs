/*
 * Per-employee schedule map keyed by date. Schedule starts empty, and each date holds at most one
 * schedule id.
 */
using System;
using System.Collections.Generic;

namespace track.application.Dtos.Aggregates;

public class EmployeeProfileSchedulesDto
{
    public Guid IdEmployees {get; set;}
    public int Number {get; set;}
    public string Name {get; set;}
    public Dictionary<DateTime, Guid> Schedule {get;set;} = new Dictionary<DateTime, Guid>();
}
