/*
 * Data-access methods for people counts, manual count values, manual SMS and their responses, app
 * versions, employee work regimes, AI employee parameters, allowed schedules and schedules, work
 * resumes, extra hours and tasks, all routed through GenericRepository. The plain CRUD members
 * pass a DTO or key straight to the repository, and most updates stamp UpdatedAt first. The custom
 * readers build SQL text with deletedAt filters and IN lists from SharedUtils. When the id list is
 * null or empty they return an empty list without querying. Rows are mapped with QueryCustom or
 * the multi-type QueryMultipleObjects, and GetWorkResumeAggregate then attaches movements,
 * vacations, absences and extra hours fetched by other methods of this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using DataLayer.Repositories;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region count people
        /// <summary>
        /// Stamps UpdatedAt with local server time (DateTime.Now, not UTC) before handing the DTO
        /// to the repository; the result is whatever boolean the repository's Update reports.
        /// </summary>
        public Boolean UpdateCountPeopleDto(CountPeopleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        /// <summary>
        /// Deletion is by Guid only; what a delete does to the row is decided by the repository,
        /// while the custom queries below skip rows whose deletedAt is set.
        /// </summary>
        public Boolean DeleteCountPeopleDto(Guid id)
        {
            return this.GenericRepository.Delete<CountPeopleDto>(id);
        }
        #endregion

        #region count people Manual value
        /// <summary>
        /// Any filtering is left to the repository's GetAll; ToList pulls the whole result into
        /// memory at once.
        /// </summary>
        public List<CountPeopleManualValueDto> GetAllCountPeopleManualValueDto()
        {
            return this.GenericRepository.GetAll<CountPeopleManualValueDto>().ToList();
        }

        public CountPeopleManualValueDto GetCountPeopleManualValueDto(Guid id)
        {
            return this.GenericRepository.Get<CountPeopleManualValueDto>(id);
        }

        public Boolean AddCountPeopleManualValueDto(CountPeopleManualValueDto dto)
        {
            return this.GenericRepository.Insert<CountPeopleManualValueDto>(dto);
        }

        public Boolean UpdateCountPeopleManualValueDto(CountPeopleManualValueDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        public Boolean DeleteCountPeopleManualValueDto(Guid id)
        {
            return this.GenericRepository.Delete<CountPeopleManualValueDto>(id);
        }
        #endregion

        #region manual sms
        public List<ManualSmsDto> GetAllManualSmsDto()
        {
            return this.GenericRepository.GetAll<ManualSmsDto>().ToList();
        }

        public ManualSmsDto GetManualSmsDto(Guid id)
        {
            return this.GenericRepository.Get<ManualSmsDto>(id);
        }

        public bool AddManualSmsDto(ManualSmsDto dto)
        {
            return this.GenericRepository.Insert<ManualSmsDto>(dto);
        }

        public bool UpdateManualSmsDto(ManualSmsDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        public bool DeleteManualSmsDto(Guid id)
        {
            return this.GenericRepository.Delete<ManualSmsDto>(id);
        }
        #endregion

        #region manual sms response type
        public List<ManualSmsResponseDto> GetAllManualSmsResponseDto()
        {
            return this.GenericRepository.GetAll<ManualSmsResponseDto>().ToList();
        }

        public ManualSmsResponseDto GetManualSmsResponseDto(Guid id)
        {
            return this.GenericRepository.Get<ManualSmsResponseDto>(id);
        }

        public bool AddManualSmsResponseDto(ManualSmsResponseDto dto)
        {
            return this.GenericRepository.Insert<ManualSmsResponseDto>(dto);
        }

        public bool UpdateManualSmsResponseDto(ManualSmsResponseDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        public bool DeleteManualSmsResponseDto(Guid id)
        {
            return this.GenericRepository.Delete<ManualSmsResponseDto>(id);
        }
        #endregion

        #region app version
        public List<AppVersionDto> GetAllAppVersionDto()
        {
            return this.GenericRepository.GetAll<AppVersionDto>().ToList();
        }

        /// <summary>
        /// App versions are looked up by a hardware identifier string rather than a Guid, while
        /// deletion below takes a Guid, so callers need both keys to handle one record end to end.
        /// </summary>
        public AppVersionDto GetAppVersionDto(string hardwareID)
        {
            return this.GenericRepository.Get<AppVersionDto>(hardwareID);
        }

        public bool AddAppVersionDto(AppVersionDto dto)
        {
            return this.GenericRepository.Insert<AppVersionDto>(dto);
        }

        public bool UpdateAppVersionDto(AppVersionDto dto)
        {
            // This update leaves UpdatedAt as the caller set it, unlike the neighbouring Update
            // methods.
            return this.GenericRepository.Update(dto);
        }

        public bool DeleteAppVersionDto(Guid id)
        {
            return this.GenericRepository.Delete<AppVersionDto>(id);
        }
        #endregion

        #region EmployeeWorkRegime
        public List<EmployeeWorkRegimeDto> GetAllEmployeeWorkRegimeDto()
        {
            return this.GenericRepository.GetAll<EmployeeWorkRegimeDto>().ToList();
        }

        public EmployeeWorkRegimeDto GetEmployeeWorkRegimeDto(Guid id)
        {
            return this.GenericRepository.Get<EmployeeWorkRegimeDto>(id);
        }

        public bool AddEmployeeWorkRegimeDto(EmployeeWorkRegimeDto dto)
        {
            return this.GenericRepository.Insert<EmployeeWorkRegimeDto>(dto);
        }

        public bool UpdateEmployeeWorkRegimeDto(EmployeeWorkRegimeDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        public bool DeleteEmployeeWorkRegimeDto(Guid id)
        {
            return this.GenericRepository.Delete<EmployeeWorkRegimeDto>(id);
        }

        /// <summary>
        /// Returns every regime row without deletedAt for the given employees, ordered only by
        /// startDate, so regimes of different employees are interleaved by date and callers must
        /// group by idEmployee themselves.
        /// </summary>
        public List<EmployeeWorkRegimeDto> GetEmployeeWorkRegimeByEmployee(List<Guid> idEmployeesList)
        {
            // The early return skips the database entirely and also avoids sending an empty IN ()
            // list, which SQL Server rejects.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeWorkRegimeDto>();
            }

            // SharedUtils.ListGuidToStringSql supplies the contents of the IN list, so the query
            // text grows with the number of employees passed.
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeeWorkRegime
                WHERE deletedAt IS NULL
                  AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY startDate;";

            return this.GenericRepository
                       .QueryCustom<EmployeeWorkRegimeDto>(query)
                       .ToList();
        }
        #endregion


        #region ai employee parameters/schedules
        public List<AiEmployeeParameterDto> GetAllAiEmployeeParameterDto()
        {
            return this.GenericRepository.GetAll<AiEmployeeParameterDto>().ToList();
        }

        public AiEmployeeParameterDto GetAiEmployeeParameterDto(Guid id)
        {
            return this.GenericRepository.Get<AiEmployeeParameterDto>(id);
        }

        public bool AddAiEmployeeParameterDto(AiEmployeeParameterDto dto)
        {
            return this.GenericRepository.Insert<AiEmployeeParameterDto>(dto);
        }

        public bool UpdateAiEmployeeParameterDto(AiEmployeeParameterDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        public bool DeleteAiEmployeeParameterDto(Guid id)
        {
            return this.GenericRepository.Delete<AiEmployeeParameterDto>(id);
        }

        public List<AiEmployeeAllowedScheduleDto> GetAllAiEmployeeAllowedScheduleDto()
        {
            return this.GenericRepository.GetAll<AiEmployeeAllowedScheduleDto>().ToList();
        }

        public AiEmployeeAllowedScheduleDto GetAiEmployeeAllowedScheduleDto(Guid id)
        {
            return this.GenericRepository.Get<AiEmployeeAllowedScheduleDto>(id);
        }

        public bool AddAiEmployeeAllowedScheduleDto(AiEmployeeAllowedScheduleDto dto)
        {
            return this.GenericRepository.Insert<AiEmployeeAllowedScheduleDto>(dto);
        }

        public bool UpdateAiEmployeeAllowedScheduleDto(AiEmployeeAllowedScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        public bool DeleteAiEmployeeAllowedScheduleDto(Guid id)
        {
            return this.GenericRepository.Delete<AiEmployeeAllowedScheduleDto>(id);
        }

        public List<AiScheduleDto> GetAllAiScheduleDto()
        {
            return this.GenericRepository.GetAll<AiScheduleDto>().ToList();
        }

        public AiScheduleDto GetAiScheduleDto(Guid id)
        {
            return this.GenericRepository.Get<AiScheduleDto>(id);
        }

        public bool AddAiScheduleDto(AiScheduleDto dto)
        {
            return this.GenericRepository.Insert<AiScheduleDto>(dto);
        }

        public bool UpdateAiScheduleDto(AiScheduleDto dto)
        {
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update(dto);
        }

        public bool DeleteAiScheduleDto(Guid id)
        {
            return this.GenericRepository.Delete<AiScheduleDto>(id);
        }

        // Métodos customizados
        public List<AiEmployeeParameterDto> GetAiEmployeeParametersByEmployee(List<Guid> idEmployeesList)
        {
            // Same shape as GetEmployeeWorkRegimeByEmployee but on AiEmployeeParameters: no query
            // for null or empty input, rows ordered by startDate across all employees.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<AiEmployeeParameterDto>();
            }

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AiEmployeeParameters
                WHERE deletedAt IS NULL
                  AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY startDate;";

            return this.GenericRepository
                       .QueryCustom<AiEmployeeParameterDto>(query)
                       .ToList();
        }

        public List<AiEmployeeAllowedScheduleDto> GetAiEmployeeAllowedSchedulesByEmployee(List<Guid> idEmployeesList)
        {
            // Rows come back ordered by startDate across all employees, not grouped per employee.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<AiEmployeeAllowedScheduleDto>();
            }

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AiEmployeeAllowedSchedule
                WHERE deletedAt IS NULL
                  AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY startDate;";

            return this.GenericRepository
                       .QueryCustom<AiEmployeeAllowedScheduleDto>(query)
                       .ToList();
        }

        public List<AiScheduleDto> GetAiSchedulesByEmployee(List<Guid> idEmployeesList)
        {
            // Not bounded in time: every live schedule of these employees is returned, ordered by
            // date; the overload below limits the range.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<AiScheduleDto>();
            }

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AiSchedules
                WHERE deletedAt IS NULL
                  AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY date;";

            return this.GenericRepository
                       .QueryCustom<AiScheduleDto>(query)
                       .ToList();
        }

        public List<AiScheduleDto> GetAiSchedulesByEmployee(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<AiScheduleDto>();

            // Both bounds are formatted as yyyy-MM-dd, so any time of day in startDate and endDate
            // is dropped, and BETWEEN includes both ends; ordering by idEmployee then date keeps
            // each employee's schedules contiguous.
            var query = $@"SET DATEFORMAT ymd; 
            SELECT * 
            FROM AiSchedules 
            WHERE deletedAt IS NULL 
                AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)}) 
                AND date BETWEEN '{startDate:yyyy-MM-dd}' AND '{endDate:yyyy-MM-dd}' 
            ORDER BY idEmployee, date;";

            return this.GenericRepository
                       .QueryCustom<AiScheduleDto>(query)
                       .ToList();
        }
        #endregion


        #region work resume
        /// <summary>
        /// Builds one WorkResumeAggregateDto per joined row for the employees and inclusive date
        /// range, combining the work resume with its work information, employee, department,
        /// schedule and a qualifying hours-package row, then optionally attaches per-day movements,
        /// vacations, absences and extra-hour splits. Each flag adds one WHERE fragment; with all
        /// flags off every live row in range is returned.
        /// </summary>
        public List<WorkResumeAggregateDto> GetWorkResumeAggregate(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool onlyWithErrors = false, bool orderDesc = false, bool onlyExtraHoursApproved = false, bool onlyExtraHoursGreaterThan0 = false, bool errorsAndNotApproved = false, bool onlyValidated = false, bool loadAditionalData = true)
        {
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<WorkResumeAggregateDto>();
            var whereIdEmployee = "AND wr.idEmployee in (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + ")";
            // onlyWithErrors takes precedence: with both flags true only fault and hasExceptions
            // are checked, and the three approval flags are considered only when onlyWithErrors is
            // false and errorsAndNotApproved is true.
            var whereWithErrors = onlyWithErrors ? "AND (fault = '1' OR hasExceptions = '1')" : (errorsAndNotApproved ? "AND (fault = '1' OR hasExceptions = '1' OR hasMovementsToApprove = '1' OR hasAbsencesToApprove = '1' OR hasVacationsToApprove = '1')" : "");
            // Rows are always grouped by employee number; orderDesc reverses only the date order
            // within each employee.
            var orderBy = orderDesc ? "ORDER BY e.number, wr.date DESC" : "ORDER BY e.number, wr.date";
            var horasExtrasAprovadaWhere = onlyExtraHoursApproved ? " AND wr.extraHoursAproved = 1 " : "";
            // Converts the extraHours time value to minutes and keeps rows above zero; e.g. 01:30
            // gives 1*60+30 = 90 and passes, 00:00 gives 0 and is dropped. Seconds are not
            // counted, so 00:00:45 also counts as zero.
            var maiorQueWhere = onlyExtraHoursGreaterThan0 ? " AND CAST(DATEPART(hour, wr.[extraHours]) as float) * 60 + CAST(DATEPART(minute, wr.[extraHours]) as float) > 0 " : "";
            // Validated here means the closed flag equals 1.
            var onlyValidatedWhere = onlyValidated ? " AND wr.closed = 1 " : "";

            // The '' AS SplitN columns mark where each entity's columns begin; they must stay in
            // step with the Type array order and the split string passed below. The hours-package
            // join matches calendar day and employee and accepts only approved, undeleted,
            // employee-justified packages, so each matching package yields its own row and a day
            // with two such packages appears twice.
            var query = $@"
                SET DATEFORMAT ymd;

                SELECT wr.*, '' AS Split1, wi.*, '' AS Split2, e.*, '' AS Split3, dep.*,
				'' AS Split4, s.*, '' AS Split5, hpr.*
                FROM WorkResume wr
                LEFT JOIN WorkInformation wi ON wi.idWorkInformation = wr.idWorkInformation
                LEFT JOIN Employees e ON e.idEmployees = wr.idEmployee
                LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                LEFT JOIN Schedules s ON s.idSchedules = wr.idSchedule
                LEFT JOIN HoursPackageResume hpr ON CAST(wr.date as date) = CAST(hpr.date as date)
                    AND wr.idEmployee = hpr.idEmployee
                    AND hpr.approved = 1 AND hpr.deletedAt IS NULL AND hpr.justificationByEmployee = 1
                WHERE wr.deletedAt IS NULL AND e.deletedAt IS NULL AND wr.date BETWEEN '{SharedUtils.DateTimeToString(startDate)}' AND '{SharedUtils.DateTimeToString(endDate)}' {whereIdEmployee} {whereWithErrors} {horasExtrasAprovadaWhere} {maiorQueWhere} {onlyValidatedWhere}
                {orderBy};
            ";

            // Each result row becomes one aggregate; ToList materialises the whole set before any
            // additional data is attached.
            var workResumeAggregateList = GenericRepository.QueryMultipleObjects(query,
                new Type[] {
                    typeof(WorkResumeDto),
                    typeof(WorkInformationDto),
                    typeof(EmployeeDto),
                    typeof(DepartmentDto),
                    typeof(ScheduleDto),
                    typeof(HourPackageResumeDto)
                },
                objects => {
                    // objects arrives in the same order as the Type array above, so these
                    // index-based casts depend on that order.
                    var wr = (WorkResumeDto)objects[0];
                    var wi = (WorkInformationDto)objects[1];
                    var e = (EmployeeDto)objects[2];
                    var dep = (DepartmentDto)objects[3];
                    var s = (ScheduleDto)objects[4];
                    var hpr = (HourPackageResumeDto)objects[5];

                    return new WorkResumeAggregateDto
                    {
                        WorkResume = wr,
                        WorkInformation = wi,
                        Employee = e,
                        Department = dep,
                        Schedule = s,
                        HoursPackageResume = hpr
                    };
                },
                null,
                "Split1,Split2,Split3,Split4,Split5").ToList();

            // Each kind of additional data is loaded with one query over the whole employee list
            // and date range, then distributed in memory instead of being queried per work resume
            // row. With the flag false, Moviments, Vacations, Absences and WorkResumeExtraHours
            // are not assigned here.
            if (loadAditionalData)
            {
                var movementList = this.GetMovementListDto(idEmployeesList, startDate, endDate, true, false, 1, false);
                var vacationList = this.GetVacationListDto(idEmployeesList, startDate, endDate, 1);
                var absenceList = this.GetAbsencesWithReasonListDto(idEmployeesList, startDate, endDate, null, 0, 1, false);
                // Extra-hour splits are fetched by work resume id rather than by date, so they
                // line up with exactly the rows returned by the main query.
                var idWorkResumeList = workResumeAggregateList.Select(x => x.WorkResume.IdWorkResume).ToList();
                var workResumeExtraHours = this.GetWorkResumeExtraHoursListDto(idWorkResumeList);

                foreach (var item in workResumeAggregateList)
                {
                    var wr = item.WorkResume;
                    // Movements are matched by timestamp within the work resume's own StartOfDay
                    // to EndOfDay window, both bounds inclusive, rather than by calendar date, so
                    // that window decides which day a late movement belongs to.
                    item.Moviments = movementList.Where(x => x.IdEmployee == item.Employee.IdEmployees && x.Date >= wr.StartOfDay && x.Date <= wr.EndOfDay).ToList();
                    // Vacations, and absences on the next line, compare only the calendar date of
                    // DateOfProccess with the work resume's date.
                    item.Vacations = vacationList.Where(x => x.IdEmployees == item.Employee.IdEmployees && x.DateOfProccess.Date == wr.Date.Date).ToList();
                    item.Absences = absenceList.Where(x => x.Absence.IdEmployees == item.Employee.IdEmployees && x.Absence.DateOfProccess.Date == wr.Date.Date).ToList();
                    // A resume with no extra-hour rows gets an empty list rather than null.
                    item.WorkResumeExtraHours = workResumeExtraHours.Where(x => x.IdWorkResume == wr.IdWorkResume).ToList();
                }
            }

            return workResumeAggregateList;
        }

        /// <summary>
        /// Lighter variant of GetWorkResumeAggregate returning only the work resume and the
        /// qualifying hours-package row per day, with no filter flags and a fixed ascending order.
        /// The Employees join is still needed because the WHERE tests e.deletedAt and the ORDER BY
        /// uses e.number; the other joins add no selected columns.
        /// </summary>
        public List<EmployeeTreatmentViewModel> GetWorkResumeEmployeeTreatmentViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<EmployeeTreatmentViewModel>();
            
            var whereIdEmployee = "AND wr.idEmployee in (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + ")";

            var query = $@"
                SET DATEFORMAT ymd;

                SELECT wr.*, '' AS Split1, hpr.*
                FROM WorkResume wr
                LEFT JOIN WorkInformation wi ON wi.idWorkInformation = wr.idWorkInformation
                LEFT JOIN Employees e ON e.idEmployees = wr.idEmployee
                LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                LEFT JOIN Schedules s ON s.idSchedules = wr.idSchedule
                LEFT JOIN HoursPackageResume hpr ON CAST(wr.date as date) = CAST(hpr.date as date)
                    AND wr.idEmployee = hpr.idEmployee
                    AND hpr.approved = 1 AND hpr.deletedAt IS NULL AND hpr.justificationByEmployee = 1
                WHERE wr.deletedAt IS NULL AND e.deletedAt IS NULL AND wr.date BETWEEN '{SharedUtils.DateTimeToString(startDate)}' AND '{SharedUtils.DateTimeToString(endDate)}' AND wr.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.number, wr.date;
            ";

            // There is a single split marker, so the Type array has two entries and the split
            // string names only Split1.
            return GenericRepository.QueryMultipleObjects(query,
                new Type[] {
                    typeof(WorkResumeDto),
                    typeof(HourPackageResumeDto)
                },
                objects => {
                    var wr = (WorkResumeDto)objects[0];
                    var hpr = (HourPackageResumeDto)objects[1];

                    return new EmployeeTreatmentViewModel
                    {
                        WorkResume = wr,
                        HourPackageResume = hpr
                    };
                },
                null,
                "Split1").ToList();            
        }

        /// <summary>
        /// Returns live extra-hour splits for the given work resume ids, ordered by idWorkResume so
        /// the rows of one resume are adjacent.
        /// </summary>
        public List<WorkResumeExtraHourDto> GetWorkResumeExtraHoursListDto(List<Guid> idWorkResumeList)
        {
            if (idWorkResumeList == null || !idWorkResumeList.Any()) return new List<WorkResumeExtraHourDto>();

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT weh.*
                FROM WorkResumeExtraHours weh
                WHERE weh.deletedAt IS NULL
                  AND weh.idWorkResume IN ({SharedUtils.ListGuidToStringSql(idWorkResumeList)})
                ORDER BY weh.idWorkResume";

            return GenericRepository.QueryCustom<WorkResumeExtraHourDto>(query).ToList();
        }

        /// <summary>
        /// Reads employee-level extra hours from the ExtraHours table, keyed by idEmployees, within
        /// an inclusive date range, optionally limited to one type and ordered by date.
        /// </summary>
        public List<ExtraHourDto> GetExtraHoursListDto(List<Guid> idEmployeesList,
            DateTime startDate, DateTime endDate,
            Guid? idTypeExtraHours = null)
        {
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<ExtraHourDto>();

            var whereTypeExtraHours = string.Empty;
            // The type filter is added only when an id is supplied; the Guid's default string form
            // is quoted for the comparison.
            if (idTypeExtraHours.HasValue)
            {
                whereTypeExtraHours += $" AND eh.idTypeExtraHours = '{idTypeExtraHours}' ";
            }

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT eh.*
                FROM ExtraHours eh
                WHERE eh.deletedAt IS NULL
                    AND eh.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND eh.date BETWEEN '{SharedUtils.DateTimeToString(startDate)}' AND '{SharedUtils.DateTimeToString(endDate)}'
                    {whereTypeExtraHours}
                ORDER BY eh.date";

            return GenericRepository.QueryCustom<ExtraHourDto>(query).ToList();
        }
        #endregion

        #region Task Management
        public List<TaskManagementDto> GetTaskManagementList(List<Guid> idTaskManagementList)
        {
            // Tasks are fetched by their own ids; missing or deleted ids are simply absent, so the
            // result can be shorter than the input.
            if (idTaskManagementList == null || idTaskManagementList.Count == 0) return new List<TaskManagementDto>();

            var query = $@"
            SET DATEFORMAT ymd;
            SELECT *
            FROM TaskManagement
            WHERE deletedAt IS NULL AND idTaskManagement IN ({SharedUtils.ListGuidToStringSql(idTaskManagementList)});";

            return this.GenericRepository.QueryCustom<TaskManagementDto>(query).ToList();
        }

        public List<TaskManagementDto> GetTaskManagementChildrenList(List<Guid> idTaskManagementList)
        {
            // Returns direct children only, meaning rows whose idParent is one of the given ids;
            // deeper levels need another call with the children's ids.
            if (idTaskManagementList == null || idTaskManagementList.Count == 0) return new List<TaskManagementDto>();

            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TaskManagement
                WHERE deletedAt IS NULL AND idParent IN ({SharedUtils.ListGuidToStringSql(idTaskManagementList)});";

            return this.GenericRepository.QueryCustom<TaskManagementDto>(query).ToList();
        }

        public List<TaskManagementDto> GetTaskManagementListByCodes(List<string> workCodeList)
        {
            if (workCodeList == null || workCodeList.Count == 0) return new List<TaskManagementDto>();

            // Each code is wrapped in single quotes with embedded quotes doubled, e.g. ab'c
            // becomes 'ab''c', so codes are compared as literal strings; a null entry throws on
            // Replace.
            var codesInSql = string.Join(",", workCodeList.Select(x => $"'{x.Replace("'", "''")}'"));
            var query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TaskManagement
                WHERE deletedAt IS NULL
                  AND code IN ({codesInSql});";

            return this.GenericRepository.QueryCustom<TaskManagementDto>(query).ToList();
        }
        #endregion
    }
}
