/*
 * Exposes create, read, update and delete calls for many device, door, gate, employee, group, LED
 * panel, plate and register record types. Each call forwards to a generic GenericRepository
 * method, keyed by a Guid id. Most regions repeat one shape: a list read, a read by id, an insert,
 * an update and a delete, each returning the repository's result unchanged, so success and failure
 * follow GenericRepository. Most updates first stamp UpdatedAt on the passed object with the local
 * clock. The EmployeeToDelete and EmployeeToReactivate updates do not, and the ManualOpenRegister
 * region offers only reads. No state is kept here between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using Dapper;
using DataLayer.Repositories;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region DeviceOpenTimeZoneDto
        /// <summary>
        /// ToList enumerates the sequence from GetAll right away and returns a new List, so the
        /// caller gets a finished snapshot it can sort or add to without touching the repository's
        /// sequence.
        /// </summary>
        public List<DeviceOpenTimeZoneDto> GetAllDeviceOpenTimeZoneDto()
        {
            return GenericRepository.GetAll<DeviceOpenTimeZoneDto>().ToList();
        }

        /// <summary>
        /// Reads one DeviceOpenTimeZoneDto by its Guid key. What comes back when no row has this id
        /// is whatever GenericRepository.Get yields, so callers should not assume a non-null
        /// object.
        /// </summary>
        public DeviceOpenTimeZoneDto GetDeviceOpenTimeZoneDto(Guid id)
        {
            return GenericRepository.Get<DeviceOpenTimeZoneDto>(id);
        }

        /// <summary>
        /// Inserts the object exactly as supplied. Unlike the update path, nothing is stamped here,
        /// so any key or audit values the row needs must already be set by the caller.
        /// </summary>
        public Boolean AddDeviceOpenTimeZoneDto(DeviceOpenTimeZoneDto dto)
        {
            return GenericRepository.Insert<DeviceOpenTimeZoneDto>(dto);
        }

        public Boolean UpdateDeviceOpenTimeZoneDto(DeviceOpenTimeZoneDto dto)
        {
            // Stamps the caller's own object with the current local time before the write, so the
            // stored UpdatedAt reflects this save. The object keeps the new value even if Update
            // then returns false.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DeviceOpenTimeZoneDto>(dto);
        }

        /// <summary>
        /// Deletes by id alone, without reading the row first. The Boolean comes straight from
        /// GenericRepository.Delete, so the result for an unknown id is decided there.
        /// </summary>
        public Boolean DeleteDeviceOpenTimeZoneDto(Guid id)
        {
            return GenericRepository.Delete<DeviceOpenTimeZoneDto>(id);
        }
        #endregion
        #region DeviceRaspberryDto
        /// <summary>
        /// Every item GetAll yields is held in memory at once in the new List, since ToList reads
        /// the whole sequence before returning.
        /// </summary>
        public List<DeviceRaspberryDto> GetAllDeviceRaspberryDto()
        {
            return GenericRepository.GetAll<DeviceRaspberryDto>().ToList();
        }

        /// <summary>
        /// Lookup by Guid only; no other filter or check is applied in this class.
        /// </summary>
        public DeviceRaspberryDto GetDeviceRaspberryDto(Guid id)
        {
            return GenericRepository.Get<DeviceRaspberryDto>(id);
        }

        /// <summary>
        /// Returns the repository's insert result directly. Nothing here looks for an existing row
        /// with the same id, so duplicate handling is left to GenericRepository.Insert.
        /// </summary>
        public Boolean AddDeviceRaspberryDto(DeviceRaspberryDto dto)
        {
            return GenericRepository.Insert<DeviceRaspberryDto>(dto);
        }

        public Boolean UpdateDeviceRaspberryDto(DeviceRaspberryDto dto)
        {
            // DateTime.Now has Kind Local, so the stamp depends on the host's time zone setting.
            // Switching this one line to UTC would make it differ from the other update methods
            // here, which also use the local clock.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DeviceRaspberryDto>(dto);
        }

        /// <summary>
        /// Result is passed through unchanged from GenericRepository.Delete.
        /// </summary>
        public Boolean DeleteDeviceRaspberryDto(Guid id)
        {
            return GenericRepository.Delete<DeviceRaspberryDto>(id);
        }
        #endregion
        #region DeviceScheduleDto
        /// <summary>
        /// Builds a fresh List on every call, so changes a caller makes to one result never show up
        /// in a later one.
        /// </summary>
        public List<DeviceScheduleDto> GetAllDeviceScheduleDto()
        {
            return GenericRepository.GetAll<DeviceScheduleDto>().ToList();
        }

        public DeviceScheduleDto GetDeviceScheduleDto(Guid id)
        {
            return GenericRepository.Get<DeviceScheduleDto>(id);
        }

        /// <summary>
        /// The dto is passed through untouched; compare the update just below, which sets UpdatedAt
        /// first.
        /// </summary>
        public Boolean AddDeviceScheduleDto(DeviceScheduleDto dto)
        {
            return GenericRepository.Insert<DeviceScheduleDto>(dto);
        }

        public Boolean UpdateDeviceScheduleDto(DeviceScheduleDto dto)
        {
            // The stamp must be set before Update is called. Assigning it after the call would
            // only change the in-memory object, not what this call saved.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DeviceScheduleDto>(dto);
        }

        /// <summary>
        /// Takes only the id, so callers need not fetch the DeviceScheduleDto before deleting it.
        /// </summary>
        public Boolean DeleteDeviceScheduleDto(Guid id)
        {
            return GenericRepository.Delete<DeviceScheduleDto>(id);
        }
        #endregion
        #region DeviceSynchronizationDto
        /// <summary>
        /// Enumerable.ToList throws ArgumentNullException if GetAll hands back null instead of an
        /// empty sequence, so this method never returns null itself.
        /// </summary>
        public List<DeviceSynchronizationDto> GetAllDeviceSynchronizationDto()
        {
            return GenericRepository.GetAll<DeviceSynchronizationDto>().ToList();
        }

        /// <summary>
        /// Single read by key, forwarded with no caching or checks in this class.
        /// </summary>
        public DeviceSynchronizationDto GetDeviceSynchronizationDto(Guid id)
        {
            return GenericRepository.Get<DeviceSynchronizationDto>(id);
        }

        public Boolean AddDeviceSynchronizationDto(DeviceSynchronizationDto dto)
        {
            return GenericRepository.Insert<DeviceSynchronizationDto>(dto);
        }

        public Boolean UpdateDeviceSynchronizationDto(DeviceSynchronizationDto dto)
        {
            // The clock is read once per call, on this line, and written to the object the caller
            // passed in.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DeviceSynchronizationDto>(dto);
        }

        /// <summary>
        /// Delete by Guid; the returned flag is the repository's own.
        /// </summary>
        public Boolean DeleteDeviceSynchronizationDto(Guid id)
        {
            return GenericRepository.Delete<DeviceSynchronizationDto>(id);
        }
        #endregion
        #region DeviceTicketDto
        /// <summary>
        /// Read-all for DeviceTicketDto, copied into a new List by ToList.
        /// </summary>
        public List<DeviceTicketDto> GetAllDeviceTicketDto()
        {
            return GenericRepository.GetAll<DeviceTicketDto>().ToList();
        }

        public DeviceTicketDto GetDeviceTicketDto(Guid id)
        {
            return GenericRepository.Get<DeviceTicketDto>(id);
        }

        /// <summary>
        /// The object reaches GenericRepository.Insert exactly as the caller built it.
        /// </summary>
        public Boolean AddDeviceTicketDto(DeviceTicketDto dto)
        {
            return GenericRepository.Insert<DeviceTicketDto>(dto);
        }

        public Boolean UpdateDeviceTicketDto(DeviceTicketDto dto)
        {
            // Every update of a DeviceTicketDto moves its UpdatedAt to now, even when no other
            // field differs from the stored row.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DeviceTicketDto>(dto);
        }

        public Boolean DeleteDeviceTicketDto(Guid id)
        {
            return GenericRepository.Delete<DeviceTicketDto>(id);
        }
        #endregion
        #region DeviceTimeZoneDto
        /// <summary>
        /// Same list-read pattern: the repository sequence is materialised here, not by the caller.
        /// </summary>
        public List<DeviceTimeZoneDto> GetAllDeviceTimeZoneDto()
        {
            return GenericRepository.GetAll<DeviceTimeZoneDto>().ToList();
        }

        public DeviceTimeZoneDto GetDeviceTimeZoneDto(Guid id)
        {
            return GenericRepository.Get<DeviceTimeZoneDto>(id);
        }

        /// <summary>
        /// Insert result is returned unchanged; no validation of the time zone fields happens in
        /// this method.
        /// </summary>
        public Boolean AddDeviceTimeZoneDto(DeviceTimeZoneDto dto)
        {
            return GenericRepository.Insert<DeviceTimeZoneDto>(dto);
        }

        public Boolean UpdateDeviceTimeZoneDto(DeviceTimeZoneDto dto)
        {
            // Local-time stamp, taken the same way as in the other timestamped updates of this
            // class.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DeviceTimeZoneDto>(dto);
        }

        public Boolean DeleteDeviceTimeZoneDto(Guid id)
        {
            return GenericRepository.Delete<DeviceTimeZoneDto>(id);
        }
        #endregion
        #region DiscountResumeDto
        /// <summary>
        /// DiscountResumeDto is handled with the same five repository calls as the device and door
        /// types around it.
        /// </summary>
        public List<DiscountResumeDto> GetAllDiscountResumeDto()
        {
            return GenericRepository.GetAll<DiscountResumeDto>().ToList();
        }

        public DiscountResumeDto GetDiscountResumeDto(Guid id)
        {
            return GenericRepository.Get<DiscountResumeDto>(id);
        }

        /// <summary>
        /// No fields are set before the insert, so the caller controls every stored value.
        /// </summary>
        public Boolean AddDiscountResumeDto(DiscountResumeDto dto)
        {
            return GenericRepository.Insert<DiscountResumeDto>(dto);
        }

        public Boolean UpdateDiscountResumeDto(DiscountResumeDto dto)
        {
            // Because the stamp is written to the passed object, a caller reusing that object
            // after the call sees the new UpdatedAt.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DiscountResumeDto>(dto);
        }

        public Boolean DeleteDiscountResumeDto(Guid id)
        {
            return GenericRepository.Delete<DiscountResumeDto>(id);
        }
        #endregion
        #region DoorDto
        /// <summary>
        /// Door records go through the same generic read-all; the other door-related types each
        /// have their own region below.
        /// </summary>
        public List<DoorDto> GetAllDoorDto()
        {
            return GenericRepository.GetAll<DoorDto>().ToList();
        }

        public DoorDto GetDoorDto(Guid id)
        {
            return GenericRepository.Get<DoorDto>(id);
        }

        public Boolean AddDoorDto(DoorDto dto)
        {
            // Insert forwards the DoorDto as given and returns the repository's flag.
            return GenericRepository.Insert<DoorDto>(dto);
        }

        public Boolean UpdateDoorDto(DoorDto dto)
        {
            // Stamp first, then update, as in the other update methods.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DoorDto>(dto);
        }

        /// <summary>
        /// This method itself issues only the DoorDto delete. Any effect on rows of other types
        /// would come from the repository or the store.
        /// </summary>
        public Boolean DeleteDoorDto(Guid id)
        {
            return GenericRepository.Delete<DoorDto>(id);
        }
        #endregion
        #region DoorSoundDto
        /// <summary>
        /// Read-all for DoorSoundDto, returned as a new List.
        /// </summary>
        public List<DoorSoundDto> GetAllDoorSoundDto()
        {
            return GenericRepository.GetAll<DoorSoundDto>().ToList();
        }

        public DoorSoundDto GetDoorSoundDto(Guid id)
        {
            return GenericRepository.Get<DoorSoundDto>(id);
        }

        public Boolean AddDoorSoundDto(DoorSoundDto dto)
        {
            return GenericRepository.Insert<DoorSoundDto>(dto);
        }

        public Boolean UpdateDoorSoundDto(DoorSoundDto dto)
        {
            // UpdatedAt is overwritten with the local time regardless of any value the caller
            // placed there.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DoorSoundDto>(dto);
        }

        public Boolean DeleteDoorSoundDto(Guid id)
        {
            return GenericRepository.Delete<DoorSoundDto>(id);
        }
        #endregion
        #region DoorTypeDto
        /// <summary>
        /// Read-all for DoorTypeDto, materialised with ToList.
        /// </summary>
        public List<DoorTypeDto> GetAllDoorTypeDto()
        {
            return GenericRepository.GetAll<DoorTypeDto>().ToList();
        }

        public DoorTypeDto GetDoorTypeDto(Guid id)
        {
            return GenericRepository.Get<DoorTypeDto>(id);
        }

        public Boolean AddDoorTypeDto(DoorTypeDto dto)
        {
            return GenericRepository.Insert<DoorTypeDto>(dto);
        }

        public Boolean UpdateDoorTypeDto(DoorTypeDto dto)
        {
            // Same overwrite of UpdatedAt as above; a caller-supplied value is discarded.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<DoorTypeDto>(dto);
        }

        public Boolean DeleteDoorTypeDto(Guid id)
        {
            return GenericRepository.Delete<DoorTypeDto>(id);
        }
        #endregion
        #region EmployeeDependencyDto
        /// <summary>
        /// Read-all for EmployeeDependencyDto, one new List per call.
        /// </summary>
        public List<EmployeeDependencyDto> GetAllEmployeeDependencyDto()
        {
            return GenericRepository.GetAll<EmployeeDependencyDto>().ToList();
        }

        public EmployeeDependencyDto GetEmployeeDependencyDto(Guid id)
        {
            return GenericRepository.Get<EmployeeDependencyDto>(id);
        }

        public Boolean AddEmployeeDependencyDto(EmployeeDependencyDto dto)
        {
            return GenericRepository.Insert<EmployeeDependencyDto>(dto);
        }

        public Boolean UpdateEmployeeDependencyDto(EmployeeDependencyDto dto)
        {
            // Local-clock stamp before forwarding to GenericRepository.Update.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<EmployeeDependencyDto>(dto);
        }

        public Boolean DeleteEmployeeDependencyDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeDependencyDto>(id);
        }
        #endregion
        #region EmployeeDoorDto
        /// <summary>
        /// Read-all for EmployeeDoorDto, materialised at once.
        /// </summary>
        public List<EmployeeDoorDto> GetAllEmployeeDoorDto()
        {
            return GenericRepository.GetAll<EmployeeDoorDto>().ToList();
        }

        public EmployeeDoorDto GetEmployeeDoorDto(Guid id)
        {
            return GenericRepository.Get<EmployeeDoorDto>(id);
        }

        public Boolean AddEmployeeDoorDto(EmployeeDoorDto dto)
        {
            return GenericRepository.Insert<EmployeeDoorDto>(dto);
        }

        public Boolean UpdateEmployeeDoorDto(EmployeeDoorDto dto)
        {
            // Stamped before the write so the saved row carries this call's time.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<EmployeeDoorDto>(dto);
        }

        public Boolean DeleteEmployeeDoorDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeDoorDto>(id);
        }
        #endregion
        #region EmployeeQRCodeDto
        /// <summary>
        /// Read-all for EmployeeQRCodeDto, copied into a new List.
        /// </summary>
        public List<EmployeeQRCodeDto> GetAllEmployeeQRCodeDto()
        {
            return GenericRepository.GetAll<EmployeeQRCodeDto>().ToList();
        }

        public EmployeeQRCodeDto GetEmployeeQRCodeDto(Guid id)
        {
            return GenericRepository.Get<EmployeeQRCodeDto>(id);
        }

        public Boolean AddEmployeeQRCodeDto(EmployeeQRCodeDto dto)
        {
            return GenericRepository.Insert<EmployeeQRCodeDto>(dto);
        }

        public Boolean UpdateEmployeeQRCodeDto(EmployeeQRCodeDto dto)
        {
            // Local-time stamp written onto the caller's object before the update.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<EmployeeQRCodeDto>(dto);
        }

        public Boolean DeleteEmployeeQRCodeDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeQRCodeDto>(id);
        }
        #endregion
        #region EmployeeToDeleteDto
        /// <summary>
        /// Read-all for EmployeeToDeleteDto, materialised with ToList like every list read here.
        /// </summary>
        public List<EmployeeToDeleteDto> GetAllEmployeeToDeleteDto()
        {
            return GenericRepository.GetAll<EmployeeToDeleteDto>().ToList();
        }

        public EmployeeToDeleteDto GetEmployeeToDeleteDto(Guid id)
        {
            return GenericRepository.Get<EmployeeToDeleteDto>(id);
        }

        public Boolean AddEmployeeToDeleteDto(EmployeeToDeleteDto dto)
        {
            return GenericRepository.Insert<EmployeeToDeleteDto>(dto);
        }

        public Boolean UpdateEmployeeToDeleteDto(EmployeeToDeleteDto dto)
        {
            // UpdatedAt is not touched here, unlike most update methods in this class. The object
            // is forwarded exactly as passed, so any timestamp it holds is whatever the caller
            // set.
            return GenericRepository.Update<EmployeeToDeleteDto>(dto);
        }

        public Boolean DeleteEmployeeToDeleteDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeToDeleteDto>(id);
        }
        #endregion
        #region EmployeeToReactivateDto
        public List<EmployeeToReactivateDto> GetAllEmployeeToReactivateDto()
        {
            return GenericRepository.GetAll<EmployeeToReactivateDto>().ToList();
        }

        public EmployeeToReactivateDto GetEmployeeToReactivateDto(Guid id)
        {
            return GenericRepository.Get<EmployeeToReactivateDto>(id);
        }

        public Boolean AddEmployeeToReactivateDto(EmployeeToReactivateDto dto)
        {
            return GenericRepository.Insert<EmployeeToReactivateDto>(dto);
        }

        public Boolean UpdateEmployeeToReactivateDto(EmployeeToReactivateDto dto)
        {
            // As with EmployeeToDeleteDto, this update leaves UpdatedAt alone and forwards the
            // object unchanged.
            return GenericRepository.Update<EmployeeToReactivateDto>(dto);
        }

        public Boolean DeleteEmployeeToReactivateDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeToReactivateDto>(id);
        }
        #endregion
        #region FactoryPlateCorrectedDto
        /// <summary>
        /// Read-all for FactoryPlateCorrectedDto, materialised here.
        /// </summary>
        public List<FactoryPlateCorrectedDto> GetAllFactoryPlateCorrectedDto()
        {
            return GenericRepository.GetAll<FactoryPlateCorrectedDto>().ToList();
        }

        public FactoryPlateCorrectedDto GetFactoryPlateCorrectedDto(Guid id)
        {
            return GenericRepository.Get<FactoryPlateCorrectedDto>(id);
        }

        public Boolean AddFactoryPlateCorrectedDto(FactoryPlateCorrectedDto dto)
        {
            return GenericRepository.Insert<FactoryPlateCorrectedDto>(dto);
        }

        public Boolean UpdateFactoryPlateCorrectedDto(FactoryPlateCorrectedDto dto)
        {
            // Local-clock stamp before the update, as in the other plate regions.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<FactoryPlateCorrectedDto>(dto);
        }

        public Boolean DeleteFactoryPlateCorrectedDto(Guid id)
        {
            return GenericRepository.Delete<FactoryPlateCorrectedDto>(id);
        }
        #endregion
        #region FactoryPlatePairDto
        /// <summary>
        /// Read-all for FactoryPlatePairDto, a new List each call.
        /// </summary>
        public List<FactoryPlatePairDto> GetAllFactoryPlatePairDto()
        {
            return GenericRepository.GetAll<FactoryPlatePairDto>().ToList();
        }

        public FactoryPlatePairDto GetFactoryPlatePairDto(Guid id)
        {
            return GenericRepository.Get<FactoryPlatePairDto>(id);
        }

        public Boolean AddFactoryPlatePairDto(FactoryPlatePairDto dto)
        {
            return GenericRepository.Insert<FactoryPlatePairDto>(dto);
        }

        public Boolean UpdateFactoryPlatePairDto(FactoryPlatePairDto dto)
        {
            // Stamp written to the passed object before forwarding.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<FactoryPlatePairDto>(dto);
        }

        public Boolean DeleteFactoryPlatePairDto(Guid id)
        {
            return GenericRepository.Delete<FactoryPlatePairDto>(id);
        }
        #endregion
        #region FactoryRegisterVehicleDto
        /// <summary>
        /// Read-all for FactoryRegisterVehicleDto, materialised at once.
        /// </summary>
        public List<FactoryRegisterVehicleDto> GetAllFactoryRegisterVehicleDto()
        {
            return GenericRepository.GetAll<FactoryRegisterVehicleDto>().ToList();
        }

        public FactoryRegisterVehicleDto GetFactoryRegisterVehicleDto(Guid id)
        {
            return GenericRepository.Get<FactoryRegisterVehicleDto>(id);
        }

        public Boolean AddFactoryRegisterVehicleDto(FactoryRegisterVehicleDto dto)
        {
            return GenericRepository.Insert<FactoryRegisterVehicleDto>(dto);
        }

        public Boolean UpdateFactoryRegisterVehicleDto(FactoryRegisterVehicleDto dto)
        {
            // UpdatedAt set to the local time, then the object is forwarded.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<FactoryRegisterVehicleDto>(dto);
        }

        public Boolean DeleteFactoryRegisterVehicleDto(Guid id)
        {
            return GenericRepository.Delete<FactoryRegisterVehicleDto>(id);
        }
        #endregion
        #region GateDto
        /// <summary>
        /// Read-all for GateDto; gate readers have their own region below.
        /// </summary>
        public List<GateDto> GetAllGateDto()
        {
            return GenericRepository.GetAll<GateDto>().ToList();
        }

        public GateDto GetGateDto(Guid id)
        {
            return GenericRepository.Get<GateDto>(id);
        }

        public Boolean AddGateDto(GateDto dto)
        {
            return GenericRepository.Insert<GateDto>(dto);
        }

        public Boolean UpdateGateDto(GateDto dto)
        {
            // Stamp first so the stored gate row records this save time.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<GateDto>(dto);
        }

        public Boolean DeleteGateDto(Guid id)
        {
            return GenericRepository.Delete<GateDto>(id);
        }
        #endregion
        #region GateReaderDto
        /// <summary>
        /// Read-all for GateReaderDto, copied into a new List.
        /// </summary>
        public List<GateReaderDto> GetAllGateReaderDto()
        {
            return GenericRepository.GetAll<GateReaderDto>().ToList();
        }

        public GateReaderDto GetGateReaderDto(Guid id)
        {
            return GenericRepository.Get<GateReaderDto>(id);
        }

        public Boolean AddGateReaderDto(GateReaderDto dto)
        {
            return GenericRepository.Insert<GateReaderDto>(dto);
        }

        public Boolean UpdateGateReaderDto(GateReaderDto dto)
        {
            // Local-time stamp before GenericRepository.Update.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<GateReaderDto>(dto);
        }

        public Boolean DeleteGateReaderDto(Guid id)
        {
            return GenericRepository.Delete<GateReaderDto>(id);
        }
        #endregion
        #region GroupEmployeeDto
        /// <summary>
        /// Read-all for GroupEmployeeDto, materialised with ToList.
        /// </summary>
        public List<GroupEmployeeDto> GetAllGroupEmployeeDto()
        {
            return GenericRepository.GetAll<GroupEmployeeDto>().ToList();
        }

        public GroupEmployeeDto GetGroupEmployeeDto(Guid id)
        {
            return GenericRepository.Get<GroupEmployeeDto>(id);
        }

        public Boolean AddGroupEmployeeDto(GroupEmployeeDto dto)
        {
            return GenericRepository.Insert<GroupEmployeeDto>(dto);
        }

        public Boolean UpdateGroupEmployeeDto(GroupEmployeeDto dto)
        {
            // Stamp written onto the caller's object ahead of the update.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<GroupEmployeeDto>(dto);
        }

        public Boolean DeleteGroupEmployeeDto(Guid id)
        {
            return GenericRepository.Delete<GroupEmployeeDto>(id);
        }
        #endregion
        #region GroupVisitorDto
        /// <summary>
        /// Read-all for GroupVisitorDto, a fresh List per call.
        /// </summary>
        public List<GroupVisitorDto> GetAllGroupVisitorDto()
        {
            return GenericRepository.GetAll<GroupVisitorDto>().ToList();
        }

        public GroupVisitorDto GetGroupVisitorDto(Guid id)
        {
            return GenericRepository.Get<GroupVisitorDto>(id);
        }

        public Boolean AddGroupVisitorDto(GroupVisitorDto dto)
        {
            return GenericRepository.Insert<GroupVisitorDto>(dto);
        }

        public Boolean UpdateGroupVisitorDto(GroupVisitorDto dto)
        {
            // Local-clock UpdatedAt before forwarding.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<GroupVisitorDto>(dto);
        }

        public Boolean DeleteGroupVisitorDto(Guid id)
        {
            return GenericRepository.Delete<GroupVisitorDto>(id);
        }
        #endregion
        #region GroupAccessScheduleDto
        /// <summary>
        /// Read-all for GroupAccessScheduleDto, materialised here.
        /// </summary>
        public List<GroupAccessScheduleDto> GetAllGroupAccessScheduleDto()
        {
            return GenericRepository.GetAll<GroupAccessScheduleDto>().ToList();
        }

        public GroupAccessScheduleDto GetGroupAccessScheduleDto(Guid id)
        {
            return GenericRepository.Get<GroupAccessScheduleDto>(id);
        }

        public Boolean AddGroupAccessScheduleDto(GroupAccessScheduleDto dto)
        {
            return GenericRepository.Insert<GroupAccessScheduleDto>(dto);
        }

        public Boolean UpdateGroupAccessScheduleDto(GroupAccessScheduleDto dto)
        {
            // Stamped with DateTime.Now, so the value follows the host's time zone.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<GroupAccessScheduleDto>(dto);
        }

        public Boolean DeleteGroupAccessScheduleDto(Guid id)
        {
            return GenericRepository.Delete<GroupAccessScheduleDto>(id);
        }
        #endregion
        #region LedPanelMessageDto
        /// <summary>
        /// Read-all for LedPanelMessageDto; message types are kept in the next region.
        /// </summary>
        public List<LedPanelMessageDto> GetAllLedPanelMessageDto()
        {
            return GenericRepository.GetAll<LedPanelMessageDto>().ToList();
        }

        public LedPanelMessageDto GetLedPanelMessageDto(Guid id)
        {
            return GenericRepository.Get<LedPanelMessageDto>(id);
        }

        public Boolean AddLedPanelMessageDto(LedPanelMessageDto dto)
        {
            return GenericRepository.Insert<LedPanelMessageDto>(dto);
        }

        public Boolean UpdateLedPanelMessageDto(LedPanelMessageDto dto)
        {
            // UpdatedAt overwritten with the local time before the update.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<LedPanelMessageDto>(dto);
        }

        public Boolean DeleteLedPanelMessageDto(Guid id)
        {
            return GenericRepository.Delete<LedPanelMessageDto>(id);
        }
        #endregion
        #region LedPanelMessageTypeDto
        /// <summary>
        /// Read-all for LedPanelMessageTypeDto, returned as a new List.
        /// </summary>
        public List<LedPanelMessageTypeDto> GetAllLedPanelMessageTypeDto()
        {
            return GenericRepository.GetAll<LedPanelMessageTypeDto>().ToList();
        }

        public LedPanelMessageTypeDto GetLedPanelMessageTypeDto(Guid id)
        {
            return GenericRepository.Get<LedPanelMessageTypeDto>(id);
        }

        public Boolean AddLedPanelMessageTypeDto(LedPanelMessageTypeDto dto)
        {
            return GenericRepository.Insert<LedPanelMessageTypeDto>(dto);
        }

        public Boolean UpdateLedPanelMessageTypeDto(LedPanelMessageTypeDto dto)
        {
            // Same local-time stamp as the message region above.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<LedPanelMessageTypeDto>(dto);
        }

        public Boolean DeleteLedPanelMessageTypeDto(Guid id)
        {
            return GenericRepository.Delete<LedPanelMessageTypeDto>(id);
        }
        #endregion
        #region LprInfoReceivedDto
        /// <summary>
        /// Read-all for LprInfoReceivedDto, materialised at once with ToList.
        /// </summary>
        public List<LprInfoReceivedDto> GetAllLprInfoReceivedDto()
        {
            return GenericRepository.GetAll<LprInfoReceivedDto>().ToList();
        }

        public LprInfoReceivedDto GetLprInfoReceivedDto(Guid id)
        {
            return GenericRepository.Get<LprInfoReceivedDto>(id);
        }

        public Boolean AddLprInfoReceivedDto(LprInfoReceivedDto dto)
        {
            return GenericRepository.Insert<LprInfoReceivedDto>(dto);
        }

        public Boolean UpdateLprInfoReceivedDto(LprInfoReceivedDto dto)
        {
            // Stamp applied to the passed object before the repository write.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update<LprInfoReceivedDto>(dto);
        }

        public Boolean DeleteLprInfoReceivedDto(Guid id)
        {
            return GenericRepository.Delete<LprInfoReceivedDto>(id);
        }
        #endregion
        #region ManualOpenRegisterDto
        /// <summary>
        /// This region exposes only the two reads, so ManualOpenRegisterDto rows cannot be added,
        /// changed or removed through methods in this region.
        /// </summary>
        public List<ManualOpenRegisterDto> GetAllManualOpenRegisterDto()
        {
            return GenericRepository.GetAll<ManualOpenRegisterDto>().ToList();
        }

        /// <summary>
        /// Read by id, passed straight to GenericRepository.Get like the other single-row reads.
        /// </summary>
        public ManualOpenRegisterDto GetManualOpenRegisterDto(Guid id)
        {
            return GenericRepository.Get<ManualOpenRegisterDto>(id);
        }

        #endregion
    }
}
