/*
 * Gives per-entity data access for a run of DTO types through the shared GenericRepository: list
 * all, fetch one by Guid, insert, update and delete, each returning the repository's result
 * directly. Every Update method stamps UpdatedAt with local DateTime.Now on the caller's object
 * before handing it over; Insert methods set no timestamps here. A helper region narrows
 * export-model lookups in two ways: by appending SQL condition text to GetAll, or by running
 * parameterized SQL through QueryCustom that skips rows whose deletedAt is set. Audit logs can
 * only be added and expenses only listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.infrastructure.logging;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region UserSector

        /// <summary>
        /// Copies the repository's sequence into a new List, so callers can index or change it
        /// without running the query again. Every GetAll method below follows this pattern.
        /// </summary>
        public List<UserSectorDto> GetAllUserSectorDto()
        {
            return GenericRepository.GetAll<UserSectorDto>().ToList();
        }

        /// <summary>
        /// Returns whatever GenericRepository.Get yields for the id. Nothing here checks for
        /// Guid.Empty or a missing row first.
        /// </summary>
        public UserSectorDto GetUserSectorDto(Guid id)
        {
            return GenericRepository.Get<UserSectorDto>(id);
        }

        /// <summary>
        /// Passes the caller's object straight to Insert. No id, CreatedAt or UpdatedAt is set
        /// here, so the caller must fill anything the table needs.
        /// </summary>
        public bool AddUserSectorDto(UserSectorDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Writes UpdatedAt on the instance passed in, so the caller sees the new timestamp even if
        /// Update returns false. DateTime.Now is local server time, not UTC.
        /// </summary>
        public bool UpdateUserSectorDto(UserSectorDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Deletes by id alone. No dependent rows are looked up before the call.
        /// </summary>
        public bool DeleteUserSectorDto(Guid id)
        {
            return GenericRepository.Delete<UserSectorDto>(id);
        }

        #endregion UserSector

        #region UserVerificationCode

        /// <summary>
        /// No filter by user or state is applied, so the whole set of codes is read. Callers must
        /// narrow it themselves.
        /// </summary>
        public List<UserVerificationCodeDto> GetAllUserVerificationCodeDto()
        {
            return GenericRepository.GetAll<UserVerificationCodeDto>().ToList();
        }

        public UserVerificationCodeDto GetUserVerificationCodeDto(Guid id)
        {
            return GenericRepository.Get<UserVerificationCodeDto>(id);
        }

        public bool AddUserVerificationCodeDto(UserVerificationCodeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateUserVerificationCodeDto(UserVerificationCodeDto dto)
        {
            // Same stamp-then-update order as the other Update methods. Moving the assignment
            // after the call would leave the stored row with its old UpdatedAt.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteUserVerificationCodeDto(Guid id)
        {
            return GenericRepository.Delete<UserVerificationCodeDto>(id);
        }

        #endregion UserVerificationCode

        #region VacationConfiguration

        /// <summary>
        /// Unlike the plain GetAll calls, this one passes the column name firstYear and true. The
        /// export helpers below pass the same two leading arguments before their extra condition
        /// text.
        /// </summary>
        public List<VacationConfigurationDto> GetAllVacationConfigurationDto()
        {
            return GenericRepository.GetAll<VacationConfigurationDto>("firstYear", true).ToList();
        }

        public VacationConfigurationDto GetVacationConfigurationDto(Guid id)
        {
            return GenericRepository.Get<VacationConfigurationDto>(id);
        }

        public bool AddVacationConfigurationDto(VacationConfigurationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVacationConfigurationDto(VacationConfigurationDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVacationConfigurationDto(Guid id)
        {
            return GenericRepository.Delete<VacationConfigurationDto>(id);
        }

        #endregion VacationConfiguration

        #region VacationEnhancementRule

        /// <summary>
        /// Uses the same column-and-flag form of GetAll as VacationConfiguration, here with
        /// maxAbsences.
        /// </summary>
        public List<VacationEnhancementRuleDto> GetAllVacationEnhancementRuleDto()
        {
            return GenericRepository.GetAll<VacationEnhancementRuleDto>("maxAbsences", true).ToList();
        }

        public VacationEnhancementRuleDto GetVacationEnhancementRuleDto(Guid id)
        {
            return GenericRepository.Get<VacationEnhancementRuleDto>(id);
        }

        public bool AddVacationEnhancementRuleDto(VacationEnhancementRuleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVacationEnhancementRuleDto(VacationEnhancementRuleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVacationEnhancementRuleDto(Guid id)
        {
            return GenericRepository.Delete<VacationEnhancementRuleDto>(id);
        }

        #endregion VacationEnhancementRule

        #region ExportModel

        #region ExportModelGroup

        /// <summary>
        /// Lists every group, active or not, with the column name and true.
        /// GetActiveExportModelGroupDto adds the active condition to the same call.
        /// </summary>
        public List<ExportModelGroupDto> GetAllExportModelGroupDto()
        {
            return GenericRepository.GetAll<ExportModelGroupDto>("name", true).ToList();
        }

        public ExportModelGroupDto GetExportModelGroupDto(Guid id)
        {
            return GenericRepository.Get<ExportModelGroupDto>(id);
        }

        public bool AddExportModelGroupDto(ExportModelGroupDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateExportModelGroupDto(ExportModelGroupDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteExportModelGroupDto(Guid id)
        {
            return GenericRepository.Delete<ExportModelGroupDto>(id);
        }

        #endregion ExportModelGroup

        #region ExportFieldCatalog

        /// <summary>
        /// Returns catalog rows for all entity types. GetExportFieldCatalogDtoByEntity narrows them
        /// to one entity plus rows with a null entityType.
        /// </summary>
        public List<ExportFieldCatalogDto> GetAllExportFieldCatalogDto()
        {
            return GenericRepository.GetAll<ExportFieldCatalogDto>("entityType", true).ToList();
        }

        public ExportFieldCatalogDto GetExportFieldCatalogDto(Guid id)
        {
            return GenericRepository.Get<ExportFieldCatalogDto>(id);
        }

        public bool AddExportFieldCatalogDto(ExportFieldCatalogDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateExportFieldCatalogDto(ExportFieldCatalogDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteExportFieldCatalogDto(Guid id)
        {
            return GenericRepository.Delete<ExportFieldCatalogDto>(id);
        }

        #endregion ExportFieldCatalog

        #region ExportModel

        /// <summary>
        /// Lists models of every group with the entityType column argument.
        /// GetExportModelDtoByGroup adds a group and active condition to this same call.
        /// </summary>
        public List<ExportModelDto> GetAllExportModelDto()
        {
            return GenericRepository.GetAll<ExportModelDto>("entityType", true).ToList();
        }

        /// <summary>
        /// Looks a model up by primary key. The three-argument overload further down finds one by
        /// group, entity type and output format instead.
        /// </summary>
        public ExportModelDto GetExportModelDto(Guid id)
        {
            return GenericRepository.Get<ExportModelDto>(id);
        }

        public bool AddExportModelDto(ExportModelDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateExportModelDto(ExportModelDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteExportModelDto(Guid id)
        {
            return GenericRepository.Delete<ExportModelDto>(id);
        }

        #endregion ExportModel

        #region ExportModelField

        public List<ExportModelFieldDto> GetAllExportModelFieldDto()
        {
            // Passes fieldOrder as the column argument. The catalog-joined helper below orders by
            // emf.fieldOrder ASC explicitly in its own SQL.
            return GenericRepository.GetAll<ExportModelFieldDto>("fieldOrder", true).ToList();
        }

        public ExportModelFieldDto GetExportModelFieldDto(Guid id)
        {
            return GenericRepository.Get<ExportModelFieldDto>(id);
        }

        public bool AddExportModelFieldDto(ExportModelFieldDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateExportModelFieldDto(ExportModelFieldDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteExportModelFieldDto(Guid id)
        {
            return GenericRepository.Delete<ExportModelFieldDto>(id);
        }

        #endregion ExportModelField

        #endregion ExportModel

        #region ExportModel - Custom Helpers

        public List<ExportModelGroupDto> GetActiveExportModelGroupDto()
        {
            // The third argument is raw condition text added to the repository's query, so only
            // groups with isActive = 1 are returned.
            return GenericRepository.GetAll<ExportModelGroupDto>("name", true, "AND isActive = 1")
                .ToList();
        }

        /// <summary>
        /// Builds the condition from the group Guid and an optional active filter. Example:
        /// onlyActive false yields only AND idExportModelGroup = '&lt;guid&gt;', while the default
        /// true also appends AND isActive = 1. Guid.Empty is not rejected; it just matches rows
        /// holding that value.
        /// </summary>
        public List<ExportModelDto> GetExportModelDtoByGroup(Guid idExportModelGroup, bool onlyActive = true)
        {
            // The leading space keeps the appended condition apart from the closing quote of the
            // group clause it follows.
            var filter = onlyActive ? " AND isActive = 1" : string.Empty;
            return GenericRepository.GetAll<ExportModelDto>("entityType", true, $"AND idExportModelGroup = '{idExportModelGroup}'{filter}")
                .ToList();
        }

        /// <summary>
        /// Returns null without querying when the group is Guid.Empty or either string is null,
        /// empty or whitespace. Callers therefore get null both for bad input and for no match.
        /// </summary>
        public ExportModelDto GetExportModelDto(Guid idExportModelGroup, string entityType, string outputFormat)
        {
            if (idExportModelGroup == Guid.Empty) return null;
            if (string.IsNullOrWhiteSpace(entityType)) return null;
            if (string.IsNullOrWhiteSpace(outputFormat)) return null;

            // SET DATEFORMAT ymd runs in the same batch before the SELECT. TOP 1 with ORDER BY
            // createdAt DESC picks the newest live match. Example: two models share a group,
            // entity type and output format, one created in March and one in May; the May row is
            // returned.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT TOP 1 *
                FROM ExportModel
                WHERE deletedAt IS NULL
                AND idExportModelGroup = @IdExportModelGroup
                AND entityType = @EntityType
                AND outputFormat = @OutputFormat
                ORDER BY createdAt DESC;";

            // Both strings are trimmed before binding, so a padded " X " matches a stored X. The
            // anonymous object's member names match the @ parameters in the SQL. FirstOrDefault
            // turns an empty result into null.
            return GenericRepository.QueryCustom<ExportModelDto>(sql, new { IdExportModelGroup = idExportModelGroup, EntityType = entityType.Trim(), OutputFormat = outputFormat.Trim() }).FirstOrDefault();
        }

        /// <summary>
        /// Returns the bare field rows with no catalog columns. Use the joined variant below when
        /// FieldKey, EntityType or DataType are needed.
        /// </summary>
        public List<ExportModelFieldDto> GetExportModelFieldDtoByModel(Guid idExportModel, bool onlyActive = true)
        {
            var filter = onlyActive ? " AND isActive = 1" : string.Empty;
            return GenericRepository.GetAll<ExportModelFieldDto>("fieldOrder", true, $"AND idExportModel = '{idExportModel}'{filter}")
                .ToList();
        }

        /// <summary>
        /// Returns fields joined to their catalog entries. Because of the INNER JOIN, a live field
        /// whose catalog row is absent or has deletedAt set is left out.
        /// </summary>
        public List<ExportModelFieldDto> GetExportModelFieldWithCatalogDtoByModel(Guid idExportModel, bool onlyActive = true)
        {
            // The emf prefix ties the active check to the field row. Any active flag on the
            // catalog row is not tested.
            var filter = onlyActive ? " AND emf.isActive = 1" : string.Empty;

            // Interpolation only inserts the fixed filter text; the model id still goes through
            // @IdExportModel. The aliases name the catalog columns FieldKey, EntityType and
            // DataType for the mapping into ExportModelFieldDto.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT emf.*,
                       c.fieldKey AS FieldKey,
                       c.entityType AS EntityType,
                       c.dataType AS DataType
                FROM ExportModelField emf
                INNER JOIN ExportFieldCatalog c ON c.id = emf.idExportFieldCatalog
                WHERE emf.deletedAt IS NULL
                  AND c.deletedAt IS NULL
                  AND emf.idExportModel = @IdExportModel{filter}
                ORDER BY emf.fieldOrder ASC;";

            return GenericRepository.QueryCustom<ExportModelFieldDto>(sql, new { IdExportModel = idExportModel }).ToList();
        }

        /// <summary>
        /// A null or blank entityType returns a new empty list without touching the database, so
        /// callers never get null here.
        /// </summary>
        public List<ExportFieldCatalogDto> GetExportFieldCatalogDtoByEntity(string entityType, bool onlyActive = true)
        {
            if (string.IsNullOrWhiteSpace(entityType)) return new List<ExportFieldCatalogDto>();

            var filter = onlyActive ? " AND isActive = 1" : string.Empty;

            // Catalog rows with a NULL entityType are shared by every entity. Asking for entity
            // type A returns rows tagged A plus all untagged rows, sorted by fieldKey.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM ExportFieldCatalog
                WHERE deletedAt IS NULL
                AND (entityType = @EntityType OR entityType IS NULL){filter}
                ORDER BY fieldKey ASC;";

            // The entity type is trimmed before binding, matching the trimming in the
            // three-argument model lookup.
            return GenericRepository.QueryCustom<ExportFieldCatalogDto>(sql, new { EntityType = entityType.Trim() }).ToList();
        }

        #endregion ExportModel - Custom Helpers

        #region Vacation

        /// <summary>
        /// Vacations are read with the plain GetAll, so no column, flag or condition is passed.
        /// </summary>
        public List<VacationDto> GetAllVacationDto()
        {
            return GenericRepository.GetAll<VacationDto>().ToList();
        }

        public VacationDto GetVacationDto(Guid id)
        {
            return GenericRepository.Get<VacationDto>(id);
        }

        public bool AddVacationDto(VacationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVacationDto(VacationDto dto)
        {
            // The timestamp lands on the passed vacation before Update, so a failed update still
            // leaves the in-memory object changed.
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVacationDto(Guid id)
        {
            return GenericRepository.Delete<VacationDto>(id);
        }

        #endregion Vacation

        #region VacationResume

        /// <summary>
        /// Returns every stored row, unfiltered. Any per-employee or per-period selection is left
        /// to the caller.
        /// </summary>
        public List<VacationResumeDto> GetAllVacationResumeDto()
        {
            return GenericRepository.GetAll<VacationResumeDto>().ToList();
        }

        public VacationResumeDto GetVacationResumeDto(Guid id)
        {
            return GenericRepository.Get<VacationResumeDto>(id);
        }

        public bool AddVacationResumeDto(VacationResumeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateVacationResumeDto(VacationResumeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteVacationResumeDto(Guid id)
        {
            return GenericRepository.Delete<VacationResumeDto>(id);
        }

        #endregion VacationResume

        #region WarningDepartment

        /// <summary>
        /// Department links are listed in full with no column argument, unlike the export tables
        /// above.
        /// </summary>
        public List<WarningDepartmentDto> GetAllWarningDepartmentDto()
        {
            return GenericRepository.GetAll<WarningDepartmentDto>().ToList();
        }

        public WarningDepartmentDto GetWarningDepartmentDto(Guid id)
        {
            return GenericRepository.Get<WarningDepartmentDto>(id);
        }

        public bool AddWarningDepartmentDto(WarningDepartmentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateWarningDepartmentDto(WarningDepartmentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteWarningDepartmentDto(Guid id)
        {
            return GenericRepository.Delete<WarningDepartmentDto>(id);
        }

        #endregion WarningDepartment

        #region WarningDocument

        /// <summary>
        /// Follows the plain CRUD pattern. Nothing here links a document to its employees; that is
        /// done through the WarningDocumentEmployee methods.
        /// </summary>
        public List<WarningDocumentDto> GetAllWarningDocumentDto()
        {
            return GenericRepository.GetAll<WarningDocumentDto>().ToList();
        }

        public WarningDocumentDto GetWarningDocumentDto(Guid id)
        {
            return GenericRepository.Get<WarningDocumentDto>(id);
        }

        public bool AddWarningDocumentDto(WarningDocumentDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateWarningDocumentDto(WarningDocumentDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteWarningDocumentDto(Guid id)
        {
            return GenericRepository.Delete<WarningDocumentDto>(id);
        }

        #endregion WarningDocument

        #region WarningDocumentEmployee

        public List<WarningDocumentEmployeeDto> GetAllWarningDocumentEmployeeDto()
        {
            return GenericRepository.GetAll<WarningDocumentEmployeeDto>().ToList();
        }

        public WarningDocumentEmployeeDto GetWarningDocumentEmployeeDto(Guid id)
        {
            return GenericRepository.Get<WarningDocumentEmployeeDto>(id);
        }

        /// <summary>
        /// Inserts one document-employee row per call. Nothing here checks whether the same pairing
        /// already exists, so duplicates depend on the table's own constraints.
        /// </summary>
        public bool AddWarningDocumentEmployeeDto(WarningDocumentEmployeeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateWarningDocumentEmployeeDto(WarningDocumentEmployeeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteWarningDocumentEmployeeDto(Guid id)
        {
            return GenericRepository.Delete<WarningDocumentEmployeeDto>(id);
        }

        #endregion WarningDocumentEmployee

        #region Warning

        /// <summary>
        /// Lists every warning with the plain GetAll.
        /// </summary>
        public List<WarningDto> GetAllWarningDto()
        {
            return GenericRepository.GetAll<WarningDto>().ToList();
        }

        public WarningDto GetWarningDto(Guid id)
        {
            return GenericRepository.Get<WarningDto>(id);
        }

        public bool AddWarningDto(WarningDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateWarningDto(WarningDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteWarningDto(Guid id)
        {
            return GenericRepository.Delete<WarningDto>(id);
        }

        #endregion Warning

        #region WorkInformation

        /// <summary>
        /// Plain listing with no column or condition arguments.
        /// </summary>
        public List<WorkInformationDto> GetAllWorkInformationDto()
        {
            return GenericRepository.GetAll<WorkInformationDto>().ToList();
        }

        public WorkInformationDto GetWorkInformationDto(Guid id)
        {
            return GenericRepository.Get<WorkInformationDto>(id);
        }

        public bool AddWorkInformationDto(WorkInformationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateWorkInformationDto(WorkInformationDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteWorkInformationDto(Guid id)
        {
            return GenericRepository.Delete<WorkInformationDto>(id);
        }

        #endregion WorkInformation

        #region WorkResume

        /// <summary>
        /// Returns all rows. Totals are not recomputed here, so callers get whatever the stored
        /// values hold.
        /// </summary>
        public List<WorkResumeDto> GetAllWorkResumeDto()
        {
            return GenericRepository.GetAll<WorkResumeDto>().ToList();
        }

        public WorkResumeDto GetWorkResumeDto(Guid id)
        {
            return GenericRepository.Get<WorkResumeDto>(id);
        }

        public bool AddWorkResumeDto(WorkResumeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateWorkResumeDto(WorkResumeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteWorkResumeDto(Guid id)
        {
            return GenericRepository.Delete<WorkResumeDto>(id);
        }

        #endregion WorkResume

        #region WorkResumeExtraHour

        /// <summary>
        /// Extra-hour rows are read through the same unfiltered GetAll as the other work tables.
        /// </summary>
        public List<WorkResumeExtraHourDto> GetAllWorkResumeExtraHourDto()
        {
            return GenericRepository.GetAll<WorkResumeExtraHourDto>().ToList();
        }

        public WorkResumeExtraHourDto GetWorkResumeExtraHourDto(Guid id)
        {
            return GenericRepository.Get<WorkResumeExtraHourDto>(id);
        }

        public bool AddWorkResumeExtraHourDto(WorkResumeExtraHourDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateWorkResumeExtraHourDto(WorkResumeExtraHourDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteWorkResumeExtraHourDto(Guid id)
        {
            return GenericRepository.Delete<WorkResumeExtraHourDto>(id);
        }

        #endregion WorkResumeExtraHour

        #region Zone

        public List<ZoneDto> GetAllZoneDto()
        {
            // Zones, like export groups, pass name and true to GetAll. The other zone tables below
            // use the plain call.
            return GenericRepository.GetAll<ZoneDto>("name", true).ToList();
        }

        public ZoneDto GetZoneDto(Guid id)
        {
            return GenericRepository.Get<ZoneDto>(id);
        }

        public bool AddZoneDto(ZoneDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateZoneDto(ZoneDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteZoneDto(Guid id)
        {
            return GenericRepository.Delete<ZoneDto>(id);
        }

        #endregion Zone

        #region ZoneGeofence

        /// <summary>
        /// Lists geofence rows with the plain GetAll.
        /// </summary>
        public List<ZoneGeofenceDto> GetAllZoneGeofenceDto()
        {
            return GenericRepository.GetAll<ZoneGeofenceDto>().ToList();
        }

        public ZoneGeofenceDto GetZoneGeofenceDto(Guid id)
        {
            return GenericRepository.Get<ZoneGeofenceDto>(id);
        }

        public bool AddZoneGeofenceDto(ZoneGeofenceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Stamps UpdatedAt on the geofence object, then hands it to Update.
        /// </summary>
        public bool UpdateZoneGeofenceDto(ZoneGeofenceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteZoneGeofenceDto(Guid id)
        {
            return GenericRepository.Delete<ZoneGeofenceDto>(id);
        }

        #endregion ZoneGeofence

        #region ZoneTaskManagement

        /// <summary>
        /// Lists task-management rows for all zones. No zone filter is applied here.
        /// </summary>
        public List<ZoneTaskManagementDto> GetAllZoneTaskManagementDto()
        {
            return GenericRepository.GetAll<ZoneTaskManagementDto>().ToList();
        }

        public ZoneTaskManagementDto GetZoneTaskManagementDto(Guid id)
        {
            return GenericRepository.Get<ZoneTaskManagementDto>(id);
        }

        public bool AddZoneTaskManagementDto(ZoneTaskManagementDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateZoneTaskManagementDto(ZoneTaskManagementDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteZoneTaskManagementDto(Guid id)
        {
            return GenericRepository.Delete<ZoneTaskManagementDto>(id);
        }


        #endregion ZoneTaskManagement

        #region AuditLog

        /// <summary>
        /// Only insertion is offered for audit logs in this region, so UpdatedAt is never stamped
        /// on them here.
        /// </summary>
        public bool AddAuditLogDto(AuditLogDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        #endregion AuditLog

        #region EmployeeWorkCity

        /// <summary>
        /// Plain listing of employee work-city rows.
        /// </summary>
        public List<EmployeeWorkCityDto> GetAllEmployeeWorkCityDto()
        {
            return GenericRepository.GetAll<EmployeeWorkCityDto>().ToList();
        }

        public EmployeeWorkCityDto GetEmployeeWorkCityDto(Guid id)
        {
            return GenericRepository.Get<EmployeeWorkCityDto>(id);
        }

        public bool AddEmployeeWorkCityDto(EmployeeWorkCityDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateEmployeeWorkCityDto(EmployeeWorkCityDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeWorkCityDto(Guid id)
        {
            return GenericRepository.Delete<EmployeeWorkCityDto>(id);
        }

        #endregion EmployeeWorkCity

        #region Parameter

        /// <summary>
        /// Parameters are read like any other table, with no caching here, so each call goes to the
        /// repository again.
        /// </summary>
        public List<ParameterDto> GetAllParameterDto()
        {
            return GenericRepository.GetAll<ParameterDto>().ToList();
        }

        public ParameterDto GetParameterDto(Guid id)
        {
            return GenericRepository.Get<ParameterDto>(id);
        }

        public bool AddParameterDto(ParameterDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateParameterDto(ParameterDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteParameterDto(Guid id)
        {
            return GenericRepository.Delete<ParameterDto>(id);
        }

        #endregion Parameter

        #region ExpenseType

        /// <summary>
        /// Lists expense types with the plain GetAll.
        /// </summary>
        public List<ExpenseTypeDto> GetAllExpenseTypeDto()
        {
            return GenericRepository.GetAll<ExpenseTypeDto>().ToList();
        }

        public ExpenseTypeDto GetExpenseTypeDto(Guid id)
        {
            return GenericRepository.Get<ExpenseTypeDto>(id);
        }

        public bool AddExpenseTypeDto(ExpenseTypeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateExpenseTypeDto(ExpenseTypeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteExpenseTypeDto(Guid id)
        {
            return GenericRepository.Delete<ExpenseTypeDto>(id);
        }

        #endregion ExpenseType

        #region Expense

        /// <summary>
        /// Only a full listing is offered for expenses in this region; there are no single-fetch,
        /// insert, update or delete methods beside it.
        /// </summary>
        public List<ExpenseDto> GetAllExpenseDto()
        {
            return GenericRepository.GetAll<ExpenseDto>().ToList();
        }

        #endregion Expense
    }
}
