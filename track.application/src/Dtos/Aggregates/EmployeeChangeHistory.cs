/*
 * Flat row linking an employee (number, name, department) to a related number and name over a
 * start date and an optional end date, with a text Type.
 */
using System;

namespace track.application.Dtos.Aggregates;

public class EmployeeChangeHistory
{
    public int Number { get; set; }
    public string Name { get; set; }
    public string Department {get; set; }
    public int RelatedNumber { get; set;}
    public string RelatedName { get; set;}
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string Type {get; set; }
}
