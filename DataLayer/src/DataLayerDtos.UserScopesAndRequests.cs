/*
 * Builds T-SQL text for read-only lookups and passes each query to GenericRepository, which maps
 * the rows onto DTOs that come back as a list or as a single item. Most queries drop soft-deleted
 * rows with deletedAt IS NULL. Most also start with SET DATEFORMAT ymd, so that date literals
 * written as yyyy-MM-dd are read as year-month-day. Methods that take a list of Guids return an
 * empty list before any SQL is built when the list is null or empty; otherwise they turn the list
 * into an IN list through SharedUtils.ListGuidToStringSql. Methods with an isAdmin flag choose
 * between an unrestricted query and one joined to the user's assignment table, and each call
 * builds and runs exactly one query, independent of the others.
 */
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain;
using DataLayer.Repositories;
using track.domain.Entities;
using System;

namespace DataLayer
{
    public partial class DataLayerDtos
    {

        /// <summary>
        /// Obtem uma lista de VisitorCardRequisitionDtos 
        /// </summary>
        /// <returns> Uma lista de VisitorCardRequisition </returns>
        public List<VisitorCardRequisitionDto> GetVisitorCardRequisitionListDtoByVisitor(Guid idVisitors)
        {
            // The Guid is interpolated in its default hyphenated form inside quotes. Only
            // requisitions that are not deleted and have no returnDate, meaning cards still out,
            // are kept, with the oldest requisitionDate first.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM VisitorCardRequisition er
                WHERE er.deletedAt IS NULL AND er.returnDate IS NULL 
                AND er.idVisitor = '{idVisitors}'
                ORDER BY er.requisitionDate ";

            // ToList gives the caller its own list, so a visitor with no open requisitions yields
            // an empty list rather than null.
            return GenericRepository.QueryCustom<VisitorCardRequisitionDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de GroupVisitorDtos 
        /// </summary>
        /// <returns> Uma lista de GroupsVisitors </returns>
        public List<GroupVisitorDto> GetGroupVisitorListDtoByVisitor(Guid idVisitors)
        {
            // The key column here is idVisitors, plural, and there is no ORDER BY, so the rows
            // come back in whatever order the server chooses.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM GroupsVisitors er
                WHERE er.deletedAt IS NULL 
                AND er.idVisitors = '{idVisitors}'";

            return GenericRepository.QueryCustom<GroupVisitorDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de GroupDtos
        /// </summary>
        /// <returns> Uma lista de GroupsEmployees </returns>
        public List<GroupDto> GetGroupListDto(List<Guid> idEmployeesList)
        {
            // Callers get a new empty list they can add to, and no query is run, because an empty
            // list would otherwise produce the invalid clause "IN ()".
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<GroupDto>();
            }

            // Both the link row and the group must be non-deleted. There is no DISTINCT, so one
            // group row is returned per matching link: if employees A and B are both in group G, G
            // appears twice.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM GroupsEmployees eg
                JOIN Groups g ON g.idGroups = eg.idGroups
                WHERE eg.deletedAt IS NULL AND g.deletedAt IS NULL 
                AND eg.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY g.name ";

            return GenericRepository.QueryCustom<GroupDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de GroupEmployeeDto
        /// </summary>
        /// <returns> Uma lista de GroupEmployeeDto </returns>
        public List<GroupEmployeeDto> GetGroupEmployeeListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<GroupEmployeeDto>();
            }

            // Unlike GetGroupListDto, this returns the GroupsEmployees link rows themselves rather
            // than the groups, so callers can see which employee belongs to which group.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT eg.*
                FROM GroupsEmployees eg
                WHERE eg.deletedAt IS NULL 
                AND eg.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)}); ";

            return GenericRepository.QueryCustom<GroupEmployeeDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de GroupVisitorDto
        /// </summary>
        /// <returns> Uma lista de GroupVisitorDto </returns>
        public List<GroupVisitorDto> GetGroupVisitorListDto(List<Guid> idVisitorsList)
        {
            if (idVisitorsList == null || !idVisitorsList.Any())
            {
                return new List<GroupVisitorDto>();
            }

            // This is the visitor counterpart of GetGroupEmployeeListDto: it returns the
            // GroupsVisitors link rows for every listed visitor, with no ordering.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT eg.*
                FROM GroupsVisitors eg
                WHERE eg.deletedAt IS NULL 
                AND eg.idVisitors IN ({SharedUtils.ListGuidToStringSql(idVisitorsList)}); ";

            return GenericRepository.QueryCustom<GroupVisitorDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de ProfileDtos 
        /// </summary>
        /// <returns> Uma lista de Profile </returns>
        public List<ProfileDto> GetProfileListDtos(List<Guid> idDepartmentList)
        {
            // The list must not be null, because Count is read directly. An empty list adds no
            // filter, so every non-deleted profile is returned. Otherwise a profile is kept if it
            // is available to all departments, is AppIdentifiers.idProfile, or is linked through
            // ProfileDepartments to any listed department; with departments [D1], a profile linked
            // only to D2 and not open to all is dropped.
            string strIdDepartment = idDepartmentList.Count == 0 ? string.Empty : $"AND (availableToAllDepartments = 1 OR idProfile = '{AppIdentifiers.idProfile}' OR idProfile in (SELECT idProfile FROM ProfileDepartments WHERE idDepartment in ({SharedUtils.ListGuidToStringSql(idDepartmentList)})))";

            // When strIdDepartment is empty, the WHERE clause reduces to deletedAt IS NULL and the
            // results are sorted by name.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Profile 
                WHERE deletedAt IS NULL 
                {strIdDepartment}
                ORDER BY name ";

            return GenericRepository.QueryCustom<ProfileDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de ScheduleDtos 
        /// </summary>
        /// <returns> Uma lista de Schedules </returns>
        public List<ScheduleDto> GetScheduleListDtos(List<Guid> idDepartmentList)
        {
            // This uses the same three-way rule as GetProfileListDtos, applied to schedules:
            // available to all departments, the AppIdentifiers.idSchedules schedule, or linked via
            // SchedulesDepartments. An empty list again means no department filter, and a null
            // list throws on Count.
            string strIdDepartment = idDepartmentList.Count == 0 ? string.Empty : $"AND (availableToAllDepartments = 1 OR idSchedules = '{AppIdentifiers.idSchedules}' OR idSchedules in (SELECT idSchedules FROM SchedulesDepartments WHERE idDepartment in ({SharedUtils.ListGuidToStringSql(idDepartmentList)})))";

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Schedules 
                WHERE deletedAt IS NULL 
                {strIdDepartment}
                ORDER BY name ";

            return GenericRepository.QueryCustom<ScheduleDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de ProfileDepartmentDto pelo perfil
        /// </summary>
        /// <returns> Uma lista de ProfileDepartmentDto </returns>
        public List<ProfileDepartmentDto> GetProfileDepartmentListDtoByProfile(Guid idProfile)
        {
            // All non-deleted department links for one profile are returned, unordered; an unknown
            // profile gives an empty list.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM ProfileDepartments
                WHERE deletedAt IS NULL
                    AND idProfile = '{idProfile}' ";

            return GenericRepository.QueryCustom<ProfileDepartmentDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de CostCenterDtos pelo perfil do usuario
        /// </summary>
        /// <returns> Uma lista de CostCenters </returns>
        public List<CostCenterDto> GetCostCenterListDtoByUser(Guid idUsers, bool isAdmin)
        {   
            string query;

            // When isAdmin is true, idUsers is ignored entirely. Otherwise only cost centers
            // linked to the user through a non-deleted UsersCostCenter row are returned, so a user
            // with no links gets an empty list, and two links to the same cost center return it
            // twice.
            if (isAdmin)
            {
                // Administrador pode ver todos os CostCenters sem restrições
                query = @"
                SELECT *
                FROM CostCenter
                WHERE deletedAt IS NULL
                ORDER BY name";
            }
            else
            {
                // Para outros usuários
                query = $@"
                SELECT cc.*
                FROM CostCenter cc
                JOIN UsersCostCenter ucc ON cc.idCostCenter = ucc.idCostCenter
                WHERE cc.deletedAt IS NULL AND ucc.deletedAt IS NULL AND ucc.idUsers = '{idUsers}'
                ORDER BY cc.name";
            }

            return GenericRepository.QueryCustom<CostCenterDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de DepartmentDtos pelo perfil do usuario
        /// </summary>
        /// <returns> Uma lista de DepartmentDtos </returns>
        public List<DepartmentDto> GetDepartmentListDtoByUser(Guid idUsers, bool isAdmin)
        {
            string query;

            // This follows the same admin/non-admin split as GetCostCenterListDtoByUser, with
            // UsersDepartment as the assignment table; the non-admin result depends on both the
            // department and the link being non-deleted.
            if (isAdmin)
            {
                // Administrador pode ver todos os Departments sem restrições
                query = @"
                SELECT *
                FROM Department
                WHERE deletedAt IS NULL
                ORDER BY name";
            }
            else
            {
                // Para outros usuários
                query = $@"
                SELECT d.*
                FROM Department d
                JOIN UsersDepartment ud ON d.idDepartment = ud.idDepartment
                WHERE d.deletedAt IS NULL AND ud.deletedAt IS NULL AND ud.idUsers = '{idUsers}'
                ORDER BY d.name";
            }

            return GenericRepository.QueryCustom<DepartmentDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de DeviceDto pelo perfil do usuario
        /// </summary>
        /// <returns> Uma lista de DeviceDtos </returns>
        public List<DeviceDto> GetDeviceListDtoByUser(Guid idUsers, bool isAdmin)
        {
            string query;

            // This follows the same admin/non-admin split again, this time for Devices through
            // UsersDevices; in the admin branch idUsers plays no part.
            if (isAdmin)
            {
                // Administrador pode ver todos os Devices sem restrições
                query = @"
                SELECT *
                FROM Devices
                WHERE deletedAt IS NULL
                ORDER BY name";
            }
            else
            {
                // Para outros usuários
                query = $@"
                SELECT d.*
                FROM Devices d
                JOIN UsersDevices ud ON d.idDevices = ud.idDevices
                WHERE d.deletedAt IS NULL AND ud.deletedAt IS NULL AND ud.idUsers = '{idUsers}'
                ORDER BY d.name";
            }

            return GenericRepository.QueryCustom<DeviceDto>(query).ToList();
        }

        /// <summary>
        /// Obtém um DeviceDto pelo serial number
        /// </summary>
        /// <returns> Um DeviceDto </returns>
        public DeviceDto GetDeviceDtoBySerialNumber(string serialNumber)
        {
            // Doubling each single quote keeps the value inside one T-SQL string literal. A null
            // serialNumber stays null and interpolates as nothing, so the query then compares
            // against an empty literal.
            string safeSerialNumber = serialNumber?.Replace("'", "''");

            // Every returned row has the same serialNumber, so the ORDER BY does not decide which
            // row TOP 1 picks when several non-deleted devices share a serial.
            string query = $@"
                SET DATEFORMAT ymd;

                SELECT TOP 1 d.*
                FROM Devices d
                WHERE d.deletedAt IS NULL
                  AND d.serialNumber = '{safeSerialNumber}'
                ORDER BY d.serialNumber;
            ";

            // FirstOrDefault yields null when no non-deleted device has this serial number, so
            // callers must check the result.
            return GenericRepository.QueryCustom<DeviceDto>(query).FirstOrDefault();
        }

        /// <summary>
        /// Obtem uma lista de EmployeeAggregateDto pelo perfil do usuario
        /// </summary>
        /// <returns> Uma lista de EmployeeDtos com Department/City/Profile </returns>
        public List<EmployeeAggregateDto> GetEmployeeListDtoByUser(Guid idUsers, bool isAdmin, bool onlyIsData, Guid idEmployees)
        {
            string employeeFilter;

            // isAdmin is tested first, so an admin gets the wide filter even when onlyIsData is
            // true. The admin filter limits typeOfApproval to 0, 3 or 4 and excludes the
            // AppIdentifiers.idEmployee record.
            if (isAdmin)
            {
                employeeFilter = $@"AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> '{AppIdentifiers.idEmployee}'";
            }
            else if (onlyIsData)
            {
                // With onlyIsData, the result is just the given employee, and no typeOfApproval
                // limit applies.
                employeeFilter = $@"AND e.idEmployees = '{idEmployees}'";
            }
            else
            {
                // A non-admin sees employees with typeOfApproval 0, 3 or 4 who meet any one of
                // three conditions: they are in a department linked to idUsers, they have
                // idEmployees recorded as a superior in EmployeeSuperior, or they are idEmployees
                // itself. Note that idUsers and idEmployees play different roles here.
                employeeFilter = $@"AND e.typeOfApproval IN (0, 3, 4)
                    AND (
                        e.idDepartment IN (SELECT idDepartment FROM UsersDepartment WHERE deletedAt IS NULL AND idUsers = '{idUsers}')
                        OR e.idEmployees IN (SELECT idEmployees FROM EmployeeSuperior WHERE deletedAt IS NULL AND idEmployeesSuperior = '{idEmployees}')
                        OR e.idEmployees = '{idEmployees}'
                    ) ";
            }
            
            // The empty Split columns mark where each mapped object begins, so the column blocks
            // e, d, c and p must stay in the same order as the Type array below. The INNER JOINs
            // drop employees with no matching department or city. OUTER APPLY picks at most one
            // profile whose dataInit–dataEnd window contains the current time and whose Profile
            // row is not deleted; it has no ORDER BY, so the choice among several such profiles is
            // not fixed.
            string queryCommand = $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*, '' AS Split2, c.*, '' AS Split3, p.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                INNER JOIN City c ON e.city = c.idCity
                OUTER APPLY (
                    SELECT TOP 1 ep.idProfile
                    FROM EmployeeProfile ep
                    WHERE ep.deletedAt IS NULL 
                      AND ep.idEmployee = e.idEmployees
                      AND '{SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false)}' BETWEEN ep.dataInit AND ep.dataEnd
                      AND EXISTS (SELECT 1 FROM Profile p2 WHERE p2.idProfile = ep.idProfile AND p2.deletedAt IS NULL)
                ) ep
                LEFT JOIN Profile p ON p.idProfile = ep.idProfile AND p.deletedAt IS NULL

                WHERE e.deletedAt IS NULL {employeeFilter}
                ORDER BY e.number;";

            // The split names must match the Split1..Split3 aliases in the SELECT, and the lambda
            // receives the objects in the Type array's order: employee, department, city, profile.
            return GenericRepository.QueryMultipleObjects<EmployeeAggregateDto>(
                queryCommand,
                new Type[]
                {
                typeof(EmployeeDto),
                typeof(DepartmentDto),
                typeof(CityDto),
                typeof(ProfileDto)
                },
                objects =>
                {
                    var employee = (EmployeeDto)objects[0];
                    var department = (DepartmentDto)objects[1];
                    var city = (CityDto)objects[2];
                    // An employee without a current profile has only null profile columns from the
                    // LEFT JOIN; the ?? turns any null into an empty ProfileDto, so Profile on the
                    // aggregate is never null.
                    var profile = (ProfileDto)objects[3] ?? new ProfileDto();

                    return new EmployeeAggregateDto
                    {
                        Employee = employee,
                        Department = department,
                        City = city,
                        Profile = profile
                    };
                },
                null,
                "Split1,Split2,Split3"
            ).ToList();
        }

        /// <summary>
        /// Obtem uma lista de Department pelo ID do Schedule (incluindo o Multi)
        /// </summary>
        /// <returns> Uma lista de Departments </returns>
        public List<DepartmentDto> GetDepartmentListDtoBySchedule(Guid idSchedules)
        {
            // This walks SchedulesDepartments to return the departments attached to one schedule;
            // both the link and the department must be non-deleted.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT d.*
                FROM SchedulesDepartments sd
                JOIN Department d ON sd.idDepartment = d.idDepartment
                WHERE sd.deletedAt IS NULL AND d.deletedAt IS NULL
                    AND sd.idSchedules = '{idSchedules}' ";

            return GenericRepository.QueryCustom<DepartmentDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de ExpenseWithApprovalsDto
        /// </summary>
        /// <returns> Uma lista de ExpenseWithApprovalsDto </returns>
        public List<ExpenseWithApprovalsDto> GetExpenseListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int option)
        {
            // An empty list returns early here, before the option or date handling.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<ExpenseWithApprovalsDto>();
            }

            string strOption = string.Empty;

            // option 1, 2 and 3 select status 0, 1 and 2; option 4 selects paid expenses whatever
            // their status; any other value, such as 0, adds no filter.
            if (option == 1)
            {
                strOption = $@"AND e.status = 0";
            }
            else if (option == 2)
            {
                strOption = $@"AND e.status = 1";
            }
            else if (option == 3)
            {
                strOption = $@"AND e.status = 2";
            }
            else if (option == 4)
            {
                strOption = $@"AND e.paid = 1";
            }

            // The correlated FOR XML PATH subquery joins one line per approval, ordered by
            // approvalDate, each beginning with CHAR(10), and STUFF then removes the first
            // character, the leading line feed. For example, two approvals give "X (Aprovado em
            // …)\nY (Rejeitado em …)". approvalStatus 1 reads as Aprovado and any other value as
            // Rejeitado. TYPE with .value keeps characters such as & from being turned into XML
            // entities. BETWEEN includes both ends to the second, so an endDate at 00:00:00 leaves
            // out requests later that day.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    e.id AS IdExpenses,
                    e.idEmployees AS IdEmployees,
                    e.idExpenseTypes AS IdExpenseTypes,
                    emp.number AS EmployeeNumber,
                    emp.name AS EmployeeName,
                    d.name AS DepartmentName,
                    et.name AS ExpenseType,
                    e.status AS Status,
                    e.description AS Description,
                    e.requestedValue AS RequestedValue,
                    e.approvedValue AS ApprovedValue,
                    e.approvalLevel AS ApprovalLevel,
                    e.expectedPaymentDate AS ExpectedPaymentDate,
                    e.paid AS Paid,
                    e.RequestDate AS RequestDate,
                    STUFF(
                        (
                            SELECT CHAR(10) + approver.name + ' (' + 
                                    CASE WHEN ea.approvalStatus = 1 THEN 'Aprovado' ELSE 'Rejeitado' END + 
                                    ' em ' + CONVERT(VARCHAR, ea.approvalDate, 120) + ')'
                            FROM ExpenseApprovals ea
                            LEFT JOIN Employees approver ON ea.idEmployees = approver.idEmployees
                            WHERE ea.idExpenses = e.id
                            ORDER BY ea.approvalDate ASC 
                            FOR XML PATH(''), TYPE
                        ).value('.', 'NVARCHAR(MAX)'), 1, 1, ''
                    ) AS Approvals
                FROM Expenses e
                JOIN Employees emp ON e.idEmployees = emp.idEmployees
                JOIN ExpenseTypes et ON e.idExpenseTypes = et.id
                JOIN Department d ON emp.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL
                    AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND e.requestDate BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                    {strOption}
                ORDER BY e.idEmployees, e.requestDate";

            return GenericRepository.QueryCustom<ExpenseWithApprovalsDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de EmployeeSuperiorDto pelo Funcionario
        /// </summary>
        /// <returns> Uma lista de EmployeeSuperiorDto </returns>
        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDtoByEmployee(Guid idEmployees)
        {
            // This returns every non-deleted superior link where the given employee is the
            // subordinate, unordered.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeeSuperior
                WHERE deletedAt IS NULL
                    AND idEmployees = '{idEmployees}' ";

            return GenericRepository.QueryCustom<EmployeeSuperiorDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de EmployeeSuperiorDto pelo Funcionario Superior
        /// </summary>
        /// <returns> Uma lista de EmployeeSuperiorDto </returns>
        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDtoBySuperior(Guid idEmployeesSuperior)
        {
            // This is the reverse lookup: it returns the links in which the given employee is the
            // superior, that is, one row per subordinate link.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeeSuperior
                WHERE deletedAt IS NULL
                    AND idEmployeesSuperior = '{idEmployeesSuperior}' ";

            return GenericRepository.QueryCustom<EmployeeSuperiorDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de EmployeeSuperiorDto pelo funcionario e o tipo
        /// </summary>
        /// <returns> Uma lista de EmployeeSuperiorDto </returns>
        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDtoByEmployeeAndType(Guid idEmployees, string typeOfLevel)
        {
            // Doubling single quotes keeps the value inside its literal. The surrounding % signs
            // make this a substring match, and any % or _ inside typeOfLevel still act as LIKE
            // wildcards. A null typeOfLevel becomes '%%', which matches every non-null
            // typeOfLevel. Results come back in level order.
            string safeTypeOfLevel = typeOfLevel?.Replace("'", "''");

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeeSuperior
                WHERE deletedAt IS NULL
                    AND idEmployees = '{idEmployees}' 
                    AND typeOfLevel like '%{safeTypeOfLevel}%'
                ORDER BY level";

            return GenericRepository.QueryCustom<EmployeeSuperiorDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de EmployeeChangeHistory
        /// </summary>
        /// <returns> Uma lista de EmployeeChangeHistory </returns>
        public List<EmployeeChangeHistory> GetEmployeeChangeHistoryDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeChangeHistory>();
            }

            // This joins two histories with UNION, which also removes identical rows. The first
            // part lists DepartmentHistory entries that start in the range, tagged Departamento,
            // with relatedName as the history department and relatedNumber empty; the department
            // column always shows the current department. The second part lists EmployeeSuperior
            // links created in the range, tagged Chefia, with createdAt and deletedAt used as
            // start and end, so links that have ended are included too. Only superiors with enable
            // 'True' and typeOfApproval 0, 3 or 4 count. The final ORDER BY sorts the whole union
            // by number, then startDate.
            string query = $@"
            SET DATEFORMAT ymd;
            SELECT e1.number, e1.name, d.name AS department, '' AS relatedNumber, d2.name AS relatedName, dh.startDate AS startDate, dh.endDate AS endDate, 'Departamento' AS type
            FROM Employees e1
            INNER JOIN Department d ON e1.idDepartment = d.idDepartment
            INNER JOIN DepartmentHistory dh ON e1.idEmployees = dh.idEmployee
            INNER JOIN Department d2 ON dh.idDepartment = d2.idDepartment
            WHERE e1.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
            AND dh.startDate BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'

            UNION

            SELECT e1.number, e1.name, d.name AS department, e2.number AS relatedNumber, e2.name AS relatedName, es.createdAt AS startDate, es.deletedAt AS endDate, 'Chefia' AS type
            FROM Employees e1
            INNER JOIN Department d ON e1.idDepartment = d.idDepartment
            INNER JOIN EmployeeSuperior es ON e1.idEmployees = es.idEmployees
            INNER JOIN Employees e2 ON es.idEmployeesSuperior = e2.idEmployees
            WHERE e2.enable = 'True' AND e2.typeOfApproval IN (0, 3, 4)
            AND e1.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
            AND es.createdAt BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'

            ORDER BY number, startDate;";

            return GenericRepository.QueryCustom<EmployeeChangeHistory>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de ExpenseAttachmentDto pela despesa
        /// </summary>
        /// <returns> Uma lista de ExpenseAttachmentDto </returns>
        public List<ExpenseAttachmentDto> GetExpenseAttachmentListDtoByExpense(Guid id)
        {
            // This returns every non-deleted attachment of one expense, unordered; an expense with
            // no attachments gives an empty list.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT ea.*
                FROM ExpenseAttachments ea
                WHERE ea.deletedAt IS NULL 
                    AND ea.idExpenses = '{id}' ";

            return GenericRepository.QueryCustom<ExpenseAttachmentDto>(query).ToList();
        }

        /// <summary>
        /// Obtem o TrackingRequestDto mais recente pelo id generico
        /// </summary>
        /// <returns> Um TrackingRequestDto </returns>
        public TrackingRequestDto GetTrackingRequestDtoByIdGeneral(Guid idGeneral)
        {
            // Sorting by createdAt descending makes FirstOrDefault below pick the newest request.
            // Every matching row is still fetched before the first one is taken.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT t.*
                FROM TrackingRequests AS t
                WHERE t.deletedAt IS NULL                 
                    AND t.idGeneral = '{idGeneral}'
                ORDER BY createdAt DESC ";

            // Returns null when no non-deleted request has this idGeneral.
            return GenericRepository.QueryCustom<TrackingRequestDto>(query).FirstOrDefault();
        }

        /// <summary>
        /// Obtem uma lista de EmployeeDataChangedDto
        /// </summary>
        /// <returns> Uma lista de EmployeeDataChangedDto </returns>
        public List<EmployeeDataChangedDto> GetEmployeeDataChangedListDto(bool approved, bool deleted, string order)
        {
            string strCondition = "";

            // deleted true does not select only deleted rows; it drops the deletedAt filter, so
            // deleted and non-deleted rows come back together.
            if (!deleted)
            {
                strCondition = "edc.deletedAt IS NULL AND";
            }

            // Only DESC, trimmed and in any letter case, gives descending order; anything else,
            // including null or a column name, becomes ASC, so only one of these two keywords ever
            // reaches the SQL. For example, " desc " gives DESC and "name" gives ASC.
            string strOrder = string.Equals(order?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

            // The approved flag is written as the quoted number from SharedUtils.BoolToInt and
            // compared against the approved column.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT edc.*
                FROM EmployeesDataChanged edc
                WHERE {strCondition} edc.approved = '{SharedUtils.BoolToInt(approved)}' 
                ORDER BY edc.createdAt {strOrder} ";

            return GenericRepository.QueryCustom<EmployeeDataChangedDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de MaterialRequestDto
        /// </summary>
        /// <returns> Uma lista de MaterialRequestDto </returns>
        public List<MaterialRequestDto> GetMaterialRequestListDtoByEmployees(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int option)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<MaterialRequestDto>();
            }

            // An empty idEmployeesList returns early, because "IN ()" is invalid SQL. Option 1, 2
            // and 3 map to status 0, 1 and 2, and other values apply no filter.
            string strOption = "";

            if (option == 1)
            {
                strOption = "AND mr.status = 0";
            }
            else if (option == 2)
            {
                strOption = "AND mr.status = 1";
            }
            else if (option == 3)
            {
                strOption = "AND mr.status = 2";
            }

            // The employee filter sits in the INNER JOIN condition, which has the same effect as
            // putting it in WHERE. BETWEEN on createdAt includes both ends, down to the second.
            string query = $@"SET DATEFORMAT ymd 
            SELECT mr.*
            FROM MaterialRequest mr
            INNER JOIN Employees e ON mr.idEmployees = e.idEmployees AND e.idEmployees in ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
            WHERE mr.deletedAt IS NULL AND mr.createdAt BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' {strOption}
            ORDER BY mr.createdAt ";

            return GenericRepository.QueryCustom<MaterialRequestDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de MaterialRequestFileDto
        /// </summary>
        /// <returns> Uma lista de MaterialRequestFileDto </returns>
        public List<MaterialRequestFileDto> GetMaterialRequestFileListDtoByMaterialRequest(Guid idMaterialRequest)
        {
            // This lists a request's non-deleted files sorted by fileName, giving callers a
            // stable, alphabetical order.
            string query = $@"SET DATEFORMAT ymd 
            SELECT mr.*
            FROM MaterialRequestFiles mr
            WHERE mr.deletedAt IS NULL AND mr.idMaterialRequest = '{idMaterialRequest}' 
            ORDER BY mr.fileName ";

            return GenericRepository.QueryCustom<MaterialRequestFileDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de MaterialRequestMessageDto
        /// </summary>
        /// <returns> Uma lista de MaterialRequestMessageDto </returns>
        public List<MaterialRequestMessageDto> GetMaterialRequestMessageListDtoByMaterialRequest(Guid idMaterialRequest)
        {
            // This lists the messages of one request oldest first, so the result reads as a
            // conversation in the order it was written.
            string query = $@"SET DATEFORMAT ymd 
            SELECT mr.*
            FROM MaterialRequestMessages mr
            WHERE mr.deletedAt IS NULL AND mr.idMaterialRequest = '{idMaterialRequest}' 
            ORDER BY mr.createdAt ";

            return GenericRepository.QueryCustom<MaterialRequestMessageDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de HourPackageResumeDto
        /// </summary>
        /// <returns> Uma lista de HourPackageResumeDto </returns>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoToApproveByEmployees(List<Guid> idEmployeesList, bool deleted)
        {
            // deleted true selects approved rows whose type is
            // AppIdentifiers.idTypeHoursPackageRealIgnore; false selects rows not yet approved.
            // This string is built before the guard below, but it is unused when the list is
            // empty.
            string strCondition = deleted ? $"AND hpr.approved = 'true' AND hpr.idTypeHourPackageReal = '{AppIdentifiers.idTypeHoursPackageRealIgnore}'" : "AND hpr.approved = 'false'";

            // An empty list returns early, because "IN ()" is invalid SQL.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<HourPackageResumeDto>();
            }
            // Every branch also requires justificationByEmployee to be true, and the results are
            // sorted by employee number, then by date.
            string query = $@"SET DATEFORMAT ymd 
            SELECT hpr.*
            FROM HoursPackageResume hpr
            INNER JOIN Employees e ON hpr.idEmployee = e.idEmployees AND e.idEmployees in ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
            WHERE hpr.deletedAt IS NULL AND hpr.justificationByEmployee = 'true' {strCondition}
            ORDER BY e.number, hpr.date ";

            return GenericRepository.QueryCustom<HourPackageResumeDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de AbsencesJustificationDto
        /// </summary>
        /// <returns> Uma lista de AbsencesJustificationDto </returns>
        public List<AbsencesJustificationDto> GetAbsencesJustificationListDtoByAbsence(Guid idAbsence)
        {
            // This returns the non-deleted justifications of one absence, sorted by
            // justificationName.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT a.*
                FROM AbsencesJustification a
                WHERE a.deletedAt IS NULL 
                    AND a.idAbsences = '{idAbsence}'
                ORDER BY a.justificationName";

            return GenericRepository.QueryCustom<AbsencesJustificationDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de ZoneGeofenceDto pela zona
        /// </summary>
        /// <returns> Uma lista de ZoneGeofenceDto  </returns>
        public List<ZoneGeofenceDto> GetZoneGeofenceListDtoByZone(Guid idZones)
        {
            // Sorting by idPolygons first keeps all rows of one polygon together, in creation
            // order within each polygon.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT z.*
                FROM ZonesGeofences z
                WHERE z.deletedAt IS NULL 
                    AND z.idZones = '{idZones}'
                ORDER BY z.idPolygons, z.createdAt";

            return GenericRepository.QueryCustom<ZoneGeofenceDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de ZoneTaskManagementDto pela zona
        /// </summary>
        /// <returns> Uma lista de ZoneTaskManagementDto  </returns>
        public List<ZoneTaskManagementDto> GetZoneTaskManagementListDtoByZone(Guid idZones)
        {
            // This has no ORDER BY, so the task-management rows of a zone come back in whatever
            // order the server chooses.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT z.*
                FROM ZonesTaskManagement z
                WHERE z.deletedAt IS NULL 
                    AND z.idZones = '{idZones}'";

            return GenericRepository.QueryCustom<ZoneTaskManagementDto>(query).ToList();
        }

        /// <summary>
        /// Obtem uma lista de AccessZoneDevices pelo AccessZone
        /// </summary>
        /// <returns> Uma lista de AccessZoneDevices </returns>
        public List<AccessZoneDeviceDto> GetAccessZoneDeviceListDtoByAccessZone(Guid idAccessZone)
        {
            // The join to Devices drops links whose device has been soft-deleted, even when the
            // link itself is still active. No date literal appears, so there is no SET DATEFORMAT.
            string query = $@"
                SELECT azd.*
                FROM AccessZonesDevices azd
                JOIN Devices d ON azd.idDevices = d.idDevices
                WHERE azd.deletedAt IS NULL AND d.deletedAt IS NULL 
                AND azd.[idAccessZones] = '{idAccessZone}'";

            return GenericRepository.QueryCustom<AccessZoneDeviceDto>(query).ToList();
        }
    }
}
