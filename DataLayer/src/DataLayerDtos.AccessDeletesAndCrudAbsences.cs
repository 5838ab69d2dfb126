/*
 * Soft-deletes per-employee, per-visitor, per-group and per-country rows by stamping deletedAt,
 * reads live schedule and group rows, and wraps a generic repository for plain CRUD on several DTO
 * types. Each soft-delete method builds one FROM/WHERE fragment and appends it to two statements:
 * an UPDATE that sets deletedAt to the current time, and a SELECT of the same rows. It then hands
 * both strings, with the key column and table name, to GenericRepository.UpdateDeleteCustom and
 * returns that call's bool. The read methods format a single SELECT and turn
 * GenericRepository.QueryCustom results into a list. Every hand-written query filters on deletedAt
 * IS NULL, so rows already stamped are skipped both by reads and by further deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Helpers;
using track.domain.Entities;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Stamps every live EmployeesFaceVisibleLight row of the employee as deleted. Rows stay in
        /// the table; only deletedAt changes.
        /// </summary>
        public bool DeleteEmployeeFaceVisibleLightPhotoByEmployee(Guid idEmployee)
        {
            // The fragment starts at FROM and carries the closing semicolon, so it can be appended
            // unchanged after both UPDATE ud and SELECT ud.*. The alias ud must match across all
            // three strings. Because of the deletedAt IS NULL filter, a row already stamped keeps
            // its first deletion time, and a repeated call matches no rows.
            string queryWhere = String.Format(@"
                FROM EmployeesFaceVisibleLight as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{0}';",
                idEmployee
            );

            // SET DATEFORMAT ymd makes SQL Server read the yyyy-MM-dd HH:mm:ss literal as
            // year-month-day whatever the session language is. The timestamp comes from the
            // application clock through SharedUtils, not from the database server.
            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            // The SELECT reuses the exact same WHERE, so it names the same set of live rows that
            // the UPDATE stamps.
            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            // Passes the key column and table name along with both statements; the result is
            // whatever bool UpdateDeleteCustom reports.
            return GenericRepository.UpdateDeleteCustom(queryLogical, "idEmployeesFaceVisibleLight", "EmployeesFaceVisibleLight", queryDuplicate);
        }

        /// <summary>
        /// Same soft-delete pattern as the face photo method, applied to Palm rows filtered by
        /// idEmployees.
        /// </summary>
        public bool DeletePalmByEmployee(Guid idEmployee)
        {
            string queryWhere = String.Format(@"
                FROM Palm as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{0}';",
                idEmployee
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idPalm", "Palm", queryDuplicate);
        }

        /// <summary>
        /// Soft-deletes the employee's live HoursPackage rows. This table's column is idEmployee
        /// (singular), unlike idEmployees in Palm, so a copy of the pattern must use each table's
        /// own column name.
        /// </summary>
        public bool DeleteHourPackageByEmployee(Guid idEmployee)
        {
            string queryWhere = String.Format(@"
                FROM HoursPackage as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployee = '{0}';",
                idEmployee
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idHoursPackage", "HoursPackage", queryDuplicate);
        }

        /// <summary>
        /// Soft-deletes the employee's live HoursPackageResume rows, also keyed by the singular
        /// idEmployee column.
        /// </summary>
        public bool DeleteHourPackageResumeByEmployee(Guid idEmployee)
        {
            string queryWhere = String.Format(@"
                FROM HoursPackageResume as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployee = '{0}';",
                idEmployee
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idHoursPackageResume", "HoursPackageResume", queryDuplicate);
        }

        /// <summary>
        /// Soft-deletes live employee schedules for one employee and one time zone whose date range
        /// touches the given period.
        /// </summary>
        public bool DeleteTimeZoneEmployeeScheduleByEmployeeAndTimeZone(Guid idEmployee, Guid idTimeZones, DateTime startDate, DateTime endDate)
        {
            // A row matches if it lies wholly within [startDate, endDate], if its range contains
            // startDate, or if it contains endDate; BETWEEN includes both ends. For the period
            // 10th–20th: 12th–15th matches the first branch, 5th–12th the second, 18th–25th the
            // third, and 1st–9th none. A row spanning 5th–25th also matches, through the second
            // branch. Placeholders {4} and {5} repeat the values of {2} and {3}, so each date is
            // formatted twice. With startDate after endDate, the first branch can match only rows
            // whose own start is after their end, while the other two still apply.
            string queryWhere = String.Format(@"
                FROM TimeZonesEmployeesSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{0}' AND ud.idTimeZones = '{1}'  
                AND ( (ud.startDate >= '{2}' AND ud.endDate <= '{3}')
                    OR
                    ('{4}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{5}' BETWEEN ud.startDate AND ud.endDate)
                );",
                idEmployee,
                idTimeZones,
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idTimeZonesEmployeesSchedules", "TimeZonesEmployeesSchedules", queryDuplicate);
        }

        /// <summary>
        /// Group counterpart of the employee/time-zone delete: same overlap rule on
        /// TimeZonesGroupsSchedules, filtered by idGroups and idTimeZones.
        /// </summary>
        public bool DeleteTimeZoneGroupScheduleByGroupAndTimeZones(Guid idGroups, Guid idTimeZones, DateTime startDate, DateTime endDate)
        {
            string queryWhere = String.Format(@"
                FROM TimeZonesGroupsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idGroups = '{0}' AND ud.idTimeZones = '{1}'  
                AND ( (ud.startDate >= '{2}' AND ud.endDate <= '{3}')
                    OR
                    ('{4}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{5}' BETWEEN ud.startDate AND ud.endDate)
                );",
                idGroups,
                idTimeZones,
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idTimeZonesGroupsSchedules", "TimeZonesGroupsSchedules", queryDuplicate);
        }

        /// <summary>
        /// Visitor counterpart: same overlap rule on TimeZonesVisitorsSchedules, filtered by
        /// idVisitors and idTimeZones.
        /// </summary>
        public bool DeleteTimeZoneVisitorScheduleByVisitorAndTimeZone(Guid idVisitors, Guid idTimeZones, DateTime startDate, DateTime endDate)
        {
            string queryWhere = String.Format(@"
                FROM TimeZonesVisitorsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{0}' AND ud.idTimeZones = '{1}'  
                AND ( (ud.startDate >= '{2}' AND ud.endDate <= '{3}')
                    OR
                    ('{4}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{5}' BETWEEN ud.startDate AND ud.endDate)
                );",
                idVisitors,
                idTimeZones,
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idTimeZonesVisitorsSchedules", "TimeZonesVisitorsSchedules", queryDuplicate);
        }

        /// <summary>
        /// Soft-deletes an employee's live schedules that overlap the period. It filters by device
        /// instead of time zone and can also narrow by doors.
        /// </summary>
        public bool DeleteTimeZoneEmployeeScheduleByEmployeeAndDevice(Guid idEmployee, Guid idDevices, DateTime startDate, DateTime endDate, int doorsInbio)
        {
            string filterInbio = "";
            // A doorsInbio of zero or less leaves filterInbio empty, so {6} adds nothing and
            // schedules for every door of the device match. A positive value is turned by
            // InbioDoorsHelper.GetDoorsInbioToQuery into the contents of an IN list on doorsInBio.
            if (doorsInbio > 0)
            {
                filterInbio = "AND doorsInBio in (" + InbioDoorsHelper.GetDoorsInbioToQuery(doorsInbio) + ")";
            }

            // {6} comes after the closing parenthesis of the date group. That way the door
            // condition is ANDed with the whole overlap test, not with just its last OR branch.
            string queryWhere = String.Format(@"
                FROM TimeZonesEmployeesSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{0}' AND ud.idDevices = '{1}'  
                AND ( (ud.startDate >= '{2}' AND ud.endDate <= '{3}')
                    OR
                    ('{4}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{5}' BETWEEN ud.startDate AND ud.endDate)
                ) {6};",
                idEmployee,
                idDevices,
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                filterInbio
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idTimeZonesEmployeesSchedules", "TimeZonesEmployeesSchedules", queryDuplicate);
        }

        /// <summary>
        /// Group version of the device-based delete, with the same overlap rule and the same
        /// optional door filter, on TimeZonesGroupsSchedules.
        /// </summary>
        public bool DeleteTimeZoneGroupScheduleByGroupAndDevice(Guid idGroups, Guid idDevices, DateTime startDate, DateTime endDate, int doorsInbio)
        {
            string filterInbio = "";
            if (doorsInbio > 0)
            {
                filterInbio = "AND doorsInBio in (" + InbioDoorsHelper.GetDoorsInbioToQuery(doorsInbio) + ")";
            }

            string queryWhere = String.Format(@"
                FROM TimeZonesGroupsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idGroups = '{0}' AND ud.idDevices = '{1}'  
                AND ( (ud.startDate >= '{2}' AND ud.endDate <= '{3}')
                    OR
                    ('{4}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{5}' BETWEEN ud.startDate AND ud.endDate)
                ) {6};",
                idGroups,
                idDevices,
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                filterInbio
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idTimeZonesGroupsSchedules", "TimeZonesGroupsSchedules", queryDuplicate);
        }

        /// <summary>
        /// Visitor version of the device-based delete, with the same overlap rule and the same
        /// optional door filter, on TimeZonesVisitorsSchedules.
        /// </summary>
        public bool DeleteTimeZoneVisitorScheduleByVisitorAndDevice(Guid idVisitors, Guid idDevices, DateTime startDate, DateTime endDate, int doorsInbio)
        {
            string filterInbio = "";
            if (doorsInbio > 0)
            {
                filterInbio = "AND doorsInBio in (" + InbioDoorsHelper.GetDoorsInbioToQuery(doorsInbio) + ")";
            }

            string queryWhere = String.Format(@"
                FROM TimeZonesVisitorsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{0}' AND ud.idDevices = '{1}'  
                AND ( (ud.startDate >= '{2}' AND ud.endDate <= '{3}')
                    OR
                    ('{4}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{5}' BETWEEN ud.startDate AND ud.endDate)
                ) {6};",
                idVisitors,
                idDevices,
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"),
                filterInbio
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idTimeZonesVisitorsSchedules", "TimeZonesVisitorsSchedules", queryDuplicate);
        }

        /// <summary>
        /// Returns the live schedules of one employee on one device whose inclusive range covers
        /// the given moment. The test is startDate &lt;= date and endDate &gt;= date, and the time
        /// of day counts. For date 15th 08:00, a row from 15th 00:00 to 15th 23:59 is returned,
        /// while one ending 15th 07:59 is not.
        /// </summary>
        public List<TimeZoneEmployeeScheduleDto> GetTimeZoneEmployeeScheduleListDtoByEmployeeAndDevice(Guid idEmployee, Guid idDevice, DateTime date)
        {
            var query = String.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TimeZonesEmployeesSchedules
                WHERE deletedAt IS NULL
                  AND idEmployees = '{0}'
                  AND idDevices = '{1}'
                  AND startDate <= '{2}'
                  AND endDate >= '{3}';",
                idEmployee, idDevice,
                SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));

            return GenericRepository.QueryCustom<TimeZoneEmployeeScheduleDto>(query).ToList();
        }

        /// <summary>
        /// Visitor version of the covering-date lookup: the same startDate &lt;= date &lt;= endDate
        /// test on TimeZonesVisitorsSchedules.
        /// </summary>
        public List<TimeZoneVisitorScheduleDto> GetTimeZoneVisitorScheduleListDtoByVisitorAndDevice(Guid idVisitor, Guid idDevice, DateTime date)
        {
            var query = String.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TimeZonesVisitorsSchedules
                WHERE deletedAt IS NULL
                  AND idVisitors = '{0}'
                  AND idDevices = '{1}'
                  AND startDate <= '{2}'
                  AND endDate >= '{3}';",
                idVisitor, idDevice,
                SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));

            return GenericRepository.QueryCustom<TimeZoneVisitorScheduleDto>(query).ToList();
        }

        /// <summary>
        /// Lists the groups an employee belongs to. A group appears only when both the group and
        /// the EmployeesGroups link are live. If several live links exist for the same pair, the
        /// inner join returns the group once per link.
        /// </summary>
        public List<GroupDto> GetGroupListDtoByEmployee(Guid idEmployee)
        {
            var query = String.Format(@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM Groups g
                INNER JOIN EmployeesGroups eg ON eg.idGroups = g.idGroups
                WHERE g.deletedAt IS NULL AND eg.deletedAt IS NULL
                  AND eg.idEmployees = '{0}';",
                idEmployee);

            return GenericRepository.QueryCustom<GroupDto>(query).ToList();
        }

        /// <summary>
        /// Same membership lookup through VisitorsGroups. Soft-deleted groups and soft-deleted
        /// links are both excluded.
        /// </summary>
        public List<GroupDto> GetGroupListDtoByVisitor(Guid idVisitor)
        {
            var query = String.Format(@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM Groups g
                INNER JOIN VisitorsGroups vg ON vg.idGroups = g.idGroups
                WHERE g.deletedAt IS NULL AND vg.deletedAt IS NULL
                  AND vg.idVisitors = '{0}';",
                idVisitor);

            return GenericRepository.QueryCustom<GroupDto>(query).ToList();
        }

        /// <summary>
        /// Group version of the covering-date lookup on TimeZonesGroupsSchedules, filtered by
        /// idGroups and idDevices.
        /// </summary>
        public List<TimeZoneGroupScheduleDto> GetTimeZoneGroupScheduleListDtoByGroupAndDevice(Guid idGroup, Guid idDevice, DateTime date)
        {
            var query = String.Format(@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TimeZonesGroupsSchedules
                WHERE deletedAt IS NULL
                  AND idGroups = '{0}'
                  AND idDevices = '{1}'
                  AND startDate <= '{2}'
                  AND endDate >= '{3}';",
                idGroup, idDevice,
                SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"),
                SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"));

            return GenericRepository.QueryCustom<TimeZoneGroupScheduleDto>(query).ToList();
        }

        /// <summary>
        /// Stamps the live GroupsAccessSchedules rows of a time zone whose date is on or after
        /// fromDate. Earlier rows keep deletedAt NULL. No group filter is applied, so every group's
        /// rows for that time zone are affected.
        /// </summary>
        public bool DeleteGroupAccessScheduleByTimeZone(Guid idTimeZones, DateTime fromDate)
        {
            string queryWhere = String.Format(@"
                FROM GroupsAccessSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idTimeZones = '{0}' AND ud.date >= '{1}';",
                idTimeZones,
                SharedUtils.DateTimeToString(fromDate, "yyyy-MM-dd HH:mm:ss")
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idGroupsAccessSchedules", "GroupsAccessSchedules", queryDuplicate);
        }

        /// <summary>
        /// Filters only on idEmployees, so every live EmployeesAccessSchedules row of that employee
        /// is stamped, with no time-zone condition.
        /// </summary>
        public bool DeleteEmployeeAccessScheduleByTimeZone(Guid idEmployees)
        {
            string queryWhere = String.Format(@"
                FROM EmployeesAccessSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{0}';", 
                idEmployees);

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idEmployeesAccessSchedules", "EmployeesAccessSchedules", queryDuplicate);
        }

        /// <summary>
        /// Stamps all live VisitorsDoors rows of the visitor.
        /// </summary>
        public bool DeleteVisitorDoorByVisitor(Guid idVisitor)
        {
            string queryWhere = String.Format(@"
                FROM VisitorsDoors as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{0}';",
                idVisitor
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idVisitorsDoors", "VisitorsDoors", queryDuplicate);
        }

        /// <summary>
        /// Stamps only the live VisitorsAssociations rows whose idVisitorsUnder equals the given
        /// id.
        /// </summary>
        public bool DeleteVisitorAssociationByVisitor(Guid idVisitor)
        {
            string queryWhere = String.Format(@"
                FROM VisitorsAssociations as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitorsUnder = '{0}';",
                idVisitor
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idVisitorsAssociations", "VisitorsAssociations", queryDuplicate);
        }

        /// <summary>
        /// Stamps every live TypeExtraHoursByCountry row of the country.
        /// </summary>
        public bool DeleteTypeExtraHourByCountry(Guid idCountry)
        {
            string queryWhere = String.Format(@"
                FROM TypeExtraHoursByCountry as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idCountry = '{0}';",
                idCountry
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idTypeExtraHoursByCountry", "TypeExtraHoursByCountry", queryDuplicate);
        }

        /// <summary>
        /// Stamps every live WarningsDocumentsEmployees row linked to the warning document.
        /// </summary>
        public bool DeleteWarningDocumentEmployeeDtoByWarningDocument(Guid idWarningsDocuments)
        {
            string queryWhere = String.Format(@"
                FROM WarningsDocumentsEmployees as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idWarningsDocuments = '{0}';",
                idWarningsDocuments
            );

            var queryLogical = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryWhere;

            var queryDuplicate = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryWhere;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idWarningsDocuments", "WarningsDocumentsEmployees", queryDuplicate);
        }

        /// <summary>
        /// Either id may be null, and each one given adds an AND condition. For example, only
        /// idDevice stamps every employee entry on that device, while both ids stamp just that
        /// pair.
        /// </summary>
        public bool DeleteUserInDevice(Guid? idEmployee, Guid? idDevice)
        {
            // With both ids null, the method returns false without running any query. Otherwise
            // the WHERE would shrink to deletedAt IS NULL and stamp every live row in
            // UsersInDevice.
            if (!idEmployee.HasValue && !idDevice.HasValue) return false;
            // This table uses the column names Id_Employees and Id_Device, unlike the idEmployees
            // and idDevices style of the schedule tables.
            var where = "ud.deletedAt IS NULL";
            if (idEmployee.HasValue) where += $" AND ud.Id_Employees = '{idEmployee.Value}'"; 
            if (idDevice.HasValue) where += $" AND ud.Id_Device = '{idDevice.Value}'";

            // The statements are built inline here. Each piece starts with a space so that the
            // concatenated text reads SELECT ud.* FROM and '...' FROM, not a fused token.
            string query = $" FROM UsersInDevice as ud WHERE {where};";
            string queryLogical = $" SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + "'" + query;
            string queryDuplicate = $" SET DATEFORMAT ymd; SELECT ud.*" + query;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "Id_UsersInDevice", "UsersInDevice", queryDuplicate);
        }

        /// <summary>
        /// Visitor counterpart with the same null guard: both ids null returns false. It filters on
        /// idVisitors and idDevices in VisitorsInDevice.
        /// </summary>
        public bool DeleteVisitorInDevice(Guid? idVisitors, Guid? idDevice)
        {
            if (!idVisitors.HasValue && !idDevice.HasValue) return false;
            var where = "ud.deletedAt IS NULL";
            if (idVisitors.HasValue) where += $" AND ud.idVisitors = '{idVisitors.Value}'";
            if (idDevice.HasValue) where += $" AND ud.idDevices = '{idDevice.Value}'";

            string query = $" FROM VisitorsInDevice as ud WHERE {where};";
            string queryLogical = $" SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + "'" + query;
            string queryDuplicate = $" SET DATEFORMAT ymd; SELECT ud.*" + query;

            return GenericRepository.UpdateDeleteCustom(queryLogical, "idVisitorsInDevice", "VisitorsInDevice", queryDuplicate);
        }

        #region Absences
        /// <summary>
        /// Loads all AbsenceDto rows, passing null where the lookups below pass "name" as the first
        /// GetAll argument.
        /// </summary>
        public List<AbsenceDto> GetAllAbsenceDto()
        {
            return GenericRepository.GetAll<AbsenceDto>(null, true).ToList();
        }

        /// <summary>
        /// Returns whatever Get yields for the id.
        /// </summary>
        public AbsenceDto GetAbsenceDto(Guid id)
        {
            return GenericRepository.Get<AbsenceDto>(id);
        }

        public bool AddAbsenceDto(AbsenceDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Sets UpdatedAt to local DateTime.Now on the caller's object before Update runs, so the
        /// passed DTO is changed even when Update returns false.
        /// </summary>
        public bool UpdateAbsenceDto(AbsenceDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        /// <summary>
        /// Deletion is left wholly to GenericRepository.Delete, unlike the hand-written deletedAt
        /// updates above.
        /// </summary>
        public bool DeleteAbsenceDto(Guid id)
        {
            return GenericRepository.Delete<AbsenceDto>(id);
        }
        #endregion Absences

        #region Absences Justification
        /// <summary>
        /// Loads all justifications with the same null-first GetAll call as absences.
        /// </summary>
        public List<AbsencesJustificationDto> GetAllAbsencesJustificationDto()
        {
            return GenericRepository.GetAll<AbsencesJustificationDto>(null, true).ToList();
        }

        public AbsencesJustificationDto GetAbsencesJustificationDto(Guid id)
        {
            return GenericRepository.Get<AbsencesJustificationDto>(id);
        }

        public bool AddAbsencesJustificationDto(AbsencesJustificationDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// The caller's DTO gets a fresh UpdatedAt before Update, exactly as for absences.
        /// </summary>
        public bool UpdateAbsencesJustificationDto(AbsencesJustificationDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteAbsencesJustificationDto(Guid id)
        {
            return GenericRepository.Delete<AbsencesJustificationDto>(id);
        }
        #endregion Absences Justification

        #region Academic Degree
        /// <summary>
        /// Passes "name", true and an empty third argument to GetAll.
        /// </summary>
        public List<AcademicDegreeDto> GetAllAcademicDegreeDto()
        {
            return GenericRepository.GetAll<AcademicDegreeDto>("name", true, "").ToList();
        }

        public AcademicDegreeDto GetAcademicDegreeDto(Guid id)
        {
            return GenericRepository.Get<AcademicDegreeDto>(id);
        }

        public bool AddAcademicDegreeDto(AcademicDegreeDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        public bool UpdateAcademicDegreeDto(AcademicDegreeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteAcademicDegreeDto(Guid id)
        {
            return GenericRepository.Delete<AcademicDegreeDto>(id);
        }
        #endregion Academic Degree

        #region Access Schedule
        /// <summary>
        /// With onlyEnable true, the fragment AND enable = 1 is passed as the third GetAll
        /// argument; with false, an empty string is passed.
        /// </summary>
        public List<AccessScheduleDto> GetAllAccessScheduleDto(bool onlyEnable = false)
        {
            return GenericRepository.GetAll<AccessScheduleDto>("name", true, onlyEnable ? "AND enable = 1" : "").ToList();
        }

        public AccessScheduleDto GetAccessScheduleDto(Guid id)
        {
            return GenericRepository.Get<AccessScheduleDto>(id);
        }

        public bool AddAccessScheduleDto(AccessScheduleDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Stamps UpdatedAt with local time on the supplied DTO before updating.
        /// </summary>
        public bool UpdateAccessScheduleDto(AccessScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteAccessScheduleDto(Guid id)
        {
            return GenericRepository.Delete<AccessScheduleDto>(id);
        }
        #endregion Access Schedule

        #region Access Zone
        /// <summary>
        /// Same optional enable = 1 fragment as access schedules, for access zones.
        /// </summary>
        public List<AccessZoneDto> GetAllAccessZoneDto(bool onlyEnable = false)
        {
            return GenericRepository.GetAll<AccessZoneDto>("name", true, onlyEnable ? "AND enable = 1" : "").ToList();
        }

        public AccessZoneDto GetAccessZoneDto(Guid id)
        {
            return GenericRepository.Get<AccessZoneDto>(id);
        }

        public bool AddAccessZoneDto(AccessZoneDto dto)
        {
            return GenericRepository.Insert(dto);
        }

        /// <summary>
        /// Stamps UpdatedAt with local time on the supplied DTO before updating.
        /// </summary>
        public bool UpdateAccessZoneDto(AccessZoneDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return GenericRepository.Update(dto);
        }

        public bool DeleteAccessZoneDto(Guid id)
        {
            return GenericRepository.Delete<AccessZoneDto>(id);
        }
        #endregion Access Zone

        #region Alarm
        /// <summary>
        /// Loads all alarms with "name", true and no extra fragment; only read access is provided
        /// for alarms here.
        /// </summary>
        public List<AlarmDto> GetAllAlarmDto()
        {
            return GenericRepository.GetAll<AlarmDto>("name", true, "").ToList();
        }

        public AlarmDto GetAlarmDto(Guid id)
        {
            return GenericRepository.Get<AlarmDto>(id);
        }
        #endregion Alarm
    }
}
