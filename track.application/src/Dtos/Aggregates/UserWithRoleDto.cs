/*
 * Pairs a user with its role so both pass as one object.
 */
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class UserWithRoleDto
{
	public UserDto User {get; set;}
	public RoleDto Role {get; set;}
}
