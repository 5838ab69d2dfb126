/*
 * Copies extra-hour type fields between the general TypeExtraHourDto and its per-employee and
 * per-country forms. Each single-item method builds a new object field by field. Each list method
 * projects through its single-item partner into a new list. A null list makes Select throw, and an
 * empty list gives an empty list.
 */
using track.domain.Entities;

namespace track.application.Dtos.Helpers;

/// <summary>
/// Centraliza conversões entre duas entidades que descrevem o mesmo campo.
/// Evita acumulação de código de mapeamento espalhado nos services.
/// </summary>
public static class DtoMapper
{
  /// <summary>
  /// Employee form to general form: IdEmployees, IsByPeriod, StartTime, EndTime and
  /// IdTypeExtraHoursByCountry are not copied, so they keep TypeExtraHourDto's own defaults.
  /// </summary>
  public static TypeExtraHourDto ToTypeExtraHourDto(EmployeeTypeExtraHourDto source)
  {
    return new TypeExtraHourDto
    {
      IdTypeExtraHours = source.IdTypeExtraHours,
      Code = source.Code,
      Description = source.Description,
      Factor = source.Factor,
      NumberHours = source.NumberHours,
      CreatedAt = source.CreatedAt,
      UpdatedAt = source.UpdatedAt,
      DeletedAt = source.DeletedAt
    };
  }

  public static List<TypeExtraHourDto> ToTypeExtraHourDtoList(List<EmployeeTypeExtraHourDto> sourceList)
  {
    return [.. sourceList.Select(ToTypeExtraHourDto)];
  }

  /// <summary>
  /// Country form to general form: it keeps the country-link id, so the result can later pass
  /// through ToTypeExtraHourByCountryDto, but the period fields stay unset.
  /// </summary>
  public static TypeExtraHourDto ToTypeExtraHourDto(TypeExtraHourByCountryDto source)
  {
    return new TypeExtraHourDto
    {
      IdTypeExtraHours = source.IdTypeExtraHours,
      Code = source.Code,
      Description = source.Description,
      Factor = source.Factor,
      NumberHours = source.NumberHours,
      CreatedAt = source.CreatedAt,
      UpdatedAt = source.UpdatedAt,
      DeletedAt = source.DeletedAt,
      IdTypeExtraHoursByCountry = source.IdTypeExtraHoursByCountry
    };
  }

  public static List<TypeExtraHourDto> ToTypeExtraHourDtoList(List<TypeExtraHourByCountryDto> sourceList)
  {
    return [.. sourceList.Select(ToTypeExtraHourDto)];
  }

  /// <summary>
  /// Extension form of the reverse mapping. The caller supplies the employee id, and IsNew is set
  /// to true on every copy whatever the source holds.
  /// </summary>
  public static EmployeeTypeExtraHourDto ToEmployeeTypeExtraHourDto(this TypeExtraHourDto source, Guid idEmployees)
  {
    return new EmployeeTypeExtraHourDto
    {
      IdTypeExtraHours = source.IdTypeExtraHours,
      IdEmployees = idEmployees,
      Code = source.Code,
      Description = source.Description,
      Factor = source.Factor,
      NumberHours = source.NumberHours,
      IsByPeriod = source.IsByPeriod,
      StartTime = source.StartTime,
      EndTime = source.EndTime,
      CreatedAt = source.CreatedAt,
      UpdatedAt = source.UpdatedAt,
      DeletedAt = source.DeletedAt,
      IsNew = true
    };
  }

  public static List<EmployeeTypeExtraHourDto> ToEmployeeTypeExtraHourDtoList(List<TypeExtraHourDto> sourceList, Guid idEmployees)
  {
    return [.. sourceList.Select(item => ToEmployeeTypeExtraHourDto(item, idEmployees))];
  }

  /// <summary>
  /// Reads IdTypeExtraHoursByCountry through .Value, so it throws InvalidOperationException when
  /// that id is null. For example, an item built by the employee-form ToTypeExtraHourDto never has
  /// it set.
  /// </summary>
  public static TypeExtraHourByCountryDto ToTypeExtraHourByCountryDto(TypeExtraHourDto source, Guid idCountry)
  {
    return new TypeExtraHourByCountryDto
    {
      IdTypeExtraHours = source.IdTypeExtraHours,
      Code = source.Code,
      Description = source.Description,
      Factor = source.Factor,
      NumberHours = source.NumberHours,
      CreatedAt = source.CreatedAt,
      UpdatedAt = source.UpdatedAt,
      DeletedAt = source.DeletedAt,
      IdTypeExtraHoursByCountry = source.IdTypeExtraHoursByCountry!.Value,
      IdCountry = idCountry
    };
  }

  public static List<TypeExtraHourByCountryDto> ToTypeExtraHourByCountryDtoList(List<TypeExtraHourDto> sourceList, Guid idCountry)
  {
    return [.. sourceList.Select(item => ToTypeExtraHourByCountryDto(item, idCountry))];
  }

}
