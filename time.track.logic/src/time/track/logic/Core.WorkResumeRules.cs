/*
 * Applies the attendance rules for one employee's day to the day's movement list, the schedule,
 * the day's existing absences and a WorkResumeDto. The break handlers, the fixed-period handlers
 * and the mandatory-movement handler record lateness, early exit and faults through
 * CheckIfCanAddAbsence, which shares the day's absence list and the running tsTotalAbsences total
 * passed by ref. The remaining handlers adjust extra and effective hours already stored on the
 * WorkResumeDto. Each rule is switched on by a flag in ParametersDto and returns early on vacation
 * days, on holidays that are not treated as normal days, or when the employee has no schedule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Checks a movement that ends a break. Lateness can come from returning after the break's
        /// tolerance window, or from a break that ran longer than its allowed duration. A positive
        /// span returned by CheckIfCanAddAbsence sets workResume.Late and is added to
        /// LateTimeTimeSpan.
        /// </summary>
        private void HandleBreakEntry(Guid idEmployee, ScheduleDto schedule, DateTime dateMoviment, MovementDto movement, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {

            // Nothing is evaluated when no break of the schedule matches this movement time.
            BreakDto correctBreak = GetCorrectBreak(schedule, dateMoviment);
            if (correctBreak != null)
            {
                // dateMoviment is passed by ref, so the comparisons below use the adjusted time
                // rather than the raw movement time.
                AdjustForFixedSchedule(schedule, ref dateMoviment, true);

                bool isLate = false;
                if (dateMoviment > correctBreak.StopExitHourDate)
                {
                    // The lateness interval ends at the return time. With
                    // ToleranceCountToLateEntry it starts at the official break end
                    // (ExitHourDate), so the tolerance minutes also count. Otherwise it starts at
                    // StopExitHourDate. Example: break end 13:00, tolerance stop 13:10, return
                    // 13:25 gives 25 minutes with the flag and 15 minutes without it.
                    var tsLate = CheckIfCanAddAbsence(idEmployee, _logic.Parameters.ParametersDto.ToleranceCountToLateEntry ? correctBreak.ExitHourDate : correctBreak.StopExitHourDate, dateMoviment, AppIdentifiers.idReasonsLate, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);

                    if (tsLate.TotalMinutes > 0)
                    {
                        workResume.Late = true;
                        workResume.LateTimeTimeSpan = workResume.LateTimeTimeSpan.Add(tsLate);
                        isLate = true;
                    }
                }

                // The duration check runs only when the window check recorded no lateness, so the
                // same return is not charged twice. IndexOf > 0 requires a preceding movement,
                // which rules out both the first item and a movement not found (-1). That
                // preceding movement must be an exit for break.
                if (!isLate && todayTimeMovementsList.IndexOf(movement) > 0 && todayTimeMovementsList[todayTimeMovementsList.IndexOf(movement) - 1].MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                {
                    var exitForBreak = todayTimeMovementsList[todayTimeMovementsList.IndexOf(movement) - 1];
                    // The break start gets the same seconds handling as the return time, so both
                    // ends of the subtraction are comparable.
                    DateTime dtPrevious = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, exitForBreak);

                    TimeSpan breakTimeSpan = dateMoviment - dtPrevious;
                    if (breakTimeSpan > correctBreak.TsDuration)
                    {
                        // Only the excess over TsDuration is charged, placed just before the
                        // return. Example: out at 12:00, back at 13:20, duration 60 minutes gives
                        // a break of 80 minutes, an excess of 20, and a checked interval of
                        // 13:00–13:20.
                        TimeSpan latenessBreak = CheckIfCanAddAbsence(idEmployee, dateMoviment.AddMinutes(-((breakTimeSpan - correctBreak.TsDuration).TotalMinutes)), dateMoviment, AppIdentifiers.idReasonsLate, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                        if (latenessBreak.TotalMinutes > 0)
                        {
                            workResume.Late = true;
                            workResume.LateTimeTimeSpan = workResume.LateTimeTimeSpan.Add(latenessBreak);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks a movement that starts a break. Leaving before the break's tolerance window opens
        /// is recorded as an early exit. The span returned by CheckIfCanAddAbsence is not used
        /// here.
        /// </summary>
        private void HandleBreakExit(Guid idEmployee, ScheduleDto schedule, DateTime dateMoviment, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            BreakDto correctBreak = GetCorrectBreak(schedule, dateMoviment);
            if (correctBreak != null)
            {
                // The false argument selects the exit-side adjustment, while HandleBreakEntry
                // passes true.
                AdjustForFixedSchedule(schedule, ref dateMoviment, false);

                // The interval runs from the exit time to the official break start (EntryHourDate)
                // when ToleranceCountToEarlyExit is set, and otherwise to StartEntryHourDate. With
                // the flag set, the tolerance minutes count as part of the early exit.
                if (dateMoviment < correctBreak.StartEntryHourDate)
                {
                    //early exit
                    CheckIfCanAddAbsence(idEmployee, dateMoviment, _logic.Parameters.ParametersDto.ToleranceCountToEarlyExit ? correctBreak.EntryHourDate : correctBreak.StartEntryHourDate, AppIdentifiers.idReasonsEarlyExit, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                }
            }
        }

        /// <summary>
        /// Records faults for the one or two fixed periods of the schedule (Fixed1/Fixed2) that
        /// were not covered by presence.
        /// </summary>
        private void HandleFixedSchedules(List<MovementDto> todayTimeMovementsList,
                                          DateTime date,
                                          WorkResumeDto workResume,
                                          ScheduleDto schedule,
                                          Guid idEmployees,
                                          List<AbsenceWithReasonDto> listAbsencesOfDay,
                                          ref TimeSpan tsTotalAbsences)
        {
            // The guards run in order: vacation days, the FaultInCaseOfMissingFixedSchedule
            // switch, employees without a schedule, and holidays not treated as normal days.
            if (workResume.IsOnVacancies)
                return;

            if (!_logic.Parameters.ParametersDto.FaultInCaseOfMissingFixedSchedule)
                return;

            if (!schedule.EmployeeHasSchedule)
                return;

            // Se é feriado e NÃO permite tratamento como dia normal, saia.
            if (workResume.IsHoliday && !_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule)
                return;


            // When movements exist, each active fixed period is examined independently against the
            // whole movement list.
            if (todayTimeMovementsList.Count > 0)
            {
                if (schedule.Fixed1)
                    ProcessFixedSchedule(todayTimeMovementsList,
                                         schedule.FixedStart1Date,
                                         schedule.FixedStop1Date,
                                         idEmployees,
                                         schedule,
                                         listAbsencesOfDay,
                                         ref tsTotalAbsences);

                if (schedule.Fixed2)
                {
                    ProcessFixedSchedule(todayTimeMovementsList,
                                         schedule.FixedStart2Date,
                                         schedule.FixedStop2Date,
                                         idEmployees,
                                         schedule,
                                         listAbsencesOfDay,
                                         ref tsTotalAbsences);
                }
            }
            else if (todayTimeMovementsList.Count == 0)
            {
                // With no movements and both fixed periods active, one whole-day fault sized to
                // TsExpectedWorkHours is added instead of two per-period faults.
                if (schedule.Fixed1 && schedule.Fixed2)
                {
                    addFaultToAbsences(idEmployees, date, true, schedule.TsExpectedWorkHours, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                }
                else
                {
                    // With only one fixed period active, just that period is charged, so that
                    // existing absences can trim it.
                    if (schedule.Fixed1)
                    {
                        ProcessFixedScheduleWithoutMovements(schedule.FixedStart1Date,
                                                             schedule.FixedStop1Date,
                                                             idEmployees,
                                                             schedule,
                                                             listAbsencesOfDay,
                                                             ref tsTotalAbsences);
                    }

                    if (schedule.Fixed2)
                    {
                        ProcessFixedScheduleWithoutMovements(schedule.FixedStart2Date,
                                                             schedule.FixedStop2Date,
                                                             idEmployees,
                                                             schedule,
                                                             listAbsencesOfDay,
                                                             ref tsTotalAbsences);
                    }
                }

            }
        }

        /// <summary>
        /// Finds gaps in presence inside one fixed period [startFixedDate, stopFixedDate] and
        /// submits each gap as a fixed-schedule fault. hasIntervalInPeriod records whether any gap
        /// produced a positive absence.
        /// </summary>
        private void ProcessFixedSchedule(List<MovementDto> todayTimeMovementsList, DateTime startFixedDate, DateTime stopFixedDate,
                            Guid idEmployees, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            // A single movement cannot bound any presence interval, so the whole fixed period is
            // charged.
            if (todayTimeMovementsList.Count == 1)
            {
                CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                return;
            }

            bool hasIntervalInPeriod = false;

            for (int i = 0; i < todayTimeMovementsList.Count; i++)
            {
                MovementDto move = todayTimeMovementsList[i];
                DateTime dateMovimentToCheck = move.Date;
                // Bounds are compared against the seconds-adjusted time. The Where filters below
                // compare raw movement dates.
                DateTime dateFixedMovimentToCheck = _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements ? SharedUtils.IgnoreSeconds(dateMovimentToCheck) : dateMovimentToCheck;

                if (SharedUtils.IsEntryMovement(move.MovimentType, false))
                {
                    // An entry strictly inside the period means the employee was absent from the
                    // period start until this entry. Example: fixed 09:00–12:00 and an entry at
                    // 10:30 with no earlier movement after 09:00 gives an absence of 09:00–10:30.
                    if (dateFixedMovimentToCheck > startFixedDate && dateFixedMovimentToCheck < stopFixedDate)
                    {
                        // Find the earlier movements inside the fixed period
                        var nextMovements = todayTimeMovementsList.Where(m => m.Date > startFixedDate && m.Date <= dateMovimentToCheck.AddSeconds(-1)).ToList();

                        // Ensure the start date is properly set
                        DateTime absenceStartDate = startFixedDate;
                        if (nextMovements != null && nextMovements.Count > 0)
                        {
                            // If another movement falls after the period start and before this
                            // entry, the gap starts at the first such movement in list order
                            // instead of at startFixedDate.
                            absenceStartDate = nextMovements[0].Date;
                        }

                        // Call the absence checking function
                        TimeSpan absence = CheckIfCanAddAbsence(idEmployees, absenceStartDate, dateFixedMovimentToCheck, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);

                        if (absence.TotalMinutes > 0)
                        {
                            hasIntervalInPeriod = true;
                        }
                    }
                    else if (i == 0 && dateFixedMovimentToCheck > stopFixedDate)
                    {
                        TimeSpan absence = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                        if (absence.TotalMinutes > 0)
                        {
                            hasIntervalInPeriod = true;
                        }
                    }
                }
                else if (SharedUtils.IsExitMovement(move.MovimentType, false))
                {
                    // An exit strictly inside the period opens a gap that runs to the next
                    // movement before the period end, or to stopFixedDate when there is none.
                    if (dateFixedMovimentToCheck > startFixedDate && dateFixedMovimentToCheck < stopFixedDate)
                    {
                        // Find the next movement
                        var nextMovements = todayTimeMovementsList.Where(m => m.Date >= dateMovimentToCheck.AddSeconds(1) && m.Date < stopFixedDate).ToList();

                        // Ensure the end date is properly set
                        DateTime absenceStopDate = stopFixedDate;
                        if (nextMovements != null && nextMovements.Count > 0)
                        {
                            absenceStopDate = nextMovements[0].Date;
                            // The next list item is skipped, so it is not examined again as an
                            // entry inside the period. Together with the loop's own increment, the
                            // loop resumes two items later.
                            i += 1;
                        }

                        // Call the absence checking function
                        TimeSpan absence = CheckIfCanAddAbsence(idEmployees, dateFixedMovimentToCheck, absenceStopDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);

                        if (absence.TotalMinutes > 0)
                        {
                            hasIntervalInPeriod = true;
                        }
                    }
                    else if (i == todayTimeMovementsList.Count - 1 && dateFixedMovimentToCheck < startFixedDate)
                    {
                        TimeSpan absence = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                        if (absence.TotalMinutes > 0)
                        {
                            hasIntervalInPeriod = true;
                        }
                    }
                }
            }

            // Fallback for the case where no movement fell inside the period. If the last movement
            // at or before the start is an exit and the first at or after the end is an entry, the
            // whole period lies in a gap. Example: fixed 09:00–12:00, exit 08:50, entry 12:10
            // gives a fault of 09:00–12:00.
            if (!hasIntervalInPeriod)
            {
                var previousMoves = todayTimeMovementsList.Where(m => m.Date <= startFixedDate).ToList();
                if (previousMoves != null && previousMoves.Count > 0)
                {
                    // The last item of the filtered list is taken as the movement closest to the
                    // period start, which relies on list order.
                    var previousMove = previousMoves[previousMoves.Count - 1];
                    Guid movimentType = previousMove.MovimentType;

                    var nextMoves = todayTimeMovementsList.Where(m => m.Date >= stopFixedDate).ToList();
                    if (nextMoves != null && nextMoves.Count > 0)
                    {
                        Guid nextMoveMovimentType = nextMoves[0].MovimentType;

                        if (SharedUtils.IsExitMovement(movimentType, false) &&
                            SharedUtils.IsEntryMovement(nextMoveMovimentType, false))
                        {
                            // Falta apenas na parte do horário fixo
                            CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Charges a fixed period on a day without movements. If the full period yields zero, only
        /// the parts not covered by each existing absence that starts or ends strictly inside the
        /// period are charged. Example: fixed 14:00–18:00 and an absence of 15:00–16:00 gives
        /// 14:00–15:00 and 16:00–18:00.
        /// </summary>
        private void ProcessFixedScheduleWithoutMovements(DateTime startFixedDate, DateTime stopFixedDate, Guid idEmployees, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            TimeSpan absence = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
            if (absence.TotalMinutes == 0)
            {
                foreach (var itemAbsence in listAbsencesOfDay)
                {

                    // The part before an existing absence is added only when that absence starts
                    // strictly inside the period.
                    if (startFixedDate < itemAbsence.Absence.StartDate && itemAbsence.Absence.StartDate < stopFixedDate)
                    {
                        CheckIfCanAddAbsence(idEmployees, startFixedDate, itemAbsence.Absence.StartDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                    }


                    // The part after an existing absence is added only when that absence ends
                    // strictly inside the period. An absence inside the period can therefore
                    // produce both pieces.
                    if (startFixedDate < itemAbsence.Absence.EndDate && itemAbsence.Absence.EndDate < stopFixedDate)
                    {
                        CheckIfCanAddAbsence(idEmployees, itemAbsence.Absence.EndDate, stopFixedDate, AppIdentifiers.idReasonsFaultFixedSchedule, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                    }
                }

            }
        }

        /// <summary>
        /// With exactly two movements (one entry and one exit), the employee registered no break.
        /// Any scheduled break fully spanned by the two movements is charged as a fault.
        /// </summary>
        public void HandleAddAbsenceIfNoBreakMovements(Guid idEmployees,
                                               List<MovementDto> todayTimeMovementsList,
                                               WorkResumeDto workResume,
                                               ScheduleDto schedule,
                                               List<AbsenceWithReasonDto> listAbsencesOfDay,
                                               ref TimeSpan tsTotalAbsences)
        {
            if (!_logic.Parameters.ParametersDto.AddAbsenceIfNoBreakMovements)
                return;

            if (todayTimeMovementsList.Count != 2)
                return;

            // Se é feriado e NÃO permite tratamento como dia normal, saia.
            if (workResume.IsHoliday && !_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule)
                return;

            if (workResume.IsOnVacancies || !schedule.EmployeeHasSchedule)
                return;

            // Index 0 is taken as the day's start and index 1 as its end. The Count == 2 guard
            // makes both indexes valid.
            DateTime firstDate = todayTimeMovementsList[0].Date;
            DateTime lastDate = todayTimeMovementsList[1].Date;

            foreach (var breakSchedule in schedule.BreaksList)
            {
                // A break counts only when the first movement is before the break start and the
                // last is after the break end.
                if (firstDate < breakSchedule.EntryHourDate && lastDate > breakSchedule.ExitHourDate)
                {
                    // When the break window (TsInterval) is wider than the allowed duration, only
                    // the duration is charged from the break start. Otherwise the whole window is
                    // charged. Example: window 12:00–14:00 with a duration of 1h gives a fault of
                    // 12:00–13:00.
                    CheckIfCanAddAbsence(idEmployees, breakSchedule.EntryHourDate, breakSchedule.TsInterval > breakSchedule.TsDuration ? breakSchedule.EntryHourDate.Add(breakSchedule.TsDuration) : breakSchedule.ExitHourDate, AppIdentifiers.idReasonsFault, false, false, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                }
            }
        }


        /// <summary>
        /// Any break longer than its allowed duration is deducted from extra hours and from full
        /// effective hours instead of being recorded as an absence. Errors are logged, prefixed
        /// with the client id in cloud mode, and are not rethrown.
        /// </summary>
        public void HandleAddAbsenceIfBreakLongerThanDuration(
                                                             List<MovementDto> todayTimeMovementsList,
                                                             WorkResumeDto workResume,
                                                             ScheduleDto schedule)
        {
            try
            {
                if (!_logic.Parameters.ParametersDto.AddAbsenceIfBreakLongerThanDuration)
                    return;

                // Se é feriado e NÃO permite tratamento como dia normal, saia.
                if (workResume.IsHoliday && !_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule)
                    return;


                if (workResume.IsOnVacancies)
                    return;

                if (!schedule.EmployeeHasSchedule)
                    return;

                // At least three movements are needed, because the loop below pairs items i and
                // i+1 starting at i = 1.
                if (todayTimeMovementsList.Count <= 2)
                    return;

                // The first pair (items 0 and 1) is never examined, so gaps are measured only
                // between later consecutive movements.
                for (int i = 1; i < todayTimeMovementsList.Count - 1; i++)
                {
                    MovementDto previousMovement = todayTimeMovementsList[i];
                    MovementDto currentMovement = todayTimeMovementsList[i + 1];

                    // Only an exit followed directly by an entry is treated as a break.
                    if (SharedUtils.IsExitMovement(previousMovement.MovimentType, false)
                        && SharedUtils.IsEntryMovement(currentMovement.MovimentType, false))
                    {
                        DateTime dtPreviousDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, previousMovement);
                        DateTime dtCurrentDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, currentMovement);

                        // The break rule is selected by the time the employee went out, after
                        // seconds handling.
                        BreakDto correctBreak = GetCorrectBreak(schedule, dtPreviousDate);
                        if (correctBreak != null)
                        {
                            TimeSpan breakTimeSpan = dtCurrentDate - dtPreviousDate;
                            if (breakTimeSpan > correctBreak.TsDuration)
                            {
                                // Example: out at 12:00, back at 13:30, duration 60 minutes gives
                                // 30 minutes deducted from both totals.
                                TimeSpan timeToDiscountForAbsenceInBreak = breakTimeSpan - correctBreak.TsDuration;

                                // Extra hours are not clamped and can become negative here. Full
                                // effective hours are clamped at zero on the next lines.
                                workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Add(-timeToDiscountForAbsenceInBreak);
                                workResume.FullEfectiveWorkHoursTimeSpan = workResume.FullEfectiveWorkHoursTimeSpan.Add(-timeToDiscountForAbsenceInBreak);
                                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes < 0)
                                    workResume.FullEfectiveWorkHoursTimeSpan = TimeSpan.Zero;
                                // EfectiveWorkHoursTimeSpan follows the reduced full value only
                                // when that value drops below the minimum work hours.
                                if (workResume.FullEfectiveWorkHoursTimeSpan < workResume.MinWorkHoursTimeSpan)
                                {
                                    workResume.EfectiveWorkHoursTimeSpan = workResume.FullEfectiveWorkHoursTimeSpan;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? $"{_logic.ClientId} " : ""), ex);
            }
        }

        /// <summary>
        /// Charges the missing part of the day when the employee made fewer movements than
        /// required. MandatoryToMake2Movements is checked first, so MandatoryToMake4Movements
        /// applies only when the two-movement rule is off.
        /// </summary>
        public void HandleMandatoryMovements(Guid idEmployees,
                                     EmployeeParameterSettings employeeParameters,
                                     List<MovementDto> todayTimeMovementsList,
                                     ScheduleDto schedule,
                                     List<AbsenceWithReasonDto> listAbsencesOfDay,
                                     ref TimeSpan tsTotalAbsences)
        {
            // 1) Condições para não executar nada ---
            if (!schedule.EmployeeHasSchedule)
                return;

            // 2) Se deve fazer 2 movimentos obrigatórios ---
            if (employeeParameters.MandatoryToMake2Movements)
            {
                // Se só existe 1 movimento, gera a falta correspondente ao segundo
                if (todayTimeMovementsList.Count == 1)
                {
                    // Half of the expected hours is charged, ending at the official exit time.
                    // Example: 8h expected with exit at 18:00 gives a fault of 14:00–18:00.
                    TimeSpan halfOfWorkHours = TimeSpan.FromTicks(schedule.TsExpectedWorkHours.Ticks / 2);
                    DateTime absenceStart = schedule.ExitHourDate.AddMinutes(-halfOfWorkHours.TotalMinutes);

                    CheckIfCanAddAbsence(
                        idEmployees, absenceStart, schedule.ExitHourDate,
                        AppIdentifiers.idReasonsFault, false, false,
                        schedule, listAbsencesOfDay, ref tsTotalAbsences);
                }
            }
            // 3) Se deve fazer 4 movimentos obrigatórios ---
            else if (employeeParameters.MandatoryToMake4Movements)
            {
                // Se só existe 1 movimento
                if (todayTimeMovementsList.Count == 1)
                {
                    // With four movements required and only one made, the whole span from official
                    // entry to exit is charged. TsExpectedWorkHours is passed as an additional
                    // argument.
                    CheckIfCanAddAbsence(
                        idEmployees, schedule.EntryHourDate, schedule.ExitHourDate,
                        AppIdentifiers.idReasonsFault, false, false,
                        schedule, listAbsencesOfDay, ref tsTotalAbsences,
                        schedule.TsExpectedWorkHours);
                }
                // Se existem 2 ou 3 movimentos
                else if (todayTimeMovementsList.Count == 2 || todayTimeMovementsList.Count == 3)
                {
                    // With two or three movements, the same second-half fault as in the
                    // two-movement rule is added.
                    TimeSpan halfOfWorkHours = TimeSpan.FromTicks(schedule.TsExpectedWorkHours.Ticks / 2);
                    DateTime absenceStart = schedule.ExitHourDate.AddMinutes(-halfOfWorkHours.TotalMinutes);

                    CheckIfCanAddAbsence(
                        idEmployees, absenceStart, schedule.ExitHourDate,
                        AppIdentifiers.idReasonsFault, false, false,
                        schedule, listAbsencesOfDay, ref tsTotalAbsences);
                }
            }
        }


        /// <summary>
        /// Recomputes extra hours from zero as the time worked before the entry tolerance window
        /// and after the exit tolerance window. Vacation days are not checked by this method.
        /// </summary>
        public void HandleAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours(
                                                                               List<MovementDto> todayTimeMovementsList,
                                                                               ScheduleDto schedule,
                                                                               WorkResumeDto workResume)
        {
            // Se não está ativo este parâmetro ou já está isento, não faz nada
            if (!_logic.Parameters.ParametersDto.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours || schedule.Isento)
                return;

            if (!schedule.EmployeeHasSchedule)
                return;

            if (todayTimeMovementsList.Count <= 0)
                return;

            // Se é feriado e NÃO permite tratamento como dia normal, saia.
            if (workResume.IsHoliday && !_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule)
                return;



            if (schedule.EmployeeHasSchedule && todayTimeMovementsList.Count > 0)
            {
                // Any extra hours computed earlier are discarded and rebuilt only from time
                // outside the schedule.
                workResume.ExtraHoursTimeSpan = TimeSpan.Zero;

                for (int i = 0; i < todayTimeMovementsList.Count; i++)
                {
                    MovementDto currentMove = todayTimeMovementsList[i];
                    DateTime movementDateTime = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, currentMove);

                    // Se for entrada (isEntry = true)
                    if (SharedUtils.IsEntryMovement(currentMove.MovimentType, false))
                    {
                        // Se a hora deste movimento é ANTES do início da tolerância, soma-se a diferença
                        if (movementDateTime < schedule.StartEntryHourDate)
                        {
                            // Avaliar a próxima saída se existir
                            DateTime referenceDate = schedule.EntryHourDate; // Por padrão compara com a entrada oficial
                            if (i + 1 < todayTimeMovementsList.Count)
                            {
                                var nextMove = todayTimeMovementsList[i + 1];
                                DateTime nextMoveDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMove);

                                // Se próximo movimento é apenas saída e é "antes" da entrada oficial
                                if (nextMoveDate < schedule.EntryHourDate && SharedUtils.IsExitMovement(nextMove.MovimentType, false))
                                {
                                    referenceDate = nextMoveDate;
                                }
                            }

                            workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Add(referenceDate - movementDateTime);
                        }
                    }
                    else if (SharedUtils.IsExitMovement(currentMove.MovimentType, false))
                    {
                        // Only exits after StopExitHourDate count. The amount runs from the
                        // official exit, or from the preceding entry when that entry is after the
                        // official exit, up to this exit. Example: exit 19:00 with official exit
                        // 18:00 gives 1h.
                        if (movementDateTime > schedule.StopExitHourDate)
                        {
                            // Avaliar a entrada anterior, se existir
                            DateTime referenceDate = schedule.ExitHourDate; // Por padrão compara com a saída oficial
                            if (i > 0)
                            {
                                var prevMove = todayTimeMovementsList[i - 1];
                                DateTime prevMoveDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, prevMove);

                                // Se o movimento anterior é uma entrada que começa depois do ExitHourDate
                                if (prevMoveDate > schedule.ExitHourDate && SharedUtils.IsEntryMovement(prevMove.MovimentType, false))
                                {
                                    referenceDate = prevMoveDate;
                                }
                            }

                            workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Add(movementDateTime - referenceDate);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Removes one hour from positive extra hours when the work day reaches 20:00 or crosses
        /// into another day. The hour is removed only once, with no lower bound on the result.
        /// </summary>
        public void HandleDiscountOneHourDinnerAfter20h(
                                                       List<MovementDto> todayTimeMovementsList,
                                                       WorkResumeDto workResume)
        {
            // Se o parâmetro não está ativado, não faz nada
            if (!_logic.Parameters.ParametersDto.DiscountOneHourDinnerAfter20h)
                return;

            // Só tenta se já existirem extraHours
            if (!(workResume.ExtraHoursTimeSpan.TotalSeconds > 0))
                return;

            try
            {
                // Começa com a data atual
                DateTime referenceDate = DateTime.Now;

                // Percorre todos os movimentos
                for (int i = 0; i < todayTimeMovementsList.Count; i++)
                {
                    MovementDto move = todayTimeMovementsList[i];
                    DateTime movementDateTime = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, move);

                    // No primeiro item atualiza a referência para o dia "real"
                    if (i == 0)
                    {
                        // The first movement sets the reference day, so the initial DateTime.Now
                        // value is replaced before any comparison uses it.
                        referenceDate = movementDateTime;
                    }

                    // Se a hora do movimento for >= 20h, ou se for outro dia, desconta 1 hora
                    if (movementDateTime.Hour >= 20 || movementDateTime.Day != referenceDate.Day)
                    {
                        workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(TimeSpan.FromHours(1));
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(
                    $"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}Error discountOneHourDinnerAfter20h, for employee(id):  ",
                    ex
                );
            }
        }


        /// <summary>
        /// Removes the time worked inside the tolerance windows from effective hours: arrivals
        /// before the official entry and departures after the official exit. The result is capped
        /// at tsExpectedWorkHours and written to EfectiveWorkHoursTimeSpan. On a holiday it runs
        /// only for a half holiday, or when the holiday-as-normal-day parameter is set and the
        /// employee has a schedule.
        /// </summary>
        public void HandleToleranceTimeDoesNotCountToEffectiveHours(
                                                                   WorkResumeDto workResume,
                                                                   ScheduleDto schedule,
                                                                   bool halfHoliday,
                                                                   List<MovementDto> todayTimeMovementsList,
                                                                   TimeSpan tsExpectedWorkHours)
        {

            // Se não está ativado o parâmetro, ou se está isento, não faz nada
            if (!_logic.Parameters.ParametersDto.ToleranceTimeDoesNotCountToEffectiveHours || schedule.Isento)
                return;

            // Se é feriado, a não ser que se trate de halfHoliday ou do parâmetro especial, não faz nada
            if (workResume.IsHoliday && !(halfHoliday ||
                 (_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule)))
                return;

            if (!schedule.EmployeeHasSchedule)
                return;

            try
            {
                // Ponto de partida: tempo de trabalho efetivo atual
                TimeSpan effectiveWork = workResume.FullEfectiveWorkHoursTimeSpan;

                // Percorre todos os movimentos de hoje
                foreach (var movement in todayTimeMovementsList)
                {
                    // Every movement is tested against both the entry window and the exit window,
                    // whatever its movement type.
                    DateTime movementDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movement);

                    // === CASO ENTRADA (dentro do StartEntryHourDate e StopEntryHourDate) ===
                    if (movementDate >= schedule.StartEntryHourDate && movementDate <= schedule.StopEntryHourDate)
                    {
                        // Example: official entry 09:00, window 08:50–09:10, arrival 08:55 gives 5
                        // minutes removed. An arrival after 09:00 gives a negative delta and
                        // removes nothing.
                        double deltaMinutes = (schedule.EntryHourDate - movementDate).TotalMinutes;

                        if (deltaMinutes > 0)
                        {
                            // Desconta este tempo do total de trabalho efetivo
                            effectiveWork = effectiveWork.Subtract(TimeSpan.FromMinutes(deltaMinutes));
                        }
                    }

                    // === CASO SAÍDA (dentro do StartExitHourDate e StopExitHourDate) ===
                    if (movementDate >= schedule.StartExitHourDate && movementDate <= schedule.StopExitHourDate)
                    {
                        // Example: official exit 18:00, window 17:50–18:10, departure 18:07 gives
                        // 7 minutes removed. An exit before 18:00 removes nothing.
                        double deltaMinutes = (movementDate - schedule.ExitHourDate).TotalMinutes;
                        if (deltaMinutes > 0)
                        {
                            // Se a saída vier depois do fim do horário de saída, tempo trabalhado adicional não conta.
                            effectiveWork = effectiveWork.Subtract(TimeSpan.FromMinutes(deltaMinutes));
                        }
                    }
                }

                // Ajuste: se passou das horas esperadas, limita ao valor esperado
                if (effectiveWork > tsExpectedWorkHours)
                {
                    // The cap means effective hours never exceed the expected hours passed in,
                    // even when no tolerance time was removed.
                    effectiveWork = tsExpectedWorkHours;
                }

                // Atualiza workResume
                workResume.EfectiveWorkHoursTimeSpan = effectiveWork;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(
                    $"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}Error extraHoursDiscountTolerancePeriod:  ",
                    ex
                );
            }
        }


    }
}
