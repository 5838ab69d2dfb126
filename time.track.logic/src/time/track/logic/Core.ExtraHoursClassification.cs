/*
 * Splits one employee's extra hours for a day among the configured extra-hour types and records
 * each share through AddExtraHoursDto. AddExtraHours applies its rules in a fixed order: spans
 * outside the schedule that spill into an adjacent day off or holiday, unscheduled days off,
 * holidays and weekends, time-of-day periods, the monthly until-limit and after-limit rules, the
 * night tiers, and then the third, second, day, first and normal tiers. Each rule takes part of
 * the remaining hours, and most rules return once nothing is left. GetExtraHoursLimitWindowStart
 * gives both limit rules the same monthly counting window. The rules read switches from
 * _logic.Parameters.ParametersDto, and the limit rules read stored totals through _logic.Database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.domain;
using track.application.Dtos.Helpers;
using track.infrastructure.logging;


namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Both limit rules call this, so they count hours over the same window. The check against
        /// date includes its time of day, and the candidate start is at midnight, so on the
        /// configured day itself the window starts that same day.
        /// </summary>
        private static DateTime GetExtraHoursLimitWindowStart(DateTime date, int firstDay)
        {
            DateTime monthStart = new DateTime(date.Year, date.Month, 1);
            DateTime initial = monthStart.AddDays(Math.Min(firstDay, DateTime.DaysInMonth(monthStart.Year, monthStart.Month)) - 1);
            if (initial > date)
            {
                // The configured day has not come yet this month, so the window started in the
                // previous month.
                monthStart = monthStart.AddMonths(-1);
                // The clamp uses the previous month's own length. With firstDay 31 and a date of
                // 15 March, the window starts on the last day of February.
                initial = monthStart.AddDays(Math.Min(firstDay, DateTime.DaysInMonth(monthStart.Year, monthStart.Month)) - 1);
            }
            return initial;
        }
        /// <summary>
        /// Each rule subtracts what it records from extraHoursDay. Interval lengths are rounded to
        /// two decimals, so 1h20m counts as 1.33. Once a rule returns, no later rule sees any
        /// hours.
        /// </summary>
        public void AddExtraHours(Guid idEmployees, DateTime date, TimeSpan extraHours, List<MovementDto> todayTimeMovementsList, EmployeeParameterSettings employeeParameters, ScheduleDto schedule, List<TypeExtraHourDto> typeExtraHoursList, bool isHoliday)
        {

            // A value of zero or less records nothing.
            decimal extraHoursDay = GetExtraHours(extraHours);
            if (extraHoursDay <= 0)
            {
                return;
            }

            (decimal resultHoursDay, decimal resultHoursNight) extraHoursDayAndNight = GetExtraHoursDayAndNight(extraHoursDay, todayTimeMovementsList, schedule, employeeParameters);

            // Each lookup gives null when the type is not in typeExtraHoursList. Every rule below
            // checks its type for null first, so a type that is not configured just skips its
            // rule.
            TypeExtraHourDto hoursNormal = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault);
            TypeExtraHourDto first = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour);
            TypeExtraHourDto second = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour);
            TypeExtraHourDto third = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour);


            TypeExtraHourDto saturdays = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSaturdays);
            TypeExtraHourDto sundays = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays);
            TypeExtraHourDto holidays = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays);
            TypeExtraHourDto day = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDay);
            TypeExtraHourDto night = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNight);
            TypeExtraHourDto untilLimit = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit);
            TypeExtraHourDto afterLimit = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit);
            TypeExtraHourDto onDayOff = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOff);
            TypeExtraHourDto firstNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHourNight);
            TypeExtraHourDto secondNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHourNight);
            TypeExtraHourDto onDayOffNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOffNight);

            // These are all types flagged IsByPeriod. The period rule uses them, whatever their
            // ids.
            List<TypeExtraHourDto> byPeriod = typeExtraHoursList.Where(x => x.IsByPeriod).ToList();



            // Handles time that spills outside today's schedule into an unscheduled neighbouring
            // day and counts it as day off. It needs a schedule today, the
            // TimeBeforeOrAfterScheduleAsDayOff switch and at least one movement. Movement 0 is
            // treated as the day's start and the last movement as its end.
            if (onDayOff != null && schedule.EmployeeHasSchedule && _logic.Parameters.ParametersDto.TimeBeforeOrAfterScheduleAsDayOff && todayTimeMovementsList.Count > 0)
            {

                DateTime todayStart = todayTimeMovementsList[0].Date;
                DateTime todayEnd = todayTimeMovementsList[todayTimeMovementsList.Count - 1].Date;

                // This is the before part: the first movement lies before midnight of date,
                // earlier than the scheduled entry, and the previous day has no schedule.
                if (todayStart < date.Date && todayStart < schedule.StartEntryHourDate && !GetScheduleFromDate(idEmployees, date.AddDays(-1)).EmployeeHasSchedule)
                {
                    for (int i = 0; i < todayTimeMovementsList.Count; i++)
                    {
                        MovementDto current = todayTimeMovementsList[i];
                        DateTime dt = current.Date;
                        // Only an entry movement before the scheduled entry opens a span. The span
                        // runs to the next movement but is cut at date. With date at 00:00, an
                        // entry at 22:00 and a next movement at 02:00 give 2.00 hours.
                        if (dt < schedule.StartEntryHourDate && SharedUtils.IsEntryMovement(current.MovimentType))
                        {
                            if (i + 1 < todayTimeMovementsList.Count)
                            {
                                DateTime nextDate = Convert.ToDateTime(todayTimeMovementsList[i + 1].Date);
                                if (nextDate > date)
                                {
                                    nextDate = date;
                                }
                                TimeSpan diff = nextDate - dt;
                                decimal h = Math.Round(Convert.ToDecimal(diff.TotalHours), 2);
                                if (h > 0)
                                {
                                    // A span never takes more than is left of the day's extra
                                    // hours.
                                    if (h > extraHoursDay)
                                        h = extraHoursDay;

                                    // schedule.Date goes in the first date position. The rules
                                    // after this block pass date in both positions.
                                    AddExtraHoursDto(idEmployees, schedule.Date, date, h, onDayOff.IdTypeExtraHours, onDayOff.IdTypeExtraHoursByCountry);
                                    extraHoursDay -= h;
                                    // Once the hours are used up, the whole method stops.
                                    if (extraHoursDay <= 0)
                                        return;
                                }
                            }
                        }
                    }
                }


                // This is the after part: the last movement passes 23:59:59 of date's day and is
                // later than the scheduled stop.
                if (todayEnd > date.Date.AddDays(1).AddSeconds(-1) && todayEnd > schedule.StopExitHourDate)
                {
                    DateTime tomorrow = date.AddDays(1);
                    if (!GetScheduleFromDate(idEmployees, tomorrow).EmployeeHasSchedule)
                    {
                        // Walks backward from the last movement. Each exit after the scheduled
                        // stop closes a span that starts at the movement before it, floored at
                        // tomorrow. With date at 00:00, a movement at 22:00 and an exit at 01:30
                        // the next day give 1.50 hours.
                        for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                        {
                            MovementDto current = todayTimeMovementsList[i];
                            DateTime currentDate = current.Date;
                            if (currentDate > schedule.StopExitHourDate && SharedUtils.IsExitMovement(current.MovimentType))
                            {
                                if (i - 1 >= 0)
                                {
                                    DateTime dateBefore = todayTimeMovementsList[i - 1].Date;
                                    if (dateBefore < tomorrow)
                                        dateBefore = tomorrow;

                                    TimeSpan diff = currentDate - dateBefore;
                                    decimal h = Math.Round(Convert.ToDecimal(diff.TotalHours), 2);
                                    if (h > 0)
                                    {
                                        if (h > extraHoursDay)
                                            h = extraHoursDay;

                                        // tomorrow goes in the first date position, so this share
                                        // is recorded for the next day.
                                        AddExtraHoursDto(idEmployees, tomorrow, date, h, onDayOff.IdTypeExtraHours, onDayOff.IdTypeExtraHoursByCountry);
                                        extraHoursDay -= h;
                                        if (extraHoursDay <= 0)
                                            return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else if (onDayOff != null || onDayOffNight != null)
            {
                // Runs only when the block above did not. With no schedule today, the whole day
                // counts as a day off. Night hours go to onDayOffNight when it exists, and the
                // rest goes to onDayOff.
                if (!schedule.EmployeeHasSchedule)
                {
                    if (onDayOffNight != null)
                    {
                        if (extraHoursDayAndNight.resultHoursNight > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, extraHoursDayAndNight.resultHoursNight, onDayOffNight.IdTypeExtraHours, onDayOffNight.IdTypeExtraHoursByCountry);
                            extraHoursDayAndNight.resultHoursNight = 0;
                        }
                    }
                    // When onDayOffNight is not configured, night hours were not taken above and
                    // are added to the day-off amount here.
                    extraHoursDay = extraHoursDayAndNight.resultHoursDay + extraHoursDayAndNight.resultHoursNight;
                    if (onDayOff != null && extraHoursDay > 0)
                    {
                        AddExtraHoursDto(idEmployees, date, date, extraHoursDay, onDayOff.IdTypeExtraHours, onDayOff.IdTypeExtraHoursByCountry);
                    }

                    // Returns even when one of the two types is missing, so no later rule sees
                    // these hours. When there is a schedule, control falls through.
                    return;
                }

            }


            // Follows the same spill-over logic as the day-off block, but the neighbouring day
            // must be a holiday and unscheduled, and spans go to the holidays type. It can run
            // after the day-off block and works on whatever that block left.
            if (holidays != null && schedule.EmployeeHasSchedule && _logic.Parameters.ParametersDto.TimeBeforeOrAfterScheduleAsDayOff && todayTimeMovementsList.Count > 0)
            {

                // Both neighbours are checked up front. VerifyHolidays takes the employee id as a
                // string.
                bool beforeIsHoliday = VerifyHolidays(date.AddDays(-1), idEmployees.ToString());
                bool afterIsHoliday = VerifyHolidays(date.AddDays(1), idEmployees.ToString());

                MovementDto todayStartM = todayTimeMovementsList[0];
                MovementDto todayEndM = todayTimeMovementsList[todayTimeMovementsList.Count - 1];
                DateTime todayStart = todayStartM.Date;
                DateTime todayEnd = todayEndM.Date;

                // The previous-day span needs the day before to be a holiday as well as
                // unscheduled.
                if (beforeIsHoliday && todayStart < date.Date && todayStart < schedule.StartEntryHourDate)
                {
                    if (!GetScheduleFromDate(idEmployees, date.AddDays(-1)).EmployeeHasSchedule)
                    {
                        for (int i = 0; i < todayTimeMovementsList.Count; i++)
                        {
                            MovementDto current = todayTimeMovementsList[i];
                            DateTime dt = current.Date;
                            if (dt < schedule.StartEntryHourDate && SharedUtils.IsEntryMovement(current.MovimentType))
                            {
                                if (i + 1 < todayTimeMovementsList.Count)
                                {
                                    DateTime nextDate = todayTimeMovementsList[i + 1].Date;
                                    if (nextDate > date)
                                    {
                                        nextDate = date;
                                    }
                                    TimeSpan diff = nextDate - dt;
                                    decimal h = Math.Round(Convert.ToDecimal(diff.TotalHours), 2);
                                    if (h > 0)
                                    {
                                        if (h > extraHoursDay)
                                            h = extraHoursDay;

                                        // date goes in both date positions, unlike the day-off
                                        // block's schedule.Date.
                                        AddExtraHoursDto(idEmployees, date, date, h, holidays.IdTypeExtraHours, holidays.IdTypeExtraHoursByCountry);
                                        extraHoursDay -= h;
                                        if (extraHoursDay <= 0)
                                            return;
                                    }
                                }
                            }
                        }
                    }
                }


                // The next-day span needs tomorrow to be a holiday, the last movement past the end
                // of date's day and later than the scheduled stop.
                if (afterIsHoliday && todayEnd > date.Date.AddDays(1).AddSeconds(-1) && todayEnd > schedule.StopExitHourDate)
                {
                    DateTime tomorrow = date.AddDays(1);
                    ScheduleDto tomorrowSchedule = GetScheduleFromDate(idEmployees, tomorrow);
                    if (!tomorrowSchedule.EmployeeHasSchedule)
                    {
                        for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                        {
                            MovementDto current = todayTimeMovementsList[i];
                            DateTime currentDate = current.Date;
                            if (currentDate > schedule.StopExitHourDate && SharedUtils.IsExitMovement(current.MovimentType))
                            {
                                if (i - 1 >= 0)
                                {
                                    DateTime dateBefore = todayTimeMovementsList[i - 1].Date;
                                    if (dateBefore < tomorrow)
                                        dateBefore = tomorrow;

                                    TimeSpan diff = currentDate - dateBefore;
                                    decimal h = Math.Round(Convert.ToDecimal(diff.TotalHours), 2);
                                    if (h > 0)
                                    {
                                        if (h > extraHoursDay)
                                            h = extraHoursDay;

                                        // The span is floored at tomorrow above, yet it is still
                                        // recorded under date.
                                        AddExtraHoursDto(idEmployees, date, date, h, holidays.IdTypeExtraHours, holidays.IdTypeExtraHoursByCountry);
                                        extraHoursDay -= h;
                                        if (extraHoursDay <= 0)
                                            return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The holiday, Sunday and Saturday rules take all remaining hours and return, unless
            // the matching GoesNormal switch is on and the employee has a schedule that day. In
            // that case the hours fall through to the ordinary rules. For example, with
            // ExtraHoursOnHolidaysGoesNormal on and a schedule, the hours fall through, and with
            // no schedule they go to holidays.
            if (isHoliday)
            {
                if (holidays != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal && !schedule.EmployeeHasSchedule)))
                {
                    if (extraHoursDay > 0)
                    {
                        AddExtraHoursDto(idEmployees, date, date, extraHoursDay, holidays.IdTypeExtraHours, holidays.IdTypeExtraHoursByCountry);
                    }
                    return;
                }
            }
            else
            {
                // On a holiday this switch is skipped, so a holiday that falls on a Sunday never
                // uses the sundays type.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        {
                            if (sundays != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSundayGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnSundayGoesNormal && !schedule.EmployeeHasSchedule)))
                            {
                                if (extraHoursDay > 0)
                                {
                                    AddExtraHoursDto(idEmployees, date, date, extraHoursDay, sundays.IdTypeExtraHours, sundays.IdTypeExtraHoursByCountry);
                                }
                                return;
                            }

                            break;
                        }
                    case DayOfWeek.Saturday:
                        {
                            if (saturdays != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSaturdayGoesNormal || (_logic.Parameters.ParametersDto.ExtraHoursOnSaturdayGoesNormal && !schedule.EmployeeHasSchedule)))
                            {
                                if (extraHoursDay > 0)
                                {
                                    AddExtraHoursDto(idEmployees, date, date, extraHoursDay, saturdays.IdTypeExtraHours, saturdays.IdTypeExtraHoursByCountry);
                                }
                                return;
                            }

                            break;
                        }

                    // Weekdays go straight on to the period and limit rules.
                    default:
                        break;
                }
            }

            // Spreads time before the scheduled entry and after the scheduled exit over the
            // IsByPeriod types, by how far it overlaps each type's time-of-day window. Hours that
            // overlap no window stay in extraHoursDay for the later rules.
            if (byPeriod != null && byPeriod.Count > 0 && extraHoursDay > 0 && todayTimeMovementsList != null && todayTimeMovementsList.Count > 0 && schedule.EmployeeHasSchedule)
            {
                // Sorted by StartTime, so earlier windows take hours first when an interval runs
                // out.
                List<TypeExtraHourDto> periodTypes = byPeriod.OrderBy(x => x.StartTime).ToList();

                // This rule uses EntryHourDate and ExitHourDate, not the StartEntryHourDate and
                // StopExitHourDate used by the blocks above.
                DateTime entryHourDate = schedule.EntryHourDate;
                DateTime exitHourDate = schedule.ExitHourDate;
                if (exitHourDate == DateTime.MinValue || exitHourDate < date.Date)
                {
                    exitHourDate = schedule.ExitHourDate;
                }

                // Processar movimentos antes da entrada do horário
                for (int i = 0; i < todayTimeMovementsList.Count - 1; i++)
                {
                    if (extraHoursDay <= 0)
                        break;

                    // An interval is an entry movement before the scheduled entry together with
                    // the movement directly after it.
                    MovementDto currentEntry = todayTimeMovementsList[i];
                    DateTime entryTime = currentEntry.Date;

                    // Apenas processar entradas antes da entrada do horário
                    if (entryTime < entryHourDate && SharedUtils.IsEntryMovement(currentEntry.MovimentType) && i + 1 < todayTimeMovementsList.Count)
                    {
                        // The following movement must be an exit. An entry followed by another
                        // entry forms no interval.
                        MovementDto nextExit = todayTimeMovementsList[i + 1];
                        DateTime exitTime = nextExit.Date;

                        if (SharedUtils.IsExitMovement(nextExit.MovimentType))
                        {
                            // Se a saída for após a entrada do horário, limitar a entrada do horário
                            if (exitTime > entryHourDate)
                            {
                                exitTime = entryHourDate;
                            }

                            // With an entry at 05:30, an exit at 09:00 and a scheduled entry at
                            // 08:00, the exit is cut to 08:00 and the interval gives 2.50 hours.
                            TimeSpan diff = exitTime - entryTime;
                            decimal hours = Math.Round(Convert.ToDecimal(diff.TotalHours), 2);

                            if (hours > 0)
                            {
                                // Limitar as horas na duração dos períodos
                                decimal remainingHoursForThisEntrance = (hours < extraHoursDay) ? hours : extraHoursDay;

                                // Each window is laid on date's calendar day and gets the part of
                                // the interval that falls inside it.
                                foreach (var typeExtraHour in periodTypes)
                                {
                                    if (remainingHoursForThisEntrance <= 0)
                                        break;

                                    // Calcular início e fim do período do dia atual
                                    DateTime periodStart = date.Date.Add(typeExtraHour.StartTime.TimeOfDay);
                                    DateTime periodEnd = date.Date.Add(typeExtraHour.EndTime.TimeOfDay);

                                    // Período atravessa meia-noite
                                    if (periodEnd <= periodStart)
                                    {
                                        // A 22:00 to 06:00 window runs from 22:00 on date to 06:00
                                        // the next day.
                                        periodEnd = periodEnd.AddDays(1);
                                    }

                                    // The overlap is the later of the two starts up to the earlier
                                    // of the two ends. An interval from 05:30 to 08:00 and a
                                    // window from 06:00 to 12:00 overlap from 06:00 to 08:00,
                                    // which is 2.00 hours.
                                    DateTime overlapStart = entryTime > periodStart ? entryTime : periodStart;
                                    DateTime overlapEnd = exitTime < periodEnd ? exitTime : periodEnd;

                                    if (overlapStart < overlapEnd)
                                    {
                                        TimeSpan overlapDiff = overlapEnd - overlapStart;
                                        decimal overlapHours = Math.Round(Convert.ToDecimal(overlapDiff.TotalHours), 2);

                                        if (overlapHours > 0)
                                        {
                                            // Capping by what is left of the interval keeps the
                                            // total for one interval within its length even when
                                            // windows overlap.
                                            decimal typeHours = overlapHours < remainingHoursForThisEntrance ? overlapHours : remainingHoursForThisEntrance;

                                            if (typeHours > 0)
                                            {
                                                AddExtraHoursDto(idEmployees, date, date, typeHours, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                                                remainingHoursForThisEntrance -= typeHours;
                                                // Both counters drop. When the day's hours reach
                                                // zero, the method ends.
                                                extraHoursDay -= typeHours;

                                                if (extraHoursDay <= 0)
                                                {
                                                    extraHoursDay = 0;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // Processar movimentos depois da saída do horário
                for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                {
                    if (extraHoursDay <= 0)
                        break;

                    // Mirrors the loop above, walking backward over exits that come after the
                    // scheduled exit.
                    MovementDto current = todayTimeMovementsList[i];
                    DateTime currentDate = current.Date;

                    // Apenas processar saídas depois da saída do horário
                    if (currentDate > exitHourDate && SharedUtils.IsExitMovement(current.MovimentType) && i - 1 >= 0)
                    {
                        // Each late exit is paired with the movement just before it, which must be
                        // an entry.
                        MovementDto previousEntry = todayTimeMovementsList[i - 1];
                        DateTime entryTime = previousEntry.Date;

                        if (SharedUtils.IsEntryMovement(previousEntry.MovimentType))
                        {
                            // Se a entrada for antes do horário de término, limitar a entrada do horário
                            if (entryTime < exitHourDate)
                            {
                                entryTime = exitHourDate;
                            }

                            // With a scheduled exit at 17:00, an entry at 16:00 and an exit at
                            // 19:15, the entry is moved to 17:00 and the interval gives 2.25
                            // hours.
                            TimeSpan diff = currentDate - entryTime;
                            decimal hours = Math.Round(Convert.ToDecimal(diff.TotalHours), 2);

                            if (hours > 0)
                            {
                                // Limitar as horas na durração dos períodos
                                decimal remainingHoursForThisExit = (hours < extraHoursDay) ? hours : extraHoursDay;

                                foreach (var typeExtraHour in periodTypes)
                                {
                                    if (remainingHoursForThisExit <= 0)
                                        break;

                                    // Calcular início e fim do período do dia atual
                                    DateTime periodStart = date.Date.Add(typeExtraHour.StartTime.TimeOfDay);
                                    DateTime periodEnd = date.Date.Add(typeExtraHour.EndTime.TimeOfDay);

                                    // Período atravessa meia-noite
                                    if (periodEnd <= periodStart)
                                    {
                                        periodEnd = periodEnd.AddDays(1);
                                    }

                                    DateTime overlapStart = entryTime > periodStart ? entryTime : periodStart;
                                    DateTime overlapEnd = currentDate < periodEnd ? currentDate : periodEnd;

                                    if (overlapStart < overlapEnd)
                                    {
                                        TimeSpan overlapDiff = overlapEnd - overlapStart;
                                        decimal overlapHours = Math.Round(Convert.ToDecimal(overlapDiff.TotalHours), 2);

                                        if (overlapHours > 0)
                                        {
                                            decimal typeHours = overlapHours < remainingHoursForThisExit ? overlapHours : remainingHoursForThisExit;

                                            if (typeHours > 0)
                                            {
                                                AddExtraHoursDto(idEmployees, date, date, typeHours, typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                                                remainingHoursForThisExit -= typeHours;
                                                extraHoursDay -= typeHours;

                                                if (extraHoursDay <= 0)
                                                {
                                                    extraHoursDay = 0;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Hours left after both loops go on to the limit rules.
                if (extraHoursDay <= 0) return;
            }

            // Applies a monthly cap of untilLimit.NumberHours. Until-limit records already stored
            // in the window are summed, and today's hours fill the cap while it is not yet
            // reached. With a cap of 10, 8.50 stored and 3 hours today, 1.50 is recorded here and
            // 1.50 goes on. When the cap is already reached, nothing is recorded here.
            if (untilLimit != null)
            {
                int limitHours = untilLimit.NumberHours;
                if (limitHours > 0)
                {
                    decimal extrasFrom = 0;
                    // The month window starts on the configured day of this month, or of the
                    // previous month if that day is still ahead. With day 21 and date 10 Mar, the
                    // window starts on 21 Feb. A day past the end of a month falls back to that
                    // month's last day.
                    DateTime initial = GetExtraHoursLimitWindowStart(date, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);

                    // Only records of the until-limit type are counted.
                    List<ExtraHourDto> currentExtras = _logic.Database.GetExtraHoursListDto(new List<Guid>() { idEmployees }, initial, date, AppIdentifiers.idTypeExtraHoursUntilLimit);
                    if (currentExtras != null && currentExtras.Count > 0)
                    {
                        foreach (var extra in currentExtras)
                        {
                            extrasFrom += extra.Quantity;
                        }
                        extrasFrom = Math.Round(extrasFrom, 2);
                    }

                    if (extrasFrom < limitHours)
                    {
                        if (extrasFrom + extraHoursDay > limitHours)
                        {
                            decimal remaning = limitHours - extrasFrom;
                            if (remaning > 0)
                            {
                                AddExtraHoursDto(idEmployees, date, date, remaning, untilLimit.IdTypeExtraHours, untilLimit.IdTypeExtraHoursByCountry);
                            }
                            // Only the part that filled the cap is removed. The excess goes on to
                            // afterLimit and the later rules.
                            extraHoursDay -= remaning;
                        }
                        else
                        {
                            if (extraHoursDay > 0)
                            {
                                AddExtraHoursDto(idEmployees, date, date, extraHoursDay, untilLimit.IdTypeExtraHours, untilLimit.IdTypeExtraHoursByCountry);
                            }
                            return;
                        }
                    }
                }
            }

            // The threshold is afterLimit.NumberHours, but the total it is compared with is again
            // the until-limit records in the same window. When that total reaches the threshold,
            // all remaining hours go to afterLimit and the method returns. Otherwise they go on.
            // With a threshold of 10 and 10.00 stored, everything goes here.
            if (afterLimit != null)
            {
                int limitHours = afterLimit.NumberHours;
                if (limitHours > 0)
                {
                    decimal extrasFrom = 0;
                    DateTime initial = GetExtraHoursLimitWindowStart(date, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);

                    // Uses the same window and the same until-limit type id as the rule above.
                    List<ExtraHourDto> currentExtras = _logic.Database.GetExtraHoursListDto(new List<Guid>() { idEmployees }, initial, date, AppIdentifiers.idTypeExtraHoursUntilLimit);
                    if (currentExtras != null && currentExtras.Count > 0)
                    {
                        foreach (var extra in currentExtras)
                        {
                            extrasFrom += extra.Quantity;
                        }
                        extrasFrom = Math.Round(extrasFrom, 2);
                    }

                    if (extrasFrom >= limitHours)
                    {
                        if (extraHoursDay > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, extraHoursDay, afterLimit.IdTypeExtraHours, afterLimit.IdTypeExtraHoursByCountry);
                        }
                        return;
                    }
                }
            }

            if (extraHoursDayAndNight.resultHoursNight > 0 && (night != null || firstNight != null || secondNight != null))
            {
                // With no day hours, night time beyond the first hour goes to secondNight and up
                // to one hour goes to firstNight. A night amount of 2.50 gives secondNight 1.50
                // and firstNight 1.00.
                if (extraHoursDayAndNight.resultHoursDay == 0)
                {
                    if (extraHoursDayAndNight.resultHoursNight > 1 && secondNight != null)
                    {
                        decimal inSecondNight = extraHoursDayAndNight.resultHoursNight - 1;
                        if (inSecondNight > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, inSecondNight, secondNight.IdTypeExtraHours, secondNight.IdTypeExtraHoursByCountry);
                        }
                        extraHoursDayAndNight.resultHoursNight -= inSecondNight;
                    }
                    if (extraHoursDayAndNight.resultHoursNight > 0 && firstNight != null)
                    {
                        AddExtraHoursDto(idEmployees, date, date, extraHoursDayAndNight.resultHoursNight, firstNight.IdTypeExtraHours, firstNight.IdTypeExtraHoursByCountry);
                        extraHoursDayAndNight.resultHoursNight = 0;
                    }
                }
                else
                {
                    // With day hours, the first hour is filled by day hours first. Everything
                    // beyond one hour in total comes off the night amount as secondNight, and
                    // firstNight gets only the part of the first hour that the day hours did not
                    // fill. Day 0.50 and night 1.50 give secondNight 1.00, then firstNight 0.50,
                    // leaving no night hours.
                    if (extraHoursDayAndNight.resultHoursNight + extraHoursDayAndNight.resultHoursDay > 1 && secondNight != null)
                    {
                        decimal inSecondNight = extraHoursDayAndNight.resultHoursNight + extraHoursDayAndNight.resultHoursDay - 1;
                        if (inSecondNight > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, inSecondNight, secondNight.IdTypeExtraHours, secondNight.IdTypeExtraHoursByCountry);
                        }
                        extraHoursDayAndNight.resultHoursNight -= inSecondNight;
                    }
                    if (extraHoursDayAndNight.resultHoursNight > 0 && firstNight != null && extraHoursDayAndNight.resultHoursDay < 1)
                    {
                        decimal inFirstNight = Math.Min(extraHoursDayAndNight.resultHoursNight, 1 - extraHoursDayAndNight.resultHoursDay);
                        AddExtraHoursDto(idEmployees, date, date, inFirstNight, firstNight.IdTypeExtraHours, firstNight.IdTypeExtraHoursByCountry);
                        extraHoursDayAndNight.resultHoursNight -= inFirstNight;
                    }
                }
                // Night time that no tier took, for example when neither firstNight nor
                // secondNight is configured, goes to night.
                if (extraHoursDayAndNight.resultHoursNight > 0 && (night != null))
                {
                    AddExtraHoursDto(idEmployees, date, date, extraHoursDayAndNight.resultHoursNight, night.IdTypeExtraHours, night.IdTypeExtraHoursByCountry);
                    extraHoursDayAndNight.resultHoursNight = 0;
                }

            }


            // extraHoursDay is reset to the day hours plus whatever night hours the night types
            // did not take, and this amount feeds the daytime tiers.
            extraHoursDay = extraHoursDayAndNight.resultHoursDay + extraHoursDayAndNight.resultHoursNight;

            // The tiers peel from the top: anything beyond 2 hours goes to third, then anything
            // beyond 1 hour goes to second, which leaves at most 1 hour. With 3.25 hours, third
            // gets 1.25, second gets 1.00 and 1.00 is left.
            if (extraHoursDay > 2 && third != null)
            {
                decimal inThird = extraHoursDay - 2;
                if (inThird > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, inThird, third.IdTypeExtraHours, third.IdTypeExtraHoursByCountry);
                }
                extraHoursDay -= inThird;
            }

            if (extraHoursDay > 1 && second != null)
            {
                decimal inSecond = extraHoursDay - 1;
                if (inSecond > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, inSecond, second.IdTypeExtraHours, second.IdTypeExtraHoursByCountry);
                }
                extraHoursDay -= inSecond;
            }

            // The day type takes only the hours that end before the night-shift time,
            // employeeParameters.ExtraHourNightShift on date's calendar day, judged by the last
            // movement.
            if (day != null)
            {
                try
                {
                    // With no movements the method returns here, so first and hoursNormal get none
                    // of these hours.
                    if (todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
                        return;

                    MovementDto lastMovement = todayTimeMovementsList[todayTimeMovementsList.Count - 1];
                    // The last movement's time is read through GetCorrectMovementDate with the
                    // IgnoreSecondsOfMovements switch.
                    DateTime lastDateMovement = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, lastMovement);
                    DateTime limitNight = new DateTime(date.Year, date.Month, date.Day).Add(employeeParameters.ExtraHourNightShift.TimeOfDay);
                    if (lastDateMovement <= limitNight)
                    {
                        if (extraHoursDay > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, extraHoursDay, day.IdTypeExtraHours, day.IdTypeExtraHoursByCountry);
                        }
                        return;
                    }
                    // The time after the limit is treated as the last part of the extra hours, and
                    // the rest goes to day. With 1.00 hour left, a limit of 22:00 and a last
                    // movement at 22:30, day gets 0.50 and 0.50 is left for first.
                    TimeSpan tsAfter = lastDateMovement - limitNight;
                    decimal hoursAfter = extraHoursDay - Math.Round(Convert.ToDecimal(tsAfter.TotalHours), 2);
                    if (hoursAfter > 0)
                    {
                        AddExtraHoursDto(idEmployees, date, date, hoursAfter, day.IdTypeExtraHours, day.IdTypeExtraHoursByCountry);
                        extraHoursDay -= hoursAfter;
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged at debug level, and classification goes on with first
                    // and hoursNormal.
                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Error process daily extra hours: " + ex.Message);
                }
            }

            // first takes whatever is left and ends the method, even when nothing is left.
            if (first != null)
            {
                if (extraHoursDay > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, extraHoursDay, first.IdTypeExtraHours, first.IdTypeExtraHoursByCountry);
                }
                return;
            }

            // Used only when first is not configured.
            if (hoursNormal != null)
            {
                if (extraHoursDay > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, extraHoursDay, hoursNormal.IdTypeExtraHours, hoursNormal.IdTypeExtraHoursByCountry);
                }
                return;
            }
            // Reached only when neither first nor hoursNormal exists. The remaining hours are
            // logged, not stored.
            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "There are " + extraHoursDay + " extraHours that not be contabelized for employee " + idEmployees + " on day " + Utils.DateTimeToString(date) + "!");


        }


    }
}
