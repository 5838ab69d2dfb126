/*
 * Reads, from SQL Server, the records linked to employees, visitors, cloud services, countries or
 * card numbers, and maps each result row onto a DTO. Almost every method takes a list of employee
 * ids, returns an empty list at once when that list is null or empty, and otherwise builds an IN
 * clause with SharedUtils.ListGuidToStringSql. Each query starts with SET DATEFORMAT ymd, skips
 * soft-deleted rows (deletedAt IS NULL), often on a joined parent table too, and sorts so that
 * rows for one employee come out together. The SQL text is run through
 * GenericRepository.QueryCustom, and the rows are copied into a new List before they are returned.
 * The methods share no state and need no order of calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using static Dapper.SqlMapper;

namespace DataLayer
{
    /// <summary>
    /// Obtiene dtos de entidades
    /// </summary>
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Obtiene lista de dtos de EmployeeAutomaticInOutDto por los ids de empleados
        /// @param idEmployeesList
        /// </summary>
        /// <param name="idEmployeesList"></param>
        /// <returns></returns>
        public List<EmployeeAutomaticInOutDto> GetEmployeeAutomaticInOutListDtoToProcess(List<Guid> idEmployeesList)
        {
            // Only null short-circuits here. An empty list does not; it falls through to the next
            // step and drops the employee filter.
            if (idEmployeesList == null)
            {
                return new List<EmployeeAutomaticInOutDto>();
            }

            // An empty list leaves this clause blank, so the query covers every enabled employee
            // that matches the other conditions. A non-empty list limits it to those ids.
            string sqlAdditional = idEmployeesList.Count == 0 ? string.Empty : $"AND eaio.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})";

            // The lastRun cutoff is today's midnight minus one second, which is 23:59:59 of the
            // previous day. Rows whose lastRun falls on today are therefore left out, and so are
            // rows that have already run up to their own endDate. SET DATEFORMAT ymd makes the
            // server read this yyyy-MM-dd literal as year-month-day. Sorting by employee and then
            // by time puts each employee's entries together in time order.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT eaio.*
                FROM EmployeesAutomaticInsOuts eaio
                JOIN Employees e ON e.idEmployees = eaio.idEmployee
                WHERE eaio.deletedAt IS NULL
                    AND eaio.active = 1 
                    AND eaio.lastRun < endDate
                    AND eaio.lastRun < '{SharedUtils.DateTimeToString(DateTime.Now.Date.AddSeconds(-1), "yyyy-MM-dd HH:mm:ss")}'
                    AND e.enable = 1 AND e.typeOfApproval IN (0, 3, 4)
                    {sqlAdditional}
                ORDER BY eaio.idEmployee, eaio.time ";

            // ToList runs the query and materialises the rows, so the caller gets a complete list
            // rather than a lazy sequence.
            return GenericRepository.QueryCustom<EmployeeAutomaticInOutDto>(sql).ToList();
        }

        /// <summary>
        /// Unlike the ToProcess method above, an empty list returns nothing here instead of
        /// matching all employees. Rows are grouped per employee and sorted by description and then
        /// code.
        /// </summary>
        public List<EmployeeTypeExtraHourDto> GetEmployeeTypeExtraHourListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeTypeExtraHourDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT etee.*
                FROM EmployeesTypeExtraHours etee
                WHERE etee.deletedAt IS NULL AND etee.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY etee.idEmployees, etee.description, etee.code ";

            return GenericRepository.QueryCustom<EmployeeTypeExtraHourDto>(sql).ToList();
        }

        /// <summary>
        /// This method has no guard. The Guid is written into the SQL in its default text form, and
        /// every non-deleted row for that country is returned, sorted by code.
        /// </summary>
        public List<TypeExtraHourByCountryDto> GetTypeExtraHourByCountryListDto(Guid idCountry)
        {

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT t.*
                FROM TypeExtraHoursByCountry t
                WHERE t.deletedAt IS NULL AND t.idCountry = '{idCountry}'
                ORDER BY t.code ";

            return GenericRepository.QueryCustom<TypeExtraHourByCountryDto>(sql).ToList();
        }

        /// <summary>
        /// The inner join with City drops any work-city row whose city is soft-deleted or has no
        /// City row. Only the EmployeeWorkCity columns are returned, sorted by start date within
        /// each employee.
        /// </summary>
        public List<EmployeeWorkCityDto> GetEmployeeWorkCityListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeWorkCityDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM EmployeeWorkCity e
                JOIN City c ON c.idCity = e.idCity
                WHERE e.deletedAt IS NULL AND c.deletedAt IS NULL 
                AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.idEmployees, e.startDate ";

            return GenericRepository.QueryCustom<EmployeeWorkCityDto>(sql).ToList();
        }

        /// <summary>
        /// The join is on the subordinate's id (es.idEmployees), so a soft-deleted employee yields
        /// no rows. Within one employee the rows come in ascending level order.
        /// </summary>
        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeSuperiorDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT es.*
                FROM EmployeeSuperior es
                JOIN Employees e ON e.idEmployees = es.idEmployees
                WHERE es.deletedAt IS NULL AND e.deletedAt IS NULL 
                AND es.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY es.idEmployees, es.level ";

            return GenericRepository.QueryCustom<EmployeeSuperiorDto>(sql).ToList();
        }

        /// <summary>
        /// Rows are sorted by idEmployee and then year, so each employee's yearly summaries arrive
        /// oldest year first.
        /// </summary>
        public List<VacationResumeDto> GetVacationResumeListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<VacationResumeDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM VacationsResume 
                WHERE deletedAt IS NULL 
                AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY idEmployee, year ";

            return GenericRepository.QueryCustom<VacationResumeDto>(sql).ToList();
        }

        /// <summary>
        /// Each employee's rows are sorted by startDate.
        /// </summary>
        public List<EmployeeNotAllowVacationDto> GetEmployeeNotAllowVacationListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeNotAllowVacationDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeesNotAllowVacations 
                WHERE deletedAt IS NULL 
                AND idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY idEmployees, startDate ";

            return GenericRepository.QueryCustom<EmployeeNotAllowVacationDto>(sql).ToList();
        }

        /// <summary>
        /// The join with Profile drops assignments to soft-deleted profiles. Within one employee
        /// the rows are sorted by dataInit.
        /// </summary>
        public List<EmployeeProfileDto> GetEmployeeProfileListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeProfileDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT ep.*
                FROM EmployeeProfile ep 
                JOIN Profile p ON p.idProfile = ep.idProfile
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL
                AND ep.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY ep.idEmployee, ep.dataInit ";

            return GenericRepository.QueryCustom<EmployeeProfileDto>(sql).ToList();
        }

        /// <summary>
        /// Assignments whose ScalesServices row is soft-deleted or missing are dropped by the inner
        /// join. The rest are sorted by startDate per employee.
        /// </summary>
        public List<EmployeeScaleServiceDto> GetEmployeeScaleServiceListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeScaleServiceDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT es.*
                FROM EmployeesScalesServices es
                JOIN ScalesServices s ON s.id_ScalesServices = es.id_ScalesServices
                WHERE es.deletedAt IS NULL AND s.deletedAt IS NULL 
                AND es.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY es.idEmployees, es.startDate ";

            return GenericRepository.QueryCustom<EmployeeScaleServiceDto>(sql).ToList();
        }

        /// <summary>
        /// Year and month are sorted descending, so the first row for each employee is its most
        /// recent adjustment.
        /// </summary>
        public List<HourPackageManualAdjustmentDto> GetHourPackageManualAdjustmentListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<HourPackageManualAdjustmentDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM HoursPackageManualAdjustments 
                WHERE deletedAt IS NULL 
                AND idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY idEmployees, year DESC, month DESC ";

            return GenericRepository.QueryCustom<HourPackageManualAdjustmentDto>(sql).ToList();
        }

        /// <summary>
        /// Get EmployeeAutomaticInOutDto list for the given employees, 
        /// ordered by employee and begin date
        /// </summary>
        /// <param name="idEmployeesList"></param>
        /// <returns></returns>
        public List<EmployeeAutomaticInOutDto> GetEmployeeAutomaticInOutListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeAutomaticInOutDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeesAutomaticInsOuts 
                WHERE deletedAt IS NULL 
                AND idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY idEmployee, beginDate ";

            return GenericRepository.QueryCustom<EmployeeAutomaticInOutDto>(sql).ToList();
        }

        /// <summary>
        /// There is no ORDER BY, so the row order is whatever the server returns.
        /// </summary>
        public List<CloudServiceEmployeeDto> GetCloudServiceEmployeeListDtoByCloudService(Guid idCloudService)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM CloudServiceEmployees
                WHERE deletedAt IS NULL 
                AND idCloudService = '{idCloudService}' ";

            return GenericRepository.QueryCustom<CloudServiceEmployeeDto>(sql).ToList();
        }

        /// <summary>
        /// This returns the Zones rows themselves, not the link rows, for one employee, sorted by
        /// zone name. Both the link and the zone must be non-deleted.
        /// </summary>
        public List<ZoneDto> GetZoneListDtoByEmployee(Guid idEmployees)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT z.*
                FROM EmployeesZones ez
                JOIN Zones z ON z.idZones = ez.idZones
                WHERE ez.deletedAt IS NULL AND z.deletedAt IS NULL 
                AND ez.idEmployees = '{idEmployees}'
                ORDER BY z.name ";

            return GenericRepository.QueryCustom<ZoneDto>(sql).ToList();
        }

        /// <summary>
        /// This returns the link rows (et.*) but sorts them by the joined zone's name. Links to
        /// soft-deleted zones are excluded.
        /// </summary>
        public List<EmployeeZoneDto> GetEmployeeZoneListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeZoneDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesZones et
                JOIN Zones t ON t.idZones = et.idZones
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            return GenericRepository.QueryCustom<EmployeeZoneDto>(sql).ToList();
        }

        /// <summary>
        /// The columns come from the link table, and within each employee the rows are sorted by
        /// the task's name from the joined TaskManagement row.
        /// </summary>
        public List<EmployeeTaskManagementDto> GetEmployeeTaskManagementListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeTaskManagementDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesTaskManagement et
                JOIN TaskManagement t ON t.idTaskManagement = et.idTaskManagement
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            return GenericRepository.QueryCustom<EmployeeTaskManagementDto>(sql).ToList();
        }

        /// <summary>
        /// The document type joins on its id column, and within each employee the rows are sorted
        /// by the type's name.
        /// </summary>
        public List<EmployeeDocumentTypeDto> GetEmployeeDocumentTypeListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeDocumentTypeDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesDocumentsType et
                JOIN DocumentsType t ON t.id = et.idDocumentsType
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            return GenericRepository.QueryCustom<EmployeeDocumentTypeDto>(sql).ToList();
        }

        /// <summary>
        /// Salary rows whose SalaryType is soft-deleted are excluded, and the rest are sorted by
        /// the salary type's name per employee.
        /// </summary>
        public List<EmployeeSalaryDto> GetEmployeeSalaryListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeSalaryDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeesSalary et
                JOIN SalaryType t ON t.idSalaryType = et.idSalaryType
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, t.name ";

            return GenericRepository.QueryCustom<EmployeeSalaryDto>(sql).ToList();
        }

        /// <summary>
        /// The allDocuments flag decides whether the document-type filter is applied. The
        /// idEmployee parameter is used only in that filter and is separate from idEmployeesList.
        /// </summary>
        public List<DocumentDto> GetDocumentListDto(List<Guid> idEmployeesList, bool allDocuments, Guid idEmployee)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<DocumentDto>();
            }

            // When allDocuments is false, a document is kept only if its type is one assigned to
            // idEmployee in EmployeesDocumentsType, or if its type is Guid.Empty. For example,
            // with idEmployeesList = [A, B] and idEmployee = C, the documents of A and B are
            // limited to the types C holds. When allDocuments is true, the clause is blank.
            string sqlAdditional = allDocuments ? string.Empty : $"AND (et.idDocumentsType in (SELECT idDocumentsType FROM EmployeesDocumentsType WHERE deletedAt IS NULL AND idEmployees = '{idEmployee}') OR et.idDocumentsType = '{Guid.Empty}')";

            // Results are grouped by employee and sorted by expirationDate, so the document that
            // expires soonest comes first.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM Documents et
                WHERE et.deletedAt IS NULL 
                AND et.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                {sqlAdditional}
                ORDER BY et.idEmployee, et.expirationDate ";

            return GenericRepository.QueryCustom<DocumentDto>(sql).ToList();
        }

        /// <summary>
        /// The join drops exam results whose AptitudeExams row is deleted. Rows are sorted per
        /// employee by exameDate.
        /// </summary>
        public List<AptitudeExamEmployeeDto> GetAptitudeExamEmployeeListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<AptitudeExamEmployeeDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM AptitudeExamsEmployee et
                JOIN AptitudeExams t ON t.idAptitudeExams = et.idAptitudeExam
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployee, et.exameDate ";

            return GenericRepository.QueryCustom<AptitudeExamEmployeeDto>(sql).ToList();
        }

        /// <summary>
        /// Career-function rows are sorted per employee by startDate. Those whose CareerFunction is
        /// deleted are dropped.
        /// </summary>
        public List<EmployeeCareerFunctionDto> GetEmployeeCareerFunctionListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeCareerFunctionDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeeCareerFunction et
                JOIN CareerFunction t ON t.idCareerFunction = et.idCareerFunction
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployee, et.startDate ";

            return GenericRepository.QueryCustom<EmployeeCareerFunctionDto>(sql).ToList();
        }

        /// <summary>
        /// Within an employee the rows are sorted by dateEnd, and those linked to a deleted
        /// OperationalRequirements row are dropped.
        /// </summary>
        public List<EmployeeOperationalSkillDto> GetEmployeeOperationalSkillListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeOperationalSkillDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeeOperationalSkill et
                JOIN OperationalRequirements t ON t.idOperationalRequirements = et.idOperationalRequirements
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployees, et.dateEnd ";

            return GenericRepository.QueryCustom<EmployeeOperationalSkillDto>(sql).ToList();
        }

        /// <summary>
        /// Skill rows are dropped when the joined Skill is deleted. The rest are sorted by dateEnd
        /// per employee.
        /// </summary>
        public List<EmployeeSkillDto> GetEmployeeSkillListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeSkillDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM EmployeeSkill et
                JOIN Skill t ON t.idSkill = et.idSkill
                WHERE et.deletedAt IS NULL AND t.deletedAt IS NULL 
                AND et.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployee, et.dateEnd ";

            return GenericRepository.QueryCustom<EmployeeSkillDto>(sql).ToList();
        }

        /// <summary>
        /// There is no join, so only the Training row's own deletedAt is checked. Rows are sorted
        /// by dateTraining per employee.
        /// </summary>
        public List<TrainingDto> GetTrainingListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<TrainingDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT et.*
                FROM Training et
                WHERE et.deletedAt IS NULL 
                AND et.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY et.idEmployee, et.dateTraining ";

            return GenericRepository.QueryCustom<TrainingDto>(sql).ToList();
        }

        /// <summary>
        /// This returns RfidCards rows rather than the link rows. They are sorted only by card
        /// number, so cards of different employees are interleaved. A card linked to more than one
        /// of the listed employees appears once per link.
        /// </summary>
        public List<RfidCardDto> GetRfidCardListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<RfidCardDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM EmployeesRfidCards er
                JOIN RfidCards r ON r.idRfidCards = er.idRfidCards
                WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL 
                AND er.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY r.number ";

            return GenericRepository.QueryCustom<RfidCardDto>(sql).ToList();
        }

        /// <summary>
        /// The card number goes in as a query parameter rather than being written into the text. A
        /// null number becomes an empty string, so it matches only cards stored with an empty
        /// number. All matches share one number, so the ORDER BY does not change their order.
        /// </summary>
        public List<EmployeeRfidCardDto> GetEmployeeRfidCardDtoByCard(string cardNumber)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM EmployeesRfidCards er
                JOIN RfidCards r ON r.idRfidCards = er.idRfidCards
                WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL 
                AND r.number = @cardNumber
                ORDER BY r.number ";

            // The anonymous object supplies the value for @cardNumber by its property name.
            return GenericRepository.QueryCustom<EmployeeRfidCardDto>(sql, new { cardNumber = cardNumber ?? string.Empty }).ToList();
        }

        /// <summary>
        /// The randomGeneration flag chooses between two disjoint sets of QR rows.
        /// </summary>
        public List<EmployeeQRCodeDto> GetEmployeeQRCodeListDto(List<Guid> idEmployeesList, bool randomGeneration)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<EmployeeQRCodeDto>();
            }

            // When randomGeneration is true, the query keeps only rows with neither image bytes
            // nor a generation date. When it is false, it keeps only rows that have image bytes,
            // whatever their generation date.
            string sqlAdditional = randomGeneration ? " AND er.imageBytes IS NULL AND er.generationDate IS NULL " : " AND er.imageBytes IS NOT NULL ";

            // Rows are sorted by createdAt alone, not by employee, so the QR codes of several
            // employees come out interleaved in creation order.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM EmployeesQRCode er
                WHERE er.deletedAt IS NULL 
                AND er.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                {sqlAdditional}
                ORDER BY er.createdAt ";

            return GenericRepository.QueryCustom<EmployeeQRCodeDto>(sql).ToList();
        }

        /// <summary>
        /// Tags are sorted by number only, with different employees' tags mixed together.
        /// </summary>
        public List<TagDto> GetTagListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<TagDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM Tag er
                WHERE er.deletedAt IS NULL 
                AND er.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY er.number ";

            return GenericRepository.QueryCustom<TagDto>(sql).ToList();
        }

        /// <summary>
        /// Plates are sorted by the plate text across all the given employees.
        /// </summary>
        public List<PlateDto> GetPlateListDto(List<Guid> idEmployeesList)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return new List<PlateDto>();
            }

            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM Plates er
                WHERE er.deletedAt IS NULL 
                AND er.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY er.plate ";

            return GenericRepository.QueryCustom<PlateDto>(sql).ToList();
        }

        /// <summary>
        /// This is the visitor counterpart of GetPlateListDto. It filters on idVisitors with the
        /// Guid written into the SQL, and has no guard.
        /// </summary>
        public List<PlateDto> GetPlateListDtoByVisitor(Guid idVisitors)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM Plates er
                WHERE er.deletedAt IS NULL 
                AND er.idVisitors = '{idVisitors}'
                ORDER BY er.plate ";

            return GenericRepository.QueryCustom<PlateDto>(sql).ToList();
        }

        /// <summary>
        /// A single visitor's non-deleted sport-access-zone rows are sorted by startDate.
        /// </summary>
        public List<VisitorSportAccessZoneDto> GetVisitorSportAccessZoneListDtoByVisitor(Guid idVisitors)
        {
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT er.*
                FROM VisitorsSportAccessZones er
                WHERE er.deletedAt IS NULL 
                AND er.idVisitors = '{idVisitors}'
                ORDER BY er.startDate ";

            return GenericRepository.QueryCustom<VisitorSportAccessZoneDto>(sql).ToList();
        }
    }
}
