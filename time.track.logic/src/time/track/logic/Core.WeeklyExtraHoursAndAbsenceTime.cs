/*
 * Works out, for one employee and day, how extra hours are split among extra-hour types and how
 * much of an absence counts as missed scheduled time. AddExtraHoursWeekSchedule trims and
 * optionally rounds the extra time. It then fills an until-limit type against the hours already
 * recorded in the limit window, and switches to an after-limit type once that window total reaches
 * its threshold. Otherwise it splits the rest into third, second and first (or default) hour
 * tiers, recording each part through AddExtraHoursDto. CalculateAbsenceTime normalizes the absence
 * dates, clips the absence to the schedule with GetAbsenceDurationWithSchedule, removes break time
 * found by GetTotalBreaksTimeOnAbsence, and caps the result at the schedule's daily minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using track.domain.Entities;
using track.domain;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Adiciona extra hours de acordo com o parameter horas extra de Segunda a Sábado(ou Segunda a Sabado conforme pais)
        /// </summary>
        /// <param name="employeesWorkResumeInformation"></param>
        /// <param name="date"></param>
        /// <param name="extraHours"></param>
        public void AddExtraHoursWeekSchedule(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, TimeSpan extraHours)
        {
            // Drops the seconds component so all later rounding works on whole minutes, e.g.
            // 1:37:45 becomes 1:37:00.
            extraHours = extraHours.Subtract(TimeSpan.FromSeconds(extraHours.Seconds));
            bool usePonderationAsTol = employeesWorkResumeInformation.Employee.DifferentTypeExtraHours;

            decimal nrHoursExtra;
            // When rounding is on, the minutes are cut down to the nearest lower multiple of
            // MinTimeForExtraHours; with it off, the trimmed value is used as is.
            if (_logic.Parameters.ParametersDto.RoundParamExtraHours)
            {
                int valueRound = _logic.Parameters.ParametersDto.MinTimeForExtraHours;
                // rounds is the number of slots of valueRound minutes in an hour; with 15 it is 4,
                // covering 0-15, 15-30, 30-45 and 45-60.
                int rounds = 60 / valueRound;
                for (int r = 0; r < rounds; r++)
                {
                    // The first slot drops any minutes below valueRound, e.g. 1:10 with 15 becomes
                    // 1:00; the hour part is never changed.
                    if (r == 0)
                    {
                        if (extraHours.Minutes > 0 && extraHours.Minutes < valueRound)
                        {
                            extraHours = extraHours.Subtract(TimeSpan.FromMinutes(extraHours.Minutes));
                        }
                    }
                    else
                    {
                        // Bounds are strict, so minutes already on a multiple are left alone. 1:37
                        // with 15 matches r = 2 and gets 30 - 37 = -7 minutes, giving 1:30. When
                        // valueRound does not divide 60, minutes beyond the last slot (51 to 59
                        // with 25) are kept.
                        if (extraHours.Minutes > (valueRound * r) && extraHours.Minutes < (valueRound * (r + 1)))
                        {
                            int minutes = extraHours.Minutes;
                            extraHours = extraHours.Add(TimeSpan.FromMinutes((valueRound * r) - minutes));
                        }
                    }
                }
                nrHoursExtra = Convert.ToDecimal(extraHours.TotalHours);
            }
            else
            {
                nrHoursExtra = Convert.ToDecimal(extraHours.TotalHours);
            }

            // Two decimal places, so 1:30 gives 1.5 and 1:20 gives 1.33; every quantity recorded
            // below comes from this rounded value.
            nrHoursExtra = Math.Round(nrHoursExtra, 2);

            // Zero or negative time, including time rounded away, records nothing.
            if (nrHoursExtra <= (decimal)0)
            {
                return;
            }

            // These are the types available to this employee; each step below looks up its type in
            // this list by identifier and is skipped when it is absent.
            List<TypeExtraHourDto> listTypeExtraHours = GetEmployeeTypeExtraHour(
                employeesWorkResumeInformation.Employee.IdEmployees,
                employeesWorkResumeInformation.Employee.Country,
                employeesWorkResumeInformation.EmployeeParameters.DifferentTypeExtraHours);

            // Until-limit step: hours go to this type only while the total already recorded in the
            // limit window is below NumberHours; a zero or negative NumberHours disables the step.
            TypeExtraHourDto typeExtraHoursLimit = listTypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit);
            if (typeExtraHoursLimit != null)
            {
                int numberHoursLimit = typeExtraHoursLimit.NumberHours;
                if (numberHoursLimit > 0)
                {
                    decimal totalHours = 0;
                    // The window runs from the start given by the first-processing-day parameter
                    // to the end of the date being processed.
                    DateTime startOfMonth = GetExtraHoursLimitWindowStart(date, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);

                    List<ExtraHourDto> listExtraHours = _logic.Database.GetExtraHoursListDto(new List<Guid> { employeesWorkResumeInformation.Employee.IdEmployees },
                                                            startOfMonth, SharedUtils.GetEndDay(date), null);
                    if (listExtraHours != null && listExtraHours.Count > 0)
                    {
                        foreach (var extraHour in listExtraHours)
                        {
                            // Sums the quantities of all extra hours found in the window, of any
                            // type, then rounds to two places; with no records the total stays 0.
                            totalHours += extraHour.Quantity;
                        }

                        totalHours = Math.Round(totalHours, 2);
                    }

                    if (totalHours < numberHoursLimit)
                    {
                        // Only the part that fits under the limit goes to this type, and the rest
                        // continues to the next steps. With limit 10, 9 already recorded and 2.5
                        // new, 1 hour is recorded here and 1.5 carries on.
                        if ((totalHours + nrHoursExtra) > numberHoursLimit)
                        {
                            decimal hoursToAdd = (decimal)numberHoursLimit - totalHours;
                            if (hoursToAdd > (decimal)0)
                            {
                                AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date,
                                    hoursToAdd, typeExtraHoursLimit.IdTypeExtraHours, typeExtraHoursLimit.IdTypeExtraHoursByCountry);
                            }

                            nrHoursExtra -= hoursToAdd;
                        }
                        else
                        {
                            if (nrHoursExtra > 0)
                            {
                                AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date,
                                    nrHoursExtra, typeExtraHoursLimit.IdTypeExtraHours, typeExtraHoursLimit.IdTypeExtraHoursByCountry);
                            }

                            // Everything fitted under the limit, so no other type receives hours
                            // in this call.
                            return;
                        }
                    }
                }
            }

            // After-limit step: once the window total reaches this type's NumberHours, all
            // remaining hours go to it and the method ends; below that threshold it falls through
            // to the hour tiers.
            TypeExtraHourDto typeExtraHourAfterLimit = listTypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit);
            if (typeExtraHourAfterLimit != null)
            {
                int numberHoursAfterLimit = typeExtraHourAfterLimit.NumberHours;
                if (numberHoursAfterLimit > 0)
                {
                    decimal totalHours = 0;
                    DateTime startOfMonth = GetExtraHoursLimitWindowStart(date, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);

                    // The window total is read again here with the same query as in the
                    // until-limit step.
                    List<ExtraHourDto> listExtraHours = _logic.Database.GetExtraHoursListDto(new List<Guid> { employeesWorkResumeInformation.Employee.IdEmployees },
                                                            startOfMonth, SharedUtils.GetEndDay(date), null);
                    if (listExtraHours != null && listExtraHours.Count > 0)
                    {
                        foreach (var extraHour in listExtraHours)
                        {
                            totalHours += extraHour.Quantity;
                        }

                        totalHours = Math.Round(totalHours, 2);
                    }

                    if (totalHours >= numberHoursAfterLimit)
                    {
                        if (nrHoursExtra > 0)
                        {
                            AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date,
                                nrHoursExtra, typeExtraHourAfterLimit.IdTypeExtraHours, typeExtraHourAfterLimit.IdTypeExtraHoursByCountry);
                        }

                        return;
                    }
                }
            }

            #region Extra Hours Two Days
            // Hour tiers split the remaining amount from the top. The part above 2 hours goes to
            // the third-hour type and the part above 1 hour to the second-hour type, leaving at
            // most 1 hour for the first; 3.5 hours with all three types present gives 1.5, 1 and
            // 1.
            if (nrHoursExtra > 2)
            {
                // When the third-hour type is missing, nothing is taken here and the whole amount
                // above 1 hour falls to the second-hour type, so 3.5 gives 2.5 and 1.
                TypeExtraHourDto listItem = listTypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour);
                if (listItem != null)
                {
                    decimal hoursToAdd = nrHoursExtra - 2;
                    if (hoursToAdd > 0)
                    {
                        AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date,
                            hoursToAdd, listItem.IdTypeExtraHours, listItem.IdTypeExtraHoursByCountry);
                    }

                    nrHoursExtra -= hoursToAdd;
                }
            }
            #endregion

            #region Extra Hours One Day
            if (nrHoursExtra > 1)
            {
                TypeExtraHourDto listItem = listTypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour);
                if (listItem != null)
                {
                    decimal hoursToAdd = nrHoursExtra - 1;
                    if (hoursToAdd > 0)
                    {
                        AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date,
                            hoursToAdd, listItem.IdTypeExtraHours, listItem.IdTypeExtraHoursByCountry);
                    }

                    nrHoursExtra -= hoursToAdd;
                }
            }
            #endregion

            // The first-hour type takes the remainder and ends the method; the default type is
            // used only when the first-hour type is not in the list.
            TypeExtraHourDto listFirst = listTypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour);
            if (listFirst != null)
            {
                if (nrHoursExtra > 0)
                {
                    AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date,
                        nrHoursExtra, listFirst.IdTypeExtraHours, listFirst.IdTypeExtraHoursByCountry);
                }

                return;
            }

            TypeExtraHourDto listDefault = listTypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault);
            if (listDefault != null)
            {
                if (nrHoursExtra > 0)
                {
                    AddExtraHoursDto(employeesWorkResumeInformation.Employee.IdEmployees, date, date,
                        nrHoursExtra, listDefault.IdTypeExtraHours, listDefault.IdTypeExtraHoursByCountry);
                }

                return;
            }

            // Reached only when neither the first-hour nor the default type exists. The logged
            // figure is what remained after the tiers, and parts already recorded by the limit or
            // tier steps stay recorded.
            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") +
                "There are " + nrHoursExtra + " extraHours that not be contabelized for employee " + employeesWorkResumeInformation.Employee.IdEmployees + " on day " + Utils.DateTimeToString(date) + "!");
        }


        /// <summary>
        /// Calcula o tempo que corresponde a falta, vai ao horário de trabalho e só contabiliza o tempo que o colaborador deveria ter estado presente
        /// </summary>
        /// <param name="schedule"></param>
        /// <param name="day"></param>
        /// <param name="absenceStart"></param>
        /// <param name="absenceStop"></param>
        /// <param name="durationOfBreak"></param>
        /// <returns></returns>
        public TimeSpan CalculateAbsenceTime(ScheduleDto schedule, DateTime day, DateTime absenceStart, DateTime absenceStop, TimeSpan durationOfBreak)
        {
            // Values before 2010 are treated as time-only and moved onto the given day, keeping
            // hour, minute and second.
            if (absenceStart.Year < 2010)
            {
                absenceStart = new DateTime(day.Year, day.Month, day.Day, absenceStart.Hour, absenceStart.Minute, absenceStart.Second);
            }

            if (absenceStop.Year < 2010)
            {
                absenceStop = new DateTime(day.Year, day.Month, day.Day, absenceStop.Hour, absenceStop.Minute, absenceStop.Second);
            }

            // A stop earlier than the start means the absence crosses midnight, so 22:00 to 02:00
            // ends at 02:00 of the next day.
            if (absenceStop < absenceStart)
            {
                absenceStop = absenceStop.AddDays(1);
            }

            // Without a schedule, no absence time is counted.
            if (schedule == null)
            { return new TimeSpan(); }
            DateTime minWorkHours = schedule.MinWorkHours;
            // For a weekly schedule with no daily minimum, a weekday gets one fifth of the weekly
            // minimum: 2400 minutes is 40 hours, giving 8 hours. Saturdays and Sundays keep a zero
            // minimum, and the cap below then yields zero for any non-negative duration.
            if (schedule.WeekSchedule && (minWorkHours.Hour == 0 && minWorkHours.Minute == 0 && minWorkHours.Second == 0))
            {
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                {
                    TimeSpan timeAux = TimeSpan.FromMinutes(schedule.MinutesMinWeekWorkHours);
                    double hoursBySchedule = timeAux.TotalHours / 5;
                    minWorkHours = minWorkHours.AddHours(hoursBySchedule);
                }
            }


            TimeSpan duration = GetAbsenceDurationWithSchedule(schedule.EntryHourDate, schedule.ExitHourDate, absenceStart, absenceStop, schedule.Isento);
            // Breaks are loaded once and stored on the schedule object, so later calls with the
            // same schedule reuse them.
            if (schedule.BreaksList == null)
            {
                schedule.BreaksList = GetScheduleBreaks(schedule);
            }
            TimeSpan durationOfBreaks = GetTotalBreaksTimeOnAbsence(absenceStart, absenceStop, schedule.BreaksList, durationOfBreak);
            // Break time is removed only when it is smaller than the clipped duration; otherwise
            // the duration is kept whole rather than going to zero or below.
            if (duration > durationOfBreaks)
            {
                duration = duration.Subtract(durationOfBreaks);
            }

            // The cap uses only the hour and minute of the minimum, so its seconds are ignored; an
            // absence of 9 hours against an 8-hour minimum counts as 8 hours.
            TimeSpan durationMinWorkScheduleHours = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, 0);
            if (duration >= durationMinWorkScheduleHours)
            {
                return durationMinWorkScheduleHours;
            }
            else
            {
                return duration;
            }
        }

        /// <summary>
        /// Returns the part of the absence that overlaps the schedule's entry-to-exit span. It
        /// compares full DateTime values, so schedule and absence times must be on the same date
        /// for the overlap to be right. Cases are tried in order, and the first match wins.
        /// </summary>
        public TimeSpan GetAbsenceDurationWithSchedule(DateTime startScheduleAux, DateTime endScheduleAux, DateTime absenceStartAux, DateTime absenceStopAux, bool isento)
        {
            TimeSpan duration = TimeSpan.Zero;
            if (isento)
            {
                // For an Isento schedule, the whole absence counts, whatever the schedule hours.
                return absenceStopAux.Subtract(absenceStartAux);
            }
            // When the absence covers the whole schedule, the result holds one day plus the
            // schedule's hours and minutes, so 09:00-18:00 gives 1.09:00:00.
            if (absenceStartAux <= startScheduleAux && absenceStopAux >= endScheduleAux)
            {
                TimeSpan auxSpan = endScheduleAux.Subtract(startScheduleAux);
                return new TimeSpan(1, auxSpan.Hours, auxSpan.Minutes, 0);
            }
            // An absence that starts before the schedule and ends inside it counts from schedule
            // entry to absence stop; 08:00-10:00 against 09:00-18:00 gives 1 hour.
            if (absenceStartAux < startScheduleAux && absenceStopAux > startScheduleAux)
            {
                return absenceStopAux.Subtract(startScheduleAux);
            }
            // An absence that starts inside the schedule and runs past its exit counts from
            // absence start to exit; 17:00-20:00 against 09:00-18:00 gives 1 hour.
            if (absenceStopAux > endScheduleAux && absenceStartAux < endScheduleAux)
            {
                return endScheduleAux.Subtract(absenceStartAux);
            }

            // An absence wholly inside the schedule counts in full.
            if (startScheduleAux <= absenceStartAux && endScheduleAux >= absenceStopAux)
            {
                return absenceStopAux.Subtract(absenceStartAux);
            }

            if (absenceStopAux > endScheduleAux && absenceStartAux > startScheduleAux && absenceStartAux < endScheduleAux)
            {
                return endScheduleAux.Subtract(absenceStartAux);
            }

            // An absence entirely outside the schedule counts zero.
            return duration;
        }

        /// <summary>
        /// Adds up the break time that falls within the absence, for CalculateAbsenceTime to
        /// subtract.
        /// </summary>
        private TimeSpan GetTotalBreaksTimeOnAbsence(DateTime absenceStart, DateTime absenceStop, List<BreakDto> breaksList, TimeSpan durationOfBreak)
        {
            // Absence start and stop are reduced to hour and minute on 1 January of year 1, so the
            // comparisons below line up only with break times held on that same date; seconds are
            // dropped.
            DateTime absenceAux1 = new DateTime(1, 1, 1, absenceStart.Hour, absenceStart.Minute, 0);
            DateTime absenceAux2 = new DateTime(1, 1, 1, absenceStop.Hour, absenceStop.Minute, 0);

            TimeSpan duration = TimeSpan.Zero;
            foreach (BreakDto breakDto in breaksList)
            {
                // Breaks flagged ProccessTimeAndMovs add nothing.
                if (breakDto.ProccessTimeAndMovs)
                {
                    continue;
                }
                // A break whose window (TsInterval) is longer than its duration can float inside
                // that window; it counts only when durationOfBreak is below TsDuration.
                if (breakDto.TsInterval > breakDto.TsDuration)
                {
                    if (durationOfBreak < breakDto.TsDuration)
                    {
                        // An absence covering the whole window counts the break's duration, not
                        // the window length: a 12:00-14:00 window with 60 minutes adds 60.
                        if (absenceAux1 <= breakDto.EntryHourDate && absenceAux2 >= breakDto.ExitHourDate)
                        {
                            duration = duration.Add(breakDto.TsDuration);
                        }
                        else
                        {
                            // If the window opens before the absence, the break is placed at the
                            // window start. With window 12:00-14:00, 60 minutes and the absence
                            // starting at 12:30, 13:00 - 12:30 = 30 minutes are added and the stop
                            // side is not checked.
                            if (breakDto.EntryHourDate < absenceAux1)
                            {
                                DateTime absenceAux3 = breakDto.EntryHourDate;
                                if (absenceAux3.AddMinutes(breakDto.TsDuration.TotalMinutes) > absenceAux1)
                                {
                                    absenceAux3 = breakDto.EntryHourDate;
                                    absenceAux3 = absenceAux3.AddMinutes(breakDto.TsDuration.TotalMinutes);
                                    TimeSpan auxSpan = absenceAux3.Subtract(absenceAux1);
                                    duration = duration.Add(auxSpan);
                                    continue;
                                }
                            }
                            // Otherwise the break is placed at the window end; with the same
                            // window and the absence stopping at 13:30, 13:30 - 13:00 = 30 minutes
                            // are added.
                            if (breakDto.ExitHourDate > absenceAux2)
                            {
                                DateTime absenceAux3 = breakDto.ExitHourDate;
                                if (absenceAux3.AddMinutes(-breakDto.TsDuration.TotalMinutes) < absenceAux2)
                                {
                                    absenceAux3 = breakDto.ExitHourDate;
                                    TimeSpan auxSpan = absenceAux2.Subtract(absenceAux3.AddMinutes(-breakDto.TsDuration.TotalMinutes));
                                    duration = duration.Add(auxSpan);
                                }
                            }
                        }
                    }
                }
                else if (absenceAux1 <= breakDto.EntryHourDate && absenceAux2 >= breakDto.ExitHourDate)
                {
                    // A fixed break lying wholly inside the absence counts its span, capped at
                    // TsDuration.
                    DateTime absenceAux3 = breakDto.ExitHourDate;
                    TimeSpan auxSpan = absenceAux3.Subtract(breakDto.EntryHourDate);

                    if (auxSpan > breakDto.TsDuration)
                    {
                        auxSpan = breakDto.TsDuration;
                    }

                    duration = duration.Add(auxSpan);
                }
                else if (breakDto.EntryHourDate < absenceAux1 && breakDto.ExitHourDate > absenceAux1)
                {
                    // A fixed break that straddles the absence start counts from the absence start
                    // to the break exit; break 12:00-13:00 with the absence from 12:20 adds 40
                    // minutes.
                    DateTime absenceAux3 = breakDto.ExitHourDate;
                    TimeSpan auxSpan = absenceAux3.Subtract(absenceAux1);
                    duration = duration.Add(auxSpan);
                }
                else if (breakDto.ExitHourDate > absenceAux2 && breakDto.EntryHourDate < absenceAux2)
                {
                    // A fixed break that straddles the absence stop counts from the break entry to
                    // the absence stop; break 12:00-13:00 with the absence until 12:45 adds 45
                    // minutes.
                    TimeSpan auxSpan = absenceAux2.Subtract(breakDto.EntryHourDate);
                    duration = duration.Add(auxSpan);
                }
            }
            return duration;
        }
    }
}
