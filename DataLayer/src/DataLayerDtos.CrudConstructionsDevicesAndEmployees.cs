/*
 * Exposes create, read, update and delete operations for construction, contingent, contract,
 * cost-center, country, department, device, document and employee records, and each one forwards
 * to GenericRepository with the record type as the generic argument. Reads return either a new
 * List or a single record looked up by Guid, and writes and deletes pass the repository's bool
 * result straight back. Every Update method first stamps UpdatedAt on the caller's object with the
 * local clock and then hands that same object to the repository. Several list reads pass "name" to
 * GetAll, the link and employee types call it with no argument, and the document list also adds a
 * path filter chosen by a flag. The methods keep nothing between calls, so they can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Repositories;
using track.domain.Entities;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region ConstructionDeviceDto

        /// <summary>
        /// GetAll is called with no argument here, unlike the construction list below that passes
        /// "name". ToList copies whatever sequence the repository yields into a fresh List, so
        /// callers can add or remove items without affecting the repository's result.
        /// </summary>
        public List<ConstructionDeviceDto> GetAllConstructionDeviceDto()
        {
            return GenericRepository.GetAll<ConstructionDeviceDto>().ToList();
        }

        /// <summary>
        /// Looks up one record by its Guid and returns whatever GenericRepository.Get gives back.
        /// Whether an id with no stored row yields null or throws is decided inside the repository,
        /// not here.
        /// </summary>
        public ConstructionDeviceDto GetConstructionDeviceDto(Guid id)
        {
            return GenericRepository.Get<ConstructionDeviceDto>(id);
        }

        /// <summary>
        /// The dto is passed through unchanged. No key or timestamp is set before Insert, so the
        /// repository receives exactly the UpdatedAt and key values the caller left on the object.
        /// </summary>
        public bool AddConstructionDeviceDto(ConstructionDeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateConstructionDeviceDto(ConstructionDeviceDto dto)
        {
            // The stamp is written before Update runs, so it is part of the data the repository
            // receives. Because it changes the caller's own instance, UpdatedAt stays changed even
            // when Update returns false.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// The type argument is the only thing that tells the repository which kind of record the
        /// bare Guid refers to. The bool result is returned as is.
        /// </summary>
        public bool DeleteConstructionDeviceDto(Guid id)
        {
            return GenericRepository.Delete<ConstructionDeviceDto>(id);
        }

        #endregion ConstructionDeviceDto

        #region ConstructionDto

        /// <summary>
        /// Passes "name" to GetAll. The same string is used for every named type in this file, such
        /// as country, department and device type, while the employee and link types omit it.
        /// </summary>
        public List<ConstructionDto> GetAllConstructionDto()
        {
            return GenericRepository.GetAll<ConstructionDto>("name").ToList();
        }

        public ConstructionDto GetConstructionDto(Guid id)
        {
            return GenericRepository.Get<ConstructionDto>(id);
        }

        /// <summary>
        /// No check for an existing record with the same key is made here. Any duplicate handling
        /// belongs to GenericRepository.Insert and reaches the caller only through its bool result.
        /// </summary>
        public bool AddConstructionDto(ConstructionDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateConstructionDto(ConstructionDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// This method issues a single delete for the construction's own Guid. It sends no delete
        /// for related construction-device or construction-employee records, so any cascade would
        /// have to come from the store itself.
        /// </summary>
        public bool DeleteConstructionDto(Guid id)
        {
            return GenericRepository.Delete<ConstructionDto>(id);
        }

        #endregion ConstructionDto

        #region ConstructionEmployeeDto

        /// <summary>
        /// Unlike the construction list just above, no "name" is passed, which matches the other
        /// link types built from two related records.
        /// </summary>
        public List<ConstructionEmployeeDto> GetAllConstructionEmployeeDto()
        {
            return GenericRepository.GetAll<ConstructionEmployeeDto>().ToList();
        }

        public ConstructionEmployeeDto GetConstructionEmployeeDto(Guid id)
        {
            return GenericRepository.Get<ConstructionEmployeeDto>(id);
        }

        public bool AddConstructionEmployeeDto(ConstructionEmployeeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateConstructionEmployeeDto(ConstructionEmployeeDto dto)
        {
            // Without this assignment the repository would receive whatever UpdatedAt the object
            // already carried, for example the value it had when it was loaded.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteConstructionEmployeeDto(Guid id)
        {
            return GenericRepository.Delete<ConstructionEmployeeDto>(id);
        }

        #endregion ConstructionEmployeeDto

        #region ContingentDto

        /// <summary>
        /// Contingent records are listed with the same "name" argument as the other named types.
        /// The result is a new List each time, so two calls never share an instance.
        /// </summary>
        public List<ContingentDto> GetAllContingentDto()
        {
            return GenericRepository.GetAll<ContingentDto>("name").ToList();
        }

        public ContingentDto GetContingentDto(Guid id)
        {
            return GenericRepository.Get<ContingentDto>(id);
        }

        public bool AddContingentDto(ContingentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateContingentDto(ContingentDto dto)
        {
            // The stamp takes the time of the save, not of the load. An object read at 09:00 and
            // saved at 09:30 is sent to the repository with UpdatedAt set to 09:30.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteContingentDto(Guid id)
        {
            return GenericRepository.Delete<ContingentDto>(id);
        }

        #endregion ContingentDto

        #region ContractDto

        /// <summary>
        /// Contract lists are fetched with "name", like constructions and cost centers, and
        /// materialized immediately by ToList.
        /// </summary>
        public List<ContractDto> GetAllContractDto()
        {
            return GenericRepository.GetAll<ContractDto>("name").ToList();
        }

        public ContractDto GetContractDto(Guid id)
        {
            return GenericRepository.Get<ContractDto>(id);
        }

        public bool AddContractDto(ContractDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateContractDto(ContractDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Removing a contract by its own id sends no delete for its employee links.
        /// DeleteEmployeeContractDtoByContract further down is the call that targets those links by
        /// contract id.
        /// </summary>
        public bool DeleteContractDto(Guid id)
        {
            return GenericRepository.Delete<ContractDto>(id);
        }

        #endregion ContractDto

        #region CostCenterDto

        /// <summary>
        /// Follows the same pattern as the other named types: GetAll with "name", then ToList.
        /// </summary>
        public List<CostCenterDto> GetAllCostCenterDto()
        {
            return GenericRepository.GetAll<CostCenterDto>("name").ToList();
        }

        public CostCenterDto GetCostCenterDto(Guid id)
        {
            return GenericRepository.Get<CostCenterDto>(id);
        }

        public bool AddCostCenterDto(CostCenterDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCostCenterDto(CostCenterDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteCostCenterDto(Guid id)
        {
            return GenericRepository.Delete<CostCenterDto>(id);
        }

        #endregion CostCenterDto

        #region CountryDto

        public List<CountryDto> GetAllCountryDto()
        {
            return GenericRepository.GetAll<CountryDto>("name").ToList();
        }

        public CountryDto GetCountryDto(Guid id)
        {
            // A lookup by Guid only. This layer offers no way to find a country by name, even
            // though the list is requested with "name".
            return GenericRepository.Get<CountryDto>(id);
        }

        public bool AddCountryDto(CountryDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateCountryDto(CountryDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteCountryDto(Guid id)
        {
            return GenericRepository.Delete<CountryDto>(id);
        }

        #endregion CountryDto

        #region DepartmentDto

        /// <summary>
        /// Department records are listed with "name" and copied into a new List before returning.
        /// </summary>
        public List<DepartmentDto> GetAllDepartmentDto()
        {
            return GenericRepository.GetAll<DepartmentDto>("name").ToList();
        }

        public DepartmentDto GetDepartmentDto(Guid id)
        {
            return GenericRepository.Get<DepartmentDto>(id);
        }

        public bool AddDepartmentDto(DepartmentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateDepartmentDto(DepartmentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteDepartmentDto(Guid id)
        {
            return GenericRepository.Delete<DepartmentDto>(id);
        }

        #endregion DepartmentDto

        #region DeviceDto

        /// <summary>
        /// Device records are read with "name". The device-to-construction links come from
        /// GetAllConstructionDeviceDto, which omits that argument.
        /// </summary>
        public List<DeviceDto> GetAllDeviceDto()
        {
            return GenericRepository.GetAll<DeviceDto>("name").ToList();
        }

        public DeviceDto GetDeviceDto(Guid id)
        {
            return GenericRepository.Get<DeviceDto>(id);
        }

        public bool AddDeviceDto(DeviceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateDeviceDto(DeviceDto dto)
        {
            // DateTime.Now is the server's local time. A save at 14:05 on a server at UTC+2 stores
            // 14:05, not 12:05, and it stores the same clock value as every other Update method
            // here.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteDeviceDto(Guid id)
        {
            return GenericRepository.Delete<DeviceDto>(id);
        }

        #endregion DeviceDto

        #region DeviceTypeBrandDto

        /// <summary>
        /// Brand, type and model records are all listed with "name" in the same way, each as a
        /// separate call with its own type argument.
        /// </summary>
        public List<DeviceTypeBrandDto> GetAllDeviceTypeBrandDto()
        {
            return GenericRepository.GetAll<DeviceTypeBrandDto>("name").ToList();
        }

        public DeviceTypeBrandDto GetDeviceTypeBrandDto(Guid id)
        {
            return GenericRepository.Get<DeviceTypeBrandDto>(id);
        }

        public bool AddDeviceTypeBrandDto(DeviceTypeBrandDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateDeviceTypeBrandDto(DeviceTypeBrandDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteDeviceTypeBrandDto(Guid id)
        {
            return GenericRepository.Delete<DeviceTypeBrandDto>(id);
        }

        #endregion DeviceTypeBrandDto

        #region DeviceTypeDto

        public List<DeviceTypeDto> GetAllDeviceTypeDto()
        {
            return GenericRepository.GetAll<DeviceTypeDto>("name").ToList();
        }

        public DeviceTypeDto GetDeviceTypeDto(Guid id)
        {
            return GenericRepository.Get<DeviceTypeDto>(id);
        }

        public bool AddDeviceTypeDto(DeviceTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Stamps UpdatedAt and then calls Update. A false result gives no detail and does not undo
        /// the stamp on the object.
        /// </summary>
        public bool UpdateDeviceTypeDto(DeviceTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteDeviceTypeDto(Guid id)
        {
            return GenericRepository.Delete<DeviceTypeDto>(id);
        }

        #endregion DeviceTypeDto

        #region DeviceTypeModelDto

        /// <summary>
        /// Device type models use the same "name" list call as brands and types.
        /// </summary>
        public List<DeviceTypeModelDto> GetAllDeviceTypeModelDto()
        {
            return GenericRepository.GetAll<DeviceTypeModelDto>("name").ToList();
        }

        public DeviceTypeModelDto GetDeviceTypeModelDto(Guid id)
        {
            return GenericRepository.Get<DeviceTypeModelDto>(id);
        }

        public bool AddDeviceTypeModelDto(DeviceTypeModelDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateDeviceTypeModelDto(DeviceTypeModelDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteDeviceTypeModelDto(Guid id)
        {
            return GenericRepository.Delete<DeviceTypeModelDto>(id);
        }

        #endregion DeviceTypeModelDto

        #region DocumentDto

        /// <summary>
        /// forAccess defaults to false, so a plain GetAllDocumentDto() call sends "AND path IS NOT
        /// NULL" and GetAllDocumentDto(true) sends "AND path IS NULL". The two calls pick disjoint
        /// sets by the path column, so no single call here returns both. Each fragment starts with
        /// AND, so it forms valid SQL only after another condition.
        /// </summary>
        public List<DocumentDto> GetAllDocumentDto(bool forAccess = false)
        {
            return GenericRepository.GetAll<DocumentDto>("name", true, forAccess ? "AND path IS NULL" : "AND path IS NOT NULL").ToList();
        }

        public DocumentDto GetDocumentDto(Guid id)
        {
            return GenericRepository.Get<DocumentDto>(id);
        }

        public bool AddDocumentDto(DocumentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateDocumentDto(DocumentDto dto)
        {
            // Documents get the same update stamp as every other type. The path column used by the
            // list filter is not touched here, so an update keeps a document on the same side of
            // that filter unless the caller changed path.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteDocumentDto(Guid id)
        {
            return GenericRepository.Delete<DocumentDto>(id);
        }

        #endregion DocumentDto

        #region DocumentTypeDto

        /// <summary>
        /// Document types are listed with "name" and no path filter. That filter applies only to
        /// GetAllDocumentDto.
        /// </summary>
        public List<DocumentTypeDto> GetAllDocumentTypeDto()
        {
            return GenericRepository.GetAll<DocumentTypeDto>("name").ToList();
        }

        public DocumentTypeDto GetDocumentTypeDto(Guid id)
        {
            return GenericRepository.Get<DocumentTypeDto>(id);
        }

        public bool AddDocumentTypeDto(DocumentTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateDocumentTypeDto(DocumentTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteDocumentTypeDto(Guid id)
        {
            return GenericRepository.Delete<DocumentTypeDto>(id);
        }

        #endregion DocumentTypeDto

        #region EmployeeAlertDto

        /// <summary>
        /// Employee alerts are listed without "name", like every Employee-prefixed type in this
        /// file.
        /// </summary>
        public List<EmployeeAlertDto> GetAllEmployeeAlertDto()
        {
            return GenericRepository.GetAll<EmployeeAlertDto>().ToList();
        }

        public EmployeeAlertDto GetEmployeeAlertDto(Guid id)
        {
            return GenericRepository.Get<EmployeeAlertDto>(id);
        }

        public bool AddEmployeeAlertDto(EmployeeAlertDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeAlertDto(EmployeeAlertDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeAlertDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeAlertDto>(id);
        }

        #endregion EmployeeAlertDto

        #region EmployeeAutomaticInOutDto

        /// <summary>
        /// Lists every automatic in/out record the repository returns for this type, with no
        /// argument to narrow the set.
        /// </summary>
        public List<EmployeeAutomaticInOutDto> GetAllEmployeeAutomaticInOutDto()
        {
            return GenericRepository.GetAll<EmployeeAutomaticInOutDto>().ToList();
        }

        public EmployeeAutomaticInOutDto GetEmployeeAutomaticInOutDto(Guid id)
        {
            return GenericRepository.Get<EmployeeAutomaticInOutDto>(id);
        }

        public bool AddEmployeeAutomaticInOutDto(EmployeeAutomaticInOutDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeAutomaticInOutDto(EmployeeAutomaticInOutDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeAutomaticInOutDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeAutomaticInOutDto>(id);
        }

        #endregion EmployeeAutomaticInOutDto

        #region EmployeeBioPhotoDto

        /// <summary>
        /// Each call returns a new List of photo records. If GetAll is deferred, the read happens
        /// here, at ToList, and not later in the caller.
        /// </summary>
        public List<EmployeeBioPhotoDto> GetAllEmployeeBioPhotoDto()
        {
            return GenericRepository.GetAll<EmployeeBioPhotoDto>().ToList();
        }

        public EmployeeBioPhotoDto GetEmployeeBioPhotoDto(Guid id)
        {
            return GenericRepository.Get<EmployeeBioPhotoDto>(id);
        }

        public bool AddEmployeeBioPhotoDto(EmployeeBioPhotoDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeBioPhotoDto(EmployeeBioPhotoDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeBioPhotoDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeBioPhotoDto>(id);
        }

        #endregion EmployeeBioPhotoDto

        #region EmployeeCareerFunctionDto

        /// <summary>
        /// Same no-argument GetAll as the other employee link types, copied into a List before
        /// returning.
        /// </summary>
        public List<EmployeeCareerFunctionDto> GetAllEmployeeCareerFunctionDto()
        {
            return GenericRepository.GetAll<EmployeeCareerFunctionDto>().ToList();
        }

        public EmployeeCareerFunctionDto GetEmployeeCareerFunctionDto(Guid id)
        {
            return GenericRepository.Get<EmployeeCareerFunctionDto>(id);
        }

        public bool AddEmployeeCareerFunctionDto(EmployeeCareerFunctionDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeCareerFunctionDto(EmployeeCareerFunctionDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeCareerFunctionDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeCareerFunctionDto>(id);
        }

        #endregion EmployeeCareerFunctionDto

        #region EmployeeContingentDto

        /// <summary>
        /// Lists employee-contingent records with no argument. The contingent values below are a
        /// separate type with their own list call.
        /// </summary>
        public List<EmployeeContingentDto> GetAllEmployeeContingentDto()
        {
            return GenericRepository.GetAll<EmployeeContingentDto>().ToList();
        }

        public EmployeeContingentDto GetEmployeeContingentDto(Guid id)
        {
            return GenericRepository.Get<EmployeeContingentDto>(id);
        }

        public bool AddEmployeeContingentDto(EmployeeContingentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeContingentDto(EmployeeContingentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeContingentDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeContingentDto>(id);
        }

        #endregion EmployeeContingentDto

        #region EmployeeContingentValueDto

        /// <summary>
        /// Values are read through their own type argument, so this list holds only
        /// EmployeeContingentValueDto records, not contingents.
        /// </summary>
        public List<EmployeeContingentValueDto> GetAllEmployeeContingentValueDto()
        {
            return GenericRepository.GetAll<EmployeeContingentValueDto>().ToList();
        }

        public EmployeeContingentValueDto GetEmployeeContingentValueDto(Guid id)
        {
            return GenericRepository.Get<EmployeeContingentValueDto>(id);
        }

        public bool AddEmployeeContingentValueDto(EmployeeContingentValueDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeContingentValueDto(EmployeeContingentValueDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeContingentValueDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeContingentValueDto>(id);
        }

        #endregion EmployeeContingentValueDto

        #region EmployeeContractDto

        /// <summary>
        /// Lists employee-contract links with no argument.
        /// </summary>
        public List<EmployeeContractDto> GetAllEmployeeContractDto()
        {
            return GenericRepository.GetAll<EmployeeContractDto>().ToList();
        }

        public EmployeeContractDto GetEmployeeContractDto(Guid id)
        {
            return GenericRepository.Get<EmployeeContractDto>(id);
        }

        public bool AddEmployeeContractDto(EmployeeContractDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeContractDto(EmployeeContractDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeContractDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeContractDto>(id);
        }

        /// <summary>
        /// Unlike the one-argument Delete calls, this one passes "idContract" with the Guid, so the
        /// given value is matched against that column instead of the record's own id. Calling it
        /// with a record's own id instead of a contract id uses the wrong column.
        /// </summary>
        public bool DeleteEmployeeContractDtoByContract(Guid idContract)
        {
            return GenericRepository.Delete<EmployeeContractDto>(idContract, "idContract");
        }

        #endregion EmployeeContractDto

        #region EmployeeCostCenterAllocationDto

        /// <summary>
        /// Cost-center allocations are read with the no-argument GetAll, like the plain employee
        /// cost-center list just below.
        /// </summary>
        public List<EmployeeCostCenterAllocationDto> GetAllEmployeeCostCenterAllocationDto()
        {
            return GenericRepository.GetAll<EmployeeCostCenterAllocationDto>().ToList();
        }

        public EmployeeCostCenterAllocationDto GetEmployeeCostCenterAllocationDto(Guid id)
        {
            return GenericRepository.Get<EmployeeCostCenterAllocationDto>(id);
        }

        public bool AddEmployeeCostCenterAllocationDto(EmployeeCostCenterAllocationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeCostCenterAllocationDto(EmployeeCostCenterAllocationDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeCostCenterAllocationDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeCostCenterAllocationDto>(id);
        }

        #endregion EmployeeCostCenterAllocationDto

        #region EmployeeCostCenterDto

        /// <summary>
        /// Returns employee cost-center links as a new List on each call.
        /// </summary>
        public List<EmployeeCostCenterDto> GetAllEmployeeCostCenterDto()
        {
            return GenericRepository.GetAll<EmployeeCostCenterDto>().ToList();
        }

        public EmployeeCostCenterDto GetEmployeeCostCenterDto(Guid id)
        {
            return GenericRepository.Get<EmployeeCostCenterDto>(id);
        }

        public bool AddEmployeeCostCenterDto(EmployeeCostCenterDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeCostCenterDto(EmployeeCostCenterDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeCostCenterDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeCostCenterDto>(id);
        }

        #endregion EmployeeCostCenterDto

        #region EmployeeDataChangedDto

        /// <summary>
        /// Records of this type are read, added, stamped and deleted the same way as the others.
        /// Nothing here writes one automatically when another employee record changes.
        /// </summary>
        public List<EmployeeDataChangedDto> GetAllEmployeeDataChangedDto()
        {
            return GenericRepository.GetAll<EmployeeDataChangedDto>().ToList();
        }

        public EmployeeDataChangedDto GetEmployeeDataChangedDto(Guid id)
        {
            return GenericRepository.Get<EmployeeDataChangedDto>(id);
        }

        public bool AddEmployeeDataChangedDto(EmployeeDataChangedDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeDataChangedDto(EmployeeDataChangedDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeDataChangedDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeDataChangedDto>(id);
        }

        #endregion EmployeeDataChangedDto

        #region EmployeeDocumentTypeDto

        /// <summary>
        /// Lists the employee document-type links with no argument and no path filter.
        /// </summary>
        public List<EmployeeDocumentTypeDto> GetAllEmployeeDocumentTypeDto()
        {
            return GenericRepository.GetAll<EmployeeDocumentTypeDto>().ToList();
        }

        public EmployeeDocumentTypeDto GetEmployeeDocumentTypeDto(Guid id)
        {
            return GenericRepository.Get<EmployeeDocumentTypeDto>(id);
        }

        public bool AddEmployeeDocumentTypeDto(EmployeeDocumentTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeDocumentTypeDto(EmployeeDocumentTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeDocumentTypeDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeDocumentTypeDto>(id);
        }

        #endregion EmployeeDocumentTypeDto

        #region EmployeeDto

        /// <summary>
        /// Employees are listed with the no-argument GetAll rather than with "name".
        /// </summary>
        public List<EmployeeDto> GetAllEmployeeDto()
        {
            return GenericRepository.GetAll<EmployeeDto>().ToList();
        }

        public EmployeeDto GetEmployeeDto(Guid id)
        {
            return GenericRepository.Get<EmployeeDto>(id);
        }

        public bool AddEmployeeDto(EmployeeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeDto(EmployeeDto dto)
        {
            // Stamps the employee record before Update. If the same object is saved twice, the
            // second save carries the later time.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeDto>(id);
        }

        #endregion EmployeeDto

        #region EmployeeFaceDto

        /// <summary>
        /// Returns a new List of face records on each call. This region offers list, get and add
        /// calls only.
        /// </summary>
        public List<EmployeeFaceDto> GetAllEmployeeFaceDto()
        {
            return GenericRepository.GetAll<EmployeeFaceDto>().ToList();
        }

        /// <summary>
        /// Looks up a face record by Guid. Whether a missing id gives null or throws depends on
        /// GenericRepository.Get.
        /// </summary>
        public EmployeeFaceDto GetEmployeeFaceDto(Guid id)
        {
            return GenericRepository.Get<EmployeeFaceDto>(id);
        }

        /// <summary>
        /// Like every Add method in this file, it sets no UpdatedAt before Insert and returns the
        /// repository's bool unchanged.
        /// </summary>
        public bool AddEmployeeFaceDto(EmployeeFaceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        #endregion EmployeeFaceDto
    }
}
