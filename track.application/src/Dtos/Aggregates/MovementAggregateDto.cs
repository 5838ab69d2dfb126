/*
 * Combines one movement with its employee, device, movement type, user and zone as a single
 * record.
 */
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class MovementAggregateDto
{
	public EmployeeDto Employee {get;set;}
	public MovementDto Movement {get;set;}
	public DeviceDto Device {get;set;}
	public MovimentTypeDto MovimentType {get;set;}
	public UserDto User {get;set;}
	public ZoneDto Zone {get;set;}
}
