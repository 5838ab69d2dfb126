/*
 * Reads and writes the task tables: task lookups and lists, inserting or updating a task, an
 * employee's own production index, production rows and their package hours, pending task scans,
 * and the tasks or machines employees have running. Each statement goes through the shared Query,
 * Execute or Scalar helpers with typed parameters, and reads skip rows whose deletedAt is set.
 * Reads give null on a database failure. The void writes let errors, including a malformed key,
 * reach the caller. A scan leaves GetTaskMoviments once UpdateTaskManagementMoviments gives it a
 * nonzero state, and a running row leaves GetEmployeesOrMachinesRunningByEmployeeToClose once it
 * is marked done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using track.infrastructure.logging;

namespace DataLayer
{
    /// <summary>
    /// Task management: tasks, their production figures, the task scans read by the service and
    /// the tasks that employees or machines have running.
    /// </summary>
    public partial class DataLayer
    {
        #region Tasks

        /// <summary>
        /// Returns every live task whose code matches the trimmed code; a null code is searched as
        /// an empty string.
        /// </summary>
        public DataTable getTaskManagementByCode(string code)
        {
            return Query(@"
                SELECT t.*
                FROM TaskManagement t
                WHERE t.deletedAt IS NULL AND t.code = @code",
                TextParam("@code", (code ?? string.Empty).Trim()));
        }

        public DataTable getTaskManagementByBarcodeNumber(string barcodeNumber)
        {
            return Query(@"
                SELECT t.*
                FROM TaskManagement t
                WHERE t.deletedAt IS NULL AND t.barcodeNumber = @barcodeNumber",
                TextParam("@barcodeNumber", (barcodeNumber ?? string.Empty).Trim()));
        }

        /// <summary>
        /// IdParam turns text that is not a Guid into NULL, and "= NULL" is never true, so a bad id
        /// gives an empty table rather than null.
        /// </summary>
        public DataTable getTaskManagementById(string idTaskManagement)
        {
            return Query(@"
                SELECT t.*
                FROM TaskManagement t
                WHERE t.deletedAt IS NULL AND t.idTaskManagement = @idTaskManagement",
                IdParam("@idTaskManagement", idTaskManagement));
        }

        /// <summary>
        /// Tasks, ordered by code. An empty code gives all of them. onlyUserTasks keeps the tasks
        /// linked (EmployeesTaskManagement) to the employee of user idUser. includeParents and
        /// includeChildren choose tasks without and with a parent task; includeClosedOnSgm keeps
        /// the tasks the SGM service reported closed.
        /// </summary>
        public DataTable getAllTaskManagement(string code, bool onlyUserTasks, string idUser, bool includeParents, bool includeChildren, bool includeClosedOnSgm)
        {
            // An empty or blank code skips the code test. A parent equal to Guid.Empty counts as
            // no parent. With both includeParents and includeChildren false no row can match. With
            // onlyUserTasks set and an idUser that is not a Guid, @idUsers is NULL, the subquery
            // is empty and nothing is returned. A NULL closedOnSgm counts as not closed.
            return Query(@"
                SELECT t.*
                FROM TaskManagement t
                WHERE t.deletedAt IS NULL
                    AND (@code = '' OR t.code = @code)
                    AND (@onlyUserTasks = 0 OR t.idTaskManagement IN (
                        SELECT et.idTaskManagement
                        FROM EmployeesTaskManagement et
                        INNER JOIN Users u ON u.idEmployees = et.idEmployees
                        WHERE et.deletedAt IS NULL AND u.deletedAt IS NULL AND u.idUsers = @idUsers))
                    AND ((@includeParents = 1 AND (t.idParent IS NULL OR t.idParent = @emptyId))
                        OR (@includeChildren = 1 AND t.idParent IS NOT NULL AND t.idParent <> @emptyId))
                    AND (@includeClosedOnSgm = 1 OR t.closedOnSgm IS NULL OR t.closedOnSgm = 0)
                ORDER BY t.code",
                TextParam("@code", (code ?? string.Empty).Trim()), BitParam("@onlyUserTasks", onlyUserTasks),
                IdParam("@idUsers", idUser), BitParam("@includeParents", includeParents),
                BitParam("@includeChildren", includeChildren), BitParam("@includeClosedOnSgm", includeClosedOnSgm),
                GuidParam("@emptyId", Guid.Empty));
        }

        /// <summary>
        /// Inserts the task when idTaskManagement is "-1" (or not an id), otherwise updates it.
        /// Returns the task's id, or "-1" when the write fails (logged). Stored: code, name,
        /// profile, state, barcode number, parent, production index type and value, cost centre,
        /// start date and countToPackageHours; the other arguments have no TaskManagement column.
        /// </summary>
        public string AddOrUpdateTaskManagement(string idTaskManagement, string code, string name, string idTaskManagementProfile,
            int state, string barcodeNumber, string description, string notes, string idParent, int taskManagementIndexType,
            int taskManagementIndexValue, int estimatedMinutes, int priority, string idCostCenter, string reference,
            string location, DateTime startDate, string client, string contact, string idSector, string field1,
            string field2, string field3, string field4, string field5, string field6, string field7, string field8,
            string field9, string field10, bool countToPackageHours)
        {
            try
            {
                // An id that does not parse, or that equals Guid.Empty, means insert, so "-1", ""
                // and null all create a new task with a fresh Guid.
                bool isNew = !Guid.TryParse((idTaskManagement ?? string.Empty).Trim(), out Guid id) || id == Guid.Empty;
                if (isNew)
                {
                    id = Guid.NewGuid();
                }
                // Both statements share this array. Code and barcode are trimmed but name is not.
                // A null name is sent as DBNull. A parent or profile id that is not a Guid is
                // stored as NULL. The int index value is sent as a Float.
                var parameters = new[]
                {
                    GuidParam("@idTaskManagement", id), TextParam("@code", (code ?? string.Empty).Trim()), TextParam("@name", name),
                    IdParam("@idTaskManagementProfile", idTaskManagementProfile), IntParam("@state", state),
                    TextParam("@barcodeNumber", (barcodeNumber ?? string.Empty).Trim()), IdParam("@idParent", idParent),
                    IntParam("@taskManagementIndexType", taskManagementIndexType),
                    FloatParam("@taskManagementIndexValue", taskManagementIndexValue), IdParam("@idCostCenter", idCostCenter),
                    DateParam("@startDate", startDate), BitParam("@countToPackageHours", countToPackageHours), NowParam()
                };
                // The insert starts closedOnSgm at 0 and sets createdAt. The update leaves
                // closedOnSgm and createdAt alone and only touches a row that is not deleted.
                string sql = isNew
                    ? @"INSERT INTO TaskManagement (idTaskManagement, code, name, idTaskManagementProfile, state, barcodeNumber, idParent,
                            taskManagementIndexType, taskManagementIndexValue, idCostCenter, startDate, countToPackageHours, closedOnSgm, createdAt)
                        VALUES (@idTaskManagement, @code, @name, @idTaskManagementProfile, @state, @barcodeNumber, @idParent,
                            @taskManagementIndexType, @taskManagementIndexValue, @idCostCenter, @startDate, @countToPackageHours, 0, @now)"
                    : @"UPDATE TaskManagement
                        SET code = @code, name = @name, idTaskManagementProfile = @idTaskManagementProfile, state = @state,
                            barcodeNumber = @barcodeNumber, idParent = @idParent, taskManagementIndexType = @taskManagementIndexType,
                            taskManagementIndexValue = @taskManagementIndexValue, idCostCenter = @idCostCenter, startDate = @startDate,
                            countToPackageHours = @countToPackageHours, updatedAt = @now
                        WHERE idTaskManagement = @idTaskManagement AND deletedAt IS NULL";
                // Updating an id with no live row changes 0 rows and returns "-1" without raising
                // an error; an insert returns the generated id as text.
                return Execute(sql, parameters) > 0 ? id.ToString() : "-1";
            }
            catch (Exception ex)
            {
                // SQL errors from either statement end here, so the caller only sees "-1".
                AppLog.Log.Error(LogPrefix() + "AddOrUpdateTaskManagement: " + ex.Message, ex);
                return "-1";
            }
        }

        public void UpdateTaskManagementClosedOnSgm(string idTaskManagement, bool closedOnSgm)
        {
            // KeyParam uses Guid.Parse, so an id that is not a Guid throws before the statement
            // runs, and Execute does not catch it.
            Execute(@"
                UPDATE TaskManagement SET closedOnSgm = @closedOnSgm, updatedAt = @now
                WHERE idTaskManagement = @idTaskManagement AND deletedAt IS NULL",
                KeyParam("@idTaskManagement", idTaskManagement), BitParam("@closedOnSgm", closedOnSgm), NowParam());
        }

        /// <summary>The employee's own production index for the task (EmployeesTaskManagement).</summary>
        public DataTable getEmployeesTaskManagementIndexByTaskManagement(string idEmployee, string idTaskManagement)
        {
            // Returns the employee's own index type and value for the task, so they can be read
            // next to the task's own settings; an id that is not a Guid gives an empty table.
            return Query(@"
                SELECT et.idEmployeesTaskManagement, et.idEmployees, et.idTaskManagement, et.taskManagementIndexType, et.taskManagementIndexValue
                FROM EmployeesTaskManagement et
                WHERE et.deletedAt IS NULL AND et.idEmployees = @idEmployees AND et.idTaskManagement = @idTaskManagement",
                IdParam("@idEmployees", idEmployee), IdParam("@idTaskManagement", idTaskManagement));
        }

        #endregion

        #region Production

        /// <summary>
        /// The production rows (TaskManagementProduction) of the employees that start inside the
        /// period, with their task's index settings. idEmployees holds one id or a list of ids.
        /// </summary>
        public DataTable getTaskManagementProductionByDateAndIdEmployees(DateTime startDate, DateTime endDate, string idEmployees)
        {
            // The date parameters go in first; InList then appends one parameter per employee to
            // the same list.
            var parameters = new List<SqlParameter> { DateParam("@startDate", startDate), DateParam("@endDate", endDate) };
            // Every Guid in the text becomes @emp0, @emp1 and so on; for example "'a…','b…'" gives
            // "(@emp0, @emp1)". Text with no Guid gives "(NULL)", which matches no employee.
            string employees = InList("emp", ParseGuids(idEmployees), parameters);
            // Only parameter names are joined into the SQL. Both ends of the range test startDate
            // and are inclusive, so an endDate at midnight leaves out rows that start later that
            // day.
            return Query(@"
                SELECT p.idTaskManagementProduction, p.idEmployees, p.idTaskManagement, p.startDate, p.endDate,
                    p.numberMinutes, p.average, p.indexProduction, p.packageHours,
                    t.code, t.name, t.taskManagementIndexType, t.taskManagementIndexValue, t.countToPackageHours,
                    e.number, e.name AS emplName
                FROM TaskManagementProduction p
                INNER JOIN TaskManagement t ON t.idTaskManagement = p.idTaskManagement
                INNER JOIN Employees e ON e.idEmployees = p.idEmployees
                WHERE p.deletedAt IS NULL AND t.deletedAt IS NULL AND e.deletedAt IS NULL
                    AND p.idEmployees IN " + employees + @"
                    AND p.startDate >= @startDate AND p.startDate <= @endDate
                ORDER BY p.idEmployees, p.startDate",
                parameters.ToArray());
        }

        /// <summary>
        /// The package hours the employee's production has accumulated up to the date (sum over
        /// the rows ending at or before it); 0 when there are none.
        /// </summary>
        public double getTaskManagementProductionAccumulatedByDateAndIdEmployees(DateTime date, string idEmployee)
        {
            try
            {
                // Only rows that have ended by the date count, so a row still running past it is
                // left out; SUM yields NULL, not 0, when no row matches.
                object sum = Scalar(@"
                    SELECT SUM(p.packageHours)
                    FROM TaskManagementProduction p
                    WHERE p.deletedAt IS NULL AND p.idEmployees = @idEmployees AND p.endDate <= @date",
                    IdParam("@idEmployees", idEmployee), DateParam("@date", date));
                // The 0 passed here is the default for that NULL sum.
                return SharedUtils.GetDouble(sum, 0);
            }
            catch (Exception ex)
            {
                // Any failure, including a database error, is logged and reported as 0, so a
                // caller cannot tell it from an employee with no hours.
                AppLog.Log.Error(LogPrefix() + "getTaskManagementProductionAccumulatedByDateAndIdEmployees: " + ex.Message, ex);
                return 0;
            }
        }

        public void changeTaskManagementProduction(string idTaskManagementProduction, double indexProduction, double packageHours)
        {
            // Overwrites both figures on a live row. An id that is not a Guid throws from
            // KeyParam, and SQL errors also reach the caller.
            Execute(@"
                UPDATE TaskManagementProduction SET indexProduction = @indexProduction, packageHours = @packageHours, updatedAt = @now
                WHERE idTaskManagementProduction = @id AND deletedAt IS NULL",
                KeyParam("@id", idTaskManagementProduction), FloatParam("@indexProduction", indexProduction),
                FloatParam("@packageHours", packageHours), NowParam());
        }

        #endregion

        #region Task scans and running tasks

        /// <summary>
        /// Pending task scans (state 0) of the given type, oldest first; an empty ip gives those
        /// of every scanner.
        /// </summary>
        public DataTable GetTaskMoviments(int type, string ip)
        {
            // Only scans with state 0 are returned, oldest first, so callers handle them in the
            // order they were read. The ip is trimmed, so a blank ip also means every scanner.
            return Query(@"
                SELECT tm.idTaskManagementMoviments, tm.cardNumber, tm.taskNumber, tm.date, tm.ip, tm.type, tm.state
                FROM TaskManagementMoviments tm
                WHERE tm.deletedAt IS NULL AND tm.state = 0 AND tm.type = @type
                    AND (@ip = '' OR tm.ip = @ip)
                ORDER BY tm.date",
                IntParam("@type", type), TextParam("@ip", (ip ?? string.Empty).Trim()));
        }

        /// <summary>Sets a task scan's state: 1 treated, 2 unknown card.</summary>
        public void UpdateTaskManagementMoviments(string idTaskManagementMoviments, int state)
        {
            // Any state other than 0 takes the scan out of GetTaskMoviments, so it is not handled
            // twice; an id that is not a Guid throws.
            Execute(@"
                UPDATE TaskManagementMoviments SET state = @state, updatedAt = @now
                WHERE idTaskManagementMoviments = @id AND deletedAt IS NULL",
                KeyParam("@id", idTaskManagementMoviments), IntParam("@state", state), NowParam());
        }

        /// <summary>The tasks or machines the employee has started and not yet finished.</summary>
        public DataTable GetEmployeesOrMachinesRunningByEmployeeToClose(string idEmployee)
        {
            // Matches rows where the employee is the one assigned or the one who started them, so
            // a task started for someone else is returned too.
            return Query(@"
                SELECT r.idTaskManagementEmployeesOrMachinesMovements, r.idEmployees, r.startDate, r.endDate, r.done, r.onBreak
                FROM TaskManagementEmployeesOrMachinesMovements r
                WHERE r.deletedAt IS NULL AND r.done = 0
                    AND (r.idEmployees = @idEmployees OR r.idEmployeesThatStarted = @idEmployees)
                ORDER BY r.startDate",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>Finishes a running task or machine: done, who finished it, when, and the break flag.</summary>
        public void UpdateTaskManagementEmployeesOrMachinesMovementsDone(string id, string idEmployeesThatFinished, DateTime endDate, bool onBreak)
        {
            // Setting done to 1 removes the row from
            // GetEmployeesOrMachinesRunningByEmployeeToClose. The finishing employee's id is
            // stored as NULL when it is not a Guid, while a bad row id throws.
            Execute(@"
                UPDATE TaskManagementEmployeesOrMachinesMovements
                SET done = 1, idEmployeesThatFinished = @idEmployeesThatFinished, endDate = @endDate, onBreak = @onBreak, updatedAt = @now
                WHERE idTaskManagementEmployeesOrMachinesMovements = @id AND deletedAt IS NULL",
                KeyParam("@id", id), IdParam("@idEmployeesThatFinished", idEmployeesThatFinished), DateParam("@endDate", endDate),
                BitParam("@onBreak", onBreak), NowParam());
        }

        #endregion
    }
}
