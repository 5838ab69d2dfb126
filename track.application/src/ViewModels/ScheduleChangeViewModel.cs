/*
 * Pairs a schedule change request with the schedules before and after it, as an employee row.
 * Status, date and ids pass through to ScheduleChange, and the two names pass through to their
 * ScheduleDto objects. All three DTOs start as null! and must be set before those properties are
 * read.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels;

public class ScheduleChangeViewModel : IHasEmployeeDisplayInfo
{
    public ScheduleChangeDto ScheduleChange { get; set; } = null!;
    public ScheduleDto ScheduleBefore { get; set; } = null!;
    public ScheduleDto ScheduleAfter { get; set; } = null!;
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }

    /// <summary>
    /// Status is a raw int copied from the DTO, and no meaning is given to its values here.
    /// </summary>
    public int Status { get => ScheduleChange.Status; set => ScheduleChange.Status = value; }
    /// <summary>
    /// Setting this renames the wrapped ScheduleBefore object, and the next line does the same for
    /// ScheduleAfter.
    /// </summary>
    public String ScheduleBeforeName { get => ScheduleBefore.Name; set => ScheduleBefore.Name = value; }
    public String ScheduleAfterName { get => ScheduleAfter.Name; set => ScheduleAfter.Name = value; }
    public DateTime Date { get => ScheduleChange.Date; set => ScheduleChange.Date = value; }
    public DateTime? CreatedAt { get => ScheduleChange.CreatedAt; set => ScheduleChange.CreatedAt = value; }
    public Guid IdEmployee { get => ScheduleChange.IdEmployee; set => ScheduleChange.IdEmployee = value; }
    public Guid IdSchedulesChange { get => ScheduleChange.IdSchedulesChange; set => ScheduleChange.IdSchedulesChange = value; }
}
