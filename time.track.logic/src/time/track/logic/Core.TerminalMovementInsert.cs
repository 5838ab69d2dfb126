/*
 * Records a terminal movement for an employee and returns the new movement's id as a string, or
 * "-1" when the movement is reported as a duplicate or any step throws. A work-code movement that
 * carries a reason and a real schedule may first create an absence. For a first entry after the
 * schedule's entry hour, the absence runs from the entry hour to the movement. For a last exit
 * before the exit hour, it runs from the movement to the exit hour. The code then sets the time
 * and access flags from the device row, the device type, tnaEvent and parameters, sometimes
 * downgrading neighbouring movements to access-only. Finally it decides visibility from the
 * schedule's tolerance windows and breaks, and hands everything to AddMovementDto.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// idEmployee and idDevice must parse as Guids, or the catch below turns the parse failure
        /// into "-1". reasonDto is optional and is only read inside the work-code absence block.
        /// justification is only written to the debug log.
        /// </summary>
        public string AddMovement(DateTime date, string idEmployee, string employeeName, string idSchedule, Guid moveType,
                string idDevice, string photo, string infoString, string workCode, int tnaEvent, ReasonDto reasonDto = null, string justification = "")
        {
            // Everything runs inside this try, so database errors, bad Guids and null results are
            // logged and reported as "-1" rather than thrown to the caller.
            try
            {
                AppLog.Log.Debug(
                    $"addMove, date: {date}, idEmployee: {idEmployee}, employeeName: {employeeName}, idSchedule: {idSchedule}, moveType: {moveType}, idDevice: {idDevice}, photo: {photo}, infoString: {infoString}, workCode: {workCode}, tnaEvent: {tnaEvent}, justification: {justification}");

                // A reported duplicate stops here before anything is written. It returns the same
                // "-1" as a failure, so a caller cannot tell the two cases apart from the return
                // value.
                if (IsDuplicatedMoviment(date, idEmployee, true))
                    return "-1";
                // The absence block needs all four conditions. The work code must count as a
                // work-code movement, and the schedule must be neither the
                // AppIdentifiers.idSchedules value nor "-1". A reason must be present, because
                // reasonDto.IdReasons is dereferenced unguarded below.
                if (SharedUtils.IsWorkCodeMovement(workCode) && idSchedule != AppIdentifiers.idSchedules.ToString() && idSchedule != "-1" && reasonDto != null)
                {
                    var schedule = new Schedules(_logic, idSchedule);

                    var moveDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);

                    moveDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                    // The schedule day starts at midnight plus HourToChangeDay. For example, a
                    // value of 05:30 gives 05:30 on the movement's calendar day, and
                    // StartPreviousDay moves that back one day.
                    moveDate = moveDate.AddHours(schedule.SchedulesDto.HourToChangeDay.Hour)
                        .AddMinutes(schedule.SchedulesDto.HourToChangeDay.Minute);

                    if (schedule.SchedulesDto.StartPreviousDay)
                    {
                        moveDate = moveDate.AddDays(-1);
                    }

                    // The window ends one second before the next day starts, so with a 05:30 start
                    // it closes at 05:29:59 the following day and covers exactly 24 hours
                    // inclusively.
                    var moveFinalDate = moveDate.AddDays(1).AddSeconds(-1);

                    // Entry and exit hours are placed on the calendar day of date, taking hour,
                    // minute and second from the schedule.
                    var entryHour = new DateTime(date.Year, date.Month, date.Day, schedule.SchedulesDto.EntryHour.Hour, schedule.SchedulesDto.EntryHour.Minute, schedule.SchedulesDto.EntryHour.Second);
                    var exitHour = new DateTime(date.Year, date.Month, date.Day, schedule.SchedulesDto.ExitHour.Hour, schedule.SchedulesDto.ExitHour.Minute, schedule.SchedulesDto.ExitHour.Second);


                    // For an entry, the code looks for movements without a work code between the
                    // day start and one second before this movement. An empty table means this is
                    // the day's first entry.
                    if (SharedUtils.IsEntryMovement(moveType, false))
                    {
                        var movementsWithoutWorkCode = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(
                            idEmployee,
                            moveDate, date.AddSeconds(-1), false);
                        // A null table skips the absence entirely, just like finding earlier
                        // movements does.
                        if (movementsWithoutWorkCode != null && movementsWithoutWorkCode.Rows.Count == 0)
                        {
                            // Only a late entry can produce an absence; an entry at or before the
                            // entry hour leaves nothing to cover.
                            if (date > entryHour)
                            {
                                // The absence lookup is widened by ten minutes on each side. For
                                // example, entry hour 09:00 and movement 09:25 give a search from
                                // 08:50 to 09:35, and any absence found there prevents a new one.
                                var startDateLate = entryHour.AddMinutes(-10);
                                var stopDateLate = date.AddMinutes(10);

                                var existingAbsences = _logic.DbMethods.GetEmployeeDatePeriodAbsencesWithInclude(idEmployee, startDateLate, stopDateLate);

                                if (existingAbsences == null || existingAbsences.Rows.Count == 0)
                                {
                                    // Only an empty string from the contingent check lets the
                                    // absence be written. Any other result silently skips it, and
                                    // the movement is still inserted.
                                    if (CheckReasonsContingent(idEmployee, "", reasonDto.IdReasons.ToString(), entryHour, date, false, true) ==
                                        "")
                                    {
                                        // The absence spans entry hour to movement time with the
                                        // supplied reason. The answers returned through the out
                                        // parameter are not used here.
                                        ProcessAbsencesToDB(Guid.Parse(idEmployee), entryHour, date,
                                            reasonDto.IdReasons, "",
                                            true, true, Guid.Empty, false, "", true, true, out var allAnwers);
                                    }
                                }
                            }
                        }
                    }
                    else if (SharedUtils.IsExitMovement(moveType, false))
                    {
                        // For an exit, the code looks for movements without a work code from one
                        // second after this movement to the end of the schedule day. An empty
                        // table means this is the day's last exit.
                        var movementsWithoutWorkCode = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(
                            idEmployee,
                            date.AddSeconds(1), moveFinalDate, false);

                        if (movementsWithoutWorkCode != null && movementsWithoutWorkCode.Rows.Count == 0)
                        {
                            // Only an early exit produces an absence. For example, exit hour 18:00
                            // and movement 17:40 give a search from 17:30 to 18:10, and the
                            // absence would run from 17:40 to 18:00.
                            if (date < exitHour)
                            {
                                var startDateLate = date.AddMinutes(-10);
                                var stopDateLate = exitHour.AddMinutes(10);

                                var existingAbsences = _logic.DbMethods.GetEmployeeDatePeriodAbsencesWithInclude(idEmployee, startDateLate, stopDateLate);

                                if (existingAbsences == null || existingAbsences.Rows.Count == 0)
                                {
                                    if (CheckReasonsContingent(idEmployee, "", reasonDto.IdReasons.ToString(), date, exitHour, false, true) ==
                                        "")
                                    {
                                        ProcessAbsencesToDB(Guid.Parse(idEmployee), date, exitHour,
                                            reasonDto.IdReasons, "",
                                            true, true, Guid.Empty, false, "", true, true, out var allAnwers);
                                    }
                                }
                            }
                        }
                    }

                }



                // These two flags are passed to AddMovementDto to mark the movement as counting
                // for time, access or both. Every path below assigns both flags before that call.
                bool mAccess;
                bool mTime;

                var allMovsTimeAndAccess = false;
                int insertType = 0;
                // When the device is not found, deviceType keeps its default identifier and both
                // flags become true.
                DataTable dtDevice = _logic.DbMethods.getDevicesById(idDevice);
                var deviceType = AppIdentifiers.idDevicesType;
                if (dtDevice != null && dtDevice.Rows.Count > 0)
                {
                    // The type column must parse as a Guid; otherwise the outer catch returns
                    // "-1".
                    deviceType = Guid.Parse(dtDevice.Rows[0]["type"].ToString());
                    try
                    {
                        // A missing or unconvertible access flag defaults to true, and the time
                        // flag below is handled the same way.
                        mAccess = Convert.ToBoolean(dtDevice.Rows[0]["isAccessDevice"]);
                    }
                    catch
                    {
                        mAccess = true;
                    }

                    try
                    {
                        mTime = Convert.ToBoolean(dtDevice.Rows[0]["isTimeDevice"]);
                    }
                    catch
                    {
                        mTime = true;
                    }

                    // This conversion has no local fallback, so a value that cannot convert aborts
                    // the whole insert through the outer catch.
                    allMovsTimeAndAccess = Convert.ToBoolean(dtDevice.Rows[0]["allMovsTimeAndAccess"]);
                }
                else
                {
                    mTime = true;
                    mAccess = true;
                }

                // For the listed device types, tnaEvent overrides the device row. A negative value
                // gives both flags. A value of 0 or 1, or a device configured as time-only, gives
                // time only. Anything else gives access only, so tnaEvent 5 on a device flagged
                // both time and access becomes access-only.
                if (deviceType == AppIdentifiers.idDevicesTypeSuprema2 ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaBioEntry ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaBioEntryW ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaBiolite ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaBiostation ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaBiostation2 ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaDStation ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaFacestation ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaXPass ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaXPassSlim ||
                    deviceType == AppIdentifiers.idDevicesTypeSupremaXStation)
                {
                    if (tnaEvent < 0)
                    {
                        mTime = true;
                        mAccess = true;
                    }
                    else if (tnaEvent == 0 || tnaEvent == 1 || (mTime && mAccess == false))
                    {
                        mTime = true;
                        mAccess = false;
                    }
                    else
                    {
                        mTime = false;
                        mAccess = true;
                    }
                }
                else
                {
                    // For other devices, only a movement flagged as both time and access is
                    // refined further. An exception in here is logged, and the insert continues
                    // with the flags as they stood when it was thrown.
                    try
                    {
                        if (mTime && mAccess)
                        {
                            var parameters = _logic.Parameters;
                            // When this parameter is set, a real work code makes the movement
                            // access-only and replaces moveType with the access-allowed type. A
                            // real work code is anything except "0", "1", "" or "-1".
                            if (parameters.ParametersDto.AccessTimeMovimentWithWorkCode)
                            {
                                if (workCode != "0" && workCode != "1" && workCode != "" && workCode != "-1")
                                {
                                    mTime = false;
                                    moveType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                }
                                else
                                {
                                    mTime = true;
                                }
                            }
                            else
                            {
                                // With allMovsTimeAndAccess set, both flags stay true and nothing
                                // else is checked.
                                if (allMovsTimeAndAccess == false)
                                {
                                    AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                     $"moviment classified with time and access");

                                    // The movement starts as access-only. The branches below
                                    // restore mTime when it turns out to be the right time
                                    // movement.
                                    mTime = false;
                                    // Without a usable schedule, the day window is simply calendar
                                    // midnight to 23:59:59. With a schedule, the same
                                    // change-of-day rule as above applies.
                                    var startDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                                    if (idSchedule != AppIdentifiers.idSchedules.ToString() && idSchedule != "-1")
                                    {
                                        var schedule = new Schedules(_logic, idSchedule);

                                        startDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                                        startDate = startDate
                                            .AddHours(schedule.SchedulesDto.HourToChangeDay.Hour)
                                            .AddMinutes(schedule.SchedulesDto.HourToChangeDay.Minute);
                                        if (schedule.SchedulesDto.StartPreviousDay)
                                        {
                                            startDate = startDate.AddDays(-1);
                                        }
                                    }

                                    var finalDate = startDate.AddDays(1).AddSeconds(-1);

                                    // TimeBetweenAccessMovs is used as minutes either side of the
                                    // movement. With 5, every movement found within date±5 minutes
                                    // is rewritten as access-allowed, and this movement stays
                                    // access-only with insertType 0. Finding none makes this one a
                                    // time movement.
                                    if (parameters.ParametersDto.TimeBetweenAccessMovs > 0)
                                    {
                                        AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                         $"TimeBetweenAccessMovs has value:{parameters.ParametersDto.TimeBetweenAccessMovs}");
                                        var tableMoviments = _logic.DbMethods.GetLastEmployeeMovimentsFromintervalAll(idEmployee,
                                            date.AddMinutes(-parameters.ParametersDto.TimeBetweenAccessMovs),
                                            date.AddMinutes(parameters.ParametersDto.TimeBetweenAccessMovs),
                                            true, date);
                                        if (tableMoviments != null && tableMoviments.Rows.Count > 0)
                                        {
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                             $"Employee has moviments in period of time access. Update moviments to access only");
                                            foreach (DataRow row in tableMoviments.Rows)
                                            {
                                                _logic.DbMethods.updateMovimentInsertType(
                                                    row["idMoviments"].ToString(), 0, false, true,
                                                    AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                                            }
                                        }
                                        else
                                        {
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                             $"Employee does not have moviments in the selected time, moviment will be time moviment");
                                            mTime = true;
                                        }
                                    }
                                    else
                                    {
                                        // Without that parameter, the movement is compared with
                                        // the day's movements that have no work code. Row 0 and
                                        // the last row are treated as the first and last movement,
                                        // so the query's row order decides the result.
                                        var tableMoviments = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(
                                            idEmployee,
                                            startDate, finalDate, false);
                                        if (tableMoviments.Rows.Count > 0)
                                        {
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                             $"Employee has moviments in the schedule");
                                            var dateFirstMoviment = Convert.ToDateTime(tableMoviments.Rows[0]["date"]);
                                            var dateLastMoviment =
                                                Convert.ToDateTime(tableMoviments.Rows[tableMoviments.Rows.Count - 1][
                                                    "date"]);
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                             $"dateFirstMoviment:{dateFirstMoviment:yyyy-MM-dd HH:mm:ss}");
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                             $"dateLastMoviment:{dateLastMoviment:yyyy-MM-dd HH:mm:ss}");
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                             $"date:{date:yyyy-MM-dd HH:mm:ss}");
                                            // A movement before the day's first one becomes a time
                                            // movement with insertType 1. The previous first is
                                            // downgraded to access-allowed only if its insertType
                                            // is "1" and the first and last dates differ. For
                                            // example, with 08:00 and 17:00 on file, a new 07:50
                                            // takes over and 08:00 is downgraded.
                                            if (date < dateFirstMoviment)
                                            {
                                                AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                                 $"Moviment before first moviment, this will be time moviment");
                                                mTime = true;
                                                insertType = 1;
                                                if (tableMoviments.Rows[0]["insertType"].ToString() == "1" &&
                                                    dateFirstMoviment != dateLastMoviment)
                                                {
                                                    AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                                     $"Update first moviment, remove time moviment");
                                                    _logic.DbMethods.updateMovimentInsertType(
                                                        tableMoviments.Rows[0]["idMoviments"].ToString(), 0, false, true,
                                                        AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                                                }
                                            }
                                            else if (date > dateLastMoviment)
                                            {
                                                // This mirrors the first-movement case for a
                                                // movement after the day's last one. A movement
                                                // falling between first and last keeps mTime false
                                                // and insertType 0, so it is recorded as access
                                                // only.
                                                AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                                 $"Moviment after last moviment, this will be time moviment");
                                                mTime = true;
                                                insertType = 1;
                                                if (tableMoviments.Rows[tableMoviments.Rows.Count - 1]["insertType"]
                                                        .ToString() == "1" &&
                                                    dateFirstMoviment != dateLastMoviment)
                                                {
                                                    AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                                     $"Update last moviment, remove time moviment");
                                                    _logic.DbMethods.updateMovimentInsertType(
                                                        tableMoviments.Rows[tableMoviments.Rows.Count - 1]["idMoviments"]
                                                            .ToString(), 0, false, true,
                                                        AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no earlier movements in the day, this movement
                                            // is the time movement and gets insertType 1.
                                            AppLog.Log.Debug($"{(_logic.ClientId != "" ? $"{_logic.ClientId} " : "")}" +
                                                             $"Does not exist moviments, this will be time moviment");
                                            mTime = true;
                                            insertType = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The error is only logged, so the insert below still runs with whatever
                        // flag values were set before the failure.
                        AppLog.Log.Error(e.Message, e);
                    }
                }

                // Visibility defaults to true, and only the out-of-schedule check below can clear
                // it.
                var showMoviment = true;

                if (idSchedule != AppIdentifiers.idSchedules.ToString())
                {
                    // The global parameter is the fallback. An employee found in
                    // AuxiliarTables.Employees uses the value from their own parameters instead.
                    var needApprovalMovOutOfSchedule = _logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
                    var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
                    if (employee != null)
                    {
                        needApprovalMovOutOfSchedule = _logic.Core.GetEmployeeParametersDto(employee)
                            .RequiredApprovalMovementsOutsideSchedule;
                    }

                    if (needApprovalMovOutOfSchedule)
                    {
                        var schedule = new Schedules(_logic, idSchedule);
                        // Schedules with Isento set skip the visibility check, so their movements
                        // stay visible.
                        if (schedule.SchedulesDto.Isento == false)
                        {
                            var dateStart = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);

                            dateStart = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                            dateStart = dateStart.AddHours(schedule.SchedulesDto.HourToChangeDay.Hour)
                                .AddMinutes(schedule.SchedulesDto.HourToChangeDay.Minute);
                            if (schedule.SchedulesDto.StartPreviousDay)
                            {
                                dateStart = dateStart.AddDays(-1);
                            }

                            var dateEnd = dateStart.AddDays(1).AddSeconds(-1);

                            var entryHour = new DateTime(date.Year, date.Month, date.Day, schedule.SchedulesDto.EntryHour.Hour,
                                schedule.SchedulesDto.EntryHour.Minute, schedule.SchedulesDto.EntryHour.Second);

                            // Entry and exit hours are shifted by a day into the schedule-day
                            // window. For example, with a 05:00 day change, an 03:00 entry is
                            // earlier than the window start and moves to 03:00 of the next day.
                            if (entryHour < dateStart) entryHour = entryHour.AddDays(1);
                            if (entryHour > dateEnd) entryHour = entryHour.AddDays(-1);

                            // The earliest accepted time is the entry hour minus StartEntryHour
                            // read as a duration. For example, entry 09:00 and StartEntryHour
                            // 01:30 give 07:30.
                            var minStartEntryHourDate = entryHour.AddHours(-schedule.SchedulesDto.StartEntryHour.Hour)
                                .AddMinutes(-schedule.SchedulesDto.StartEntryHour.Minute)
                                .AddSeconds(-schedule.SchedulesDto.StartEntryHour.Second);

                            var exitHour = new DateTime(date.Year, date.Month, date.Day, schedule.SchedulesDto.ExitHour.Hour,
                                schedule.SchedulesDto.ExitHour.Minute, schedule.SchedulesDto.ExitHour.Second);

                            if (exitHour < dateStart) exitHour = exitHour.AddDays(1);
                            if (exitHour > dateEnd) exitHour = exitHour.AddDays(-1);

                            // The latest accepted time is the exit hour plus StopExitHour. For
                            // example, exit 18:00 and StopExitHour 02:00 give 20:00.
                            var maxStopExitHourDate = exitHour.AddHours(schedule.SchedulesDto.StopExitHour.Hour)
                                .AddMinutes(schedule.SchedulesDto.StopExitHour.Minute)
                                .AddSeconds(schedule.SchedulesDto.StopExitHour.Second);

                            // A movement outside the tolerance window is stored but hidden.
                            if (date < minStartEntryHourDate || date > maxStopExitHourDate)
                            {
                                showMoviment = false;
                            }
                            else if (moveType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || moveType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                // A break movement inside the day window stays visible if it falls
                                // within at least one break's window. The loop clears the flag for
                                // each break it misses, and the line after the loop restores it
                                // when any break matched. With no breaks loaded, the flag stays
                                // true.
                                var exitIntoBreaks = false;
                                schedule.LoadScheduleBreaks(dateStart, dateEnd);
                                foreach (var breakDto in schedule.SchedulesDto.BreaksList)
                                {
                                    if (date < breakDto.StartEntryHourDate || date > breakDto.StopExitHourDate)
                                    {
                                        showMoviment = false;
                                    }
                                    else
                                    {
                                        exitIntoBreaks = true;
                                    }
                                }
                                if (exitIntoBreaks && !showMoviment) showMoviment = true;
                            }
                        }
                    }
                }

                // The movement is stored with the collector source and the current user's id. It
                // carries the computed insertType, visibility and time/access flags, while the
                // remaining arguments are fixed values.
                var res = _logic.Core.AddMovementDto(date, Guid.Parse(idEmployee), MovementSource.Coletor, moveType, Guid.Parse(idDevice), photo, false, false, "",
                    _logic.EmployeeDetails.User.IdUsers, workCode, 1,  null,"", insertType, 0, 0, 0, showMoviment, "", null, null, -1, mTime, mAccess);
                // If res.Data is null, the resulting exception is caught below and "-1" is
                // returned instead of an id.
                return res.Data.IdMoviments.ToString();
            }
            catch (Exception e)
            {
                // Any failure, including Guid parsing, lookups and the insert itself, is logged
                // here with the exception.
                AppLog.Log.Error("Error add moviment: " + e.Message, e);
            }

            return "-1";
        }
    }
}
