/*
 * Reads counts and report rows from the SQL database through GenericRepository and writes
 * per-employee name/value rows, each method building its own SQL and mapping results to DTOs. The
 * methods share no state except the GenericRepository connection and, for the cloud user count,
 * CloudConnectionString, which points at an accounts database whose rows hold further connection
 * strings. Most reads prefix SET DATEFORMAT ymd so date literals written as year-month-day are
 * read in that order. People-counting reads split on CountPeople.typeRegister: 0 feeds the
 * dashboard list, 1 feeds the hourly reports.
 */
using DataLayer.Repositories;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region Methods
        /// <summary>
        /// Returns how many SMS have been sent, adding non-deleted rows with a send date from both
        /// the alert SMS table and the manual SMS table.
        /// </summary>
        public int GetSmsCount()
        {
            string sql = @"SELECT (SELECT COUNT(*) FROM AlertsSMS WHERE deletedAt IS NULL AND dateSend IS NOT NULL) + (SELECT COUNT(*) FROM ManualSMS WHERE deletedAt IS NULL AND dateSend IS NOT NULL) as total";
            // The scalar is read as int? so that a null result comes back as 0 instead of failing
            // the conversion.
            return GenericRepository.QueryScalar<int?>(sql)?? 0;
        }

        /// <summary>
        /// Counts users who are active and not deleted and whose linked employee is enabled, not
        /// deleted and has typeOfApproval 0, 3 or 4; a user with no matching employee row is
        /// dropped by the inner join.
        /// </summary>
        public int GetUsersCount()
        {
            string sql = @"SET DATEFORMAT ymd
            SELECT COUNT(*)
            FROM Users as u
            JOIN Employees as e ON e.idEmployees = u.idEmployees
            WHERE  u.deletedAt IS NULL AND e.deletedAt IS NULL AND u.active = 1 
                AND e.enable = 'True' AND e.typeOfApproval IN (0, 3, 4) ";
            return GenericRepository.QueryScalar<int?>(sql)?? 0;
        }

        /// <summary>
        /// Sums employee counts across every cloud account database listed in the accounts database
        /// and returns 0 when no cloud connection string is configured. Account rows are read
        /// first, then each account's own database is queried in turn. A failure on one account is
        /// logged and skipped, and a failure reading the account list is logged too, so the method
        /// never throws and returns whatever total was reached before the failure.
        /// </summary>
        public int GetNumberOfUsersCloud()
        {
            int total = 0;

            if (string.IsNullOrWhiteSpace(CloudConnectionString))
                return total;

            try
            {
                // A separate repository is built because the account list lives in the cloud
                // database, not in the database GenericRepository points at.
                var genericRepositoryCloud = new GenericRepository(CloudConnectionString);

                // Only accounts of the given type with state above 0 that have not yet expired are
                // read; ExpirationDate >= today keeps accounts that expire today. A null result
                // becomes an empty list, so the loop simply does not run.
                var accounts = genericRepositoryCloud.QueryCustom<object>(
                    @"SELECT ConnectionString
                          FROM Accounts
                          WHERE AccountType_id = @AccountType
                            AND state > 0
                            AND ExpirationDate >= @Today",
                    new { AccountType = "TIMETRACK_CLOUD", Today = System.DateTime.Today }
                )?.ToList() ?? new List<object>();

                foreach (var account in accounts)
                {
                    try
                    {
                        // The rows come back untyped; only a row usable as IDictionary<string,
                        // object> with a ConnectionString key yields a connection string, and any
                        // other row is skipped by the check below.
                        var accDict = account as System.Collections.Generic.IDictionary<string, object>;
                        string accountConnectionString = null;
                        if (accDict != null && accDict.ContainsKey("ConnectionString"))
                        {
                            accountConnectionString = accDict["ConnectionString"]?.ToString();
                        }

                        // Accounts with a missing or blank connection string add nothing to the
                        // total.
                        if (string.IsNullOrWhiteSpace(accountConnectionString))
                            continue;


                        var accountRepository = new GenericRepository(accountConnectionString);
                        // Counts non-deleted, enabled employees with a non-zero number and
                        // typeOfApproval 0, 3 or 4, leaving out the employee whose id is
                        // AppIdentifiers.idEmployee.
                        string sql = @"SELECT COUNT(*)
                                                        FROM Employees
                                                        WHERE deletedAt IS NULL
                                                          AND enable = 1
                                                          AND number <> 0
                                                          AND idEmployees <> @ExcludedId
                                                          AND typeOfApproval IN (0,3,4)";

                        int? count = accountRepository.QueryScalar<int?>(sql, new { ExcludedId = AppIdentifiers.idEmployee });
                        // A null count adds 0. For example, three accounts returning 4, null and 7
                        // give a total of 11.
                        total += count ?? 0;
                    }
                    catch (Exception inner)
                    {
                        // The error is logged with an empty message and the loop moves on, so
                        // accounts already counted stay in the total.
                        AppLog.Log.Error("", inner);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when building the cloud repository or reading the account list throws;
                // the total gathered up to that point is still returned.
                AppLog.Log.Error("", ex);
            }

            return total;
        }

        // The implementation: uses a table with columns IdEmployees, Name, Value
        public bool UpsertEmployeeParameters(Guid idEmployees, IList<KeyValuePair<string, string>> entries)
        {
            // With nothing to write, the method reports success without touching the database.
            if (entries == null || entries.Count == 0) return true;

            // Starts true and is ANDed with each write's outcome, so one failed write makes the
            // method return false while the remaining entries are still processed; writes that
            // already succeeded are not undone.
            bool result = true;

            foreach (var pair in entries)
            {
                // A null key or value is stored as an empty string, so a null and an empty name
                // refer to the same parameter.
                var name = pair.Key ?? string.Empty;
                var value = pair.Value ?? string.Empty;

                // find existing row for this employee and parameter name
                var existing = GenericRepository.QueryCustom<EmployeeParameterDto>(
                    @"SELECT TOP 1 *
                          FROM EmployeesParameters
                          WHERE deletedAt IS NULL
                            AND idEmployees = @IdEmployees
                            AND LOWER(name) = LOWER(@Name)",
                    new { IdEmployees = idEmployees, Name = name }
                ).FirstOrDefault();

                // Names are matched case-insensitively through LOWER on both sides, so "Rate" and
                // "rate" update the same row. Within the entry list, a repeated name is looked up
                // again on each pass, so a later duplicate targets the row the earlier one wrote,
                // provided that write is visible to the next query.
                if (existing != null)
                {
                    // update only when value changed
                    if (existing.Value != value)
                    {
                        // The value comparison is case-sensitive, so changing only the letter case
                        // still counts as a change; an unchanged value triggers no write and
                        // leaves the result as it was.
                        existing.Value = value;
                        existing.UpdatedAt = DateTime.Now;
                        result &= GenericRepository.Update<EmployeeParameterDto>(existing);
                    }
                }
                else
                {
                    // insert new parameter row
                    var dto = new EmployeeParameterDto
                    {
                        IdEmployees = idEmployees,
                        Name = name,
                        Value = value,
                        CreatedAt = DateTime.Now
                    };

                    result &= GenericRepository.Insert<EmployeeParameterDto>(dto);
                }
            }

            return result;
        }

        /// <summary>
        /// Works exactly like UpsertEmployeeParameters but against the package hours table: null or
        /// empty input returns true, names are matched case-insensitively, a row is updated only
        /// when its value differs, a new row is inserted when none matches, and the result is false
        /// if any single update or insert reported failure.
        /// </summary>
        public bool UpsertEmployeePackageHours(Guid idEmployees, IList<KeyValuePair<string, string>> entries)
        {
            if (entries == null || entries.Count == 0) return true;

            bool result = true;

            foreach (var pair in entries)
            {
                var name = pair.Key ?? string.Empty;
                var value = pair.Value ?? string.Empty;

                // find existing row for this employee and parameter name
                var existing = GenericRepository.QueryCustom<EmployeePackageHourDto>(
                    @"SELECT TOP 1 *
                          FROM EmployeesPackageHours
                          WHERE deletedAt IS NULL
                            AND idEmployees = @IdEmployees
                            AND LOWER(name) = LOWER(@Name)",
                    new { IdEmployees = idEmployees, Name = name }
                ).FirstOrDefault();

                if (existing != null)
                {
                    // update only when value changed
                    if (existing.Value != value)
                    {
                        existing.Value = value;
                        existing.UpdatedAt = DateTime.Now;
                        result &= GenericRepository.Update<EmployeePackageHourDto>(existing);
                    }
                }
                else
                {
                    // insert new parameter row
                    var dto = new EmployeePackageHourDto
                    {
                        IdEmployees = idEmployees,
                        Name = name,
                        Value = value,
                        CreatedAt = DateTime.Now
                    };

                    result &= GenericRepository.Insert<EmployeePackageHourDto>(dto);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the active, non-deleted alerts of one alert type that are linked to one
        /// employee, pairing each alert with its employee-alert link row.
        /// </summary>
        public List<EmployeeAlertWithAlertDto> GetEmployeeAlertWithAlertListDto(Guid idEmployee, Guid idAlertType)
        {
            // The empty Split1 column marks where the Alerts columns end and the EmployeesAlerts
            // columns begin; moving it or changing the select order would map columns onto the
            // wrong DTO.
            string sql = $@"
                SET DATEFORMAT ymd
                SELECT a.*, '' AS Split1, ea.*
                FROM Alerts a
                JOIN EmployeesAlerts ea ON ea.idAlerts = a.idAlerts
                WHERE a.deletedAt IS NULL AND ea.deletedAt IS NULL
                    AND a.active = 1
                    AND ea.idEmployees = '{idEmployee}'
                    AND a.idAlertType = '{idAlertType}'; ";

            // The type array sets the order of objects handed to the mapping function, so index 0
            // is always the AlertDto and index 1 the EmployeeAlertDto.
            return GenericRepository.QueryMultipleObjects<EmployeeAlertWithAlertDto>(
                sql,
                new Type[] {
                    typeof(AlertDto),
                    typeof(EmployeeAlertDto)
                },
                objects => {
                    var alert = (AlertDto)objects[0];
                    var employeeAlert = (EmployeeAlertDto)objects[1];

                    return new EmployeeAlertWithAlertDto
                    {
                        Alert = alert,
                        EmployeeAlert = employeeAlert
                    };
                },
                splitOn: "Split1"
            ).ToList();
        }

        /// <summary>
        /// Returns every non-deleted employee link for one alert, or an empty list when there are
        /// none.
        /// </summary>
        public List<EmployeeAlertDto> GetEmployeeAlertListDtoByAlert(Guid idAlerts)
        {
            string sql = $@"
                SET DATEFORMAT ymd
                SELECT ea.*
                FROM EmployeesAlerts ea
                WHERE ea.deletedAt IS NULL 
                  AND ea.idAlerts = '{idAlerts}'";

            return GenericRepository.QueryCustom<EmployeeAlertDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the non-deleted approval for a general id, or null when none exists; if several
        /// match, which one comes back is not fixed because the query has no ORDER BY.
        /// </summary>
        public ApprovalDto GetApprovalDtoByIdGeneral(Guid idGeneral)
        {
            string sql = $@"
                SET DATEFORMAT ymd
                SELECT a.*
                FROM Approvals a
                WHERE a.deletedAt IS NULL 
                  AND a.idGeneral = '{idGeneral}'";

            return GenericRepository.QueryCustom<ApprovalDto>(sql).FirstOrDefault();
        }

        public List<ApprovalDto> GetApprovalDtoByIdGeneralList(List<Guid> idGeneralList)
        {
            // A null or empty list returns an empty result without querying, so no empty IN clause
            // is ever built.
            if (idGeneralList == null || !idGeneralList.Any())
            {
                return new List<ApprovalDto>();
            }

            var sql = $@"
            SET DATEFORMAT ymd;
            SELECT *
            FROM Approvals
            WHERE deletedAt IS NULL
            AND idGeneral IN ({SharedUtils.ListGuidToStringSql(idGeneralList)})";

            return GenericRepository.QueryCustom<ApprovalDto>(sql).ToList();
        }

        /// <summary>
        /// Lists typeRegister 0 count records for the dashboard, newest first, within an inclusive
        /// date range, optionally narrowed to one device and to a set of access zones. The zone
        /// list must not be null; an empty list adds no zone filter. Because each device is joined
        /// to its access zones, a device linked to two zones returns every count record twice, once
        /// per zone.
        /// </summary>
        public List<DashboardCountPeopleDto> GetDashboardCountPeopleListDto(DateTime startDate, DateTime endDate, Guid? idDevices, List<Guid> idAccessZones)
        {
            string subQueryDevice = "";
            if (idDevices != null)
            {
                // The filters are appended with +=, so the device and zone conditions combine with
                // AND when both are given.
                subQueryDevice += $@" AND c.idDevices = '{idDevices}'";
            }

            if (idAccessZones.Count > 0)
            {
                subQueryDevice += $@" AND az.idAccessZones IN ({SharedUtils.ListGuidToStringSql(idAccessZones)})";
            }

            // NumberEntryExit and MovimentTypeImg are always returned as 0 by this query. Both
            // range ends are formatted with seconds and BETWEEN includes both ends.
            string sql = $@"
                SET DATEFORMAT ymd
                SELECT c.idCountPeople, d.idDevices, az.idAccessZones, c.entryValue, c.exitValue, c.registerDate, 0 as NumberEntryExit, d.name as Device, 0 as MovimentTypeImg, az.name as zone
                FROM CountPeople c
                JOIN Devices as d ON c.idDevices = d.idDevices
                JOIN AccessZonesDevices ad ON d.idDevices = ad.idDevices
                JOIN AccessZones az ON az.idAccessZones = ad.idAccessZones
                WHERE c.deletedAt IS NULL AND d.deletedAt IS NULL AND ad.deletedAt IS NULL 
                AND c.typeRegister = 0 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' {subQueryDevice}
                ORDER BY c.registerDate DESC;";

            return GenericRepository.QueryCustom<DashboardCountPeopleDto>(sql).ToList();
        }

        /// <summary>
        /// Returns capacity log entries for the given access zones created within the inclusive
        /// range, newest first, with a status label. updatedAt falls back to createdAt, so a row
        /// that was never updated shows its creation time; status 0 gets the first label and any
        /// other status the second.
        /// </summary>
        public List<ReportAccessZonesCapacityDto> GetReportAccessZonesCapacityListDto(List<Guid> idAccessZones, DateTime startDate, DateTime endDate)
        {
            string sql = $@"
                SET DATEFORMAT ymd
                SELECT azcl.status, azcl.actualCapacity, azcl.actualMaxCapacity, azcl.createdAt, ISNULL(azcl.updatedAt, azcl.createdAt) as updatedAt, az.name, CASE WHEN azcl.[status] = 0 then 'Lotação livre' ELSE 'Lotação máxima atingida' END AS statusText
                FROM AccessZonesCapacityLog azcl, AccessZones az
                WHERE azcl.deletedAt IS NULL AND azcl.idAccessZones = az.idAccessZones AND az.idAccessZones in ({SharedUtils.ListGuidToStringSql(idAccessZones)}) 
                AND azcl.createdAt BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY azcl.createdAt desc ;";

            return GenericRepository.QueryCustom<ReportAccessZonesCapacityDto>(sql).ToList();
        }

        /// <summary>
        /// Builds a one-row hourly report of typeRegister 1 counts for a single day. If
        /// listIdDevices is non-empty its filter replaces the single device id, because both
        /// branches assign rather than append; with neither given, all devices are counted. Type 1
        /// or any unknown value sums entries, 2 sums exits, and 3 sums both. The list must not be
        /// null.
        /// </summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleListDto(Guid? idDevices, List<Guid> listIdDevices, DateTime date, int type)
        {
            string subQueryDevice = "";
            if (idDevices != null)
            {
                subQueryDevice = $@"AND c.idDevices = '{idDevices}'";
            }

            if (listIdDevices.Count > 0)
            {
                subQueryDevice = $@"AND c.idDevices IN ({SharedUtils.ListGuidToStringSql(listIdDevices)})";
            }

            string typeSum = $@"SUM(c.entryValue)";
            if (type == 1)
            {
                typeSum = $@"SUM(c.entryValue) ";
            }
            else if (type == 2)
            {
                typeSum = $@"SUM(c.exitValue) ";
            }
            else if (type == 3)
            {
                typeSum = $@"(SUM(c.entryValue) + SUM(c.exitValue)) ";
            }

            // Each H column is a separate subquery whose alias c hides the outer row, so every
            // hour is summed over the whole filtered day rather than per grouped row, and ISNULL
            // turns an empty hour into 0. The outer query groups by date within a single day, so
            // it yields one row, or none when that day has no typeRegister 1 records. For example,
            // with type 3, a record at 09:15 with entry 5 and exit 2 adds 7 to H9 and to total.
            string sql = $@" SET DATEFORMAT ymd  
            SELECT 
            CONVERT(varchar(10), CAST(c.registerDate AS DATE), 23) AS Date,
            '' as device,
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 00:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 00:59:59' {subQueryDevice}), 0) as 'H0',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 01:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 01:59:59' {subQueryDevice}), 0) as 'H1',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 02:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 02:59:59' {subQueryDevice}), 0) as 'H2',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 03:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 03:59:59' {subQueryDevice}), 0) as 'H3',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 04:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 04:59:59' {subQueryDevice}), 0) as 'H4',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 05:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 05:59:59' {subQueryDevice}), 0) as 'H5',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 06:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 06:59:59' {subQueryDevice}), 0) as 'H6',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 07:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 07:59:59' {subQueryDevice}), 0) as 'H7',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 08:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 08:59:59' {subQueryDevice}), 0) as 'H8',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 09:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 09:59:59' {subQueryDevice}), 0) as 'H9',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 10:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 10:59:59' {subQueryDevice}), 0) as 'H10',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 11:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 11:59:59' {subQueryDevice}), 0) as 'H11',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 12:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 12:59:59' {subQueryDevice}), 0) as 'H12',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 13:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 13:59:59' {subQueryDevice}), 0) as 'H13',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 14:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 14:59:59' {subQueryDevice}), 0) as 'H14',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 15:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 15:59:59' {subQueryDevice}), 0) as 'H15',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 16:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 16:59:59' {subQueryDevice}), 0) as 'H16',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 17:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 17:59:59' {subQueryDevice}), 0) as 'H17',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 18:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 18:59:59' {subQueryDevice}), 0) as 'H18',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 19:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 19:59:59' {subQueryDevice}), 0) as 'H19',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 20:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 20:59:59' {subQueryDevice}), 0) as 'H20',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 21:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 21:59:59' {subQueryDevice}), 0) as 'H21',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 22:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 22:59:59' {subQueryDevice}), 0) as 'H22',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 23:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 23:59:59' {subQueryDevice}), 0) as 'H23',
            ISNULL((SELECT {typeSum} FROM CountPeople c WHERE c.deletedAt IS NULL AND c.typeRegister = 1 AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 00:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 23:59:59' {subQueryDevice}), 0) as 'total'
            FROM CountPeople c
            WHERE c.deletedAt IS NULL
            AND c.typeRegister = 1
            AND c.registerDate BETWEEN '{SharedUtils.DateTimeToStringOnlyDate(date)} 00:00:00' AND '{SharedUtils.DateTimeToStringOnlyDate(date)} 23:59:59' {subQueryDevice}
            GROUP BY CAST(c.registerDate AS DATE) ";

            return GenericRepository.QueryCustom<ReportCountPeopleDto>(sql).ToList();
        }

        /// <summary>
        /// Builds an hourly report over a date range with one row per date and device name, summing
        /// in a single pass with DATEPART(HOUR) buckets instead of one subquery per hour. For
        /// example, a record at 14:30 with entryValue 4 and exitValue 1 adds 4 to H14 and Total for
        /// type 1, 1 for type 2, and 5 for type 3.
        /// </summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleListDto(List<Guid> listIdDevices, DateTime startDate, DateTime endDate, int type)
        {
            // Chooses the expression summed in every hour bucket and in Total; any type other than
            // 2 or 3 falls back to entries.
            string countType;
            switch (type)
            {
                case 1: countType = "c.entryValue"; break;
                case 2: countType = "c.exitValue"; break;
                case 3: countType = "(c.entryValue + c.exitValue)"; break;
                default: countType = "c.entryValue"; break;
            }

            // Date is formatted with style 23 as yyyy-mm-dd, so ordering by that text also orders
            // chronologically. Rows are grouped by device name, not device id, and only
            // non-deleted devices and count records with typeRegister 1 are included.
            string sql = $@"
        SET DATEFORMAT ymd;
        SELECT 
            CONVERT(varchar(10), CAST(c.registerDate AS DATE), 23) AS Date,
            d.name AS DeviceName,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 0 THEN {countType} ELSE 0 END) AS H0,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 1 THEN {countType} ELSE 0 END) AS H1,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 2 THEN {countType} ELSE 0 END) AS H2,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 3 THEN {countType} ELSE 0 END) AS H3,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 4 THEN {countType} ELSE 0 END) AS H4,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 5 THEN {countType} ELSE 0 END) AS H5,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 6 THEN {countType} ELSE 0 END) AS H6,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 7 THEN {countType} ELSE 0 END) AS H7,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 8 THEN {countType} ELSE 0 END) AS H8,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 9 THEN {countType} ELSE 0 END) AS H9,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 10 THEN {countType} ELSE 0 END) AS H10,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 11 THEN {countType} ELSE 0 END) AS H11,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 12 THEN {countType} ELSE 0 END) AS H12,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 13 THEN {countType} ELSE 0 END) AS H13,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 14 THEN {countType} ELSE 0 END) AS H14,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 15 THEN {countType} ELSE 0 END) AS H15,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 16 THEN {countType} ELSE 0 END) AS H16,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 17 THEN {countType} ELSE 0 END) AS H17,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 18 THEN {countType} ELSE 0 END) AS H18,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 19 THEN {countType} ELSE 0 END) AS H19,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 20 THEN {countType} ELSE 0 END) AS H20,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 21 THEN {countType} ELSE 0 END) AS H21,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 22 THEN {countType} ELSE 0 END) AS H22,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 23 THEN {countType} ELSE 0 END) AS H23,
            SUM({countType}) AS Total
        FROM CountPeople c
        INNER JOIN Devices d ON c.idDevices = d.idDevices
        WHERE c.deletedAt IS NULL
          AND d.deletedAt IS NULL
          AND c.typeRegister = 1
          AND c.registerDate BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
          AND c.idDevices IN ({SharedUtils.ListGuidToStringSql(listIdDevices)})
        GROUP BY CAST(c.registerDate AS DATE), d.name
        ORDER BY Date, DeviceName;";

            return GenericRepository.QueryCustom<ReportCountPeopleDto>(sql).ToList();

        }
        #endregion
    }
}
