/*
 * Reclassifies a day's employee movements and takes in new device punches. RecalcMovements works
 * in two phases. First it rewrites the time/access flags in the database according to the one, two
 * or four moves a day parameter, dropping demoted rows from movementsOfDay. Then it walks the
 * remaining list and assigns entry, exit, break or task types. NewMoviment resolves the device and
 * employee for a punch, filters future, duplicate and in-tolerance punches, then passes it to
 * work-code, task, automatic or manual processing. Both methods rely on the shared _logic object
 * for database access, parameters and reason tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Recalculates and updates the classification of movements for an employee based on parameters and schedule.
        /// </summary>
        /// <param name="movementsOfDay">The list of movements for the day to process.</param>
        /// <param name="schedule">The employee's schedule for the day.</param>
        /// <param name="dateDay">The date of the movements being processed.</param>
        /// <param name="employeeParameters">Parameters for classification logic (e.g., one/two/four moves a day).</param>
        /// <param name="employeeAbsences">List of employee absences for the day.</param>
        /// <param name="employeeVacations">List of employee vacations.</param>
        public void RecalcMovements(
            List<MovementDto> movementsOfDay,
            ScheduleDto schedule,
            DateTime dateDay,
            EmployeeParameterSettings employeeParameters,
            List<AbsenceWithReasonDto> employeeAbsences,
            List<VacationDto> employeeVacations)
        {
            // Any exception is logged with an empty message and swallowed, so the caller gets no
            // signal; database updates already sent are not rolled back.
            try
            {
                // With null parameters the flag-rewrite phase is skipped, but the classification
                // loop below still runs.
                if (employeeParameters != null)
                {
                    // The flags are tested in priority order by the else-if chain below:
                    // OneMoveADay wins over TwoMovesADay, which wins over FourMovesADay when
                    // several are set.
                    if (employeeParameters.OneMoveADay || employeeParameters.TwoMovesADay || employeeParameters.FourMovesADay)
                    {
                        // Each row's index decides its role, with the first and last rows treated
                        // as the day's boundary punches. The result therefore depends on the order
                        // in which the rows are returned.
                        DataTable dtMovements = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(schedule.IdEmployees.ToString(), schedule.StartOfDay, schedule.EndOfDay, true);
                        if (dtMovements != null && dtMovements.Rows.Count > 0)
                        {
                            // All UPDATEs are collected into one script and sent in a single call
                            // at the end of this block. SET DATEFORMAT ymd comes first so every
                            // statement after it reads date literals as year-month-day.
                            StringBuilder sql = new StringBuilder();
                            sql.AppendLine("SET DATEFORMAT ymd;");

                            // Only the first row stays a time movement. For example, with 3 rows,
                            // row 0 gets isTimeMoviment=1 and isAccessMoviment=0, while rows 1 and
                            // 2 become access movements.
                            if (employeeParameters.OneMoveADay)
                            {
                                for (int i = 0; i < dtMovements.Rows.Count; i++)
                                {
                                    // The two flags are always opposites, and they are written as
                                    // quoted strings.
                                    sql.AppendLine(string.Format("UPDATE Moviments SET isTimeMoviment = '{0}', isAccessMoviment = '{1}' WHERE idMoviments = '{2}'", i == 0 ? 1 : 0, i != 0 ? 1 : 0, dtMovements.Rows[i]["idMoviments"]));
                                    if (i != 0)
                                    {
                                        // Demoted rows are taken out of the in-memory list so the
                                        // classification loop never sees them. A non-GUID id makes
                                        // Guid.Parse throw, which abandons the whole script before
                                        // it is executed.
                                        movementsOfDay.RemoveAll(x => x.IdMoviments == Guid.Parse(dtMovements.Rows[i]["idMoviments"].ToString()));
                                    }
                                }
                            }
                            else if (employeeParameters.TwoMovesADay)
                            {
                                // The first and last rows stay time movements and every row
                                // between them becomes access. With 4 rows, rows 0 and 3 are kept
                                // and rows 1 and 2 are demoted. With a single row, index 0 is also
                                // the last index, so that row is kept.
                                for (int i = 0; i < dtMovements.Rows.Count; i++)
                                {
                                    sql.AppendLine(string.Format("UPDATE Moviments SET isTimeMoviment = '{0}', isAccessMoviment = '{1}' WHERE idMoviments = '{2}'",
                                        i == 0 || i == dtMovements.Rows.Count - 1 ? 1 : 0,
                                        i == 0 || i == dtMovements.Rows.Count - 1 ? 0 : 1,
                                        dtMovements.Rows[i]["idMoviments"]));
                                    // Same condition as the flags above, so exactly the demoted
                                    // middle rows are removed from movementsOfDay.
                                    if (i != 0 && i != dtMovements.Rows.Count - 1)
                                    {
                                        movementsOfDay.RemoveAll(x => x.IdMoviments == Guid.Parse(dtMovements.Rows[i]["idMoviments"].ToString()));
                                    }
                                }
                            }
                            else if (employeeParameters.FourMovesADay)
                            {
                                // The split applies only with more than 4 rows, a schedule and at
                                // least one break. In every other case the else branch marks all
                                // rows as time movements and removes none.
                                if (dtMovements.Rows.Count > 4 && schedule.EmployeeHasSchedule && schedule.BreaksList.Count > 0)
                                {
                                    // idMovAccess collects the ids that remain time movements: the
                                    // first row, the last row and every row inside a break window.
                                    List<string> idMovAccess = new List<string>();

                                    idMovAccess.Add(dtMovements.Rows[0]["idMoviments"].ToString());
                                    idMovAccess.Add(dtMovements.Rows[dtMovements.Rows.Count - 1]["idMoviments"].ToString());

                                    // The first and last rows get their time flag here, before the
                                    // break rows are handled.
                                    sql.AppendLine(string.Format("UPDATE Moviments SET isTimeMoviment = '1', isAccessMoviment = '0' WHERE idMoviments = '{0}'", dtMovements.Rows[0]["idMoviments"]));
                                    sql.AppendLine(string.Format("UPDATE Moviments SET isTimeMoviment = '1', isAccessMoviment = '0' WHERE idMoviments = '{0}'", dtMovements.Rows[dtMovements.Rows.Count - 1]["idMoviments"]));

                                    foreach (BreakDto breakDto in schedule.BreaksList)
                                    {
                                        // DataTable.Select filters on the date column using
                                        // inclusive bounds taken from the break's start entry and
                                        // stop exit. A row that falls inside two overlapping
                                        // breaks is added and updated twice, which does no harm
                                        // because only membership is tested later.
                                        var rowsFiltered = dtMovements.Select("date >= '" + SharedUtils.DateTimeToString(breakDto.StartEntryHourDate, "yyyy-MM-dd HH:mm:ss") + "' AND date <= '" + SharedUtils.DateTimeToString(breakDto.StopExitHourDate, "yyyy-MM-dd HH:mm:ss") + "'");
                                        foreach (DataRow dr in rowsFiltered)
                                        {
                                            idMovAccess.Add(dr["idMoviments"].ToString());
                                            sql.AppendLine(string.Format("UPDATE Moviments SET isTimeMoviment = '1', isAccessMoviment = '0' WHERE idMoviments = '{0}'", dr["idMoviments"]));
                                        }
                                    }

                                    // Every row not collected becomes an access movement and is
                                    // dropped from the list. For example, with 6 rows and one
                                    // break covering rows 2 and 3, rows 0, 2, 3 and 5 stay time
                                    // and rows 1 and 4 become access.
                                    for (int i = 0; i < dtMovements.Rows.Count; i++)
                                    {
                                        if (!idMovAccess.Contains(dtMovements.Rows[i]["idMoviments"].ToString()))
                                        {
                                            sql.AppendLine(string.Format("UPDATE Moviments SET isTimeMoviment = '0', isAccessMoviment = '1' WHERE idMoviments = '{0}'", dtMovements.Rows[i]["idMoviments"]));
                                            movementsOfDay.RemoveAll(x => x.IdMoviments == Guid.Parse(dtMovements.Rows[i]["idMoviments"].ToString()));
                                        }
                                    }
                                }
                                else
                                {
                                    // With 5 or fewer rows, or without a schedule or breaks, every
                                    // row is set as a time movement.
                                    for (int i = 0; i < dtMovements.Rows.Count; i++)
                                    {
                                        sql.AppendLine(string.Format("UPDATE Moviments SET isTimeMoviment = '1', isAccessMoviment = '0' WHERE idMoviments = '{0}'", dtMovements.Rows[i]["idMoviments"]));
                                    }
                                }
                            }

                            // The script runs even if a branch added nothing after the SET
                            // DATEFORMAT line.
                            _logic.DbMethods.ExecuteQueries(sql.ToString(), false);
                        }
                    }
                }

                // The second phase classifies the list that remains after the removals above.
                // Movements already marked ManualyClassified keep their type.
                if (movementsOfDay != null && movementsOfDay.Count > 0)
                {
                    // Count is re-read on every pass, so movements appended inside the loop are
                    // visited too. v can also be repositioned after task movements are removed.
                    for (int v = 0; v < movementsOfDay.Count; v++)
                    {
                        MovementDto movement = movementsOfDay[v];
                        // previousMov is the last earlier-dated non-task movement in list order.
                        // It drives the entry/exit alternation below.
                        MovementDto previousMov = movementsOfDay.Where(m => m.Date < movement.Date && !SharedUtils.IsTaskMovement(m.MovimentType)).LastOrDefault();
                        // isLastMov is fixed at this point, before any movements are added to or
                        // removed from the list during this pass.
                        bool isLastMov = v == movementsOfDay.Count - 1;
                        // Parameter checks run for every movement, including manually classified
                        // ones.
                        CheckMovementsParametersDto(movementsOfDay, movement, schedule);
                        if (!movement.ManualyClassified)
                        {
                            // Holidays and vacations switch the automatic analysis from
                            // break-aware classification to plain entry/exit alternation.
                            bool isHoliday = VerifyHolidays(dateDay, movement.IdEmployee.ToString());
                            // A vacation counts if it starts between the start of dateDay and
                            // SharedUtils.GetEndDay(dateDay), or if its processing date equals
                            // dateDay. A null employeeVacations list throws here and ends the run
                            // through the catch.
                            VacationDto employeeVacation = employeeVacations.FirstOrDefault(x => (x.StartDate >= dateDay.Date && x.StartDate <= SharedUtils.GetEndDay(dateDay)) || x.DateOfProccess == dateDay);

                            // In work-code classification mode, a non-task movement's type comes
                            // only from its code: "1", "3", "5", "7" or "9" mean entry, and any
                            // other code, including empty, means exit. For example, code "4"
                            // becomes ExitWork.
                            if (_logic.Parameters.ParametersDto.TimeMovementsClassifiedWithWorkCode && !SharedUtils.IsWorkCodeMovement(movement.WorkCode))
                            {
                                if (movement.WorkCode == "1" || movement.WorkCode == "3" || movement.WorkCode == "5" || movement.WorkCode == "7" || movement.WorkCode == "9")
                                {
                                    if (movement.MovimentType != AppIdentifiers.idMovimentsTypeEntryWork)
                                    {
                                        movement.MovimentType = AppIdentifiers.idMovimentsTypeEntryWork;
                                        // Marking the movement as manually classified makes later
                                        // recalculations skip it at the ManualyClassified check.
                                        movement.ManualyClassified = true;
                                        _logic.Database.UpdateMovementDto(movement);
                                    }
                                }
                                else
                                {
                                    if (movement.MovimentType != AppIdentifiers.idMovimentsTypeExitWork)
                                    {
                                        movement.MovimentType = AppIdentifiers.idMovimentsTypeExitWork;
                                        movement.ManualyClassified = true;
                                        _logic.Database.UpdateMovementDto(movement);
                                    }
                                }
                            }
                            else
                            {
                                // A code that matches no reason but passes IsWorkCodeMovement is
                                // handled as a task. Codes that match a reason take the
                                // time-movement path.
                                ReasonDto workCode = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.Code == movement.WorkCode);

                                if (workCode == null && SharedUtils.IsWorkCodeMovement(movement.WorkCode))
                                {
                                    // Only task movements count here, so tasks and time movements
                                    // alternate independently of each other.
                                    MovementDto previousTaskMov = movementsOfDay.Where(m => m.Date < movement.Date && SharedUtils.IsTaskMovement(m.MovimentType)).LastOrDefault();

                                    // The first task punch of the day always starts a task.
                                    if (previousTaskMov == null)
                                    {
                                        UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeTaskStart,
                                            schedule, employeeParameters, workCode, employeeAbsences);
                                    }
                                    else
                                    {
                                        bool prevTaskEqualCurr = previousTaskMov.WorkCode == movement.WorkCode;
                                        // This is true when the previous task movement opened a
                                        // task (TaskStart or ExitToExteriorWork). In that case a
                                        // punch with the same code closes the task.
                                        bool prevTaskIsStop = (previousTaskMov.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork || previousTaskMov.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart);

                                        if (prevTaskEqualCurr)
                                        {
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}{(prevTaskIsStop ? "task stop" : "task start")}");
                                            // Repeated punches with the same code alternate
                                            // between start and stop.
                                            UpdateMovementsDto(movementsOfDay, movement, prevTaskIsStop ? AppIdentifiers.idMovimentsTypeTaskStop : AppIdentifiers.idMovimentsTypeTaskStart,
                                                schedule, employeeParameters, workCode, employeeAbsences);

                                            // If TimeIgnoreTaskMovs is N minutes, task movements
                                            // strictly within N minutes before this one are
                                            // ignored, but only when there is more than one of
                                            // them. For example, with N=5 and a punch at 10:00,
                                            // tasks at 9:57 and 9:58 are both ignored, while a
                                            // lone task at 9:58 is kept.
                                            if (_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
                                            {
                                                var tasksToDelete = movementsOfDay.Where(m => m.Date > movement.Date.AddMinutes(-_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs) && m.Date < movement.Date && SharedUtils.IsTaskMovement(m.MovimentType)).ToList();
                                                if (tasksToDelete != null && tasksToDelete.Count > 1)
                                                {
                                                    foreach (var task in tasksToDelete)
                                                    {
                                                        task.Ignored = true;
                                                        _logic.Database.UpdateMovementDto(task);
                                                        movementsOfDay.Remove(task);
                                                    }
                                                    // Removing earlier items shifts this movement's
                                                    // position, so v is reset to its new index and the
                                                    // loop continues with the following item.
                                                    v = movementsOfDay.IndexOf(movement);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A different code arriving while a task is open
                                            // closes that task one second before the new task
                                            // starts.
                                            if (prevTaskIsStop)
                                            {
                                                DateTime dateStopLastTask = movement.Date.AddSeconds(-1);

                                                if (!_logic.Parameters.ParametersDto.AllowMultipleTasksSimultaneously)
                                                {
                                                    // The synthetic stop carries the previous task's
                                                    // code and is appended to the end of the list, not
                                                    // in date order, so this loop visits it later. It is
                                                    // added only when the call reports success.
                                                    var addData = AddMovementDto(dateStopLastTask, movement.IdEmployee, MovementSource.Computer, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, false, "", null, previousTaskMov.WorkCode, 1, null, "", 0, 0, 0, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null, false);
                                                    if (addData.Success)
                                                    {
                                                        movementsOfDay.Add(addData.Data);
                                                    }
                                                }

                                                if (_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
                                                {
                                                    // The window here ends at the synthetic stop's time.
                                                    // The stop itself falls exactly on that bound and is
                                                    // therefore excluded, because the comparison is
                                                    // strict.
                                                    var tasksToDelete = movementsOfDay.Where(m => m.Date > dateStopLastTask.AddMinutes(-_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs) && m.Date < dateStopLastTask && SharedUtils.IsTaskMovement(m.MovimentType)).ToList();
                                                    if (tasksToDelete != null && tasksToDelete.Count > 1)
                                                    {
                                                        foreach (var task in tasksToDelete)
                                                        {
                                                            task.Ignored = true;
                                                            _logic.Database.UpdateMovementDto(task);
                                                            movementsOfDay.Remove(task);
                                                        }
                                                        // v is resynced for the same reason as above.
                                                        v = movementsOfDay.IndexOf(movement);
                                                    }
                                                }
                                            }

                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}Task Start");

                                            // On any code change the current punch becomes
                                            // TaskStart, whether or not the previous task was
                                            // still open.
                                            if (movement.MovimentType != AppIdentifiers.idMovimentsTypeTaskStart)
                                            {
                                                movement.MovimentType = AppIdentifiers.idMovimentsTypeTaskStart;
                                                _logic.Database.UpdateMovementDto(movement);
                                            }
                                        }

                                    }
                                }
                                else if (_logic.Parameters.ParametersDto.AutomaticAnalyseMovs)
                                {
                                    // Break-aware classification applies only on a scheduled
                                    // working day that is neither a vacation day nor a holiday.
                                    if (schedule.EmployeeHasSchedule && employeeVacation == null && !isHoliday) // schedule with breaks
                                    {
                                        // A movement with no earlier non-task movement is the
                                        // day's entry.
                                        if (previousMov == null)
                                        {
                                            UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeEntryWork,
                                                schedule, employeeParameters, workCode, employeeAbsences);
                                        }
                                        else if (schedule.Isento)
                                        {
                                            // For an Isento schedule, movements simply alternate
                                            // between entry and exit, with no break types.
                                            if (SharedUtils.IsEntryMovement(previousMov.MovimentType, false))
                                            {
                                                UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeExitWork,
                                                    schedule, employeeParameters, workCode, employeeAbsences);
                                            }
                                            else
                                            {
                                                UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeEntryWork,
                                                    schedule, employeeParameters, workCode, employeeAbsences);
                                            }
                                        }
                                        else if (SharedUtils.IsEntryMovement(previousMov.MovimentType, false))
                                        {
                                            // After an entry, the last movement in the list
                                            // becomes ExitWork and any other becomes ExitForBreak.
                                            // For example, four punches become entry, exit for
                                            // break, entry after break and exit.
                                            UpdateMovementsDto(movementsOfDay, movement, isLastMov ? AppIdentifiers.idMovimentsTypeExitWork : AppIdentifiers.idMovimentsTypeExitForBreak,
                                                schedule, employeeParameters, workCode, employeeAbsences);
                                        }
                                        else
                                        {
                                            // A movement after an exit is an entry after break,
                                            // except the one at index 0, which is the day's entry.
                                            UpdateMovementsDto(movementsOfDay, movement, v == 0 ? AppIdentifiers.idMovimentsTypeEntryWork : AppIdentifiers.idMovimentsTypeEntryAfterBreak,
                                                schedule, employeeParameters, workCode, employeeAbsences);
                                        }
                                    }
                                    else if (previousMov == null)
                                    {
                                        UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeEntryWork,
                                            schedule, employeeParameters, workCode, employeeAbsences);
                                    }
                                    else if (SharedUtils.IsEntryMovement(previousMov.MovimentType, false))
                                    {
                                        UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeExitWork,
                                            schedule, employeeParameters, workCode, employeeAbsences);
                                    }
                                    else
                                    {
                                        UpdateMovementsDto(movementsOfDay, movement, AppIdentifiers.idMovimentsTypeEntryWork,
                                            schedule, employeeParameters, workCode, employeeAbsences);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }                       
        }

        /// <summary>
        /// Processes and saves a new employee movement.
        /// </summary>
        /// <param name="idDevice">The ID of the device that registered the movement.</param>
        /// <param name="verifyMethod">The verification method used (as per device specification).</param>
        /// <param name="movementDate">The date and time of the movement.</param>
        /// <param name="enrollNumber">The employee's enrollment number.</param>
        /// <param name="attState">The attendance state.</param>
        /// <param name="verifyOtherMovs">Whether to verify other movements for duplicates or tolerance intervals.</param>
        /// <param name="workCode">The work code associated with the movement.</param>
        /// <param name="update">Whether to update existing movements.</param>
        /// <param name="tnaEvent">The TNA event code.</param>
        /// <param name="idEmployees">(Optional) The employee's unique ID. If not provided, will be looked up.</param>
        /// <param name="nameEmployee">(Optional) The employee's name. If not provided, will be looked up.</param>
        /// <param name="pDate">(Optional) The processing date. Defaults to the movement date.</param>
        /// <param name="schedule">(Optional) The employee's schedule. May be null.</param>
        /// <returns>True if the movement was processed and saved successfully, false otherwise.</returns>
        public bool NewMoviment(string idDevice, int verifyMethod, DateTime movementDate, int enrollNumber, int attState, bool verifyOtherMovs, string workCode, bool update, int tnaEvent, string idEmployees = "", string nameEmployee = "", DateTime? pDate = null, ScheduleDto schedule = null)
        {
            // Exceptions are logged and fall through to the final debug line and a false result.
            // Successful returns and early rejections skip that line.
            try
            {
                // pDate defaults to the punch's calendar day and is used for the holiday and
                // vacation checks.
                if (!pDate.HasValue)
                {
                    pDate = movementDate.Date;
                }

                // Future-dated punches are rejected only when the corresponding parameter is on.
                if (_logic.Parameters.ParametersDto.IgnoreMovimentsDateGreaterThanToday && movementDate > DateTime.Now)
                {
                    AppLog.Log.Debug($"New moviment ignored. Date from device ({movementDate:yyyy-MM-dd HH:mm:ss}) is greater than today ({DateTime.Now:yyyy-MM-dd HH:mm:ss}), employee number: {enrollNumber}, idDevice: {idDevice}");
                    return false;
                }

                // Get Device Information
                DataTable dtDevices = _logic.DbMethods.getDevicesById(idDevice);
                // A punch from an unknown device is discarded before the employee lookup.
                if (dtDevices == null || dtDevices.Rows.Count == 0)
                {
                    AppLog.Log.Debug("device not found: " + idDevice);
                    return false;
                }

                // dtLastMovement first holds the last movement used for the tolerance check, and
                // is replaced later before classification.
                DataTable dtLastMovement = null;

                // Get Employee Information
                if (idEmployees == "")
                {
                    // The lookup tries the device enrollment number first and falls back to the
                    // employee number only when that returns an empty table (not null).
                    DataTable dtEmployee = _logic.DbMethods.GetEmployeeFromDeviceNumber(enrollNumber, false);
                    if (dtEmployee != null && dtEmployee.Rows.Count == 0)
                    {
                        dtEmployee = _logic.DbMethods.GetEmployeeFromNumber(enrollNumber, false, false);
                    }
                    if (dtEmployee != null && dtEmployee.Rows.Count > 0)
                    {
                        idEmployees = dtEmployee.Rows[0]["idEmployees"].ToString();
                        nameEmployee = dtEmployee.Rows[0]["name"].ToString();
                    }
                }

                // Verify if employee was found
                if (idEmployees != "")
                {
                    // On a device flagged exclusive for tasks, any punch without a work code is
                    // given code "11". A DBNull in that column makes Convert.ToBoolean throw,
                    // which is caught below.
                    if (Convert.ToBoolean(dtDevices.Rows[0]["exclusiveTaskDevice"]) && !SharedUtils.IsWorkCodeMovement(workCode))
                    {
                        workCode = "11";
                        AppLog.Log.Debug("Device is exclusive for tasks");
                    }

                    dtLastMovement = _logic.DbMethods.GetLastMovimentFromDateTime(1, idEmployees, movementDate);

                    if (verifyOtherMovs)
                    {
                        // The log entry is written before the duplicate check, so rejected punches
                        // are still logged.
                        _logic.DbMethods.AddMovimentsLogs(idEmployees, movementDate, movementDate.Day, movementDate.Month, movementDate.Year, verifyMethod, idDevice);

                        // Exact duplicates are tested before the minimum-interval tolerance.
                        // Either one rejects the punch when verifyOtherMovs is true.
                        if (IsDuplicatedMoviment(movementDate, idEmployees, true))
                        {
                            AppLog.Log.Debug($"Already exist movement in database, number: {enrollNumber}, date: {SharedUtils.DateTimeToString(movementDate, "yyyy-MM-dd HH:mm:ss")}, idDevice: {idDevice}");
                            return false;
                        }
                        else if (IgnoreMinInterval(idEmployees, movementDate, dtLastMovement))
                        {
                            AppLog.Log.Debug($"Already has moviment in tolerance, idEmployees: {idEmployees}, number: {enrollNumber}, date: {movementDate}");
                            return false;
                        }
                    }
                }
                else
                {
                    // When no employee matches, the enrollment number is passed to
                    // CheckIfTaskAsEmployee and its result is returned directly.
                    return CheckIfTaskAsEmployee(enrollNumber.ToString(), movementDate);
                }

                bool isHoliday = VerifyHolidays((DateTime)pDate, idEmployees);
                bool isEmployeeOnVacation = IsEmployeeOnVacations(idEmployees, (DateTime)pDate, out int registryId);

                // A schedule is looked up only when the caller did not supply one. The lookup
                // parses idEmployees as a Guid.
                if (schedule == null)
                {
                    schedule = GetScheduleFromMovementDate(Guid.Parse(idEmployees), movementDate);
                }

                CheckMovementsParameters(idEmployees, workCode, movementDate, idDevice, "", "", schedule, true);

                // The dispatch mirrors RecalcMovements: work-code classification first, then task
                // codes, then time movements.
                if (_logic.Parameters.ParametersDto.TimeMovementsClassifiedWithWorkCode && !SharedUtils.IsWorkCodeMovement(workCode))
                {
                    return ProcessTimeMovementsClassifiedWithWorkCode(enrollNumber.ToString(), workCode, update, movementDate, idEmployees, nameEmployee, schedule, idDevice, tnaEvent);
                }
                else
                {
                    ReasonDto reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.Code == workCode);

                    if (reason == null && SharedUtils.IsWorkCodeMovement(workCode))
                    {
                        return ProcessTaskMovement(idEmployees, workCode, movementDate, idDevice, nameEmployee, schedule, tnaEvent, update);
                    }
                    else
                    {
                        // The previous time movement is searched from the schedule's start of day
                        // up to one second before this punch, so a movement at the same instant is
                        // excluded.
                        dtLastMovement = _logic.DbMethods.GetLastTimeMovementFromInterval(1, idEmployees, schedule.StartOfDay, movementDate.AddSeconds(-1));

                        // Automatic and manual processing receive the same context, and manual
                        // processing also gets attState and enrollNumber.
                        if (_logic.Parameters.ParametersDto.AutomaticAnalyseMovs)
                        {
                            return ProccessAutomaticAnalyseMovements(schedule, isEmployeeOnVacation, isHoliday, idEmployees, movementDate, dtLastMovement, update, nameEmployee, idDevice, workCode, tnaEvent, reason);
                        }
                        else
                        {
                            return ProccessManualMovements(schedule, isEmployeeOnVacation, isHoliday, idEmployees, movementDate, dtLastMovement, update, nameEmployee, idDevice, workCode, tnaEvent, attState, enrollNumber, reason);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error processing new moviment: " + ex.Message, ex);
            }

            // Reached only after an exception, since every path in the try block returns.
            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}New movement end: idDevice: {idDevice}; enrollNumber: {enrollNumber}; date: {movementDate}");
            return false;
        }
    }
}
