/*
 * Turns an employee's daily punches into figures for the work summary. It places punches into ten
 * slots guided by the schedule's expected times, totals worked time from entry/exit pairs, totals
 * break time, and sums absences by their reason flags. It also adds an automatic exit movement
 * when a day is left open. The worked-hours totals pass each punch through
 * CheckMovementParameters, which can clamp or snap it to schedule times depending on parameter
 * flags. They can also credit over-long breaks found through GetCorrectBreak before rounding with
 * Utils.RoundEffectiveHours. The automatic-close methods reuse these totals for Isento schedules,
 * otherwise write the exit at the schedule's ExitHourDate, and check IsDuplicatedMoviment before
 * each insert.
 */
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static track.domain.AppIdentifiers;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Each punch, taken in time order, claims the free slot whose expected time is nearest.
        /// Punches beyond the expected times fall into the lowest free slot, and punches beyond ten
        /// are dropped. Example: expected 09:00, 13:00, 14:00, 18:00 and punches 08:55, 13:10,
        /// 17:50 fill slots 0, 1 and 3. Slot 2 stays empty, so M3 gets the minimum date.
        /// </summary>
        public static void FillWorkResumeDtoWithMovements(ScheduleDto schedule, List<MovementDto> realMovementsList,
            WorkResumeDto workResume)
        {
            // Get the expected start and end times for the day from the schedule
            List<DateTime> expectedMovements = GetExpectedMovements(schedule);

            // Sort the actual punches by date (ascending)
            List<DateTime> sortedMovements = realMovementsList.Select(m => m.Date).OrderBy(d => d).ToList();

            // Create an array for the up to 10 movement slots M1-M10
            DateTime?[] movementSlots = new DateTime?[10];

            // Track which movement slots have been filled
            bool[] slotFilled = new bool[10];

            // Because punches are visited in ascending order and each slot can be taken only once,
            // an earlier punch can take a slot that a later punch is nearer to.
            foreach (DateTime movement in sortedMovements)
            {
                int bestSlotIndex = -1;
                // Starting at MaxValue makes the first free slot compared the candidate.
                // bestSlotIndex stays -1 only when every slot covered by the expected times (at
                // most ten) is already filled.
                TimeSpan smallestDifference = TimeSpan.MaxValue;

                // Find the closest expected movement time
                for (int i = 0; i < expectedMovements.Count && i < 10; i++)
                {
                    if (!slotFilled[i])
                    {
                        // Duration gives the absolute gap, so a punch before or after the expected
                        // time counts the same. On a tie the lower index wins because the
                        // comparison is strict.
                        TimeSpan difference = (expectedMovements[i] - movement).Duration();
                        if (difference < smallestDifference)
                        {
                            smallestDifference = difference;
                            bestSlotIndex = i;
                        }
                    }
                }

                // If the schedule had no breaks, we might have more movements than schedule times
                // In that case, just use the first available slot
                if (bestSlotIndex == -1)
                {
                    // Find the first empty slot
                    for (int i = 0; i < 10; i++)
                    {
                        if (!slotFilled[i])
                        {
                            bestSlotIndex = i;
                            break;
                        }
                    }
                }

                // Fill the best slot if found
                if (bestSlotIndex != -1 && bestSlotIndex < 10)
                {
                    movementSlots[bestSlotIndex] = movement;
                    slotFilled[bestSlotIndex] = true;
                }
            }

            // Reorder the values of the filled slots chronologically
            var result = movementSlots
                .Where(x => x.HasValue)
                .OrderBy(x => x.Value)
                .ToList();

            // Rewrites the filled slots in place with the sorted values. Empty slots keep their
            // positions, while the punches in the filled ones come out chronological even if
            // nearest-match assignment crossed them.
            int index = 0;
            for (int i = 0; i < 10; i++)
            {
                if (movementSlots[i].HasValue)
                {
                    movementSlots[i] = result[index++];
                }
            }

            // Assign the values to the WorkResumeDto object
            for (int i = 0; i < 10; i++)
            {
                // Targets are found by name, M1 to M10, through reflection, and a missing property
                // is skipped. Each found property must accept a DateTime, since empty slots are
                // written as SharedUtils.GetMinimunDate() rather than left untouched.
                var prop = typeof(WorkResumeDto).GetProperty($"M{i + 1}");
                DateTime dateToAssign;
                if (prop == null)
                    continue;

                dateToAssign = movementSlots[i] ?? SharedUtils.GetMinimunDate();
                prop.SetValue(workResume, dateToAssign);
            }
        }

        /// <summary>
        /// Builds the day's expected punch times: the schedule entry, then the entry and exit of
        /// every break whose ProccessTimeAndMovs is false, then the schedule exit, sorted. One such
        /// break gives four times, and breaks with the flag set add none.
        /// </summary>
        public static List<DateTime> GetExpectedMovements(ScheduleDto schedule)
        {
            var expectedMovements = new List<DateTime>();

            // Add the start entry time
            expectedMovements.Add(schedule.EntryHourDate);

            // Add break times if any
            if (schedule.BreaksList != null && schedule.BreaksList.Count > 0)
            {
                foreach (BreakDto breakTime in schedule.BreaksList)
                {
                    if (!breakTime.ProccessTimeAndMovs)
                    {
                        expectedMovements.Add(breakTime.EntryHourDate);
                        expectedMovements.Add(breakTime.ExitHourDate);
                    }
                }
            }

            // Add the end exit time
            expectedMovements.Add(schedule.ExitHourDate);

            // Sort the times chronologically
            expectedMovements.Sort();

            return expectedMovements;
        }

        /// <summary>
        /// Returns true as soon as a row's idReason is not judged a system fault by
        /// SharedUtils.IsSystemFault. The out table holds whatever the query returned, whether true
        /// or false comes back.
        /// </summary>
        public bool IsEmployeeOnAbsenceForDate(string idEmployee, DateTime date, out DataTable employeeAbsences, DateTime start, DateTime stop, bool isento)
        {
            employeeAbsences = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, start, stop,date, isento, false, true);
            if (employeeAbsences != null && employeeAbsences.Rows.Count > 0)
            {
                for (int i = 0; i < employeeAbsences.Rows.Count; i++)
                {
                    if (!SharedUtils.IsSystemFault(employeeAbsences.Rows[i]["idReason"].ToString(), true))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads numberOfDays from the numberDays column of the first returned row only. It stays 0
        /// when the query gives null or no rows.
        /// </summary>
        public bool IsEmployeeOnVacations(string idEmployee, DateTime date, out int numberOfDays)
        {
            numberOfDays = 0;
            var vacations = _logic.DbMethods.GetEmployeeVacationFromDate(idEmployee, date);
            if (vacations?.Rows.Count > 0)
            {
                numberOfDays = Convert.ToInt32(vacations.Rows[0]["numberDays"]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pairs each exit with the most recent preceding entry and adds the gap. Rows are taken in
        /// table order, so they need to be in time order. An exit with no open entry is ignored,
        /// and a second entry before an exit replaces the first, so entry 08:00, entry 08:05, exit
        /// 12:00 yields 3:55. A trailing entry without an exit adds nothing.
        /// </summary>
        public TimeSpan CalculateWorkHours(DataTable moviments, ScheduleDto schedule, bool driveHour)
        {
            TimeSpan total = new TimeSpan(0);
            DateTime entryTime = new DateTime();
            bool entry = true;
            foreach (DataRow moviment in moviments.Rows)
            {
                // The ignoreMove column is optional; without it no row is skipped.
                if (moviments.Columns.Contains("ignoreMove") && SharedUtils.GetBool(moviment["ignoreMove"], false))
                {
                    continue;
                }

                string movimentType = moviment["movimentType"].ToString();
                // The date is read through SharedUtils.GetDateTime with the
                // IgnoreSecondsOfMovements setting. It is then adjusted by
                // CheckMovementParameters, so the schedule rules apply before the time is paired.
                DateTime movDate = CheckMovementParameters(SharedUtils.GetDateTime(moviment["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements), schedule);
                if (SharedUtils.IsEntryMovement(movimentType))
                {
                    entry = false;
                    entryTime = movDate;
                }
                else if (SharedUtils.IsExitMovement(movimentType) && !entry)
                {
                    entry = true;
                    total += movDate - entryTime;
                }
            }

            // With MovementsInBreakToleranceCountToWork set and more than two rows, each adjacent
            // exit-then-entry pair whose exit matches a break via GetCorrectBreak can credit the
            // time beyond that break's TsDuration. This needs the further condition on
            // StartEntryHourDate to hold as well. Example: TsDuration 1:00, exit 12:00, entry
            // 13:20 gives breakTime 1:20 and a difference of 0:20. The loop starts at index 1, so
            // the first row is never taken as a break exit.
            if (schedule != null && _logic.Parameters.ParametersDto.MovementsInBreakToleranceCountToWork && moviments.Rows.Count > 2)
            {
                for (int i = 1; i < moviments.Rows.Count - 1; ++i)
                {
                    string movimentType = moviments.Rows[i]["movimentType"].ToString();
                    string movimentTypeNext = moviments.Rows[i + 1]["movimentType"].ToString();
                    if (SharedUtils.IsExitMovement(movimentType) && SharedUtils.IsEntryMovement(movimentTypeNext))
                    {
                        DateTime exitDate = CheckMovementParameters(SharedUtils.GetDateTime(moviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements), schedule);
                        DateTime entryDate = CheckMovementParameters(SharedUtils.GetDateTime(moviments.Rows[i + 1]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements), schedule);
                        BreakDto breakLocal = GetCorrectBreak(schedule, exitDate);
                        if (breakLocal != null)
                        {
                            TimeSpan breakTime = entryDate - exitDate;
                            if (breakTime > breakLocal.TsDuration)
                            {
                                var difference = breakTime - breakLocal.TsDuration;
                                if (difference.TotalMinutes < breakLocal.StartEntryHourDate.TimeOfDay.TotalMinutes)
                                {
                                    total = total.Add(difference);
                                }
                            }
                        }
                    }
                }
            }

            // The flat hour is added before rounding, so it is rounded together with the worked
            // time.
            if (driveHour)
            {
                total = total.Add(TimeSpan.FromHours(1));
            }

            return Utils.RoundEffectiveHours(_logic, total);
        }

        /// <summary>
        /// Applies the same pairing, break credit and driveHour steps as CalculateWorkHours, but
        /// over MovementDto items in list order. It reads IgnoreMove from each item and the date
        /// through SharedUtils.GetCorrectMovementDate, and adds a Saturday doubling step at the
        /// end.
        /// </summary>
        public TimeSpan CalculateWorkHoursDto(List<MovementDto> movementsList, ScheduleDto schedule, bool driveHour)
        {
            TimeSpan total = new TimeSpan(0);
            DateTime entryTime = new DateTime();
            bool entry = true;
            foreach (MovementDto moviment in movementsList)
            {
                if (moviment.IgnoreMove)
                {
                    continue;
                }

                DateTime movDate = CheckMovementParameters(SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, moviment), schedule);
                if (SharedUtils.IsEntryMovement(moviment.MovimentType))
                {
                    entry = false;
                    entryTime = movDate;
                }
                else if (SharedUtils.IsExitMovement(moviment.MovimentType) && !entry)
                {
                    entry = true;
                    total += movDate - entryTime;
                }
            }

            if (schedule != null && _logic.Parameters.ParametersDto.MovementsInBreakToleranceCountToWork && movementsList.Count > 2)
            {
                for (int i = 1; i < movementsList.Count - 1; ++i)
                {
                    MovementDto moviment = movementsList[i];
                    MovementDto movimentNext = movementsList[i + 1];

                    Guid movimentType = moviment.MovimentType;
                    Guid movimentTypeNext = movimentNext.MovimentType;

                    if (SharedUtils.IsExitMovement(movimentType) && SharedUtils.IsEntryMovement(movimentTypeNext))
                    {
                        DateTime exitDate = CheckMovementParameters(SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, moviment), schedule);
                        DateTime entryDate = CheckMovementParameters(SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, movimentNext), schedule);
                        BreakDto breakLocal = GetCorrectBreak(schedule, exitDate);
                        if (breakLocal != null)
                        {
                            TimeSpan breakTime = entryDate - exitDate;
                            if (breakTime > breakLocal.TsDuration)
                            {
                                var difference = breakTime - breakLocal.TsDuration;
                                if (difference.TotalMinutes < breakLocal.StartEntryHourDate.TimeOfDay.TotalMinutes)
                                {
                                    total = total.Add(difference);
                                }
                            }
                        }
                    }
                }
            }

            if (driveHour)
            {
                total = total.Add(TimeSpan.FromHours(1));
            }

            // Doubling comes after the drive hour, so that hour is doubled too: 7:00 worked plus
            // 1:00 driving on a Saturday gives 16:00 before rounding. A null schedule skips
            // doubling.
            if (_logic.Parameters.ParametersDto.HoursOnSaturdayCountDouble)
            {
                if(schedule != null && schedule.Date.DayOfWeek == DayOfWeek.Saturday)
                {
                    total = new TimeSpan(total.Ticks * 2);
                }
            }

            return Utils.RoundEffectiveHours(_logic, total);
        }

        /// <summary>
        /// Adjusts one punch time against the schedule. With no schedule, when EmployeeHasSchedule
        /// is false, or when Isento is set, the time comes back unchanged. The three parameter
        /// rules run in this order, and each one sees the result of the previous one.
        /// </summary>
        private DateTime CheckMovementParameters(DateTime movDate, ScheduleDto schedule)
        {
            if (schedule == null)
            {
                return movDate;
            }

            if (schedule.EmployeeHasSchedule && !schedule.Isento)
            {
                // Clamps into the StartEntryHourDate to StopExitHourDate window. With a window of
                // 07:00 to 20:00, a 06:30 punch becomes 07:00 and a 21:00 punch becomes 20:00.
                if (_logic.Parameters.ParametersDto.WorkHoursOnlyInScheduleTime)
                {
                    if (movDate < schedule.StartEntryHourDate)
                        movDate = schedule.StartEntryHourDate;

                    if (movDate > schedule.StopExitHourDate)
                        movDate = schedule.StopExitHourDate;
                }

                // Applies to any punch, entry or exit. One inside EntryHourDate to
                // StopEntryHourDate becomes EntryHourDate, and one inside StartExitHourDate to
                // ExitHourDate becomes ExitHourDate. With entry 09:00 and StopEntryHourDate 09:15,
                // a 09:10 punch counts as 09:00.
                if (_logic.Parameters.ParametersDto.MovementsInToleranceCountToWork)
                {
                    if (movDate >= schedule.EntryHourDate && movDate <= schedule.StopEntryHourDate)
                        movDate = schedule.EntryHourDate;

                    if (movDate <= schedule.ExitHourDate && movDate >= schedule.StartExitHourDate)
                        movDate = schedule.ExitHourDate;
                }

                // Uses the full tolerance windows on both sides. StartEntryHourDate to
                // StopEntryHourDate maps to EntryHourDate, and StartExitHourDate to
                // StopExitHourDate maps to ExitHourDate. With StartEntryHourDate 08:45 and entry
                // 09:00, an early 08:50 punch also becomes 09:00.
                if (_logic.Parameters.ParametersDto.UseScheduleTimeIfMovementsInTolerancePeriod)
                {
                    if (movDate >= schedule.StartEntryHourDate && movDate <= schedule.StopEntryHourDate)
                        movDate = schedule.EntryHourDate;

                    if (movDate <= schedule.StopExitHourDate && movDate >= schedule.StartExitHourDate)
                        movDate = schedule.ExitHourDate;
                }
            }

            return movDate;
        }

        /// <summary>
        /// Sums each absence's hours and minutes (seconds are not used) into three totals by reason
        /// flags, and one absence can count in several. The return value covers reasons with
        /// CountToEffectiveHours other than idReasonsHoursBalance. discountHours takes reasons with
        /// DiscountFromExpectedHours equal to 1, and discountFromCompensatoryBreak those with that
        /// flag set. Example: a 2:30 absence with CountToEffectiveHours and
        /// DiscountFromExpectedHours 1 adds 2:30 to both the return value and discountHours. A null
        /// or empty list gives zero for all three.
        /// </summary>
        public TimeSpan GetAbsencesTotalTimeForDay(List<AbsenceWithReasonDto> listAbsences, out TimeSpan discountHours, out TimeSpan discountFromCompensatoryBreak)
        {
            discountHours = TimeSpan.Zero;
            TimeSpan totalAbsencesForDayByReason = TimeSpan.Zero;
            discountFromCompensatoryBreak = TimeSpan.Zero;

            if (listAbsences == null || listAbsences.Count == 0)
            {
                return TimeSpan.Zero;
            }

            foreach (AbsenceWithReasonDto absence in listAbsences)
            {
                var ts = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                if (absence.Absence.Reason != idReasonsHoursBalance && absence.Reason.CountToEffectiveHours)
                {
                    totalAbsencesForDayByReason = totalAbsencesForDayByReason.Add(ts);
                }

                if (absence.Reason.DiscountFromExpectedHours == 1)
                {
                    discountHours = discountHours.Add(ts);
                }

                if (absence.Reason.DiscountFromCompensatoryBreak)
                {
                    discountFromCompensatoryBreak = discountFromCompensatoryBreak.Add(ts);
                }
            }

            return totalAbsencesForDayByReason;
        }

        /// <summary>
        /// Sums the hours and minutes of absences whose reason has DiscountFromExpectedHours equal
        /// to 0, where GetAbsencesTotalTimeForDay's discountHours takes the value 1. Absences with
        /// a null Reason are left out.
        /// </summary>
        public TimeSpan GetTotalAbsencesForDay(List<AbsenceWithReasonDto> listAbsencesOfDay)
        {
            TimeSpan result = TimeSpan.Zero;

            if (listAbsencesOfDay == null || listAbsencesOfDay.Count == 0)
            {
                return TimeSpan.Zero;
            }

            foreach (AbsenceWithReasonDto abs in listAbsencesOfDay)
            {
                if (abs.Reason != null && abs.Reason.DiscountFromExpectedHours == 0)
                {
                    result = result.Add(new TimeSpan(abs.Absence.Hours, abs.Absence.Minutes, 0));
                }
            }

            return result;
        }

        /// <summary>
        /// Adds an automatic exit work movement when the table's last row is an entry and the
        /// employee has a schedule. The table must hold at least one row, with the latest punch
        /// last. For Isento schedules, the exit is placed after the last entry by the hours still
        /// missing from TsExpectedWorkHours. Otherwise it goes at ExitHourDate, and only if the
        /// last punch came before StartExitHourDate. Every path that completes returns true.
        /// </summary>
        public bool AutomaticCloseDays(string idEmployee, DataTable dtMoviments, ScheduleDto schedule, bool driveHour)
        {
            if (SharedUtils.IsEntryMovement(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["movimentType"].ToString()) && schedule.EmployeeHasSchedule)
            {
                if (schedule.Isento)
                {
                    var total = CalculateWorkHours(dtMoviments, schedule, driveHour);
                    if (schedule.TsExpectedWorkHours > total)
                    {
                        // Example: expected 8:00 and 5:30 worked, with the last entry at 14:00,
                        // gives 2:30 missing and an exit at 16:30. The total counted here includes
                        // the drive hour when driveHour is set.
                        TimeSpan tsMissingHours = schedule.TsExpectedWorkHours - total;
                        DateTime dateAux = Convert.ToDateTime(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["date"]);
                        dateAux = dateAux.AddHours(tsMissingHours.Hours);
                        dateAux = dateAux.AddMinutes(tsMissingHours.Minutes);
                        dateAux = dateAux.AddSeconds(tsMissingHours.Seconds);

                        if (!IsDuplicatedMoviment(dateAux, idEmployee))
                        {
                            AppLog.Log.Debug($"{(_logic.UseCloud ? _logic.ClientId + " " : "")}ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee ({idEmployee})!");

                            _logic.Core.AddMovementDto(dateAux, Guid.Parse(idEmployee), MovementSource.FrontOffice, AppIdentifiers.idMovimentsTypeExitWork, null, "", false, true, $@"Saída automática de horário",
                                _logic.EmployeeDetails.User.IdUsers, "0", 1);
                        }
                    }
                }
                else
                {
                    // Days whose last punch is at or after StartExitHourDate get no automatic exit
                    // here.
                    if (Convert.ToDateTime(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["date"]) < schedule.StartExitHourDate)
                    {
                        if(!IsDuplicatedMoviment(schedule.ExitHourDate, idEmployee))
                        {
                            // With AutomaticCloseTask on, an open task is closed first. If the
                            // movement returned for one second before ExitHourDate is an
                            // exterior-work exit or a task start, a task stop carrying that task's
                            // workCode is added one second before ExitHourDate, so it falls just
                            // ahead of the automatic exit.
                            if (_logic.Parameters.ParametersDto.AutomaticCloseTask)
                            {
                                DataTable dtLastMoviment = _logic.DbMethods.GetLastMovimentFromDateTime(1, idEmployee, schedule.ExitHourDate.AddSeconds(-1));
                                if (dtLastMoviment != null && dtLastMoviment.Rows.Count > 0)
                                {
                                    Guid idMovimentType = Guid.Parse(dtLastMoviment.Rows[0]["movimentType"].ToString());
                                    if (idMovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork || idMovimentType == AppIdentifiers.idMovimentsTypeTaskStart)
                                    {
                                        AppLog.Log.Debug($"{(_logic.UseCloud ? _logic.ClientId + " " : "")}Last employee moviment is entry task, forgot to close task. Automatic close");
                                        var lastEmployeeMovementTaskCode = _logic.DbMethods.GetLastMovimentFromDateTimeExteriorWork(1, idEmployee, schedule.ExitHourDate);
                                        if (lastEmployeeMovementTaskCode != null && lastEmployeeMovementTaskCode.Rows.Count > 0)
                                        {
                                            string currentTaskCode = lastEmployeeMovementTaskCode.Rows[0]["workCode"].ToString();
                                            DateTime dateEndTask = schedule.ExitHourDate.AddSeconds(-1);

                                            if (!IsDuplicatedMoviment(dateEndTask, idEmployee))
                                            {
                                                _logic.Core.AddMovementDto(dateEndTask, Guid.Parse(idEmployee), MovementSource.FrontOffice, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, $@"Fecho de tarefa automático com movimento de assiduidade",
                                                                _logic.EmployeeDetails.User.IdUsers, currentTaskCode, 1);
                                            }                                        
                                        }
                                    }
                                }
                            }

                            // The exit is added whether or not a task stop was written, and it
                            // carries the work code "0".
                            _logic.Core.AddMovementDto(schedule.ExitHourDate, Guid.Parse(idEmployee), MovementSource.FrontOffice, AppIdentifiers.idMovimentsTypeExitWork, null, "", false, true, $@"Saída automática de horário",
                                _logic.EmployeeDetails.User.IdUsers, "0", 1);
                            AppLog.Log.Debug($"{(_logic.UseCloud ? _logic.ClientId + " " : "")}ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee ({idEmployee})!");
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors AutomaticCloseDays for a MovementDto list, with no return value. An empty list
        /// returns without action. For Isento schedules the total counts only movements whose
        /// WorkCode parses to an integer from -1 to 10. Movements with other or non-numeric codes
        /// add no worked time.
        /// </summary>
        public void AutomaticCloseDaysDto(Guid idEmployees, List<MovementDto> movementsList, ScheduleDto schedule, bool driveHour)
        {
            //Select only normal movements (work code between -1 and 10)
            List<MovementDto> todayMovementsAuxList = movementsList.Where(x =>
                                                        int.TryParse(x.WorkCode, out int value) &&
                                                        value >= -1 &&
                                                        value <= 10).ToList();

            // Taken from the unfiltered list, so a last movement with a work code outside -1 to 10
            // still decides whether the day is open.
            MovementDto lastMovement = movementsList.LastOrDefault();

            if (lastMovement == null)
                return;

            if (SharedUtils.IsEntryMovement(lastMovement.MovimentType) && schedule.EmployeeHasSchedule)
            {
                if (schedule.Isento)
                {
                    var total = CalculateWorkHoursDto(todayMovementsAuxList, schedule, driveHour);
                    if (schedule.TsExpectedWorkHours > total)
                    {
                        TimeSpan tsMissingHours = schedule.TsExpectedWorkHours - total;
                        DateTime dateAux = lastMovement.Date;
                        dateAux = dateAux.AddHours(tsMissingHours.Hours);
                        dateAux = dateAux.AddMinutes(tsMissingHours.Minutes);
                        dateAux = dateAux.AddSeconds(tsMissingHours.Seconds);

                        if (!IsDuplicatedMoviment(dateAux, idEmployees.ToString()))
                        {
                            _logic.Core.AddMovementDto(dateAux, idEmployees, MovementSource.FrontOffice, AppIdentifiers.idMovimentsTypeExitWork, null, "", false, true, $@"Saída automática de horário",
                                _logic.EmployeeDetails.User.IdUsers, "0", 1);
                            AppLog.Log.Debug($"{(_logic.UseCloud ? _logic.ClientId + " " : "")}ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee ({idEmployees})!");
                            return;
                        }
                    }
                }
                else
                {
                    if (lastMovement.Date < schedule.StartExitHourDate)
                    {
                        if (!IsDuplicatedMoviment(schedule.ExitHourDate, idEmployees.ToString()))
                        {
                            if (_logic.Parameters.ParametersDto.AutomaticCloseTask)
                            {
                                DataTable dtLastMoviment = _logic.DbMethods.GetLastMovimentFromDateTime(1, idEmployees.ToString(), schedule.ExitHourDate.AddSeconds(-1));
                                if (dtLastMoviment != null && dtLastMoviment.Rows.Count > 0)
                                {
                                    Guid idMovimentType = Guid.Parse(dtLastMoviment.Rows[0]["movimentType"].ToString());
                                    if (idMovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork || idMovimentType == AppIdentifiers.idMovimentsTypeTaskStart)
                                    {
                                        AppLog.Log.Debug($"{(_logic.UseCloud ? _logic.ClientId + " " : "")}Last employee moviment is entry task, forgot to close task. Automatic close");
                                        var lastEmployeeMovementTaskCode = _logic.DbMethods.GetLastMovimentFromDateTimeExteriorWork(1, idEmployees.ToString(), schedule.ExitHourDate);
                                        if (lastEmployeeMovementTaskCode != null && lastEmployeeMovementTaskCode.Rows.Count > 0)
                                        {
                                            string currentTaskCode = lastEmployeeMovementTaskCode.Rows[0]["workCode"].ToString();
                                            DateTime dateEndTask = schedule.ExitHourDate.AddSeconds(-1);

                                            if (!IsDuplicatedMoviment(dateEndTask, idEmployees.ToString()))
                                            {
                                                _logic.Core.AddMovementDto(dateEndTask, idEmployees, MovementSource.FrontOffice, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, $@"Fecho de tarefa automático com movimento de assiduidade",
                                                                _logic.EmployeeDetails.User.IdUsers, currentTaskCode, 1);
                                            }
                                        }
                                    }
                                }
                            }

                            _logic.Core.AddMovementDto(schedule.ExitHourDate, idEmployees, MovementSource.FrontOffice, AppIdentifiers.idMovimentsTypeExitWork, null, "", false, true, $@"Saída automática de horário",
                                _logic.EmployeeDetails.User.IdUsers, "0", 1);
                            AppLog.Log.Debug($"{(_logic.UseCloud ? _logic.ClientId + " " : "")}ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee ({idEmployees})!");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets BreakHoursTimeSpan, then sums the gap from each exit to the next entry. Exit
        /// 12:00, exit 12:10, entry 13:00 gives 0:50, because the later exit restarts the break,
        /// and a final exit with no entry adds nothing. Movements with IgnoreToBreakTime are
        /// skipped, and dates are not passed through CheckMovementParameters.
        /// </summary>
        public void CalculateBreakHours(WorkResumeDto workResume, List<MovementDto> todayTimeMovementsList)
        {
            workResume.BreakHoursTimeSpan = new TimeSpan();
            DateTime startBreak = new DateTime();
            bool exitedLastMov = false;
            foreach (MovementDto moviment in todayTimeMovementsList)
            {
                if (moviment.IgnoreToBreakTime)
                {
                    continue;
                }
                DateTime movDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, moviment);
                if (SharedUtils.IsEntryMovement(moviment.MovimentType))
                {
                    if (exitedLastMov)
                        workResume.BreakHoursTimeSpan += movDate - startBreak;
                    exitedLastMov = false;
                }
                else if (SharedUtils.IsExitMovement(moviment.MovimentType))
                {
                    exitedLastMov = true;
                    startBreak = movDate;
                }
            }
        }

        /// <summary>
        /// Picks the break that a punch belongs to. A lone break is returned if the punch is within
        /// 60 minutes of its StartEntryHourDate or StopExitHourDate, and null otherwise. With
        /// several breaks, the first whose window contains the punch is returned. Failing that, the
        /// break with the nearest scheduled entry or exit is returned, with ties going to the
        /// nearer exit. A null BreaksList or an empty list gives null.
        /// </summary>
        public BreakDto GetCorrectBreak(ScheduleDto schedule, DateTime dateMoviment)
        {
            if (schedule.BreaksList == null)
            {
                return null;
            }

            if (schedule.BreaksList.Count == 1)
            {
                BreakDto breakTime = schedule.BreaksList[0];
                // Example: break window 12:00 to 14:00 and a punch at 13:30 gives entryDiff 90 and
                // exitDiff 30. The break is returned because one of the two is within 60 minutes.
                var entryDiff = Math.Abs((breakTime.StartEntryHourDate - dateMoviment).TotalMinutes);
                var exitDiff = Math.Abs((breakTime.StopExitHourDate - dateMoviment).TotalMinutes);

                if(entryDiff > 60 && exitDiff > 60)
                {
                    return null;
                }

                return breakTime;
            }

            // Both window edges are inclusive, so a punch exactly at StartEntryHourDate or
            // StopExitHourDate counts as inside.
            var foundMovement = schedule.BreaksList.Where(br => dateMoviment >= br.StartEntryHourDate && dateMoviment <= br.StopExitHourDate);
            if(foundMovement.Any())
            {
                return foundMovement.First();
            }

            // The fallback measures distance to EntryHourDate and ExitHourDate, not to the window
            // edges. Take a punch at 15:00 with breaks 10:00 to 10:15 and 16:00 to 16:30, where
            // neither window contains it. The nearest distances are 285 and 60 minutes, so the
            // second break wins.
            return schedule.BreaksList
                .Select(br => new
                {
                    Break = br,
                    EntryDifference = Math.Abs((br.EntryHourDate - dateMoviment).TotalMinutes),
                    ExitDifference = Math.Abs((br.ExitHourDate - dateMoviment).TotalMinutes)
                })
                .OrderBy(x => Math.Min(x.EntryDifference, x.ExitDifference))
                .ThenBy(x => x.ExitDifference)
                .Select(x => x.Break)
                .FirstOrDefault();
        }

    }
}
