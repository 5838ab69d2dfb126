/*
 * Turns raw input into time-tracking records and daily totals, as part of the Core class. Pending
 * task-terminal rows are resolved to an employee, a device and a task code, creating the task when
 * it is unknown, then recorded through NewMoviment and marked with a status. A rejected movement
 * outside the schedule can cause a missing entry, exit or break movement to be created at the
 * scheduled time. Break processing scans a day's movements to flag break pairs as ignored and to
 * record absences for overruns. Other methods find which geographic zone contains a coordinate,
 * checking the zone's hours, and set meal and compensatory-break values on a WorkResumeDto, all
 * through the shared _logic object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web.SessionState;
using DataLayer;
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
        /// Reads the pending task movement rows and hands each one to the overload below, which
        /// resolves and records it. The overload catches its own errors, so a failing row does not
        /// stop the others, but a bad date value read in this loop ends the whole pass through the
        /// outer catch.
        /// </summary>
        public void processTaskMoviments()
        {
            try
            {
                var dtMovements = _logic.DbMethods.GetTaskMoviments(1, "");
                if (dtMovements != null && dtMovements.Rows.Count > 0)
                {
                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Task moviments not trated: " + dtMovements.Rows.Count);

                    for (int i = 0; i < dtMovements.Rows.Count; i++)
                    {
                        processTaskMoviments(dtMovements.Rows[i]["idTaskManagementMoviments"].ToString(), dtMovements.Rows[i]["cardNumber"].ToString(), dtMovements.Rows[i]["taskNumber"].ToString(), Convert.ToDateTime(dtMovements.Rows[i]["date"]), dtMovements.Rows[i]["ip"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : ""), ex);
            }
        }

        /// <summary>
        /// Records one task movement read from a terminal. The card number picks the employee, the
        /// terminal IP picks the device and cost center, and the task number is resolved to a task
        /// code before a movement is created. The row is marked 1 when NewMoviment succeeds and 2
        /// when no employee matches the card; in every other outcome, including an error, its
        /// status is left unchanged.
        /// </summary>
        public void processTaskMoviments(string idTaskManagementMoviments, string cardNumber, string taskNumber, DateTime date, string ip)
        {
            try
            {
                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "taskNumber before: " + taskNumber);
                // The raw number is reduced to what Utils.GetNumbers returns and any percent signs
                // are removed, so every lookup below uses that normalized value; the before and
                // after values are logged to trace the change.
                taskNumber = Utils.GetNumbers(taskNumber).Replace("%", "");
                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "taskNumber after: " + taskNumber);

                // Defaults from AppIdentifiers are used when no device is registered for the IP; a
                // match replaces both the device and its cost center, and that cost center is also
                // used if a task has to be created.
                string idDevice = AppIdentifiers.idDevices.ToString();
                string idCostCenter = AppIdentifiers.idCostCenter.ToString();

                DataTable dtDevice = _logic.DbMethods.GetDeviceByIp(ip);
                if (dtDevice != null && dtDevice.Rows.Count > 0)
                {
                    idDevice = dtDevice.Rows[0]["idDevices"].ToString();
                    idCostCenter = dtDevice.Rows[0]["idCostCenter"].ToString();
                }

                var dtUsers = _logic.DbMethods.GetEmployeeFromCardNumberWithoutUser(cardNumber);

                if (dtUsers != null && dtUsers.Rows.Count > 0)
                {
                    string taskCode = "";
                    // Task resolution tries the normalized number as a code first, then as a
                    // barcode number, in which case the matching task's own code is used; only
                    // when both lookups miss is a new task created.
                    var dtTasks = _logic.DbMethods.getTaskManagementByCode(taskNumber);

                    if (dtTasks != null && dtTasks.Rows.Count > 0)
                    {
                        taskCode = taskNumber;
                    }
                    else
                    {
                        dtTasks = _logic.DbMethods.getTaskManagementByBarcodeNumber(taskNumber);
                        if (dtTasks != null && dtTasks.Rows.Count > 0)
                        {
                            taskCode = dtTasks.Rows[0]["code"].ToString();
                        }
                        else
                        {
                            // The id "-1" asks for a new record, with the task number passed in
                            // several of its fields and the cost center chosen above. A returned
                            // "-1" means creation failed, which leaves taskCode empty and skips
                            // the movement.
                            var result = _logic.DbMethods.AddOrUpdateTaskManagement("-1", taskNumber, taskNumber, AppIdentifiers.idTaskManagementProfileTask.ToString(), 1, taskNumber, "",
                                                                              "", Guid.Empty.ToString(), 0, 0, 0, 0, idCostCenter, taskNumber, "", DateTime.Now.Date,
                                                                              "", "", null, "", "", "", "", "", "", "", "", "", "", false);
                            if (result != "-1")
                            {
                                taskCode = taskNumber;
                            }
                        }
                    }
                    if (taskCode != "")
                    {
                        // The employee's number, id and name come from the first row matching the
                        // card, and the task code is passed along with the terminal's date and
                        // device.
                        if (_logic.Core.NewMoviment(idDevice, 0, date, Convert.ToInt32(dtUsers.Rows[0]["number"]), 0, false, taskCode, false, -1,
                                                    dtUsers.Rows[0]["idEmployees"].ToString(), dtUsers.Rows[0]["name"].ToString()))
                        {
                            // Only a successful movement marks the row as 1; a false result leaves
                            // its status as it was.
                            _logic.DbMethods.UpdateTaskManagementMoviments(idTaskManagementMoviments, 1);
                        }
                    }
                }
                else
                {
                    // No employee carries this card number, so the row is marked 2 without trying
                    // to resolve the task at all.
                    _logic.DbMethods.UpdateTaskManagementMoviments(idTaskManagementMoviments, 2);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : ""), ex);
            }
        }

        /// <summary>
        /// When the employee's parameters enable it, a rejected movement lying outside the
        /// scheduled windows causes the matching scheduled movement to be created, provided no
        /// confirmed movement already exists in that window. The movement is looked up by id in
        /// dtMovements and its date picks the case: before the entry window creates an entry at the
        /// scheduled entry hour, after the exit window creates an exit at the scheduled exit hour,
        /// and a break movement inside the day is checked against each break. Any error, including
        /// an unparsable id, is logged and swallowed.
        /// </summary>
        public void CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(string idEmployees, string idMoviments, DataTable dtMovements)
        {
            try
            {
                // The employee is taken from the cached auxiliary table rather than the database;
                // an unknown id returns without doing anything.
                EmployeeDto employeeDto = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployees));
                if (employeeDto == null) return;
                EmployeeParameterSettings employeeParameters = _logic.Core.GetEmployeeParametersDto(employeeDto);
                if (employeeParameters.RejectedMovementsOutsideScheduleCreateMovementOnSchedule)
                {
                    // The id is inserted into a DataTable filter expression, so it must be a plain
                    // value such as a Guid string; no matching row ends the check.
                    DataRow[] selectedMovementRows = dtMovements.Select(string.Format("idMoviments = '{0}'", idMoviments));
                    if (selectedMovementRows.Length == 0) return;
                    DateTime date = Convert.ToDateTime(selectedMovementRows[0]["date"]);
                    string movementType = selectedMovementRows[0]["movimentType"].ToString();
                    ScheduleDto schedule = _logic.Core.GetScheduleFromDate(idEmployees, date);
                    // Days without a schedule have no windows to compare against, so nothing is
                    // created.
                    if (schedule == null || !schedule.EmployeeHasSchedule) return;
                    if (date < schedule.StartEntryHourDate)
                    {
                        // Only confirmed movements inside the entry window count; if one exists
                        // the employee already has an entry and nothing is added. A null list also
                        // adds nothing.
                        var movements = _logic.Database.GetMovementListDto(new List<Guid> { Guid.Parse(idEmployees) }, schedule.StartEntryHourDate, schedule.StopEntryHourDate, true, false, (int)SituationMovements.Confirmed);
                        if (movements != null && movements.Count == 0)
                        {
                            // The new entry is placed at the scheduled entry hour, not at the
                            // rejected movement's time, with the absence-check source and the
                            // current user's id.
                            _logic.Core.AddMovementDto(schedule.EntryHourDate, Guid.Parse(idEmployees), MovementSource.FromAbsenceCheck, AppIdentifiers.idMovimentsTypeEntryWork, null,
                                "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0D, 0D, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null);
                        }
                    }
                    else if (date > schedule.StopExitHourDate)
                    {
                        // Mirror of the entry case: a movement after the exit window looks for a
                        // confirmed movement in the exit window and, when none is found, creates
                        // an exit at the scheduled exit hour.
                        var movements = _logic.Database.GetMovementListDto(new List<Guid> { Guid.Parse(idEmployees) }, schedule.StartExitHourDate, schedule.StopExitHourDate, true, false, (int)SituationMovements.Confirmed);
                        if (movements != null && movements.Count == 0)
                        {
                            _logic.Core.AddMovementDto(schedule.ExitHourDate, Guid.Parse(idEmployees), MovementSource.FromAbsenceCheck, AppIdentifiers.idMovimentsTypeExitWork, null,
                                "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0D, 0D, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null);
                        }
                    }
                    else if (movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString() || movementType == AppIdentifiers.idMovimentsTypeExitForBreak.ToString())
                    {
                        // Movements within the day's bounds are only handled when they are break
                        // movements. Each break is checked independently and the loop never stops
                        // early, so a movement earlier than several breaks can create one movement
                        // per break. A break's entry hour receives an exit-for-break movement and
                        // its exit hour an entry-after-break movement.
                        foreach (BreakDto breakDto in schedule.BreaksList)
                        {
                            if (date < breakDto.StartEntryHourDate)
                            {
                                var movements = _logic.Database.GetMovementListDto(new List<Guid> { Guid.Parse(idEmployees) }, breakDto.StartEntryHourDate, breakDto.StopEntryHourDate, true, false, (int)SituationMovements.Confirmed);
                                if (movements != null && movements.Count == 0)
                                {
                                    _logic.Core.AddMovementDto(breakDto.EntryHourDate, Guid.Parse(idEmployees), MovementSource.FromAbsenceCheck, AppIdentifiers.idMovimentsTypeExitForBreak, null,
                                        "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0D, 0D, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null);
                                }
                            }
                            else if (date > breakDto.StopExitHourDate)
                            {
                                // After the break's exit window, a missing confirmed movement
                                // there produces an entry-after-break at the break's exit hour.
                                var movements = _logic.Database.GetMovementListDto(new List<Guid> { Guid.Parse(idEmployees) }, breakDto.StartExitHourDate, breakDto.StopExitHourDate, true, false, (int)SituationMovements.Confirmed);
                                if (movements != null && movements.Count == 0)
                                {
                                    _logic.Core.AddMovementDto(breakDto.ExitHourDate, Guid.Parse(idEmployees), MovementSource.FromAbsenceCheck, AppIdentifiers.idMovimentsTypeEntryAfterBreak, null,
                                        "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0D, 0D, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : ""), ex);
            }
        }

        /// <summary>
        /// Scans a day's movements for each break marked ProccessTimeAndMovs, pairs an exit with
        /// the movement that follows it as that break, sets IgnoreToBreakTime and IgnoreMove on
        /// both, and records absences through CheckIfCanAddAbsence for time beyond the break.
        /// tsTotalAbsences is passed by reference to that call, so the caller's total can change.
        /// Each break claims at most one pair, because the movement loop breaks as soon as a pair
        /// is handled.
        /// </summary>
        public void ProccessTimeAndMovsFromBreaks(Guid idEmployees, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList,
                                                  List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            try
            {
                // With two movements or fewer there is no inner exit and return to pair, so breaks
                // are not examined.
                if (todayTimeMovementsList.Count > 2 && schedule.BreaksList.Count > 0)
                {
                    for (int indexBreak = 0; indexBreak < schedule.BreaksList.Count; indexBreak++)
                    {
                        BreakDto breakDto = schedule.BreaksList[indexBreak];
                        if (breakDto.ProccessTimeAndMovs)
                        {
                            // The first and last movements are never treated as break movements;
                            // because i stops before the last index, every movement examined has a
                            // successor.
                            for (int i = 1; i < todayTimeMovementsList.Count - 1; i++)
                            {
                                MovementDto movement = todayTimeMovementsList[i];
                                DateTime movementDateTime = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement);
                                // qualquer saída
                                if (SharedUtils.IsExitMovement(movement.MovimentType))
                                {
                                    // se a saída ocorre no intervalo do RefeitorioPorLocais
                                    if (movementDateTime >= breakDto.StartEntryHourDate && movementDateTime <= breakDto.StopExitHourDate)
                                    {
                                        // se não for o último movimento
                                        if (i + 1 < todayTimeMovementsList.Count)
                                        {
                                            MovementDto nextMovement = todayTimeMovementsList[i + 1];
                                            DateTime nextMovementDateTime = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMovement);
                                            // Gap between the exit and the following movement,
                                            // using the same seconds handling as the exit.
                                            TimeSpan tsBetween = nextMovementDateTime - movementDateTime;
                                            // A gap longer than twice the break duration that ends
                                            // after the next break's entry window opens is taken
                                            // to span more than this break, so the exit is not
                                            // claimed here and the scan moves on without flagging
                                            // anything. For example, with a 30 minute break, a 90
                                            // minute gap returning after the next break's window
                                            // start is skipped.
                                            if (tsBetween > (breakDto.TsDuration + breakDto.TsDuration) && indexBreak + 1 < schedule.BreaksList.Count &&
                                                nextMovementDateTime > schedule.BreaksList[indexBreak + 1].StartEntryHourDate)
                                            {
                                                continue;
                                            }

                                            // From here the pair is claimed for this break, so the
                                            // next movement is flagged before any absence is
                                            // computed.
                                            nextMovement.IgnoreToBreakTime = true;
                                            nextMovement.IgnoreMove = true;

                                            // An interval wider than the duration means the break
                                            // may start anywhere in its window, so only time
                                            // beyond the duration is an absence, placed just
                                            // before the return. For example, a 60 minute break
                                            // with a 75 minute gap records 15 minutes ending at
                                            // the return time.
                                            if (breakDto.TsInterval > breakDto.TsDuration)
                                            {
                                                if (tsBetween > breakDto.TsDuration)
                                                {
                                                    TimeSpan tsFalta = tsBetween - breakDto.TsDuration;
                                                    CheckIfCanAddAbsence(idEmployees, nextMovementDateTime.Add(-tsFalta), nextMovementDateTime, AppIdentifiers.idReasonsFault,
                                                                         false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                                                }
                                            }
                                            else
                                            {
                                                // With a fixed break, lateness counts only when the
                                                // return comes after the exit window closes, running
                                                // from the scheduled break end to the actual return.
                                                if (nextMovementDateTime > breakDto.StopExitHourDate)
                                                {
                                                    CheckIfCanAddAbsence(idEmployees, breakDto.ExitHourDate, nextMovementDateTime, AppIdentifiers.idReasonsFault,
                                                                        false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                                                }
                                            }

                                        }
                                        // The exit is flagged in both the flexible and fixed
                                        // cases, and the loop stops so this break claims no other
                                        // pair.
                                        movement.IgnoreToBreakTime = true;
                                        movement.IgnoreMove = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Se o proximo movimento é uma entrada, e sabemos que o Refeitorio porLocal não pode ser 0, logo não pode ser o ultimo movimento
                                        // Logo esta saida é para o refeitorio porque não está no horário do refeitorio porlocal
                                        if ((i + 1) < (todayTimeMovementsList.Count - 1))
                                        {
                                            MovementDto nextMovement = todayTimeMovementsList[i + 1];
                                            DateTime nextMovementDateTime = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMovement);
                                            // An exit outside the window is only paired when the
                                            // next movement is an entry; otherwise the scan
                                            // continues with the following movement.
                                            bool nextIsEntry = SharedUtils.IsEntryMovement(nextMovement.MovimentType);
                                            if (nextIsEntry)
                                            {
                                                // se o proximo movimento é dentro do intervado do RefeitorioPorLocal
                                                if (nextMovementDateTime >= breakDto.StartEntryHourDate && nextMovementDateTime <= breakDto.StopExitHourDate)
                                                {
                                                    // The return falls inside the window while the exit
                                                    // came earlier. A flexible break again counts only
                                                    // the excess over the duration; a fixed break counts
                                                    // the early departure, from the exit to the
                                                    // scheduled break start, when the exit precedes the
                                                    // window.
                                                    if (breakDto.TsInterval > breakDto.TsDuration)
                                                    {
                                                        TimeSpan tsBetween = nextMovementDateTime - movementDateTime;
                                                        if (tsBetween > breakDto.TsDuration)
                                                        {
                                                            TimeSpan tsFalta = tsBetween - breakDto.TsDuration;
                                                            CheckIfCanAddAbsence(idEmployees, nextMovementDateTime.Add(-tsFalta), nextMovementDateTime, AppIdentifiers.idReasonsFault,
                                                                                false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (movementDateTime < breakDto.StartEntryHourDate)
                                                        {
                                                            CheckIfCanAddAbsence(idEmployees, movementDateTime, breakDto.EntryHourDate, AppIdentifiers.idReasonsFault,
                                                                                false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                                                        }
                                                    }
                                                    nextMovement.IgnoreToBreakTime = true;
                                                    nextMovement.IgnoreMove = true;
                                                    movement.IgnoreToBreakTime = true;
                                                    movement.IgnoreMove = true;
                                                    break;
                                                }
                                                else
                                                {
                                                    // se a saída está a esquerda do intervalo do RefeitorioPorLocal
                                                    if (movementDateTime < breakDto.StartEntryHourDate && nextMovementDateTime > breakDto.StopExitHourDate)
                                                    {
                                                        // Here the exit precedes the window and the return
                                                        // follows it, so the whole break lies inside the
                                                        // gap. A flexible break counts the excess over the
                                                        // duration; a fixed break records two absences,
                                                        // before the scheduled start and after the scheduled
                                                        // end. For example, exit 11:50, break 12:00 to 13:00
                                                        // and return 13:20 give 10 and 20 minutes.
                                                        if (breakDto.TsInterval > breakDto.TsDuration)
                                                        {
                                                            TimeSpan tsBetween = nextMovementDateTime - movementDateTime;
                                                            if (tsBetween > breakDto.TsDuration)
                                                            {
                                                                TimeSpan tsFalta = tsBetween - breakDto.TsDuration;
                                                                CheckIfCanAddAbsence(idEmployees, nextMovementDateTime.Add(-tsFalta), nextMovementDateTime, AppIdentifiers.idReasonsFault,
                                                                                     false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            CheckIfCanAddAbsence(idEmployees, movementDateTime, breakDto.EntryHourDate, AppIdentifiers.idReasonsFault,
                                                                                false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                                                            CheckIfCanAddAbsence(idEmployees, breakDto.ExitHourDate, nextMovementDateTime, AppIdentifiers.idReasonsFault,
                                                                                false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                                                        }
                                                        // Only this straddling case claims the pair; an
                                                        // entry outside the window that does not straddle it
                                                        // leaves both movements unflagged.
                                                        nextMovement.IgnoreToBreakTime = true;
                                                        nextMovement.IgnoreMove = true;
                                                        movement.IgnoreToBreakTime = true;
                                                        movement.IgnoreMove = true;
                                                        break;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so flags and absences applied before the
                // failure remain in place.
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : ""), ex);
            }
        }

        /// <summary>
        /// Returns the id of the first zone whose circle or polygon contains the given coordinate,
        /// searching the employee's assigned zones or, when all zones are allowed or no employee is
        /// given, every active zone. An empty string means no employee row, no usable coordinate or
        /// no matching zone. When an employee is given and checkHour is true, a match is also
        /// checked against the zone's start and end hours and "-1" is returned outside them.
        /// </summary>
        public string CheckActualEmployeeZone(string idEmployee, string latitude, string longitude, bool checkHour=true)
        {
            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Check actual employee zone: " + latitude + " " + longitude);

            List<Polygons> polygonsList = new List<Polygons>();
            string idZone = "";
            try
            {
                DataTable dtZones = null;
                DataTable dtEmployee = null;
                if (!string.IsNullOrEmpty(idEmployee))
                {
                    dtEmployee = _logic.DbMethods.getEmployee(idEmployee, true);
                    if (dtEmployee == null || dtEmployee.Rows.Count == 0)
                    {
                        return idZone;
                    }
                    // allowAllZones of 0 restricts the search to the zones assigned to the
                    // employee; any other value uses every active zone.
                    if (Convert.ToInt32(dtEmployee.Rows[0]["allowAllZones"]) == 0)
                    {
                        dtZones = _logic.DbMethods.GetEmployeesZones(idEmployee);
                    }
                    else
                    {
                        dtZones = _logic.DbMethods.GetZones("", onlyActive:true);
                    }
                }
                else
                {
                    dtZones = _logic.DbMethods.GetZones("", onlyActive: true);
                }
                // A latitude or longitude of exactly "0" is treated as missing; this check comes
                // after the zone query, so the employee and zone lookups still run.
                if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude) || latitude == "0" || longitude == "0")
                {
                    return "";
                }
                // Each zone's polygon rows are folded into polygonsList by idPolygons: the first
                // row for a polygon creates it with its type, radius and first coordinate string,
                // and each later row appends one more coordinate string, so vertices keep the
                // order the rows come back in.
                foreach (DataRow dr in dtZones.Rows)
                {
                    DataTable dtPolygons = _logic.DbMethods.GetPolygons(dr["idZones"].ToString());
                    dtPolygons.Columns.Add("Position", typeof(double));
                    foreach (DataRow dr2 in dtPolygons.Rows)
                    {
                        if (!polygonsList.Where(x => x.idPolygons == Guid.Parse(dr2["idPolygons"].ToString())).Any())
                        {
                            polygonsList.Add(new Polygons()
                            {
                                idPolygons = Guid.Parse(dr2["idPolygons"].ToString()),
                                idZones = Guid.Parse(dr2["idZones"].ToString()),
                                type = dr2["type"].ToString(),
                                coordinates = new List<Coordinates>(),
                                radius = dr2["radius"].ToString()
                            });
                            polygonsList.Last().coordinates.Add(new Coordinates()
                            {
                                coordinates = dr2["coordinates"].ToString()
                            });
                        }
                        else if (polygonsList.Where(x => x.idPolygons == Guid.Parse(dr2["idPolygons"].ToString())).Any())
                        {
                            polygonsList.Where(x => x.idPolygons == Guid.Parse(dr2["idPolygons"].ToString())).FirstOrDefault().coordinates
                                .Add(new Coordinates() { coordinates = dr2["coordinates"].ToString() });
                        }
                    }
                }

                if (polygonsList.Count > 0)
                {
                    // Zones are tested in list order and the loop stops at the first hit, so
                    // overlapping zones resolve to whichever polygon was read first.
                    foreach (Polygons pol in polygonsList)
                    {
                        double Lat = SharedUtils.GetDouble(latitude, 0);
                        double Long = SharedUtils.GetDouble(longitude, 0);
                        // A circle uses only its first coordinate string as the center, read as
                        // latitude then longitude; the distance is multiplied by 1000 before the
                        // comparison with the radius, and a point exactly on the radius counts as
                        // outside.
                        if (pol.type.Equals("circle"))
                        {

                            string[] coords = pol.coordinates[0].coordinates.Split(',');
                            if (coords.Length >= 2)
                            {

                                double _Lat = SharedUtils.GetDouble(coords[0].Trim(), 0);
                                double _Long = SharedUtils.GetDouble(coords[1].Trim(), 0);
                                double Rad = SharedUtils.GetDouble(pol.radius.Trim(), 0);

                                if (Utils.GetDistance(Lat, Long, _Lat, _Long) * 1000 < Rad)
                                {
                                    idZone = pol.idZones.ToString();
                                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "idZones: " + idZone);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A polygon gets one vertex per coordinate string, placed at that
                            // string's position in the list; a string without a comma leaves its
                            // slot at the default point (0, 0).
                            var points = new PointF[pol.coordinates.Count];
                            points.Initialize();

                            foreach (Coordinates point in pol.coordinates)
                            {
                                string[] par = point.coordinates.Split(',');
                                if (par.Length >= 2)
                                {
                                    double xx = SharedUtils.GetDouble(par[0].Trim(), 0);
                                    double yy = SharedUtils.GetDouble(par[1].Trim(), 0);

                                    points[pol.coordinates.IndexOf(point)] = new PointF(Convert.ToSingle(xx), Convert.ToSingle(yy));
                                }
                            }
                            // The current location is passed in the same latitude, longitude order
                            // as the stored vertices.
                            if (Utils.IsCurrentLocationInPolygon(points, new PointF(Convert.ToSingle(Lat), Convert.ToSingle(Long))))
                            {
                                idZone = pol.idZones.ToString();
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "idZones: " + idZone);
                                break;
                            }
                        }
                    }
                }
                // The hour check needs the employee row and zone table from the lookup above and
                // reads the matched zone's startHour and endHour, keeping only their time of day.
                if (!string.IsNullOrEmpty(idZone) && dtEmployee?.Rows.Count > 0 && dtZones?.Rows.Count > 0 && checkHour)
                {
                    DataRow[] rows = dtZones.Select("idZones = '" + idZone + "'");
                    if (rows.Length > 0)
                    {
                        DateTime startDateTime = Convert.ToDateTime(rows[0]["startHour"].ToString());
                        DateTime endDateTime = Convert.ToDateTime(rows[0]["endHour"].ToString());
                        // Zone hours are moved onto today's date. An end earlier than the start
                        // means the window crosses midnight. For example, 22:00 to 06:00 becomes
                        // today 22:00 to tomorrow 06:00. In the early morning the previous
                        // evening's window is used instead, yesterday 22:00 to today 06:00.
                        startDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, startDateTime.Hour, startDateTime.Minute, startDateTime.Second);
                        endDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, endDateTime.Hour, endDateTime.Minute, endDateTime.Second);
                        if (endDateTime < startDateTime)
                        {
                            if (DateTime.Now <= endDateTime)
                            {
                                startDateTime = startDateTime.AddDays(-1);
                            }
                            else
                            {
                                endDateTime = endDateTime.AddDays(1);
                            }
                        }
                        // The window is inclusive at both ends; a zone matched outside it yields
                        // "-1", which differs from the empty string returned when no zone matches.
                        if (DateTime.Now >= startDateTime && DateTime.Now <= endDateTime)
                        {
                            return idZone;
                        }
                        return "-1";
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged through LogExceptions, and whatever zone was found before the
                // failure is still returned.
                _logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
            }
            return idZone;
        }

        /// <summary>
        /// Sets Meal to 1 when the day's effective work exceeds a threshold, and otherwise leaves
        /// Meal as it was. A scheduled day uses MinimumWokTimeToCountMeal and a day without
        /// schedule uses MinimumWokTimeOnDayOffToCountMeal, each only when positive. If the
        /// applicable one is zero or less, the fallback needs more than half of
        /// MinWorkHoursTimeSpan; for example, with 480 minutes required, 241 effective minutes set
        /// Meal.
        /// </summary>
        public void CalculateMeal(WorkResumeDto workResume, ScheduleDto schedule)
        {
            //calculate Refeitorio
            if ((_logic.Parameters.ParametersDto.MinimumWokTimeToCountMeal > 0) && schedule.EmployeeHasSchedule)
            {
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > _logic.Parameters.ParametersDto.MinimumWokTimeToCountMeal)
                {
                    workResume.Meal = 1;
                }

            }
            else if ((_logic.Parameters.ParametersDto.MinimumWokTimeOnDayOffToCountMeal > 0) && !schedule.EmployeeHasSchedule)
            {
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > _logic.Parameters.ParametersDto.MinimumWokTimeOnDayOffToCountMeal)
                {
                    workResume.Meal = 1;
                }

            }
            else
            {
                if (workResume.MinWorkHoursTimeSpan.TotalMinutes / 2 < workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes)
                {
                    workResume.Meal = 1;
                }
            }
        }
        /// <summary>
        /// Applies the minutes from CalculateCompensatoryBreakMinutes to the work resume. Without
        /// PackageHourDay, on a weekly complementary break, or when the break comes from rest hours
        /// between shifts, the given minutes are added to CompensatoryBreak and also set
        /// CompensatoryBreakSeconds. Otherwise, when the package excludes night work, the minutes
        /// are recomputed as 25% of extra night time. The discount is then subtracted from the
        /// seconds in every case, so when neither branch applies the seconds only decrease.
        /// </summary>
        public void CalculateCompensatoryBreak(EmployeeParameterSettings employeeParameters, ScheduleDto schedule, WorkResumeDto workResume, double compensatoryBreakMinutes, TimeSpan discountFromCompensatoryBreakTime)
        {
            if (!employeeParameters.PackageHourDay || schedule.WeeklyComplementaryBreak || _logic.Parameters.ParametersDto.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts)
            {
                workResume.CompensatoryBreak = workResume.CompensatoryBreak.AddMinutes(compensatoryBreakMinutes);
                // CompensatoryBreakSeconds is overwritten rather than accumulated, while
                // CompensatoryBreak is advanced; for example, 40 minutes sets it to 2400 seconds.
                workResume.CompensatoryBreakSeconds = (int)(compensatoryBreakMinutes * 60D);
            }
            else if (employeeParameters.HourPackageNotCountNightWork)
            {
                // The minutes passed in are replaced; for example, 120 minutes of extra night time
                // gives 30 minutes, or 1800 seconds.
                compensatoryBreakMinutes = workResume.ExtraNightTimeSpan.TotalMinutes * 0.25;
                workResume.CompensatoryBreak = workResume.CompensatoryBreak.AddMinutes(compensatoryBreakMinutes);
                workResume.CompensatoryBreakSeconds = (int)(compensatoryBreakMinutes * 60D);
            }
            // For example, 2400 seconds with a 10 minute discount leaves 1800; a discount larger
            // than the credit makes the value negative.
            workResume.CompensatoryBreakSeconds -= (int)discountFromCompensatoryBreakTime.TotalSeconds;
        }
        /// <summary>
        /// Computes compensatory break minutes in one of two ways. With the rest-hours parameter on
        /// and a scheduled day, it is how far the next day's scheduled entry falls inside 11 hours
        /// after today's scheduled exit; otherwise it is 25% of all extra, weekly complementary
        /// break and holiday time.
        /// </summary>
        public double CalculateCompensatoryBreakMinutes(WorkResumeDto workResume, ScheduleDto schedule, DateTime date,
                                                        EmployeesWorkResumeInformation employeesWorkResumeInformation)
        {
            double compensatoryBreakMinutes = 0;
            if (_logic.Parameters.ParametersDto.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts && schedule.EmployeeHasSchedule)
            {
                // The next day's schedule must be present in SchedulesDictionary; a missing key
                // throws KeyNotFoundException, which this method does not catch.
                ScheduleDto nextDaySchedule = employeesWorkResumeInformation.SchedulesDictionary[date.Date.AddDays(1)];
                if (nextDaySchedule.EmployeeHasSchedule)
                {
                    // For example, an exit at 22:00 gives 09:00 the next day; a next entry at
                    // 08:00 yields 60 minutes, and an entry at 09:00 or later yields 0.
                    DateTime d11hours = schedule.ExitHourDate.AddHours(11);
                    if (d11hours > nextDaySchedule.EntryHourDate)
                    {
                        compensatoryBreakMinutes = (d11hours - nextDaySchedule.EntryHourDate).TotalMinutes;
                    }
                }
            }
            else
            {
                // For example, 60 diurnal and 40 night extra minutes plus 100 holiday minutes
                // total 200, giving 50 minutes.
                compensatoryBreakMinutes = (workResume.ExtraDiurnalTimeSpan.TotalMinutes + workResume.ExtraNightTimeSpan.TotalMinutes +
                                    workResume.WeeklyComplementaryBreakUntil8hTimeSpan.TotalMinutes + workResume.WeeklyComplementaryBreakAfter8hTimeSpan.TotalMinutes +
                                    workResume.HolidayUntil8hTimeSpan.TotalMinutes + workResume.HolidayAfter8hTimeSpan.TotalMinutes) * 0.25;
            }

            return compensatoryBreakMinutes;
        }
    }

}
