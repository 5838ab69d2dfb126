/*
 * Dashboard row for one people-count reading: zone and device names, time, entry and exit values,
 * and related ids.
 */
using System;

namespace track.application.Dtos.Helpers
{
  public class DashboardCountPeopleDto
  {
    public string? Zone { get; set; }
    public string? Device { get; set; }
    public DateTime RegisterDate { get; set; }
    public int EntryValue { get; set; }
    public int ExitValue { get; set; }
    public int NumberEntryExit { get; set; }
    /// <summary>
    /// Each of the three ids gets a fresh random Guid on construction, so an unfilled row never
    /// shares ids with another.
    /// </summary>
    public Guid IdCountPeople { get; set; } = Guid.NewGuid();
    public Guid IdDevices { get; set; } = Guid.NewGuid();
    public Guid IdAccessZones { get; set; } = Guid.NewGuid();
    public int MovimentTypeImg { get; set; }
  }
}
