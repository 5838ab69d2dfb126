/*
 * Gives each record type, from alarms and alerts through canteen, career, city, cloud-service and
 * device-command records to construction cost centres, its own create, read, update and delete
 * methods. Each method hands its work straight to a generic call on GenericRepository. The only
 * work done here is stamping UpdatedAt with the local clock before an update and copying GetAll
 * results into a List. Reads return whatever the repository yields, and writes return its bool
 * unchanged, so callers must check that bool themselves.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using DataLayer.Repositories;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region AlarmDto

        /// <summary>
        /// The alarm section has add, update and delete but no Get or GetAll wrappers. The dto goes
        /// to Insert untouched: this layer sets no id or timestamp, so whatever Id and creation
        /// fields the caller filled in are what Insert receives.
        /// </summary>
        public bool AddAlarmDto(AlarmDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// UpdatedAt is written on the caller's own object before Update runs, so the dto keeps the
        /// new stamp even when Update returns false; a retry simply stamps it again.
        /// </summary>
        public bool UpdateAlarmDto(AlarmDto dto)
        {
            // DateTime.Now is local time with Kind set to Local, not UTC. Every Update wrapper in
            // this class uses the same local clock, so comparing these stamps with UTC values
            // would be off by the machine's offset.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Passes null as the second argument to Delete. DeleteApprovalDtoByIdGeneral passes a name
        /// in that slot to target a different key.
        /// </summary>
        public bool DeleteAlarmDto(Guid id)
        {
            return GenericRepository.Delete<AlarmDto>(id, null);
        }

        #endregion

        #region AlertDto

        /// <summary>
        /// The first GetAll argument is "name" for alerts, while sections such as AlertsEmailDto
        /// pass null there. The trailing true and empty string are identical in every GetAll call
        /// in this class. ToList copies the result into a new List that the caller owns and may
        /// change.
        /// </summary>
        public List<AlertDto> GetAllAlertDto()
        {
            return GenericRepository.GetAll<AlertDto>("name", true, "").ToList();
        }

        /// <summary>
        /// The id goes straight to Get with no null check or fallback, so an unknown id behaves
        /// exactly as the repository does.
        /// </summary>
        public AlertDto GetAlertDto(Guid id)
        {
            return GenericRepository.Get<AlertDto>(id);
        }

        /// <summary>
        /// Inserts the dto exactly as received. Fields the caller left unset reach the repository
        /// at their defaults, for example Guid.Empty for an unassigned Guid id.
        /// </summary>
        public bool AddAlertDto(AlertDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAlertDto(AlertDto dto)
        {
            // The stamp is taken at the moment of the call, so two updates to the same alert in
            // quick succession can carry nearly equal UpdatedAt values.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteAlertDto(Guid id)
        {
            return GenericRepository.Delete<AlertDto>(id, null);
        }

        #endregion

        #region AlertsEmailDto

        /// <summary>
        /// Passes null as the first GetAll argument, unlike the alert and template sections, which
        /// pass "name".
        /// </summary>
        public List<AlertsEmailDto> GetAllAlertsEmailDto()
        {
            return GenericRepository.GetAll<AlertsEmailDto>(null, true, "").ToList();
        }

        public AlertsEmailDto GetAlertsEmailDto(Guid id)
        {
            // A single email record is looked up only by its Guid id; no other key is offered
            // here.
            return GenericRepository.Get<AlertsEmailDto>(id);
        }

        public bool AddAlertsEmailDto(AlertsEmailDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAlertsEmailDto(AlertsEmailDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteAlertsEmailDto(Guid id)
        {
            // Removes by the record's own id, with null in the second slot as in every plain
            // Delete wrapper.
            return GenericRepository.Delete<AlertsEmailDto>(id, null);
        }

        #endregion

        #region AlertsEmailTemplateDto

        public List<AlertsEmailTemplateDto> GetAllAlertsEmailTemplateDto()
        {
            // Templates are fetched with "name" as the first argument, the same as alerts and
            // alert types.
            return GenericRepository.GetAll<AlertsEmailTemplateDto>("name", true, "").ToList();
        }

        public AlertsEmailTemplateDto GetAlertsEmailTemplateDto(Guid id)
        {
            return GenericRepository.Get<AlertsEmailTemplateDto>(id);
        }

        public bool AddAlertsEmailTemplateDto(AlertsEmailTemplateDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAlertsEmailTemplateDto(AlertsEmailTemplateDto dto)
        {
            // The timestamp is refreshed before every template update, whether or not any other
            // field changed.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteAlertsEmailTemplateDto(Guid id)
        {
            return GenericRepository.Delete<AlertsEmailTemplateDto>(id, null);
        }

        #endregion

        #region AlertsSMSDto

        public List<AlertsSMSDto> GetAllAlertsSMSDto()
        {
            // SMS records are fetched with null as the first argument, the same as email records.
            return GenericRepository.GetAll<AlertsSMSDto>(null, true, "").ToList();
        }

        public AlertsSMSDto GetAlertsSMSDto(Guid id)
        {
            return GenericRepository.Get<AlertsSMSDto>(id);
        }

        public bool AddAlertsSMSDto(AlertsSMSDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAlertsSMSDto(AlertsSMSDto dto)
        {
            // UpdatedAt is overwritten unconditionally; any value the caller set on the dto is
            // lost.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteAlertsSMSDto(Guid id)
        {
            return GenericRepository.Delete<AlertsSMSDto>(id, null);
        }

        #endregion

        #region AlertsTypeDto

        public List<AlertsTypeDto> GetAllAlertsTypeDto()
        {
            // Alert types are fetched with "name" as the first GetAll argument.
            return GenericRepository.GetAll<AlertsTypeDto>("name", true, "").ToList();
        }

        public AlertsTypeDto GetAlertsTypeDto(Guid id)
        {
            return GenericRepository.Get<AlertsTypeDto>(id);
        }

        public bool AddAlertsTypeDto(AlertsTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAlertsTypeDto(AlertsTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteAlertsTypeDto(Guid id)
        {
            return GenericRepository.Delete<AlertsTypeDto>(id, null);
        }

        #endregion

        #region ApprovalDto

        public List<ApprovalDto> GetAllApprovalDto()
        {
            // Approvals are fetched with null as the first argument.
            return GenericRepository.GetAll<ApprovalDto>(null, true, "").ToList();
        }

        public ApprovalDto GetApprovalDto(Guid id)
        {
            return GenericRepository.Get<ApprovalDto>(id);
        }

        public bool AddApprovalDto(ApprovalDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateApprovalDto(ApprovalDto dto)
        {
            // The stamp is set before Update. A dto that is later deleted by IdGeneral still holds
            // it in memory.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteApprovalDto(Guid id)
        {
            // Deletes by the approval's own id. Compare the next method, which uses the same Guid
            // slot with a named key.
            return GenericRepository.Delete<ApprovalDto>(id, null);
        }

        /// <summary>
        /// Unlike DeleteApprovalDto, this passes "idGeneral" rather than null as Delete's second
        /// argument. The Guid is therefore matched under that name instead of under the key used
        /// when null is passed. The parameter is capitalised IdGeneral here, unlike the lowercase
        /// id elsewhere.
        /// </summary>
        public bool DeleteApprovalDtoByIdGeneral(Guid IdGeneral)
        {
            return GenericRepository.Delete<ApprovalDto>(IdGeneral, "idGeneral");
        }

        #endregion

        #region AptitudeExamDto

        public List<AptitudeExamDto> GetAllAptitudeExamDto()
        {
            // Aptitude exams are fetched with "name" as the first argument.
            return GenericRepository.GetAll<AptitudeExamDto>("name", true, "").ToList();
        }

        public AptitudeExamDto GetAptitudeExamDto(Guid id)
        {
            return GenericRepository.Get<AptitudeExamDto>(id);
        }

        public bool AddAptitudeExamDto(AptitudeExamDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAptitudeExamDto(AptitudeExamDto dto)
        {
            // The stamp uses the local clock, like every other Update wrapper here.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteAptitudeExamDto(Guid id)
        {
            return GenericRepository.Delete<AptitudeExamDto>(id, null);
        }

        #endregion

        #region AptitudeExamEmployeeDto

        public List<AptitudeExamEmployeeDto> GetAllAptitudeExamEmployeeDto()
        {
            // Exam-employee records are fetched with null as the first argument, as are the other
            // Employee-suffixed types in this class.
            return GenericRepository.GetAll<AptitudeExamEmployeeDto>(null, true, "").ToList();
        }

        public AptitudeExamEmployeeDto GetAptitudeExamEmployeeDto(Guid id)
        {
            return GenericRepository.Get<AptitudeExamEmployeeDto>(id);
        }

        public bool AddAptitudeExamEmployeeDto(AptitudeExamEmployeeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAptitudeExamEmployeeDto(AptitudeExamEmployeeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            // The repository's bool is returned as-is; a false result is not turned into an
            // exception here.
            return GenericRepository.Update(dto);
        }

        public bool DeleteAptitudeExamEmployeeDto(Guid id)
        {
            return GenericRepository.Delete<AptitudeExamEmployeeDto>(id, null);
        }

        #endregion

        #region BioPhotoDto

        public List<BioPhotoDto> GetAllBioPhotoDto()
        {
            // Bio photo records are fetched with null as the first argument, and the whole set is
            // copied into one List.
            return GenericRepository.GetAll<BioPhotoDto>(null, true, "").ToList();
        }

        public BioPhotoDto GetBioPhotoDto(Guid id)
        {
            return GenericRepository.Get<BioPhotoDto>(id);
        }

        public bool AddBioPhotoDto(BioPhotoDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateBioPhotoDto(BioPhotoDto dto)
        {
            // Only UpdatedAt is changed locally; all other photo fields go to Update exactly as
            // the caller set them.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteBioPhotoDto(Guid id)
        {
            return GenericRepository.Delete<BioPhotoDto>(id, null);
        }

        #endregion

        #region BreakDto

        public List<BreakDto> GetAllBreakDto()
        {
            // Breaks are fetched with null as the first argument, while break types use "name".
            return GenericRepository.GetAll<BreakDto>(null, true, "").ToList();
        }

        public BreakDto GetBreakDto(Guid id)
        {
            return GenericRepository.Get<BreakDto>(id);
        }

        public bool AddBreakDto(BreakDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateBreakDto(BreakDto dto)
        {
            // The stamp is applied to the caller's instance, so any code still holding this dto
            // sees the new UpdatedAt.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteBreakDto(Guid id)
        {
            return GenericRepository.Delete<BreakDto>(id, null);
        }

        #endregion

        #region BreakTypeDto

        public List<BreakTypeDto> GetAllBreakTypeDto()
        {
            // Break types are fetched with "name" as the first argument.
            return GenericRepository.GetAll<BreakTypeDto>("name", true, "").ToList();
        }

        public BreakTypeDto GetBreakTypeDto(Guid id)
        {
            return GenericRepository.Get<BreakTypeDto>(id);
        }

        public bool AddBreakTypeDto(BreakTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateBreakTypeDto(BreakTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteBreakTypeDto(Guid id)
        {
            return GenericRepository.Delete<BreakTypeDto>(id, null);
        }

        #endregion

        #region CanteenMenuDto

        public List<CanteenMenuDto> GetAllCanteenMenuDto()
        {
            // Canteen menus are fetched with null as the first argument.
            return GenericRepository.GetAll<CanteenMenuDto>(null, true, "").ToList();
        }

        public CanteenMenuDto GetCanteenMenuDto(Guid id)
        {
            return GenericRepository.Get<CanteenMenuDto>(id);
        }

        public bool AddCanteenMenuDto(CanteenMenuDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCanteenMenuDto(CanteenMenuDto dto)
        {
            // The local-clock stamp is set before Update, as in every update method in this class.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCanteenMenuDto(Guid id)
        {
            return GenericRepository.Delete<CanteenMenuDto>(id, null);
        }

        #endregion

        #region CanteenMenuPlateDto

        public List<CanteenMenuPlateDto> GetAllCanteenMenuPlateDto()
        {
            // Menu-plate records are fetched with null as the first argument.
            return GenericRepository.GetAll<CanteenMenuPlateDto>(null, true, "").ToList();
        }

        public CanteenMenuPlateDto GetCanteenMenuPlateDto(Guid id)
        {
            return GenericRepository.Get<CanteenMenuPlateDto>(id);
        }

        public bool AddCanteenMenuPlateDto(CanteenMenuPlateDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCanteenMenuPlateDto(CanteenMenuPlateDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCanteenMenuPlateDto(Guid id)
        {
            // Removes one menu-plate record by its id. Nothing here removes related menus or
            // plates.
            return GenericRepository.Delete<CanteenMenuPlateDto>(id, null);
        }

        #endregion

        #region CanteenMenuReservationDto

        public List<CanteenMenuReservationDto> GetAllCanteenMenuReservationDto()
        {
            // Reservations are fetched with null as the first argument, and the full set is copied
            // into a List.
            return GenericRepository.GetAll<CanteenMenuReservationDto>(null, true, "").ToList();
        }

        public CanteenMenuReservationDto GetCanteenMenuReservationDto(Guid id)
        {
            return GenericRepository.Get<CanteenMenuReservationDto>(id);
        }

        public bool AddCanteenMenuReservationDto(CanteenMenuReservationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCanteenMenuReservationDto(CanteenMenuReservationDto dto)
        {
            // The stamp is set even if the reservation no longer exists and Update returns false.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCanteenMenuReservationDto(Guid id)
        {
            return GenericRepository.Delete<CanteenMenuReservationDto>(id, null);
        }

        #endregion

        #region CanteenMovementDto

        public List<CanteenMovementDto> GetAllCanteenMovementDto()
        {
            // Canteen movements are fetched with null as the first argument.
            return GenericRepository.GetAll<CanteenMovementDto>(null, true, "").ToList();
        }

        public CanteenMovementDto GetCanteenMovementDto(Guid id)
        {
            return GenericRepository.Get<CanteenMovementDto>(id);
        }

        public bool AddCanteenMovementDto(CanteenMovementDto dto)
        {
            // Inserted unchanged. No timestamp is set on insert, only on update.
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCanteenMovementDto(CanteenMovementDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCanteenMovementDto(Guid id)
        {
            return GenericRepository.Delete<CanteenMovementDto>(id, null);
        }

        #endregion

        #region CanteenPlateDto

        public List<CanteenPlateDto> GetAllCanteenPlateDto()
        {
            // Canteen plates are fetched with "name" as the first argument.
            return GenericRepository.GetAll<CanteenPlateDto>("name", true, "").ToList();
        }

        public CanteenPlateDto GetCanteenPlateDto(Guid id)
        {
            return GenericRepository.Get<CanteenPlateDto>(id);
        }

        public bool AddCanteenPlateDto(CanteenPlateDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCanteenPlateDto(CanteenPlateDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCanteenPlateDto(Guid id)
        {
            return GenericRepository.Delete<CanteenPlateDto>(id, null);
        }

        #endregion

        #region CanteenPlateTypeDto

        public List<CanteenPlateTypeDto> GetAllCanteenPlateTypeDto()
        {
            // Plate types are fetched with "name" as the first argument.
            return GenericRepository.GetAll<CanteenPlateTypeDto>("name", true, "").ToList();
        }

        public CanteenPlateTypeDto GetCanteenPlateTypeDto(Guid id)
        {
            return GenericRepository.Get<CanteenPlateTypeDto>(id);
        }

        public bool AddCanteenPlateTypeDto(CanteenPlateTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCanteenPlateTypeDto(CanteenPlateTypeDto dto)
        {
            // The caller's dto is modified before the repository is called, so this is not a
            // read-only operation on its input.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCanteenPlateTypeDto(Guid id)
        {
            return GenericRepository.Delete<CanteenPlateTypeDto>(id, null);
        }

        #endregion

        #region CareerFunctionDto

        public List<CareerFunctionDto> GetAllCareerFunctionDto()
        {
            // Career functions are fetched with "name" as the first argument.
            return GenericRepository.GetAll<CareerFunctionDto>("name", true, "").ToList();
        }

        public CareerFunctionDto GetCareerFunctionDto(Guid id)
        {
            return GenericRepository.Get<CareerFunctionDto>(id);
        }

        public bool AddCareerFunctionDto(CareerFunctionDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCareerFunctionDto(CareerFunctionDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCareerFunctionDto(Guid id)
        {
            return GenericRepository.Delete<CareerFunctionDto>(id, null);
        }

        #endregion

        #region CityDto

        public List<CityDto> GetAllCityDto()
        {
            // Cities are fetched with "name" as the first argument.
            return GenericRepository.GetAll<CityDto>("name", true, "").ToList();
        }

        public CityDto GetCityDto(Guid id)
        {
            return GenericRepository.Get<CityDto>(id);
        }

        public bool AddCityDto(CityDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCityDto(CityDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCityDto(Guid id)
        {
            // Removes one city by id. Nothing here checks for records that reference it first.
            return GenericRepository.Delete<CityDto>(id, null);
        }

        #endregion

        #region CloudServiceDto

        public List<CloudServiceDto> GetAllCloudServiceDto()
        {
            // Cloud services are fetched with "name" as the first argument.
            return GenericRepository.GetAll<CloudServiceDto>("name", true, "").ToList();
        }

        public CloudServiceDto GetCloudServiceDto(Guid id)
        {
            return GenericRepository.Get<CloudServiceDto>(id);
        }

        public bool AddCloudServiceDto(CloudServiceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCloudServiceDto(CloudServiceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCloudServiceDto(Guid id)
        {
            return GenericRepository.Delete<CloudServiceDto>(id, null);
        }

        #endregion

        #region CloudServiceEmployeeDto

        public List<CloudServiceEmployeeDto> GetAllCloudServiceEmployeeDto()
        {
            // Cloud service employee links are fetched with null as the first argument.
            return GenericRepository.GetAll<CloudServiceEmployeeDto>(null, true, "").ToList();
        }

        public CloudServiceEmployeeDto GetCloudServiceEmployeeDto(Guid id)
        {
            return GenericRepository.Get<CloudServiceEmployeeDto>(id);
        }

        public bool AddCloudServiceEmployeeDto(CloudServiceEmployeeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCloudServiceEmployeeDto(CloudServiceEmployeeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCloudServiceEmployeeDto(Guid id)
        {
            // Removes only the link record with this id; the cloud service and employee records
            // are untouched by this call.
            return GenericRepository.Delete<CloudServiceEmployeeDto>(id, null);
        }

        #endregion

        #region CloudServiceTypeDto

        public List<CloudServiceTypeDto> GetAllCloudServiceTypeDto()
        {
            // Cloud service types are fetched with "name" as the first argument.
            return GenericRepository.GetAll<CloudServiceTypeDto>("name", true, "").ToList();
        }

        public CloudServiceTypeDto GetCloudServiceTypeDto(Guid id)
        {
            return GenericRepository.Get<CloudServiceTypeDto>(id);
        }

        public bool AddCloudServiceTypeDto(CloudServiceTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCloudServiceTypeDto(CloudServiceTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCloudServiceTypeDto(Guid id)
        {
            return GenericRepository.Delete<CloudServiceTypeDto>(id, null);
        }

        #endregion

        #region CommandsDeviceDto

        public List<CommandsDeviceDto> GetAllCommandsDeviceDto()
        {
            // Device commands are fetched with null as the first argument.
            return GenericRepository.GetAll<CommandsDeviceDto>(null, true, "").ToList();
        }

        public CommandsDeviceDto GetCommandsDeviceDto(Guid id)
        {
            return GenericRepository.Get<CommandsDeviceDto>(id);
        }

        public bool AddCommandsDeviceDto(CommandsDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCommandsDeviceDto(CommandsDeviceDto dto)
        {
            // The stamp is refreshed before each command update, using the local clock.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCommandsDeviceDto(Guid id)
        {
            return GenericRepository.Delete<CommandsDeviceDto>(id, null);
        }

        #endregion

        #region CommandsDevicesTypeDto

        public List<CommandsDevicesTypeDto> GetAllCommandsDevicesTypeDto()
        {
            // Device command types are fetched with "name" as the first argument.
            return GenericRepository.GetAll<CommandsDevicesTypeDto>("name", true, "").ToList();
        }

        public CommandsDevicesTypeDto GetCommandsDevicesTypeDto(Guid id)
        {
            return GenericRepository.Get<CommandsDevicesTypeDto>(id);
        }

        public bool AddCommandsDevicesTypeDto(CommandsDevicesTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCommandsDevicesTypeDto(CommandsDevicesTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCommandsDevicesTypeDto(Guid id)
        {
            return GenericRepository.Delete<CommandsDevicesTypeDto>(id, null);
        }

        #endregion

        #region CompensatoryBreakManualAdjustmentDto

        public List<CompensatoryBreakManualAdjustmentDto> GetAllCompensatoryBreakManualAdjustmentDto()
        {
            // Manual adjustments are fetched with null as the first argument.
            return GenericRepository.GetAll<CompensatoryBreakManualAdjustmentDto>(null, true, "").ToList();
        }

        public CompensatoryBreakManualAdjustmentDto GetCompensatoryBreakManualAdjustmentDto(Guid id)
        {
            return GenericRepository.Get<CompensatoryBreakManualAdjustmentDto>(id);
        }

        public bool AddCompensatoryBreakManualAdjustmentDto(CompensatoryBreakManualAdjustmentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCompensatoryBreakManualAdjustmentDto(CompensatoryBreakManualAdjustmentDto dto)
        {
            // UpdatedAt reflects when this wrapper ran, not when the adjustment itself was made.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteCompensatoryBreakManualAdjustmentDto(Guid id)
        {
            return GenericRepository.Delete<CompensatoryBreakManualAdjustmentDto>(id, null);
        }

        #endregion

        #region ConstructionCostCenterDto

        public List<ConstructionCostCenterDto> GetAllConstructionCostCenterDto()
        {
            // Construction cost centres are fetched with null as the first argument.
            return GenericRepository.GetAll<ConstructionCostCenterDto>(null, true, "").ToList();
        }

        public ConstructionCostCenterDto GetConstructionCostCenterDto(Guid id)
        {
            return GenericRepository.Get<ConstructionCostCenterDto>(id);
        }

        public bool AddConstructionCostCenterDto(ConstructionCostCenterDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateConstructionCostCenterDto(ConstructionCostCenterDto dto)
        {
            // The stamp is set here, as in every update method, before the dto reaches Update.
            dto.UpdatedAt = DateTime.Now;

            return GenericRepository.Update(dto);
        }

        public bool DeleteConstructionCostCenterDto(Guid id)
        {
            // Deletes by the record's id with null in the second slot, the same pattern as every
            // plain delete wrapper in this class.
            return GenericRepository.Delete<ConstructionCostCenterDto>(id, null);
        }

        #endregion
    }
}
