/*
 * Exposes create, read, update and delete calls for schedule, trailer, vehicle, visitor and
 * related record types, each forwarding to the shared GenericRepository with the record type as
 * the generic argument. Reads return either one record looked up by Guid or a whole list built
 * with ToList. Most update calls stamp the record's UpdatedAt with the local clock before handing
 * it to the repository, while inserts and deletes pass through untouched. Only the vacation-type
 * and visitor listings pass extra arguments that shape the GetAll query. Every bool result is the
 * repository's own, returned unchanged.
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
        /// <summary>
        /// Looks up one schedule-group record by its Guid key. Nothing here checks the result, so
        /// an unknown id yields whatever Get returns for it.
        /// </summary>
        public TimeZoneGroupScheduleDto GetTimeZoneGroupScheduleDto(Guid id)
        {
            return GenericRepository.Get<TimeZoneGroupScheduleDto>(id);
        }

        /// <summary>
        /// Inserts the record as given. This layer assigns no key or timestamp, so the caller must
        /// fill in whatever the repository needs before calling.
        /// </summary>
        public bool AddTimeZoneGroupScheduleDto(TimeZoneGroupScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Stamps the modification time and then saves. The stamp comes first so the repository
        /// writes the new value together with the rest of the record.
        /// </summary>
        public bool UpdateTimeZoneGroupScheduleDto(TimeZoneGroupScheduleDto dto)
        {
            // DateTime.Now is local machine time, not UTC, and it overwrites any UpdatedAt the
            // caller set; a call made at 14:05 local stores 14:05 whatever the dto held before. A
            // null dto throws NullReferenceException here, before the repository is reached.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Deletes by Guid alone. The generic argument tells the repository which record type the
        /// id belongs to, so the same Guid under another type argument addresses a different kind
        /// of record.
        /// </summary>
        public bool DeleteTimeZoneGroupScheduleDto(Guid id)
        {
            return GenericRepository.Delete<TimeZoneGroupScheduleDto>(id);
        }
        public List<TimeZoneVisitorScheduleDto> GetAllTimeZoneVisitorScheduleDto()
        {
            // No filter or ordering argument is passed. ToList enumerates the repository result at
            // once and returns a new List the caller can change without affecting the source.
            return GenericRepository.GetAll<TimeZoneVisitorScheduleDto>().ToList();
        }


        /// <summary>
        /// Single-record lookup by Guid, following the same pattern as the group schedule lookup
        /// above.
        /// </summary>
        public TimeZoneVisitorScheduleDto GetTimeZoneVisitorScheduleDto(Guid id)
        {
            return GenericRepository.Get<TimeZoneVisitorScheduleDto>(id);
        }

        public bool AddTimeZoneVisitorScheduleDto(TimeZoneVisitorScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTimeZoneVisitorScheduleDto(TimeZoneVisitorScheduleDto dto)
        {
            // The stamp is assigned on the passed object before the save, so the repository sees
            // the fresh local time rather than the caller's value.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// The type argument picks the visitor schedule type, and the id alone identifies the
        /// record within it.
        /// </summary>
        public bool DeleteTimeZoneVisitorScheduleDto(Guid id)
        {
            return GenericRepository.Delete<TimeZoneVisitorScheduleDto>(id);
        }
        public List<TimeZoneScheduleDto> GetAllTimeZoneScheduleDto()
        {
            // Returns every zone schedule, unfiltered, as a new List.
            return GenericRepository.GetAll<TimeZoneScheduleDto>().ToList();
        }


        public TimeZoneScheduleDto GetTimeZoneScheduleDto(Guid id)
        {
            return GenericRepository.Get<TimeZoneScheduleDto>(id);
        }

        public bool AddTimeZoneScheduleDto(TimeZoneScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTimeZoneScheduleDto(TimeZoneScheduleDto dto)
        {
            // Overwrites UpdatedAt with local time before saving; the same stamp-then-save order
            // holds for every stamped update below.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTimeZoneScheduleDto(Guid id)
        {
            // Removes the zone schedule whose Guid matches; the result is the repository's bool,
            // unchanged.
            return GenericRepository.Delete<TimeZoneScheduleDto>(id);
        }
        public List<TrailerDto> GetAllTrailerDto()
        {
            // Every trailer record is returned, with no active or ordering filter applied at this
            // layer.
            return GenericRepository.GetAll<TrailerDto>().ToList();
        }


        public TrailerDto GetTrailerDto(Guid id)
        {
            return GenericRepository.Get<TrailerDto>(id);
        }

        public bool AddTrailerDto(TrailerDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateTrailerDto(TrailerDto dto)
        {
            // Trailer saves carry a fresh local-time UpdatedAt, replacing whatever the caller
            // supplied.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteTrailerDto(Guid id)
        {
            // Deletes the trailer by key only; any related vehicle-trailer records are left to
            // whatever the repository or storage does.
            return GenericRepository.Delete<TrailerDto>(id);
        }
        public List<UserPasswordRequestChangeDto> GetAllUserPasswordRequestChangeDto()
        {
            // Password change requests come back all at once, without filtering by state or age.
            return GenericRepository.GetAll<UserPasswordRequestChangeDto>().ToList();
        }


        public UserPasswordRequestChangeDto GetUserPasswordRequestChangeDto(Guid id)
        {
            return GenericRepository.Get<UserPasswordRequestChangeDto>(id);
        }

        public bool AddUserPasswordRequestChangeDto(UserPasswordRequestChangeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserPasswordRequestChangeDto(UserPasswordRequestChangeDto dto)
        {
            // The stamp is set before the save, so the stored change request shows when it was
            // last modified.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserPasswordRequestChangeDto(Guid id)
        {
            // Deletes one change request by Guid through the generic delete.
            return GenericRepository.Delete<UserPasswordRequestChangeDto>(id);
        }
        public List<VacationTypeDto> GetAllVacationTypeDto()
        {
            // Unlike most listings, this passes the literal "vacationsDescription" to GetAll. The
            // literal reaches the repository unchecked, so it must stay in step with whatever
            // GetAll matches it against.
            return GenericRepository.GetAll<VacationTypeDto>("vacationsDescription").ToList();
        }


        public VacationTypeDto GetVacationTypeDto(Guid id)
        {
            return GenericRepository.Get<VacationTypeDto>(id);
        }

        public bool AddVacationTypeDto(VacationTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Unlike its neighbours, this update leaves UpdatedAt untouched, so a saved vacation type
        /// keeps whatever stamp the caller supplied.
        /// </summary>
        public bool UpdateVacationTypeDto(VacationTypeDto dto)
        {

            // With no stamp line, a null dto is not dereferenced here and goes straight to Update,
            // which decides what happens.
            return GenericRepository.Update(dto);
        }

        public bool DeleteVacationTypeDto(Guid id)
        {
            return GenericRepository.Delete<VacationTypeDto>(id);
        }
        public List<VehicleDto> GetAllVehicleDto()
        {
            // Returns every vehicle record as a new List.
            return GenericRepository.GetAll<VehicleDto>().ToList();
        }


        public VehicleDto GetVehicleDto(Guid id)
        {
            return GenericRepository.Get<VehicleDto>(id);
        }

        public bool AddVehicleDto(VehicleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVehicleDto(VehicleDto dto)
        {
            // Vehicle saves get a local-time UpdatedAt stamp just before the repository call.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVehicleDto(Guid id)
        {
            // Vehicle deletion by Guid; the returned bool comes straight from the repository.
            return GenericRepository.Delete<VehicleDto>(id);
        }
        public List<VehicleServiceDto> GetAllVehicleServiceDto()
        {
            // Lists all vehicle service records, unfiltered.
            return GenericRepository.GetAll<VehicleServiceDto>().ToList();
        }


        public VehicleServiceDto GetVehicleServiceDto(Guid id)
        {
            return GenericRepository.Get<VehicleServiceDto>(id);
        }

        public bool AddVehicleServiceDto(VehicleServiceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVehicleServiceDto(VehicleServiceDto dto)
        {
            // Stamps UpdatedAt before saving the service record.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVehicleServiceDto(Guid id)
        {
            return GenericRepository.Delete<VehicleServiceDto>(id);
        }
        public List<VehicleTrailerDto> GetAllVehicleTrailerDto()
        {
            // Lists every vehicle-trailer link record with no filter.
            return GenericRepository.GetAll<VehicleTrailerDto>().ToList();
        }


        public VehicleTrailerDto GetVehicleTrailerDto(Guid id)
        {
            return GenericRepository.Get<VehicleTrailerDto>(id);
        }

        public bool AddVehicleTrailerDto(VehicleTrailerDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVehicleTrailerDto(VehicleTrailerDto dto)
        {
            // The link record is stamped with local time and then saved.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVehicleTrailerDto(Guid id)
        {
            return GenericRepository.Delete<VehicleTrailerDto>(id);
        }
        public List<VisitorAssociationDto> GetAllVisitorAssociationDto()
        {
            // Returns all visitor association records.
            return GenericRepository.GetAll<VisitorAssociationDto>().ToList();
        }


        public VisitorAssociationDto GetVisitorAssociationDto(Guid id)
        {
            return GenericRepository.Get<VisitorAssociationDto>(id);
        }

        public bool AddVisitorAssociationDto(VisitorAssociationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorAssociationDto(VisitorAssociationDto dto)
        {
            // Association updates follow the stamp-then-save order.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorAssociationDto(Guid id)
        {
            return GenericRepository.Delete<VisitorAssociationDto>(id);
        }
        public List<VisitorCardRequisitionDto> GetAllVisitorCardRequisitionDto()
        {
            // Card requisitions are listed in full, with no status filter here.
            return GenericRepository.GetAll<VisitorCardRequisitionDto>().ToList();
        }


        public VisitorCardRequisitionDto GetVisitorCardRequisitionDto(Guid id)
        {
            return GenericRepository.Get<VisitorCardRequisitionDto>(id);
        }

        public bool AddVisitorCardRequisitionDto(VisitorCardRequisitionDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorCardRequisitionDto(VisitorCardRequisitionDto dto)
        {
            // Sets UpdatedAt to local time on the requisition before saving it.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorCardRequisitionDto(Guid id)
        {
            return GenericRepository.Delete<VisitorCardRequisitionDto>(id);
        }
        public List<VisitorCurrentAccountDto> GetAllVisitorCurrentAccountDto()
        {
            // Returns all current-account records as a new List.
            return GenericRepository.GetAll<VisitorCurrentAccountDto>().ToList();
        }


        public VisitorCurrentAccountDto GetVisitorCurrentAccountDto(Guid id)
        {
            return GenericRepository.Get<VisitorCurrentAccountDto>(id);
        }

        public bool AddVisitorCurrentAccountDto(VisitorCurrentAccountDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorCurrentAccountDto(VisitorCurrentAccountDto dto)
        {
            // The account record is stamped, then saved; the bool is the repository's.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorCurrentAccountDto(Guid id)
        {
            return GenericRepository.Delete<VisitorCurrentAccountDto>(id);
        }
        /// <summary>
        /// onlyEnable defaults to false, so a call with no argument lists every visitor.
        /// </summary>
        public List<VisitorDto> GetAllVisitorDto(bool onlyEnable=false)
        {
            // Passes "number" and true ahead of a condition argument. The third argument is the
            // SQL fragment "AND active = 1" when onlyEnable is true and an empty string otherwise;
            // GetAllVisitorDto() sends the empty string, GetAllVisitorDto(true) sends the
            // fragment.
            return GenericRepository.GetAll<VisitorDto>("number", true,onlyEnable==true?"AND active = 1": "").ToList();
        }


        public VisitorDto GetVisitorDto(Guid id)
        {
            // Looks up one visitor by Guid, with no active check, so inactive visitors are
            // returned too when they exist.
            return GenericRepository.Get<VisitorDto>(id);
        }

        public bool AddVisitorDto(VisitorDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorDto(VisitorDto dto)
        {
            // Visitor saves are stamped with local time before the repository call.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorDto(Guid id)
        {
            // Deletes the visitor by Guid; the active flag plays no part here.
            return GenericRepository.Delete<VisitorDto>(id);
        }
        public List<VisitorAlertDto> GetAllVisitorAlertDto()
        {
            // Returns every visitor alert, unfiltered.
            return GenericRepository.GetAll<VisitorAlertDto>().ToList();
        }


        public VisitorAlertDto GetVisitorAlertDto(Guid id)
        {
            return GenericRepository.Get<VisitorAlertDto>(id);
        }

        public bool AddVisitorAlertDto(VisitorAlertDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorAlertDto(VisitorAlertDto dto)
        {
            // Alert updates overwrite UpdatedAt with local time before saving.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorAlertDto(Guid id)
        {
            return GenericRepository.Delete<VisitorAlertDto>(id);
        }
        public List<VisitorAssociationRelationDto> GetAllVisitorAssociationRelationDto()
        {
            // Lists all association relation records.
            return GenericRepository.GetAll<VisitorAssociationRelationDto>().ToList();
        }


        public VisitorAssociationRelationDto GetVisitorAssociationRelationDto(Guid id)
        {
            return GenericRepository.Get<VisitorAssociationRelationDto>(id);
        }

        public bool AddVisitorAssociationRelationDto(VisitorAssociationRelationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorAssociationRelationDto(VisitorAssociationRelationDto dto)
        {
            // The relation record is stamped and then saved.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorAssociationRelationDto(Guid id)
        {
            return GenericRepository.Delete<VisitorAssociationRelationDto>(id);
        }
        public List<VisitorCardChargeMovimentDto> GetAllVisitorCardChargeMovimentDto()
        {
            // Card charge movements are returned in full, with no date or visitor filter.
            return GenericRepository.GetAll<VisitorCardChargeMovimentDto>().ToList();
        }


        public VisitorCardChargeMovimentDto GetVisitorCardChargeMovimentDto(Guid id)
        {
            return GenericRepository.Get<VisitorCardChargeMovimentDto>(id);
        }

        public bool AddVisitorCardChargeMovimentDto(VisitorCardChargeMovimentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorCardChargeMovimentDto(VisitorCardChargeMovimentDto dto)
        {
            // A movement record gets a fresh local-time UpdatedAt before the save.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorCardChargeMovimentDto(Guid id)
        {
            return GenericRepository.Delete<VisitorCardChargeMovimentDto>(id);
        }
        public List<VisitorDoorDto> GetAllVisitorDoorDto()
        {
            // Returns all visitor door records as a new List.
            return GenericRepository.GetAll<VisitorDoorDto>().ToList();
        }


        public VisitorDoorDto GetVisitorDoorDto(Guid id)
        {
            return GenericRepository.Get<VisitorDoorDto>(id);
        }

        public bool AddVisitorDoorDto(VisitorDoorDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorDoorDto(VisitorDoorDto dto)
        {
            // Door records are stamped, then saved.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorDoorDto(Guid id)
        {
            return GenericRepository.Delete<VisitorDoorDto>(id);
        }
        public List<VisitorInDeviceDto> GetAllVisitorInDeviceDto()
        {
            // Lists every visitor-in-device record without filtering.
            return GenericRepository.GetAll<VisitorInDeviceDto>().ToList();
        }


        public VisitorInDeviceDto GetVisitorInDeviceDto(Guid id)
        {
            return GenericRepository.Get<VisitorInDeviceDto>(id);
        }

        public bool AddVisitorInDeviceDto(VisitorInDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorInDeviceDto(VisitorInDeviceDto dto)
        {
            // Stamps UpdatedAt on the device record before the save.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorInDeviceDto(Guid id)
        {
            return GenericRepository.Delete<VisitorInDeviceDto>(id);
        }
        public List<VisitorNotificationDto> GetAllVisitorNotificationDto()
        {
            // Returns all visitor notifications.
            return GenericRepository.GetAll<VisitorNotificationDto>().ToList();
        }


        public VisitorNotificationDto GetVisitorNotificationDto(Guid id)
        {
            return GenericRepository.Get<VisitorNotificationDto>(id);
        }

        public bool AddVisitorNotificationDto(VisitorNotificationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorNotificationDto(VisitorNotificationDto dto)
        {
            // Notification updates follow the stamp-then-save order.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorNotificationDto(Guid id)
        {
            return GenericRepository.Delete<VisitorNotificationDto>(id);
        }
        public List<VisitorPictureDto> GetAllVisitorPictureDto()
        {
            // Lists all visitor picture records; each row is materialised by ToList.
            return GenericRepository.GetAll<VisitorPictureDto>().ToList();
        }


        public VisitorPictureDto GetVisitorPictureDto(Guid id)
        {
            return GenericRepository.Get<VisitorPictureDto>(id);
        }

        public bool AddVisitorPictureDto(VisitorPictureDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorPictureDto(VisitorPictureDto dto)
        {
            // The picture record is stamped with local time before saving.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorPictureDto(Guid id)
        {
            return GenericRepository.Delete<VisitorPictureDto>(id);
        }
        public List<VisitorPrintTicketDto> GetAllVisitorPrintTicketDto()
        {
            // Returns every print ticket record.
            return GenericRepository.GetAll<VisitorPrintTicketDto>().ToList();
        }


        public VisitorPrintTicketDto GetVisitorPrintTicketDto(Guid id)
        {
            return GenericRepository.Get<VisitorPrintTicketDto>(id);
        }

        public bool AddVisitorPrintTicketDto(VisitorPrintTicketDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorPrintTicketDto(VisitorPrintTicketDto dto)
        {
            // Ticket saves carry a local-time UpdatedAt stamp.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorPrintTicketDto(Guid id)
        {
            return GenericRepository.Delete<VisitorPrintTicketDto>(id);
        }
        public List<VisitorPrintTicketLastNumberDto> GetAllVisitorPrintTicketLastNumberDto()
        {
            // Lists the last-number records in full. The only operations given for this type are
            // list, add and update, with no single lookup or delete.
            return GenericRepository.GetAll<VisitorPrintTicketLastNumberDto>().ToList();
        }

        public bool AddVisitorPrintTicketLastNumberDto(VisitorPrintTicketLastNumberDto dto)
        {
            // Inserts the last-number record exactly as given.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorPrintTicketLastNumberDto(VisitorPrintTicketLastNumberDto dto)
        {
            // Saves without stamping UpdatedAt, unlike the print ticket update above, so the
            // record keeps the caller's timestamp.
            return GenericRepository.Update(dto);
        }
        public List<VisitorQrCodeDto> GetAllVisitorQrCodeDto()
        {
            // Returns every QR code record, unfiltered.
            return GenericRepository.GetAll<VisitorQrCodeDto>().ToList();
        }


        public VisitorQrCodeDto GetVisitorQrCodeDto(Guid id)
        {
            return GenericRepository.Get<VisitorQrCodeDto>(id);
        }

        public bool AddVisitorQrCodeDto(VisitorQrCodeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorQrCodeDto(VisitorQrCodeDto dto)
        {
            // QR code updates overwrite UpdatedAt with local time before saving.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorQrCodeDto(Guid id)
        {
            return GenericRepository.Delete<VisitorQrCodeDto>(id);
        }
        public List<VisitorSportDto> GetAllVisitorSportDto()
        {
            // Lists all visitor sport records.
            return GenericRepository.GetAll<VisitorSportDto>().ToList();
        }


        public VisitorSportDto GetVisitorSportDto(Guid id)
        {
            return GenericRepository.Get<VisitorSportDto>(id);
        }

        public bool AddVisitorSportDto(VisitorSportDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorSportDto(VisitorSportDto dto)
        {
            // Sport records are stamped, then saved.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorSportDto(Guid id)
        {
            return GenericRepository.Delete<VisitorSportDto>(id);
        }
        public List<VisitorSportAccessZoneDto> GetAllVisitorSportAccessZoneDto()
        {
            // Returns every sport access zone record.
            return GenericRepository.GetAll<VisitorSportAccessZoneDto>().ToList();
        }


        public VisitorSportAccessZoneDto GetVisitorSportAccessZoneDto(Guid id)
        {
            return GenericRepository.Get<VisitorSportAccessZoneDto>(id);
        }

        public bool AddVisitorSportAccessZoneDto(VisitorSportAccessZoneDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorSportAccessZoneDto(VisitorSportAccessZoneDto dto)
        {
            // Access zone updates get a local-time stamp before the repository call.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorSportAccessZoneDto(Guid id)
        {
            return GenericRepository.Delete<VisitorSportAccessZoneDto>(id);
        }
        public List<VisitorSportTeamClassDto> GetAllVisitorSportTeamClassDto()
        {
            // Lists all sport team class records.
            return GenericRepository.GetAll<VisitorSportTeamClassDto>().ToList();
        }


        public VisitorSportTeamClassDto GetVisitorSportTeamClassDto(Guid id)
        {
            return GenericRepository.Get<VisitorSportTeamClassDto>(id);
        }

        public bool AddVisitorSportTeamClassDto(VisitorSportTeamClassDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVisitorSportTeamClassDto(VisitorSportTeamClassDto dto)
        {
            // Team class saves follow the stamp-then-save order.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVisitorSportTeamClassDto(Guid id)
        {
            return GenericRepository.Delete<VisitorSportTeamClassDto>(id);
        }
        public List<CountPeopleDto> GetAllCountPeopleDto()
        {
            // Returns every count record as a new List.
            return GenericRepository.GetAll<CountPeopleDto>().ToList();
        }


        public CountPeopleDto GetCountPeopleDto(Guid id)
        {
            // Looks up one count record by Guid through the generic Get.
            return GenericRepository.Get<CountPeopleDto>(id);
        }

        public bool AddCountPeopleDto(CountPeopleDto dto)
        {
            // Inserts the count record unchanged and returns the repository's bool.
            return GenericRepository.Insert(dto);
        }
    }
}
