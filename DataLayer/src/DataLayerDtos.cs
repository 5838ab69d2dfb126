/*
 * Loads employees, users, movements, absences, vacations and related records for one tenant
 * through GenericRepository, returning DTOs and small aggregates. The constructor decides which
 * database that repository talks to. In cloud mode the given connection string serves
 * GenericRepositoryCloud, and the tenant string is looked up by client id. Most methods build SQL
 * text that starts with SET DATEFORMAT ymd and leaves out rows whose deletedAt is set. That text
 * goes to QueryCustom, or to QueryMultipleObjects, which splits each row into several DTOs at the
 * empty Split columns. List-taking methods return an empty list without querying when given null
 * or no ids, except GetEmployeeToApproveListDto.
 */
using System;
using System.Collections.Generic;
using Dapper;
using System.Linq;
using track.infrastructure.logging;
using track.domain.CloudEntities;
using DataLayer.Repositories;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.domain;
using track.application.Dtos.Helpers;
using track.application.ViewModels;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Repository for the tenant database, which every query method in this class uses. The
        /// constructor assigns it last, after any account lookup.
        /// </summary>
        public GenericRepository GenericRepository { get; set; }
        /// <summary>
        /// Assigned only when the constructor receives useCloud true. Otherwise it stays null.
        /// </summary>
        public GenericRepository GenericRepositoryCloud { get; set; }

        public string ClientId { get; }
        /// <summary>
        /// In cloud mode this holds the tenant string from the account lookup, or stays empty when
        /// clientId is blank or no account is found. Otherwise it is the string passed to the
        /// constructor.
        /// </summary>
        public string ConnectionString { get; }
        public string CloudConnectionString { get; set; }
        public bool UseCloud { get; set; }


        /// <summary>
        /// What sqlConnectionString means depends on useCloud. With false it is the tenant database
        /// and is used directly. With true it is the cloud database, and the tenant string comes
        /// from GetAccountDto.
        /// </summary>
        public DataLayerDtos(bool useCloud, string clientId, string sqlConnectionString)
        {
            UseCloud = useCloud;
            ClientId = clientId;
            ConnectionString = sqlConnectionString;
            CloudConnectionString = string.Empty;

            if (useCloud)
            {
                CloudConnectionString = sqlConnectionString;
                GenericRepositoryCloud = new GenericRepository(CloudConnectionString);
                // Cleared first, so a blank clientId or a failed account lookup leaves
                // GenericRepository on an empty connection string.
                ConnectionString = string.Empty;

                if (!string.IsNullOrWhiteSpace(clientId))
                {
                    // This call runs after GenericRepositoryCloud is created and before
                    // GenericRepository is assigned below.
                    var accountDto = GetAccountDto(clientId);
                    if (accountDto != null)
                    {
                        ConnectionString = accountDto.ConnectionString;
                    }
                }
            }

            // Created in both modes, and only after the lookup above has settled ConnectionString.
            GenericRepository = new GenericRepository(ConnectionString);
        }

        public EmployeeDetailsDto GetEmployeeDetailsDto(
            Guid idEmployees)
        {
            // The INNER JOIN means an employee with no matching department yields no row, and the
            // method then returns null, as it does for an unknown or soft-deleted employee. The
            // department's own deletedAt is not checked.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idEmployees = '{idEmployees}' ";

            // Columns before Split1 map to EmployeeDto and the rest to DepartmentDto, so the Type
            // array order must follow the SELECT order.
            return GenericRepository.QueryMultipleObjects(
                query,
                new Type[]
                {
                    typeof(EmployeeDto),
                    typeof(DepartmentDto),
                },
                (objects) =>
                {
                    var emp = (EmployeeDto)objects[0];
                    var dep = (DepartmentDto)objects[1];

                    return new EmployeeDetailsDto()
                    {
                        Employee = emp,
                        Department = dep
                    };
                }, null, "Split1").FirstOrDefault();
        }

        public List<EmployeeAggregateDto> GetEmployeeAggregateDto(
            List<Guid> idEmployeesList
        )
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeAggregateDto>();
            }

            // Besides matching the id list, employees must have typeOfApproval 0, 3 or 4 and must
            // not be AppIdentifiers.idEmployee. The result can therefore be shorter than the input
            // list.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idEmployees in ({SharedUtils.ListGuidToStringSql(idEmployeesList)}) AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> '{AppIdentifiers.idEmployee}' ";

            return GenericRepository.QueryMultipleObjects(
                query,
                new Type[]
                {
                    typeof(EmployeeDto),
                    typeof(DepartmentDto),
                },
                (objects) =>
                {
                    var emp = (EmployeeDto)objects[0];
                    var dep = (DepartmentDto)objects[1];

                    return new EmployeeAggregateDto()
                    {
                        Employee = emp,
                        Department = dep,
                    };
                }, null, "Split1").ToList();
        }

        public List<EmployeeAggregateDto> GetEmployeeAggregateDtoByDepartments(
            List<Guid> idDepartmentList
        )
        {
            if (idDepartmentList == null || !idDepartmentList.Any())
            {
                return new List<EmployeeAggregateDto>();
            }

            // Same filters as GetEmployeeAggregateDto, but selected by department and also
            // requiring enable = 1. Only employees directly in the listed departments are
            // returned, not those in child departments.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idDepartment in ({SharedUtils.ListGuidToStringSql(idDepartmentList)}) 
                    AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> '{AppIdentifiers.idEmployee}' AND e.enable = 1 ";

            return GenericRepository.QueryMultipleObjects(
                query,
                new Type[]
                {
                    typeof(EmployeeDto),
                    typeof(DepartmentDto),
                },
                (objects) =>
                {
                    var emp = (EmployeeDto)objects[0];
                    var dep = (DepartmentDto)objects[1];

                    return new EmployeeAggregateDto()
                    {
                        Employee = emp,
                        Department = dep,
                    };
                }, null, "Split1").ToList();
        }

        /// <summary>
        /// The first argument that is set chooses the lookup, in this order: idUsers, login with
        /// password, login alone, idEmployee, idVisitor. The rest are then ignored, so passing
        /// login and idEmployee searches by login only. With none set the method returns null.
        /// </summary>
        public UserDto GetUserDto(
            Guid? idUsers = null,
            string login = "",
            string password = "",
            Guid? idEmployee = null,
            Guid? idVisitor = null)
        {
            if (idUsers != null)
            {
                return GenericRepository.Get<UserDto>(idUsers);
            }
            else if (!string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(password))
            {
                var query =
                    $"SELECT * FROM Users WHERE deletedAt IS NULL AND password = @Password AND username = @Login";

                // The stored password is compared with SharedUtils.GetMd5Hash of the given text,
                // so the column must hold that same form. This branch matches username only, not
                // usernameAD.
                return GenericRepository.QueryCustom<UserDto>(query, new { Password = SharedUtils.GetMd5Hash(password), Login = login })
                    .FirstOrDefault();
            }
            else if (!string.IsNullOrEmpty(login))
            {
                // Without a password, either login column may match. FirstOrDefault takes the
                // first row when several users qualify.
                var query =
                    $@"SELECT * FROM Users WHERE deletedAt IS NULL AND (username = @Login OR usernameAD = @Login)";

                return GenericRepository.QueryCustom<UserDto>(query, new { Login = login })
                    .FirstOrDefault();
            }
            else if (idEmployee != null)
            {
                var query =
                    $"SELECT * FROM Users WHERE deletedAt IS NULL AND (idEmployees = @IdEmployee)";

                return GenericRepository.QueryCustom<UserDto>(query, new { IdEmployee = idEmployee })
                    .FirstOrDefault();
            }
            else if (idVisitor != null)
            {
                var query =
                    $"SELECT * FROM Users WHERE deletedAt IS NULL AND (idVisitors = @IdVisitors)";

                return GenericRepository.QueryCustom<UserDto>(query, new { IdVisitors = idVisitor })
                    .FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// approvedFilter 1 keeps movements that are approved or have a null approval and are
        /// approved by a superior. A value of 2 keeps those rejected by either side, and any other
        /// value applies no approval filter. The date range applies only when both dates are given,
        /// so with just one of them every date is returned.
        /// </summary>
        public List<MovementDto> GetMovementListDto(
            List<Guid> idEmployeesList,
            DateTime? startDate = null,
            DateTime? endDate = null,
            bool onlyTimeMovements = true,
            bool onlyAccessMovements = false,
            int approvedFilter = 1,
            bool onlyDrive = false,
            bool ignoreSecondsOfMovements = false)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<MovementDto>();
            }

            var isTimeMovimentFilter = onlyTimeMovements ? $@"AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) " : string.Empty;

            // The access filter replaces the time-movement filter rather than adding to it, so
            // onlyAccessMovements true wins whatever onlyTimeMovements is.
            if (onlyAccessMovements)
            {
                isTimeMovimentFilter = $@"AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL) ";
            }

            var approvedFilterStr = "";
            switch (approvedFilter)
            {
                case 1:
                    {
                        approvedFilterStr = " AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1";
                        break;
                    }
                case 2:
                    {
                        approvedFilterStr = "  AND (m.approved = 0 OR m.approvedBySuperior = 0)";
                        break;
                    }
            }

            var date = "";
            if (startDate != null && endDate != null)
            {
                // BETWEEN includes both ends at second precision, so a movement exactly at endDate
                // is returned.
                date = $"AND m.date BETWEEN '{startDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' ";
            }

            var driveMovementFilter = "";
            if (onlyDrive)
            {
                driveMovementFilter = "AND m.driveMovement = 1";
            }

            // Ignored movements are always excluded, and results come oldest first across all
            // employees.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    {isTimeMovimentFilter}
                    AND m.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND m.ignored = 0
                    {date}
                    {approvedFilterStr}
                    {driveMovementFilter}
                ORDER BY m.date ASC";

            var movements = GenericRepository.QueryCustom<MovementDto>(query).ToList();
            // The dates are given without their seconds when the caller asks, as the parameter of that name does.
            if (ignoreSecondsOfMovements) movements.ForEach(m => m.Date = SharedUtils.IgnoreSeconds(m.Date));
            return movements;
        }

        public List<MovementDto> GetMovementListByWorkCodes(
            List<string> workCodes,
            DateTime startDate,
            DateTime endDate)
        {
            if (workCodes == null || !workCodes.Any())
            {
                return new List<MovementDto>();
            }

            // Applies the same approval rule as approvedFilter 1 in GetMovementListDto, but has no
            // time, access or employee filter. Dapper expands the WorkCodes list into one
            // parameter per code. Results are grouped by employee, then ordered by date.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND m.date BETWEEN '{startDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND m.workcode IN @WorkCodes
                ORDER BY m.idEmployee, m.date ASC;";

            return GenericRepository.QueryCustom<MovementDto>(query, new { WorkCodes = workCodes }).ToList();
        }

        public List<MovementDto> GetMovementListDtoNotApproved(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<MovementDto>();
            }

            // Matches GetMovementListDto with approvedFilter 2 and onlyTimeMovements true, except
            // that the date range is required here.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL)                     
                    AND m.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND m.ignored = 0
                    AND m.date BETWEEN '{startDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}'
                    AND (m.approved = 0 OR m.approvedBySuperior = 0)
                ORDER BY m.date ASC";

            return GenericRepository.QueryCustom<MovementDto>(query).ToList();
        }

        public RoleDto GetRoleByUserDto(
            Guid idUsers)
        {
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM Roles AS r
                INNER JOIN UsersRoles AS ur ON ur.idRoles = r.idRoles
                WHERE r.deletedAt IS NULL
                  AND ur.deletedAt IS NULL
                  AND ur.idUsers = @IdUsers";

            // With no ORDER BY, a user holding several active roles gets any one of them, and a
            // user with none gets null.
            return GenericRepository.QueryCustom<RoleDto>(query, new { IdUsers = idUsers }).FirstOrDefault();
        }

        public UserRoleDto GetUserRoleByUserDto(
            Guid idUsers)
        {
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersRoles ur
                WHERE ur.deletedAt IS NULL
                  AND ur.idUsers = @IdUsers";

            // Returns the first active role membership row of the user, or null.
            return GenericRepository.QueryCustom<UserRoleDto>(query, new { IdUsers = idUsers }).FirstOrDefault();
        }

        public EmployeePictureDto GetEmployeePictureDtoByEmployee(
            Guid idEmployees)
        {
            // The Guid is written into the text in its hyphenated form. Only the first matching
            // picture row is returned, or null when there is none.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT ep.*
                FROM EmployeesPicture AS ep
                WHERE ep.deletedAt IS NULL
                  AND ep.idEmployee = '{idEmployees}'";

            return GenericRepository.QueryCustom<EmployeePictureDto>(query).FirstOrDefault();
        }

        public VisitorPictureDto GetVisitorPictureDtoByVisitor(
            Guid idVisitors)
        {
            // Same lookup as the employee picture, keyed by idVisitors in VisitorsPicture.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT ep.*
                FROM VisitorsPicture AS ep
                WHERE ep.deletedAt IS NULL
                  AND ep.idVisitors = '{idVisitors}'";

            return GenericRepository.QueryCustom<VisitorPictureDto>(query).FirstOrDefault();
        }

        public List<FunctionDto> GetFunctionListDto(
            Guid idRoles)
        {
            string query;
            // Stays null for the admin query, which binds no parameters.
            object parameters = null;

            // The admin role gets every function except the excluded names. The first pattern
            // excludes a prefix through its trailing %, and the others have no wildcard, so they
            // exclude whole names. Any other role gets only the functions linked to it through
            // FunctionsRoles.
            if (idRoles == AppIdentifiers.idRolesAdmin)
            {
                query =
                    $@"
                    SET DATEFORMAT ymd;
                    SELECT *
                    FROM Functions
                    WHERE deletedAt IS NULL
                      AND name NOT LIKE 'APP access%'
                      AND name NOT LIKE 'Funcionário'
                      AND name NOT LIKE 'Gestor'
                      AND name NOT LIKE 'Total'
                    ORDER BY Name";
            }
            else
            {
                query =
                    $@"
                    SET DATEFORMAT ymd;
                    SELECT f.*
                    FROM FunctionsRoles AS fr
                    INNER JOIN Functions AS f ON fr.idFunctions = f.idFunctions
                    WHERE fr.deletedAt IS NULL
                      AND f.deletedAt IS NULL
                      AND fr.idRoles = @IdRoles";
                parameters = new { IdRoles = idRoles };
            }

            return GenericRepository.QueryCustom<FunctionDto>(query, parameters).ToList();
        }

        public List<EmployeeDto> GetEmployeeListDto(
            List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeDto>();
            }

            // Unlike the aggregate methods, there is no typeOfApproval, enable or department
            // filter here.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.number";

            return GenericRepository.QueryCustom<EmployeeDto>(query).ToList();
        }

        public List<EmployeeFromDepartmentDto> GetEmployeesFromSameDepartmentDto(
            Guid idDepartment)
        {
            // The recursive CTE starts at the given department and keeps adding departments whose
            // idFather is already in the set, so descendants at any depth are included. For
            // example, A with child B and grandchild C returns the enabled employees of A, B and
            // C. A soft-deleted department is not added, and its subtree is not reached through
            // it.
            var query =
                $@"
                SET DATEFORMAT ymd;
                WITH cte AS 
                (
                    SELECT a.idDepartment, a.idFather, a.name
                    FROM Department a
                    WHERE a.idDepartment = '{idDepartment}' AND a.deletedAt IS NULL
                    UNION ALL
                    SELECT a.idDepartment, a.idFather, a.name
                    FROM Department a
                        JOIN cte c ON a.idFather = c.idDepartment
                    WHERE a.deletedAt IS NULL
                )
                SELECT e.idEmployees, e.number, e.name, d.name AS DepartmentName
                FROM Employees e
                    JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.idDepartment IN (SELECT idDepartment FROM cte)
                    AND e.deletedAt IS NULL
                    AND e.enable = 1
                ORDER BY e.number";

            return GenericRepository.QueryCustom<EmployeeFromDepartmentDto>(query).ToList();
        }

        public EmployeeDto GetEmployeeByAnyNumber(int number, bool onlyEnable)
        {
            var enableFilter = onlyEnable ? "AND e.enable = 1" : string.Empty;

            // The first SELECT matches deviceNumber. The second matches number only when NOT
            // EXISTS finds no deviceNumber match under the same filters, so at most one row comes
            // back and deviceNumber wins. For example, if X has deviceNumber 7 and Y has number 7,
            // asking for 7 returns X. TOP 1 without ORDER BY picks any one when several rows
            // qualify.
            var query =
                $@"
                SET DATEFORMAT ymd;

                SELECT TOP 1 e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.deviceNumber = '{number}'
                  AND e.typeOfApproval IN (0, 3, 4)
                  {enableFilter}

                UNION 

                SELECT TOP 1 e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.number = '{number}'
                  AND e.typeOfApproval IN (0, 3, 4)
                  {enableFilter}
                  AND NOT EXISTS (
                        SELECT 1
                        FROM Employees ex
                        WHERE ex.deletedAt IS NULL
                          AND ex.deviceNumber = '{number}'
                          AND ex.typeOfApproval IN (0, 3, 4)
                          {enableFilter}
                  );
            ";

            return GenericRepository.QueryCustom<EmployeeDto>(query).FirstOrDefault();
        }

        public List<EmployeeDto> GetEmployeeDtoByGroup(Guid idGroup)
        {
            // Both the employee and the group membership row must be active. Enable and
            // typeOfApproval are not checked.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                JOIN GroupsEmployees ge ON ge.idEmployees = e.idEmployees
                WHERE e.deletedAt IS NULL AND ge.deletedAt IS NULL
                  AND ge.idGroups = '{idGroup}'
                ORDER BY e.number ";

            return GenericRepository.QueryCustom<EmployeeDto>(query).ToList();
        }

        public List<EmployeeDto> GetEmployeeToApproveListDto(
            List<Guid> idEmployeesList = null)
        {
            // Here a null or empty list removes the employee filter instead of short-circuiting,
            // so every active employee whose typeOfApproval is not 0 is returned.
            var idEmployeesFilter = idEmployeesList == null || !idEmployeesList.Any() ? 
                string.Empty : $"AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})";

            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL AND typeOfApproval <> 0 
                  {idEmployeesFilter}
                ORDER BY e.number";

            return GenericRepository.QueryCustom<EmployeeDto>(query).ToList();
        }

        public List<EmployeViewModel> GetEmployeesOnScheduleOnDate(
            DateTime date,
            Guid idSchedule)
        {
            // The schedule column is chosen by day of month, so for the 15th the filter reads
            // ms.day15, and pms year and month must equal the date's. The date must also fall
            // inside the profile's dataInit to dataEnd range, with both ends inclusive. PhotoUrl
            // is always returned empty.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS idEmployee, e.number AS Number, e.name AS Name, d.name AS DepartmentName, '' AS PhotoUrl
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                INNER JOIN EmployeeProfile ep ON e.idEmployees = ep.idEmployee
                INNER JOIN ProfileMonthSchedules pms ON ep.idProfile = pms.idProfile
                INNER JOIN MonthSchedules ms ON pms.idMonthSchedules = ms.idMonthSchedules
                WHERE e.deletedAt IS NULL AND d.deletedAt IS NULL AND ep.deletedAt IS NULL AND pms.deletedAt IS NULL AND ms.deletedAt IS NULL
                  AND e.enable = 'True'
                  AND e.typeOfApproval IN (0, 3, 4)
                  AND pms.year = {date.Year}
                  AND pms.month = {date.Month}
                  AND ms.day{date.Day} = '{idSchedule}'
                  AND '{date.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' BETWEEN ep.dataInit AND ep.dataEnd
                ORDER BY e.number";

            return GenericRepository.QueryCustom<EmployeViewModel>(query).ToList();
        }

        public List<AbsenceDto> GetAbsenceListDto(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<AbsenceDto>();
            }

            // An absence is kept when it starts in the range, ends in the range, or covers the
            // whole range. For a range of 10 to 20, absences 8–12, 18–25 and 5–30 all match, while
            // 1–5 does not. The first two tests use literal text, and the third uses the
            // parameters bound below.
            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT a.*
                FROM Absences a
                WHERE a.deletedAt IS NULL
                  AND a.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  AND (
                      a.startDate BETWEEN '{startDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}'
                      OR a.endDate BETWEEN '{startDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.DateTimeToString("yyyy-MM-dd HH:mm:ss")}'
                      OR (a.startDate <= @startDate AND a.endDate >= @endDate)
                  )
                ORDER BY a.idEmployees, a.startDate";

            return GenericRepository.QueryCustom<AbsenceDto>(query, new { startDate, endDate }).ToList();
        }

        /// <summary>
        /// approvedFilter works as in GetMovementListDto: 1 keeps rows approved by both sides, 2
        /// keeps rows rejected by either, and any other value leaves rows unfiltered. Without both
        /// dates there is no date filter at all.
        /// </summary>
        public List<VacationDto> GetVacationListDto(
            List<Guid> idEmployeesList,
            DateTime? startDate = null,
            DateTime? endDate = null,
            int approvedFilter = 1)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<VacationDto>();
            }

            var approvedFilterStr = "";
            switch (approvedFilter)
            {
                case 1:
                    {
                        approvedFilterStr = " AND v.approved = 1 AND v.approvedBySuperior = 1";
                        break;
                    }
                case 2:
                    {
                        approvedFilterStr = "  AND (v.approved = 0 OR v.approvedBySuperior = 0)";
                        break;
                    }
            }

            var dateFilter = "";
            if (startDate != null && endDate != null)
            {
                // Uses the same three overlap tests as GetAbsenceListDto. A vacation whose
                // dateOfProccess falls in the range is also kept, even when its own dates lie
                // outside it.
                dateFilter = 
                $@"
                AND (
                      v.startDate BETWEEN '{startDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}'
                      OR v.endDate BETWEEN '{startDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}'
                      OR (v.startDate <= @startDate AND v.endDate >= @endDate)
                      OR v.dateOfProccess BETWEEN '{startDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}' AND '{endDate.Value.DateTimeToString("yyyy-MM-dd HH:mm:ss")}'
                  )";
            }

            var query =
                $@"
                SET DATEFORMAT ymd;
                SELECT v.*
                FROM Vacations v
                WHERE v.deletedAt IS NULL
                  AND v.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  {dateFilter}
                  {approvedFilterStr}
                ORDER BY v.idEmployees, v.startDate";

            // startDate and endDate are always bound, even when null, but the query references
            // them only when the date filter is present.
            return GenericRepository.QueryCustom<VacationDto>(query, new { startDate, endDate }).ToList();
        }

        public List<EmployeeProfileSchedulesDto> GetEmployeeProfileSchedulesListDto(
            List<Guid> idEmployeesList,
            DateTime startDate,
            DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeProfileSchedulesDto>();
            }

            var profileSchedules = new List<EmployeeProfileSchedulesDto>();

            // Ids are sent in chunks of 100, so 250 employees make three batch calls of 100, 100
            // and 50, and the results are appended in chunk order.
            const int chunkSize = 100;
            for (int i = 0; i < idEmployeesList.Count; i += chunkSize)
            {
                var chunk = idEmployeesList.Skip(i).Take(chunkSize).ToList();
                profileSchedules.AddRange(GetEmployeeProfileSchedulesListDtoBatch(chunk, startDate, endDate));
            }

            return profileSchedules;
        }
    }
}
