/*
 * Gives callers typed create, read, update and delete calls for a set of record types, and each
 * call hands straight to GenericRepository with the record type as its generic argument. List
 * reads come back as a new List built by ToList, so the enumeration finishes before the method
 * returns. Every update writes the local clock into the record's UpdatedAt before the repository
 * sees it, while adds pass the record on untouched. Three list reads pass an extra trio of
 * arguments (a name string, true and a filter fragment) and the rest pass none. The methods here
 * touch no member other than GenericRepository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        // ManualOpenRegisterDto
        public bool AddManualOpenRegisterDto(ManualOpenRegisterDto dto)
        {
            // The bool comes back from GenericRepository.Insert unchanged. Nothing is stamped on
            // the add path, so UpdatedAt keeps whatever value the caller left on dto.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateManualOpenRegisterDto(ManualOpenRegisterDto dto)
        {
            // The stamp goes onto the caller's own object before the save, so the caller sees the
            // new UpdatedAt even when Update returns false.
            dto.UpdatedAt = DateTime.Now;
            // DateTime.Now is local machine time with Kind Local, not UTC, so stored stamps follow
            // the clock and zone of the host that runs this call.
            return GenericRepository.Update(dto);
        }

        public bool DeleteManualOpenRegisterDto(Guid id)
        {
            // The type argument must be written out because a bare Guid gives the compiler nothing
            // to infer the record type from. Insert and Update infer it from dto instead.
            return GenericRepository.Delete<ManualOpenRegisterDto>(id);
        }

        // MovimentDirectionDto
        public List<MovimentDirectionDto> GetAllMovimentDirectionDto()
        {
            // ToList enumerates the repository result at once into a new list, so any deferred
            // work behind GetAll runs here rather than later at the caller.
            return GenericRepository.GetAll<MovimentDirectionDto>().ToList();
        }

        public MovimentDirectionDto GetMovimentDirectionDto(Guid id)
        {
            // The lookup uses the Guid key only. Whatever GenericRepository.Get returns for an
            // unknown id reaches the caller as is, with no check or default added here.
            return GenericRepository.Get<MovimentDirectionDto>(id);
        }

        public bool AddMovimentDirectionDto(MovimentDirectionDto dto)
        {
            // No field of dto is read or set before the insert, so the id and any other required
            // values must already be filled in by the caller.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMovimentDirectionDto(MovimentDirectionDto dto)
        {
            // The timestamp is set first so that the one Update call carries the new UpdatedAt
            // together with the caller's other changes.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentDirectionDto(Guid id)
        {
            // Only the id is sent, so the caller needs no loaded copy of the record to delete it.
            return GenericRepository.Delete<MovimentDirectionDto>(id);
        }

        // MovimentVisitorDto
        public List<MovimentVisitorDto> GetAllMovimentVisitorDto()
        {
            // The returned list belongs to the caller. Adding to it or removing from it changes
            // nothing in the repository until one of the Add, Update or Delete calls is made.
            return GenericRepository.GetAll<MovimentVisitorDto>().ToList();
        }

        public MovimentVisitorDto GetMovimentVisitorDto(Guid id)
        {
            return GenericRepository.Get<MovimentVisitorDto>(id);
        }

        public bool AddMovimentVisitorDto(MovimentVisitorDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMovimentVisitorDto(MovimentVisitorDto dto)
        {
            // Because dto is changed in place, reusing one object across retries stamps it again
            // on each attempt, and the time sent is that of the last attempt.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentVisitorDto(Guid id)
        {
            return GenericRepository.Delete<MovimentVisitorDto>(id);
        }

        // MovimentVisitorLogDto
        public List<MovimentVisitorLogDto> GetAllMovimentVisitorLogDto()
        {
            // There is no filter or order argument here, so the list holds whatever
            // GenericRepository.GetAll yields for this type, in that order.
            return GenericRepository.GetAll<MovimentVisitorLogDto>().ToList();
        }

        public MovimentVisitorLogDto GetMovimentVisitorLogDto(Guid id)
        {
            return GenericRepository.Get<MovimentVisitorLogDto>(id);
        }

        public bool AddMovimentVisitorLogDto(MovimentVisitorLogDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateMovimentVisitorLogDto(MovimentVisitorLogDto dto)
        {
            // Any earlier UpdatedAt on dto is overwritten on every call, so the value before the
            // call is lost unless the caller saved it.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteMovimentVisitorLogDto(Guid id)
        {
            return GenericRepository.Delete<MovimentVisitorLogDto>(id);
        }

        // NGDispenserDto
        public List<NGDispenserDto> GetAllNGDispenserDto()
        {
            return GenericRepository.GetAll<NGDispenserDto>().ToList();
        }

        public NGDispenserDto GetNGDispenserDto(Guid id)
        {
            // The result is handed back with no copy made in this method.
            return GenericRepository.Get<NGDispenserDto>(id);
        }

        public bool AddNGDispenserDto(NGDispenserDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateNGDispenserDto(NGDispenserDto dto)
        {
            // The stamp is written even when nothing else on dto changed, so calling update alone
            // moves UpdatedAt forward.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteNGDispenserDto(Guid id)
        {
            return GenericRepository.Delete<NGDispenserDto>(id);
        }

        // NGReaderDto
        public List<NGReaderDto> GetAllNGReaderDto()
        {
            // Each call asks the repository again, and no result is cached between calls.
            return GenericRepository.GetAll<NGReaderDto>().ToList();
        }

        public NGReaderDto GetNGReaderDto(Guid id)
        {
            return GenericRepository.Get<NGReaderDto>(id);
        }

        public bool AddNGReaderDto(NGReaderDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateNGReaderDto(NGReaderDto dto)
        {
            // The order of steps matters. Stamping after Update would leave the stored row without
            // the new time while dto showed it.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteNGReaderDto(Guid id)
        {
            return GenericRepository.Delete<NGReaderDto>(id);
        }

        // NGRelayDto
        public List<NGRelayDto> GetAllNGRelayDto()
        {
            // The new list is built even when there are no rows, so the shape of the result
            // follows whatever GetAll yields in that case.
            return GenericRepository.GetAll<NGRelayDto>().ToList();
        }

        public NGRelayDto GetNGRelayDto(Guid id)
        {
            return GenericRepository.Get<NGRelayDto>(id);
        }

        public bool AddNGRelayDto(NGRelayDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateNGRelayDto(NGRelayDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteNGRelayDto(Guid id)
        {
            // The record type chosen here decides which set the id is looked up in, so a Guid from
            // another type goes to the wrong set.
            return GenericRepository.Delete<NGRelayDto>(id);
        }

        // PlateDto
        public List<PlateDto> GetAllPlateDto()
        {
            return GenericRepository.GetAll<PlateDto>().ToList();
        }

        public PlateDto GetPlateDto(Guid id)
        {
            return GenericRepository.Get<PlateDto>(id);
        }

        public bool AddPlateDto(PlateDto dto)
        {
            // A false result is the only failure signal this method gives. Any exception from
            // Insert is not caught here.
            return GenericRepository.Insert(dto);
        }

        public bool UpdatePlateDto(PlateDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeletePlateDto(Guid id)
        {
            return GenericRepository.Delete<PlateDto>(id);
        }

        // ReaderDto
        public List<ReaderDto> GetAllReaderDto()
        {
            return GenericRepository.GetAll<ReaderDto>().ToList();
        }

        public ReaderDto GetReaderDto(Guid id)
        {
            return GenericRepository.Get<ReaderDto>(id);
        }

        public bool AddReaderDto(ReaderDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateReaderDto(ReaderDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // As with the other types, the return value is Update's own bool, with nothing added
            // or hidden here.
            return GenericRepository.Update(dto);
        }

        public bool DeleteReaderDto(Guid id)
        {
            return GenericRepository.Delete<ReaderDto>(id);
        }

        // RegisterEntryControlDto
        public List<RegisterEntryControlDto> GetAllRegisterEntryControlDto()
        {
            // ToList copies the items into a new list, but the items themselves are whatever
            // objects the repository produced.
            return GenericRepository.GetAll<RegisterEntryControlDto>().ToList();
        }

        public RegisterEntryControlDto GetRegisterEntryControlDto(Guid id)
        {
            return GenericRepository.Get<RegisterEntryControlDto>(id);
        }

        public bool AddRegisterEntryControlDto(RegisterEntryControlDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRegisterEntryControlDto(RegisterEntryControlDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // The clock is read once per call, so two updates made close together can carry equal
            // stamps if the clock has not advanced.
            return GenericRepository.Update(dto);
        }

        public bool DeleteRegisterEntryControlDto(Guid id)
        {
            return GenericRepository.Delete<RegisterEntryControlDto>(id);
        }

        // RegisterEntryControlUserDto
        public List<RegisterEntryControlUserDto> GetAllRegisterEntryControlUserDto()
        {
            return GenericRepository.GetAll<RegisterEntryControlUserDto>().ToList();
        }

        public RegisterEntryControlUserDto GetRegisterEntryControlUserDto(Guid id)
        {
            return GenericRepository.Get<RegisterEntryControlUserDto>(id);
        }

        public bool AddRegisterEntryControlUserDto(RegisterEntryControlUserDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRegisterEntryControlUserDto(RegisterEntryControlUserDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // The object passed in is both changed and saved, so callers holding it elsewhere see
            // the new UpdatedAt straight away.
            return GenericRepository.Update(dto);
        }

        public bool DeleteRegisterEntryControlUserDto(Guid id)
        {
            return GenericRepository.Delete<RegisterEntryControlUserDto>(id);
        }

        // RelayDto
        public List<RelayDto> GetAllRelayDto()
        {
            return GenericRepository.GetAll<RelayDto>().ToList();
        }

        public RelayDto GetRelayDto(Guid id)
        {
            return GenericRepository.Get<RelayDto>(id);
        }

        public bool AddRelayDto(RelayDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRelayDto(RelayDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteRelayDto(Guid id)
        {
            return GenericRepository.Delete<RelayDto>(id);
        }

        // ReserveDto
        public List<ReserveDto> GetAllReserveDto()
        {
            // No ordering is asked for, unlike the sport class, sport team class and time zone
            // lists, which pass "name" and true.
            return GenericRepository.GetAll<ReserveDto>().ToList();
        }

        public ReserveDto GetReserveDto(Guid id)
        {
            return GenericRepository.Get<ReserveDto>(id);
        }

        public bool AddReserveDto(ReserveDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateReserveDto(ReserveDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // Update is called with dto itself, not a copy, so the repository gets the same object
            // the caller holds.
            return GenericRepository.Update(dto);
        }

        public bool DeleteReserveDto(Guid id)
        {
            return GenericRepository.Delete<ReserveDto>(id);
        }

        // RoomDto
        public List<RoomDto> GetAllRoomDto()
        {
            return GenericRepository.GetAll<RoomDto>().ToList();
        }

        public RoomDto GetRoomDto(Guid id)
        {
            return GenericRepository.Get<RoomDto>(id);
        }

        public bool AddRoomDto(RoomDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRoomDto(RoomDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteRoomDto(Guid id)
        {
            // Delete gets no timestamp step; only the update path writes UpdatedAt.
            return GenericRepository.Delete<RoomDto>(id);
        }

        // RoomPlaceDto
        public List<RoomPlaceDto> GetAllRoomPlaceDto()
        {
            return GenericRepository.GetAll<RoomPlaceDto>().ToList();
        }

        public RoomPlaceDto GetRoomPlaceDto(Guid id)
        {
            return GenericRepository.Get<RoomPlaceDto>(id);
        }

        public bool AddRoomPlaceDto(RoomPlaceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRoomPlaceDto(RoomPlaceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // A null dto would fail on the UpdatedAt assignment before the repository is reached.
            return GenericRepository.Update(dto);
        }

        public bool DeleteRoomPlaceDto(Guid id)
        {
            return GenericRepository.Delete<RoomPlaceDto>(id);
        }

        // SpaceDto
        public List<SpaceDto> GetAllSpaceDto()
        {
            return GenericRepository.GetAll<SpaceDto>().ToList();
        }

        public SpaceDto GetSpaceDto(Guid id)
        {
            return GenericRepository.Get<SpaceDto>(id);
        }

        public bool AddSpaceDto(SpaceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSpaceDto(SpaceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSpaceDto(Guid id)
        {
            // The id is the only input, and it is passed through without any check in this method.
            return GenericRepository.Delete<SpaceDto>(id);
        }

        // SpacePlaceDto
        public List<SpacePlaceDto> GetAllSpacePlaceDto()
        {
            return GenericRepository.GetAll<SpacePlaceDto>().ToList();
        }

        public SpacePlaceDto GetSpacePlaceDto(Guid id)
        {
            return GenericRepository.Get<SpacePlaceDto>(id);
        }

        public bool AddSpacePlaceDto(SpacePlaceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSpacePlaceDto(SpacePlaceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // Stamping happens on every call, whether or not the repository then accepts the
            // update.
            return GenericRepository.Update(dto);
        }

        public bool DeleteSpacePlaceDto(Guid id)
        {
            return GenericRepository.Delete<SpacePlaceDto>(id);
        }

        // RoomDeviceDto
        public List<RoomDeviceDto> GetAllRoomDeviceDto()
        {
            return GenericRepository.GetAll<RoomDeviceDto>().ToList();
        }

        public RoomDeviceDto GetRoomDeviceDto(Guid id)
        {
            return GenericRepository.Get<RoomDeviceDto>(id);
        }

        public bool AddRoomDeviceDto(RoomDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateRoomDeviceDto(RoomDeviceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // The same stamp-then-save steps as the other update methods, with the type inferred
            // from dto.
            return GenericRepository.Update(dto);
        }

        public bool DeleteRoomDeviceDto(Guid id)
        {
            return GenericRepository.Delete<RoomDeviceDto>(id);
        }

        // SpaceDeviceDto
        public List<SpaceDeviceDto> GetAllSpaceDeviceDto()
        {
            return GenericRepository.GetAll<SpaceDeviceDto>().ToList();
        }

        public SpaceDeviceDto GetSpaceDeviceDto(Guid id)
        {
            return GenericRepository.Get<SpaceDeviceDto>(id);
        }

        public bool AddSpaceDeviceDto(SpaceDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSpaceDeviceDto(SpaceDeviceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // If Update throws, dto already holds the new stamp and the exception passes to the
            // caller, since nothing is caught here.
            return GenericRepository.Update(dto);
        }

        public bool DeleteSpaceDeviceDto(Guid id)
        {
            return GenericRepository.Delete<SpaceDeviceDto>(id);
        }

        // SensorDto
        public List<SensorDto> GetAllSensorDto()
        {
            return GenericRepository.GetAll<SensorDto>().ToList();
        }

        public SensorDto GetSensorDto(Guid id)
        {
            return GenericRepository.Get<SensorDto>(id);
        }

        public bool AddSensorDto(SensorDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSensorDto(SensorDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // DateTime.Now is read for each update, and the add path has no matching stamp.
            return GenericRepository.Update(dto);
        }

        public bool DeleteSensorDto(Guid id)
        {
            return GenericRepository.Delete<SensorDto>(id);
        }

        // SportClassDto
        public List<SportClassDto> GetAllSportClassDto(bool onlyEnable = false)
        {
            // When onlyEnable is true the third argument is the literal "AND enable = 1", and when
            // it is false it is an empty string. "name" and true go through in both cases. For
            // example, GetAllSportClassDto() passes ("name", true, "") and
            // GetAllSportClassDto(true) passes ("name", true, "AND enable = 1"). The fragment is a
            // constant, and the caller only picks whether it is sent.
            return GenericRepository.GetAll<SportClassDto>("name", true, onlyEnable ? "AND enable = 1" : "").ToList();
        }

        public SportClassDto GetSportClassDto(Guid id)
        {
            // Single reads take no onlyEnable flag, so a record is returned by id whatever its
            // enable value.
            return GenericRepository.Get<SportClassDto>(id);
        }

        public bool AddSportClassDto(SportClassDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSportClassDto(SportClassDto dto)
        {
            // Updating does not touch the enable value, which is kept as whatever the caller set
            // on dto.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSportClassDto(Guid id)
        {
            // Delete ignores enable, so a disabled record is removed the same way as an enabled
            // one.
            return GenericRepository.Delete<SportClassDto>(id);
        }

        // VisitorSportClassDto
        public List<VisitorSportClassDto> GetAllVisitorSportClassDto()
        {
            // This list read has no onlyEnable option, unlike the sport class list it sits beside.
            return GenericRepository.GetAll<VisitorSportClassDto>().ToList();
        }

        public VisitorSportClassDto GetVisitorSportClassDto(Guid id)
        {
            return GenericRepository.Get<VisitorSportClassDto>(id);
        }

        public bool AddVisitorSportClassDto(VisitorSportClassDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorSportClassDto(VisitorSportClassDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // The stamp-then-save steps are the same as for every other type here.
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorSportClassDto(Guid id)
        {
            return GenericRepository.Delete<VisitorSportClassDto>(id);
        }

        // SportClassEntryDto
        public List<SportClassEntryDto> GetAllSportClassEntryDto()
        {
            // The full set is returned with no argument to narrow it.
            return GenericRepository.GetAll<SportClassEntryDto>().ToList();
        }

        public SportClassEntryDto GetSportClassEntryDto(Guid id)
        {
            return GenericRepository.Get<SportClassEntryDto>(id);
        }

        public bool AddSportClassEntryDto(SportClassEntryDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSportClassEntryDto(SportClassEntryDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSportClassEntryDto(Guid id)
        {
            return GenericRepository.Delete<SportClassEntryDto>(id);
        }

        // SportTeamClassDto
        public List<SportTeamClassDto> GetAllSportTeamClassDto(bool onlyEnable = false)
        {
            // This list has the same shape as the sport class list and the same "enable" text in
            // its fragment. GetAllSportTeamClassDto(true) passes ("name", true, "AND enable = 1").
            return GenericRepository.GetAll<SportTeamClassDto>("name", true, onlyEnable ? "AND enable = 1" : "").ToList();
        }

        public SportTeamClassDto GetSportTeamClassDto(Guid id)
        {
            return GenericRepository.Get<SportTeamClassDto>(id);
        }

        public bool AddSportTeamClassDto(SportTeamClassDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSportTeamClassDto(SportTeamClassDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // Records fetched through the filtered list are updated through this same path, and
            // the stamp is set before the save.
            return GenericRepository.Update(dto);
        }

        public bool DeleteSportTeamClassDto(Guid id)
        {
            return GenericRepository.Delete<SportTeamClassDto>(id);
        }

        // SportTeamClassSportClassDto
        public List<SportTeamClassSportClassDto> GetAllSportTeamClassSportClassDto()
        {
            // No ordering or filter argument is passed, so the result follows GetAll's default for
            // this type.
            return GenericRepository.GetAll<SportTeamClassSportClassDto>().ToList();
        }

        public SportTeamClassSportClassDto GetSportTeamClassSportClassDto(Guid id)
        {
            return GenericRepository.Get<SportTeamClassSportClassDto>(id);
        }

        public bool AddSportTeamClassSportClassDto(SportTeamClassSportClassDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateSportTeamClassSportClassDto(SportTeamClassSportClassDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteSportTeamClassSportClassDto(Guid id)
        {
            // The type argument names the set used by Delete, so the Guid must belong to a record
            // of this type.
            return GenericRepository.Delete<SportTeamClassSportClassDto>(id);
        }

        // TagDto
        public List<TagDto> GetAllTagDto()
        {
            return GenericRepository.GetAll<TagDto>().ToList();
        }

        public TagDto GetTagDto(Guid id)
        {
            return GenericRepository.Get<TagDto>(id);
        }

        public bool AddTagDto(TagDto dto)
        {
            // The record is inserted as given, with no stamp or default filled in.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTagDto(TagDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTagDto(Guid id)
        {
            return GenericRepository.Delete<TagDto>(id);
        }

        // TimeZoneDto
        public List<TimeZoneDto> GetAllTimeZoneDto(bool onlyEnable = false)
        {
            // Unlike the two sport lists, the filter here names active rather than enable. Anyone
            // copying this pattern to another type should check which flag that type uses.
            // GetAllTimeZoneDto(true) passes ("name", true, "AND active = 1"), and
            // GetAllTimeZoneDto() passes ("name", true, "").
            return GenericRepository.GetAll<TimeZoneDto>("name", true, onlyEnable ? "AND active = 1" : "").ToList();
        }

        public TimeZoneDto GetTimeZoneDto(Guid id)
        {
            return GenericRepository.Get<TimeZoneDto>(id);
        }

        public bool AddTimeZoneDto(TimeZoneDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTimeZoneDto(TimeZoneDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // The stamp is written before the save regardless of the active value on dto.
            return GenericRepository.Update(dto);
        }

        public bool DeleteTimeZoneDto(Guid id)
        {
            return GenericRepository.Delete<TimeZoneDto>(id);
        }

        // TimeZoneEmployeeScheduleDto
        public List<TimeZoneEmployeeScheduleDto> GetAllTimeZoneEmployeeScheduleDto()
        {
            // This schedule list passes no filter, so inactive entries are not removed from it
            // here.
            return GenericRepository.GetAll<TimeZoneEmployeeScheduleDto>().ToList();
        }

        public TimeZoneEmployeeScheduleDto GetTimeZoneEmployeeScheduleDto(Guid id)
        {
            return GenericRepository.Get<TimeZoneEmployeeScheduleDto>(id);
        }

        public bool AddTimeZoneEmployeeScheduleDto(TimeZoneEmployeeScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTimeZoneEmployeeScheduleDto(TimeZoneEmployeeScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            // The same update order applies: UpdatedAt first, then Update with the same object.
            return GenericRepository.Update(dto);
        }

        public bool DeleteTimeZoneEmployeeScheduleDto(Guid id)
        {
            return GenericRepository.Delete<TimeZoneEmployeeScheduleDto>(id);
        }

        // TimeZoneGroupScheduleDto
        public List<TimeZoneGroupScheduleDto> GetAllTimeZoneGroupScheduleDto()
        {
            // This read takes no filter, so everything GenericRepository.GetAll yields for this
            // type comes back in a new list.
            return GenericRepository.GetAll<TimeZoneGroupScheduleDto>().ToList();
        }
    }
}
