/*
 * Forwards create, read, update and delete calls for many entity DTOs to GenericRepository, and
 * adds two SQL queries that fetch the elements of one schedule sequence. Each Get, GetAll, Add and
 * Delete method passes its argument straight through and returns the repository's result, and
 * GetAll results are turned into a List. Each Update method first sets UpdatedAt on the caller's
 * object to the local DateTime.Now and then hands that object to the repository, so the caller
 * sees the new timestamp whether or not the update succeeds. The two SSElement queries build their
 * SQL text directly and skip rows whose deletedAt is set. They differ in whether they also join
 * the Schedules table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Repositories;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using SkillDto = track.domain.Entities.SkillDto;
using SkillDtoFilter = track.domain.Entities.SkillDtoFilter;
using SsElementDto = track.domain.Entities.SsElementDto;
using SsElementDtoFilter = track.domain.Entities.SsElementDtoFilter;
using StatisticDto = track.domain.Entities.StatisticDto;
using StatisticDtoFilter = track.domain.Entities.StatisticDtoFilter;
using SystemAuditDto = track.domain.Entities.SystemAuditDto;
using SystemAuditDtoFilter = track.domain.Entities.SystemAuditDtoFilter;
using SystemAuditTypeDto = track.domain.Entities.SystemAuditTypeDto;
using SystemAuditTypeDtoFilter = track.domain.Entities.SystemAuditTypeDtoFilter;
using TaskManagementDto = track.domain.Entities.TaskManagementDto;
using TaskManagementDtoFilter = track.domain.Entities.TaskManagementDtoFilter;
using TaskManagementEmployeeOrMachineMovementDto = track.domain.Entities.TaskManagementEmployeeOrMachineMovementDto;
using TaskManagementEmployeeOrMachineMovementDtoFilter = track.domain.Entities.TaskManagementEmployeeOrMachineMovementDtoFilter;
using TaskManagementMovimentDto = track.domain.Entities.TaskManagementMovimentDto;
using TaskManagementMovimentDtoFilter = track.domain.Entities.TaskManagementMovimentDtoFilter;
using TaskManagementProfileDto = track.domain.Entities.TaskManagementProfileDto;
using TaskManagementProfileDtoFilter = track.domain.Entities.TaskManagementProfileDtoFilter;
using TaskManagementSectorDto = track.domain.Entities.TaskManagementSectorDto;
using TaskManagementSectorDtoFilter = track.domain.Entities.TaskManagementSectorDtoFilter;
using TaskManagementUnitDto = track.domain.Entities.TaskManagementUnitDto;
using TaskManagementUnitDtoFilter = track.domain.Entities.TaskManagementUnitDtoFilter;
using TeleworkPictureDto = track.domain.Entities.TeleworkPictureDto;
using TeleworkPictureDtoFilter = track.domain.Entities.TeleworkPictureDtoFilter;
using TrackingRequestDto = track.domain.Entities.TrackingRequestDto;
using TrackingRequestDtoFilter = track.domain.Entities.TrackingRequestDtoFilter;
using TrainingDto = track.domain.Entities.TrainingDto;
using TrainingDtoFilter = track.domain.Entities.TrainingDtoFilter;
using TypeExtraHourByCountryDto = track.domain.Entities.TypeExtraHourByCountryDto;
using TypeExtraHourByCountryDtoFilter = track.domain.Entities.TypeExtraHourByCountryDtoFilter;
using TypeExtraHourDto = track.domain.Entities.TypeExtraHourDto;
using TypeExtraHourDtoFilter = track.domain.Entities.TypeExtraHourDtoFilter;
using TypeHourPackageRealDto = track.domain.Entities.TypeHourPackageRealDto;
using TypeHourPackageRealDtoFilter = track.domain.Entities.TypeHourPackageRealDtoFilter;
using UserCostCenterDto = track.domain.Entities.UserCostCenterDto;
using UserCostCenterDtoFilter = track.domain.Entities.UserCostCenterDtoFilter;
using UserDepartmentDto = track.domain.Entities.UserDepartmentDto;
using UserDepartmentDtoFilter = track.domain.Entities.UserDepartmentDtoFilter;
using UserDeviceDto = track.domain.Entities.UserDeviceDto;
using UserDeviceDtoFilter = track.domain.Entities.UserDeviceDtoFilter;
using UserDto = track.domain.Entities.UserDto;
using UserDtoFilter = track.domain.Entities.UserDtoFilter;
using UserFunctionDto = track.domain.Entities.UserFunctionDto;
using UserFunctionDtoFilter = track.domain.Entities.UserFunctionDtoFilter;
using UserInDeviceDto = track.domain.Entities.UserInDeviceDto;
using UserInDeviceDtoFilter = track.domain.Entities.UserInDeviceDtoFilter;
using UserReasonDto = track.domain.Entities.UserReasonDto;
using UserReasonDtoFilter = track.domain.Entities.UserReasonDtoFilter;
using UserRoleDto = track.domain.Entities.UserRoleDto;
using UserRoleDtoFilter = track.domain.Entities.UserRoleDtoFilter;
using UserScaleDto = track.domain.Entities.UserScaleDto;
using UserScaleDtoFilter = track.domain.Entities.UserScaleDtoFilter;


namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Returns the bool from GenericRepository.Insert unchanged. No field of the dto is filled
        /// in first, so any id or timestamps must already be set by the caller.
        /// </summary>
        public bool AddSkillDto(SkillDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSkillDto(SkillDto dto)
        {
            // Sets UpdatedAt before Update so the stored row carries the time of change.
            // DateTime.Now is local machine time, not UTC, and the new value stays on the caller's
            // object even if Update returns false.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Only the id is passed. The generic argument SkillDto is what tells the repository which
        /// entity's row to remove.
        /// </summary>
        public bool DeleteSkillDto(Guid id)
        {
            return GenericRepository.Delete<SkillDto>(id);
        }


        /// <summary>
        /// Returns the elements of one schedule sequence as flat SsElementDto rows, without their
        /// schedules. There is no ORDER BY, so row order is whatever the database returns. Elements
        /// whose schedule row is missing or soft-deleted are still included, because Schedules is
        /// not joined.
        /// </summary>
        public List<SsElementDto> GetSsElementDtoByScheduleSequence(Guid idScheduleSequence)
        {
            // SET DATEFORMAT ymd makes date literals in this batch read as year-month-day. The id
            // is written into the text in quotes, using the Guid's default hyphenated form, so the
            // query carries no parameters. The deletedAt IS NULL test keeps soft-deleted elements
            // out of the result.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM SSElement
                WHERE deletedAt IS NULL
                  AND idScheduleSequence = '{idScheduleSequence}'";
            // QueryCustom maps the selected columns onto SsElementDto objects. ToList reads them
            // all at once, so the caller gets a list, which is empty when the sequence has no live
            // elements.
            return GenericRepository.QueryCustom<SsElementDto>(sql).ToList();
        }

        /// <summary>
        /// Pairs each live element of the sequence with its schedule, in ascending Number order.
        /// The inner join also requires s.deletedAt IS NULL, so an element whose schedule is
        /// soft-deleted drops out. For example, if a sequence has three live elements and one
        /// points at a deleted schedule, this method returns two pairs while
        /// GetSsElementDtoByScheduleSequence returns three.
        /// </summary>
        public List<SsElementWithScheduleDto> GetSsElementWithScheduleDtoByScheduleSequence(Guid idScheduleSequence)
        {
            // The constant column aliased Split1 sits between ss.* and s.*. Its name is the last
            // argument to QueryMultipleObjects, so columns before it go to SsElementDto and
            // columns after it go to ScheduleDto. The alias and that argument must change
            // together.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ss.*, '' AS Split1, s.*
                FROM SSElement ss
                JOIN Schedules s ON ss.idSchedule = s.idSchedules
                WHERE ss.deletedAt IS NULL AND s.deletedAt IS NULL AND ss.idScheduleSequence = '{idScheduleSequence}'
                ORDER BY ss.Number ";
            // The order of the Type array must match the column groups in the SELECT, because the
            // callback below reads objects[0] and objects[1] by position.
            return GenericRepository.QueryMultipleObjects(
                    sql,
                    new Type[]
                    {
                        typeof(SsElementDto),
                        typeof(ScheduleDto)
                    },
                    objects =>
                    {
                        // If the Type array were reordered, objects[0] would hold a ScheduleDto
                        // and this cast would throw InvalidCastException. The two casts depend on
                        // the array keeping SsElementDto first.
                        SsElementDto ssElement = (SsElementDto)objects[0];
                        ScheduleDto schedule = (ScheduleDto)objects[1];

                        // Creates one wrapper per joined row and groups nothing, so the list
                        // length equals the number of rows that pass the join and the filters.
                        return new SsElementWithScheduleDto()
                        {
                            SsElement = ssElement,
                            Schedule = schedule,
                        };
                    },
                    null,
                    "Split1")
                .ToList();
        }

        /// <summary>
        /// Passes null, true and "" to GetAll, as most GetAll wrappers here do. Only the
        /// TaskManagement, Training and TypeExtraHour lists put a column name in the first slot.
        /// What each argument does is decided inside GenericRepository.
        /// </summary>
        public List<SsElementDto> GetAllSsElementDto()
        {
            return (GenericRepository.GetAll<SsElementDto>(null, true, "")).ToList();
        }

        /// <summary>
        /// Returns whatever Get gives for the id. Unlike the two SQL queries above, this method
        /// adds no deletedAt test and no null check of its own.
        /// </summary>
        public SsElementDto GetSsElementDto(Guid id)
        {
            return GenericRepository.Get<SsElementDto>(id);
        }

        /// <summary>
        /// Add and Update take the same SsElementDto. Only Update changes a field before calling
        /// the repository.
        /// </summary>
        public bool AddSsElementDto(SsElementDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSsElementDto(SsElementDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSsElementDto(Guid id)
        {
            return GenericRepository.Delete<SsElementDto>(id);
        }

        /// <summary>
        /// ToList reads the whole result before returning, so callers can count or enumerate it
        /// many times without another database call.
        /// </summary>
        public List<StatisticDto> GetAllStatisticDto()
        {
            return (GenericRepository.GetAll<StatisticDto>(null, true, "")).ToList();
        }

        public StatisticDto GetStatisticDto(Guid id)
        {
            return GenericRepository.Get<StatisticDto>(id);
        }

        public bool AddStatisticDto(StatisticDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateStatisticDto(StatisticDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteStatisticDto(Guid id)
        {
            // Returns the bool from Delete unchanged. This method does not turn a false result
            // into an exception, so callers must check it.
            return GenericRepository.Delete<StatisticDto>(id);
        }

        public List<SystemAuditDto> GetAllSystemAuditDto()
        {
            return (GenericRepository.GetAll<SystemAuditDto>(null, true, "")).ToList();
        }

        public SystemAuditDto GetSystemAuditDto(Guid id)
        {
            return GenericRepository.Get<SystemAuditDto>(id);
        }

        public bool AddSystemAuditDto(SystemAuditDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSystemAuditDto(SystemAuditDto dto)
        {
            // Audit records use the same update path as every other entity here. Their UpdatedAt
            // is therefore overwritten with the current local time on each update.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSystemAuditDto(Guid id)
        {
            return GenericRepository.Delete<SystemAuditDto>(id);
        }

        public List<SystemAuditTypeDto> GetAllSystemAuditTypeDto()
        {
            return (GenericRepository.GetAll<SystemAuditTypeDto>(null, true, "")).ToList();
        }

        public SystemAuditTypeDto GetSystemAuditTypeDto(Guid id)
        {
            return GenericRepository.Get<SystemAuditTypeDto>(id);
        }

        public bool AddSystemAuditTypeDto(SystemAuditTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSystemAuditTypeDto(SystemAuditTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSystemAuditTypeDto(Guid id)
        {
            return GenericRepository.Delete<SystemAuditTypeDto>(id);
        }

        public List<TaskManagementDto> GetAllTaskManagementDto()
        {
            // Passes the string "name" as the first GetAll argument where the other lookups mostly
            // pass null. What that string does to the query is decided inside GenericRepository,
            // not here.
            return (GenericRepository.GetAll<TaskManagementDto>("name", true, "")).ToList();
        }

        public TaskManagementDto GetTaskManagementDto(Guid id)
        {
            return GenericRepository.Get<TaskManagementDto>(id);
        }

        public bool AddTaskManagementDto(TaskManagementDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTaskManagementDto(TaskManagementDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTaskManagementDto(Guid id)
        {
            return GenericRepository.Delete<TaskManagementDto>(id);
        }

        public List<TaskManagementEmployeeOrMachineMovementDto> GetAllTaskManagementEmployeeOrMachineMovementDto()
        {
            return (GenericRepository.GetAll<TaskManagementEmployeeOrMachineMovementDto>(null, true, "")).ToList();
        }

        public TaskManagementEmployeeOrMachineMovementDto GetTaskManagementEmployeeOrMachineMovementDto(Guid id)
        {
            return GenericRepository.Get<TaskManagementEmployeeOrMachineMovementDto>(id);
        }

        public bool AddTaskManagementEmployeeOrMachineMovementDto(TaskManagementEmployeeOrMachineMovementDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTaskManagementEmployeeOrMachineMovementDto(TaskManagementEmployeeOrMachineMovementDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTaskManagementEmployeeOrMachineMovementDto(Guid id)
        {
            return GenericRepository.Delete<TaskManagementEmployeeOrMachineMovementDto>(id);
        }

        public List<TaskManagementMovimentDto> GetAllTaskManagementMovimentDto()
        {
            return (GenericRepository.GetAll<TaskManagementMovimentDto>(null, true, "")).ToList();
        }

        public TaskManagementMovimentDto GetTaskManagementMovimentDto(Guid id)
        {
            return GenericRepository.Get<TaskManagementMovimentDto>(id);
        }

        public bool AddTaskManagementMovimentDto(TaskManagementMovimentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTaskManagementMovimentDto(TaskManagementMovimentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTaskManagementMovimentDto(Guid id)
        {
            return GenericRepository.Delete<TaskManagementMovimentDto>(id);
        }

        public List<TaskManagementProfileDto> GetAllTaskManagementProfileDto()
        {
            return (GenericRepository.GetAll<TaskManagementProfileDto>(null, true, "")).ToList();
        }

        public TaskManagementProfileDto GetTaskManagementProfileDto(Guid id)
        {
            // Returns the repository's result for the id directly. Whether a missing id gives null
            // or an exception is decided by GenericRepository.Get.
            return GenericRepository.Get<TaskManagementProfileDto>(id);
        }

        public bool AddTaskManagementProfileDto(TaskManagementProfileDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTaskManagementProfileDto(TaskManagementProfileDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTaskManagementProfileDto(Guid id)
        {
            return GenericRepository.Delete<TaskManagementProfileDto>(id);
        }

        public List<TaskManagementSectorDto> GetAllTaskManagementSectorDto()
        {
            return (GenericRepository.GetAll<TaskManagementSectorDto>(null, true, "")).ToList();
        }

        public TaskManagementSectorDto GetTaskManagementSectorDto(Guid id)
        {
            return GenericRepository.Get<TaskManagementSectorDto>(id);
        }

        public bool AddTaskManagementSectorDto(TaskManagementSectorDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTaskManagementSectorDto(TaskManagementSectorDto dto)
        {
            // UpdatedAt is assigned on the object passed in. Calling this twice with the same dto
            // stamps it twice, and if both calls succeed the later time is the one stored.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTaskManagementSectorDto(Guid id)
        {
            return GenericRepository.Delete<TaskManagementSectorDto>(id);
        }

        public List<TaskManagementUnitDto> GetAllTaskManagementUnitDto()
        {
            return (GenericRepository.GetAll<TaskManagementUnitDto>(null, true, "")).ToList();
        }

        public TaskManagementUnitDto GetTaskManagementUnitDto(Guid id)
        {
            return GenericRepository.Get<TaskManagementUnitDto>(id);
        }

        public bool AddTaskManagementUnitDto(TaskManagementUnitDto dto)
        {
            // The dto is handed to Insert unchanged, so whatever UpdatedAt the caller left on it
            // is what Insert receives.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTaskManagementUnitDto(TaskManagementUnitDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTaskManagementUnitDto(Guid id)
        {
            return GenericRepository.Delete<TaskManagementUnitDto>(id);
        }

        public List<TeleworkPictureDto> GetAllTeleworkPictureDto()
        {
            return (GenericRepository.GetAll<TeleworkPictureDto>(null, true, "")).ToList();
        }

        public TeleworkPictureDto GetTeleworkPictureDto(Guid id)
        {
            return GenericRepository.Get<TeleworkPictureDto>(id);
        }

        public bool AddTeleworkPictureDto(TeleworkPictureDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTeleworkPictureDto(TeleworkPictureDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTeleworkPictureDto(Guid id)
        {
            return GenericRepository.Delete<TeleworkPictureDto>(id);
        }

        public List<TrackingRequestDto> GetAllTrackingRequestDto()
        {
            return (GenericRepository.GetAll<TrackingRequestDto>(null, true, "")).ToList();
        }

        public TrackingRequestDto GetTrackingRequestDto(Guid id)
        {
            return GenericRepository.Get<TrackingRequestDto>(id);
        }

        public bool AddTrackingRequestDto(TrackingRequestDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTrackingRequestDto(TrackingRequestDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTrackingRequestDto(Guid id)
        {
            return GenericRepository.Delete<TrackingRequestDto>(id);
        }

        public List<TrainingDto> GetAllTrainingDto()
        {
            // Uses "name" in the first GetAll slot, the same value as the TaskManagement list,
            // instead of the null most other lists pass.
            return (GenericRepository.GetAll<TrainingDto>("name", true, "")).ToList();
        }

        public TrainingDto GetTrainingDto(Guid id)
        {
            return GenericRepository.Get<TrainingDto>(id);
        }

        public bool AddTrainingDto(TrainingDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTrainingDto(TrainingDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTrainingDto(Guid id)
        {
            return GenericRepository.Delete<TrainingDto>(id);
        }

        public List<TypeExtraHourByCountryDto> GetAllTypeExtraHourByCountryDto()
        {
            return (GenericRepository.GetAll<TypeExtraHourByCountryDto>(null, true, "")).ToList();
        }

        public TypeExtraHourByCountryDto GetTypeExtraHourByCountryDto(Guid id)
        {
            return GenericRepository.Get<TypeExtraHourByCountryDto>(id);
        }

        public bool AddTypeExtraHourByCountryDto(TypeExtraHourByCountryDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTypeExtraHourByCountryDto(TypeExtraHourByCountryDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTypeExtraHourByCountryDto(Guid id)
        {
            return GenericRepository.Delete<TypeExtraHourByCountryDto>(id);
        }

        public List<TypeExtraHourDto> GetAllTypeExtraHourDto()
        {
            // This is the only GetAll here that passes "description" in the first slot. Changing
            // it would change the request sent to GenericRepository for this list only.
            return (GenericRepository.GetAll<TypeExtraHourDto>("description", true, "")).ToList();
        }

        public TypeExtraHourDto GetTypeExtraHourDto(Guid id)
        {
            return GenericRepository.Get<TypeExtraHourDto>(id);
        }

        public bool AddTypeExtraHourDto(TypeExtraHourDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTypeExtraHourDto(TypeExtraHourDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTypeExtraHourDto(Guid id)
        {
            return GenericRepository.Delete<TypeExtraHourDto>(id);
        }

        public List<TypeHourPackageRealDto> GetAllTypeHourPackageRealDto()
        {
            return (GenericRepository.GetAll<TypeHourPackageRealDto>(null, true, "")).ToList();
        }

        public TypeHourPackageRealDto GetTypeHourPackageRealDto(Guid id)
        {
            return GenericRepository.Get<TypeHourPackageRealDto>(id);
        }

        public bool AddTypeHourPackageRealDto(TypeHourPackageRealDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTypeHourPackageRealDto(TypeHourPackageRealDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTypeHourPackageRealDto(Guid id)
        {
            return GenericRepository.Delete<TypeHourPackageRealDto>(id);
        }

        public List<UserCostCenterDto> GetAllUserCostCenterDto()
        {
            return (GenericRepository.GetAll<UserCostCenterDto>(null, true, "")).ToList();
        }

        public UserCostCenterDto GetUserCostCenterDto(Guid id)
        {
            return GenericRepository.Get<UserCostCenterDto>(id);
        }

        public bool AddUserCostCenterDto(UserCostCenterDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserCostCenterDto(UserCostCenterDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserCostCenterDto(Guid id)
        {
            return GenericRepository.Delete<UserCostCenterDto>(id);
        }

        public List<UserDepartmentDto> GetAllUserDepartmentDto()
        {
            return (GenericRepository.GetAll<UserDepartmentDto>(null, true, "")).ToList();
        }

        public UserDepartmentDto GetUserDepartmentDto(Guid id)
        {
            return GenericRepository.Get<UserDepartmentDto>(id);
        }

        public bool AddUserDepartmentDto(UserDepartmentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserDepartmentDto(UserDepartmentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserDepartmentDto(Guid id)
        {
            return GenericRepository.Delete<UserDepartmentDto>(id);
        }

        public List<UserDeviceDto> GetAllUserDeviceDto()
        {
            return (GenericRepository.GetAll<UserDeviceDto>(null, true, "")).ToList();
        }

        public UserDeviceDto GetUserDeviceDto(Guid id)
        {
            return GenericRepository.Get<UserDeviceDto>(id);
        }

        public bool AddUserDeviceDto(UserDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserDeviceDto(UserDeviceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserDeviceDto(Guid id)
        {
            return GenericRepository.Delete<UserDeviceDto>(id);
        }

        /// <summary>
        /// Users are read through the same generic GetAll as the lookup tables, with the null first
        /// argument and no extra filter added here.
        /// </summary>
        public List<UserDto> GetAllUserDto()
        {
            return (GenericRepository.GetAll<UserDto>(null, true, "")).ToList();
        }

        public UserDto GetUserDto(Guid id)
        {
            return GenericRepository.Get<UserDto>(id);
        }

        public bool AddUserDto(UserDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserDto(UserDto dto)
        {
            // User updates get no special handling here. Only UpdatedAt is set, and every other
            // field goes to Update exactly as the caller left it.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserDto(Guid id)
        {
            // Deletes through the same generic Delete as every other entity. This method itself
            // touches no UserDevice, UserInDevice or UserRole rows that may refer to the user.
            return GenericRepository.Delete<UserDto>(id);
        }

        public List<UserFunctionDto> GetAllUserFunctionDto()
        {
            return (GenericRepository.GetAll<UserFunctionDto>(null, true, "")).ToList();
        }

        public UserFunctionDto GetUserFunctionDto(Guid id)
        {
            return GenericRepository.Get<UserFunctionDto>(id);
        }

        public bool AddUserFunctionDto(UserFunctionDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserFunctionDto(UserFunctionDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserFunctionDto(Guid id)
        {
            return GenericRepository.Delete<UserFunctionDto>(id);
        }

        public List<UserInDeviceDto> GetAllUserInDeviceDto()
        {
            return (GenericRepository.GetAll<UserInDeviceDto>(null, true, "")).ToList();
        }

        public UserInDeviceDto GetUserInDeviceDto(Guid id)
        {
            return GenericRepository.Get<UserInDeviceDto>(id);
        }

        public bool AddUserInDeviceDto(UserInDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserInDeviceDto(UserInDeviceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserInDeviceDto(Guid id)
        {
            return GenericRepository.Delete<UserInDeviceDto>(id);
        }

        public List<UserReasonDto> GetAllUserReasonDto()
        {
            return (GenericRepository.GetAll<UserReasonDto>(null, true, "")).ToList();
        }

        public UserReasonDto GetUserReasonDto(Guid id)
        {
            return GenericRepository.Get<UserReasonDto>(id);
        }

        public bool AddUserReasonDto(UserReasonDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserReasonDto(UserReasonDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserReasonDto(Guid id)
        {
            return GenericRepository.Delete<UserReasonDto>(id);
        }

        public List<UserRoleDto> GetAllUserRoleDto()
        {
            return (GenericRepository.GetAll<UserRoleDto>(null, true, "")).ToList();
        }

        public UserRoleDto GetUserRoleDto(Guid id)
        {
            return GenericRepository.Get<UserRoleDto>(id);
        }

        public bool AddUserRoleDto(UserRoleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserRoleDto(UserRoleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserRoleDto(Guid id)
        {
            return GenericRepository.Delete<UserRoleDto>(id);
        }

        public List<UserScaleDto> GetAllUserScaleDto()
        {
            return (GenericRepository.GetAll<UserScaleDto>(null, true, "")).ToList();
        }

        public UserScaleDto GetUserScaleDto(Guid id)
        {
            return GenericRepository.Get<UserScaleDto>(id);
        }

        public bool AddUserScaleDto(UserScaleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserScaleDto(UserScaleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserScaleDto(Guid id)
        {
            // A Guid that matches no row is not checked here. The result is whatever Delete
            // reports for that id.
            return GenericRepository.Delete<UserScaleDto>(id);
        }
     }
}
