/*
 * Holds a schedule's display data as plain properties with no logic: name, hours, colours, the
 * days it applies to, an employee count and compensation hours.
 */
using System;

namespace track.application.ViewModels;

public class ScaleServiceScheduleViewModel
{
    public Guid IdSchedules { get; set; } = Guid.Empty;
    public string ScheduleName { get; set; } = string.Empty;
    /// <summary>
    /// The hour fields are kept as strings and are neither parsed nor checked here.
    /// </summary>
    public string MinWorkHours { get; set; } = string.Empty;
    public string EntryHour { get; set; } = string.Empty;
    public string ExitHour { get; set; } = string.Empty;
    public string Abbreviation { get; set; } = string.Empty;
    public string TextColor { get; set; } = string.Empty;
    public string BackColor { get; set; } = string.Empty;
    public float NumberOfWorkingHours { get; set; } = 0;
    /// <summary>
    /// Each day flag is independent, so any mix of weekdays and Holiday can be set at once.
    /// </summary>
    public bool Monday { get; set; } = false;
    public bool Tuesday { get; set; } = false;
    public bool Wednesday { get; set; } = false;
    public bool Thursday { get; set; } = false;
    public bool Friday { get; set; } = false;
    public bool Saturday { get; set; } = false;
    public bool Sunday { get; set; } = false;
    public bool Holiday { get; set; } = false;
    public int NumberOfEmpl { get; set; } = 0;
    public int NumberOfHoursCompensation { get; set; } = 0;
}
