/*
 * Wraps a generic repository in list, fetch, insert, update and delete calls, mostly one set per
 * record kind. Reads go to GetAll and Get, writes go to Insert, Update and Delete, and each
 * repository result comes back to the caller unchanged, with lists first copied by ToList. Every
 * update wrapper first writes the local time into UpdatedAt on the caller's own object, so that
 * stamp is set before the write is tried. A few list calls pass column text, and the group list
 * can add an enable filter. The device movement section also runs its own SQL, which inserts a row
 * only when no row with the same nine identifying values exists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.Data;
using DataLayer.Repositories;
using track.domain.Entities;
using System.Reflection.Emit;
using System.Runtime.Remoting.Messaging;
using System.Text.RegularExpressions;
using System.Net.WebSockets;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region FingerPrintType

        /// <summary>
        /// UpdatedAt is set on the passed object before the repository call. The caller's instance
        /// keeps the new time even when Update returns false, and the bool is handed back
        /// unchanged.
        /// </summary>
        public bool UpdateFingerPrintTypeDto(FingerPrintTypeDto dto)
        {
            // DateTime.Now is local machine time, not UTC, so the stored stamp depends on the time
            // zone of the machine running this code.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Only the Guid reaches the repository, and the type argument alone tells it which record
        /// kind to delete. Every id in this file is a Guid, so the compiler will not catch an id
        /// from another kind passed here.
        /// </summary>
        public bool DeleteFingerPrintTypeDto(Guid id)
        {
            return GenericRepository.Delete<FingerPrintTypeDto>(id);
        }
        #endregion

        #region Function

        /// <summary>
        /// "name" is passed as GetAll's only argument. Lists such as GetAllFunctionRoleDto call
        /// GetAll with no argument, so the two lists go through different overloads or defaults of
        /// the same call.
        /// </summary>
        public List<FunctionDto> GetAllFunctionDto()
        {
            // ToList copies the repository's sequence into a new List, so any deferred enumeration
            // runs inside this call. The caller can then add or remove items without affecting the
            // sequence it came from.
            return GenericRepository.GetAll<FunctionDto>("name").ToList();
        }

        /// <summary>
        /// Whatever Get yields for the id is returned without a check, so callers must handle the
        /// result for an unknown id themselves.
        /// </summary>
        public FunctionDto GetFunctionDto(Guid id)
        {
            return GenericRepository.Get<FunctionDto>(id);
        }

        /// <summary>
        /// The object is inserted as given. Unlike the update wrappers, nothing here sets CreatedAt
        /// or UpdatedAt, so Insert receives whatever timestamps the caller put on dto.
        /// </summary>
        public bool AddFunctionDto(FunctionDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateFunctionDto(FunctionDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteFunctionDto(Guid id)
        {
            return GenericRepository.Delete<FunctionDto>(id);
        }
        #endregion

        #region FunctionRole

        /// <summary>
        /// No column text is passed to GetAll here, unlike the Function list above, so whatever
        /// GetAll does without that argument applies.
        /// </summary>
        public List<FunctionRoleDto> GetAllFunctionRoleDto()
        {
            return GenericRepository.GetAll<FunctionRoleDto>().ToList();
        }

        public FunctionRoleDto GetFunctionRoleDto(Guid id)
        {
            return GenericRepository.Get<FunctionRoleDto>(id);
        }

        public bool AddFunctionRoleDto(FunctionRoleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateFunctionRoleDto(FunctionRoleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Only this one record is handed to the repository. Nothing in this wrapper touches other
        /// record kinds or checks the bool before returning it.
        /// </summary>
        public bool DeleteFunctionRoleDto(Guid id)
        {
            return GenericRepository.Delete<FunctionRoleDto>(id);
        }
        #endregion

        #region Group

        /// <summary>
        /// For onlyEnable false the third argument is an empty string, and for true it is the SQL
        /// text "AND enable = 1". The text starts with AND, so it is written to follow another
        /// condition rather than stand alone as a WHERE clause. The second argument, true, is
        /// passed in both cases.
        /// </summary>
        public List<GroupDto> GetAllGroupDto(bool onlyEnable = false)
        {
            // Worked example: GetAllGroupDto() passes "name", true, "" and GetAllGroupDto(true)
            // passes "name", true, "AND enable = 1". The outer interpolation only wraps the
            // conditional, so its result equals the chosen branch.
            return GenericRepository.GetAll<GroupDto>("name", true, $"{(onlyEnable ? $"AND enable = 1" : "")}").ToList();
        }

        public GroupDto GetGroupDto(Guid id)
        {
            return GenericRepository.Get<GroupDto>(id);
        }

        public bool AddGroupDto(GroupDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Groups are stamped the same way as the other kinds. A group switched off through this
        /// call still appears in GetAllGroupDto() but not in GetAllGroupDto(true), because only the
        /// true case adds the enable text.
        /// </summary>
        public bool UpdateGroupDto(GroupDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteGroupDto(Guid id)
        {
            return GenericRepository.Delete<GroupDto>(id);
        }
        #endregion

        #region Holiday

        /// <summary>
        /// The column text here is "year, month, day", three names in one comma-separated string.
        /// The other lists in this file pass a single column or nothing.
        /// </summary>
        public List<HolidayDto> GetAllHolidayDto()
        {
            return GenericRepository.GetAll<HolidayDto>("year, month, day").ToList();
        }

        /// <summary>
        /// A holiday is fetched by its Guid alone. No year, month or day lookup is offered in this
        /// section, so callers searching by date must go through the list.
        /// </summary>
        public HolidayDto GetHolidayDto(Guid id)
        {
            return GenericRepository.Get<HolidayDto>(id);
        }

        public bool AddHolidayDto(HolidayDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateHolidayDto(HolidayDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteHolidayDto(Guid id)
        {
            return GenericRepository.Delete<HolidayDto>(id);
        }
        #endregion

        #region HourPackage

        /// <summary>
        /// This region and the five hour-package regions after it all call GetAll with no
        /// arguments, so none of their lists pass column text or a filter.
        /// </summary>
        public List<HourPackageDto> GetAllHourPackageDto()
        {
            return GenericRepository.GetAll<HourPackageDto>().ToList();
        }

        public HourPackageDto GetHourPackageDto(Guid id)
        {
            return GenericRepository.Get<HourPackageDto>(id);
        }

        public bool AddHourPackageDto(HourPackageDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Because UpdatedAt is overwritten here, any value the caller put in dto.UpdatedAt is
        /// discarded before Update runs.
        /// </summary>
        public bool UpdateHourPackageDto(HourPackageDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteHourPackageDto(Guid id)
        {
            return GenericRepository.Delete<HourPackageDto>(id);
        }
        #endregion

        #region HourPackageManualAdjustment

        public List<HourPackageManualAdjustmentDto> GetAllHourPackageManualAdjustmentDto()
        {
            return GenericRepository.GetAll<HourPackageManualAdjustmentDto>().ToList();
        }

        public HourPackageManualAdjustmentDto GetHourPackageManualAdjustmentDto(Guid id)
        {
            return GenericRepository.Get<HourPackageManualAdjustmentDto>(id);
        }

        /// <summary>
        /// No lookup or validation runs before Insert. The manual adjustment is written exactly as
        /// the caller built it, and the bool result is the only signal of success.
        /// </summary>
        public bool AddHourPackageManualAdjustmentDto(HourPackageManualAdjustmentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateHourPackageManualAdjustmentDto(HourPackageManualAdjustmentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteHourPackageManualAdjustmentDto(Guid id)
        {
            return GenericRepository.Delete<HourPackageManualAdjustmentDto>(id);
        }
        #endregion

        #region HourPackageRealTime

        public List<HourPackageRealTimeDto> GetAllHourPackageRealTimeDto()
        {
            return GenericRepository.GetAll<HourPackageRealTimeDto>().ToList();
        }

        public HourPackageRealTimeDto GetHourPackageRealTimeDto(Guid id)
        {
            return GenericRepository.Get<HourPackageRealTimeDto>(id);
        }

        public bool AddHourPackageRealTimeDto(HourPackageRealTimeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// The update stamp and the write are two separate steps. If Update throws, the dto has
        /// already been changed in memory.
        /// </summary>
        public bool UpdateHourPackageRealTimeDto(HourPackageRealTimeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteHourPackageRealTimeDto(Guid id)
        {
            return GenericRepository.Delete<HourPackageRealTimeDto>(id);
        }
        #endregion

        #region HourPackageRealTimeResume

        public List<HourPackageRealTimeResumeDto> GetAllHourPackageRealTimeResumeDto()
        {
            return GenericRepository.GetAll<HourPackageRealTimeResumeDto>().ToList();
        }

        public HourPackageRealTimeResumeDto GetHourPackageRealTimeResumeDto(Guid id)
        {
            return GenericRepository.Get<HourPackageRealTimeResumeDto>(id);
        }

        /// <summary>
        /// The real-time resume kind uses the same generic Insert as every other Add wrapper except
        /// the device-movement variant further down, which has its own SQL.
        /// </summary>
        public bool AddHourPackageRealTimeResumeDto(HourPackageRealTimeResumeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateHourPackageRealTimeResumeDto(HourPackageRealTimeResumeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteHourPackageRealTimeResumeDto(Guid id)
        {
            return GenericRepository.Delete<HourPackageRealTimeResumeDto>(id);
        }
        #endregion

        #region HourPackageReasonConfiguration

        public List<HourPackageReasonConfigurationDto> GetAllHourPackageReasonConfigurationDto()
        {
            return GenericRepository.GetAll<HourPackageReasonConfigurationDto>().ToList();
        }

        public HourPackageReasonConfigurationDto GetHourPackageReasonConfigurationDto(Guid id)
        {
            return GenericRepository.Get<HourPackageReasonConfigurationDto>(id);
        }

        public bool AddHourPackageReasonConfigurationDto(HourPackageReasonConfigurationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Reason configurations are stamped and written like any other kind, and nothing here
        /// refreshes the hour-package records that may read them.
        /// </summary>
        public bool UpdateHourPackageReasonConfigurationDto(HourPackageReasonConfigurationDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteHourPackageReasonConfigurationDto(Guid id)
        {
            return GenericRepository.Delete<HourPackageReasonConfigurationDto>(id);
        }
        #endregion

        #region HourPackageResume

        public List<HourPackageResumeDto> GetAllHourPackageResumeDto()
        {
            return GenericRepository.GetAll<HourPackageResumeDto>().ToList();
        }

        public HourPackageResumeDto GetHourPackageResumeDto(Guid id)
        {
            return GenericRepository.Get<HourPackageResumeDto>(id);
        }

        public bool AddHourPackageResumeDto(HourPackageResumeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateHourPackageResumeDto(HourPackageResumeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Deleting a resume record goes only through the generic Delete for HourPackageResumeDto,
        /// and no other hour-package kind is touched by this call.
        /// </summary>
        public bool DeleteHourPackageResumeDto(Guid id)
        {
            return GenericRepository.Delete<HourPackageResumeDto>(id);
        }
        #endregion

        #region Machine

        /// <summary>
        /// Function, Machine, MaterialRequestOption, MovimentReason, MovimentType, Nationality, New
        /// and NewType lists all pass the same single "name" text as GetAll's only argument.
        /// </summary>
        public List<MachineDto> GetAllMachineDto()
        {
            return GenericRepository.GetAll<MachineDto>("name").ToList();
        }

        public MachineDto GetMachineDto(Guid id)
        {
            return GenericRepository.Get<MachineDto>(id);
        }

        public bool AddMachineDto(MachineDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMachineDto(MachineDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMachineDto(Guid id)
        {
            return GenericRepository.Delete<MachineDto>(id);
        }
        #endregion

        #region MailBox

        /// <summary>
        /// The column text here is "createdAt" rather than "name". It is the same field that the
        /// MailBox insert leaves to the caller to fill.
        /// </summary>
        public List<MailBoxDto> GetAllMailBoxDto()
        {
            return GenericRepository.GetAll<MailBoxDto>("createdAt").ToList();
        }

        public MailBoxDto GetMailBoxDto(Guid id)
        {
            return GenericRepository.Get<MailBoxDto>(id);
        }

        public bool AddMailBoxDto(MailBoxDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// A MailBox update stamps UpdatedAt but leaves CreatedAt, the field named in this
        /// section's list call, as the caller supplied it.
        /// </summary>
        public bool UpdateMailBoxDto(MailBoxDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMailBoxDto(Guid id)
        {
            return GenericRepository.Delete<MailBoxDto>(id);
        }
        #endregion

        #region MaterialRequest

        /// <summary>
        /// Material requests use the parameterless GetAll, while their options below pass "name",
        /// so the two lists are built through different GetAll arguments.
        /// </summary>
        public List<MaterialRequestDto> GetAllMaterialRequestDto()
        {
            return GenericRepository.GetAll<MaterialRequestDto>().ToList();
        }

        public MaterialRequestDto GetMaterialRequestDto(Guid id)
        {
            return GenericRepository.Get<MaterialRequestDto>(id);
        }

        public bool AddMaterialRequestDto(MaterialRequestDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMaterialRequestDto(MaterialRequestDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMaterialRequestDto(Guid id)
        {
            return GenericRepository.Delete<MaterialRequestDto>(id);
        }
        #endregion

        #region MaterialRequestFile

        /// <summary>
        /// File records have their own Guids, so Get, Update and Delete in this section each act on
        /// one file record at a time.
        /// </summary>
        public List<MaterialRequestFileDto> GetAllMaterialRequestFileDto()
        {
            return GenericRepository.GetAll<MaterialRequestFileDto>().ToList();
        }

        public MaterialRequestFileDto GetMaterialRequestFileDto(Guid id)
        {
            return GenericRepository.Get<MaterialRequestFileDto>(id);
        }

        public bool AddMaterialRequestFileDto(MaterialRequestFileDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMaterialRequestFileDto(MaterialRequestFileDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMaterialRequestFileDto(Guid id)
        {
            return GenericRepository.Delete<MaterialRequestFileDto>(id);
        }
        #endregion

        #region MaterialRequestMessage

        /// <summary>
        /// Messages are listed with no column text. Any grouping by request or ordering by time has
        /// to be done by the caller on the returned list.
        /// </summary>
        public List<MaterialRequestMessageDto> GetAllMaterialRequestMessageDto()
        {
            return GenericRepository.GetAll<MaterialRequestMessageDto>().ToList();
        }

        public MaterialRequestMessageDto GetMaterialRequestMessageDto(Guid id)
        {
            return GenericRepository.Get<MaterialRequestMessageDto>(id);
        }

        public bool AddMaterialRequestMessageDto(MaterialRequestMessageDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMaterialRequestMessageDto(MaterialRequestMessageDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMaterialRequestMessageDto(Guid id)
        {
            return GenericRepository.Delete<MaterialRequestMessageDto>(id);
        }
        #endregion

        #region MaterialRequestOption

        /// <summary>
        /// Options are the only material-request kind in this file whose list passes "name".
        /// </summary>
        public List<MaterialRequestOptionDto> GetAllMaterialRequestOptionDto()
        {
            return GenericRepository.GetAll<MaterialRequestOptionDto>("name").ToList();
        }

        public MaterialRequestOptionDto GetMaterialRequestOptionDto(Guid id)
        {
            return GenericRepository.Get<MaterialRequestOptionDto>(id);
        }

        public bool AddMaterialRequestOptionDto(MaterialRequestOptionDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMaterialRequestOptionDto(MaterialRequestOptionDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMaterialRequestOptionDto(Guid id)
        {
            return GenericRepository.Delete<MaterialRequestOptionDto>(id);
        }
        #endregion

        #region MonthSchedule

        /// <summary>
        /// Month schedules are listed with no column text or filter, so every stored schedule comes
        /// back in one list.
        /// </summary>
        public List<MonthScheduleDto> GetAllMonthScheduleDto()
        {
            return GenericRepository.GetAll<MonthScheduleDto>().ToList();
        }

        public MonthScheduleDto GetMonthScheduleDto(Guid id)
        {
            return GenericRepository.Get<MonthScheduleDto>(id);
        }

        public bool AddMonthScheduleDto(MonthScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMonthScheduleDto(MonthScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMonthScheduleDto(Guid id)
        {
            return GenericRepository.Delete<MonthScheduleDto>(id);
        }
        #endregion

        #region Movement

        /// <summary>
        /// Movements are read through the generic GetAll. This is a separate kind from
        /// MovimentFromDevice, whose section adds a custom insert path.
        /// </summary>
        public List<MovementDto> GetAllMovementDto()
        {
            return GenericRepository.GetAll<MovementDto>().ToList();
        }

        public MovementDto GetMovementDto(Guid id)
        {
            return GenericRepository.Get<MovementDto>(id);
        }

        public bool AddMovementDto(MovementDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMovementDto(MovementDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovementDto(Guid id)
        {
            return GenericRepository.Delete<MovementDto>(id);
        }
        #endregion

        #region MovimentFromDevice

        /// <summary>
        /// Device movements are listed with no column text or filter, so imported and
        /// not-yet-imported rows are returned together.
        /// </summary>
        public List<MovimentFromDeviceDto> GetAllMovimentFromDeviceDto()
        {
            return GenericRepository.GetAll<MovimentFromDeviceDto>().ToList();
        }

        public MovimentFromDeviceDto GetMovimentFromDeviceDto(Guid id)
        {
            return GenericRepository.Get<MovimentFromDeviceDto>(id);
        }

        /// <summary>
        /// This is a plain Insert with no duplicate check, unlike AddMovimentFromDeviceDtoWithIf
        /// below. Calling it twice with the same values leaves the outcome to the repository and
        /// the table.
        /// </summary>
        public bool AddMovimentFromDeviceDto(MovimentFromDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// dto.CreatedAt must have a value, because reading .Value on an empty nullable throws
        /// InvalidOperationException before any SQL runs. The int returned is whatever
        /// ExecuteCustom returns, passed through.
        /// </summary>
        public int AddMovimentFromDeviceDtoWithIf(MovimentFromDeviceDto dto)
        {

            // SET DATEFORMAT ymd makes SQL Server read the date strings in year, month, day order,
            // which matches the text built below. The INSERT of twelve columns runs only when no
            // row matches on the nine tested columns. Worked example: a second call with the same
            // device, enroll number, modes, work code, date, door and event values but a new
            // IdMovimentsFromDevice inserts nothing, because the id, imported and createdAt are
            // not tested.
            var sqlQuery = @"
                SET DATEFORMAT ymd;

                IF NOT EXISTS (SELECT 1 FROM MovimentsFromDevice WHERE idDevices = @IdDevices AND dwEnrollNumber = @DwEnrollNumber AND dwVerifyMode = @DwVerifyMode AND dwInOUTMode = @DwInOUTMode AND dwWorkCode = @DwWorkCode AND dwDate = @DwDate AND doorID = @DoorID AND tnaEvent = @TnaEvent AND eventType = @EventType)
                INSERT INTO MovimentsFromDevice (idMovimentsFromDevice, idDevices, dwEnrollNumber, dwVerifyMode, dwInOUTMode, dwWorkCode, dwDate, doorID, tnaEvent, eventType, imported, createdAt)
                VALUES (@IdMovimentsFromDevice, @IdDevices, @DwEnrollNumber, @DwVerifyMode, @DwInOUTMode, @DwWorkCode, @DwDate, @DoorID, @TnaEvent, @EventType, @Imported, @CreatedAt);
            ";

            // Each property name matches an @ placeholder in the query. Member access such as
            // dto.IdDevices takes the name IdDevices, while DwDate and CreatedAt are named
            // explicitly because their values are first converted to "yyyy-MM-dd HH:mm:ss" text
            // with no fraction of a second.
            var parameters = new
            {
                dto.IdDevices,
                dto.DwEnrollNumber,
                dto.DwVerifyMode,
                dto.DwInOUTMode,
                dto.DwWorkCode,
                DwDate = SharedUtils.DateTimeToString(dto.DwDate, "yyyy-MM-dd HH:mm:ss"),
                dto.DoorID,
                dto.TnaEvent,
                dto.EventType,
                dto.IdMovimentsFromDevice,
                dto.Imported,
                CreatedAt = SharedUtils.DateTimeToString(dto.CreatedAt.Value, "yyyy-MM-dd HH:mm:ss")
            };

            // One formatted DwDate string feeds both the existence test and the insert, so both
            // parts of the statement see the same value.
            return GenericRepository.ExecuteCustom(sqlQuery, parameters);
        }

        /// <summary>
        /// Updates go through the generic path, not the custom SQL, so nothing here stops an update
        /// from making a row equal to another row on the nine tested columns.
        /// </summary>
        public bool UpdateMovimentFromDeviceDto(MovimentFromDeviceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentFromDeviceDto(Guid id)
        {
            return GenericRepository.Delete<MovimentFromDeviceDto>(id);
        }
        #endregion

        #region MovimentLog

        /// <summary>
        /// Log entries are listed with no column text, so any ordering by time is left to the
        /// caller.
        /// </summary>
        public List<MovimentLogDto> GetAllMovimentLogDto()
        {
            return GenericRepository.GetAll<MovimentLogDto>().ToList();
        }

        public MovimentLogDto GetMovimentLogDto(Guid id)
        {
            return GenericRepository.Get<MovimentLogDto>(id);
        }

        public bool AddMovimentLogDto(MovimentLogDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Log records are stamped on update like any other kind, and nothing in this wrapper keeps
        /// earlier values of the entry.
        /// </summary>
        public bool UpdateMovimentLogDto(MovimentLogDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentLogDto(Guid id)
        {
            return GenericRepository.Delete<MovimentLogDto>(id);
        }
        #endregion

        #region MovimentReason

        /// <summary>
        /// Movement reasons are listed with the "name" text, the same as movement types below.
        /// </summary>
        public List<MovimentReasonDto> GetAllMovimentReasonDto()
        {
            return GenericRepository.GetAll<MovimentReasonDto>("name").ToList();
        }

        public MovimentReasonDto GetMovimentReasonDto(Guid id)
        {
            return GenericRepository.Get<MovimentReasonDto>(id);
        }

        public bool AddMovimentReasonDto(MovimentReasonDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMovimentReasonDto(MovimentReasonDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentReasonDto(Guid id)
        {
            return GenericRepository.Delete<MovimentReasonDto>(id);
        }
        #endregion

        #region MovimentSuggested

        /// <summary>
        /// Suggested movements are listed with no filter, so rows already used and rows still
        /// pending come back together.
        /// </summary>
        public List<MovimentSuggestedDto> GetAllMovimentSuggestedDto()
        {
            return GenericRepository.GetAll<MovimentSuggestedDto>().ToList();
        }

        public MovimentSuggestedDto GetMovimentSuggestedDto(Guid id)
        {
            return GenericRepository.Get<MovimentSuggestedDto>(id);
        }

        /// <summary>
        /// A suggested movement is inserted as given. Nothing here creates a matching Movement
        /// record; that has to be a separate AddMovementDto call.
        /// </summary>
        public bool AddMovimentSuggestedDto(MovimentSuggestedDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMovimentSuggestedDto(MovimentSuggestedDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentSuggestedDto(Guid id)
        {
            return GenericRepository.Delete<MovimentSuggestedDto>(id);
        }
        #endregion

        #region MovimentType

        /// <summary>
        /// Movement types use the "name" text for their list, and Get still takes only the Guid.
        /// </summary>
        public List<MovimentTypeDto> GetAllMovimentTypeDto()
        {
            return GenericRepository.GetAll<MovimentTypeDto>("name").ToList();
        }

        public MovimentTypeDto GetMovimentTypeDto(Guid id)
        {
            return GenericRepository.Get<MovimentTypeDto>(id);
        }

        public bool AddMovimentTypeDto(MovimentTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMovimentTypeDto(MovimentTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentTypeDto(Guid id)
        {
            return GenericRepository.Delete<MovimentTypeDto>(id);
        }
        #endregion

        #region Nationality

        /// <summary>
        /// Nationalities are listed with the "name" text, and the result is a fresh List from
        /// ToList.
        /// </summary>
        public List<NationalityDto> GetAllNationalityDto()
        {
            return GenericRepository.GetAll<NationalityDto>("name").ToList();
        }

        public NationalityDto GetNationalityDto(Guid id)
        {
            return GenericRepository.Get<NationalityDto>(id);
        }

        public bool AddNationalityDto(NationalityDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateNationalityDto(NationalityDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteNationalityDto(Guid id)
        {
            return GenericRepository.Delete<NationalityDto>(id);
        }
        #endregion

        #region New

        /// <summary>
        /// New records are listed with the "name" text, matching the nationality list above.
        /// </summary>
        public List<NewDto> GetAllNewDto()
        {
            return GenericRepository.GetAll<NewDto>("name").ToList();
        }

        public NewDto GetNewDto(Guid id)
        {
            return GenericRepository.Get<NewDto>(id);
        }

        public bool AddNewDto(NewDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// The stamp is written before Update, so a failed update still leaves the new UpdatedAt on
        /// the caller's NewDto.
        /// </summary>
        public bool UpdateNewDto(NewDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteNewDto(Guid id)
        {
            return GenericRepository.Delete<NewDto>(id);
        }
        #endregion

        #region NewType

        /// <summary>
        /// NewTypeDto records are listed with the same "name" text as the New list and returned as
        /// a fresh List.
        /// </summary>
        public List<NewTypeDto> GetAllNewTypeDto()
        {
            return GenericRepository.GetAll<NewTypeDto>("name").ToList();
        }
        #endregion
    }
}
