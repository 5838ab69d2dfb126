/*
 * Exposes create, read, update and delete calls for many record types (profiles, reasons, roles,
 * scales, schedules, sectors and related lookups), each a thin pass-through to GenericRepository.
 * Each region follows one shape: list readers wrap GetAll in ToList, single readers fetch by Guid,
 * writers return the repository's bool, and deletes pass only the id with the record type as the
 * type argument. The only logic added here is that every update method stamps UpdatedAt with local
 * time before saving, and month schedules can be read per profile through hand-written SQL. No
 * fields are declared in this part of the class, so the methods share nothing but
 * GenericRepository and can be called in any order.
 */
using DataLayer.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region Métodos para NewType
        /// <summary>
        /// Returns whatever GenericRepository.Get yields for this id, including when no row
        /// matches; nothing is checked here. NewType has no list reader in this region, unlike most
        /// of the other record types.
        /// </summary>
        public NewTypeDto GetNewTypeDto(Guid id)
        {
            return GenericRepository.Get<NewTypeDto>(id);
        }

        /// <summary>
        /// Passes the object to Insert exactly as the caller built it: no id, creation time or
        /// UpdatedAt is filled in here, so the caller must set every required field first.
        /// </summary>
        public bool AddNewTypeDto(NewTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateNewTypeDto(NewTypeDto dto)
        {
            // The stamp is written onto dto before Update runs, so the saved record carries it.
            // DateTime.Now is local wall-clock time, not UTC, and it overwrites any UpdatedAt the
            // caller set. A false result from Update does not undo the stamp.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteNewTypeDto(Guid id)
        {
            // Only a Guid reaches the repository, so the type argument is what tells
            // GenericRepository which kind of record the id belongs to.
            return GenericRepository.Delete<NewTypeDto>(id);
        }
        #endregion Métodos para NewType

        #region Métodos para OperationalRequirement
        public List<OperationalRequirementDto> GetAllOperationalRequirementDto()
        {
            // Passes the string "name" to GetAll, while many regions use the overload with no
            // argument; what that string controls is decided inside GenericRepository. ToList
            // enumerates at once, so any deferred work runs inside this call and the caller gets
            // its own List.
            return GenericRepository.GetAll<OperationalRequirementDto>("name").ToList();
        }

        public OperationalRequirementDto GetOperationalRequirementDto(Guid id)
        {
            return GenericRepository.Get<OperationalRequirementDto>(id);
        }

        public bool AddOperationalRequirementDto(OperationalRequirementDto dto)
        {
            // The bool is the repository's result and is returned as is; no exception is caught
            // here, so failures the repository throws reach the caller.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateOperationalRequirementDto(OperationalRequirementDto dto)
        {
            // Same local-time stamping as every update in this class. Two record types updated in
            // the same call chain therefore get separate DateTime.Now readings, not one shared
            // timestamp.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteOperationalRequirementDto(Guid id)
        {
            return GenericRepository.Delete<OperationalRequirementDto>(id);
        }
        #endregion Métodos para OperationalRequirement

        #region Métodos para Palm
        public List<PalmDto> GetAllPalmDto()
        {
            // No string is passed to GetAll here, unlike the Profile, Role and Schedule readers.
            return GenericRepository.GetAll<PalmDto>().ToList();
        }

        public PalmDto GetPalmDto(Guid id)
        {
            return GenericRepository.Get<PalmDto>(id);
        }

        public bool AddPalmDto(PalmDto dto)
        {
            // Palm records are inserted with no preparation, so a PalmDto reaches the repository
            // with whatever values the caller set.
            return GenericRepository.Insert(dto);
        }

        public bool UpdatePalmDto(PalmDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeletePalmDto(Guid id)
        {
            return GenericRepository.Delete<PalmDto>(id);
        }
        #endregion Métodos para Palm

        #region Métodos para ProfileDepartment
        public List<ProfileDepartmentDto> GetAllProfileDepartmentDto()
        {
            // Returns every ProfileDepartment the repository's GetAll yields, with no filter on
            // profile or department; callers that need one profile's links must filter the list
            // themselves.
            return GenericRepository.GetAll<ProfileDepartmentDto>().ToList();
        }

        public ProfileDepartmentDto GetProfileDepartmentDto(Guid id)
        {
            return GenericRepository.Get<ProfileDepartmentDto>(id);
        }

        public bool AddProfileDepartmentDto(ProfileDepartmentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateProfileDepartmentDto(ProfileDepartmentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // Like the other updates, this saves the whole dto through Update after setting
            // UpdatedAt; no field is compared with the stored row first.
            return GenericRepository.Update(dto);
        }

        public bool DeleteProfileDepartmentDto(Guid id)
        {
            return GenericRepository.Delete<ProfileDepartmentDto>(id);
        }
        #endregion Métodos para ProfileDepartment

        #region Métodos para Profile
        public List<ProfileDto> GetAllProfileDto()
        {
            // Profiles use the same "name" argument as OperationalRequirement, Role, ScaleService
            // and Schedule.
            return GenericRepository.GetAll<ProfileDto>("name").ToList();
        }

        public ProfileDto GetProfileDto(Guid id)
        {
            return GenericRepository.Get<ProfileDto>(id);
        }

        public bool AddProfileDto(ProfileDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateProfileDto(ProfileDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteProfileDto(Guid id)
        {
            // Deleting a profile is done only by its id; this code does not touch the
            // ProfileMonthSchedules rows that refer to it through idProfile.
            return GenericRepository.Delete<ProfileDto>(id);
        }
        #endregion Métodos para Profile

        #region Métodos para ProfileMonthSchedule
        /// <summary>
        /// The only reader here that selects by a foreign key rather than by its own id. It uses
        /// its own SQL against ProfileMonthSchedules instead of a repository method. Rows whose
        /// deletedAt is set are excluded, so soft-deleted month schedules never come back from it.
        /// </summary>
        public List<ProfileMonthScheduleDto> GetProfileMonthScheduleDtoByProfile(Guid idProfile)
        {

            // idProfile is a Guid, so interpolation writes it in the standard 36-character
            // hyphenated form between single quotes, and the WHERE clause compares that text with
            // the idProfile column. SET DATEFORMAT ymd runs first in the same batch and sets how
            // SQL Server orders year, month and day when it reads date strings.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM ProfileMonthSchedules
                WHERE deletedAt IS NULL
                  AND idProfile = '{idProfile}'";

            // Null is passed as the parameter argument because the profile id is already embedded
            // in the SQL text. When QueryCustom yields no rows, ToList gives the caller an empty
            // list.
            return GenericRepository.QueryCustom<ProfileMonthScheduleDto>(query, null).ToList();
        }

        public List<ProfileMonthScheduleDto> GetAllProfileMonthScheduleDto()
        {
            // Unlike the per-profile reader above, this has no idProfile filter and no deletedAt
            // test of its own. Whether soft-deleted rows are excluded depends on
            // GenericRepository.GetAll, not on this code.
            return GenericRepository.GetAll<ProfileMonthScheduleDto>().ToList();
        }

        public ProfileMonthScheduleDto GetProfileMonthScheduleDto(Guid id)
        {
            return GenericRepository.Get<ProfileMonthScheduleDto>(id);
        }

        public bool AddProfileMonthScheduleDto(ProfileMonthScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateProfileMonthScheduleDto(ProfileMonthScheduleDto dto)
        {
            // The stamp changes only UpdatedAt. The idProfile link is saved with whatever value
            // the dto holds, so a changed idProfile moves the schedule to another profile.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteProfileMonthScheduleDto(Guid id)
        {
            return GenericRepository.Delete<ProfileMonthScheduleDto>(id);
        }
        #endregion Métodos para ProfileMonthSchedule

        #region Métodos para ReasonContingent
        public List<ReasonContingentDto> GetAllReasonContingentDto()
        {
            // Reason contingents are listed with the no-argument GetAll, while the Reason region
            // below passes a name string.
            return GenericRepository.GetAll<ReasonContingentDto>().ToList();
        }

        public ReasonContingentDto GetReasonContingentDto(Guid id)
        {
            return GenericRepository.Get<ReasonContingentDto>(id);
        }

        public bool AddReasonContingentDto(ReasonContingentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateReasonContingentDto(ReasonContingentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteReasonContingentDto(Guid id)
        {
            return GenericRepository.Delete<ReasonContingentDto>(id);
        }
        #endregion Métodos para ReasonContingent

        #region Métodos para Reason
        public List<ReasonDto> GetAllReasonDto()
        {
            // Passes "Name" with a capital N, while the other regions that pass a name string use
            // lowercase "name". Any effect of that difference depends on GenericRepository.
            return GenericRepository.GetAll<ReasonDto>("Name").ToList();
        }

        public ReasonDto GetReasonDto(Guid id)
        {
            return GenericRepository.Get<ReasonDto>(id);
        }

        public bool AddReasonDto(ReasonDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateReasonDto(ReasonDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteReasonDto(Guid id)
        {
            // Only the id is sent. Rows that refer to this reason, such as ReasonContingent
            // records, are not removed here.
            return GenericRepository.Delete<ReasonDto>(id);
        }
        #endregion Métodos para Reason

        #region Métodos para RfidCard
        public List<RfidCardDto> GetAllRfidCardDto()
        {
            // Returns every RFID card record the repository's GetAll yields. No lookup by card
            // data exists in this region; a single card can only be fetched by its Guid through
            // the method below.
            return GenericRepository.GetAll<RfidCardDto>().ToList();
        }

        public RfidCardDto GetRfidCardDto(Guid id)
        {
            return GenericRepository.Get<RfidCardDto>(id);
        }

        public bool AddRfidCardDto(RfidCardDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRfidCardDto(RfidCardDto dto)
        {
            // As elsewhere, UpdatedAt is set just before Update, so a card record saved this way
            // always carries the local time of this call.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteRfidCardDto(Guid id)
        {
            return GenericRepository.Delete<RfidCardDto>(id);
        }
        #endregion Métodos para RfidCard

        #region Métodos para Role
        public List<RoleDto> GetAllRoleDto()
        {
            // Roles are read with the "name" argument, like profiles and schedules.
            return GenericRepository.GetAll<RoleDto>("name").ToList();
        }

        public RoleDto GetRoleDto(Guid id)
        {
            return GenericRepository.Get<RoleDto>(id);
        }

        public bool AddRoleDto(RoleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRoleDto(RoleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteRoleDto(Guid id)
        {
            return GenericRepository.Delete<RoleDto>(id);
        }
        #endregion Métodos para Role

        #region Métodos para SalaryType
        public List<SalaryTypeDto> GetAllSalaryTypeDto()
        {
            // Salary types come back through the plain GetAll, converted to a List so the caller
            // can index or change it without enumerating again.
            return GenericRepository.GetAll<SalaryTypeDto>().ToList();
        }

        public SalaryTypeDto GetSalaryTypeDto(Guid id)
        {
            return GenericRepository.Get<SalaryTypeDto>(id);
        }

        public bool AddSalaryTypeDto(SalaryTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSalaryTypeDto(SalaryTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSalaryTypeDto(Guid id)
        {
            return GenericRepository.Delete<SalaryTypeDto>(id);
        }
        #endregion Métodos para SalaryType

        #region Métodos para Scale
        public List<ScaleDto> GetAllScaleDto()
        {
            // Scales are listed with the plain GetAll. The rule, service and school-schedule
            // regions below each read their own records through separate calls; nothing here joins
            // them to their scale.
            return GenericRepository.GetAll<ScaleDto>().ToList();
        }

        public ScaleDto GetScaleDto(Guid id)
        {
            return GenericRepository.Get<ScaleDto>(id);
        }

        public bool AddScaleDto(ScaleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScaleDto(ScaleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // Updating a scale stamps and saves only this record. Related ScaleRule or
            // ScaleService rows keep their own UpdatedAt until they are saved through their own
            // update methods.
            return GenericRepository.Update(dto);
        }

        public bool DeleteScaleDto(Guid id)
        {
            return GenericRepository.Delete<ScaleDto>(id);
        }
        #endregion Métodos para Scale

        #region Métodos para ScaleRule
        public List<ScaleRuleDto> GetAllScaleRuleDto()
        {
            return GenericRepository.GetAll<ScaleRuleDto>().ToList();
        }

        public ScaleRuleDto GetScaleRuleDto(Guid id)
        {
            return GenericRepository.Get<ScaleRuleDto>(id);
        }

        public bool AddScaleRuleDto(ScaleRuleDto dto)
        {
            // A rule is inserted on its own; this code does not check that the scale it refers to
            // exists.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScaleRuleDto(ScaleRuleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScaleRuleDto(Guid id)
        {
            return GenericRepository.Delete<ScaleRuleDto>(id);
        }
        #endregion Métodos para ScaleRule

        #region Métodos para ScaleService
        public List<ScaleServiceDto> GetAllScaleServiceDto()
        {
            // Scale services use the "name" argument, unlike the scale, rule and schedule readers
            // next to them.
            return GenericRepository.GetAll<ScaleServiceDto>("name").ToList();
        }

        public ScaleServiceDto GetScaleServiceDto(Guid id)
        {
            return GenericRepository.Get<ScaleServiceDto>(id);
        }

        public bool AddScaleServiceDto(ScaleServiceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScaleServiceDto(ScaleServiceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScaleServiceDto(Guid id)
        {
            return GenericRepository.Delete<ScaleServiceDto>(id);
        }
        #endregion Métodos para ScaleService

        #region Métodos para ScaleServiceRule
        public List<ScaleServiceRuleDto> GetAllScaleServiceRuleDto()
        {
            return GenericRepository.GetAll<ScaleServiceRuleDto>().ToList();
        }

        public ScaleServiceRuleDto GetScaleServiceRuleDto(Guid id)
        {
            return GenericRepository.Get<ScaleServiceRuleDto>(id);
        }

        public bool AddScaleServiceRuleDto(ScaleServiceRuleDto dto)
        {
            // Inserted as given. Nothing here ties the rule to a scale service or checks for an
            // existing rule with the same values.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScaleServiceRuleDto(ScaleServiceRuleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScaleServiceRuleDto(Guid id)
        {
            return GenericRepository.Delete<ScaleServiceRuleDto>(id);
        }
        #endregion Métodos para ScaleServiceRule

        #region Métodos para ScaleServiceSchedule
        public List<ScaleServiceScheduleDto> GetAllScaleServiceScheduleDto()
        {
            // Returns all scale service schedules with no filter by service, so filtering by
            // service is up to the caller.
            return GenericRepository.GetAll<ScaleServiceScheduleDto>().ToList();
        }

        public ScaleServiceScheduleDto GetScaleServiceScheduleDto(Guid id)
        {
            return GenericRepository.Get<ScaleServiceScheduleDto>(id);
        }

        public bool AddScaleServiceScheduleDto(ScaleServiceScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScaleServiceScheduleDto(ScaleServiceScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScaleServiceScheduleDto(Guid id)
        {
            return GenericRepository.Delete<ScaleServiceScheduleDto>(id);
        }
        #endregion Métodos para ScaleServiceSchedule

        #region Métodos para ScheduleBreak
        public List<ScheduleBreakDto> GetAllScheduleBreakDto()
        {
            // Schedule breaks are read through the plain GetAll, independently of the schedules
            // they belong to.
            return GenericRepository.GetAll<ScheduleBreakDto>().ToList();
        }

        public ScheduleBreakDto GetScheduleBreakDto(Guid id)
        {
            return GenericRepository.Get<ScheduleBreakDto>(id);
        }

        public bool AddScheduleBreakDto(ScheduleBreakDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScheduleBreakDto(ScheduleBreakDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScheduleBreakDto(Guid id)
        {
            return GenericRepository.Delete<ScheduleBreakDto>(id);
        }
        #endregion Métodos para ScheduleBreak

        #region Métodos para ScheduleChange
        public List<ScheduleChangeDto> GetAllScheduleChangeDto()
        {
            // Lists every schedule change record the repository returns, with no filter by request
            // or by date.
            return GenericRepository.GetAll<ScheduleChangeDto>().ToList();
        }

        public ScheduleChangeDto GetScheduleChangeDto(Guid id)
        {
            return GenericRepository.Get<ScheduleChangeDto>(id);
        }

        public bool AddScheduleChangeDto(ScheduleChangeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScheduleChangeDto(ScheduleChangeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScheduleChangeDto(Guid id)
        {
            return GenericRepository.Delete<ScheduleChangeDto>(id);
        }
        #endregion Métodos para ScheduleChange

        #region Métodos para ScheduleChangeRequest
        public List<ScheduleChangeRequestDto> GetAllScheduleChangeRequestDto()
        {
            return GenericRepository.GetAll<ScheduleChangeRequestDto>().ToList();
        }

        public ScheduleChangeRequestDto GetScheduleChangeRequestDto(Guid id)
        {
            return GenericRepository.Get<ScheduleChangeRequestDto>(id);
        }

        public bool AddScheduleChangeRequestDto(ScheduleChangeRequestDto dto)
        {
            // The change request is stored as given; this code creates no ScheduleChange record
            // from it.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScheduleChangeRequestDto(ScheduleChangeRequestDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScheduleChangeRequestDto(Guid id)
        {
            return GenericRepository.Delete<ScheduleChangeRequestDto>(id);
        }
        #endregion Métodos para ScheduleChangeRequest

        #region Métodos para ScheduleDepartment
        public List<ScheduleDepartmentDto> GetAllScheduleDepartmentDto()
        {
            // Returns the links between schedules and departments as stored, with no filter.
            return GenericRepository.GetAll<ScheduleDepartmentDto>().ToList();
        }

        public ScheduleDepartmentDto GetScheduleDepartmentDto(Guid id)
        {
            return GenericRepository.Get<ScheduleDepartmentDto>(id);
        }

        public bool AddScheduleDepartmentDto(ScheduleDepartmentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScheduleDepartmentDto(ScheduleDepartmentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScheduleDepartmentDto(Guid id)
        {
            return GenericRepository.Delete<ScheduleDepartmentDto>(id);
        }
        #endregion Métodos para ScheduleDepartment

        #region Métodos para Schedule
        public List<ScheduleDto> GetAllScheduleDto()
        {
            // Schedules use the "name" argument, like profiles and roles.
            return GenericRepository.GetAll<ScheduleDto>("name").ToList();
        }

        public ScheduleDto GetScheduleDto(Guid id)
        {
            return GenericRepository.Get<ScheduleDto>(id);
        }

        public bool AddScheduleDto(ScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScheduleDto(ScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScheduleDto(Guid id)
        {
            // Removes a schedule by id only. Rows that refer to it, such as breaks, sequences or
            // department links, are left to GenericRepository or the database.
            return GenericRepository.Delete<ScheduleDto>(id);
        }
        #endregion Métodos para Schedule

        #region Métodos para ScheduleSequence
        public List<ScheduleSequenceDto> GetAllScheduleSequenceDto()
        {
            // Sequences are returned as GetAll yields them. The plain overload is used, so no
            // ordering argument is passed even though the records are sequences.
            return GenericRepository.GetAll<ScheduleSequenceDto>().ToList();
        }

        public ScheduleSequenceDto GetScheduleSequenceDto(Guid id)
        {
            return GenericRepository.Get<ScheduleSequenceDto>(id);
        }

        public bool AddScheduleSequenceDto(ScheduleSequenceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateScheduleSequenceDto(ScheduleSequenceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteScheduleSequenceDto(Guid id)
        {
            return GenericRepository.Delete<ScheduleSequenceDto>(id);
        }
        #endregion Métodos para ScheduleSequence

        #region Métodos para SchoolSchedule
        public List<SchoolScheduleDto> GetAllSchoolScheduleDto()
        {
            return GenericRepository.GetAll<SchoolScheduleDto>().ToList();
        }

        public SchoolScheduleDto GetSchoolScheduleDto(Guid id)
        {
            return GenericRepository.Get<SchoolScheduleDto>(id);
        }

        public bool AddSchoolScheduleDto(SchoolScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSchoolScheduleDto(SchoolScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // UpdatedAt is stamped with local time, as in every other update here.
            return GenericRepository.Update(dto);
        }

        public bool DeleteSchoolScheduleDto(Guid id)
        {
            return GenericRepository.Delete<SchoolScheduleDto>(id);
        }
        #endregion Métodos para SchoolSchedule

        #region Métodos para SchoolScheduleScale
        public List<SchoolScheduleScaleDto> GetAllSchoolScheduleScaleDto()
        {
            // Returns every link between school schedules and scales, with no filter by either
            // side.
            return GenericRepository.GetAll<SchoolScheduleScaleDto>().ToList();
        }

        public SchoolScheduleScaleDto GetSchoolScheduleScaleDto(Guid id)
        {
            return GenericRepository.Get<SchoolScheduleScaleDto>(id);
        }

        public bool AddSchoolScheduleScaleDto(SchoolScheduleScaleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSchoolScheduleScaleDto(SchoolScheduleScaleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSchoolScheduleScaleDto(Guid id)
        {
            return GenericRepository.Delete<SchoolScheduleScaleDto>(id);
        }
        #endregion Métodos para SchoolScheduleScale

        #region Métodos para SectorDependent
        public List<SectorDependentDto> GetAllSectorDependentDto()
        {
            // Lists sector dependents with the plain GetAll; no sector filter is applied here.
            return GenericRepository.GetAll<SectorDependentDto>().ToList();
        }

        public SectorDependentDto GetSectorDependentDto(Guid id)
        {
            return GenericRepository.Get<SectorDependentDto>(id);
        }

        public bool AddSectorDependentDto(SectorDependentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSectorDependentDto(SectorDependentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSectorDependentDto(Guid id)
        {
            return GenericRepository.Delete<SectorDependentDto>(id);
        }
        #endregion Métodos para SectorDependent

        #region Métodos para Sector
        public List<SectorDto> GetAllSectorDto()
        {
            // Sectors are the only type here read with "number" rather than a name string.
            // Whatever ordering or selection that produces is decided by GenericRepository.
            return GenericRepository.GetAll<SectorDto>("number").ToList();
        }

        public SectorDto GetSectorDto(Guid id)
        {
            return GenericRepository.Get<SectorDto>(id);
        }

        public bool AddSectorDto(SectorDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSectorDto(SectorDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSectorDto(Guid id)
        {
            // Deleting a sector by id does not remove its SectorDependent or SectorMachine rows;
            // those have their own delete methods.
            return GenericRepository.Delete<SectorDto>(id);
        }
        #endregion Métodos para Sector

        #region Métodos para SectorMachine
        public List<SectorMachineDto> GetAllSectorMachineDto()
        {
            // Returns all sector-machine links, with no filter by sector.
            return GenericRepository.GetAll<SectorMachineDto>().ToList();
        }

        public SectorMachineDto GetSectorMachineDto(Guid id)
        {
            return GenericRepository.Get<SectorMachineDto>(id);
        }

        public bool AddSectorMachineDto(SectorMachineDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSectorMachineDto(SectorMachineDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSectorMachineDto(Guid id)
        {
            return GenericRepository.Delete<SectorMachineDto>(id);
        }
        #endregion Métodos para SectorMachine

        #region Métodos para Skill
        /// <summary>
        /// Skill is read-only through this part of the class: only a list reader and a single
        /// reader are defined, so there is no add, update or delete for it here.
        /// </summary>
        public List<SkillDto> GetAllSkillDto()
        {
            return GenericRepository.GetAll<SkillDto>().ToList();
        }

        public SkillDto GetSkillDto(Guid id)
        {
            // Returns the repository's result for this id unchanged, as the other single-record
            // readers do.
            return GenericRepository.Get<SkillDto>(id);
        }
        #endregion Métodos para Skill

    }
}
