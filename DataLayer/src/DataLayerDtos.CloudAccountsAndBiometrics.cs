/*
 * Builds raw SQL for movement, warning and schedule-change reports and for an employee's or
 * device's biometric, card, command and movement rows, then runs it through GenericRepository. It
 * also passes create, read, update and delete calls for the cloud account, account type, country,
 * device, login, session token and user records straight to GenericRepositoryCloud. Every query
 * starts with SET DATEFORMAT ymd, and every date in a query is written as "yyyy-MM-dd HH:mm:ss",
 * so the server reads these literals as year-month-day. Guids and Guid lists are placed into the
 * SQL text directly or through SharedUtils.ListGuidToStringSql. The Add...ByEmployee methods
 * insert the record first and only then create the employee link row, so an insert that returns
 * false creates no link.
 */
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos;
using track.domain;
using track.domain.Entities;
using System;
using track.application.ReportViewModel;
using track.domain.CloudEntities;
using track.application.ViewModels;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Returns the movements of the given employees within the date range whose workCode
        /// matches a TaskManagement code, oldest first.
        /// </summary>
        public List<TaskManagementMovementReportViewModel> GetTaskManagementMovementReportViewModelList(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate)
        {
            // With no employees the IN list would be empty, so the method returns an empty list
            // without querying.
            if (idEmployeesList == null || idEmployeesList.Count == 0)
                return new List<TaskManagementMovementReportViewModel>();

            // The inner join on tm.code = m.workCode drops movements whose work code has no live
            // task. A NULL workCode becomes '' through ISNULL and is excluded along with the
            // listed codes. isTimeMoviment may be 'True' or NULL, approved may be NULL or 'True',
            // and approvedBySuperior must be 1. BETWEEN includes both ends, so a movement at
            // exactly endDate is returned. The Devices join has no deletedAt condition.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, dep.name AS DepName, e.rhEmployeeNumber AS RhEmployeeNumber, mt.name AS MtName, tm.name AS TaskName, m.date AS Date, m.justification AS Justification, d.name AS DeviceName
                FROM Moviments AS m
                INNER JOIN MovimentsType AS mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN Devices AS d ON m.device = d.idDevices
                INNER JOIN Employees AS e ON m.idEmployee = e.idEmployees
                INNER JOIN Department AS dep ON e.idDepartment = dep.idDepartment
                INNER JOIN TaskManagement AS tm ON tm.code = m.workCode
                WHERE 
                    m.deletedAt IS NULL 
                    AND mt.deletedAt IS NULL 
                    AND e.deletedAt IS NULL 
                    AND dep.deletedAt IS NULL 
                    AND tm.deletedAt IS NULL 
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)
                    AND m.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND m.ignored = 0
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND ISNULL(m.workCode, '') NOT IN ('0','1','-1','2','3','4','5','6','7','8','9','10','')
                ORDER BY m.date ASC;";

            return GenericRepository.QueryCustom<TaskManagementMovementReportViewModel>(query).ToList();
        }

        /// <summary>
        /// Lists, per warning and employee, the download and read status within the date range. The
        /// first SELECT covers warnings that have documents and gives one row per document and
        /// employee. The second covers warnings with no live document and reads from
        /// EmployeeWarnings, with DocumentName '' and Download false. UNION removes rows that are
        /// identical in every column, and the result is sorted by Title, then DocumentName, then
        /// Number.
        /// </summary>
        public List<WarningDocumentEmployeeReportViewModel> GetWarningsDocumentsEmployeesByWarnings(List<Guid> idWarningsList, List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // The warning list goes into both halves of the UNION. The employee filter below is
            // added only when a non-empty employee list is given.
            string idWarnings = SharedUtils.ListGuidToStringSql(idWarningsList);
            string idEmployeesWhereString = string.Empty;
            // A null or empty employee list adds no employee restriction. Every enabled employee
            // linked to the listed warnings is then reported.
            if (idEmployeesList != null && idEmployeesList.Count > 0)
            {
                // The clause starts with a space and AND so it can follow the warning IN clause.
                // Both halves alias their link table as wde, so the same string fits both.
                idEmployeesWhereString = $" AND wde.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})";
            }
            // In the first half, a row counts if it was created, downloaded or read within the
            // range; for example, a download inside the range includes a row created before
            // startDate. The second half drops every warning that has a live WarningsDocuments
            // row, so a warning appears in only one half. It checks only createdAt and dateReaded,
            // because its DateDownload is always NULL. Both halves keep only enabled employees
            // whose typeOfApproval is 0, 3 or 4.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT wde.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS Department, e.rhEmployeeNumber AS RhEmployeeNumber, w.title AS Title, wd.documentName AS DocumentName, wde.download AS Download, wde.dateDownload AS DateDownload, wde.readed AS Readed, wde.dateReaded AS DateReaded
                FROM Warnings w
                JOIN WarningsDocuments wd ON w.idWarnings = wd.idWarnings
                JOIN WarningsDocumentsEmployees wde ON wd.idWarningsDocuments = wde.idWarningsDocuments
                JOIN Employees e ON wde.idEmployees = e.idEmployees
                JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE w.deletedAt IS NULL AND wd.deletedAt IS NULL AND wde.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
                AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
                AND w.idWarnings IN ({idWarnings}) {idEmployeesWhereString}
                AND (wde.createdAt BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                OR wde.dateDownload BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                OR wde.dateReaded BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')

                UNION

                SELECT wde.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS Department, e.rhEmployeeNumber AS RhEmployeeNumber, w.title AS Title, '' AS DocumentName, CAST(0 AS bit) AS Download, NULL AS DateDownload, wde.readed AS Readed, wde.dateReaded AS DateReaded
                FROM Warnings w
                JOIN EmployeeWarnings wde ON w.idWarnings = wde.idWarnings
                JOIN Employees e ON wde.idEmployees = e.idEmployees
                JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE w.deletedAt IS NULL AND wde.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
                AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4)
                AND w.idWarnings NOT IN (SELECT idWarnings FROM WarningsDocuments WHERE deletedAt IS NULL)
                AND w.idWarnings IN ({idWarnings}) {idEmployeesWhereString}
                AND (wde.createdAt BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                OR wde.dateReaded BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')

                ORDER BY Title, DocumentName, Number;";
            return GenericRepository.QueryCustom<WarningDocumentEmployeeReportViewModel>(query).ToList();
        }

        /// <summary>
        /// ToList loads every cloud account into memory.
        /// </summary>
        public List<AccountDto> GetAllAccountDto()
        {
            return GenericRepositoryCloud.GetAll<AccountDto>().ToList();
        }

        public AccountDto GetAccountDto(string id)
        {
            return GenericRepositoryCloud.Get<AccountDto>(id);
        }

        public bool AddAccountDto(AccountDto dto)
        {
            return GenericRepositoryCloud.Insert(dto);
        }

        /// <summary>
        /// Sets UpdatedAt to the local server time before the update, overwriting any value the
        /// caller set. Among the update methods here, only this one and UpdateSessionTokenDto set a
        /// timestamp.
        /// </summary>
        public bool UpdateAccountDto(AccountDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepositoryCloud.Update<AccountDto>(dto);
        }

        public bool DeleteAccountDto(string id)
        {
            return GenericRepositoryCloud.Delete<AccountDto>(id);
        }

        public List<AccountTypeDto> GetAllAccountTypeDto()
        {
            return GenericRepositoryCloud.GetAll<AccountTypeDto>().ToList();
        }

        public AccountTypeDto GetAccountTypeDto(string id)
        {
            return GenericRepositoryCloud.Get<AccountTypeDto>(id);
        }

        public bool AddAccountTypeDto(AccountTypeDto dto)
        {
            return GenericRepositoryCloud.Insert(dto);
        }

        public bool UpdateAccountTypeDto(AccountTypeDto dto)
        {
            return GenericRepositoryCloud.Update<AccountTypeDto>(dto);
        }

        public bool DeleteAccountTypeDto(string id)
        {
            return GenericRepositoryCloud.Delete<AccountTypeDto>(id);
        }

        public List<CloudCountryDto> GetAllCloudCountryDto()
        {
            return GenericRepositoryCloud.GetAll<CloudCountryDto>().ToList();
        }

        /// <summary>
        /// Country records are read by an int key.
        /// </summary>
        public CloudCountryDto GetCloudCountryDto(int id)
        {
            return GenericRepositoryCloud.Get<CloudCountryDto>(id);
        }

        public bool AddCloudCountryDto(CloudCountryDto dto)
        {
            return GenericRepositoryCloud.Insert(dto);
        }

        public bool UpdateCloudCountryDto(CloudCountryDto dto)
        {
            return GenericRepositoryCloud.Update<CloudCountryDto>(dto);
        }

        /// <summary>
        /// The int key is turned into a string because this Delete call takes a string id.
        /// </summary>
        public bool DeleteCloudCountryDto(int id)
        {
            return GenericRepositoryCloud.Delete<CloudCountryDto>(id.ToString());
        }

        public List<CloudDeviceDto> GetAllCloudDeviceDto()
        {
            return GenericRepositoryCloud.GetAll<CloudDeviceDto>().ToList();
        }

        public CloudDeviceDto GetCloudDeviceDto(string id)
        {
            return GenericRepositoryCloud.Get<CloudDeviceDto>(id);
        }

        public bool AddCloudDeviceDto(CloudDeviceDto dto)
        {
            return GenericRepositoryCloud.Insert(dto);
        }

        public bool UpdateCloudDeviceDto(CloudDeviceDto dto)
        {
            return GenericRepositoryCloud.Update<CloudDeviceDto>(dto);
        }

        public bool DeleteCloudDeviceDto(string id)
        {
            return GenericRepositoryCloud.Delete<CloudDeviceDto>(id);
        }

        public List<LoginDto> GetAllLoginDto()
        {
            return GenericRepositoryCloud.GetAll<LoginDto>().ToList();
        }

        /// <summary>
        /// Login records are read by an int key; the delete below passes the key as a string.
        /// </summary>
        public LoginDto GetLoginDto(int id)
        {
            return GenericRepositoryCloud.Get<LoginDto>(id);
        }

        public bool AddLoginDto(LoginDto dto)
        {
            return GenericRepositoryCloud.Insert(dto);
        }

        public bool UpdateLoginDto(LoginDto dto)
        {
            return GenericRepositoryCloud.Update<LoginDto>(dto);
        }

        public bool DeleteLoginDto(int id)
        {
            return GenericRepositoryCloud.Delete<LoginDto>(id.ToString());
        }

        public List<SessionTokenDto> GetAllSessionTokenDto()
        {
            return GenericRepositoryCloud.GetAll<SessionTokenDto>().ToList();
        }

        public SessionTokenDto GetSessionTokenDto(string id)
        {
            return GenericRepositoryCloud.Get<SessionTokenDto>(id);
        }

        public bool AddSessionTokenDto(SessionTokenDto dto)
        {
            return GenericRepositoryCloud.Insert(dto);
        }

        /// <summary>
        /// Last_Upd is set to the local time before the update.
        /// </summary>
        public bool UpdateSessionTokenDto(SessionTokenDto dto)
        {
            dto.Last_Upd = DateTime.Now;
            return GenericRepositoryCloud.Update<SessionTokenDto>(dto);
        }

        public bool DeleteSessionTokenDto(string id)
        {
            return GenericRepositoryCloud.Delete<SessionTokenDto>(id);
        }

        public List<CloudUserDto> GetAllCloudUserDto()
        {
            return GenericRepositoryCloud.GetAll<CloudUserDto>().ToList();
        }

        public CloudUserDto GetCloudUserDto(string id)
        {
            return GenericRepositoryCloud.Get<CloudUserDto>(id);
        }

        public bool AddCloudUserDto(CloudUserDto dto)
        {
            return GenericRepositoryCloud.Insert(dto);
        }

        public bool UpdateCloudUserDto(CloudUserDto dto)
        {
            return GenericRepositoryCloud.Update<CloudUserDto>(dto);
        }

        public bool DeleteCloudUserDto(string id)
        {
            return GenericRepositoryCloud.Delete<CloudUserDto>(id);
        }

        /// <summary>
        /// Counts the distinct employees with an entry movement in each zone during the range. The
        /// entry types are work entry, entry after a break and entry for extra hours. For example,
        /// if employee A enters zone X twice and zone Y once, X gets 1 and Y gets 1. The rows are
        /// grouped by z.name, so two zones with the same name are merged and their employees are
        /// counted once.
        /// </summary>
        public List<TotalDistinctEntriesByZonesViewModel> GetTotalDistinctEntriesByZones(DateTime startDate, DateTime endDate)
        {
            string query = string.Format(
                @"
                SET DATEFORMAT ymd;
                SELECT z.name, COUNT(DISTINCT m.idEmployee) AS total
                FROM Moviments m
                INNER JOIN Zones z ON m.idZones = z.idZones
                WHERE m.deletedAt IS NULL AND z.deletedAt IS NULL
                  AND m.date BETWEEN '{0}' AND '{1}'
                  AND m.movimentType IN ('{2}', '{3}', '{4}')
                GROUP BY z.name",
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                AppIdentifiers.idMovimentsTypeEntryWork,
                AppIdentifiers.idMovimentsTypeEntryAfterBreak,
                AppIdentifiers.idMovimentsTypeEntryExtraHours
            );
            return GenericRepository.QueryCustom<TotalDistinctEntriesByZonesViewModel>(query).ToList();
        }

        /// <summary>
        /// Works like the zone count, but per device. Devices that share a name are merged into one
        /// row and their employees are counted once.
        /// </summary>
        public List<TotalDistinctEntriesByDevicesViewModel> GetTotalDistinctEntriesByDevices(DateTime startDate, DateTime endDate)
        {
            string query = string.Format(
                @"
                SET DATEFORMAT ymd;
                SELECT d.name, COUNT(DISTINCT m.idEmployee) AS total
                FROM Moviments m
                INNER JOIN Devices d ON m.device = d.idDevices
                WHERE m.deletedAt IS NULL AND d.deletedAt IS NULL
                  AND m.date BETWEEN '{0}' AND '{1}'
                  AND m.movimentType IN ('{2}', '{3}', '{4}')
                GROUP BY d.name",
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                AppIdentifiers.idMovimentsTypeEntryWork,
                AppIdentifiers.idMovimentsTypeEntryAfterBreak,
                AppIdentifiers.idMovimentsTypeEntryExtraHours
            );
            return GenericRepository.QueryCustom<TotalDistinctEntriesByDevicesViewModel>(query).ToList();
        }

        /// <summary>
        /// Returns only the result of the face insert; the result of the link insert is not
        /// returned.
        /// </summary>
        public bool AddFaceDtoByEmployee(FaceDto dto, Guid idEmployee)
        {
            bool result = GenericRepository.Insert(dto);
            // IdFace is read from dto after Insert, so the link uses whatever id the dto holds at
            // that point.
            if (result)
                AddEmployeeFaceDto(new EmployeeFaceDto { IdEmployees = idEmployee, IdFace = dto.IdFace });
            return result;
        }

        /// <summary>
        /// Gets the faces linked to the employee through EmployeesFace. Both the face and the link
        /// must be live. The Guid is written in its standard hyphenated text form inside quotes.
        /// </summary>
        public List<FaceDto> GetFaceDtoByEmployee(Guid idEmployee)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM Face f
                JOIN EmployeesFace ef ON ef.idFace = f.idFace
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{0}';", idEmployee);
            return GenericRepository.QueryCustom<FaceDto>(query).ToList();
        }

        /// <summary>
        /// Follows the same pattern as AddFaceDtoByEmployee: it inserts the visible-light face and,
        /// only on success, links it to the employee.
        /// </summary>
        public bool AddFaceVisibleLightDtoByEmployee(FaceVisibleLightDto dto, Guid idEmployee)
        {
            bool result = GenericRepository.Insert(dto);
            if (result)
                AddEmployeeFaceVisibleLightDto(new EmployeeFaceVisibleLightDto { IdEmployees = idEmployee, IdFaceVisibleLight = dto.IdFaceVisibleLight });
            return result;
        }

        /// <summary>
        /// Gets the visible-light faces linked to the employee through EmployeesFaceVisibleLight,
        /// skipping deleted faces and deleted links.
        /// </summary>
        public List<FaceVisibleLightDto> GetFaceVisibleLightDtoByEmployee(Guid idEmployee)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM FaceVisibleLight f
                JOIN EmployeesFaceVisibleLight ef ON ef.idFaceVisibleLight = f.idFaceVisibleLight
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{0}';", idEmployee);
            return GenericRepository.QueryCustom<FaceVisibleLightDto>(query).ToList();
        }

        /// <summary>
        /// Inserts the fingerprint, then links it to the employee only if that insert returned
        /// true.
        /// </summary>
        public bool AddFingerPrintDtoByEmployee(FingerPrintDto dto, Guid idEmployee)
        {
            bool result = GenericRepository.Insert(dto);
            if (result)
                AddEmployeeFingerPrintDto(new EmployeeFingerPrintDto { IdEmployees = idEmployee, IdFingerPrint = dto.IdFingerPrint });
            return result;
        }

        /// <summary>
        /// Gets the employee's live fingerprints through the live EmployeesFingerPrint links.
        /// </summary>
        public List<FingerPrintDto> GetFingerPrintDtoByEmployee(Guid idEmployee)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM FingerPrint f
                JOIN EmployeesFingerPrint ef ON ef.idFingerPrint = f.idFingerPrint
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{0}';", idEmployee);
            return GenericRepository.QueryCustom<FingerPrintDto>(query).ToList();
        }

        /// <summary>
        /// Inserts the bio photo, then links it to the employee only if that insert returned true.
        /// </summary>
        public bool AddBioPhotoDtoByEmployee(BioPhotoDto dto, Guid idEmployee)
        {
            bool result = GenericRepository.Insert(dto);
            if (result)
                AddEmployeeBioPhotoDto(new EmployeeBioPhotoDto { IdEmployees = idEmployee, IdBioPhoto = dto.IdBioPhoto });
            return result;
        }

        /// <summary>
        /// Gets the employee's live bio photos through EmployeesBioPhoto.
        /// </summary>
        public List<BioPhotoDto> GetBioPhotoDtoByEmployee(Guid idEmployee)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT b.*
                FROM BioPhoto b
                JOIN EmployeesBioPhoto eb ON eb.idBioPhoto = b.idBioPhoto
                WHERE b.deletedAt IS NULL AND eb.deletedAt IS NULL
                AND eb.idEmployees = '{0}';", idEmployee);
            return GenericRepository.QueryCustom<BioPhotoDto>(query).ToList();
        }

        /// <summary>
        /// Palm rows carry idEmployees themselves, so this query uses no link table, unlike the
        /// face, fingerprint, photo and card queries.
        /// </summary>
        public List<PalmDto> GetPalmDtoByEmployee(Guid idEmployee)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Palm 
                WHERE deletedAt IS NULL 
                AND idEmployees = '{0}';", idEmployee);
            return GenericRepository.QueryCustom<PalmDto>(query).ToList();
        }

        /// <summary>
        /// Inserts the card, then links it to the employee only if that insert returned true.
        /// </summary>
        public bool AddRfidCardDtoByEmployee(RfidCardDto dto, Guid idEmployee)
        {
            bool result = GenericRepository.Insert(dto);
            if (result)
                AddEmployeeRfidCardDto(new EmployeeRfidCardDto { IdEmployees = idEmployee, IdRfidCards = dto.IdRfidCards });
            return result;
        }

        /// <summary>
        /// Gets the employee's live RFID cards through EmployeesRfidCards.
        /// </summary>
        public List<RfidCardDto> GetRfidCardDtoByEmployee(Guid idEmployee)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT c.*
                FROM RfidCards c
                JOIN EmployeesRfidCards ec ON ec.idRfidCards = c.idRfidCards
                WHERE c.deletedAt IS NULL AND ec.deletedAt IS NULL
                AND ec.idEmployees = '{0}';", idEmployee);
            return GenericRepository.QueryCustom<RfidCardDto>(query).ToList();
        }

        /// <summary>
        /// Returns null when the employee has no live row for the device. The query has no ORDER
        /// BY, so if several rows match, the one returned is not fixed.
        /// </summary>
        public UserInDeviceDto GetUserInDeviceDtoByEmployeeAndDevice(Guid idEmployee, Guid idDevice)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM UsersInDevice
                WHERE deletedAt IS NULL
                AND Id_Employees = '{0}'
                AND Id_Device = '{1}';", idEmployee, idDevice);
            return GenericRepository.QueryCustom<UserInDeviceDto>(query).FirstOrDefault();
        }

        /// <summary>
        /// Returns null when the visitor has no live row for the device. With several matches, the
        /// row returned is not fixed, because the query has no ORDER BY.
        /// </summary>
        public VisitorInDeviceDto GetVisitorInDeviceDtoByVisitorAndDevice(Guid idVisitor, Guid idDevice)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM VisitorsInDevice
                WHERE deletedAt IS NULL
                AND IdVisitors = '{0}'
                AND IdDevices = '{1}';", idVisitor, idDevice);
            return GenericRepository.QueryCustom<VisitorInDeviceDto>(query).FirstOrDefault();
        }

        /// <summary>
        /// With all set to true it returns every live command for the device. Otherwise it returns
        /// only commands that are not done and that were never updated or last updated more than
        /// 600 seconds ago.
        /// </summary>
        public List<CommandsDeviceDto> GetCommandsDeviceDtoByDevice(Guid idDevice, bool all)
        {
            // The cutoff is ten minutes before the local time now. For example, at 12:00:00 the
            // cutoff is 11:50:00: a pending command updated at 11:55 is left out and one updated
            // at 11:45 is returned. The leading space and AND let this text follow the device
            // condition, and the empty string adds no condition.
            string sql = all ? "" : $" AND done = 0 AND (updatedAt IS NULL OR updatedAt < '{SharedUtils.DateTimeToString(DateTime.Now.AddSeconds(-600), "yyyy-MM-dd HH:mm:ss")}') ";
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM CommandsDevices 
                WHERE deletedAt IS NULL 
                AND idDevices = '{0}' {1};", idDevice, sql);
            return GenericRepository.QueryCustom<CommandsDeviceDto>(query).ToList();
        }

        /// <summary>
        /// Returns every live movement recorded for the device, without any date or status filter.
        /// </summary>
        public List<MovimentFromDeviceDto> GetMovimentFromDeviceDtoByDevice(Guid idDevice)
        {
            string query = string.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM MovimentsFromDevice 
                WHERE deletedAt IS NULL 
                AND idDevices = '{0}';", idDevice);
            return GenericRepository.QueryCustom<MovimentFromDeviceDto>(query).ToList();
        }

        /// <summary>
        /// Returns each schedule change of the given employees within the range, together with the
        /// schedule before and the schedule after it, ordered by change date.
        /// </summary>
        public List<ScheduleChangeViewModel> GetScheduleChangeViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // Returns early, because an empty list would produce an empty IN clause.
            if (idEmployeesList == null || idEmployeesList.Any() == false)
                return new List<ScheduleChangeViewModel>();

            // The empty Split1 and Split2 columns mark where the schedule-change columns end and
            // each schedule's columns begin. The joins are LEFT JOINs, but the s1 and s2 deletedAt
            // tests are in WHERE. So a change whose linked schedule is soft-deleted is dropped,
            // while a change with no matching schedule passes, because its deletedAt is NULL.
            string query = $@"
                SET DATEFORMAT ymd;

                SELECT sc.*, '' AS Split1, s1.*, '' AS Split2, s2.*
                FROM SchedulesChanges sc
                LEFT JOIN Schedules s1 ON s1.idSchedules = sc.idScheduleBefore
                LEFT JOIN Schedules s2 ON s2.idSchedules = sc.idScheduleAfter

                WHERE sc.deletedAt IS NULL AND s1.deletedAt IS NULL AND s2.deletedAt IS NULL 
                AND sc.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' 
                AND sc.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY sc.date;
            ";

            // The three types are listed in the same order as the column groups in the SELECT. The
            // split names match the marker columns, so each object is built from the columns after
            // its marker. The callback then puts the three objects into one view model.
            return GenericRepository.QueryMultipleObjects<ScheduleChangeViewModel>(query,
                        new Type[] { typeof(ScheduleChangeDto), typeof(ScheduleDto), typeof(ScheduleDto) },
                        objects =>
                        {
                            var scheduleChangeDto = (ScheduleChangeDto)objects[0];
                            var scheduleDtoBefore = (ScheduleDto)objects[1];
                            var scheduleDtoAfter = (ScheduleDto)objects[2];
                            return new ScheduleChangeViewModel
                            {
                                ScheduleChange = scheduleChangeDto,
                                ScheduleBefore = scheduleDtoBefore,
                                ScheduleAfter = scheduleDtoAfter
                            };
                        }, null, "Split1,Split2").ToList();
        }
    }
}
