namespace track.application.ViewModels;

/// <summary>One employee's row of VacationByDepartmentViewModel.</summary>
public class VacationByDepartmentRowViewModel
{
}
