/*
 * Wraps an SsElementDto and a ScheduleDto, flattening their fields into one object. Every getter
 * and setter forwards to the wrapped DTO, so setting Number here changes SsElement.Number
 * directly. Both DTOs must be set before any property is touched, or it throws
 * NullReferenceException.
 */
using System;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class SsElementWithScheduleDto
{

	public SsElementDto SsElement {get; set;}
	public ScheduleDto Schedule {get; set;}

	public Guid IdSsElement
	{
		get { return SsElement.IdSsElement; }
		set { SsElement.IdSsElement = value; }
	}

	public Guid IdScheduleSequence
	{
		get { return SsElement.IdScheduleSequence; }
		set { SsElement.IdScheduleSequence = value; }
	}

	/// <summary>
	/// Reads and writes SsElement.IdSchedule, not an id on the Schedule object. Nothing here keeps
	/// the two consistent.
	/// </summary>
	public Guid IdSchedule
	{
		get { return SsElement.IdSchedule; }
		set { SsElement.IdSchedule = value; }
	}

	public int Number
	{
		get { return SsElement.Number; }
		set { SsElement.Number = value; }
	}
	
	public string ScheduleName
	{
		get { return Schedule.Name; }
		set { Schedule.Name = value; }
	}
	public DateTime  MinWorkHours
	{
		get { return Schedule.MinWorkHours; }
		set { Schedule.MinWorkHours = value; }
	}
	public DateTime ExitHour
	{
		get { return Schedule.ExitHour; }
		set { Schedule.ExitHour = value; }
	}
	public DateTime EntryHour
	{
		get { return Schedule.EntryHour; }
		set { Schedule.EntryHour = value; }
	}
}
