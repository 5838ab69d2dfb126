/*
 * Reads employee, user, contract, hour-package, vacation, contingent, task and clock-movement
 * records from SQL Server and maps each result row to a DTO through GenericRepository. Each method
 * builds its own T-SQL text, hands it to QueryCustom (one DTO per row) or QueryMultipleObjects
 * (several DTOs per row, combined into an aggregate), and materializes the result as a list or a
 * single item. The methods share no state, so callers may use them in any order. Every query
 * begins with SET DATEFORMAT ymd, and all except the audit-log query skip rows whose deletedAt is
 * set. Methods that take a list of employee ids return an empty list without touching the database
 * when that list is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using DataLayer.Repositories;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;


namespace DataLayer
{
    public partial class DataLayerDtos
    {  

        /// <summary>
        /// Returns the user's cost-center links that are not soft-deleted, in no particular order;
        /// a user with none yields an empty list, not null.
        /// </summary>
        public List<UserCostCenterDto> GetUserCostCenterListDtoByUser(Guid idUsers)
        {
            // SET DATEFORMAT ymd makes SQL Server read date literals as year-month-day, which
            // matches the "yyyy-MM-dd HH:mm:ss" strings that other queries in this class embed.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersCostCenter AS ur 
                WHERE ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'";

            return GenericRepository.QueryCustom<UserCostCenterDto>(sql).ToList();
        }

        /// <summary>
        /// Same shape as the cost-center lookup, but reads the user's device links.
        /// </summary>
        public List<UserDeviceDto> GetUserDeviceListDtoByUser(Guid idUsers)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersDevices AS ur 
                WHERE ur.deletedAt IS NULL AND ur.idUsers = '{idUsers}'";

            return GenericRepository.QueryCustom<UserDeviceDto>(sql).ToList();
        }

        /// <summary>
        /// Reaches sectors through the UsersSectors link table; a sector is returned only when both
        /// the sector and the link are not soft-deleted, and results are sorted by sector name.
        /// </summary>
        public List<SectorDto> GetSectorListDtoByUser(Guid idUsers)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT s.*
                FROM Sectors AS s
                JOIN UsersSectors AS us ON s.idSectors = us.idSectors
                WHERE s.deletedAt IS NULL AND us.deletedAt IS NULL AND us.idUsers = '{idUsers}'
                ORDER BY s.name";

            return GenericRepository.QueryCustom<SectorDto>(sql).ToList();
        }

        /// <summary>
        /// Reaches scale services through UsersScales under the same rule: neither the service nor
        /// the link may be soft-deleted. Results are sorted by name.
        /// </summary>
        public List<ScaleServiceDto> GetScaleServiceListDtoByUser(Guid idUsers)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT s.*
                FROM ScalesServices AS s
                JOIN UsersScales AS us ON s.id_ScalesServices = us.id_ScalesServices
                WHERE s.deletedAt IS NULL AND us.deletedAt IS NULL AND us.idUsers = '{idUsers}'
                ORDER BY s.name";

            return GenericRepository.QueryCustom<ScaleServiceDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the contingent rows attached to one reason, with no ordering.
        /// </summary>
        public List<ReasonContingentDto> GetReasonContingentListDtoByReason(Guid idReasons)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM ReasonsContingent AS r
                WHERE r.deletedAt IS NULL AND r.idReasons = '{idReasons}'";

            return GenericRepository.QueryCustom<ReasonContingentDto>(sql).ToList();
        }

        /// <summary>
        /// Every filter is optional, so calling with no arguments returns the whole AuditLog table
        /// in action-date order; soft-deleted rows are not excluded here.
        /// </summary>
        public List<AuditLogDto> GetAuditLogDto(
            DateTime? startDate = null,
            DateTime? endDate = null,
            string actionFilter = null)
        {
            // WHERE 1 = 1 lets each optional filter below be appended as " AND ..." without
            // tracking whether it is the first condition.
            string sql = @"
            SET DATEFORMAT ymd;
            SELECT * 
            FROM AuditLog
            WHERE 1 = 1";

            // For example, startDate set and endDate null gives "WHERE 1 = 1 AND ActionDate >=
            // @StartDate ORDER BY actionDate"; both bounds are inclusive.
            if (startDate.HasValue)
            {
                sql += " AND ActionDate >= @StartDate";
            }
            if (endDate.HasValue)
            {
                sql += " AND ActionDate <= @EndDate";
            }
            // An empty string is treated the same as null, so an empty actionFilter does not
            // filter on Action at all.
            if (!string.IsNullOrEmpty(actionFilter))
            {
                sql += " AND Action = @ActionFilter";
            }
            sql += " ORDER BY actionDate";

            // The anonymous object supplies values for the @ placeholders; a null member matters
            // only when its placeholder was added, and that happens only when the value is set.
            var parameters = new
            {
                StartDate = startDate,
                EndDate = endDate,
                ActionFilter = actionFilter
            };
            return GenericRepository.QueryCustom<AuditLogDto>(sql, parameters).ToList();
        }

        /// <summary>
        /// Contracts for several employees in one query; the join to Contracts drops any link whose
        /// contract is soft-deleted. Rows are ordered by startDate alone, so different employees'
        /// contracts are interleaved.
        /// </summary>
        public List<EmployeeContractDto> GetEmployeeContractListDto(List<Guid> idEmployeesList)
        {
            // Returning early keeps the query from being built with an empty IN list.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeContractDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*
                FROM EmployeeContract ec
                JOIN Contracts c ON c.idContract = ec.idContract
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee IN ("
                + SharedUtils.ListGuidToStringSql(idEmployeesList) +
                @")
                ORDER BY ec.startDate ";

            return GenericRepository.QueryCustom<EmployeeContractDto>(sql).ToList();
        }

        /// <summary>
        /// Parameter rows for a single employee, unordered.
        /// </summary>
        public List<EmployeeParameterDto> GetEmployeeParameterListDto(Guid idEmployees)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*
                FROM EmployeesParameters ec
                WHERE ec.deletedAt IS NULL AND ec.idEmployees = '{idEmployees}' ";

            return GenericRepository.QueryCustom<EmployeeParameterDto>(sql).ToList();
        }

        /// <summary>
        /// Hour-package rows for a single employee, unordered.
        /// </summary>
        public List<EmployeePackageHourDto> GetEmployeePackageHourListDto(Guid idEmployees)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*
                FROM EmployeesPackageHours ec
                WHERE ec.deletedAt IS NULL AND ec.idEmployees = '{idEmployees}' ";

            return GenericRepository.QueryCustom<EmployeePackageHourDto>(sql).ToList();
        }

        /// <summary>
        /// Pairs each employee-contract link with its contract in one round trip; links whose
        /// contract is soft-deleted are left out.
        /// </summary>
        public List<EmployeeContractAggregateDto> GetEmployeeContractAggregateListDto(Guid idEmployees)
        {
            // The constant column named Split1 marks the boundary in each row: the split starts a
            // new object at that column, so the columns before it fill EmployeeContractDto and the
            // columns from it onward fill ContractDto.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*, '' AS Split1, c.*
                FROM EmployeeContract ec
                INNER JOIN Contracts c ON ec.idContract = c.idContract
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = '{idEmployees}' ";

            // The type array order must match the column order in the SELECT, because objects[0]
            // and objects[1] are cast to these types by position.
            return GenericRepository.QueryMultipleObjects<EmployeeContractAggregateDto>(sql, new Type[] { 
                typeof(EmployeeContractDto), typeof(ContractDto),
            }, objects =>
            {
                EmployeeContractDto employeeContract = (EmployeeContractDto)objects[0];
                ContractDto contract = (ContractDto)objects[1];

                return new EmployeeContractAggregateDto
                {
                    EmployeeContract = employeeContract,
                    Contract = contract,
                };
            }, splitOn: "Split1").ToList();
        }

        /// <summary>
        /// Looks for a movement whose date equals the given DateTime to the second, so a movement
        /// stamped one second later is not found. Movements marked ignored are always excluded.
        /// </summary>
        public MovementDto GetMovementDtoByEmployeeAndDate(Guid idEmployees, DateTime date, bool onlyApproved = false)
        {
            // With onlyApproved, the movement must have approved empty or true and must also have
            // been approved by a superior; otherwise approval is not checked.
            string approvedCondition = onlyApproved 
                ? "AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1" 
                : string.Empty;

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL AND m.ignored = 0
                    AND m.idEmployee = '{idEmployees}'
                    AND m.date = '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}'
                    {approvedCondition};";

            // Returns null when nothing matches; with several matches the query has no ORDER BY,
            // so which one comes first is not fixed.
            return GenericRepository.QueryCustom<MovementDto>(sql).FirstOrDefault();
        }


        public TaskManagementDto GetTaskManagementDtoByCode(string code)
        {
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT t.*
                FROM TaskManagement AS t
                WHERE t.deletedAt IS NULL                 
                    AND t.code = @Code";

            return GenericRepository.QueryCustom<TaskManagementDto>(sql, new { Code = code }).FirstOrDefault();
        }

        /// <summary>
        /// BETWEEN includes both ends, so an endDate whose time part is 00:00:00 excludes
        /// work-resume rows later on that day. Rows come grouped by employee, then in date order.
        /// </summary>
        public List<WorkResumeDto> GetWorkResumeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<WorkResumeDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT w.*
                FROM WorkResume w
                WHERE w.deletedAt IS NULL
                  AND w.idEmployee IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                  AND w.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                ORDER BY w.idEmployee, w.date";

            return GenericRepository.QueryCustom<WorkResumeDto>(sql).ToList();
        }

        /// <summary>
        /// Same date window and ordering as the work-resume query, but over hour-package resumes.
        /// </summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<HourPackageResumeDto>();
            }

            // Keeps only rows of the package-hours real type given in AppIdentifiers, plus rows
            // with no type set.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM HoursPackageResume 
                WHERE deletedAt IS NULL
                  AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  AND date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                  AND (idTypeHourPackageReal = '{AppIdentifiers.idTypeHoursPackageRealPackageHours}' OR idTypeHourPackageReal IS NULL)
                ORDER BY idEmployee, date";

            return GenericRepository.QueryCustom<HourPackageResumeDto>(sql).ToList();
        }
        
        /// <summary>
        /// Resumes still waiting for the employee's justification: not justified and not locked. No
        /// date limit is applied.
        /// </summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoToJustificationByEmployee(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<HourPackageResumeDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM HoursPackageResume 
                WHERE deletedAt IS NULL
                  AND idEmployee IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                  AND justificationByEmployee = 0 AND locked = 0
                ORDER BY idEmployee, date";

            return GenericRepository.QueryCustom<HourPackageResumeDto>(sql).ToList();
        }

        /// <summary>
        /// The date window is optional, and newest rows come first within each employee.
        /// </summary>
        public List<HourPackageDto> GetHourPackageListDto(List<Guid> idEmployeesList, DateTime? startDate = null, DateTime?  endDate = null)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<HourPackageDto>();
            }
            
            string filterDate = string.Empty;
            // Both bounds are needed; if only one of startDate or endDate is supplied, no date
            // filter is applied and every live package of the listed employees is returned.
            if (startDate.HasValue && endDate.HasValue)
            {
                filterDate = $"AND date BETWEEN '{SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss")}'";
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM HoursPackage 
                WHERE deletedAt IS NULL
                  AND idEmployee IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                  {filterDate}
                ORDER BY idEmployee, date DESC";

            return GenericRepository.QueryCustom<HourPackageDto>(sql).ToList();
        }

        /// <summary>
        /// Adjustments are stored by year and month, so only those parts of the dates count; day
        /// and time are ignored. For example, a start in month 11 of year Y and an end in month 2
        /// of Y+1 keeps rows whose year and month fall in months 11–12 of Y or months 1–2 of Y+1.
        /// </summary>
        public List<HourPackageManualAdjustmentDto> GetHourPackageManualAdjustmentListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // Verifica se a lista de IDs de funcionários está vazia ou nula
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<HourPackageManualAdjustmentDto>();
            }

            // Constrói a consulta SQL utilizando a interpolação de strings
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM HoursPackageManualAdjustments 
                WHERE deletedAt IS NULL
                  AND idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  AND (year > {startDate.Year} OR (year = {startDate.Year} AND month >= {startDate.Month}))
                  AND (year < {endDate.Year} OR (year = {endDate.Year} AND month <= {endDate.Month}))
                ORDER BY idEmployees, year, month";
            
            // Executa a consulta utilizando o GenericRepository e retorna como uma lista;
            return GenericRepository.QueryCustom<HourPackageManualAdjustmentDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the vacation summary for one employee and year, or null if there is none. With
        /// several matches, the first row is taken without a defined order.
        /// </summary>
        public VacationResumeDto GetVacationResumeDtoByEmployeeAndYear(Guid idEmployees, int year)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT vr.*
                FROM VacationsResume vr
                WHERE vr.deletedAt IS NULL
                  AND vr.idEmployee = '{idEmployees}'
                  AND vr.year = '{year}'";
            return GenericRepository.QueryCustom<VacationResumeDto>(sql).FirstOrDefault();
        }
        
        /// <summary>
        /// List form of the vacation lookup: one year, many employees, with no ordering.
        /// </summary>
        public List<VacationResumeDto> GetVacationResumeListDtoByEmployeeAndYear(List<Guid> idEmployeesList, int year)
        {
            // Verifica se a lista é nula ou vazia e retorna uma lista vazia, caso seja
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<VacationResumeDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT vr.*
                FROM VacationsResume vr
                WHERE vr.deletedAt IS NULL
                  AND vr.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  AND vr.year = '{year}'";

            return GenericRepository.QueryCustom<VacationResumeDto>(sql).ToList();
        }

        /// <summary>
        /// Resumes the employee has justified but that are not yet approved, inside an inclusive
        /// date window, grouped by employee and ordered by date.
        /// </summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoNotApproved(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<HourPackageResumeDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT hpr.*
                FROM HoursPackageResume hpr
                WHERE hpr.deletedAt IS NULL
                    AND hpr.idEmployee IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                    AND hpr.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                    AND hpr.approved = 0 
                    AND hpr.justificationByEmployee = 1
                ORDER BY hpr.idEmployee, hpr.date";

            return GenericRepository.QueryCustom<HourPackageResumeDto>(sql).ToList();
        }

        /// <summary>
        /// Unfinished task movements (done = 0) that started inside the window. A row matches if a
        /// listed employee is either assigned to it or started it, so the same id list is embedded
        /// in both IN clauses.
        /// </summary>
        public List<TaskManagementEmployeeOrMachineMovementDto> GetTaskManagementEmployeeOrMachineMovementListDtoToClose(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<TaskManagementEmployeeOrMachineMovementDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT tmemm.*
                FROM TaskManagementEmployeesOrMachinesMovements tmemm
                WHERE tmemm.deletedAt IS NULL
                    AND (tmemm.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@") OR tmemm.idEmployeesThatStarted IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@"))
                    AND tmemm.startDate BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                    AND tmemm.done = 0 
                ORDER BY tmemm.idEmployees, tmemm.startDate";

            return GenericRepository.QueryCustom<TaskManagementEmployeeOrMachineMovementDto>(sql).ToList();
        }

        /// <summary>
        /// Contingent assignments for several employees; the join drops assignments whose
        /// contingent is soft-deleted. Results are grouped by employee and ordered by start date.
        /// </summary>
        public List<EmployeeContingentDto> GetEmployeeContingentListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeContingentDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ec.*
                FROM EmployeesContingent ec
                JOIN Contingent c ON c.idContingent = ec.idContingent
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL 
                    AND ec.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                ORDER BY ec.idEmployees, ec.startDate";

            return GenericRepository.QueryCustom<EmployeeContingentDto>(sql).ToList();
        }

        /// <summary>
        /// A contingent value is returned only when the value, its parent assignment and the
        /// contingent itself are all not soft-deleted.
        /// </summary>
        public List<EmployeeContingentValueDto> GetEmployeeContingentValueListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeContingentValueDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecv.*
                FROM EmployeesContingentValues ecv
                JOIN EmployeesContingent ec ON ec.idEmployeesContingent = ecv.idEmployeesContingent
                JOIN Contingent c ON c.idContingent = ecv.idContingent
                WHERE ecv.deletedAt IS NULL AND ec.deletedAt IS NULL AND c.deletedAt IS NULL 
                    AND ecv.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                ORDER BY ecv.idEmployees, ecv.startDate";

            return GenericRepository.QueryCustom<EmployeeContingentValueDto>(sql).ToList();
        }


        /// <summary>
        /// Despite sharing a name with the list overload, this takes one EmployeesContingent id and
        /// returns that assignment's value rows, using the same three-way soft-delete check.
        /// </summary>
        public List<EmployeeContingentValueDto> GetEmployeeContingentListDto(Guid idEmployeesContingent)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecv.*
                FROM EmployeesContingentValues ecv
                JOIN EmployeesContingent ec ON ec.idEmployeesContingent = ecv.idEmployeesContingent
                JOIN Contingent c ON c.idContingent = ecv.idContingent
                WHERE ecv.deletedAt IS NULL AND ec.deletedAt IS NULL AND c.deletedAt IS NULL 
                    AND ecv.idEmployeesContingent = '{idEmployeesContingent}' ";

            return GenericRepository.QueryCustom<EmployeeContingentValueDto>(sql).ToList();
        }

        /// <summary>
        /// Reasons linked to one contingent, unordered.
        /// </summary>
        public List<ReasonContingentDto> GetReasonContingentListDtoByContingent(Guid idContingent)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT rc.*
                FROM ReasonsContingent rc
                WHERE rc.deletedAt IS NULL
                    AND rc.idContingent = '{idContingent}' ";

            return GenericRepository.QueryCustom<ReasonContingentDto>(sql).ToList();
        }

        /// <summary>
        /// Cost-center links for several employees, skipping links whose cost center is
        /// soft-deleted, ordered by employee only.
        /// </summary>
        public List<EmployeeCostCenterDto> GetEmployeeCostCenterListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeCostCenterDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ecc.*
                FROM EmployeesCostCenter ecc
                JOIN CostCenter c ON c.idCostCenter = ecc.idCostCenter
                WHERE ecc.deletedAt IS NULL AND c.deletedAt IS NULL
                    AND ecc.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                ORDER BY ecc.idEmployees ";

            return GenericRepository.QueryCustom<EmployeeCostCenterDto>(sql).ToList();
        }
        
        /// <summary>
        /// Loads approved, non-ignored movements with their employee, device, movement type, user
        /// and optional zone in one query. Inner joins drop any movement whose device, type or user
        /// row is missing, while a missing zone is allowed.
        /// </summary>
        public List<MovementAggregateDto> GetMovementAggregateListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, string order = "ASC", bool onlyTimeMovements = true, bool onlyAccessMovements = false, int top = 0)
        {
            // Verifica se a lista de IDs de funcionários está vazia ou nula
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<MovementAggregateDto>();
            }

            // When neither flag is set, this string stays empty and movements are not filtered by
            // kind.
            string isTimeMoviment = onlyTimeMovements ? "AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) " : string.Empty;
            
            // onlyAccessMovements replaces the time-movement condition rather than adding to it,
            // so passing both flags as true filters on access movements only.
            if (onlyAccessMovements)
            {
                isTimeMoviment = "AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL) ";
            }

            // Only "DESC" is accepted as a descending order; the value is trimmed and compared
            // without case. So " desc " gives DESC, while null, "descending" or any other text
            // gives ASC.
            string sortOrder = string.Equals(order?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

            // For example, top = 50 produces "SELECT TOP 50 ...", which together with ORDER BY
            // returns the first 50 movements by date; zero or a negative value returns every
            // match.
            string topSql = top > 0 ? $"TOP {top}" : string.Empty;
            // Five constant Split columns divide each row into six objects in SELECT order:
            // employee, movement, device, type, user and zone.
            string sql = $@"                
                SET DATEFORMAT ymd;
                SELECT {topSql} e.*, '' AS Split1, m.*, '' AS Split2, d.*, '' AS Split3, mt.*, '' AS Split4, u.*, '' AS Split5, z.*
                FROM Moviments AS m
                JOIN Employees e ON e.idEmployees = m.idEmployee
                JOIN Devices d ON d.idDevices = m.device
                JOIN MovimentsType mt ON mt.idMovimentsType = m.movimentType
                JOIN Users u ON u.idUsers = m.idUser
                LEFT JOIN Zones z ON z.idZones = m.idZones
                WHERE m.deletedAt IS NULL 
                    AND m.idEmployee IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + $@")
                    AND m.ignored = 0
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    {isTimeMoviment}
                ORDER BY m.date {sortOrder}";

            // Executa a consulta utilizando o GenericRepository e retorna como uma lista
            return GenericRepository.QueryMultipleObjects<MovementAggregateDto>(sql, new Type[] {
                typeof(EmployeeDto),
                typeof(MovementDto),
                typeof(DeviceDto),
                typeof(MovimentTypeDto),
                typeof(UserDto),
                typeof(ZoneDto)
            }, objects =>
            {
                // The casts rely on the type array above being in the same order as the SELECT
                // column groups.
                var employee = (EmployeeDto)objects[0];
                var movement = (MovementDto)objects[1];
                var device = (DeviceDto)objects[2];
                var movimentType = (MovimentTypeDto)objects[3];
                var user = (UserDto)objects[4];
                // The zone comes from a LEFT JOIN, so it is set only when a sixth object exists
                // and is non-null; otherwise Zone stays null.
                var zone = objects.Count() > 5 && objects[5] != null ? (ZoneDto)objects[5] : null;

                return new MovementAggregateDto
                {
                    Employee = employee,
                    Movement = movement,
                    Device = device,
                    MovimentType = movimentType,
                    User = user,
                    Zone = zone
                };
            }, splitOn: "Split1,Split2,Split3,Split4,Split5")
            .ToList();
        }




    }
}
