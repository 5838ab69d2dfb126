/*
 * Builds SQL text for access-control lookups and reports, and runs it through GenericRepository.
 * The results are users with roles, sent alert emails, schedule listings, employee, visitor and
 * device movement reports, hourly counts per device, an exit list, and a few counts and maximum
 * numbers. Each method puts its query together with ids, dates and AppIdentifiers values placed
 * directly in the text. It then hands the query to QueryCustom, QueryMultipleObjects or
 * QueryScalar and returns a list or an int. Queries skip soft-deleted rows by requiring deletedAt
 * IS NULL, and most begin with SET DATEFORMAT ymd so the yyyy-MM-dd HH:mm:ss literals are read as
 * year-month-day. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DataLayer.Repositories;
using Microsoft.ApplicationBlocks.Data;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Dtos.Reports;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;

namespace DataLayer
{
    /// <summary>
    /// Classe responsável por mapear consultas DTO
    /// </summary>

    public partial class DataLayerDtos
    {

        /// <summary>
        /// Returns one UserWithRoleDto per live user-role link. Because the joins are inner joins,
        /// a user with two live roles appears twice and a user with no live role link does not
        /// appear. A row is dropped if the user, the link or the role is soft-deleted.
        /// </summary>
        public List<UserWithRoleDto> GetUserWithRoleListDto()
        {
            // The empty Split1 column marks where each row divides: the Users columns come before
            // it and the Roles columns after it. Both tables carry same-named columns such as
            // deletedAt, so a marker column separates them instead of relying on column names.
            string query = @"
                SET DATEFORMAT ymd;
                SELECT u.*, '' AS Split1, r.*
                FROM Users u
                JOIN UsersRoles ur ON u.idUsers = ur.idUsers
                JOIN Roles r ON ur.idRoles = r.idRoles
                WHERE u.deletedAt IS NULL AND ur.deletedAt IS NULL AND r.deletedAt IS NULL ";

            // The order of the type array must match the column order around Split1 and the casts
            // below. If either order is swapped, the wrong columns are read into each object.
            return GenericRepository.QueryMultipleObjects<UserWithRoleDto>(query,
                    new[] { typeof(UserDto), typeof(RoleDto) },
                    objects =>
                    {
                        // objects[0] is the UserDto because typeof(UserDto) is first in the type
                        // array, and objects[1] is the RoleDto for the same reason.
                        var user = (UserDto)objects[0];
                        var role = (RoleDto)objects[1];

                        return new UserWithRoleDto
                        {
                            User = user,
                            Role = role,
                        };
                    }, null, "Split1").ToList();
        }

        /// <summary>
        /// Returns alert emails that have actually been sent (dateSend set) for the given
        /// employees, with send times in the inclusive range startDate to endDate, oldest first.
        /// For example, if endDate is a day at 00:00:00, emails sent later that same day fall
        /// outside the range.
        /// </summary>
        public List<AlertEmailViewModel> GetAlertEmailViewModelList(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate)
        {
            // The aliases match the AlertEmailViewModel property names. IdEmployee comes from
            // EmployeesAlerts through the inner join, so an email whose idEmployeesAlerts has no
            // matching row is left out. The format string has no fractional seconds, so an endDate
            // of 10:00:00.900 becomes 10:00:00 and an email at 10:00:00.500 is excluded.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    ae.idAlertsEmail AS IdAlertsEmail,
                    ae.idEmployeesAlerts AS IdEmployeesAlerts,
                    ea.idEmployees AS IdEmployee,
                    ea.idAlerts AS IdAlerts,
                    ae.emailsToSend AS EmailsToSend,
                    ae.subjecToSend AS SubjecToSend,
                    ae.bodyToSend AS BodyToSend,
                    ae.attachPath AS AttachPath,
                    ae.dateSend AS DateSend
                FROM AlertsEmail ae
                INNER JOIN EmployeesAlerts ea ON ae.idEmployeesAlerts = ea.idEmployeesAlerts
                WHERE 
                    ae.deletedAt IS NULL 
                    AND ae.dateSend IS NOT NULL
                    AND ea.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND ae.dateSend BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY ae.dateSend";

            // Runs the query and maps each row onto an AlertEmailViewModel by column alias.
            return GenericRepository.QueryCustom<AlertEmailViewModel>(query).ToList();
        }

        /// <summary>
        /// Returns the highest level among live EmployeeSuperior rows.
        /// </summary>
        public int GetMaxEmployeeSuperior()
        {
            // MAX over no matching rows gives NULL rather than raising an error.
            string query = @"SELECT MAX(level) FROM EmployeeSuperior WHERE deletedAt IS NULL";

            // Reading the value as int? lets ?? turn a NULL maximum into 0 instead of failing the
            // conversion to int.
            return GenericRepository.QueryScalar<int?>(query, null) ?? 0;
        }

        /// <summary>
        /// Returns the highest employee number among live rows, or 0 when there are none. For
        /// example, live numbers 3, 7 and 12 with a deleted 20 give 12.
        /// </summary>
        public int GetMaxEmployeeNumber()
        {
            string query = @"SELECT MAX(number) FROM Employees WHERE deletedAt IS NULL";

            // A NULL MAX, from a table with no live rows, becomes 0 here.
            return GenericRepository.QueryScalar<int?>(query, null) ?? 0;
        }

        /// <summary>
        /// This reads the number column of the Visitors table. It also returns 0 when the table
        /// has no live rows.
        /// </summary>
        public int GetMaxVisitorNumber()
        {
            // Soft-deleted visitors are ignored, so a live visitor numbered 5 and a deleted one
            // numbered 9 give 5.
            string query = @"SELECT MAX(number) FROM Visitors WHERE deletedAt IS NULL";

            return GenericRepository.QueryScalar<int?>(query, null) ?? 0;
        }

        /// <summary>
        /// Returns the live device entries of one authentication path, sorted by orderPath
        /// ascending so the steps come back in path order.
        /// </summary>
        public List<AuthenticationPathDeviceDto> GetAuthenticationPathDeviceListDtoByAuthenticationPath(Guid idAuthenticationPath)
        {
            // The Guid is written in its default hyphenated form inside quotes and compared with
            // idAuthenticationPath as a literal.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT a.*
                FROM AuthenticationPathDevices a
                WHERE a.deletedAt IS NULL 
                    AND a.idAuthenticationPath = '{idAuthenticationPath}'
                ORDER BY a.orderPath";

            return GenericRepository.QueryCustom<AuthenticationPathDeviceDto>(query).ToList();
        }

        /// <summary>
        /// Returns the live schedule rows of one time zone. There is no ORDER BY, so the query does
        /// not fix the row order.
        /// </summary>
        public List<TimeZoneScheduleDto> GetTimeZoneScheduleListDtoByTimeZone(Guid idTimeZones)
        {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT a.*
                FROM TimeZonesSchedules a
                WHERE a.deletedAt IS NULL 
                    AND a.idTimeZones = '{idTimeZones}' ";

            return GenericRepository.QueryCustom<TimeZoneScheduleDto>(query).ToList();
        }
        /// <summary>
        /// Returns the live class links of one sport team class. Like the time-zone lookup, it has
        /// no ORDER BY.
        /// </summary>
        public List<SportTeamClassSportClassDto> GetSportTeamClassSportClassListDtoBySportTeamClass(Guid idSportTeamClasses)
        {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT a.*
                FROM SportTeamClassesSportClasses a
                WHERE a.deletedAt IS NULL 
                    AND a.idSportTeamClasses = '{idSportTeamClasses}' ";

            return GenericRepository.QueryCustom<SportTeamClassSportClassDto>(query).ToList();
        }

        /// <summary>
        /// option selects one of six listings, and all of them produce the same columns: Id, Code,
        /// Name, Device, Schedule, startDate and endDate. Options 0, 2 and 4 list schedule
        /// assignments for employees, visitors and groups. Options 1, 3 and 5 list the employees,
        /// visitors or groups that have no live assignment; those rows have an empty Device and
        /// Schedule and NULL dates.
        /// </summary>
        public List<AccessScheduleConsultDto> GetAccessScheduleConsultListDto(int option)
        {
            // An option outside 0 to 5 matches no case, so query is still empty when it reaches
            // QueryCustom.
            string query = string.Empty;

            // Each case only assigns query; the single QueryCustom call after the switch runs
            // whichever text was chosen.
            switch (option)
            {
                // Employee schedule assignments, limited to enabled employees whose typeOfApproval
                // is 0, 3 or 4. The Devices join has no deletedAt condition in this case, so
                // assignments on soft-deleted devices still appear.
                case 0:
                    // Rows are sorted by employee number, then device name, then assignment start,
                    // so each employee's assignments are grouped together.
                    query = @"
                SET DATEFORMAT ymd;
                SELECT te.idTimeZonesEmployeesSchedules AS Id,
                       e.number AS Code,
                       e.name AS Name,
                       d.name AS Device,
                       t.name AS Schedule,
                       te.startDate,
                       te.endDate
                FROM TimeZonesEmployeesSchedules te
                INNER JOIN Employees e ON e.idEmployees = te.idEmployees
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                WHERE e.deletedAt IS NULL
                  AND e.enable = 'true'
                  AND te.deletedAt IS NULL
                  AND t.deletedAt IS NULL
                  AND (e.typeOfApproval IN (0, 3, 4))
                ORDER BY e.number, d.name, te.startDate";

                    break;

                // Enabled employees with typeOfApproval 0, 3 or 4 that have no live row in
                // TimeZonesEmployeesSchedules. Deleted assignments do not count, so an employee
                // whose only assignment is deleted is listed here.
                case 1:
                    query = @"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS Id,
                       e.number AS Code,
                       e.name AS Name,
                       '' AS Device,
                       '' AS Schedule,
                       NULL AS startDate,
                       NULL AS endDate
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.enable = 'true'
                  AND e.idEmployees NOT IN (
                      SELECT idEmployees FROM TimeZonesEmployeesSchedules WHERE deletedAt IS NULL
                  )
                  AND (e.typeOfApproval IN (0, 3, 4))
                ORDER BY e.number, e.name";

                    break;

                // Visitor schedule assignments, with Code taken from the visitor number. Unlike
                // option 3, this case does not check the active flag, but it does require the
                // device to be live.
                case 2:
                    query = @"
                SET DATEFORMAT ymd;
                SELECT te.idTimeZonesVisitorsSchedules AS Id,
                       e.number AS Code,
                       e.name AS Name,
                       d.name AS Device,
                       t.name AS Schedule,
                       te.startDate,
                       te.endDate
                FROM TimeZonesVisitorsSchedules te
                INNER JOIN Visitors e ON e.idVisitors = te.idVisitors
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                WHERE e.deletedAt IS NULL
                  AND te.deletedAt IS NULL
                  AND t.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                ORDER BY e.number, d.name, te.startDate";

                    break;

                // Active visitors with no live schedule assignment. These rows are sorted by name
                // only, not by number as in option 2.
                case 3:
                    query = @"
                SET DATEFORMAT ymd;
                SELECT e.idVisitors AS Id,
                       e.number AS Code,
                       e.name AS Name,
                       '' AS Device,
                       '' AS Schedule,
                       NULL AS startDate,
                       NULL AS endDate
                FROM Visitors e
                WHERE e.deletedAt IS NULL
                  AND e.active = 'true'
                  AND e.idVisitors NOT IN (
                      SELECT idVisitors FROM TimeZonesVisitorsSchedules WHERE deletedAt IS NULL
                  )
                ORDER BY e.name";

                    break;

                // Group schedule assignments. Code is the constant '0' on every row, so sorting
                // uses the group name, then the device name, then the start date.
                case 4:
                    query = @"
                SET DATEFORMAT ymd;
                SELECT te.idTimeZonesGroupsSchedules AS Id,
                       '0' AS Code,
                       g.name AS Name,
                       d.name AS Device,
                       t.name AS Schedule,
                       te.startDate,
                       te.endDate
                FROM TimeZonesGroupsSchedules te
                INNER JOIN Groups g ON g.idGroups = te.idGroups
                INNER JOIN TimeZones t ON t.idTimeZones = te.idTimeZones
                INNER JOIN Devices d ON d.idDevices = te.idDevices
                WHERE g.deletedAt IS NULL
                  AND te.deletedAt IS NULL
                  AND t.deletedAt IS NULL
                ORDER BY g.name, d.name, te.startDate";

                    break;

                // Live groups with no live row in TimeZonesGroupsSchedules, sorted by name.
                case 5:
                    query = @"
                SET DATEFORMAT ymd;
                SELECT g.idGroups AS Id,
                       '0' AS Code,
                       g.name AS Name,
                       '' AS Device,
                       '' AS Schedule,
                       NULL AS startDate,
                       NULL AS endDate
                FROM Groups g
                WHERE g.deletedAt IS NULL
                  AND g.idGroups NOT IN (
                      SELECT idGroups FROM TimeZonesGroupsSchedules WHERE deletedAt IS NULL
                  )
                ORDER BY g.name";

                    break;
            }

            // Every option maps onto AccessScheduleConsultDto by column alias, so a new case must
            // return the same seven column names.
            return GenericRepository.QueryCustom<AccessScheduleConsultDto>(query).ToList();
        }

        /// <summary>
        /// Returns access movements of the given employees within the inclusive date range, oldest
        /// first. A movement counts when isAccessMoviment is 'True' or NULL, so movements flagged
        /// 'False' are excluded.
        /// </summary>
        public List<ReportAccessMovementsDto> GetReportAccessMovementsListDto(
           List<Guid> idEmployeesList,
           DateTime startDate,
           DateTime endDate)
        {
            // The inner joins to MovimentsType, MovimentsDirection, Devices and department also
            // drop movements with no matching row in any of them. This applies to MovimentsType
            // even though none of its columns are selected here.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, d.name as DeviceName, md.nameMovimentsDirection as MovimentDirection
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND e.idEmployees in ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY m.date";

            return GenericRepository.QueryCustom<ReportAccessMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Same filters as the previous method, but it also returns the device location and the
        /// movement type name in each row.
        /// </summary>
        public List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // Sorting by m.date alone mixes the movements of all selected employees into one
            // timeline.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, d.name as DeviceName, md.nameMovimentsDirection as MovimentDirection, d.location, mt.name as MovimentsType
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND e.idEmployees in ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY m.date";

            return GenericRepository.QueryCustom<ReportAccessEmployeeMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Returns visitor movements from MovimentsVisitors on the given visitors within the
        /// inclusive range, oldest first. Only rows with ignored = 0 are included.
        /// </summary>
        public List<ReportAccessVisitorsMovementsDto> GetReportAccessVisitorsMovementsListDto(List<Guid> idVisitorsList, DateTime startDate, DateTime endDate)
        {
            // The aliases match ReportAccessVisitorsMovementsDto. The visitor's company and the
            // movement's infoString are carried through unchanged.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    v.idVisitors AS IdVisitors,
                    v.number AS Number,
                    v.name AS Name,
                    v.company AS Company,
                    mt.name AS MovimentsType,
                    md.nameMovimentsDirection AS MovimentDirection,
                    mv.infoString AS InfoString,
                    mv.date AS Date,
                    d.name AS DeviceName,
                    d.location AS Location
                FROM MovimentsVisitors mv
                INNER JOIN Visitors v ON mv.idVisitors = v.idVisitors
                INNER JOIN Devices d ON mv.device = d.idDevices
                INNER JOIN MovimentsType mt ON mv.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON mv.idMovimentsDirection = md.idMovimentsDirection
                WHERE mv.deletedAt IS NULL 
                  AND v.deletedAt IS NULL 
                  AND d.deletedAt IS NULL 
                  AND mv.ignored = 0
                  AND v.idVisitors IN ({SharedUtils.ListGuidToStringSql(idVisitorsList)})
                  AND mv.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY mv.date";

            return GenericRepository.QueryCustom<ReportAccessVisitorsMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Filters by device rather than by employee. It reads only the Moviments table, so visitor
        /// movements on those devices are not included.
        /// </summary>
        public List<ReportAccessDeviceMovementsDto> GetReportAccessDeviceMovementsListDto(List<Guid> idDeviceList, DateTime startDate, DateTime endDate)
        {
            // Each row still needs a live employee with a department, because Employees and
            // department are inner-joined.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, d.name as DeviceName, md.nameMovimentsDirection as MovimentDirection, d.location, mt.name as MovimentsType
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND m.device in ({SharedUtils.ListGuidToStringSql(idDeviceList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY m.date";

            return GenericRepository.QueryCustom<ReportAccessDeviceMovementsDto>(query).ToList();
        }

        /// <summary>
        /// Returns one row per device per day that had movements, with counts for each of the 24
        /// hours and a day total. A day with no matching movements produces no row.
        /// </summary>
        public List<ReportAccessDeviceHourDto> GetReportAccessDeviceHourListDto(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, int filterOption)
        {
            // filterOption 1 keeps only granted movements and 2 keeps only denied ones. Any other
            // value leaves this text empty, so every movement type is counted.
            string movementTypeFilter = "";
            if (filterOption == 1) // Apenas autorizadas
                movementTypeFilter = $" AND m.movimentType = '{AppIdentifiers.idMovimentsTypeAccessGranted}' ";
            else if (filterOption == 2) // Apenas negadas
                movementTypeFilter = $" AND m.movimentType = '{AppIdentifiers.idMovimentsTypeAccessDenied}' ";

            // The device list and both bounds are formatted once here and reused inside the query
            // text.
            string devicesSql = SharedUtils.ListGuidToStringSql(idDeviceList);
            string start = SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss");
            string end = SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss");

            // Base counts movements per device, day and hour. The outer query then spreads those
            // counts into columns Hour00 to Hour23. For example, movements at 08:15, 08:40, 08:59
            // and 17:05 on one day give Base rows (8, 3) and (17, 1), and one output row with
            // Hour08 = 3, Hour17 = 1 and TotalDay = 4. An hour with no Base row sums to NULL, and
            // ISNULL turns that into 0. Grouping by idDevices as well as name keeps two devices
            // with the same name apart.
            string query = $@"
            SET DATEFORMAT ymd;

            WITH Base AS (
                SELECT 
                    d.idDevices,
                    d.name AS DeviceName,
                    CAST(m.date AS date) AS Dia,
                    DATEPART(HOUR, m.date) AS HourSlot,
                    COUNT(*) AS Qty
                FROM Moviments m
                INNER JOIN Devices d ON m.device = d.idDevices
                WHERE (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                  AND m.deletedAt IS NULL
                  AND d.deletedAt IS NULL
                  AND m.device IN ({devicesSql})
                  AND m.date BETWEEN '{start}' AND '{end}'
                  {movementTypeFilter}
                GROUP BY d.idDevices, d.name, CAST(m.date AS date), DATEPART(HOUR, m.date)
            )
            SELECT 
                b.idDevices AS IdDevice,
                b.DeviceName,
                b.Dia AS Day,
                ISNULL(SUM(CASE WHEN HourSlot = 0 THEN Qty END),0) AS Hour00,
                ISNULL(SUM(CASE WHEN HourSlot = 1 THEN Qty END),0) AS Hour01,
                ISNULL(SUM(CASE WHEN HourSlot = 2 THEN Qty END),0) AS Hour02,
                ISNULL(SUM(CASE WHEN HourSlot = 3 THEN Qty END),0) AS Hour03,
                ISNULL(SUM(CASE WHEN HourSlot = 4 THEN Qty END),0) AS Hour04,
                ISNULL(SUM(CASE WHEN HourSlot = 5 THEN Qty END),0) AS Hour05,
                ISNULL(SUM(CASE WHEN HourSlot = 6 THEN Qty END),0) AS Hour06,
                ISNULL(SUM(CASE WHEN HourSlot = 7 THEN Qty END),0) AS Hour07,
                ISNULL(SUM(CASE WHEN HourSlot = 8 THEN Qty END),0) AS Hour08,
                ISNULL(SUM(CASE WHEN HourSlot = 9 THEN Qty END),0) AS Hour09,
                ISNULL(SUM(CASE WHEN HourSlot = 10 THEN Qty END),0) AS Hour10,
                ISNULL(SUM(CASE WHEN HourSlot = 11 THEN Qty END),0) AS Hour11,
                ISNULL(SUM(CASE WHEN HourSlot = 12 THEN Qty END),0) AS Hour12,
                ISNULL(SUM(CASE WHEN HourSlot = 13 THEN Qty END),0) AS Hour13,
                ISNULL(SUM(CASE WHEN HourSlot = 14 THEN Qty END),0) AS Hour14,
                ISNULL(SUM(CASE WHEN HourSlot = 15 THEN Qty END),0) AS Hour15,
                ISNULL(SUM(CASE WHEN HourSlot = 16 THEN Qty END),0) AS Hour16,
                ISNULL(SUM(CASE WHEN HourSlot = 17 THEN Qty END),0) AS Hour17,
                ISNULL(SUM(CASE WHEN HourSlot = 18 THEN Qty END),0) AS Hour18,
                ISNULL(SUM(CASE WHEN HourSlot = 19 THEN Qty END),0) AS Hour19,
                ISNULL(SUM(CASE WHEN HourSlot = 20 THEN Qty END),0) AS Hour20,
                ISNULL(SUM(CASE WHEN HourSlot = 21 THEN Qty END),0) AS Hour21,
                ISNULL(SUM(CASE WHEN HourSlot = 22 THEN Qty END),0) AS Hour22,
                ISNULL(SUM(CASE WHEN HourSlot = 23 THEN Qty END),0) AS Hour23,
                SUM(Qty) AS TotalDay
            FROM Base b
            GROUP BY b.idDevices, b.DeviceName, b.Dia

            ORDER BY DeviceName, Day;";

            // Maps the aliased columns IdDevice, DeviceName, Day, Hour00 to Hour23 and TotalDay
            // onto ReportAccessDeviceHourDto.
            return GenericRepository.QueryCustom<ReportAccessDeviceHourDto>(query).ToList();
        }

        /// <summary>
        /// Overload that also limits the movements to the given devices and keeps only granted
        /// movements. It sorts by employee number, then date, so each employee's movements are
        /// listed together.
        /// </summary>
        public List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(
           List<Guid> idEmployeesList,
           DateTime startDate,
           DateTime endDate,
           List<Guid> idDeviceList)
        {
            // Both id lists go into IN clauses, so a movement must match an employee in the first
            // list and a device in the second.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees, e.number, e.name, dep.name as DepartmentName, m.date, d.name as DeviceName, md.nameMovimentsDirection as MovimentDirection, d.location, mt.name as MovimentsType
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                INNER JOIN department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL AND m.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND e.idEmployees in ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND d.idDevices in ({SharedUtils.ListGuidToStringSql(idDeviceList)})
                    AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                    AND m.movimentType = '{AppIdentifiers.idMovimentsTypeAccessGranted}'
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY e.number, m.date";

            return GenericRepository.QueryCustom<ReportAccessEmployeeMovementsDto>(query).ToList();
        }

        /// <summary>
        /// For each employee, finds the latest live movement on the given devices within the range.
        /// The employee is listed only when that movement is a granted exit. For example, an entry
        /// at 08:00 and an exit at 12:00 list the employee with 12:00, but a further entry at 13:00
        /// makes 13:00 the latest movement, and that is not an exit, so the employee is not listed.
        /// The MAX subquery looks at every live movement on those devices, whatever its type,
        /// direction or isAccessMoviment. Two movements with the same latest timestamp can both be
        /// returned.
        /// </summary>
        public List<ReportAccessEvacuationDto> GetReportAccessEvacuationListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, List<Guid> idDeviceList, bool includeVisitors = false)
        {
            // Parte funcionários
            string employeeQuery = $@"
                SELECT 
                    e.idEmployees AS IdEmployees,
                    e.number AS Number,
                    e.name AS Name,
                    dep.name AS DepartmentName,
                    mt.name AS type,
                    m.date AS Date,
                    d.name AS DeviceName
                FROM Employees e
                INNER JOIN Moviments m ON m.idEmployee = e.idEmployees
                INNER JOIN MovimentsType mt ON m.movimentType = mt.idMovimentsType
                INNER JOIN MovimentsDirection md ON m.idMovimentsDirection = md.idMovimentsDirection
                INNER JOIN Devices d ON m.device = d.idDevices
                INNER JOIN Department dep ON e.idDepartment = dep.idDepartment
                WHERE e.deletedAt IS NULL 
                  AND m.deletedAt IS NULL 
                  AND d.deletedAt IS NULL
                  AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  AND d.idDevices IN ({SharedUtils.ListGuidToStringSql(idDeviceList)})
                  AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL)
                  AND m.movimentType = '{AppIdentifiers.idMovimentsTypeAccessGranted}'
                  AND m.idMovimentsDirection = '{AppIdentifiers.idMovimentsDirectionExit}'
                  AND m.date = (
                      SELECT MAX(m2.date)
                      FROM Moviments m2
                      WHERE m2.idEmployee = m.idEmployee
                        AND m2.deletedAt IS NULL
                        AND m2.device IN ({SharedUtils.ListGuidToStringSql(idDeviceList)})
                        AND m2.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                  )";

            // Set in exactly one of the two branches below.
            string finalQuery;

            // With includeVisitors set, visitor rows are added using the same column order. The
            // visitor part is not limited by idEmployeesList, so it covers every visitor whose
            // latest movement on the given devices, within the range, is a granted exit. Its MAX
            // subquery does not check ignored, although the outer visitor row must have ignored =
            // 0.
            if (includeVisitors)
            {
                // Parte visitantes (mesmas colunas, setor vazio)
                string visitorQuery = $@"
                    SELECT 
                        v.idVisitors AS IdEmployees, -- mapeia para a mesma coluna
                        v.number AS Number,
                        v.name AS Name,
                        '' AS DepartmentName,
                        mt.name AS type,
                        mv.date AS Date,
                        d.name AS DeviceName
                    FROM Visitors v
                    INNER JOIN MovimentsVisitors mv ON mv.idVisitors = v.idVisitors
                    INNER JOIN Devices d ON mv.device = d.idDevices
                    INNER JOIN MovimentsType mt ON mv.movimentType = mt.idMovimentsType
                    INNER JOIN MovimentsDirection md ON mv.idMovimentsDirection = md.idMovimentsDirection
                    WHERE v.deletedAt IS NULL 
                      AND mv.deletedAt IS NULL 
                      AND d.deletedAt IS NULL
                      AND mv.ignored = 0
                      AND d.idDevices IN ({SharedUtils.ListGuidToStringSql(idDeviceList)})
                      AND mv.movimentType = '{AppIdentifiers.idMovimentsTypeAccessGranted}'
                      AND mv.idMovimentsDirection = '{AppIdentifiers.idMovimentsDirectionExit}'
                      AND mv.date = (
                          SELECT MAX(mv2.date)
                          FROM MovimentsVisitors mv2
                          WHERE mv2.idVisitors = mv.idVisitors
                            AND mv2.deletedAt IS NULL
                            AND mv2.device IN ({SharedUtils.ListGuidToStringSql(idDeviceList)})
                            AND mv2.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                      )";

                // In UNION ALL the column names come from the employee part, so visitor ids arrive
                // in IdEmployees and visitors get an empty DepartmentName. The ORDER BY sorts the
                // combined rows, so an employee and a visitor with the same number are interleaved
                // by date.
                finalQuery = $@"
                    SET DATEFORMAT ymd;
                    {employeeQuery}
                    UNION ALL
                    {visitorQuery}
                    ORDER BY Number, Date";
            }
            else
            {
                // Employee rows only, with the same date format setting and sort order.
                finalQuery = $@"
                    SET DATEFORMAT ymd;
                    {employeeQuery}
                    ORDER BY Number, Date";
            }

            // Maps the rows onto ReportAccessEvacuationDto by alias; the lowercase type alias is
            // the movement type name.
            return GenericRepository.QueryCustom<ReportAccessEvacuationDto>(finalQuery).ToList();
        }

        /// <summary>
        /// Counts live, enabled employees whose typeOfApproval is 0, 3 or 4, leaving out the row
        /// whose id equals AppIdentifiers.idEmployee.
        /// </summary>
        public int GetEmployeesCount()
        {
            // SET DATEFORMAT and the SELECT are two statements in one batch; T-SQL does not need a
            // semicolon between them.
            string query = $@"SET DATEFORMAT ymd SELECT COUNT(*) FROM Employees WHERE deletedAt IS NULL AND idEmployees <> '{AppIdentifiers.idEmployee}' AND enable = 'True' AND typeOfApproval IN (0, 3, 4) ";

            // COUNT(*) gives 0, not NULL, when no rows match, so the ?? 0 only applies if the
            // scalar itself comes back null.
            return GenericRepository.QueryScalar<int?>(query, null) ?? 0;
        }
    }
}
