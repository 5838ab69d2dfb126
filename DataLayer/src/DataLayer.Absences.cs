/*
 * Reads and writes absences, the contingents their reasons draw on, vacation rows and the yearly
 * vacation summary. Each method runs one parameterised SQL statement through the shared Query,
 * Scalar, Execute or TryExecute helpers. Reads leave out rows whose deletedAt is set, and removals
 * set deletedAt instead of deleting, so AddEmployeesAbsences can bring an absence back by clearing
 * it. Absence reads share AbsenceColumns and the inner join to Reasons, so an absence whose reason
 * row is missing is never returned. Where ids feed an IN clause, InList adds their parameters to
 * the same list that the query later receives as an array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace DataLayer
{
    /// <summary>
    /// Absences with their reasons, contingents (quotas), vacations and the yearly vacation
    /// summary.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>The absence columns returned with the reason's name, code and colours.</summary>
        private const string AbsenceColumns = @"
                    a.idAbsences, a.idEmployees, a.startDate, a.endDate, a.dateOfProccess, a.hours, a.minutes,
                    a.reason, a.reason AS idReason, a.comments, a.justify, a.approved, a.approvedBySuperior, a.setBySoftware,
                    r.name AS reasonName, r.code AS codereason, r.backColor, r.textColor, r.countAsPresence,
                    r.allSuperiorLevels, r.customApprovalLevels";

        #region Absences

        /// <summary>
        /// The employee's absences for a day. With isento (a schedule without fixed hours) every
        /// absence covering the date counts; otherwise those overlapping startDate to endDate
        /// (bounds included). onlyApproved keeps the absences approved at both levels;
        /// includeSystemFaults false leaves out the faults the system records itself.
        /// </summary>
        public DataTable GetEmployeeAbsencesFromDate(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento, bool onlyApproved, bool includeSystemFaults = true)
        {
            // The parameters stay in a list rather than an array because InList below appends the
            // system fault ids to it; the list is only turned into an array when the query runs.
            var parameters = new List<SqlParameter>
            {
                IdParam("@idEmployees", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                DateParam("@date", date), BitParam("@isento", isento), BitParam("@onlyApproved", onlyApproved),
                BitParam("@includeSystemFaults", includeSystemFaults)
            };
            // The system fault reason ids come from SharedUtils as one text and are parsed into
            // Guids. The resulting IN text is spliced into the query and built on every call,
            // although the SQL only uses it when includeSystemFaults is false.
            string systemFaults = InList("fault", ParseGuids(SharedUtils.GetQuerySystemFault()), parameters);
            // The isento bit picks the overlap mode inside SQL, so all three date parameters are
            // always sent. With isento both sides are cast to date, so an absence from 09:00 to
            // 12:00 on the 5th matches any hour of the 5th. Without it the times count, so an
            // absence ending at 08:00 matches a startDate of 08:00 but not one of 08:01.
            return Query(@"
                SELECT " + AbsenceColumns + @"
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL
                    AND a.idEmployees = @idEmployees
                    AND ((@isento = 1 AND CAST(a.startDate AS date) <= CAST(@date AS date) AND CAST(a.endDate AS date) >= CAST(@date AS date))
                        OR (@isento = 0 AND a.startDate <= @endDate AND a.endDate >= @startDate))
                    AND (@onlyApproved = 0 OR (a.approved = 1 AND a.approvedBySuperior = 1))
                    AND (@includeSystemFaults = 1 OR a.reason NOT IN " + systemFaults + @")
                ORDER BY a.startDate",
                parameters.ToArray());
        }

        /// <summary>
        /// As GetEmployeeAbsencesFromDate, with the approval chosen by absenceAutomFalts: 0 only
        /// absences approved at both levels, 1 only those not approved, 2 all of them.
        /// </summary>
        public DataTable GetEmployeeAbsencesFromDateWithOptions(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento, int absenceAutomFalts)
        {
            // The overlap rules are those of GetEmployeeAbsencesFromDate, but there is no system
            // fault filter. Option 1 keeps an absence when either approval flag is 0, so one
            // approved at only one level counts as not approved. A row whose flags are NULL
            // matches only option 2, and any option other than 0, 1 or 2 matches nothing.
            return Query(@"
                SELECT " + AbsenceColumns + @"
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL
                    AND a.idEmployees = @idEmployees
                    AND ((@isento = 1 AND CAST(a.startDate AS date) <= CAST(@date AS date) AND CAST(a.endDate AS date) >= CAST(@date AS date))
                        OR (@isento = 0 AND a.startDate <= @endDate AND a.endDate >= @startDate))
                    AND (@option = 2
                        OR (@option = 0 AND a.approved = 1 AND a.approvedBySuperior = 1)
                        OR (@option = 1 AND (a.approved = 0 OR a.approvedBySuperior = 0)))
                ORDER BY a.startDate",
                IdParam("@idEmployees", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                DateParam("@date", date), BitParam("@isento", isento), IntParam("@option", absenceAutomFalts));
        }

        /// <summary>
        /// The faults the system recorded itself (system fault reasons, no comments) that touch
        /// the period, so they can be removed before the period is worked out again. With isento
        /// the faults covering the date are returned too.
        /// </summary>
        public DataTable GetEmployeeAbsencesToRemove(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento)
        {
            // The parameters are kept in a list for the same reason as in
            // GetEmployeeAbsencesFromDate: InList adds the fault ids to it.
            var parameters = new List<SqlParameter>
            {
                IdParam("@idEmployees", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                DateParam("@date", date), BitParam("@isento", isento)
            };
            string systemFaults = InList("fault", ParseGuids(SharedUtils.GetQuerySystemFault()), parameters);
            // Here the time overlap always applies, and isento only widens the result with faults
            // covering the date's calendar day. An absence that carries any comment is not
            // returned, even when its reason is a system fault, so it is not removed along with
            // the others.
            return Query(@"
                SELECT " + AbsenceColumns + @"
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL
                    AND a.idEmployees = @idEmployees
                    AND a.reason IN " + systemFaults + @"
                    AND (a.comments IS NULL OR a.comments = '')
                    AND ((a.startDate <= @endDate AND a.endDate >= @startDate)
                        OR (@isento = 1 AND CAST(a.startDate AS date) <= CAST(@date AS date) AND CAST(a.endDate AS date) >= CAST(@date AS date)))
                ORDER BY a.startDate",
                parameters.ToArray());
        }

        /// <summary>The employee's absences that overlap the period (bounds included).</summary>
        public DataTable GetEmployeeDatePeriodAbsencesWithInclude(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Both bounds are included in the overlap test, so an absence that ends exactly at
            // startDate, or starts exactly at endDate, is returned.
            return Query(@"
                SELECT " + AbsenceColumns + @"
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL
                    AND a.idEmployees = @idEmployees
                    AND a.startDate <= @endDate AND a.endDate >= @startDate
                ORDER BY a.startDate",
                IdParam("@idEmployees", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>The employee's absences with this reason that overlap the period.</summary>
        public DataTable GetEmployeeDatePeriodAbsencesByReason(string idEmployee, DateTime startDate, DateTime endDate, string idReasons)
        {
            // The reason filter is added to the same inclusive overlap test used by
            // GetEmployeeDatePeriodAbsencesWithInclude.
            return Query(@"
                SELECT " + AbsenceColumns + @"
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL
                    AND a.idEmployees = @idEmployees
                    AND a.reason = @idReasons
                    AND a.startDate <= @endDate AND a.endDate >= @startDate
                ORDER BY a.startDate",
                IdParam("@idEmployees", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                IdParam("@idReasons", idReasons));
        }

        /// <summary>The absence and its reason's approval settings.</summary>
        public DataTable GetAbsence(string idAbsences)
        {
            // The result is an empty table, not an error, when the absence is removed or its
            // reason row is missing, because of the inner join.
            return Query(@"
                SELECT " + AbsenceColumns + @"
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL AND a.idAbsences = @idAbsences",
                IdParam("@idAbsences", idAbsences));
        }

        /// <summary>
        /// Employees (first column idEmployees) with an absence covering the day, and its
        /// reason, limited to the user's departments.
        /// </summary>
        public DataTable GetEmployeesOnAbsencesFromDate(DateTime date, string idUser)
        {
            // UserDepartmentsCondition builds the department filter on e.idDepartment, and the
            // @idUsers parameter it uses is passed below. Only live, enabled employees count. An
            // employee with two absences on the day appears twice, and the ordering keeps those
            // rows together.
            return Query(@"
                SELECT a.idEmployees, a.reason, a.idAbsences, a.startDate, a.endDate
                FROM Absences a
                INNER JOIN Employees e ON e.idEmployees = a.idEmployees
                WHERE a.deletedAt IS NULL AND e.deletedAt IS NULL AND e.enable = 1
                    AND CAST(a.startDate AS date) <= CAST(@date AS date) AND CAST(a.endDate AS date) >= CAST(@date AS date)
                    AND " + UserDepartmentsCondition("e.idDepartment") + @"
                ORDER BY a.idEmployees, a.startDate",
                DateParam("@date", date), IdParam("@idUsers", idUser));
        }

        /// <summary>
        /// Absences of the employees listed in an SQL-style text ("'id1','id2'") that overlap the
        /// period, with what the presence export needs.
        /// </summary>
        public DataTable GetEmployeesAbsencesByList(string listEmployees, DateTime startDate, DateTime endDate)
        {
            // ParseGuids turns the quoted, comma-separated text into Guids, and the shared
            // EmployeesAbsences does the rest.
            return EmployeesAbsences(ParseGuids(listEmployees), startDate, endDate);
        }

        /// <summary>As GetEmployeesAbsencesByList, with the ids in the first column of a table.</summary>
        public DataTable GetEmployeesAbsencesInList(DataTable listEmployees, DateTime startDate, DateTime endDate)
        {
            // The ids are collected from the table's first column, whatever that column is called.
            // A null table, or one with no columns, gives an empty list.
            var ids = new List<Guid>();
            if (listEmployees != null && listEmployees.Columns.Count > 0)
            {
                foreach (DataRow row in listEmployees.Rows)
                {
                    // Each cell is trimmed of spaces and then of single quotes, so a plain id and
                    // one written as 'id' are both accepted. A cell that still does not parse as a
                    // Guid is skipped without error.
                    if (Guid.TryParse(row[0].ToString().Trim().Trim('\''), out Guid id))
                    {
                        ids.Add(id);
                    }
                }
            }
            // The table variant and the text variant both end here, so they return the same
            // columns in the same order.
            return EmployeesAbsences(ids, startDate, endDate);
        }

        /// <summary>
        /// Runs the absence read for a set of employees and adds each employee's number, name and
        /// numberProfessionalSituation. Rows are ordered by employee number and then start date, so
        /// one employee's absences stay together.
        /// </summary>
        private DataTable EmployeesAbsences(List<Guid> idEmployees, DateTime startDate, DateTime endDate)
        {
            var parameters = new List<SqlParameter> { DateParam("@startDate", startDate), DateParam("@endDate", endDate) };
            // The id placeholders are added to parameters after the two dates, and the whole list
            // goes to Query as one array.
            string employees = InList("emp", idEmployees, parameters);
            DataTable table = Query(@"
                SELECT " + AbsenceColumns + @", e.number, e.name AS emplName, e.numberProfessionalSituation
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                INNER JOIN Employees e ON e.idEmployees = a.idEmployees
                WHERE a.deletedAt IS NULL AND e.deletedAt IS NULL
                    AND a.idEmployees IN " + employees + @"
                    AND a.startDate <= @endDate AND a.endDate >= @startDate
                ORDER BY e.number, a.startDate",
                parameters.ToArray());
            // DecryptEmployeeColumns changes the table in place before it is returned, so callers
            // receive the employee columns already decrypted.
            DecryptEmployeeColumns(table);
            return table;
        }

        /// <summary>
        /// Attaches the absence to the employee and makes sure it is live (the counterpart of
        /// delEmployeeAbsences).
        /// </summary>
        public void AddEmployeesAbsences(string idEmployee, string idAbsences)
        {
            // The update matches on idAbsences alone, so it moves the absence to this employee
            // even if another employee held it. It also clears deletedAt, so a removed absence
            // becomes live again.
            Execute(@"
                UPDATE Absences SET idEmployees = @idEmployees, deletedAt = NULL, updatedAt = @now
                WHERE idAbsences = @idAbsences",
                KeyParam("@idEmployees", idEmployee), KeyParam("@idAbsences", idAbsences), NowParam());
        }

        /// <summary>Removes the employee's absence.</summary>
        public void delEmployeeAbsences(string idEmployee, string idAbsences)
        {
            // This is a soft removal that marks only a live absence of this employee. A wrong
            // employee id, or a second call, changes nothing.
            Execute(@"
                UPDATE Absences SET deletedAt = @now
                WHERE idAbsences = @idAbsences AND idEmployees = @idEmployees AND deletedAt IS NULL",
                KeyParam("@idEmployees", idEmployee), KeyParam("@idAbsences", idAbsences), NowParam());
        }

        #endregion

        #region Contingents

        /// <summary>The contingents (quotas) an absence reason draws on.</summary>
        public DataTable getReasonsContingent(string idReasons)
        {
            // The inner join drops links whose contingent has been removed. daysOrHours tells the
            // caller whether the day or the hour balance columns apply.
            return Query(@"
                SELECT rc.idReasonsContingent, rc.idReasons, rc.idContingent, c.daysOrHours
                FROM ReasonsContingent rc
                INNER JOIN Contingent c ON c.idContingent = rc.idContingent
                WHERE rc.deletedAt IS NULL AND c.deletedAt IS NULL AND rc.idReasons = @idReasons",
                IdParam("@idReasons", idReasons));
        }

        /// <summary>
        /// The employee's quota values whose period covers the date, with whether the quota is
        /// kept in days (daysOrHours 1) or hours.
        /// </summary>
        public DataTable getEmployeeContingentValuesByDate(string idEmployee, DateTime date)
        {
            // Both bounds are included, and several rows can come back, ordered by their start
            // date.
            return Query(@"
                SELECT v.idEmployeesContingentValues, v.idEmployeesContingent, v.idContingent, v.idEmployees,
                    v.startDate, v.endDate, v.balanceDays, v.usedDays, v.balanceHours, v.usedHours, c.daysOrHours
                FROM EmployeesContingentValues v
                INNER JOIN Contingent c ON c.idContingent = v.idContingent
                WHERE v.deletedAt IS NULL AND c.deletedAt IS NULL
                    AND v.idEmployees = @idEmployees
                    AND v.startDate <= @date AND v.endDate >= @date
                ORDER BY v.startDate",
                IdParam("@idEmployees", idEmployee), DateParam("@date", date));
        }

        /// <summary>
        /// Sets what has been used of a quota value: usedDays when its quota is kept in days,
        /// usedHours otherwise.
        /// </summary>
        public void updateEmployeeContingentValues(string idEmployeesContingentValues, double used)
        {
            // The value's contingent is looked up first because the column to write depends on it.
            // This lookup does not check deletedAt on either table.
            object daysOrHours = Scalar(@"
                SELECT c.daysOrHours
                FROM EmployeesContingentValues v
                INNER JOIN Contingent c ON c.idContingent = v.idContingent
                WHERE v.idEmployeesContingentValues = @id",
                KeyParam("@id", idEmployeesContingentValues));
            // With GetInt's default of 0, a missing or unreadable daysOrHours writes usedHours;
            // only a value of 1 writes usedDays.
            string column = SharedUtils.GetInt(daysOrHours, 0) == 1 ? "usedDays" : "usedHours";
            // The column name is concatenated rather than parameterised, but it can only be one of
            // the two literals chosen above. The used amount replaces the stored value rather than
            // being added to it.
            Execute("UPDATE EmployeesContingentValues SET " + column + " = @used, updatedAt = @now WHERE idEmployeesContingentValues = @id AND deletedAt IS NULL",
                KeyParam("@id", idEmployeesContingentValues), FloatParam("@used", used), NowParam());
        }

        #endregion

        #region Vacations

        /// <summary>
        /// Adds one vacation row and hands its id back through idVacations. Returns 1, or -1 on
        /// failure (logged). idTypeVacation may be "0" (no type), stored as NULL.
        /// </summary>
        public int addEmployeeVacations(string idEmployee, DateTime startDate, DateTime endDate, double numberDays, string observations, bool approved, string idTypeVacation, ref string idVacations)
        {
            try
            {
                // The id is created here, not by the database, so it can be handed back through
                // idVacations without reading the row again.
                Guid id = Guid.NewGuid();
                // The approved flag fills both approval columns, and dateOfProccess is the start
                // day with its time removed.
                int rows = Execute(@"
                    INSERT INTO Vacations (idVacations, idEmployees, startDate, endDate, numberDays, observations, approved, approvedBySuperior, typeVacation, dateOfProccess, createdAt)
                    VALUES (@id, @idEmployees, @startDate, @endDate, @numberDays, @observations, @approved, @approved, @typeVacation, @dateOfProccess, @now)",
                    GuidParam("@id", id), KeyParam("@idEmployees", idEmployee), DateParam("@startDate", startDate),
                    DateParam("@endDate", endDate), FloatParam("@numberDays", numberDays), TextParam("@observations", observations),
                    BitParam("@approved", approved), IdParam("@typeVacation", idTypeVacation), DateParam("@dateOfProccess", startDate.Date),
                    NowParam());
                // idVacations is set only on success. When -1 is returned, it keeps whatever value
                // the caller passed in.
                if (rows > 0)
                {
                    idVacations = id.ToString();
                    return 1;
                }
                return -1;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the class prefix and turned into -1, so callers must
                // check the result instead of catching.
                AppLog.Log.Error(LogPrefix() + "addEmployeeVacations: " + ex.Message, ex);
                return -1;
            }
        }

        /// <summary>Changes a vacation row. Returns the rows changed, or -1 on failure (logged).</summary>
        public int updateVacations(string idVacations, DateTime startDate, DateTime endDate, double numberDays, string observations, bool approved, string idTypeVacation)
        {
            // An id that is not a Guid is refused before any SQL runs, with the same -1 as a
            // database failure.
            if (!Guid.TryParse(idVacations, out _))
            {
                return -1;
            }
            // A result of 0 means no live row had this id, which is distinct from -1. Both
            // approval columns get the same value, as they do when the row is added.
            return TryExecute(@"
                UPDATE Vacations
                SET startDate = @startDate, endDate = @endDate, numberDays = @numberDays, observations = @observations,
                    approved = @approved, approvedBySuperior = @approved, typeVacation = @typeVacation,
                    dateOfProccess = @dateOfProccess, updatedAt = @now
                WHERE idVacations = @idVacations AND deletedAt IS NULL",
                IdParam("@idVacations", idVacations), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                FloatParam("@numberDays", numberDays), TextParam("@observations", observations), BitParam("@approved", approved),
                IdParam("@typeVacation", idTypeVacation), DateParam("@dateOfProccess", startDate.Date), NowParam());
        }

        /// <summary>Removes the employee's vacation row.</summary>
        public void delEmployeeVacations(string idEmployee, string idVacations)
        {
            // Only a live row belonging to this employee is marked removed; in any other case
            // nothing changes.
            Execute(@"
                UPDATE Vacations SET deletedAt = @now
                WHERE idVacations = @idVacations AND idEmployees = @idEmployees AND deletedAt IS NULL",
                KeyParam("@idEmployees", idEmployee), KeyParam("@idVacations", idVacations), NowParam());
        }

        /// <summary>Every vacation row of the employee, oldest first.</summary>
        public DataTable getEmployeeVacations(string idEmployee)
        {
            // Removed rows are skipped, but unapproved rows are included, unlike in
            // GetEmployeeVacationFromDate.
            return Query(@"
                SELECT v.idVacations, v.idEmployees, v.startDate, v.endDate, v.numberDays, v.observations, v.approved,
                    v.approvedBySuperior, v.typeVacation, v.dateOfProccess
                FROM Vacations v
                WHERE v.deletedAt IS NULL AND v.idEmployees = @idEmployees
                ORDER BY v.startDate",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>The employee's approved vacation rows covering the day.</summary>
        public DataTable GetEmployeeVacationFromDate(string idEmployee, DateTime date)
        {
            // Both sides are cast to date, so a vacation covering the calendar day matches
            // whatever time the date carries.
            return Query(@"
                SELECT v.idVacations, v.idEmployees, v.startDate, v.endDate, v.numberDays, v.typeVacation
                FROM Vacations v
                WHERE v.deletedAt IS NULL AND v.idEmployees = @idEmployees
                    AND v.approved = 1 AND v.approvedBySuperior = 1
                    AND CAST(v.startDate AS date) <= CAST(@date AS date) AND CAST(v.endDate AS date) >= CAST(@date AS date)
                ORDER BY v.startDate",
                IdParam("@idEmployees", idEmployee), DateParam("@date", date));
        }

        /// <summary>
        /// Employees (first column idEmployees) on approved vacation on the day, limited to the
        /// user's departments.
        /// </summary>
        public DataTable GetEmployeesOnVacationsFromDate(DateTime date, string idUser)
        {
            // DISTINCT keeps one row per employee even when two vacation rows cover the same day.
            // The department filter uses the @idUsers parameter passed below.
            return Query(@"
                SELECT DISTINCT v.idEmployees
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND e.deletedAt IS NULL AND e.enable = 1
                    AND v.approved = 1 AND v.approvedBySuperior = 1
                    AND CAST(v.startDate AS date) <= CAST(@date AS date) AND CAST(v.endDate AS date) >= CAST(@date AS date)
                    AND " + UserDepartmentsCondition("e.idDepartment"),
                DateParam("@date", date), IdParam("@idUsers", idUser));
        }

        /// <summary>Vacation rows of the department's employees that overlap the period.</summary>
        public DataTable GetVacationsByDepartment(string idDepartment, DateTime startDate, DateTime endDate)
        {
            // Unapproved rows are included, and so are employees who are not enabled; only removed
            // rows are left out.
            return Query(@"
                SELECT v.idVacations, v.idEmployees, v.startDate, v.endDate, v.numberDays
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND e.deletedAt IS NULL
                    AND e.idDepartment = @idDepartment
                    AND v.startDate <= @endDate AND v.endDate >= @startDate
                ORDER BY v.startDate",
                IdParam("@idDepartment", idDepartment), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>The periods in which the employee may not take vacations.</summary>
        public DataTable GetEmployeesNotAllowVacations(string idEmployee)
        {
            // There is no date filter, so every live period is returned, past ones included.
            return Query(@"
                SELECT n.idEmployeesNotAllowVacations, n.idEmployees, n.startDate, n.endDate
                FROM EmployeesNotAllowVacations n
                WHERE n.deletedAt IS NULL AND n.idEmployees = @idEmployees
                ORDER BY n.startDate",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>The employee's vacation summary for the year.</summary>
        public DataTable GetEmployeeYearVacationsResume(string idEmployee, int year)
        {
            // The result is an empty table when the year has no live summary row.
            return Query(@"
                SELECT vr.idVacationsResume, vr.idEmployee, vr.year, vr.total, vr.used, vr.older, vr.olderApproved, vr.code, vr.notes
                FROM VacationsResume vr
                WHERE vr.deletedAt IS NULL AND vr.idEmployee = @idEmployee AND vr.year = @year",
                IdParam("@idEmployee", idEmployee), IntParam("@year", year));
        }

        /// <summary>
        /// The year's vacation summary as the SAP file writes it, with the payroll number and the
        /// join date as stored (encrypted): the SAP code decrypts it.
        /// </summary>
        public DataTable GetEmployeeYearVacationsResumeSAP(string idEmployee, int year)
        {
            // This reads the same summary without olderApproved, joined to the employee for the
            // payroll number, the employee number and the name.
            return Query(@"
                SELECT vr.idVacationsResume, vr.idEmployee, vr.year, vr.total, vr.used, vr.older, vr.code, vr.notes,
                    e.rhEmployeeNumber, e.number, e.name, e.joinDate
                FROM VacationsResume vr
                INNER JOIN Employees e ON e.idEmployees = vr.idEmployee
                WHERE vr.deletedAt IS NULL AND e.deletedAt IS NULL AND vr.idEmployee = @idEmployee AND vr.year = @year",
                IdParam("@idEmployee", idEmployee), IntParam("@year", year));
        }

        /// <summary>
        /// Overwrites every field of the summary row found by its id, including its employee and
        /// year; a removed row is left unchanged. Nothing is returned, so the caller cannot tell
        /// whether a row matched.
        /// </summary>
        public void UpdateVacationsResume(string idVacationsResume, string idEmployee, int year, double total, double used, double older, string code, string notes)
        {
            Execute(@"
                UPDATE VacationsResume
                SET idEmployee = @idEmployee, year = @year, total = @total, used = @used, older = @older,
                    code = @code, notes = @notes, updatedAt = @now
                WHERE idVacationsResume = @idVacationsResume AND deletedAt IS NULL",
                KeyParam("@idVacationsResume", idVacationsResume), KeyParam("@idEmployee", idEmployee), IntParam("@year", year),
                FloatParam("@total", total), FloatParam("@used", used), FloatParam("@older", older),
                TextParam("@code", code), TextParam("@notes", notes), NowParam());
        }

        #endregion
    }
}
