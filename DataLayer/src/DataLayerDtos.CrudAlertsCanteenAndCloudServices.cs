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
        /// Insert leaves UpdatedAt as the caller set it; only the Update methods in this class
        /// stamp it. Alarms have add, update and delete here but no list or single read.
        /// </summary>
        public bool AddAlarmDto(AlarmDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAlarmDto(AlarmDto dto)
        {
            bool res;
            // The stamp is written onto the caller's own object before the update runs, so the
            // caller sees the new UpdatedAt even when the update returns false. DateTime.Now is
            // local server time, not UTC.
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAlarmDto(Guid id)
        {
            bool res;

            // A null column name deletes by the record's own key. Compare
            // DeleteApprovalDtoByIdGeneral, which names a different column.
            res = GenericRepository.Delete<AlarmDto>(id, null);

            return res;
        }

        #endregion

        #region AlertDto

        public List<AlertDto> GetAllAlertDto()
        {
            // Lists sorted by "name" are used for types whose rows carry a name. The others pass
            // null and keep whatever order the repository gives. Keep the column string matching
            // the stored column name, or the sort breaks.
            return GenericRepository.GetAll<AlertDto>("name", true, "").ToList();
        }

        public AlertDto GetAlertDto(Guid id)
        {
            // The result is handed back unchanged. A missing id gives whatever
            // GenericRepository.Get returns for it, so callers must handle that case themselves.
            return GenericRepository.Get<AlertDto>(id);
        }

        public bool AddAlertDto(AlertDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAlertDto(AlertDto dto)
        {
            bool res;
            // Every Update method in this class stamps UpdatedAt the same way before saving. A new
            // entity section should follow this pattern, or its UpdatedAt stops tracking the last
            // change.
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAlertDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<AlertDto>(id, null);

            return res;
        }

        #endregion

        #region AlertsEmailDto

        public List<AlertsEmailDto> GetAllAlertsEmailDto()
        {
            // Null sort column: alert e-mail rows are listed without a name ordering.
            return GenericRepository.GetAll<AlertsEmailDto>(null, true, "").ToList();
        }

        public AlertsEmailDto GetAlertsEmailDto(Guid id)
        {
            return GenericRepository.Get<AlertsEmailDto>(id);
        }

        public bool AddAlertsEmailDto(AlertsEmailDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAlertsEmailDto(AlertsEmailDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAlertsEmailDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<AlertsEmailDto>(id, null);

            return res;
        }

        #endregion

        #region AlertsEmailTemplateDto

        public List<AlertsEmailTemplateDto> GetAllAlertsEmailTemplateDto()
        {
            // Templates are sorted by "name" like the other lookup-style types.
            return GenericRepository.GetAll<AlertsEmailTemplateDto>("name", true, "").ToList();
        }

        public AlertsEmailTemplateDto GetAlertsEmailTemplateDto(Guid id)
        {
            return GenericRepository.Get<AlertsEmailTemplateDto>(id);
        }

        public bool AddAlertsEmailTemplateDto(AlertsEmailTemplateDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAlertsEmailTemplateDto(AlertsEmailTemplateDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAlertsEmailTemplateDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<AlertsEmailTemplateDto>(id, null);

            return res;
        }

        #endregion

        #region AlertsSMSDto

        public List<AlertsSMSDto> GetAllAlertsSMSDto()
        {
            // Null sort column: SMS alert rows have no name ordering.
            return GenericRepository.GetAll<AlertsSMSDto>(null, true, "").ToList();
        }

        public AlertsSMSDto GetAlertsSMSDto(Guid id)
        {
            return GenericRepository.Get<AlertsSMSDto>(id);
        }

        public bool AddAlertsSMSDto(AlertsSMSDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAlertsSMSDto(AlertsSMSDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAlertsSMSDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<AlertsSMSDto>(id, null);

            return res;
        }

        #endregion

        #region AlertsTypeDto

        public List<AlertsTypeDto> GetAllAlertsTypeDto()
        {
            return GenericRepository.GetAll<AlertsTypeDto>("name", true, "").ToList();
        }

        public AlertsTypeDto GetAlertsTypeDto(Guid id)
        {
            return GenericRepository.Get<AlertsTypeDto>(id);
        }

        public bool AddAlertsTypeDto(AlertsTypeDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAlertsTypeDto(AlertsTypeDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAlertsTypeDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<AlertsTypeDto>(id, null);

            return res;
        }

        #endregion

        #region ApprovalDto

        public List<ApprovalDto> GetAllApprovalDto()
        {
            // Approvals are listed without a sort column, so callers needing an order must sort
            // the list themselves.
            return GenericRepository.GetAll<ApprovalDto>(null, true, "").ToList();
        }

        public ApprovalDto GetApprovalDto(Guid id)
        {
            return GenericRepository.Get<ApprovalDto>(id);
        }

        public bool AddApprovalDto(ApprovalDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateApprovalDto(ApprovalDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteApprovalDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<ApprovalDto>(id, null);

            return res;
        }

        /// <summary>
        /// Passes "idGeneral" as the column in place of the key, so every approval row whose
        /// idGeneral equals the given value is targeted, not one row by its own id. One call can
        /// remove many approvals, or none when nothing matches.
        /// </summary>
        public bool DeleteApprovalDtoByIdGeneral(Guid IdGeneral)
        {
            bool res;

            // Only the column argument differs from DeleteApprovalDto. The repository's result is
            // returned as is, and true does not say how many rows went.
            res = GenericRepository.Delete<ApprovalDto>(IdGeneral, "idGeneral");

            return res;
        }

        #endregion

        #region AptitudeExamDto

        public List<AptitudeExamDto> GetAllAptitudeExamDto()
        {
            return GenericRepository.GetAll<AptitudeExamDto>("name", true, "").ToList();
        }

        public AptitudeExamDto GetAptitudeExamDto(Guid id)
        {
            return GenericRepository.Get<AptitudeExamDto>(id);
        }

        public bool AddAptitudeExamDto(AptitudeExamDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAptitudeExamDto(AptitudeExamDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAptitudeExamDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<AptitudeExamDto>(id, null);

            return res;
        }

        #endregion

        #region AptitudeExamEmployeeDto

        public List<AptitudeExamEmployeeDto> GetAllAptitudeExamEmployeeDto()
        {
            // Exam-to-employee rows link two records and are listed unsorted.
            return GenericRepository.GetAll<AptitudeExamEmployeeDto>(null, true, "").ToList();
        }

        public AptitudeExamEmployeeDto GetAptitudeExamEmployeeDto(Guid id)
        {
            return GenericRepository.Get<AptitudeExamEmployeeDto>(id);
        }

        public bool AddAptitudeExamEmployeeDto(AptitudeExamEmployeeDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateAptitudeExamEmployeeDto(AptitudeExamEmployeeDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteAptitudeExamEmployeeDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<AptitudeExamEmployeeDto>(id, null);

            return res;
        }

        #endregion

        #region BioPhotoDto

        public List<BioPhotoDto> GetAllBioPhotoDto()
        {
            // Photo rows are listed unsorted. The whole table is read into memory by ToList, so
            // large tables cost a full load on each call.
            return GenericRepository.GetAll<BioPhotoDto>(null, true, "").ToList();
        }

        public BioPhotoDto GetBioPhotoDto(Guid id)
        {
            return GenericRepository.Get<BioPhotoDto>(id);
        }

        public bool AddBioPhotoDto(BioPhotoDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateBioPhotoDto(BioPhotoDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteBioPhotoDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<BioPhotoDto>(id, null);

            return res;
        }

        #endregion

        #region BreakDto

        public List<BreakDto> GetAllBreakDto()
        {
            // Break rows are listed unsorted. Break types below are sorted by name.
            return GenericRepository.GetAll<BreakDto>(null, true, "").ToList();
        }

        public BreakDto GetBreakDto(Guid id)
        {
            return GenericRepository.Get<BreakDto>(id);
        }

        public bool AddBreakDto(BreakDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateBreakDto(BreakDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteBreakDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<BreakDto>(id, null);

            return res;
        }

        #endregion

        #region BreakTypeDto

        public List<BreakTypeDto> GetAllBreakTypeDto()
        {
            return GenericRepository.GetAll<BreakTypeDto>("name", true, "").ToList();
        }

        public BreakTypeDto GetBreakTypeDto(Guid id)
        {
            return GenericRepository.Get<BreakTypeDto>(id);
        }

        public bool AddBreakTypeDto(BreakTypeDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateBreakTypeDto(BreakTypeDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteBreakTypeDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<BreakTypeDto>(id, null);

            return res;
        }

        #endregion

        #region CanteenMenuDto

        public List<CanteenMenuDto> GetAllCanteenMenuDto()
        {
            // Menus, menu plates, reservations and movements below are all listed unsorted. Only
            // plates and plate types are sorted by name.
            return GenericRepository.GetAll<CanteenMenuDto>(null, true, "").ToList();
        }

        public CanteenMenuDto GetCanteenMenuDto(Guid id)
        {
            return GenericRepository.Get<CanteenMenuDto>(id);
        }

        public bool AddCanteenMenuDto(CanteenMenuDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCanteenMenuDto(CanteenMenuDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCanteenMenuDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CanteenMenuDto>(id, null);

            return res;
        }

        #endregion

        #region CanteenMenuPlateDto

        public List<CanteenMenuPlateDto> GetAllCanteenMenuPlateDto()
        {
            return GenericRepository.GetAll<CanteenMenuPlateDto>(null, true, "").ToList();
        }

        public CanteenMenuPlateDto GetCanteenMenuPlateDto(Guid id)
        {
            return GenericRepository.Get<CanteenMenuPlateDto>(id);
        }

        public bool AddCanteenMenuPlateDto(CanteenMenuPlateDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCanteenMenuPlateDto(CanteenMenuPlateDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCanteenMenuPlateDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CanteenMenuPlateDto>(id, null);

            return res;
        }

        #endregion

        #region CanteenMenuReservationDto

        public List<CanteenMenuReservationDto> GetAllCanteenMenuReservationDto()
        {
            return GenericRepository.GetAll<CanteenMenuReservationDto>(null, true, "").ToList();
        }

        public CanteenMenuReservationDto GetCanteenMenuReservationDto(Guid id)
        {
            return GenericRepository.Get<CanteenMenuReservationDto>(id);
        }

        public bool AddCanteenMenuReservationDto(CanteenMenuReservationDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCanteenMenuReservationDto(CanteenMenuReservationDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCanteenMenuReservationDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CanteenMenuReservationDto>(id, null);

            return res;
        }

        #endregion

        #region CanteenMovementDto

        public List<CanteenMovementDto> GetAllCanteenMovementDto()
        {
            return GenericRepository.GetAll<CanteenMovementDto>(null, true, "").ToList();
        }

        public CanteenMovementDto GetCanteenMovementDto(Guid id)
        {
            return GenericRepository.Get<CanteenMovementDto>(id);
        }

        public bool AddCanteenMovementDto(CanteenMovementDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCanteenMovementDto(CanteenMovementDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCanteenMovementDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CanteenMovementDto>(id, null);

            return res;
        }

        #endregion

        #region CanteenPlateDto

        public List<CanteenPlateDto> GetAllCanteenPlateDto()
        {
            // Sorted by "name" so plate pick lists come back in a fixed order.
            return GenericRepository.GetAll<CanteenPlateDto>("name", true, "").ToList();
        }

        public CanteenPlateDto GetCanteenPlateDto(Guid id)
        {
            return GenericRepository.Get<CanteenPlateDto>(id);
        }

        public bool AddCanteenPlateDto(CanteenPlateDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCanteenPlateDto(CanteenPlateDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCanteenPlateDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CanteenPlateDto>(id, null);

            return res;
        }

        #endregion

        #region CanteenPlateTypeDto

        public List<CanteenPlateTypeDto> GetAllCanteenPlateTypeDto()
        {
            return GenericRepository.GetAll<CanteenPlateTypeDto>("name", true, "").ToList();
        }

        public CanteenPlateTypeDto GetCanteenPlateTypeDto(Guid id)
        {
            return GenericRepository.Get<CanteenPlateTypeDto>(id);
        }

        public bool AddCanteenPlateTypeDto(CanteenPlateTypeDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCanteenPlateTypeDto(CanteenPlateTypeDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCanteenPlateTypeDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CanteenPlateTypeDto>(id, null);

            return res;
        }

        #endregion

        #region CareerFunctionDto

        public List<CareerFunctionDto> GetAllCareerFunctionDto()
        {
            return GenericRepository.GetAll<CareerFunctionDto>("name", true, "").ToList();
        }

        public CareerFunctionDto GetCareerFunctionDto(Guid id)
        {
            return GenericRepository.Get<CareerFunctionDto>(id);
        }

        public bool AddCareerFunctionDto(CareerFunctionDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCareerFunctionDto(CareerFunctionDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCareerFunctionDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CareerFunctionDto>(id, null);

            return res;
        }

        #endregion

        #region CityDto

        public List<CityDto> GetAllCityDto()
        {
            // Cities are sorted by name.
            return GenericRepository.GetAll<CityDto>("name", true, "").ToList();
        }

        public CityDto GetCityDto(Guid id)
        {
            return GenericRepository.Get<CityDto>(id);
        }

        public bool AddCityDto(CityDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCityDto(CityDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCityDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CityDto>(id, null);

            return res;
        }

        #endregion

        #region CloudServiceDto

        public List<CloudServiceDto> GetAllCloudServiceDto()
        {
            return GenericRepository.GetAll<CloudServiceDto>("name", true, "").ToList();
        }

        public CloudServiceDto GetCloudServiceDto(Guid id)
        {
            return GenericRepository.Get<CloudServiceDto>(id);
        }

        public bool AddCloudServiceDto(CloudServiceDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCloudServiceDto(CloudServiceDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCloudServiceDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CloudServiceDto>(id, null);

            return res;
        }

        #endregion

        #region CloudServiceEmployeeDto

        public List<CloudServiceEmployeeDto> GetAllCloudServiceEmployeeDto()
        {
            // Cloud service to employee link rows are listed unsorted.
            return GenericRepository.GetAll<CloudServiceEmployeeDto>(null, true, "").ToList();
        }

        public CloudServiceEmployeeDto GetCloudServiceEmployeeDto(Guid id)
        {
            return GenericRepository.Get<CloudServiceEmployeeDto>(id);
        }

        public bool AddCloudServiceEmployeeDto(CloudServiceEmployeeDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCloudServiceEmployeeDto(CloudServiceEmployeeDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCloudServiceEmployeeDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CloudServiceEmployeeDto>(id, null);

            return res;
        }

        #endregion

        #region CloudServiceTypeDto

        public List<CloudServiceTypeDto> GetAllCloudServiceTypeDto()
        {
            return GenericRepository.GetAll<CloudServiceTypeDto>("name", true, "").ToList();
        }

        public CloudServiceTypeDto GetCloudServiceTypeDto(Guid id)
        {
            return GenericRepository.Get<CloudServiceTypeDto>(id);
        }

        public bool AddCloudServiceTypeDto(CloudServiceTypeDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCloudServiceTypeDto(CloudServiceTypeDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCloudServiceTypeDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CloudServiceTypeDto>(id, null);

            return res;
        }

        #endregion

        #region CommandsDeviceDto

        public List<CommandsDeviceDto> GetAllCommandsDeviceDto()
        {
            // Device command rows are listed unsorted. Command device types below are sorted by
            // name.
            return GenericRepository.GetAll<CommandsDeviceDto>(null, true, "").ToList();
        }

        public CommandsDeviceDto GetCommandsDeviceDto(Guid id)
        {
            return GenericRepository.Get<CommandsDeviceDto>(id);
        }

        public bool AddCommandsDeviceDto(CommandsDeviceDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCommandsDeviceDto(CommandsDeviceDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCommandsDeviceDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CommandsDeviceDto>(id, null);

            return res;
        }

        #endregion

        #region CommandsDevicesTypeDto

        public List<CommandsDevicesTypeDto> GetAllCommandsDevicesTypeDto()
        {
            return GenericRepository.GetAll<CommandsDevicesTypeDto>("name", true, "").ToList();
        }

        public CommandsDevicesTypeDto GetCommandsDevicesTypeDto(Guid id)
        {
            return GenericRepository.Get<CommandsDevicesTypeDto>(id);
        }

        public bool AddCommandsDevicesTypeDto(CommandsDevicesTypeDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCommandsDevicesTypeDto(CommandsDevicesTypeDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCommandsDevicesTypeDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CommandsDevicesTypeDto>(id, null);

            return res;
        }

        #endregion

        #region CompensatoryBreakManualAdjustmentDto

        public List<CompensatoryBreakManualAdjustmentDto> GetAllCompensatoryBreakManualAdjustmentDto()
        {
            // Manual adjustment rows are listed unsorted.
            return GenericRepository.GetAll<CompensatoryBreakManualAdjustmentDto>(null, true, "").ToList();
        }

        public CompensatoryBreakManualAdjustmentDto GetCompensatoryBreakManualAdjustmentDto(Guid id)
        {
            return GenericRepository.Get<CompensatoryBreakManualAdjustmentDto>(id);
        }

        public bool AddCompensatoryBreakManualAdjustmentDto(CompensatoryBreakManualAdjustmentDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateCompensatoryBreakManualAdjustmentDto(CompensatoryBreakManualAdjustmentDto dto)
        {
            bool res;
            // The stamp comes before the update, as elsewhere, so a failed update still leaves the
            // changed UpdatedAt on the caller's object.
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteCompensatoryBreakManualAdjustmentDto(Guid id)
        {
            bool res;

            res = GenericRepository.Delete<CompensatoryBreakManualAdjustmentDto>(id, null);

            return res;
        }

        #endregion

        #region ConstructionCostCenterDto

        public List<ConstructionCostCenterDto> GetAllConstructionCostCenterDto()
        {
            // Cost centres are listed unsorted, unlike most other named lookup types in this
            // class.
            return GenericRepository.GetAll<ConstructionCostCenterDto>(null, true, "").ToList();
        }

        public ConstructionCostCenterDto GetConstructionCostCenterDto(Guid id)
        {
            return GenericRepository.Get<ConstructionCostCenterDto>(id);
        }

        public bool AddConstructionCostCenterDto(ConstructionCostCenterDto dto)
        {
            bool res;

            res = GenericRepository.Insert(dto);

            return res;
        }

        public bool UpdateConstructionCostCenterDto(ConstructionCostCenterDto dto)
        {
            bool res;
            dto.UpdatedAt = DateTime.Now;

            res = GenericRepository.Update(dto);

            return res;
        }

        public bool DeleteConstructionCostCenterDto(Guid id)
        {
            bool res;

            // Deletes by the record's own key, since the column argument is null.
            res = GenericRepository.Delete<ConstructionCostCenterDto>(id, null);

            return res;
        }

        #endregion
    }
}
