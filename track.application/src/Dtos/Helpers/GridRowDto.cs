/*
 * Flattens employees, visitors and groups into one id, code and name row shape for grids. Each Map
 * method projects its source into a new list. Employee and visitor numbers become text through
 * ToString, while groups use their own Code. A null code or name becomes an empty string, so no
 * row holds null text.
 */
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.Dtos.Helpers;

public sealed class GridRowDto
{
  public Guid Id { get; set; } = Guid.Empty;
  public string Code { get; set; } = "";
  public string Name { get; set; } = "";

  public static List<GridRowDto> MapEmployees(IEnumerable<EmployeeDto> source) =>
      [.. source.Select(x => new GridRowDto { Id = x.IdEmployees, Code = x.Number.ToString(), Name = x.Name ?? "" })];

  public static List<GridRowDto> MapEmployeesAggregate(IEnumerable<EmployeeAggregateDto> source) =>
      [.. source.Select(x => new GridRowDto { Id = x.IdEmployees, Code = x.Number.ToString(), Name = x.Name ?? "" })];
  public static List<GridRowDto> MapVisitors(IEnumerable<VisitorDto> source) =>
      [.. source.Select(x => new GridRowDto { Id = x.IdVisitors, Code = x.Number.ToString(), Name = x.Name ?? "" })];
  public static List<GridRowDto> MapGroups(IEnumerable<GroupDto> source) =>
      [.. source.Select(x => new GridRowDto { Id = x.IdGroups, Code = x.Code ?? "", Name = x.Name ?? "" })];
}
