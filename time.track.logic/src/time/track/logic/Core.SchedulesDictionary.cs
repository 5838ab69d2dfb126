/*
 * Builds an employee's per-day work schedule dictionary and checks whether a date is a holiday for
 * that employee. GetSchedulesDictionary loads any inputs the caller did not pass from the
 * database. It first layers the profile schedule, scales, schedule changes and swap requests into
 * day windows. It then overlays AI-chosen schedules, either stored ones or ones recalculated day
 * by day from punches. Finally it can rerun movement recalculation and automatic day closing on
 * the finished windows. Day windows depend on the previous day's window, so days are built in
 * order and each result is stored as a deep copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.application.Models;


namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Returns whether the date is a holiday for the employee and whether that holiday is a
        /// half day; any exception is logged and ends in (false, false).
        /// </summary>
        public (bool isHoliday, bool halfDay) VerifyHolidaysWithHalfDay(DateTime date, Guid idEmployees)
        {
            try
            {
                // The global IgnoreHolidays parameter is the default; a known employee's own
                // setting replaces it even when that setting is null.
                bool? ignoreHolidaysEmployee = _logic.Parameters.ParametersDto.IgnoreHolidays;
                // AppIdentifiers.idCity is the default city; holidays tagged with it match every
                // employee whatever their work city.
                var useCity = AppIdentifiers.idCity;
                if (_logic.AuxiliarTables.Employees.FirstOrDefault(x => x.Id == idEmployees) is EmployeeDto employeeDto)
                {
                    ignoreHolidaysEmployee = employeeDto.IgnoreHolidays;
                    // The work city row must cover the date: it started on or before the day and
                    // has no end or ends on or after it, compared by calendar date only.
                    if (_logic.AuxiliarTables.EmployeeWorkCities.FirstOrDefault(x => x.IdEmployee == employeeDto.Id && x.Start.Date <= date.Date && (x.End == null || x.End.Value.Date >= date.Date)) is EmployeeWorkCityDto employeeWorkCityDto)
                    {
                        useCity = employeeWorkCityDto.IdCity;
                    }
                }
                if (!ignoreHolidaysEmployee.Value)
                {
                    // A holiday matches on day and month, and also on year unless it is Fixed, so
                    // a Fixed row recurs every year on the same day and month.
                    var holidays = _logic.AuxiliarTables.Holidays.Where(x => x.Day == date.Day && x.Month == date.Month && (x.Year == date.Year || x.Fixed)).ToList();
                    foreach (var holiday in holidays)
                    {
                        // The first matching row for either the default city or the employee's
                        // city decides the half-day flag; any further matches are not looked at.
                        if (holiday.HolidayCity == AppIdentifiers.idCity || holiday.HolidayCity == useCity)
                        {
                            return (true, holiday.HalfDay);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // In cloud mode the log message is prefixed with the client id; otherwise the
                // message is empty and only the exception is recorded.
                AppLog.Log.Error((_logic.UseCloud ? $"{_logic.ClientId} " : "") ?? "", ex);
            }
            return (false, false);
        }



        /// <summary>
        /// Keeps the shared Logic instance, which supplies the database, parameters and auxiliary
        /// tables used by every method here.
        /// </summary>
        public Core(Logic logic)
        {
            _logic = logic;
        }
        /// <summary>
        /// Returns one ScheduleDto per day, keyed by date, for a single employee. Only null list
        /// arguments are fetched from the database, so a caller doing many employees can preload
        /// lists once and pass them in. Later steps overwrite entries in order: normal schedules,
        /// then AI schedules, then overlap rules.
        /// </summary>
        public Dictionary<DateTime, ScheduleDto> GetSchedulesDictionary(Guid idEmployees, DateTime startDate, DateTime endDate, bool recalcMovements = false, List<EmployeeProfileSchedulesDto>? employeesProfilesSchedules = null, EmployeeParameterSettings? employeeParameters = null, List<MovementDto>? movements = null, List<ScheduleChangeDto>? scheduleChanges = null, List<ScaleDto>? scales = null, List<AbsenceWithReasonDto>? employeeAbsences = null, List<VacationDto>? employeeVacations = null, List<ScheduleChangeRequestDto>? scheduleChangeRequests = null, List<AiEmployeeAllowedScheduleDto>? aiEmployeeAllowedSchedule = null, List<AiEmployeeParameterDto>? aiEmployeeParameter = null, List<AiScheduleDto>? aiScheduleDto = null, bool recalcAi = false, DateTime? realStartDate = null, DateTime? realEndDate = null)
        {
            var idEmployeesList = new List<Guid> { idEmployees };
            if (aiScheduleDto == null)
                aiScheduleDto = _logic.Database.GetAiSchedulesByEmployee(idEmployeesList);
            if (employeesProfilesSchedules == null)
                employeesProfilesSchedules = _logic.Database.GetEmployeeProfileSchedulesListDto(idEmployeesList, startDate, endDate);
            if (scheduleChanges == null)
                scheduleChanges = _logic.Database.GetScheduleChangeListDto(idEmployeesList, startDate, endDate);
            if (scheduleChangeRequests == null)
                scheduleChangeRequests = _logic.Database.GetScheduleChangeRequestListDto(idEmployeesList, startDate, endDate);
            if (scales == null)
                scales = _logic.Database.GetScaleListDto(idEmployeesList, startDate, endDate);
            var result = BuildNormalSchedulesDictionary(
                idEmployees, startDate, endDate,
                employeesProfilesSchedules, scheduleChanges, scheduleChangeRequests, scales, movements);
            // Inclusive list of calendar days; a start and end on the same day gives one day, and
            // a later start than end gives an empty range rather than an exception.
            var dates = Enumerable.Range(0, (endDate.Date - startDate.Date).Days + 1).Select(d => startDate.Date.AddDays(d));


            // Keeps only the first AI row per calendar date within the range, so duplicate rows
            // for a day are ignored.
            var aiByDate = aiScheduleDto!
                    .Where(x => x.IdEmployee == idEmployees && x.Date >= startDate && x.Date <= endDate)
                    .GroupBy(x => x.Date.Date)
                    .ToDictionary(g => g.Key, g => g.First());
            // With recalcAi the AI schedule for each day is chosen again from punches; without it,
            // stored AI rows are simply laid over the normal schedule.
            if (recalcAi)
            {
                if (movements == null)
                    movements = _logic.Database.GetMovementListDto(idEmployeesList, startDate, endDate, true, false);
                if (aiEmployeeAllowedSchedule == null)
                    aiEmployeeAllowedSchedule = _logic.Database.GetAiEmployeeAllowedSchedulesByEmployee(idEmployeesList);
                if (aiEmployeeParameter == null)
                    aiEmployeeParameter = _logic.Database.GetAiEmployeeParametersByEmployee(idEmployeesList);
                // Parameter rows sorted by start date feed GetActiveParameters, which picks the
                // latest row in force for each day.
                var orderedParams = aiEmployeeParameter!
                    .Where(x => x.IdEmployee == idEmployees)
                    .OrderBy(x => x.StartDate)
                    .ToList();
                // Allowed-schedule rows are kept only when their validity period overlaps the
                // requested range.
                var allowedSchedules = aiEmployeeAllowedSchedule!
                    .Where(x => x.IdEmployee == idEmployees && x.Start.Date <= endDate.Date &&
                        (x.End == null || x.End.Value.Date >= startDate.Date)).ToList();
                // Works on new copies of the movements with the overflow time added to Date, so
                // the removals below never touch the caller's list.
                var filteredMovements = movements?.Select(m => new MovementDto
                {
                    IdEmployee = m.IdEmployee,
                    Date = m.Date.Add(m.OverflowTime ?? new TimeSpan(0)),
                    Entry = m.Entry,
                    OutOfSchedule = m.OutOfSchedule,
                    IdPresenceType = m.IdPresenceType,
                    Ignore = m.Ignore,
                    Origin = m.Origin,
                    AutomaticMarkingType = m.AutomaticMarkingType
                }).ToList();
                foreach (var dayDate in dates)
                {
                    // A manual AI row always wins for its day and skips the parameter, holiday and
                    // punch checks.
                    if (aiByDate.TryGetValue(dayDate, out var manualAi) && manualAi.IsManual)
                    {
                        result[dayDate] = BuildScheduleForDay(idEmployees, dayDate, manualAi.IdSchedule);
                        continue;
                    }

                    // Days with no active parameters, no allowed schedule, or a weekday or holiday
                    // not allowed keep the normal schedule built earlier.
                    var activeParams = GetActiveParameters(orderedParams, dayDate);
                    if (activeParams == null)
                        continue;
                    var allowedForDate = GetAllowedScheduleIdsForDate(allowedSchedules, dayDate);
                    if (allowedForDate.Count == 0)
                        continue;
                    bool isHoliday = VerifyHolidays(dayDate, idEmployees);
                    if (!IsDayAllowed(activeParams.AllowedDays, dayDate, isHoliday))
                        continue;

                    var aiScheduleId = ChooseBestScheduleId(allowedForDate, dayDate, idEmployees, filteredMovements);
                    // When no schedule fits the punches, a work streak shorter than
                    // MinConsecutiveWorkDays is carried on by repeating yesterday's schedule.
                    // Example: minimum 3, streak 2, yesterday's schedule allowed today, so
                    // yesterday's schedule is used again.
                    if (aiScheduleId == Guid.Empty)
                    {
                        var streak = GetStreakSoFar(result, dayDate);
                        if (streak > 0 && streak < activeParams.MinConsecutiveWorkDays &&
                            result.TryGetValue(dayDate.AddDays(-1), out var prev) &&
                            prev != null && prev.EmployeeHasSchedule && allowedForDate.Contains(prev.IdSchedules))
                        {
                            aiScheduleId = prev.IdSchedules;
                        }
                    }
                    // An empty id still yields a ScheduleDto, so an unchosen day overwrites the
                    // normal schedule for that date.
                    var aiSchedule = BuildScheduleForDay(idEmployees, dayDate, aiScheduleId);
                    result[dayDate] = aiSchedule;
                    // Punches inside the chosen day's window are removed from the working copy so
                    // the next day cannot match them again.
                    if (aiScheduleId != Guid.Empty && filteredMovements != null)
                    {
                        foreach (var x in filteredMovements.Where(x =>
                            x.Date >= aiSchedule.StartOfDay &&
                            x.Date <= aiSchedule.EndOfDay).ToList())
                        {
                            filteredMovements.Remove(x);
                        }
                    }
                    // The choice is saved for each processed day; an empty id is stored as
                    // AppIdentifiers.idSchedules.
                    SaveConsecutiveDaysChange(aiByDate, dayDate, aiScheduleId == Guid.Empty ? AppIdentifiers.idSchedules : aiScheduleId, idEmployees);
                }    
                // Consecutive-day rules run once over the whole range after every day has a
                // tentative choice, because they need to see whole streaks.
                ApplyConsecutiveDaysRules(result, dates.ToList(), orderedParams, idEmployees, aiByDate, allowedSchedules);
            }
            else
            {
                // Stored AI rows replace the normal schedule for their dates whether or not they
                // were marked manual.
                if (aiByDate.Count > 0)
                {
                    foreach (var kvp in aiByDate)
                    {
                        result[kvp.Key] = BuildScheduleForDay(idEmployees, kvp.Key, kvp.Value.IdSchedule);
                    }
                }
            }
            if (aiByDate.Count > 0)
            {
                // Overlap rules run only when the employee has AI rows in the range; without them
                // the normal windows are already joined in order.
                ApplyOverlapRulesToAiSchedules(result, dates.ToList());
            }

            // Movement recalculation needs employee parameters; without them the schedules are
            // returned as built.
            if (recalcMovements && employeeParameters != null)
            {
                if (movements == null)
                    movements = _logic.Database.GetMovementListDto(idEmployeesList, startDate, endDate, true, false);
                // When no real range is given, the whole requested range is recalculated; a real
                // range lets a caller build extra days around it for context but recalculate
                // fewer.
                if (realStartDate == null)
                {
                    realStartDate = startDate;
                    realEndDate = endDate;
                }
                foreach (var realDay in Enumerable.Range(0, (realEndDate!.Value.Date - realStartDate.Value.Date).Days + 1)
                    .Select(d => realStartDate.Value.Date.AddDays(d)))
                {
                    if (result.TryGetValue(realDay, out var schedule))
                    {
                        // Movements here are the unshifted list, ordered by time and taken from
                        // the day's final window after AI and overlap changes.
                        var dayMovements = movements
                            .Where(m => m.Date >= schedule.StartOfDay && m.Date <= schedule.EndOfDay)
                            .OrderBy(m => m.Date)
                            .ToList();
                        if (dayMovements.Count > 0)
                        {
                            RecalcMovements(dayMovements, schedule, realDay, employeeParameters, employeeAbsences, employeeVacations);
                        }

                        // An odd punch count means an entry without an exit, so the day is closed
                        // automatically when the parameter asks for it.
                        if (_logic.Parameters.ParametersDto.AutomaticOutOnDayEnd && dayMovements.Count % 2 != 0)
                        {
                            AutomaticCloseDaysDto(idEmployees, dayMovements, schedule, false);
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Builds the non-AI schedule windows. Sources are applied in a fixed order, so swap
        /// requests override schedule changes, which override scales, which only fill unassigned
        /// profile days.
        /// </summary>
        private Dictionary<DateTime, ScheduleDto> BuildNormalSchedulesDictionary(Guid idEmployees, DateTime startDate, DateTime endDate, List<EmployeeProfileSchedulesDto>employeesProfilesSchedules, List<ScheduleChangeDto> scheduleChanges, List<ScheduleChangeRequestDto> scheduleChangeRequests, List<ScaleDto> scales, List<MovementDto>? movements)
        {
            // With no profile row, every day in the range is unassigned (Guid.Empty), as the data
            // layer gives days with no profile, so later layers always have keys to fill.
            var employeeProfileSchedules = employeesProfilesSchedules.Where(x => x.IdEmployees == idEmployees).FirstOrDefault();
            if (employeeProfileSchedules == null)
            {
                employeeProfileSchedules = new EmployeeProfileSchedulesDto();
                employeeProfileSchedules.IdEmployees = idEmployees;
                employeeProfileSchedules.Schedule = Enumerable.Range(0, (endDate - startDate).Days + 1).ToDictionary(day => startDate.AddDays(day), day => Guid.Empty);
            }
            var employeeScheduleChanges = scheduleChanges.Where(x => x.IdEmployee == idEmployees).ToList();
            var employeeScheduleChangeRequests = scheduleChangeRequests.Where(x => x.IdEmployeesTarget1 == idEmployees || x.IdEmployeesTarget2 == idEmployees).ToList();
            var employeeScales = scales.Where(x => x.IdEmployees == idEmployees).ToList();
            // Scales fill only days the profile left as Guid.Empty and never replace an assigned
            // schedule.
            if (employeeScales != null && employeeProfileSchedules != null && employeeScales.Count > 0)
            {
                foreach (var scale in employeeScales)
                {
                    if (employeeProfileSchedules.Schedule.ContainsKey(scale.Date.Date) && employeeProfileSchedules.Schedule[scale.Date.Date] == Guid.Empty)
                    {
                        employeeProfileSchedules.Schedule[scale.Date.Date] = scale.IdSchedules;
                    }
                }
            }
            // Schedule changes replace the day's schedule whatever it was, including a scale set
            // just above.
            if (employeeProfileSchedules != null && employeeScheduleChanges != null && employeeScheduleChanges.Count > 0)
            {
                foreach (var schedule in employeeScheduleChanges)
                {
                    if (employeeProfileSchedules.Schedule.ContainsKey(schedule.Date.Date))
                    {
                        employeeProfileSchedules.Schedule[schedule.Date.Date] = schedule.IdScheduleAfter;
                    }
                }
            }
            // In a swap request each target takes the other employee's schedule, so target 1 gets
            // employee 2's schedule and target 2 gets employee 1's.
            if (employeeProfileSchedules != null && employeeScheduleChangeRequests != null && employeeScheduleChangeRequests.Count > 0)
            {
                foreach (var schedule in employeeScheduleChangeRequests)
                {
                    if (employeeProfileSchedules.Schedule.ContainsKey(schedule.Date.Date))
                    {
                        if (schedule.IdEmployeesTarget1 == idEmployees)
                        {
                            employeeProfileSchedules.Schedule[schedule.Date.Date] = schedule.IdSchedulesEmployee2;
                        }
                        else if (schedule.IdEmployeesTarget2 == idEmployees)
                        {
                            employeeProfileSchedules.Schedule[schedule.Date.Date] = schedule.IdSchedulesEmployee1;
                        }
                    }
                }
            }
            var output = new Dictionary<DateTime, ScheduleDto>();
            ScheduleDto? prior = null;
            ScheduleDto? current = null;
            // The pairs are walked in dictionary order and prior is the previous entry, so the
            // windows are only correct when the keys come in date order.
            var pairs = employeeProfileSchedules.Schedule.ToList();
            for (int i = 0; i < pairs.Count; i++)
            {
                var currentDateTime = pairs[i].Key;
                var currentScheduleId = pairs[i].Value;
                current = GetSchedule(currentScheduleId);
                current.IdEmployees = idEmployees;
                current.Date = currentDateTime;
                // AppIdentifiers.idSchedules marks "no schedule"; IsEmpty is always its opposite.
                current.EmployeeHasSchedule = current.IdSchedules != AppIdentifiers.idSchedules;
                current.IsEmpty = !current.EmployeeHasSchedule;
                current.TsExpectedWorkHours = current.MinWorkHours.TimeOfDay;
                current.TsIsentoBreakTime = current.IsentoBreakTime.TimeOfDay;
                // Converts the time-of-day threshold into minutes, for example 01:30 gives 90.
                current.NotDiscountBreakIfWorkLessThanMinutes = (current.NotDiscountBreakIfWorkLessThan.Hour * 60) + current.NotDiscountBreakIfWorkLessThan.Minute;
                // Marks the day as changed only when a change or swap request has exactly this
                // key's DateTime, time part included.
                current.ChangedSchedule = employeeScheduleChanges.Any(x => x.Date == currentDateTime) || employeeScheduleChangeRequests.Any(x => x.Date == currentDateTime);
                current.SchoolSchedule = false;
                // The day window starts at HourToChangeDay, a day earlier when StartPreviousDay is
                // set, and lasts 23:59:59. Example: 05:00 gives 05:00 to 04:59:59 next day; 22:00
                // with StartPreviousDay gives 22:00 the evening before to 21:59:59.
                current.StartOfDay = current.Date + current.HourToChangeDay.TimeOfDay;
                current.StartOfDay = current.StartOfDay.AddDays(current.StartPreviousDay ? -1 : 0);
                current.EndOfDay = current.StartOfDay + new TimeSpan(23, 59, 59);
                // When windows overlap, the current day starts one second after the prior day
                // ends. The exception is an unscheduled prior followed by a scheduled current day,
                // where the scheduled day keeps its own start.
                if (prior != null && current.StartOfDay < prior.EndOfDay)
                {
                    if (prior.EmployeeHasSchedule || !current.EmployeeHasSchedule)
                    {
                        current.StartOfDay = prior.EndOfDay.AddSeconds(1);
                    }
                }
                // Keeps the window from running backwards after the start was moved; at worst it
                // shrinks to a single instant.
                if (current.EndOfDay < current.StartOfDay)
                {
                    current.EndOfDay = current.StartOfDay;
                }
                // An Isento schedule has no fixed hours, so every entry and exit bound collapses
                // to the edges of the day window.
                if (current.Isento)
                {
                    current.EntryHourDate = current.StartOfDay;
                    current.StartEntryHourDate = current.StartOfDay;
                    current.StopEntryHourDate = current.StartOfDay;
                    current.ExitHourDate = current.EndOfDay;
                    current.StartExitHourDate = current.EndOfDay;
                    current.StopExitHourDate = current.EndOfDay;
                }
                else
                {
                    current.EntryHourDate = SharedUtils.CorrectDate(current.EntryHour, current.StartOfDay, current.EndOfDay);
                    // Entry tolerance reaches StartEntryHour before and StopEntryHour after the
                    // entry time. Example: entry 09:00, 00:30 before, 01:00 after gives 08:30 to
                    // 10:00. Exit works the same way.
                    current.StartEntryHourDate = current.EntryHourDate.Add(-current.StartEntryHour.TimeOfDay);
                    current.StopEntryHourDate = current.EntryHourDate.Add(current.StopEntryHour.TimeOfDay);
                    current.ExitHourDate = SharedUtils.CorrectDate(current.ExitHour, current.StartOfDay, current.EndOfDay);
                    current.StartExitHourDate = current.ExitHourDate.Add(-current.StartExitHour.TimeOfDay);
                    current.StopExitHourDate = current.ExitHourDate.Add(current.StopExitHour.TimeOfDay);
                    current.FixedStart1Date = SharedUtils.CorrectDate(current.FixedStart1, current.StartOfDay, current.EndOfDay);
                    current.FixedStop1Date = SharedUtils.CorrectDate(current.FixedStop1, current.StartOfDay, current.EndOfDay);
                    current.FixedStart2Date = SharedUtils.CorrectDate(current.FixedStart2, current.StartOfDay, current.EndOfDay);
                    current.FixedStop2Date = SharedUtils.CorrectDate(current.FixedStop2, current.StartOfDay, current.EndOfDay);
                }
                // An unscheduled day before a scheduled one is stretched to end one second before
                // the next day's window starts, so no punch falls between them. Example: next day
                // starts 06:00, so this day ends 05:59:59.
                if (!current.EmployeeHasSchedule && i < pairs.Count - 1)
                {
                    var nextDateTime = pairs[i + 1].Key;
                    var nextScheduleId = pairs[i + 1].Value;
                    var nextSchedule = GetSchedule(nextScheduleId);
                    if (nextSchedule != null && nextScheduleId != AppIdentifiers.idSchedules)
                    {
                        current.EndOfDay = (nextDateTime + nextSchedule.HourToChangeDay.TimeOfDay).AddDays(nextSchedule.StartPreviousDay ? -1 : 0).AddSeconds(-1);
                        // If this unscheduled day had no scheduled day before it and the stretch
                        // reached 24 hours or more, the start is pulled forward so the window is
                        // again 23:59:59 long.
                        if (prior == null || !prior.EmployeeHasSchedule)
                        {
                            if (current.EndOfDay - current.StartOfDay >= TimeSpan.FromHours(24))
                            {
                                current.StartOfDay = current.EndOfDay.Add(-(new TimeSpan(23, 59, 59)));
                            }
                        }
                    }
                }
                if (!current.EmployeeHasSchedule)
                {
                    bool hasNextSchedule = false;
                    if (i < pairs.Count - 1)
                    {
                        var nextScheduleId = pairs[i + 1].Value;
                        var nextSchedule = GetSchedule(nextScheduleId);
                        hasNextSchedule = (nextSchedule != null) && nextSchedule.EmployeeHasSchedule;
                    }
                    // An unscheduled day with an odd punch count can reach past its end to take
                    // the next punch as its exit. This only applies when the following day is not
                    // scheduled.
                    if (!hasNextSchedule && movements != null && movements.Count > 0)
                    {
                        var dayMovements = movements
                            .Where(x => x.IdEmployee == idEmployees && x.Date >= current.StartOfDay && x.Date <= current.EndOfDay)
                            .ToList();
                        if (dayMovements.Count % 2 != 0 && dayMovements.Count > 0)
                        {
                            var lastMovementDateTime = dayMovements[dayMovements.Count - 1].Date;
                            // The exit is looked for up to 16 hours after the last punch of the
                            // day, taking the first match in list order. Example: last punch
                            // 22:00, window ends 04:59:59, punch at 06:10, so the window ends at
                            // 06:11.
                            var searchEnd = lastMovementDateTime.AddHours(16);
                            var nextMovement = movements
                                .Where(x => x.IdEmployee == idEmployees && x.Date > current.EndOfDay && x.Date <= searchEnd)
                                .FirstOrDefault();
                            if (nextMovement != null)
                            {
                                current.EndOfDay = nextMovement.Date.AddMinutes(1);
                            }
                        }
                    }
                }
                current.BreaksList = GetScheduleBreaks(current);
                // A deep copy is stored so the dictionary entry does not share state with the
                // object kept as prior for the next day.
                output[currentDateTime] = SharedUtils.DeepClone(current);
                prior = current;
            }
            return output;
        }


        /// <summary>
        /// Returns the parameter row with the latest start date whose period covers the day,
        /// treating a missing EndDate as open-ended. Returns null when no row covers the day.
        /// </summary>
        private AiEmployeeParameterDto? GetActiveParameters(List<AiEmployeeParameterDto> orderedParams, DateTime day)
        {
            return orderedParams
                .Where(x => x.StartDate.Date <= day.Date &&
                            (!x.EndDate.HasValue || x.EndDate.Value.Date >= day.Date))
                .OrderByDescending(x => x.StartDate)
                .FirstOrDefault();
        }

    }
}
