/*
 * Works out which parts of an employee's day become fault absences and splits a day's extra hours
 * into day and night portions, with small helpers for schedule lookups, absence lookups and
 * extra-hour rounding. addFaultToAbsences starts from a remaining-time budget and records faults
 * (reason AppIdentifiers.idReasonsFault) through CheckIfCanAddAbsence. It walks the gaps between
 * the schedule's entry, breaks and exit and the day's movements, subtracting the span each call
 * returns. For night hours, CalculateNightWorkPeriods builds a four-element array of two night
 * windows, which IsWithinNightPeriods and CalculateNightHours read; GetExtraHoursDayAndNight
 * builds that array first and then moves portions of extraHours into the night total. Flags in
 * _logic.Parameters.ParametersDto (ignoring seconds, tolerance periods, rounding) are read on
 * every call and change the results.
 */
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.domain;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Records fault absences for one employee and day. When full is true, the whole scheduled
        /// day becomes one fault. Otherwise the budget ts is spread over the gaps in the schedule
        /// that the movements leave uncovered, ending as soon as the budget reaches zero.
        /// tsTotalAbsences is passed by ref to every CheckIfCanAddAbsence call, so it builds up
        /// across all faults added here.
        /// </summary>
        public void addFaultToAbsences(
            Guid idEmployee,
            DateTime date,
            bool full,
            TimeSpan ts,
            List<MovementDto> todayTimeMovementsList,
            ScheduleDto schedule,
            List<AbsenceWithReasonDto> listAbsencesOfDay,
            ref TimeSpan tsTotalAbsences)
        {
            // With no schedule, this stays zero and start and stop stay at date. Control then
            // reaches the zero-duration check near the end and returns without recording anything.
            TimeSpan tsAbsenceTime = TimeSpan.Zero;
            DateTime start = date;
            DateTime stop = date;

            if (schedule.EmployeeHasSchedule)
            {
                if (full)
                {
                    // An exempt ("isento") schedule is measured over the whole day bounds
                    // (StartOfDay to EndOfDay). Any other schedule is measured from its entry hour
                    // to its exit hour.
                    if (schedule.Isento)
                    {
                        start = schedule.StartOfDay;
                        stop = schedule.EndOfDay;
                    }
                    else
                    {
                        start = schedule.EntryHourDate;
                        stop = schedule.ExitHourDate;
                    }

                    // The fault's length comes from CalculateAbsenceTime over the chosen bounds,
                    // with a zero-minute argument, and is handed to CheckIfCanAddAbsence as its
                    // final argument.
                    tsAbsenceTime = CalculateAbsenceTime(schedule, date.Date, start, stop, TimeSpan.FromMinutes(0));

                    //Criar as faltas
                    CheckIfCanAddAbsence(idEmployee, start, stop,
                        AppIdentifiers.idReasonsFault, false, false, schedule,
                        listAbsencesOfDay, ref tsTotalAbsences, tsAbsenceTime);

                    // The full-day fault is the only one added, so the partial logic below never
                    // runs for the same call.
                    return;
                }

                // From here, tsAbsenceTime is the remaining budget. Each CheckIfCanAddAbsence call
                // below returns a TimeSpan that is subtracted from it.
                tsAbsenceTime = ts;

                if (todayTimeMovementsList.Count == 0)
                {
                    //Nao existe nenhum movimento para hoje
                    if (schedule.Isento)
                    {
                        // Only start is set here. The later block for exempt schedules sets the
                        // stop to start plus the budget.
                        start = schedule.StartOfDay;
                    }
                    else
                    {
                        if (listAbsencesOfDay.Count > 0)
                        {
                            // The loop walks a copy of the list, so CheckIfCanAddAbsence can
                            // change listAbsencesOfDay during the loop without invalidating the
                            // enumerator.
                            foreach (AbsenceWithReasonDto absence in listAbsencesOfDay.ToList())
                            {
                                var absenceStart = absence.Absence.StartDate;
                                if (absenceStart > schedule.EntryHourDate)
                                {
                                    // The end is pulled back one minute here and one more minute
                                    // in the call, then capped at entry plus budget. Example:
                                    // entry 09:00, an absence starting at 11:00 and 60 minutes of
                                    // budget give 10:59. That is more than 60 minutes after entry,
                                    // so the end becomes 10:00, and the fault requested is 09:00
                                    // to 09:59.
                                    absenceStart = absenceStart.AddMinutes(-1);
                                    if (absenceStart - schedule.EntryHourDate > tsAbsenceTime)
                                        absenceStart = schedule.EntryHourDate.Add(tsAbsenceTime);



                                    tsAbsenceTime = tsAbsenceTime.Add(-CheckIfCanAddAbsence(idEmployee,
                                                     schedule.EntryHourDate, absenceStart.AddMinutes(-1),
                                                     AppIdentifiers.idReasonsFault, false, false, schedule,
                                                     listAbsencesOfDay, ref tsTotalAbsences));
                                    if (tsAbsenceTime.TotalMinutes <= 0)
                                    {
                                        break;
                                    }
                                }
                            }

                            // Any budget left goes to a window ending at the scheduled exit. That
                            // window reaches back by the whole ts, while the remaining
                            // tsAbsenceTime is what the final call receives.
                            if (tsAbsenceTime.TotalMinutes > 0)
                            {
                                stop = schedule.ExitHourDate;
                                start = stop.AddMinutes(-ts.TotalMinutes);
                            }
                            else
                            {
                                // The existing absences used up the budget, so there is nothing
                                // left to place at the end of the day.
                                return;
                            }

                        }
                        else
                        {
                            // With no movements and no absences, the fault is the last ts of the
                            // scheduled day, ending at ExitHourDate.
                            stop = schedule.ExitHourDate;
                            start = stop.AddMinutes(-ts.TotalMinutes);
                        }

                    }
                }
                else if (schedule.Isento)
                {
                    // An exempt schedule with movements follows the same path as with none: start
                    // of day plus the budget.
                    start = schedule.StartOfDay;
                }
                else
                {
                    // The list is read in the order given. Index 0 counts as the first entry and
                    // Count - 1 as the final movement, so the list is expected to be
                    // chronological.
                    for (int i = 0; i < todayTimeMovementsList.Count; i++)
                    {
                        MovementDto movementToday = todayTimeMovementsList[i];
                        // When IgnoreSecondsOfMovements is set, the corrected time drops seconds,
                        // so comparisons with schedule times use it rather than the raw Date.
                        DateTime correctMovementDate = SharedUtils.GetCorrectMovementDate(
                            _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                            movementToday);

                        //CASO SEJA UMA ENTRADA
                        if (SharedUtils.IsEntryMovement(movementToday.MovimentType, false))
                        {
                            if (i == 0)
                            {
                                // A late first entry leaves a gap after the scheduled entry,
                                // capped by the budget. Example: entry hour 09:00, first entry
                                // 09:40 and 30 minutes of budget give a fault from 09:00 to 09:30.
                                if (correctMovementDate > schedule.EntryHourDate)
                                {
                                    if (correctMovementDate - schedule.EntryHourDate > tsAbsenceTime)
                                        correctMovementDate = schedule.EntryHourDate.Add(tsAbsenceTime);

                                    tsAbsenceTime = tsAbsenceTime.Add(-CheckIfCanAddAbsence(idEmployee,
                                                     schedule.EntryHourDate, correctMovementDate,
                                                     AppIdentifiers.idReasonsFault, false, false, schedule,
                                                     listAbsencesOfDay, ref tsTotalAbsences));
                                    if (tsAbsenceTime.TotalMinutes <= 0)
                                    {
                                        // This break leaves the movement loop itself, not just the
                                        // if.
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //Caso seja uma entrada que não a inicial, verificar se a mesma começa antes
                                //de o intervalo da manha, tarde ou noite terminar
                                foreach (BreakDto _break in schedule.BreaksList)
                                {
                                    // temp marks where the gap check against the previous
                                    // break-exit movement ends. It starts at this entry's time.
                                    DateTime temp = correctMovementDate;

                                    // This entry comes after the scheduled end of this break, so
                                    // the late return from the break becomes a fault, capped by
                                    // the budget. correctMovementDate is overwritten here and
                                    // keeps that value for the next breaks in this loop.
                                    if (correctMovementDate > _break.ExitHourDate)
                                    {
                                        TimeSpan tsTemp = correctMovementDate - _break.ExitHourDate;

                                        if (tsTemp > tsAbsenceTime)
                                            correctMovementDate = _break.ExitHourDate.Add(tsAbsenceTime);

                                        tsAbsenceTime = tsAbsenceTime.Add(-CheckIfCanAddAbsence(idEmployee,
                                                         _break.ExitHourDate, correctMovementDate,
                                                         AppIdentifiers.idReasonsFault, false, false, schedule,
                                                         listAbsencesOfDay, ref tsTotalAbsences));

                                        // Subtracting the lateness from the possibly capped time
                                        // gives the break's end when no cap applied. When a cap
                                        // applied, it gives a point earlier than that. Either way,
                                        // the check below does not measure the late part a second
                                        // time.
                                        temp = correctMovementDate.Add(-tsTemp);

                                        //Ja nao existem ausencias para preencher
                                        if (tsAbsenceTime.TotalMinutes <= 0)
                                        {
                                            // This only leaves the loop over breaks. The check
                                            // after the if/else then ends the movement loop.
                                            break;
                                        }
                                    }

                                    //Verificar se existe saida de intervalo relativa a uma entrada anterior, senao, existe um período entre estes dois movimentos que deve ser preenchido;

                                    if (i > 0)
                                    {
                                        // If the previous movement was an exit for break, the time
                                        // away longer than the break's duration is also a fault.
                                        if (todayTimeMovementsList[i - 1].MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                                        {
                                            DateTime exitBreakCorrection = SharedUtils.GetCorrectMovementDate(
                                            _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                                            todayTimeMovementsList[i - 1]);

                                            TimeSpan tsInterval = temp - exitBreakCorrection;

                                            // Duration holds a time of day, and only its hour,
                                            // minute and second are used as the allowed break
                                            // length.
                                            TimeSpan tsBreakDuration = new TimeSpan(_break.Duration.Hour, _break.Duration.Minute, _break.Duration.Second);

                                            if (tsInterval > tsBreakDuration)
                                            {
                                                // Only the excess counts, capped by the budget.
                                                // Example: out for break at 12:00, temp 13:20 and a
                                                // 60-minute break give 80 minutes away and a
                                                // 20-minute excess, so the fault runs from 13:00 to
                                                // 13:20.
                                                TimeSpan tsIntervalPeriod = tsInterval - tsBreakDuration;

                                                if (tsIntervalPeriod > tsAbsenceTime)
                                                    tsIntervalPeriod = tsAbsenceTime;

                                                DateTime breakEntryTime = temp.AddMinutes(-tsIntervalPeriod.TotalMinutes);

                                                if(temp - breakEntryTime > tsAbsenceTime)
                                                    breakEntryTime = temp.Add(-tsAbsenceTime);

                                                tsAbsenceTime = tsAbsenceTime.Add(-CheckIfCanAddAbsence(idEmployee,
                                                    breakEntryTime, temp,
                                                    AppIdentifiers.idReasonsFault, false, false, schedule,
                                                    listAbsencesOfDay, ref tsTotalAbsences));

                                                //Ja nao existem ausencias para preencher
                                                if (tsAbsenceTime.TotalMinutes <= 0)
                                                {
                                                    break;
                                                }
                                            }

                                        }
                                    }

                                }
                            }
                        }
                        //CASO SEJA UMA SAIDA
                        else if (SharedUtils.IsExitMovement(movementToday.MovimentType, false))
                        {
                            // The day's final movement is an exit. Every scheduled break still
                            // ahead, and then the rest of the scheduled day, count against the
                            // budget.
                            if (i == todayTimeMovementsList.Count - 1)
                            {
                                foreach (BreakDto _break in schedule.BreaksList)
                                {
                                    // Only breaks that start after this exit count. The fault runs
                                    // from the exit to the break start, capped at exit plus the
                                    // budget.
                                    if (correctMovementDate < _break.EntryHourDate)
                                    {
                                        DateTime breakStart = _break.EntryHourDate;
                                        if (breakStart - correctMovementDate > tsAbsenceTime)
                                            breakStart = correctMovementDate.Add(tsAbsenceTime);

                                        tsAbsenceTime = tsAbsenceTime.Add(-CheckIfCanAddAbsence(idEmployee,
                                                        correctMovementDate, breakStart,
                                                        AppIdentifiers.idReasonsFault, false, false, schedule,
                                                        listAbsencesOfDay, ref tsTotalAbsences));
                                        // The cursor jumps past the break by its TsDuration, so
                                        // break time is never charged. Example: exit 12:00, break
                                        // at 13:00 for 1h and exit hour 18:00 give 12:00–13:00,
                                        // and the next gap is measured from 14:00.
                                        correctMovementDate = breakStart.Add(_break.TsDuration);

                                        if (tsAbsenceTime.TotalMinutes <= 0)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // Whatever budget is left is placed at the end of the scheduled
                                // day. The start moves forward to ExitHourDate minus the budget
                                // when the gap is larger, so the fault always ends at
                                // ExitHourDate.
                                if (correctMovementDate < schedule.ExitHourDate)
                                {
                                    if (schedule.ExitHourDate - correctMovementDate > tsAbsenceTime)
                                        correctMovementDate = schedule.ExitHourDate.Add(-tsAbsenceTime);

                                    tsAbsenceTime = tsAbsenceTime.Add(-CheckIfCanAddAbsence(idEmployee,
                                                     correctMovementDate, schedule.ExitHourDate,
                                                     AppIdentifiers.idReasonsFault, false, false, schedule,
                                                     listAbsencesOfDay, ref tsTotalAbsences));
                                    if (tsAbsenceTime.TotalMinutes <= 0)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // An exit in the middle of the day only charges the time up to
                                // each later break's start. The cursor is not advanced here,
                                // because the next entry movement measures its own lateness.
                                foreach (BreakDto _break in schedule.BreaksList)
                                {
                                    if (correctMovementDate < _break.EntryHourDate)
                                    {
                                        DateTime breakStart = _break.EntryHourDate;
                                        if (breakStart - correctMovementDate > tsAbsenceTime)
                                            breakStart = correctMovementDate.Add(tsAbsenceTime);

                                        tsAbsenceTime = tsAbsenceTime.Add(-CheckIfCanAddAbsence(idEmployee,
                                                        correctMovementDate, breakStart,
                                                        AppIdentifiers.idReasonsFault, false, false, schedule,
                                                        listAbsencesOfDay, ref tsTotalAbsences));
                                        if (tsAbsenceTime.TotalMinutes <= 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // This shared check ends the movement loop as soon as any branch has used
                        // up the budget.
                        if (tsAbsenceTime.TotalMinutes <= 0)
                        {
                            break;
                        }
                    }

                    // Budget that no gap absorbed is placed right after the last movement, one
                    // second past its raw Date (not the corrected time), and lasts for the rest of
                    // the budget.
                    if (tsAbsenceTime.TotalMinutes > 0)
                    {
                        start = todayTimeMovementsList[todayTimeMovementsList.Count - 1].Date.AddSeconds(1);

                        stop = start.Add(tsAbsenceTime);
                        CheckIfCanAddAbsence(idEmployee, start, stop,
                            AppIdentifiers.idReasonsFault, false, false, schedule,
                            listAbsencesOfDay, ref tsTotalAbsences, tsAbsenceTime);
                        return;
                    }
                    else
                    {
                        // This branch returns either way, so the date-rebuilding block below only
                        // runs for the no-schedule, exempt and no-movement paths.
                        return;
                    }
                }
            }

            // The times of day are moved onto date's calendar day, because start and stop may come
            // from schedule values on another day.
            DateTime correctStart = new DateTime(date.Year, date.Month, date.Day, start.Hour, start.Minute, start.Second);
            DateTime correctStop = new DateTime(date.Year, date.Month, date.Day, stop.Hour, stop.Minute, stop.Second);

            // For an exempt schedule, the stop is always start plus the budget, which replaces the
            // rebuilt times.
            if (schedule.Isento)
            {
                correctStart = start;
                correctStop = correctStart.Add(tsAbsenceTime);
            }

            // A start earlier than the schedule's StartOfDay belongs to the next calendar day, as
            // with a schedule that crosses midnight.
            if (correctStart < schedule.StartOfDay)
            {
                correctStart = correctStart.AddDays(1);
            }

            // Example: 22:00 to 06:00 would make stop precede start. Adding a day to the stop
            // gives an 8-hour span across midnight.
            if (correctStop < correctStart)
            {
                correctStop = correctStop.AddDays(1);
            }

            // Only the Hours and Minutes parts are checked. A budget of only seconds, or of whole
            // days, also returns here without a fault.
            if (tsAbsenceTime.Hours == 0 && tsAbsenceTime.Minutes == 0)
            {
                return;
            }

            CheckIfCanAddAbsence(idEmployee, correctStart, correctStop,
                AppIdentifiers.idReasonsFault, false, false, schedule,
                listAbsencesOfDay, ref tsTotalAbsences, tsAbsenceTime);
        }

        #region Logic and Methods

        /// <summary>
        /// Verificar se um funcionario tem horario
        /// </summary>
        public bool HasEmployeeSchedule(String idEmployee, DateTime date,
                                        out DataTable dtSchedule,
            out bool changedSchedule,
            out bool schoolSchedule)
        {
            // Delegates to a fresh Schedules built on the same _logic and passes its three out
            // values back unchanged.
            return new Schedules(_logic).HasEmployeeSchedule(idEmployee, date, out dtSchedule, out changedSchedule, out schoolSchedule);
        }

        /// <summary>
        /// Verificar se um funcionario é isento
        /// </summary>
        public bool IsEmployeeScheduleIsento(DataTable dtSchedule)

        {
            // A missing or empty schedule table counts as exempt.
            if (dtSchedule == null || dtSchedule.Rows.Count == 0)
                return true;   //Caso nao tenha horario, e considerado isento

            // Only the first row's "isento" column decides the result.
            return Convert.ToBoolean(dtSchedule.Rows[0]["isento"]);
        }

        public bool HasEmployeeAbsences(string idEmployee, DateTime start, DateTime stop, DateTime date, bool isento)
        {
            // The option sent to the query is 2 whenever AbsenceInNotApprove is on and 0 when it
            // is off. AutomaticApproveSystemFaults does not change it in any of the four branches.
            int absenceAutomFalts = 0;
            if (_logic.Parameters.ParametersDto.AbsenceInNotApprove && _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults)
            {
                absenceAutomFalts = 2;
            }
            else if (_logic.Parameters.ParametersDto.AbsenceInNotApprove && !_logic.Parameters.ParametersDto.AutomaticApproveSystemFaults)
            {
                absenceAutomFalts = 2;
            }
            else if (!_logic.Parameters.ParametersDto.AbsenceInNotApprove && _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults)
            {
                absenceAutomFalts = 0;
            }
            else if (!_logic.Parameters.ParametersDto.AbsenceInNotApprove && !_logic.Parameters.ParametersDto.AutomaticApproveSystemFaults)
            {
                absenceAutomFalts = 0;
            }

            DataTable dTable = _logic.DbMethods.GetEmployeeAbsencesFromDateWithOptions(idEmployee, start, stop, date, isento, absenceAutomFalts);


            // A null table and an empty table both give false. Any returned row gives true.
            if (dTable != null)
            {
                if (dTable.Rows.Count == 0)
                    return false;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Converts an extra-hours span to decimal hours with two decimals. When
        /// RoundParamExtraHours is on, the minutes are first snapped to multiples of
        /// MinTimeForExtraHours. Example: a step of 15 turns 1h37 into 1h45 (1.75) when
        /// RoundExtraHoursUp is on, and into 1h30 (1.50) when it is off.
        /// </summary>
        public decimal GetExtraHours(TimeSpan extraHours)
        {
            // Drops the seconds component before any rounding, so 1h37m50s is treated as 1h37.
            extraHours = extraHours.Subtract(TimeSpan.FromSeconds(extraHours.Seconds));
            decimal result;
            if (_logic.Parameters.ParametersDto.RoundParamExtraHours)
            {
                int padrao = _logic.Parameters.ParametersDto.MinTimeForExtraHours;
                // Integer division gives the number of steps in an hour. A step of 25 gives 2
                // slots (0–25 and 25–50), so minutes from 50 to 59 are never rounded, and a step
                // of 0 throws DivideByZeroException.
                var quantosTemos = 60 / padrao;
                for (int i = 0; i < quantosTemos; i++)
                {
                    if (i == 0)
                    {
                        // The first slot covers minutes strictly between 0 and the step. A value
                        // exactly on a step boundary is never changed.
                        if ((extraHours.Minutes > 0) && (extraHours.Minutes < padrao))
                        {
                            if (_logic.Parameters.ParametersDto.RoundExtraHoursUp)
                            {
                                // Half the step uses integer division, so a step of 15 gives 7.
                                // Seven or more minutes past a boundary round up, and fewer round
                                // down.
                                var valorParaSerPuxadoParaMaisUma = _logic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                if (extraHours.Minutes >= valorParaSerPuxadoParaMaisUma)
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes((padrao - extraHours.Minutes)));
                                else
                                {
                                    var minutes = extraHours.Minutes;
                                    extraHours = extraHours.Subtract(TimeSpan.FromMinutes(minutes));
                                }
                            }
                            else
                            {
                                var minutes = extraHours.Minutes;
                                extraHours = extraHours.Subtract(TimeSpan.FromMinutes(minutes));
                            }
                        }
                    }
                    else
                    {
                        // Each later slot i covers minutes strictly between step*i and step*(i+1).
                        // After rounding, the value sits exactly on a boundary, so later
                        // iterations leave it alone. Rounding up in the last slot (for example 52
                        // with a step of 15) reaches the next full hour.
                        if ((extraHours.Minutes > (padrao * i)) && (extraHours.Minutes < (padrao * (i + 1))))
                        {
                            if (_logic.Parameters.ParametersDto.RoundExtraHoursUp)
                            {

                                var valorParaSerPuxadoParaMaisUma = _logic.Parameters.ParametersDto.MinTimeForExtraHours / 2;

                                var valorParaAdicionarNoFinal = extraHours.Minutes - (padrao * (i));
                                if (valorParaAdicionarNoFinal >= valorParaSerPuxadoParaMaisUma)
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes(padrao - valorParaAdicionarNoFinal));
                                else
                                {
                                    var minutes = extraHours.Minutes;
                                    extraHours = extraHours.Add(TimeSpan.FromMinutes(((padrao * i)) - minutes));
                                }
                            }
                            else
                            {
                                var minutes = extraHours.Minutes;
                                extraHours = extraHours.Add(TimeSpan.FromMinutes(((padrao * i)) - minutes));
                            }
                        }
                    }
                }

                // Both branches convert TotalHours the same way, so the flag only decides whether
                // the minute snapping ran.
                result = Math.Round(Convert.ToDecimal(extraHours.TotalHours), 2);
            }
            else
            {
                result = Math.Round(Convert.ToDecimal(extraHours.TotalHours), 2);
            }
            result = Math.Round(result, 2);
            return result;
        }

        /// <summary>
        /// Builds two night windows around date from the employee's night start and end times, each
        /// clamped to the schedule's StartOfDay–EndOfDay. Example with night 22:00–07:00 and a day
        /// from 00:00 to 23:59:59: [yesterday 22:00 clamped to 00:00, 07:00, 22:00, tomorrow 07:00
        /// clamped to 23:59:59].
        /// </summary>
        public DateTime[] CalculateNightWorkPeriods(DateTime date, EmployeeParameterSettings employeeParameters, ScheduleDto schedule)
        {
            // Clamps a time into the given day bounds. A time before the start becomes the start,
            // and one after the end becomes the end.
            DateTime AdjustToDayBounds(DateTime time, DateTime startOfDay, DateTime endOfDay)
            {
                if (time < startOfDay) return startOfDay;
                if (time > endOfDay) return endOfDay;
                return time;
            }

            DateTime stopNightShift1;
            DateTime entryNightShift2;
            DateTime workDay = new DateTime(date.Year, date.Month, date.Day);

            workDay = workDay.Add(employeeParameters.ExtraHourNightShift.TimeOfDay);

            // The first window opens at the previous evening's night start, so it covers the
            // early-morning hours of date.
            DateTime startNightShift1 = workDay.AddDays(-1);

            startNightShift1 = AdjustToDayBounds(startNightShift1, schedule.StartOfDay, schedule.EndOfDay);

            workDay = new DateTime(date.Year, date.Month, date.Day);
            stopNightShift1 = workDay.Add(employeeParameters.ExtraHourNightShiftEnd.TimeOfDay);

            stopNightShift1 = AdjustToDayBounds(stopNightShift1, schedule.StartOfDay, schedule.EndOfDay);

            workDay = new DateTime(date.Year, date.Month, date.Day);

            entryNightShift2 = workDay.Add(employeeParameters.ExtraHourNightShift.TimeOfDay);

            // The second window's start is compared with the already clamped end of the first
            // window. A night start earlier than that end moves to the next day.
            if (entryNightShift2 < stopNightShift1) entryNightShift2 = entryNightShift2.AddDays(1);

            entryNightShift2 = AdjustToDayBounds(entryNightShift2, schedule.StartOfDay, schedule.EndOfDay);

            workDay = new DateTime(date.Year, date.Month, date.Day);

            workDay = workDay.Add(employeeParameters.ExtraHourNightShiftEnd.TimeOfDay);

            // The second window closes at the next morning's night end, so it covers the
            // late-evening hours of date.
            DateTime stopNightShift2 = workDay.AddDays(1);

            stopNightShift2 = AdjustToDayBounds(stopNightShift2, schedule.StartOfDay, schedule.EndOfDay);


            // The order [start1, stop1, start2, stop2] is the layout that IsWithinNightPeriods and
            // CalculateNightHours index into.
            return new DateTime[] { startNightShift1, stopNightShift1, entryNightShift2, stopNightShift2 };
        }

        /// <summary>
        /// Both window checks include their end points. A time equal to a window's start or stop
        /// counts as night.
        /// </summary>
        public bool IsWithinNightPeriods(DateTime dateTimeToCheck, DateTime[] nightPeriods)
        {
            if (dateTimeToCheck >= nightPeriods[0] && dateTimeToCheck <= nightPeriods[1])
            {
                return true;
            }

            if (dateTimeToCheck >= nightPeriods[2] && dateTimeToCheck <= nightPeriods[3])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sums how much of each worked stretch falls inside the two night windows, using raw Date
        /// values rather than corrected times.
        /// </summary>
        public TimeSpan CalculateNightHours(List<MovementDto> todayTimeMovementsList, DateTime[] nightPeriods)
        {
            TimeSpan totalNightHours = TimeSpan.Zero;

            for (int i = 0; i < todayTimeMovementsList.Count; i++)
            {
                MovementDto currentMovement = todayTimeMovementsList[i];
                DateTime currentMovementStartTime = currentMovement.Date;

                // A stretch is an entry followed directly by a non-entry movement. An entry
                // followed by another entry adds nothing, and the later entry is tried on the next
                // iteration.
                if (SharedUtils.IsEntryMovement(currentMovement.MovimentType, false) && i + 1 < todayTimeMovementsList.Count)
                {
                    MovementDto nextMovement = todayTimeMovementsList[i + 1];
                    DateTime nextMovementEndTime = nextMovement.Date;

                    if (!SharedUtils.IsEntryMovement(nextMovement.MovimentType, false))
                    {

                        // Verificar e calcular horas noturnas para o primeiro intervalo
                        if (currentMovementStartTime <= nightPeriods[1] && nextMovementEndTime >= nightPeriods[0])
                        {
                            DateTime overlapStart = (currentMovementStartTime < nightPeriods[0]) ? nightPeriods[0] : currentMovementStartTime;
                            DateTime overlapEnd = (nextMovementEndTime > nightPeriods[1]) ? nightPeriods[1] : nextMovementEndTime;

                            if (overlapEnd > overlapStart)
                            {
                                totalNightHours += (overlapEnd - overlapStart);
                            }
                        }

                        // Verificar e calcular horas noturnas para o segundo intervalo
                        if (currentMovementStartTime <= nightPeriods[3] && nextMovementEndTime >= nightPeriods[2])
                        {
                            DateTime overlapStart = (currentMovementStartTime < nightPeriods[2]) ? nightPeriods[2] : currentMovementStartTime;
                            DateTime overlapEnd = (nextMovementEndTime > nightPeriods[3]) ? nightPeriods[3] : nextMovementEndTime;

                            if (overlapEnd > overlapStart)
                            {
                                totalNightHours += (overlapEnd - overlapStart);
                            }
                        }
                    }
                }
            }

            return totalNightHours;
        }

        /// <summary>
        /// Moves night portions out of extraHours into a night total and returns both. Any single
        /// portion at least as large as the remaining extra hours ends the method and makes all of
        /// it night. Example: 3.00 extra hours and an early arrival from 05:00 to 08:00, with night
        /// ending at 07:00, give (1.00, 2.00).
        /// </summary>
        public (decimal remainingExtraHours, decimal nightHours) GetExtraHoursDayAndNight(decimal extraHours, List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, EmployeeParameterSettings employeeParameters)
        {
            if (todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
            {
                // With no movements there is nothing to classify, so all extra hours stay in the
                // day portion.
                return (extraHours, 0);
            }

            decimal nightHours = 0;
            // The windows are built from schedule.Date, not from the movements' dates.
            var nightPeriods = CalculateNightWorkPeriods(schedule.Date, employeeParameters, schedule);

            if (schedule.EmployeeHasSchedule)
            {
                for (int i = 0; i < todayTimeMovementsList.Count; i++)
                {
                    var item = todayTimeMovementsList[i];
                    DateTime movimentCorrectionDate = SharedUtils.GetCorrectMovementDate(
                        _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                        item);

                    // Caso a entrada seja superior, ou inferior sem esteja aturuniza a tolerancia a saida extra, verifica as horas
                    if (SharedUtils.IsEntryMovement(item.MovimentType, false))
                    {
                        // An entry with a following movement counts as an early arrival when it is
                        // before StartEntryHourDate. When ExtraHoursDiscountTolerancePeriod is
                        // off, anything before EntryHourDate also counts.
                        if (i + 1 < todayTimeMovementsList.Count &&
                            (movimentCorrectionDate < schedule.StartEntryHourDate ||
                            (movimentCorrectionDate < schedule.EntryHourDate &&
                            !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)))
                        {
                            MovementDto nextItem = todayTimeMovementsList[i + 1];
                            DateTime movimentNextCorrectionDate = SharedUtils.GetCorrectMovementDate(
                                _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                                nextItem);

                            // Aqui significa que a entrada seguinte foi superior ao horario de entrada, logo vamos usar o horario de entrada como o correto
                            List<MovementDto> listExtraNightFormat = new List<MovementDto>();
                            // If the next movement is after the scheduled entry, only the stretch
                            // from this entry to EntryHourDate is extra time, so the pair is
                            // clipped there.
                            if (movimentNextCorrectionDate > schedule.EntryHourDate)
                            {

                                listExtraNightFormat.Add(new MovementDto
                                {
                                    Date = movimentCorrectionDate,
                                    MovimentType = AppIdentifiers.idMovimentsTypeEntryWork
                                });

                                listExtraNightFormat.Add(new MovementDto
                                {
                                    Date = schedule.EntryHourDate,
                                    MovimentType = AppIdentifiers.idMovimentsTypeExitWork
                                });
                            }
                            else if (SharedUtils.IsExitMovement(nextItem.MovimentType, false))  // caso contrario, "corrige" a entrada, e constroi a lista de entradas e saidas
                            {
                                listExtraNightFormat.Add(new MovementDto
                                {
                                    Date = movimentCorrectionDate,
                                    MovimentType = AppIdentifiers.idMovimentsTypeEntryWork
                                });

                                listExtraNightFormat.Add(new MovementDto
                                {
                                    Date = movimentNextCorrectionDate,
                                    MovimentType = AppIdentifiers.idMovimentsTypeExitWork
                                });

                                // The whole stretch ended before the scheduled entry. Skipping the
                                // exit keeps it from also being checked as a late exit on the next
                                // iteration.
                                i++;
                            }


                            // Calcular horas noturnas e verificar se há horas extras restantes
                            if (listExtraNightFormat != null && listExtraNightFormat.Count > 0)
                            {
                                TimeSpan extraNightTime = CalculateNightHours(listExtraNightFormat, nightPeriods);
                                decimal partialRemaining = Math.Round(Convert.ToDecimal(extraNightTime.TotalHours), 2);

                                // This portion alone covers the remaining extra hours, so they all
                                // move to night. The result is returned at once, with no further
                                // movements examined.
                                if (partialRemaining >= extraHours)
                                {
                                    return (0, extraHours + nightHours);
                                }
                                else if (partialRemaining > 0)
                                {
                                    nightHours += partialRemaining;
                                    extraHours -= partialRemaining;
                                }
                            }
                        }

                        // caso seja uma saida inferior ou maior à definida pelo tempo de tolerancia, passa para a logica de intervalo
                    }
                    else if (i > 0)
                    {
                        // Any non-entry movement after the first is tested for a late exit, by the
                        // same tolerance rule as arrivals but against StopExitHourDate and
                        // ExitHourDate. A first movement that is not an entry is ignored.
                        if (movimentCorrectionDate > schedule.StopExitHourDate ||
                            (movimentCorrectionDate > schedule.ExitHourDate &&
                            !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod))
                        {
                            MovementDto itemBefore = todayTimeMovementsList[i - 1];
                            DateTime movimentCorrectionDateBefore = SharedUtils.GetCorrectMovementDate(
                                _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                                itemBefore);

                            // Aqui significa que a entrada antecedente é menor que o horario de saida (definido e sem tolerancia)
                            // Adicionar logo uma entrada com o horario de saida, e saida com o horario do movimento
                            List<MovementDto> listExtraNightFormatExit = new List<MovementDto>();
                            // If the previous movement came before the scheduled exit, only the
                            // time after ExitHourDate up to this movement is extra.
                            if (movimentCorrectionDateBefore < schedule.ExitHourDate)
                            {

                                listExtraNightFormatExit.Add(new MovementDto
                                {
                                    Date = schedule.ExitHourDate,
                                    MovimentType = AppIdentifiers.idMovimentsTypeEntryWork
                                });

                                listExtraNightFormatExit.Add(new MovementDto
                                {
                                    Date = movimentCorrectionDate,
                                    MovimentType = AppIdentifiers.idMovimentsTypeExitWork
                                });
                            }
                            else if (SharedUtils.IsEntryMovement(itemBefore.MovimentType, false))  // caso contrario, "corrige" a entrada, e constroi a lista de entradas e saidas
                            {
                                // The whole stretch since the previous entry was after the
                                // scheduled exit, so all of it is extra.
                                listExtraNightFormatExit.Add(new MovementDto
                                {
                                    Date = movimentCorrectionDateBefore,
                                    MovimentType = AppIdentifiers.idMovimentsTypeEntryWork
                                });

                                listExtraNightFormatExit.Add(new MovementDto
                                {
                                    Date = movimentCorrectionDate,
                                    MovimentType = AppIdentifiers.idMovimentsTypeExitWork
                                });
                            }

                            // Calcular horas noturnas e verificar se há horas extras restantes
                            if (listExtraNightFormatExit != null && listExtraNightFormatExit.Count > 0)
                            {
                                TimeSpan extraNightTime = CalculateNightHours(listExtraNightFormatExit, nightPeriods);
                                decimal partialRemaining = Math.Round(Convert.ToDecimal(extraNightTime.TotalHours), 2);

                                if (partialRemaining >= extraHours)
                                {
                                    return (0, extraHours + nightHours);
                                }
                                else if (partialRemaining > 0)
                                {
                                    nightHours += partialRemaining;
                                    extraHours -= partialRemaining;
                                }
                            }


                        }
                        else if (i + 1 < todayTimeMovementsList.Count)
                        {
                            // A movement inside the exit window, with another movement after it,
                            // is checked as the start of a break matched by GetCorrectBreak.
                            BreakDto currentBreak = GetCorrectBreak(schedule, movimentCorrectionDate);
                            if (currentBreak != null)
                            {
                                MovementDto itemBreakNext = todayTimeMovementsList[i + 1];
                                DateTime movimentCorrectionDateBreakNext = SharedUtils.GetCorrectMovementDate(
                                    _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements,
                                    itemBreakNext);
                                if (SharedUtils.IsEntryMovement(itemBreakNext.MovimentType, false))
                                {
                                    TimeSpan tsDiff = movimentCorrectionDateBreakNext - movimentCorrectionDate;
                                    // A break shorter than scheduled means the missing minutes
                                    // were worked as extra. They are placed right after the
                                    // return. Example: a 60-minute break, out at 02:00 and back at
                                    // 02:40, gives a stretch from 02:40 to 03:00.
                                    if (tsDiff < currentBreak.TsDuration)
                                    {
                                        List<MovementDto> listExtraNightFormatBreak = new List<MovementDto>
                                        {
                                            new MovementDto { Date = movimentCorrectionDateBreakNext, MovimentType = AppIdentifiers.idMovimentsTypeEntryWork },
                                            new MovementDto { Date = movimentCorrectionDateBreakNext.AddMinutes((currentBreak.TsDuration - tsDiff).TotalMinutes), MovimentType = AppIdentifiers.idMovimentsTypeExitWork }
                                        };

                                        TimeSpan extraNightTime = CalculateNightHours(listExtraNightFormatBreak, nightPeriods);
                                        decimal partialRemaining = Math.Round(Convert.ToDecimal(extraNightTime.TotalHours), 2);

                                        if (partialRemaining >= extraHours)
                                        {
                                            return (0, extraHours + nightHours);
                                        }
                                        else if (partialRemaining > 0)
                                        {
                                            nightHours += partialRemaining;
                                            extraHours -= partialRemaining;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a schedule, every entry-to-exit stretch is tested against the night
                // windows, and the night total is capped at extraHours.
                nightHours = Math.Round(Convert.ToDecimal(CalculateNightHours(todayTimeMovementsList, nightPeriods).TotalHours), 2);

                if (nightHours >= extraHours)
                {
                    nightHours = extraHours;
                    extraHours = 0;
                }
                else
                {
                    extraHours -= nightHours;
                }
            }

            return (extraHours, nightHours);
        }

    }

    #endregion



}
