/*
 * Pairs an employee's contract link with the contract DTO it refers to.
 */
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class EmployeeContractAggregateDto
{
	public EmployeeContractDto EmployeeContract {get; set;}
	public ContractDto Contract {get; set;}
}
