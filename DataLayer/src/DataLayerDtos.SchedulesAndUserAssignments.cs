/*
 * Reads scheduling, absence and per-user assignment data from SQL Server as DTO lists, by building
 * SQL text and running it through GenericRepository. Every query begins with SET DATEFORMAT ymd,
 * so the yyyy-MM-dd literals it embeds are read year first, and it skips soft-deleted rows by
 * testing deletedAt IS NULL. The public methods that take a list of employee ids return an empty
 * list straight away when that list is null or empty. The private batch method calls
 * GetEmployeeProfileListDto and uses the profile periods it returns to decide, day by day, which
 * profile's month schedule supplies each date column of one UNION ALL query.
 */
using Dapper;
using DataLayer.Repositories;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region Private Methods

        /// <summary>
        /// Returns one DTO per enabled, non-deleted employee, with a Schedule entry for every day
        /// from startDate to endDate. The entry holds that day's schedule id, or Guid.Empty when no
        /// profile covers the day or the profile has no month schedule. The method builds one
        /// SELECT per employee, with one column per day, and joins them into a single query.
        /// </summary>
        private List<EmployeeProfileSchedulesDto> GetEmployeeProfileSchedulesListDtoBatch(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate)
        {
            // The day loop steps from midnight, so each column alias is a whole date. endDate
            // keeps its time, and the loop's day <= endDate test still includes endDate's own day.
            startDate = startDate.Date;

            // Rows come back ordered by employee and dataInit, so the FirstOrDefault below takes
            // the earliest-starting profile that covers a day when two of them overlap.
            var profileData = GetEmployeeProfileListDto(idEmployeesList, startDate, endDate);
            var workParts = new List<string>();

            foreach (var idEmployee in idEmployeesList)
            {
                // These lists and the join counter start again for each employee. The aliases
                // pms1/ms1 and so on can repeat across employees because each SELECT in the union
                // is separate.
                var selectColumns = new List<string>();
                var joins = new List<string>();
                int joinIndex = 1;

                // The day is advanced inside the body: by a whole segment in the inner while loop,
                // or by one day in the else branch.
                for (var day = startDate; day <= endDate;)
                {
                    var profile = profileData.AsEnumerable()
                        .FirstOrDefault(row => row.IdEmployee == idEmployee && day >= row.DataInit && day <= row.DataEnd);

                    if (profile != null)
                    {
                        var idProfile = profile.IdProfile;
                        var effectiveEnd = profile.DataEnd;
                        // A segment runs to the end of the current calendar month, or to endDate
                        // or the profile's DataEnd if either comes first. Example: a range from
                        // day 20 of a 31-day month to day 10 of the next month gives a first
                        // segment of days 20–31 and a second of days 1–10. If the profile ends on
                        // day 25, the first segment is days 20–25.
                        var nextMonthStart = new DateTime(day.Year, day.Month, 1).AddMonths(1);
                        var nextMonthEnd = nextMonthStart <= endDate ? nextMonthStart.AddDays(-1) : endDate;

                        if (nextMonthEnd > effectiveEnd)
                        {
                            nextMonthEnd = effectiveEnd;
                        }

                        // Each segment gets one pair of LEFT JOINs, which selects that profile's
                        // month schedule for the segment's year and month. The joins are LEFT so
                        // the employee row still comes back when no month schedule exists, and the
                        // day columns are then NULL.
                        joins.Add($@"
            LEFT JOIN ProfileMonthSchedules pms{joinIndex} ON pms{joinIndex}.idProfile = '{idProfile}' AND pms{joinIndex}.deletedAt IS NULL AND pms{joinIndex}.year = {day.Year} AND pms{joinIndex}.month = {day.Month}
            LEFT JOIN MonthSchedules ms{joinIndex} ON ms{joinIndex}.idMonthSchedules = pms{joinIndex}.idMonthSchedules");

                        var currentDateIndex = day;
                        while (currentDateIndex.Date <= nextMonthEnd)
                        {
                            // The day-of-month picks the MonthSchedules column, and the alias is
                            // the full date, so the read-back loop can parse it back into a
                            // DateTime key.
                            var columnAlias = $"ms{joinIndex}.day{currentDateIndex.Day} as [{currentDateIndex:yyyy-MM-dd}]";
                            selectColumns.Add(columnAlias);
                            currentDateIndex = currentDateIndex.AddDays(1);
                            // Keeping day in step with currentDateIndex makes the outer loop
                            // resume at the first day after the segment.
                            day = currentDateIndex;
                        }

                        joinIndex++;
                    }
                    else
                    {
                        // A day no profile covers still needs a column, so that every per-employee
                        // SELECT has the same columns in the same order.
                        var blankDate = $"'{Guid.Empty}' as [{day:yyyy-MM-dd}]";
                        selectColumns.Add(blankDate);
                        day = day.AddDays(1);
                    }
                }

                // The leading comma follows the fixed columns. When startDate is later than
                // endDate there are no day columns and no joins.
                string columns = selectColumns.Count > 0 ? ", " + string.Join(", ", selectColumns) : string.Empty;

                // Disabled or deleted employees match no row, so the result can hold fewer DTOs
                // than there are ids.
                workParts.Add($@"
            SELECT e.idEmployees, 
                e.number, 
                e.name{columns}
            FROM Employees e
                {string.Join(Environment.NewLine, joins)}
            WHERE e.deletedAt IS NULL 
                AND e.enable = 1
                AND e.idEmployees = '{idEmployee}'");
            }

            // UNION ALL needs the same column count in each part. That holds because every part
            // has exactly one column per day of the same range.
            var workUnion = string.Join(" UNION ALL ", workParts);
            var sqlCommand = $@"SET DATEFORMAT ymd;
                {workUnion}";

            var result = GenericRepository.QueryCustom<dynamic>(sqlCommand);
            var list = new List<EmployeeProfileSchedulesDto>();

            foreach (var item in result)
            {
                var dto = new EmployeeProfileSchedulesDto
                {
                    IdEmployees = Guid.Parse(item.idEmployees.ToString()),
                    Number = int.Parse(item.number.ToString()),
                    Name = item.name.ToString()
                };

                // Dapper's dynamic rows expose their columns as a name-to-value dictionary, which
                // lets the loop reach the date-named columns.
                var extraProps = item as IDictionary<string, object>;

                foreach (var prop in extraProps)
                {
                    // Only the date-aliased columns parse as dates. The idEmployees, number and
                    // name columns are skipped here.
                    if (DateTime.TryParse(prop.Key, out DateTime dateKey))
                    {
                        // A NULL from an unmatched LEFT JOIN, or a value that is not a Guid, is
                        // stored as Guid.Empty. Every day in the range therefore ends up with an
                        // entry.
                        if (prop.Value != null && !string.IsNullOrEmpty(prop.Value.ToString()) && Guid.TryParse(prop.Value.ToString(), out var idSchedules))
                        {
                            dto.Schedule[dateKey] = idSchedules;
                        }
                        else
                        {
                            dto.Schedule[dateKey] = Guid.Empty;
                        }
                    }
                }

                list.Add(dto);
            }

            return list;
        }
        #endregion

        #region EmployeeProfileDto
        /// <summary>
        /// Returns the profile assignments of the given employees whose period overlaps the range.
        /// The test dataInit &lt;= endDate and dataEnd &gt;= startDate also keeps periods that
        /// start before the range or end after it. A profile that is itself soft-deleted drops out
        /// through the join.
        /// </summary>
        public List<EmployeeProfileDto> GetEmployeeProfileListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeProfileDto>();
            }

            var sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT ep.*
                FROM EmployeeProfile ep
                JOIN Profile p ON ep.idProfile = p.idProfile
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL 
                    AND ep.idEmployee in (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @") 
                    AND ep.dataInit <= '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' 
                    AND ep.dataEnd >= '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"'
                ORDER BY ep.idEmployee, ep.dataInit";

            return GenericRepository.QueryCustom<EmployeeProfileDto>(sqlCommand).ToList();
        }
        #endregion

        #region ScheduleChangeDto
        /// <summary>
        /// Returns the schedule changes with status 1 for the given employees, dated within the
        /// range. The BETWEEN bounds are inclusive and are compared together with their time parts.
        /// </summary>
        public List<ScheduleChangeDto> GetScheduleChangeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<ScheduleChangeDto>();
            }

            var sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT sc.*
                FROM SchedulesChanges sc
                WHERE sc.deletedAt IS NULL AND sc.status = 1
                    AND sc.idEmployee in (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @") 
                    AND sc.date BETWEEN '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' 
                ORDER BY sc.idEmployee, sc.date";

            return GenericRepository.QueryCustom<ScheduleChangeDto>(sqlCommand).ToList();
        }
        #endregion

        #region ScheduleChangeRequestDto
        /// <summary>
        /// A request matches when the employee is either of its two targets, so the same request
        /// can serve two employees. Ordering is by the first target only.
        /// </summary>
        public List<ScheduleChangeRequestDto> GetScheduleChangeRequestListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<ScheduleChangeRequestDto>();
            }

            var employeeParam = SharedUtils.ListGuidToStringSql(idEmployeesList);
            var sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT sc.*
                FROM SchedulesChangesRequests sc
                WHERE sc.deletedAt IS NULL AND sc.status = 1 AND sc.statusSuperior = 1
                    AND (sc.idEmployeesTarget1 in (" + employeeParam + @") OR sc.idEmployeesTarget2 in (" + employeeParam + @"))
                    AND sc.date BETWEEN '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"' 
                ORDER BY sc.idEmployeesTarget1, sc.date";

            return GenericRepository.QueryCustom<ScheduleChangeRequestDto>(sqlCommand).ToList();
        }
        #endregion

        #region ScaleDto
        /// <summary>
        /// Returns the non-deleted Scale rows of the given employees dated within the range. The
        /// bounds are inclusive, and rows are ordered by employee and date.
        /// </summary>
        public List<ScaleDto> GetScaleListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<ScaleDto>();
            }

            var sqlCommand = @"SET DATEFORMAT ymd
                SELECT s.*
                FROM Scale s
                WHERE s.deletedAt IS NULL
                    AND s.idEmployees in (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @") 
                    AND s.date BETWEEN '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + @"'
                ORDER BY s.idEmployees, s.date ";

            return GenericRepository.QueryCustom<ScaleDto>(sqlCommand).ToList();
        }
        #endregion

        #region BreakDto
        /// <summary>
        /// The inner join to BreakType drops breaks whose type is deleted or missing. The result is
        /// ordered by exit hour.
        /// </summary>
        public List<BreakDto> GetBreakListDtoBySchedule(Guid idSchedules)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd
                SELECT b.*
                FROM Breaks b
                JOIN BreakType bt ON bt.idBreakType = b.breakType
                WHERE b.deletedAt IS NULL AND bt.deletedAt IS NULL 
                  AND b.idSchedules = '{idSchedules}'
                ORDER BY b.exitHour";

            return GenericRepository.QueryCustom<BreakDto>(sqlCommand).ToList();
        }

        #endregion

        #region AbsenceWithReasonDto
        /// <summary>
        /// Returns absences joined with their reason and a count of non-deleted justifications. The
        /// optional arguments narrow the result, and each one adds nothing to the SQL when left at
        /// its default value.
        /// </summary>
        public List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(
            List<Guid> idEmployeesList,
            DateTime? startDate = null,
            DateTime? endDate = null,
            List<Guid> reasonList = null,
            int countAbsenteeismOption = 0,
            int approvedFilter = 1,
            bool onlyToExport = false)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<AbsenceWithReasonDto>();
            }

            var reasonFilter = "";
            if (reasonList != null && reasonList.Any())
            {
                reasonFilter = " AND a.reason IN (" + SharedUtils.ListGuidToStringSql(reasonList) + ")";
            }

            var countAbsenteeismFilter = "";
            // 1 keeps reasons that count toward absenteeism, 2 keeps those that don't, and any
            // other value keeps both.
            switch (countAbsenteeismOption)
            {
                case 1:
                    countAbsenteeismFilter = " AND r.countAbsenteeism = 1";
                    break;
                case 2:
                    countAbsenteeismFilter = " AND r.countAbsenteeism = 0";
                    break;
                default:
                    break;
            }

            var approvedFilterStr = "";
            // 1 keeps only absences approved both directly and by a superior, 2 keeps those
            // missing either approval, and any other value keeps all of them.
            switch (approvedFilter)
            {
                case 1:
                    approvedFilterStr = " AND a.approved = 1 AND a.approvedBySuperior = 1";
                    break;
                case 2:
                    approvedFilterStr = " AND (a.approved = 0 OR a.approvedBySuperior = 0)";
                    break;
                default:
                    break;
            }

            var filter = "";

            // An absence matches when its start, end or processing date falls inside the range,
            // with inclusive bounds, or when it covers the whole range.
            if (startDate != null && endDate != null) {
                filter = @"
                AND (
                    a.startDate BETWEEN '"+ SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss") + @"' AND '"+ SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss") + @"'
                    OR a.endDate BETWEEN '" + SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss") + @"'
                    OR (a.startDate <= @startDate AND a.endDate >= @endDate)
                    OR a.dateOfProccess BETWEEN '" + SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss") + @"'
                )";
            }

            var onlyToExportFilter = "";

            // When set, only absences whose reason is flagged for export are returned.
            if (onlyToExport)
            {
                onlyToExportFilter = $@" AND r.isExported = 1 ";
            }
       
            // The empty Split1 column marks where the Reasons columns begin, and
            // justificationsCount marks where the count begins. These are the two split points
            // used by the multi-mapping below.
            var sqlCommand = @"
                SET DATEFORMAT ymd;
                SELECT a.*,
                    '' AS Split1, r.*,
                    (SELECT COUNT(*) FROM AbsencesJustification aj WHERE aj.deletedAt IS NULL AND aj.idAbsences = a.idAbsences) AS justificationsCount
                FROM Absences a
                JOIN Reasons r ON a.reason = r.idReasons
                WHERE a.deletedAt IS NULL
                    AND a.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @")
                    "+ filter + @"
                    "+ approvedFilterStr + @"
                    " + reasonFilter + @"
                    " + countAbsenteeismFilter + @"
                    " + onlyToExportFilter + @"
                ORDER BY a.idEmployees, a.startDate";

            // Each row is split into an AbsenceDto, a ReasonDto and an int, which are combined
            // into one AbsenceWithReasonDto. The anonymous object supplies the @startDate and
            // @endDate parameters used in the clause for absences that cover the whole range.
            return GenericRepository.QueryMultipleObjects<AbsenceWithReasonDto>(
                    sqlCommand,
                    new[] { typeof(AbsenceDto), typeof(ReasonDto), typeof(int) },
                    (objects) =>
                    {
                        AbsenceDto absence = (AbsenceDto)objects[0];
                        ReasonDto reason = (ReasonDto)objects[1];
                        int justificationsCount = (int)objects[2];
                        return new AbsenceWithReasonDto
                        {
                            Absence = absence,
                            Reason = reason,
                            JustificationsCount = justificationsCount
                        };
                    },
                    new { startDate, endDate },
                    splitOn: "Split1,justificationsCount"
                ).ToList();
        }
        #endregion

        #region UserDtos

        /// <summary>
        /// Returns the reasons linked to the user, ordered by name. A row is returned only when
        /// both the link and the reason are not deleted.
        /// </summary>
        public List<ReasonDto> GetReasonListDtoByUser(Guid idUsers)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM Reasons AS r
                JOIN UsersReasons AS ur ON r.idReasons = ur.idReasons
                WHERE r.deletedAt IS NULL AND ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'
                ORDER BY r.name";

            return GenericRepository.QueryCustom<ReasonDto>(sqlCommand).ToList();
        }

        /// <summary>
        /// Returns the devices linked to the user, ordered by name. A row is returned only when
        /// both the link and the device are not deleted.
        /// </summary>
        public List<DeviceDto> GetDeviceListDtoByUser(Guid idUsers)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT d.*
                FROM Devices AS d
                JOIN UsersDevices AS ud ON d.idDevices = ud.idDevices
                WHERE d.deletedAt IS NULL AND ud.deletedAt IS NULL AND ud.idUsers = '{idUsers}'
                ORDER BY d.name";

            return GenericRepository.QueryCustom<DeviceDto>(sqlCommand).ToList();
        }

        /// <summary>
        /// Returns the user's non-deleted reason links themselves, in no set order, without
        /// checking whether each linked reason is deleted.
        /// </summary>
        public List<UserReasonDto> GetUserReasonListDtoByUser(Guid idUsers)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersReasons AS ur 
                WHERE ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'";

            return GenericRepository.QueryCustom<UserReasonDto>(sqlCommand).ToList();
        }

        public List<UserSectorDto> GetUserSectorListDtoByUser(Guid idUsers)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersSectors AS ur 
                WHERE ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'";

            return GenericRepository.QueryCustom<UserSectorDto>(sqlCommand).ToList();
        }

        public List<UserScaleDto> GetUserScaleListDtoByUser(Guid idUsers)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersScales AS ur 
                WHERE ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'";

            return GenericRepository.QueryCustom<UserScaleDto>(sqlCommand).ToList();
        }

        public List<UserDepartmentDto> GetUserDepartmentListDtoByUser(Guid idUsers)
        {
            var sqlCommand = $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersDepartment AS ur 
                WHERE ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'";

            return GenericRepository.QueryCustom<UserDepartmentDto>(sqlCommand).ToList();
        }

        #endregion
    }
}
