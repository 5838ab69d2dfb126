/*
 * Builds SQL Server queries for people-count, visitor, employee, locked-day and schedule reports,
 * runs each through GenericRepository, and returns the rows as DTOs or view models. Each method
 * stands alone: it composes one query string from fixed text and formatted arguments, then calls
 * QueryCustom to get a row list or QueryScalar to get a single value. Most queries exclude
 * soft-deleted rows by testing deletedAt IS NULL on the tables they join. Methods that take a list
 * of employee ids return an empty list without touching the database when that list is null or
 * empty. The only thing the methods share is the static GenericRepository they call.
 */
using DataLayer.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using track.domain;
using track.application.Dtos.Pages;
using track.application.ReportViewModel;
using track.domain.Entities;
using track.application.Dtos.Helpers;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        //-------------------------------------------------------------
        // Repositories
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        // Reports

        public List<ReportCountPeopleDto> GetReportCountPeopleByDayListDto(List<Guid> listIdDevices, DateTime startDate, DateTime endDate, int type)
        {
            // 1: entryValue, 2: exitValue, 3: entryValue + exitValue, default: entryValue
            string fieldValue;
            // The type argument chooses which column expression every hour bucket and the Total
            // sum. For example, type 3 sums "(c.entryValue + c.exitValue)", so a row with 5
            // entries and 3 exits adds 8 to its hour.
            switch (type)
            {
                case 1:
                    fieldValue = "c.entryValue";
                    break;
                case 2:
                    fieldValue = "c.exitValue";
                    break;
                case 3:
                    fieldValue = "(c.entryValue + c.exitValue)";
                    break;
                // Any value other than 1, 2 or 3 (such as 0 or 7) gives the same result as 1 and
                // counts entries only.
                default:
                    fieldValue = "c.entryValue";
                    break;
            }
            
            // Pivots the counts into one row per calendar date. H0 to H23 each sum the chosen
            // expression over rows whose registerDate hour matches, so a row at 14:35 with
            // entryValue 4 adds 4 to H14 and to Total. Only rows with typeRegister = 1, on
            // non-deleted devices in the list, and inside the inclusive BETWEEN range are counted.
            // Dates with no rows produce no output row. Style 23 renders the date as yyyy-mm-dd
            // text, so ORDER BY Date sorts the rows chronologically. SET DATEFORMAT ymd makes the
            // range literals parse as year, month, day.
            string sql = string.Concat(@"
        SET DATEFORMAT ymd;
        SELECT 
            CONVERT(varchar(10), CAST(c.registerDate AS DATE), 23) AS Date,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 0 THEN ", fieldValue, @" ELSE 0 END) AS H0,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 1 THEN ", fieldValue, @" ELSE 0 END) AS H1,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 2 THEN ", fieldValue, @" ELSE 0 END) AS H2,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 3 THEN ", fieldValue, @" ELSE 0 END) AS H3,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 4 THEN ", fieldValue, @" ELSE 0 END) AS H4,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 5 THEN ", fieldValue, @" ELSE 0 END) AS H5,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 6 THEN ", fieldValue, @" ELSE 0 END) AS H6,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 7 THEN ", fieldValue, @" ELSE 0 END) AS H7,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 8 THEN ", fieldValue, @" ELSE 0 END) AS H8,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 9 THEN ", fieldValue, @" ELSE 0 END) AS H9,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 10 THEN ", fieldValue, @" ELSE 0 END) AS H10,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 11 THEN ", fieldValue, @" ELSE 0 END) AS H11,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 12 THEN ", fieldValue, @" ELSE 0 END) AS H12,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 13 THEN ", fieldValue, @" ELSE 0 END) AS H13,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 14 THEN ", fieldValue, @" ELSE 0 END) AS H14,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 15 THEN ", fieldValue, @" ELSE 0 END) AS H15,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 16 THEN ", fieldValue, @" ELSE 0 END) AS H16,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 17 THEN ", fieldValue, @" ELSE 0 END) AS H17,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 18 THEN ", fieldValue, @" ELSE 0 END) AS H18,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 19 THEN ", fieldValue, @" ELSE 0 END) AS H19,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 20 THEN ", fieldValue, @" ELSE 0 END) AS H20,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 21 THEN ", fieldValue, @" ELSE 0 END) AS H21,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 22 THEN ", fieldValue, @" ELSE 0 END) AS H22,
            SUM(CASE WHEN DATEPART(HOUR, c.registerDate) = 23 THEN ", fieldValue, @" ELSE 0 END) AS H23,
            SUM(", fieldValue, @") AS Total
        FROM CountPeople c
        INNER JOIN Devices d ON c.idDevices = d.idDevices
        WHERE c.deletedAt IS NULL
          AND d.deletedAt IS NULL
          AND c.typeRegister = 1
          AND c.registerDate BETWEEN '", SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss"), @"' AND '", SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss"), @"'
          AND c.idDevices IN (", SharedUtils.ListGuidToStringSql(listIdDevices), @")
        GROUP BY CAST(c.registerDate AS DATE)
        ORDER BY Date;");

            // The column aliases (Date, H0 to H23, Total) define the shape of each row returned as
            // ReportCountPeopleDto.
            return GenericRepository.QueryCustom<ReportCountPeopleDto>(sql).ToList();
        }

        /// <summary>
        /// Finds open card requisitions for one card number, each paired with the visitor who holds
        /// it. A null cardNumber throws when Trim is called. Trimming and removing CR and LF
        /// characters lets input that carries line endings match the stored number.
        /// </summary>
        public List<ReturnCardDto> GetVisitorUnreturnedCard(string cardNumber)
        {
            // Clean the card number
            string cleanedCardNumber = cardNumber.Trim().Replace("\n", "").Replace("\r", "");

            // Only rows with returnDate IS NULL qualify, so ReturnDate in the result always falls
            // back to the 1900-01-01 value. ExpiringDate falls back to 1900-01-01 only when it is
            // missing. Joining Visitors drops requisitions whose visitor row is absent, but
            // deleted visitors are not filtered out.
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT 
                    v.idVisitors AS IdVisitor,
                    cReq.idVisitorCardRequisition AS IdVisitorCardRequisition,
                    v.number AS Number,
                    v.name AS Name,
                    v.company AS Company,
                    v.allowMasterAssociation AS AllowMasterAssociation,
                    v.master AS Master,
                    cReq.cardNumber AS CardNumber,
                    cReq.balance AS Balance,
                    cReq.requisitionDate AS RequisitionDate,
                    ISNULL(cReq.returnDate, '1900-01-01') AS ReturnDate,
                    ISNULL(cReq.expiringDate, '1900-01-01') AS ExpiringDate
                FROM VisitorCardRequisition cReq
                INNER JOIN Visitors v ON cReq.idVisitor = v.idVisitors
                WHERE cReq.deletedAt IS NULL
                  AND cReq.returnDate IS NULL
                  AND cReq.cardNumber = @cardNumber";
            // The card number is sent as the @cardNumber parameter instead of being written into
            // the SQL text.
            return GenericRepository.QueryCustom<ReturnCardDto>(sql, new { cardNumber = cleanedCardNumber }).ToList();
        }

        // Visitors 
        public List<VisitorInDeviceDto> GetVisitorInDeviceListDtoByVisitor(Guid idVisitor)
        {
            // The Guid is written into the text in its default hyphenated form inside quotes. The
            // result holds every non-deleted VisitorsInDevice row for that visitor, and is empty
            // when there are none.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM VisitorsInDevice
                WHERE deletedAt IS NULL
                    AND idVisitors = '{idVisitor}' ";
            return GenericRepository.QueryCustom<VisitorInDeviceDto>(sql).ToList();
        }

        //-------------------------------------------------------------
        // Visitors Queries

        /// <summary>
        /// Gets a visitor by their number
        /// </summary>
        /// <param name="number">Visitor number</param>
        /// <returns>List of visitor matching the number</returns>
        public List<VisitorDto> GetVisitorListDtoByNumber(int number)
        {
            // Returns a list rather than a single visitor: the list is empty when no non-deleted
            // visitor has the number, and holds several rows if the number is duplicated.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Visitors
                WHERE deletedAt IS NULL
                    AND number = '{number}' ";
            return GenericRepository.QueryCustom<VisitorDto>(sql).ToList();
        }

        /// <summary>
        /// Gets the Guid of the next visitor in order
        /// </summary>
        /// <param name="currentNumber">The current visitor number</param>
        /// <returns>Guid of the next visitor, or null if none exists</returns>
        public Guid? GetNextVisitorId(int currentNumber)
        {
            // Picks the id of the non-deleted visitor with the smallest number above
            // currentNumber. With numbers 8, 12 and 15 and currentNumber 10, the result is the id
            // for 12. The null result when nothing is larger relies on QueryScalar returning null
            // for no row.
            string sql = $@"
                SELECT TOP 1 idVisitors
                FROM Visitors
                WHERE deletedAt IS NULL AND number > {currentNumber}
                ORDER BY number ASC;";

            return GenericRepository.QueryScalar<Guid?>(sql);
        }

        /// <summary>
        /// Gets the Guid of the previous visitor in order
        /// </summary>
        /// <param name="currentNumber">The current visitor number</param>
        /// <returns>Guid of the previous visitor, or null if none exists</returns>
        public Guid? GetPreviousVisitorId(int currentNumber)
        {
            // Mirror of the next-visitor query: it takes the largest number below currentNumber,
            // so with 8, 12 and 15 and currentNumber 10 the result is the id for 8.
            string sql = $@"
                SELECT TOP 1 idVisitors
                FROM Visitors
                WHERE deletedAt IS NULL AND number < {currentNumber}
                ORDER BY number DESC;";

            return GenericRepository.QueryScalar<Guid?>(sql);
        }

        public List<EmployeeSalaryReportViewModel> GetEmployeeSalaryReportViewModelList(List<Guid> idEmployeesList, DateTime date)
        {
            // The guard avoids building an empty IN () list, which SQL Server rejects as a syntax
            // error.
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<EmployeeSalaryReportViewModel>();
            // Sums every salary row whose date falls in the same calendar year and month as date,
            // one row per employee. Date is the literal yyyy-MM text of the argument and is the
            // same on every row. Because of the inner joins, employees with no salary rows that
            // month, or with no matching department, are left out.
            var sql = $@"
            SET DATEFORMAT ymd;
            SELECT e.idEmployees, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, d.name AS depName, SUM(es.value) AS total, '{date:yyyy-MM}' AS Date
            FROM EmployeesSalary es
            INNER JOIN Employees e ON es.idEmployees = e.idEmployees
            INNER JOIN Department d ON e.idDepartment = d.idDepartment
            WHERE es.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL 
                AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)}) 
                AND YEAR(es.date) = {date.Year} AND MONTH(es.date) = {date.Month}
            GROUP BY e.idEmployees, e.number, e.name, e.idDepartment, d.name, e.rhEmployeeNumber
            ORDER BY e.number;";
            return GenericRepository.QueryCustom<EmployeeSalaryReportViewModel>(sql).ToList();
        }

        public List<EmployeesContractsReportViewModel> GetEmployeesContractsReportViewModelList(List<Guid> idEmployeesList, DateTime date)
        {
            // Same empty-list guard as the other id-list reports.
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<EmployeesContractsReportViewModel>();
            // Lists contracts whose endDate falls between the current time and date, that is,
            // contracts that expire before the given date. If date is earlier than now, BETWEEN
            // matches nothing and the list is empty. Each contract is its own row, so an employee
            // with two expiring contracts appears twice, ordered by employee number and then end
            // date.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT ec.idEmployee, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, d.name AS Department, ec.endDate, c.name AS ContractName
                FROM EmployeeContract ec
                INNER JOIN Contracts c ON ec.idContract = c.idContract
                INNER JOIN Employees e ON ec.idEmployee = e.idEmployees
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL 
                    AND e.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @") 
                    AND ec.endDate BETWEEN '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' AND '" + SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss") + @"'
                ORDER BY e.number, ec.endDate;";
            return GenericRepository.QueryCustom<EmployeesContractsReportViewModel>(sql).ToList();
        }

        public List<EmployeesCustomExportReportViewModel> GetEmployeesCustomExport(List<Guid> idEmployeesList)
        {
            // Same empty-list guard as the other id-list reports.
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<EmployeesCustomExportReportViewModel>();
            // Builds one export row per employee. Gender 0 maps to the first label and every other
            // value to the second. Marital status codes 0 to 5 map to labels and any other code
            // gives an empty string. Each correlated subquery takes the newest record: Vacations
            // is total - used + older from the latest year (22, 10 and 3 give 15). HoursPackage is
            // the balance of the latest year and month, Category the latest career function, and
            // Salary the value with the latest date. Training sums minutes as hours padded to four
            // digits plus minutes, so 125 minutes gives 0002:05, and 0 when there is no training.
            // An empty ContractDate fallback converts to 1900-01-01 in SQL Server. Because every
            // lookup is an inner join, an employee missing any of them, or linked to a deleted
            // one, is left out of the export.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name,
                       CASE WHEN e.gender = 0 THEN 'Masculino' ELSE 'Feminino' END AS Gender,
                       CASE WHEN e.maritalStatus = 0 THEN 'Solteiro' WHEN e.maritalStatus = 1 THEN 'Casado' WHEN e.maritalStatus = 2 THEN 'Divorciado' WHEN e.maritalStatus = 3 THEN 'Viúvo' WHEN e.maritalStatus = 4 THEN 'União de fato' WHEN e.maritalStatus = 5 THEN 'Separado' ELSE '' END AS MaritalStatus,
                       e.dateBirth AS DateBirth, e.joinDate AS JoinDate, e.rhEmployeeNumber AS RhEmployeeNumber,
                       d.name AS Department, e.identityTicket AS IdentityTicket, e.identityTicketDate AS IdentityTicketDate,
                       e.fiscalNumber AS FiscalNumber, e.socialSecurity AS SocialSecurity,
                       acaDegree.name AS AcademicDegreeName, nat.name AS NationalityName,
                       e.address AS Address, e.postalCode AS PostalCode, city1.name AS CityName,
                       e.companyMobilePhone AS CompanyMobilePhone, e.companyEmail AS CompanyEmail,
                       ISNULL((SELECT TOP(1)(total - used + older) FROM VacationsResume vr WHERE vr.deletedAt IS NULL AND vr.idEmployee = e.idEmployees ORDER BY vr.year DESC), 0) AS Vacations,
                       ISNULL((SELECT TOP(1)balance FROM HoursPackage hp WHERE hp.deletedAt IS NULL AND hp.idEmployee = e.idEmployees ORDER BY hp.year DESC, hp.month DESC), 0) AS HoursPackage,
                       ISNULL((SELECT RIGHT('0000' + CAST((SUM(t.numberOfHours) / 60) AS VARCHAR(8)), 4) + ':' + RIGHT('00' + CAST((SUM(t.numberOfHours) % 60) AS VARCHAR(2)), 2) FROM Training t WHERE t.deletedAt IS NULL AND t.idEmployee = e.idEmployees GROUP BY t.idEmployee), 0) AS Training,
                       ISNULL((SELECT TOP(1)c.name FROM EmployeeContract ec INNER JOIN Contracts c ON ec.idContract = c.idContract WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = e.idEmployees ORDER BY ec.startDate DESC), '') AS ContractName,
                       ISNULL((SELECT TOP(1)ec.startDate FROM EmployeeContract ec WHERE ec.deletedAt IS NULL AND ec.idEmployee = e.idEmployees ORDER BY ec.startDate DESC), '') AS ContractDate,
                       ISNULL((SELECT TOP(1)c.name FROM EmployeeCareerFunction ec INNER JOIN CareerFunction c ON ec.idCareerFunction = c.idCareerFunction WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployee = e.idEmployees ORDER BY ec.startDate DESC), '') AS Category,
                       ISNULL((SELECT TOP(1)es.value FROM EmployeesSalary es WHERE es.deletedAt IS NULL AND es.idEmployees = e.idEmployees ORDER BY es.date DESC), 0) AS Salary,
                       e.exitDate AS ExitDate
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                INNER JOIN [Profile] p ON e.idProfile = p.idProfile
                INNER JOIN City c ON e.identityTicketCity = c.idCity
                INNER JOIN Country country ON e.passportCountry = country.idCountry
                INNER JOIN Nationality nat ON e.nationality = nat.idNationality
                INNER JOIN City city1 ON e.city = city1.idCity
                INNER JOIN Country country1 ON e.country = country1.idCountry
                INNER JOIN AcademicDegree acaDegree ON e.idAcademicDegree = acaDegree.idAcademicDegree
                WHERE e.deletedAt IS NULL AND d.deletedAt IS NULL AND p.deletedAt IS NULL
                      AND c.deletedAt IS NULL AND country.deletedAt IS NULL AND nat.deletedAt IS NULL
                      AND city1.deletedAt IS NULL AND country1.deletedAt IS NULL AND acaDegree.deletedAt IS NULL
                      AND e.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @")
                ORDER BY e.number;";
            return GenericRepository.QueryCustom<EmployeesCustomExportReportViewModel>(sql).ToList();
        }

        public List<EmployeesDataChangedHistoricReportViewModel> GetEmployeesDataChanged(bool approved, bool deleted, string order)
        {
            // With deleted true the soft-delete test on change records is dropped, so deleted
            // changes are included. The trailing AND in the other branch is what joins the
            // fragment to the conditions that follow it.
            var filterEmployeesDataChanged = deleted ? "" : "edc.deletedAt IS NULL AND";
            // Only "DESC", trimmed and in any letter case, produces descending order. Any other
            // value, null included, produces ASC, so only one of these two keywords ever reaches
            // the SQL.
            var sortOrder = string.Equals(order?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // Date shows updatedAt, or createdAt when updatedAt is null, but rows are ordered by
            // createdAt. UserName uses the user's name and falls back to username when the name is
            // null or empty. The approved flag is compared as the integer from
            // SharedUtils.BoolToInt.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT edc.idEmployeesDataChanged AS IdEmployeesDataChanged, e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS Department, edc.name AS NameField, edc.value AS Value, edc.oldValue AS OldValue, edc.approved AS Approved, ISNULL(edc.updatedAt, edc.createdAt) AS Date, ISNULL(NULLIF(u.name, ''), u.username) AS UserName
                FROM EmployeesDataChanged edc
                INNER JOIN Employees e ON e.idEmployees = edc.idEmployees
                INNER JOIN Department d ON d.idDepartment = e.idDepartment
                INNER JOIN Users u ON u.idUsers = edc.idUsers
                WHERE {filterEmployeesDataChanged}
                      e.deletedAt IS NULL AND d.deletedAt IS NULL AND u.deletedAt IS NULL
                      AND edc.approved = {SharedUtils.BoolToInt(approved)}
                ORDER BY edc.createdAt {sortOrder};";
            return GenericRepository.QueryCustom<EmployeesDataChangedHistoricReportViewModel>(sql).ToList();
        }

        public List<EmployeesSuperiorReportViewModel> GetEmployeesSuperiorReportViewModelList(List<Guid> idEmployeesList, bool hasSuperior)
        {
            // Same empty-list guard as the other id-list reports.
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<EmployeesSuperiorReportViewModel>();
            // hasSuperior switches both the columns and the joins. When true, each active
            // EmployeeSuperior link gives a row, so an employee with two superiors appears twice,
            // with the superior's number and name. When false, only employees with no active link
            // are returned, and NumberSup is '0' and NameSup is empty. In both cases only enabled
            // employees with typeOfApproval 0, 3 or 4 are kept.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT e1.idEmployees AS IdEmployee, e1.number AS Number, e1.name AS Name, d.name AS Department, e1.rhEmployeeNumber AS RhEmployeeNumber, " + (hasSuperior ? "e2.number" : "'0'") + @" AS NumberSup, " + (hasSuperior ? "e2.name" : "''") + @" AS NameSup
                FROM Employees e1
                INNER JOIN Department d ON e1.idDepartment = d.idDepartment
                " + (hasSuperior ? @"INNER JOIN EmployeeSuperior es ON e1.idEmployees = es.idEmployees INNER JOIN Employees e2 ON e2.idEmployees = es.idEmployeesSuperior" : "") + @"
                WHERE e1.enable = 'True' AND (e1.typeOfApproval = 0 OR e1.typeOfApproval = 3 OR e1.typeOfApproval = 4) 
                    " + (hasSuperior ? "AND es.deletedAt IS NULL" : "AND e1.idEmployees NOT IN (SELECT es.idEmployees FROM EmployeeSuperior es WHERE es.deletedAt IS NULL)") + @" 
                    AND e1.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @")
                ORDER BY e1.number;";
            return GenericRepository.QueryCustom<EmployeesSuperiorReportViewModel>(sql).ToList();
        }

        public List<EmployeesSubordinateReportViewModel> GetEmployeesSubordinateReportViewModelList(List<Guid> idEmployeesList)
        {
            // Same empty-list guard as the other id-list reports.
            if (idEmployeesList == null || !idEmployeesList.Any()) return new List<EmployeesSubordinateReportViewModel>();
            // This is the inverse of the superior report. The id list filters the superiors (e2),
            // and each active link produces a row for one subordinate (e1). The superior must be
            // enabled and have typeOfApproval 0, 3 or 4, and rows are ordered by the superior's
            // number.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT e1.idEmployees AS IdEmployee, e1.number AS Number, e1.name AS Name, d.name AS Department, e1.rhEmployeeNumber AS RhEmployeeNumber, e2.number AS NumberSup, e2.name AS NameSup
                FROM Employees e1
                INNER JOIN Department d ON e1.idDepartment = d.idDepartment
                INNER JOIN EmployeeSuperior es ON e1.idEmployees = es.idEmployees
                INNER JOIN Employees e2 ON e2.idEmployees = es.idEmployeesSuperior
                WHERE e2.enable = 'True' AND (e2.typeOfApproval = 0 OR e2.typeOfApproval = 3 OR e2.typeOfApproval = 4) 
                AND es.deletedAt IS NULL
                AND e2.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @")
                ORDER BY e2.number;";
            return GenericRepository.QueryCustom<EmployeesSubordinateReportViewModel>(sql).ToList();
        }

        public List<RegisterEmployeesReportViewModel> GetRegisterEmployeesReport(List<Guid> idEmployeesList)
        {
            // Same empty-list guard as the other id-list reports.
            if (idEmployeesList == null || idEmployeesList.Count == 0) return new List<RegisterEmployeesReportViewModel>();
            // Each flag is 1 when the employee has that credential enrolled. Password is 1 for a
            // non-empty password. The other flags are 1 when at least one non-deleted row exists
            // in the matching table, regardless of how many rows there are. Only enabled,
            // non-deleted employees are listed.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS NameDepartment, e.rhEmployeeNumber AS RhEmployeeNumber,
                       CASE WHEN e.password IS NOT NULL AND e.password <> '' THEN 1 ELSE 0 END AS Password,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesRfidCards r WHERE r.idEmployees = e.idEmployees AND r.deletedAt IS NULL) THEN 1 ELSE 0 END AS Card,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesFingerPrint f WHERE f.idEmployees = e.idEmployees AND f.deletedAt IS NULL) THEN 1 ELSE 0 END AS FingerPrint,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesFace fa WHERE fa.idEmployees = e.idEmployees AND fa.deletedAt IS NULL) THEN 1 ELSE 0 END AS Face,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesFaceVisibleLight fv WHERE fv.idEmployees = e.idEmployees AND fv.deletedAt IS NULL) THEN 1 ELSE 0 END AS FaceVisibleLight,
                       CASE WHEN EXISTS (SELECT 1 FROM EmployeesBioPhoto b WHERE b.idEmployees = e.idEmployees AND b.deletedAt IS NULL) THEN 1 ELSE 0 END AS BioPhoto,
                       CASE WHEN EXISTS (SELECT 1 FROM Palm p WHERE p.idEmployees = e.idEmployees AND p.deletedAt IS NULL) THEN 1 ELSE 0 END AS Palm
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL 
                      AND e.enable = 'True'
                      AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.number;";
            return GenericRepository.QueryCustom<RegisterEmployeesReportViewModel>(sql).ToList();
        }

        public List<TrainingReportViewModel> GetTrainingAccumulatedByYear(List<Guid> idEmployeesList, int year)
        {
            // Same empty-list guard as the other id-list reports.
            if (idEmployeesList == null || idEmployeesList.Count == 0) return new List<TrainingReportViewModel>();
            // Adds up the training minutes in the given calendar year and formats them as
            // hours:minutes, with at least two hour digits. For example, 65 minutes gives 01:05
            // and 605 minutes gives 10:05. The comma-separated FROM with join conditions in WHERE
            // acts as inner joins, so employees with no training that year get no row.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS IdEmployee, e.number AS Number, e.name AS Name, d.name AS DepName, e.rhEmployeeNumber AS RhEmployeeNumber,
                       CASE WHEN SUM(t.numberOfHours) / 60 < 10 THEN '0' ELSE '' END + CAST(SUM(t.numberOfHours) / 60 AS VARCHAR(10)) + ':' + RIGHT('0' + CAST(SUM(t.numberOfHours) % 60 AS VARCHAR(2)), 2) AS TotalStr
                FROM Training t, Employees e, Department d
                WHERE t.deletedAt IS NULL AND e.deletedAt IS NULL AND d.deletedAt IS NULL
                      AND t.idEmployee = e.idEmployees AND e.idDepartment = d.idDepartment
                      AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)}) 
                      AND YEAR(t.dateTraining) = {year}
                GROUP BY e.idEmployees, e.number, e.name, e.idDepartment, d.name, e.rhEmployeeNumber
                ORDER BY e.number;";
            return GenericRepository.QueryCustom<TrainingReportViewModel>(sql).ToList();
        }

        public bool CheckIfDayIsLocked(Guid idEmployees, DateTime date)
        {
            // Reads the closed flag of the WorkResume row that falls between the start of date's
            // day and SharedUtils.GetEndDay of that day.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT closed 
                FROM WorkResume 
                WHERE deletedAt IS NULL 
                AND idEmployee = '{idEmployees}' 
                AND date BETWEEN '{SharedUtils.DateTimeToString(date.Date, "yyyy-MM-dd HH:mm:ss")}' 
                AND '{SharedUtils.DateTimeToString(SharedUtils.GetEndDay(date.Date), "yyyy-MM-dd HH:mm:ss")}'";
            // A null result from QueryScalar, or a null closed value, becomes false, so the day
            // counts as locked only when the flag is true.
            return GenericRepository.QueryScalar<bool?>(sql) ?? false;
        }

        public bool CheckIfDayIsLockedToEmployees(Guid idEmployees, DateTime date)
        {
            // Same day-range lookup as CheckIfDayIsLocked, but it reads closedToEmployees instead
            // of closed.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT closedToEmployees 
                FROM WorkResume 
                WHERE deletedAt IS NULL 
                AND idEmployee = '{idEmployees}' 
                AND date BETWEEN '{SharedUtils.DateTimeToString(date.Date, "yyyy-MM-dd HH:mm:ss")}' 
                AND '{SharedUtils.DateTimeToString(SharedUtils.GetEndDay(date.Date), "yyyy-MM-dd HH:mm:ss")}'";
            // A null result becomes false here as well.
            return GenericRepository.QueryScalar<bool?>(sql) ?? false;
        }
        public List<EmployeeDto> GetEmployeesBySectorAvailable(List<Guid> listDepartments, Guid idEmployees)
        {
            // Builds the optional filters. A null or empty department list adds no department
            // filter, and Guid.Empty for idEmployees adds no single-employee filter.
            string sectorClause = string.Empty;
            if (listDepartments != null && listDepartments.Count > 0)
                sectorClause += $" AND idDepartment IN ({SharedUtils.ListGuidToStringSql(listDepartments)})";
            if (idEmployees != Guid.Empty)
                sectorClause += $" AND idEmployees = '{idEmployees}'";

            // Keeps non-deleted, enabled employees with typeOfApproval 0, 3 or 4 and excludes
            // AppIdentifiers.idEmployee. It also drops anyone who has a non-deleted
            // TaskManagementEmployeesOrMachinesMovements row with done = 0. The optional filters
            // are appended last and the result is ordered by number.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Employees e
                WHERE 
                    deletedAt IS NULL
                    AND idEmployees <> '{AppIdentifiers.idEmployee}'
                    AND enable = 'True'
                    AND typeOfApproval IN (0, 3, 4)
                    AND idEmployees NOT IN (
                        SELECT idEmployees 
                        FROM TaskManagementEmployeesOrMachinesMovements t 
                        WHERE t.deletedAt IS NULL 
                        AND t.idEmployees = e.idEmployees 
                        AND t.done = 0
                    )
                    {sectorClause}
                ORDER BY number";
            return GenericRepository.QueryCustom<EmployeeDto>(sql).ToList();
        }

        public List<ScaleServiceScheduleDto> GetScaleServiceScheduleListDtoByScaleService(Guid IdScalesServices)
        {
            // Returns the non-deleted schedule rows for the scale service. This table's key column
            // is id_ScalesServices.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM ScalesServicesSchedules
                WHERE deletedAt IS NULL AND id_ScalesServices = '{IdScalesServices}'";
            return GenericRepository.QueryCustom<ScaleServiceScheduleDto>(sql).ToList();
        }

        public List<ScaleServiceRuleDto> GetScaleServiceRuleListDtoByScaleService(Guid IdScalesServices)
        {
            // Returns the non-deleted rule rows for the scale service. This table's key column is
            // idScalesServices, without the underscore used by the schedules table.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM ScalesServicesRules
                WHERE deletedAt IS NULL AND idScalesServices = '{IdScalesServices}'";
            return GenericRepository.QueryCustom<ScaleServiceRuleDto>(sql).ToList();
        }
    }
}
