/*
 * Declares 26 empty public filter classes, from SkillDtoFilter to UserScaleDtoFilter, in the
 * entities namespace. None has members or a base class other than object, so an instance carries
 * no data. Only the type name tells one filter from another.
 */
namespace track.domain.Entities
{
    // Filter types named by the data layer's using aliases; they carry no members.
    public class SkillDtoFilter { }
    /// <summary>
    /// Each class stands alone and none inherits from another, so adding fields to one affects only
    /// code that uses that exact type.
    /// </summary>
    public class SsElementDtoFilter { }
    public class StatisticDtoFilter { }
    public class SystemAuditDtoFilter { }
    public class SystemAuditTypeDtoFilter { }
    public class TaskManagementDtoFilter { }
    public class TaskManagementEmployeeOrMachineMovementDtoFilter { }
    public class TaskManagementMovimentDtoFilter { }
    public class TaskManagementProfileDtoFilter { }
    public class TaskManagementSectorDtoFilter { }
    public class TaskManagementUnitDtoFilter { }
    public class TeleworkPictureDtoFilter { }
    public class TrackingRequestDtoFilter { }
    public class TrainingDtoFilter { }
    public class TypeExtraHourByCountryDtoFilter { }
    public class TypeExtraHourDtoFilter { }
    public class TypeHourPackageRealDtoFilter { }
    public class UserCostCenterDtoFilter { }
    public class UserDepartmentDtoFilter { }
    public class UserDeviceDtoFilter { }
    public class UserDtoFilter { }
    public class UserFunctionDtoFilter { }
    public class UserInDeviceDtoFilter { }
    public class UserReasonDtoFilter { }
    public class UserRoleDtoFilter { }
    public class UserScaleDtoFilter { }
}
