using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

/// <summary>
/// One employee's work resume of one day with the rows it is built from. The lists are filled only
/// when the data layer is asked to load the additional data.
/// </summary>
public class WorkResumeAggregateDto
{
    public WorkResumeDto WorkResume { get; set; }
    public WorkInformationDto WorkInformation { get; set; }
    public EmployeeDto Employee { get; set; }
    public DepartmentDto Department { get; set; }
    public ScheduleDto Schedule { get; set; }
    public HourPackageResumeDto HoursPackageResume { get; set; }
    public List<MovementDto> Moviments { get; set; }
    public List<VacationDto> Vacations { get; set; }
    public List<AbsenceWithReasonDto> Absences { get; set; }
    public List<WorkResumeExtraHourDto> WorkResumeExtraHours { get; set; }
}
