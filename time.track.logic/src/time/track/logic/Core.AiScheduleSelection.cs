/*
 * Chooses and shapes the per-day work schedules of employees from AI parameters: allowed schedule
 * windows, weekday codes, and a score that compares a schedule's expected entry and exit with the
 * employee's recorded movements. A chosen id becomes a ScheduleDto with concrete dates through
 * BuildScheduleForDay or GetCorrectSchedule. ApplyConsecutiveDaysRules then overrides days in a
 * date-keyed baseline dictionary and records each override in AI schedule rows.
 * ApplyOverlapRulesToAiSchedules trims day boundaries so neighbouring days do not overlap. Both
 * passes mutate the same baseline objects in place. BuildEmployeesDataToWorkResume loads the data
 * for a set of employees and passes it, AI lists included, to GetSchedulesDictionary for each
 * employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace time.track.logic;
public partial class Core
{
    #region AI GetAllowedScheduleIdsForDate
    /// <summary>
    /// Dates are compared without their time part, and a null EndDate leaves the window open. A row
    /// from Jan 1 to Jan 31 therefore covers Jan 31 itself. Distinct keeps an id only once when
    /// several rows for it overlap the day.
    /// </summary>
    private List<Guid> GetAllowedScheduleIdsForDate(
        List<AiEmployeeAllowedScheduleDto> allowed, DateTime day)
    {
        return allowed
            .Where(x =>
                x.StartDate.Date <= day.Date &&
                (!x.EndDate.HasValue || x.EndDate.Value.Date >= day.Date))
            .Select(x => x.IdSchedule)
            .Distinct()
            .ToList();
    }
    #endregion

    #region AI IsDayAllowed
    /// <summary>
    /// allowedDays holds semicolon-separated weekday codes from DayOfWeekToCode, with spaces
    /// trimmed. A null, empty or blank string allows no day at all. The token "8" allows any
    /// holiday. A holiday whose weekday code is listed is also allowed without "8". For example,
    /// "2; 8" allows every Monday and every holiday.
    /// </summary>
    private bool IsDayAllowed(string allowedDays, DateTime day, bool isHoliday)
    {
        if (string.IsNullOrWhiteSpace(allowedDays))
            return false;

        var days = new HashSet<string>(
            allowedDays.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                       .Select(s => s.Trim()));

        int code = DayOfWeekToCode(day);
        if (isHoliday && days.Contains("8"))
            return true;

        return days.Contains(code.ToString());
    }
    #endregion
    #region AI DayOfWeekToCode
    /// <summary>
    /// Sunday is 1 and Monday to Friday are 2 to 6. The default arm gives Saturday 7.
    /// </summary>
    private int DayOfWeekToCode(DateTime day) =>
    day.DayOfWeek switch
    {
        DayOfWeek.Sunday => 1,
        DayOfWeek.Monday => 2,
        DayOfWeek.Tuesday => 3,
        DayOfWeek.Wednesday => 4,
        DayOfWeek.Thursday => 5,
        DayOfWeek.Friday => 6,
        _ => 7
    };
    #endregion
    #region AI GetStreakSoFar
    /// <summary>
    /// Counts the scheduled days running back from the day before, so the day itself is never
    /// counted. The count stops at the first missing key, null entry or day without a schedule. The
    /// lookup matches the DateTime exactly, so the baseline keys must share the time of day of day.
    /// </summary>
    private int GetStreakSoFar(Dictionary<DateTime, ScheduleDto> baseline, DateTime day)
    {
        int streak = 0;
        DateTime d = day.AddDays(-1);
        while (baseline.TryGetValue(d, out var s) && s != null && s.EmployeeHasSchedule)
        {
            streak++;
            d = d.AddDays(-1);
        }
        return streak;
    }
    #endregion
    #region AI ChooseBestScheduleId
    /// <summary>
    /// Each candidate id is resolved through GetSchedule. That call falls back to the default
    /// schedule for an unknown id, so the default schedule can be among the candidates. Each
    /// candidate gets its dates for the day. Only this employee's movements inside its
    /// StartEntryHourDate to StopExitHourDate window are scored against it. The lowest score wins,
    /// and on a tie the earlier candidate stays.
    /// </summary>
    private Guid ChooseBestScheduleId(List<Guid> candidateIds, DateTime day, Guid idEmployee, List<MovementDto> allMovements)
    {
        var candidateSchedules = candidateIds
            .Select(GetSchedule)
            .Where(s => s != null && s.IdSchedules != Guid.Empty)
            .ToList();

        if (candidateSchedules.Count == 0)
            return Guid.Empty;

        Guid bestScheduleId = Guid.Empty;
        // Starting at MaxValue lets the first finite score always replace it.
        double bestScore = double.MaxValue;

        foreach (var s in candidateSchedules)
        {
            GetCorrectSchedule(day, s);
            var movs = allMovements
                .Where(x => x.IdEmployee == idEmployee &&
                            x.Date >= s.StartEntryHourDate &&
                            x.Date <= s.StopExitHourDate)
                .OrderBy(x => x.Date)
                .ToList();

            double score = ScoreScheduleAgainstMovements(s, movs);
            if (score < bestScore)
            {
                bestScore = score;
                bestScheduleId = s.IdSchedules;
            }
        }

        // A score must be below 400 to be used. With no movements the score is 180 + 180 + 90 + 0
        // = 450, so such a day never gets a schedule. With one movement it is at least 180 + 90 +
        // 120 plus the entry difference, so the entry difference must be under 10 minutes.
        return bestScore < 400
            ? bestScheduleId
            : Guid.Empty;
    }
    #endregion
    #region AI GetCorrectSchedule
    /// <summary>
    /// StartOfDay is the day plus the time of HourToChangeDay, moved back a day when
    /// StartPreviousDay is set. EndOfDay is 23:59:59 later. For example, HourToChangeDay 06:00 on
    /// Mar 5 gives Mar 5 06:00 to Mar 6 05:59:59. The time parts of StartEntryHour, StopEntryHour,
    /// StartExitHour and StopExitHour serve as tolerances before and after the corrected entry and
    /// exit. This matches the non-Isento branch of BuildScheduleForDay, without the fixed times and
    /// breaks.
    /// </summary>
    private void GetCorrectSchedule(DateTime day, ScheduleDto s)
    {
        s.StartOfDay = day.Add(s.HourToChangeDay.TimeOfDay)
                          .AddDays(s.StartPreviousDay ? -1 : 0);
        s.EndOfDay = s.StartOfDay.Add(new TimeSpan(23, 59, 59));
        s.EntryHourDate = SharedUtils.CorrectDate(s.EntryHour, s.StartOfDay, s.EndOfDay);
        s.StartEntryHourDate = s.EntryHourDate.Add(-s.StartEntryHour.TimeOfDay);
        s.StopEntryHourDate = s.EntryHourDate.Add(s.StopEntryHour.TimeOfDay);
        s.ExitHourDate = SharedUtils.CorrectDate(s.ExitHour, s.StartOfDay, s.EndOfDay);
        s.StartExitHourDate = s.ExitHourDate.Add(-s.StartExitHour.TimeOfDay);
        s.StopExitHourDate = s.ExitHourDate.Add(s.StopExitHour.TimeOfDay);
    }
    #endregion
    #region AI ScoreScheduleAgainstMovements
    /// <summary>
    /// Returns a penalty in minutes, and lower means a better fit. The movements are expected in
    /// date order. A last movement is only taken when there are at least two, so a single movement
    /// counts as an entry with a missing exit. Each missing end costs 180.
    /// </summary>
    private double ScoreScheduleAgainstMovements(ScheduleDto s, List<MovementDto> movs)
    {
        bool hasFirst = movs.Count > 0, hasLast = movs.Count > 1;
        DateTime? first = hasFirst ? movs.First().Date : (DateTime?)null;
        DateTime? last = hasLast ? movs.Last().Date : (DateTime?)null;

        double entryDiff = first.HasValue
            ? Math.Abs((s.EntryHourDate - first.Value).TotalMinutes)
            : 180;
        double exitDiff = last.HasValue
            ? Math.Abs((s.ExitHourDate - last.Value).TotalMinutes)
            : 180;

        // An exit earlier than the entry is treated as crossing midnight. Entry 22:00 and exit
        // 06:00 give -480 + 1440 = 960 expected minutes.
        double expected = (s.ExitHourDate - s.EntryHourDate).TotalMinutes;
        if (expected < 0) expected += TimeSpan.FromDays(1).TotalMinutes;

        double actual = 0;
        if (movs.Count >= 2)
            actual = (movs.Last().Date - movs.First().Date).TotalMinutes;
        if (actual < 0) actual += TimeSpan.FromDays(1).TotalMinutes;

        // A quarter of the difference between the expected and actual span is added. Expected 480
        // and actual 540 add 15. With fewer than two movements a flat 90 is added.
        double durationImbalance = movs.Count >= 2 ? Math.Abs(expected - actual) * 0.25 : 90;
        // An odd number of movements leaves an entry or exit unpaired and costs 120.
        double parityPenalty = movs.Count % 2 == 0 ? 0 : 120;

        double gapPenalty = 0;
        // Each gap over 8 hours between consecutive movements adds 0.05 per extra minute. A
        // 600-minute gap adds 6.
        for (int i = 1; i < movs.Count; i++)
        {
            double gap = (movs[i].Date - movs[i - 1].Date).TotalMinutes;
            if (gap > 480)
                gapPenalty += (gap - 480) * 0.05;
        }

        // Example: a schedule from 08:00 to 17:00 with movements at 08:10, 12:00, 13:00 and 17:05
        // scores 10 + 5 + 1.25 + 0 + 0 = 16.25.
        return entryDiff + exitDiff + durationImbalance + parityPenalty + gapPenalty;
    }
    #endregion
    #region AI BuildScheduleForDay
    /// <summary>
    /// An empty id selects the default schedule AppIdentifiers.idSchedules. EmployeeHasSchedule is
    /// true only when the resolved schedule is not that default. An id that GetSchedule replaces
    /// with the default therefore also yields a day without a schedule, with IsEmpty set.
    /// </summary>
    private ScheduleDto BuildScheduleForDay(Guid idEmployee, DateTime day, Guid scheduleId)
    {
        var s = GetSchedule(scheduleId == Guid.Empty ? AppIdentifiers.idSchedules : scheduleId);

        s.IdEmployees = idEmployee;
        s.Date = day;
        s.EmployeeHasSchedule = s.IdSchedules != AppIdentifiers.idSchedules;
        s.IsEmpty = !s.EmployeeHasSchedule;
        s.TsExpectedWorkHours = s.MinWorkHours.TimeOfDay;
        s.TsIsentoBreakTime = s.IsentoBreakTime.TimeOfDay;
        // Takes the hour and minute of the DateTime as a duration. A value of 04:30 gives 270.
        s.NotDiscountBreakIfWorkLessThanMinutes = (s.NotDiscountBreakIfWorkLessThan.Hour * 60) + s.NotDiscountBreakIfWorkLessThan.Minute;
        s.ChangedSchedule = false;
        s.SchoolSchedule = false;

        var startDay = day.Add(s.HourToChangeDay.TimeOfDay).AddDays(s.StartPreviousDay ? -1 : 0);
        s.StartOfDay = startDay;
        s.EndOfDay = startDay.Add(new TimeSpan(23, 59, 59));

        // For an Isento schedule, the entry points and their windows all sit on StartOfDay and the
        // exit points on EndOfDay, so the whole day is open.
        if (s.Isento)
        {
            s.EntryHourDate = s.StartOfDay;
            s.StartEntryHourDate = s.StartOfDay;
            s.StopEntryHourDate = s.StartOfDay;
            s.ExitHourDate = s.EndOfDay;
            s.StartExitHourDate = s.EndOfDay;
            s.StopExitHourDate = s.EndOfDay;
        }
        else
        {
            s.EntryHourDate = SharedUtils.CorrectDate(s.EntryHour, s.StartOfDay, s.EndOfDay);
            s.StartEntryHourDate = s.EntryHourDate.Add(-s.StartEntryHour.TimeOfDay);
            s.StopEntryHourDate = s.EntryHourDate.Add(s.StopEntryHour.TimeOfDay);
            s.ExitHourDate = SharedUtils.CorrectDate(s.ExitHour, s.StartOfDay, s.EndOfDay);
            s.StartExitHourDate = s.ExitHourDate.Add(-s.StartExitHour.TimeOfDay);
            s.StopExitHourDate = s.ExitHourDate.Add(s.StopExitHour.TimeOfDay);
            s.FixedStart1Date = SharedUtils.CorrectDate(s.FixedStart1, s.StartOfDay, s.EndOfDay);
            s.FixedStop1Date = SharedUtils.CorrectDate(s.FixedStop1, s.StartOfDay, s.EndOfDay);
            s.FixedStart2Date = SharedUtils.CorrectDate(s.FixedStart2, s.StartOfDay, s.EndOfDay);
            s.FixedStop2Date = SharedUtils.CorrectDate(s.FixedStop2, s.StartOfDay, s.EndOfDay);
        }
        // Breaks are computed last, once all the date fields of s are filled.
        s.BreaksList = GetScheduleBreaks(s);
        return SharedUtils.DeepClone(s);
    }
    #endregion
    #region AI ApplyConsecutiveDaysRules
    /// <summary>
    /// Days are handled in list order, and overrides are written into baseline straight away. The
    /// counts look backwards, so ascending days let each override feed the counts of the following
    /// days. A day is skipped when it is missing from baseline, has no active parameters, or has a
    /// manual AI record. The holiday rule comes first, then the rule for too many work days, then
    /// the rule for too many days off. At most one rule applies per day.
    /// </summary>
    private void ApplyConsecutiveDaysRules(Dictionary<DateTime, ScheduleDto> baseline, List<DateTime> days,
    List<AiEmployeeParameterDto> aiParamsAll, Guid idEmployee, Dictionary<DateTime, AiScheduleDto> aiByDate, List<AiEmployeeAllowedScheduleDto> aiAllowedAll)
    {
        for (int i = 0; i < days.Count; i++)
        {
            var day = days[i];
            if (!baseline.TryGetValue(day, out var s)) continue;

            var prm = GetActiveParameters(aiParamsAll, day);
            if (prm == null) continue;

            if (aiByDate.TryGetValue(day, out var ai) && ai.IsManual) continue;

            // 1-Aplicar regra para Feriados
            var isFeriado = VerifyHolidays(day, idEmployee);
            if (isFeriado)
            {
                if (s.EmployeeHasSchedule)
                {
                    var forcedSchedule = BuildScheduleForDay(idEmployee, day, AppIdentifiers.idSchedules);
                    baseline[day] = forcedSchedule;
                    SaveConsecutiveDaysChange(aiByDate, day, AppIdentifiers.idSchedules, idEmployee);
                }
                continue;
            }

            // 2-Aplicar regra para dias de trabalho
            var consecutiveWorkDays = CountConsecutiveWorkDays(baseline, day, true);
            // A maximum of 0 or less turns this rule off. The count includes the day itself. With
            // a maximum of 5, the sixth scheduled day in a row is forced off, which also restarts
            // the streak for the next day.
            if (s.EmployeeHasSchedule && prm.MaxConsecutiveWorkDays > 0 && consecutiveWorkDays > prm.MaxConsecutiveWorkDays)
            {
                var forcedSchedule = BuildScheduleForDay(idEmployee, day, AppIdentifiers.idSchedules);
                baseline[day] = forcedSchedule;
                SaveConsecutiveDaysChange(aiByDate, day, AppIdentifiers.idSchedules, idEmployee);
                continue;
            }

            // 3-Aplicar regra de dias consecutivos de fora de trabalho
            var consecutiveOffDays = CountConsecutiveWorkDays(baseline, day, false);

            // When no earlier work day exists and aiAllowedAll is empty, FindLastWorkSchedule
            // returns Guid.Empty. BuildScheduleForDay then builds the default schedule, so the day
            // stays off while Guid.Empty is saved for it.
            if (!s.EmployeeHasSchedule && prm.MaxConsecutiveOffDays > 0 && consecutiveOffDays > prm.MaxConsecutiveOffDays)
            {
                Guid lastWorkScheduleId = FindLastWorkSchedule(baseline, day, aiAllowedAll);
                var forcedSchedule = BuildScheduleForDay(idEmployee, day, lastWorkScheduleId);
                baseline[day] = forcedSchedule;
                SaveConsecutiveDaysChange(aiByDate, day, lastWorkScheduleId, idEmployee);
            }
        }
    }
    #endregion
    /// <summary>
    /// When a record exists, it is written only if it is not manual and its id differs, so
    /// repeating the same change causes no database write. A new record is also put into aiByDate,
    /// so later lookups in the same pass find it.
    /// </summary>
    private void SaveConsecutiveDaysChange(Dictionary<DateTime, AiScheduleDto> aiByDate, DateTime day, Guid newScheduleId, Guid idEmployee)
    {
        if (aiByDate.TryGetValue(day, out var ai))
        {
            if (!ai.IsManual && ai.IdSchedule != newScheduleId)
            {
                ai.IdSchedule = newScheduleId;
                ai.UpdatedAt = DateTime.Now;
                _logic.Database.UpdateAiScheduleDto(ai);
            }
        }
        else
        {
            var newAi = new AiScheduleDto
            {
                IdEmployee = idEmployee,
                Date = day,
                IdSchedule = newScheduleId,
                IsManual = false,
                CreatedAt = DateTime.Now
            };
            _logic.Database.AddAiScheduleDto(newAi);
            aiByDate[day] = newAi;
        }
    }
    #region AI CountConsecutiveWorkDays
    /// <summary>
    /// Counts back from fromDay inclusive while the days keep the requested kind. countWorkDays
    /// true counts scheduled days and false counts days off. The count stops at the first missing
    /// date. Example: work, work, off on the three days up to fromDay gives 0 work days and 1 off
    /// day.
    /// </summary>
    private int CountConsecutiveWorkDays(Dictionary<DateTime, ScheduleDto> baseline, DateTime fromDay, bool countWorkDays)
    {
        int count = 0;
        DateTime d = fromDay;

        while (baseline.TryGetValue(d, out var s))
        {
            bool hasSchedule = s.EmployeeHasSchedule;
            if (countWorkDays && !hasSchedule)
                break;
            if (!countWorkDays && hasSchedule)
                break;
            count++;
            d = d.AddDays(-1);
        }
        return count;
    }
    #endregion
    #region AI FindLastWorkSchedule
    /// <summary>
    /// Searches back from the day before fromDay to the earliest key in baseline. It returns the
    /// schedule id of the first scheduled day found. Otherwise it takes the first entry of
    /// aiAllowedAll, whatever its dates, and Guid.Empty when that list is null or empty.
    /// </summary>
    private Guid FindLastWorkSchedule(Dictionary<DateTime, ScheduleDto> baseline, DateTime fromDay, List<AiEmployeeAllowedScheduleDto> aiAllowedAll)
    {
        DateTime d = fromDay.AddDays(-1);
        while (d >= baseline.Keys.Min())
        {
            if (baseline.TryGetValue(d, out var s) && s.EmployeeHasSchedule)
                return s.IdSchedules;
            d = d.AddDays(-1);
        }

        if (aiAllowedAll?.Count > 0)
            return aiAllowedAll.First().IdSchedule;

        return Guid.Empty;
    }
    #endregion
    #region AI ApplyOverlapRulesToAiSchedules
    /// <summary>
    /// prev is the last day that was present in baseline, so skipped days do not reset it. A day
    /// that starts before the previous one ends is pushed to one second after that end. This does
    /// not happen when an off day is followed by a work day, where the work day keeps its start. An
    /// end that falls before the start is clamped to the start.
    /// </summary>
    private void ApplyOverlapRulesToAiSchedules(Dictionary<DateTime, ScheduleDto> baseline, List<DateTime> days)
    {
        ScheduleDto prev = null;

        for (int i = 0; i < days.Count; i++)
        {
            var day = days[i];
            if (!baseline.TryGetValue(day, out var curr)) continue;

            if (prev != null && curr.StartOfDay < prev.EndOfDay)
            {
                if (prev.EmployeeHasSchedule || !curr.EmployeeHasSchedule)
                    curr.StartOfDay = prev.EndOfDay.AddSeconds(1);
            }

            if (curr.EndOfDay < curr.StartOfDay)
                curr.EndOfDay = curr.StartOfDay;

            // An off day followed by a work day ends one second before the next day's start,
            // computed from its HourToChangeDay and StartPreviousDay. A next start of Mar 5 22:00
            // makes the off day end at 21:59:59. When no work day comes before, a span of 24 hours
            // or more is cut back to one day ending there.
            if (!curr.EmployeeHasSchedule && i < days.Count - 1)
            {
                var nextDay = days[i + 1];
                if (baseline.TryGetValue(nextDay, out var next) && next.EmployeeHasSchedule)
                {
                    curr.EndOfDay = nextDay.Add(next.HourToChangeDay.TimeOfDay)
                                            .AddDays(next.StartPreviousDay ? -1 : 0)
                                            .AddSeconds(-1);

                    if ((prev == null || !prev.EmployeeHasSchedule) && (curr.EndOfDay - curr.StartOfDay).TotalHours >= 24)
                        curr.StartOfDay = curr.EndOfDay.Add(-new TimeSpan(23, 59, 59));
                }
            }
            prev = curr;
        }
    }
    #endregion

    /// <summary>
    /// All data is loaded once for the whole employee list and then filtered in memory per
    /// employee. The widened range goes to GetSchedulesDictionary together with the requested
    /// startDate and endDate. If an employee appears twice, the existing entry only gets its
    /// SchedulesDictionary replaced. Any exception is logged, and the entries built so far are
    /// returned.
    /// </summary>
    public List<EmployeesWorkResumeInformation> BuildEmployeesDataToWorkResume(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool recalcMovements)
    {
        var employeesWorkResumeInformationResult = new List<EmployeesWorkResumeInformation>();
        try
        {
            // The loaded range starts ten days before startDate and ends at the end of the day
            // after endDate.
            var startResultDate = startDate.Date.AddDays(-10);
            var endResultDate = SharedUtils.GetEndDay(endDate.AddDays(1));

            // Pré-carregar e agrupar dados necessários - apenas dos funcionários seleccionados e do intervalo de datas em questão
            var employeeProfileSchedulesListDto = _logic.Database.GetEmployeeProfileSchedulesListDto(idEmployeesList, startResultDate, endResultDate);
            var scheduleChangesListDto = _logic.Database.GetScheduleChangeListDto(idEmployeesList, startResultDate, endResultDate);
            var scheduleChangesRequestListDto = _logic.Database.GetScheduleChangeRequestListDto(idEmployeesList, startResultDate, endResultDate);
            var scalesListDto = _logic.Database.GetScaleListDto(idEmployeesList, startResultDate, endResultDate);
            var employeesDto = _logic.Database.GetEmployeeListDto(idEmployeesList);
            var absencesDto = _logic.Database.GetAbsencesWithReasonListDto(idEmployeesList, startResultDate, endResultDate, null, 0, 1, false);
            var vacationsDto = _logic.Database.GetVacationListDto(idEmployeesList, startResultDate, endResultDate, 1);
            var movementsDto = _logic.Database.GetMovementListDto(idEmployeesList, startResultDate, endResultDate, true, false, (int)SituationMovements.Confirmed, false);
            var workResultsDto = _logic.Database.GetWorkResumeListDto(idEmployeesList, startResultDate, endResultDate);
            var employeesContingenList = _logic.Database.GetEmployeeContingentListDto(idEmployeesList);

            // Adicionar as listas de parametrização para a AI
            var aiAllowedAll = _logic.Database.GetAiEmployeeAllowedSchedulesByEmployee(idEmployeesList);
            var aiParamsAll = _logic.Database.GetAiEmployeeParametersByEmployee(idEmployeesList);
            var aiSchedulesAll = _logic.Database.GetAiSchedulesByEmployee(idEmployeesList);

            foreach (var employee in employeesDto)
            {
                var absencesList = absencesDto.Where(x => x.Absence.IdEmployees == employee.IdEmployees).ToList();
                var vacationsList = vacationsDto.Where(x => x.IdEmployees == employee.IdEmployees).ToList();

                var employeeParameters = GetEmployeeParametersDto(employee);

                var schedulesDictionary = GetSchedulesDictionary(employee.IdEmployees, startResultDate, endResultDate, recalcMovements, employeeProfileSchedulesListDto, employeeParameters, movementsDto, scheduleChangesListDto, scalesListDto, absencesList, vacationsList, scheduleChangesRequestListDto, aiAllowedAll, aiParamsAll, aiSchedulesAll, true, startDate, endDate);

                var rec = employeesWorkResumeInformationResult.FirstOrDefault(x => x.Employee.IdEmployees == employee.IdEmployees);

                if (rec != null) rec.SchedulesDictionary = schedulesDictionary;
                else
                {
                    employeesWorkResumeInformationResult.Add(new EmployeesWorkResumeInformation
                    {
                        Employee = employee,
                        SchedulesDictionary = schedulesDictionary,
                        EmployeeParameters = employeeParameters,
                        AbsencesList = absencesList,
                        VacationsList = vacationsList,
                        MovementsList = movementsDto.Where(x => x.IdEmployee == employee.IdEmployees).ToList(),
                        WorkResumesList = workResultsDto.Where(x => x.IdEmployee == employee.IdEmployees).ToList(),
                        EmployeeContingentList = employeesContingenList.Where(x => x.IdEmployees == employee.IdEmployees).ToList()
                    });
                }
            }

            // Recalcular movimentos? Se foi alterado algum movimento (entrada/saída) passa a ter de ser recalculado, senão alterações aos movimentos da tabela não aparecem
            if (recalcMovements)
            {
                // Only MovementsList is refreshed by this second load. The other lists keep the
                // data from the first load.
                movementsDto = _logic.Database.GetMovementListDto(idEmployeesList, startResultDate, endResultDate, true, false, (int)SituationMovements.Confirmed, false);
                foreach (var employeesWorkResumeInformation in employeesWorkResumeInformationResult)
                {
                    employeesWorkResumeInformation.MovementsList = movementsDto.Where(x => x.IdEmployee == employeesWorkResumeInformation.Employee.IdEmployees).ToList();
                }
            }
        }
        catch (Exception ex)
        {
            // In cloud mode the client id is put in front of the message.
            AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") + " Error " + ex.Message, ex);
        }

        return employeesWorkResumeInformationResult;
    }

    #region GetSchedule
    /// <summary>
    /// Both an empty id and an id not found in the schedules table resolve to the default schedule
    /// AppIdentifiers.idSchedules.
    /// </summary>
    private ScheduleDto GetSchedule(Guid scheduleId)
    {
        //Obtem o Horario do Turno
        var schedule = scheduleId != Guid.Empty
                       ? _logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == scheduleId)
                       : _logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == AppIdentifiers.idSchedules);

        //Se o horário não existir Obtem o Horario Default da aplicação
        schedule ??= _logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == AppIdentifiers.idSchedules);
        return SharedUtils.DeepClone(schedule);
    }
    #endregion
}
