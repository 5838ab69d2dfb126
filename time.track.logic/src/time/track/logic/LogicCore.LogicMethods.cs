/*
 * Applies daily time-tracking rules to an employee's work resume. It caps extra hours by day,
 * week, month and year limits from the parameters, balances a whole week for week-based schedules,
 * and flags fault and late arrival. HandleExtraHoursLimits lowers workResume.ExtraHoursTimeSpan
 * through the caps in a fixed order, and the week, month and year caps read the stored resumes of
 * earlier days through _logic.Database. CheckAbsencesAndExtraHoursOnWeekSchedule works out the
 * week's expected minutes and removes system faults and extra hours for the period. It then either
 * books fault absences backwards from the week's end through CheckIfCanAddAbsence or passes the
 * surplus to AddExtraHoursWeekSchedule. VerifyLate relies on GetLateTime, which uses
 * GetCurrentAbsence and GetLateAfterAbsence to leave out time covered by absences or breaks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Security.Cryptography;
using time.track.logic;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources;
namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Checks for extra hours limits (Normal and false holiday days)
        /// </summary>
        /// <param name="date">Work resume date</param>
        /// <param name="workResume">Work resume</param>
        /// <param name="schedule">Schedule</param>
        public void HandleExtraHoursLimits(DateTime date, WorkResumeDto workResume, ScheduleDto schedule, Guid idEmployees)
        {
            // The work-day cap applies only when a positive MaxExtraHoursWorkDays is set and the
            // employee has a schedule; the limit is in hours and is turned into minutes below.
            if (_logic.Parameters.ParametersDto.MaxExtraHoursWorkDays > 0
                    && schedule.EmployeeHasSchedule
                )
            {
                //Normal work day
                if (!workResume.IsHoliday || (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule))
                {
                    // Only positive extra hours are capped, so zero or negative values pass
                    // through unchanged.
                    if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                    {
                        //If has defined extra hours...
                        int maxExtraHoursWorkDays = _logic.Parameters.ParametersDto.MaxExtraHoursWorkDays * 60;
                        // Example: MaxExtraHoursWorkDays 2 gives 120 minutes; 150 extra minutes
                        // are cut to 120, while 90 stay as they are.
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes > maxExtraHoursWorkDays)
                        {
                            //... and the extra hours are greater than the max limit... set the max limit
                            workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(maxExtraHoursWorkDays);
                        }
                    }
                }
            }
            // Maximum extra hours on holidays
            // Normal holiday day
            if (_logic.Parameters.ParametersDto.MaxExtraHoursNotWorkDays > 0)
            {
                // Applies on days without a schedule or on holidays. A holiday with a schedule can
                // meet both this cap and the work-day cap above, and since each only lowers the
                // value, the smaller limit wins.
                if (!schedule.EmployeeHasSchedule || (workResume.IsHoliday))
                {
                    // Checked again because the work-day cap above may already have changed the
                    // value.
                    if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                    {
                        //If has defined extra hours...
                        int maxExtraHoursNotWorkDays = _logic.Parameters.ParametersDto.MaxExtraHoursNotWorkDays * 60;
                        // Example: MaxExtraHoursNotWorkDays 4 gives 240 minutes, so 300 extra
                        // minutes on a holiday become 240.
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes > maxExtraHoursNotWorkDays)
                        {
                            //... and the extra hours are greater than the max limit... set the max limit
                            workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(maxExtraHoursNotWorkDays);
                        }
                    }
                }
            }
            // Extra hours balance in the corresponding week
            if (_logic.Parameters.ParametersDto.MaxExtraHoursWeek > 0)
            {
                // Uses the value left by the earlier caps, so the week balance sees the
                // already-capped day.
                if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                {
                    //If has defined extra hours...
                    int maxExtraHoursWeek = _logic.Parameters.ParametersDto.MaxExtraHoursWeek * 60;

                    //Gets the DateTime of the first day of the week
                    DateTime firstDayWeek = date.Date.AddDays(-((int)date.DayOfWeek));
                    //Gets the DateTime of the last day of the week
                    DateTime lastDayWeek = firstDayWeek.AddDays(7).AddSeconds(-1);

                    // Because DayOfWeek counts Sunday as 0, the week runs Sunday to Saturday. For
                    // any date before that Saturday's last second, the end moves to one second
                    // before date's midnight, so the query covers only earlier days and leaves out
                    // the day being processed. Example: a Wednesday at 14:00 queries from the
                    // preceding Sunday 00:00 to Tuesday 23:59:59.
                    if (lastDayWeek > date)
                    {
                        lastDayWeek = date.Date.AddSeconds(-1);
                    }

                    // The extra minutes of these stored resumes are the part of the weekly limit
                    // already used.
                    List<WorkResumeDto> workResumesWeek = _logic.Database.GetWorkResumeListDto(new List<Guid> { idEmployees }, firstDayWeek, lastDayWeek);

                    int extraHoursUsedEmployee = 0;
                    foreach (WorkResumeDto workResults in workResumesWeek)
                    {
                        // The cast drops fractions of a minute from each day, e.g. 30.5 becomes
                        // 30.
                        extraHoursUsedEmployee += (int)workResults.ExtraHoursTimeSpan.TotalMinutes;
                    }

                    // Example: a cap of 10 h is 600 minutes; with 540 already used and 90 today,
                    // 630 > 600, so today is cut to 60. When earlier days alone pass the cap, the
                    // difference is below zero and today's value becomes negative.
                    if (extraHoursUsedEmployee + workResume.ExtraHoursTimeSpan.TotalMinutes > maxExtraHoursWeek)
                    {
                        int extraHoursAbove = maxExtraHoursWeek - extraHoursUsedEmployee;
                        workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(extraHoursAbove);
                    }
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursMonth > 0)
            {
                if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                {
                    //If has defined extra hours...
                    int maxExtraHoursMonth = _logic.Parameters.ParametersDto.MaxExtraHoursMonth * 60;

                    //Gets the DateTime of the first day of the month
                    DateTime dateFirstDayMonth = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
                    //Gets the DateTime of the last day of the month
                    DateTime dateLastDayMonth = dateFirstDayMonth.AddMonths(1).AddSeconds(-1);

                    // As with the week, the range stops one second before date's midnight. On the
                    // first day of a month, the end falls before the start.
                    if (dateLastDayMonth > date)
                    {
                        dateLastDayMonth = date.Date.AddSeconds(-1);
                    }

                    //Gets the work resume data in
                    List<WorkResumeDto> workResumes = _logic.Database.GetWorkResumeListDto(new List<Guid> { idEmployees }, dateFirstDayMonth, dateLastDayMonth);

                    // Sum of stored extra minutes earlier in the month, each truncated to whole
                    // minutes.
                    int extraHoursUsedEmployee = 0;
                    foreach (WorkResumeDto work in workResumes)
                    {
                        extraHoursUsedEmployee += (int)work.ExtraHoursTimeSpan.TotalMinutes;
                    }

                    // Example: a cap of 20 h is 1200 minutes; 1150 used plus 80 today gives 1230,
                    // so today becomes 50.
                    if (extraHoursUsedEmployee + workResume.ExtraHoursTimeSpan.TotalMinutes > maxExtraHoursMonth)
                    {
                        int extraHoursAbove = maxExtraHoursMonth - extraHoursUsedEmployee;
                        workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(extraHoursAbove);
                    }
                }
            }
            // Extra hours balance in the corresponding year
            if (_logic.Parameters.ParametersDto.MaxExtraHoursYear > 0)
            {
                if (workResume.ExtraHoursTimeSpan.TotalMinutes > 0)
                {
                    //If has defined extra hours...
                    int maxExtraHoursYear = _logic.Parameters.ParametersDto.MaxExtraHoursYear * 60;

                    //Gets the DateTime of the first day of the year
                    DateTime dateFirstDayYear = new DateTime(date.Year, 1, 1, 0, 0, 0);
                    //Gets the DateTime of the last day of the year
                    DateTime dateLastDayYear = dateFirstDayYear.AddYears(1).AddSeconds(-1);

                    // The range stops one second before date's midnight. On the first day of the
                    // year, the end falls before the start.
                    if (dateLastDayYear > date)
                    {
                        dateLastDayYear = date.Date.AddSeconds(-1);
                    }

                    //Gets the work resume data in
                    List<WorkResumeDto> workResumes = _logic.Database.GetWorkResumeListDto(new List<Guid> { idEmployees }, dateFirstDayYear, dateLastDayYear);

                    // Sum of stored extra minutes earlier in the year, each truncated to whole
                    // minutes.
                    int extraHoursUsedEmployee = 0;
                    foreach (WorkResumeDto work in workResumes)
                    {
                        extraHoursUsedEmployee += (int)work.ExtraHoursTimeSpan.TotalMinutes;
                    }

                    // Example: a cap of 100 h is 6000 minutes; 5980 used plus 45 today gives 6025,
                    // so today becomes 20.
                    if (extraHoursUsedEmployee + workResume.ExtraHoursTimeSpan.TotalMinutes > maxExtraHoursYear)
                    {
                        int extraHoursAbove = maxExtraHoursYear - extraHoursUsedEmployee;
                        workResume.ExtraHoursTimeSpan = TimeSpan.FromMinutes(extraHoursAbove);
                    }
                }
            }
        }

        /// <summary>
        /// Balances worked time against the week's expected time for week-based schedules. A
        /// shortfall becomes fault absences on past weeks, and a surplus becomes extra hours on the
        /// last scheduled day.
        /// </summary>
        public void CheckAbsencesAndExtraHoursOnWeekSchedule(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, ScheduleDto scheduleDto, List<AbsenceWithReasonDto> listAbsencesOfDay)
        {
            // Runs only for week schedules and only when AddAbsencesAndExtraHoursInExemptSchedules
            // is on; otherwise nothing is changed.
            if (scheduleDto.WeekSchedule && _logic.Parameters.ParametersDto.AddAbsencesAndExtraHoursInExemptSchedules)
            {
                DateTime startOfWeek = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                DateTime endOfWeek = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
                // Moves both bounds to a Monday-to-Sunday week, with startOfWeek at Monday 00:00
                // and endOfWeek at Sunday 23:59:59. Example: a Thursday goes back 3 days and
                // forward 3 days.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        startOfWeek = startOfWeek.AddDays(0);
                        endOfWeek = endOfWeek.AddDays(6);
                        break;
                    case DayOfWeek.Tuesday:
                        startOfWeek = startOfWeek.AddDays(-1);
                        endOfWeek = endOfWeek.AddDays(7 - 2);
                        break;
                    case DayOfWeek.Wednesday:
                        startOfWeek = startOfWeek.AddDays(-2);
                        endOfWeek = endOfWeek.AddDays(7 - 3);
                        break;
                    case DayOfWeek.Thursday:
                        startOfWeek = startOfWeek.AddDays(-3);
                        endOfWeek = endOfWeek.AddDays(7 - 4);
                        break;
                    case DayOfWeek.Friday:
                        startOfWeek = startOfWeek.AddDays(-4);
                        endOfWeek = endOfWeek.AddDays(7 - 5);
                        break;
                    case DayOfWeek.Saturday:
                        startOfWeek = startOfWeek.AddDays(-5);
                        endOfWeek = endOfWeek.AddDays(7 - 6);
                        break;
                    case DayOfWeek.Sunday:
                        startOfWeek = startOfWeek.AddDays(-6);
                        endOfWeek = endOfWeek.AddDays(7 - 7);
                        break;
                }

                //Expected worked hours on week period (Monday to Friday)

                TimeSpan expectedWeekHours = TimeSpan.FromMinutes(scheduleDto.MinutesMinWeekWorkHours);
                // Only the time-of-day part is read, so a value of 00:15 means a tolerance of 15
                // minutes.
                TimeSpan toleranceIsento = scheduleDto.ToleranceWeekIsento.TimeOfDay;
                // Share of one weekday, used each time a day is discounted. Example: 2400 weekly
                // minutes are 40 h, giving 8 h a day, and 37.5 h gives 7.5.
                double hoursPerDay = expectedWeekHours.TotalHours / 5; // 5 days

                //Week schedules dictionary
                Dictionary<DateTime, ScheduleDto> schedulesDictionary = GetSchedulesDictionary(employeesWorkResumeInformation.Employee.IdEmployees, startOfWeek.AddDays(-1), SharedUtils.GetEndDay(endOfWeek.AddDays(1)));

                // When the Monday falls in an earlier month than date, the days before the
                // employee's first scheduled day are taken out of the week.
                if (startOfWeek.Month < date.Month)
                {
                    //If there is employees entry after startOfWeek date
                    //Search week period to get hours (limited by employee entry)
                    foreach (var keyVal in schedulesDictionary)
                    {
                        // The walk ends at the first entry that is on or after date or that has a
                        // schedule.
                        if (keyVal.Key >= date || keyVal.Value.EmployeeHasSchedule)
                        {
                            break;
                        }

                        // The weekday test is on the current startOfWeek before it moves, so a
                        // share comes off only when that day is Monday to Friday.
                        if (startOfWeek.DayOfWeek == DayOfWeek.Monday || startOfWeek.DayOfWeek == DayOfWeek.Tuesday ||
                            startOfWeek.DayOfWeek == DayOfWeek.Wednesday || startOfWeek.DayOfWeek == DayOfWeek.Thursday ||
                            startOfWeek.DayOfWeek == DayOfWeek.Friday)
                        {
                            expectedWeekHours = expectedWeekHours.Subtract(TimeSpan.FromHours(hoursPerDay));
                        }
                        // The next start is the day after this entry, so the later steps begin at
                        // the first day counted for the employee.
                        startOfWeek = keyVal.Key.AddDays(1);
                    }
                }
                //Verify and process Absences
                RemoveFaultToAbsences(employeesWorkResumeInformation, startOfWeek, endOfWeek, startOfWeek, false);

                // Runs before worked minutes are summed and before any new extra hours are added
                // for the adjusted week range.
                _logic.DbMethods.DeleteExtraHoursFromEmployeeOnPeriod($"'{employeesWorkResumeInformation.Employee.IdEmployees}'", startOfWeek, endOfWeek);

                //Verify week worked hours (exept fault absences)
                DateTime currentDate;
                // Visits each day from startOfWeek up to endOfWeek and lowers the expected time
                // for days that are not owed under this schedule.
                for (currentDate = startOfWeek; currentDate < endOfWeek; currentDate = currentDate.AddDays(1))
                {
                    // A day under a different schedule id is not part of this week schedule, so
                    // its whole share is removed. The else branch can remove several amounts for
                    // one day: absences, vacation and a weekday holiday each subtract.
                    if (schedulesDictionary.ContainsKey(currentDate.Date) && schedulesDictionary[currentDate.Date].IdSchedules != scheduleDto.IdSchedules)
                    {
                        expectedWeekHours = expectedWeekHours.Subtract(TimeSpan.FromHours(hoursPerDay));
                    }
                    else
                    {
                        // Reads the day's absences from 00:00 to 23:59:59.
                        DataTable dtEmployeeAbsences = _logic.DbMethods.GetEmployeeAbsencesFromDate(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), currentDate, currentDate.AddDays(1).AddSeconds(-1), currentDate, true, false, true);

                        for (int i = 0; i < dtEmployeeAbsences.Rows.Count; i++)
                        {
                            // Only absences whose reason is not a system fault lower the expected
                            // time, so faults booked by the system do not cancel themselves out.
                            if (!SharedUtils.IsSystemFault(dtEmployeeAbsences.Rows[i]["idReason"].ToString(), true))
                            {
                                // Example: a row with 2 hours and 30 minutes removes 150 minutes.
                                int hours = Convert.ToInt32(dtEmployeeAbsences.Rows[i]["hours"]);
                                int minutes = Convert.ToInt32(dtEmployeeAbsences.Rows[i]["minutes"]);

                                expectedWeekHours = expectedWeekHours.Subtract(TimeSpan.FromHours(hours));
                                expectedWeekHours = expectedWeekHours.Subtract(TimeSpan.FromMinutes(minutes));
                            }
                        }
                        // A vacation day removes one day's share, on top of any absence time
                        // already subtracted for it.
                        if (IsEmployeeOnVacations(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), currentDate, out _))
                        {
                            expectedWeekHours = expectedWeekHours.Subtract(TimeSpan.FromHours(hoursPerDay));
                        }
                        // Holidays only reduce the expected hours on weekdays
                        if (currentDate.DayOfWeek != DayOfWeek.Sunday && currentDate.DayOfWeek != DayOfWeek.Saturday)
                        {
                            // Removes a share when VerifyHolidays reports a holiday for this
                            // employee on that weekday.
                            if (VerifyHolidays(currentDate, employeesWorkResumeInformation.Employee.IdEmployees.ToString()))
                            {
                                expectedWeekHours = expectedWeekHours.Subtract(TimeSpan.FromHours(hoursPerDay));
                            }
                        }
                    }
                }
                // Total minutes worked over the adjusted week, built from the stored aggregates.
                int employeeMinutesWorkedWeek = 0;
                foreach (WorkResumeAggregateDto workResumeAggregate in _logic.Database.GetWorkResumeAggregate(new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }, startOfWeek, endOfWeek, false, false, false, false, false, false, false))
                {
                    //Effective hours with automatic lunch discount
                    DateTime effectiveHoursDateTime = workResumeAggregate.WorkResume.EfectiveWorkHours;
                    //Extra hours (no extra lunch time)
                    DateTime extraHoursDateTime = workResumeAggregate.WorkResume.ExtraHours;
                    // With FullEffectiveHours on, the extra part is replaced by a midnight value
                    // whose Hour and Minute are 0, so only effective hours are counted.
                    if (_logic.Parameters.ParametersDto.FullEffectiveHours)
                    {
                        //Add lunch time as worked hours (do not calculate as extra hours)
                        extraHoursDateTime = DateTime.Now.Date;
                    }
                    // Only Hour and Minute of each DateTime are read, so each acts as a time of
                    // day. Example: effective 07:45 and extra 00:30 add 465 + 30 = 495 minutes.
                    employeeMinutesWorkedWeek += effectiveHoursDateTime.Hour * 60 + effectiveHoursDateTime.Minute + (extraHoursDateTime.Hour * 60 + extraHoursDateTime.Minute);
                }

                // Negative means the week is short and positive means a surplus. Example: 2400
                // expected and 2370 worked gives -30.
                int minutesWorkDiference = (int)((double)employeeMinutesWorkedWeek - expectedWeekHours.TotalMinutes);

                //Check tolerance
                if (toleranceIsento.TotalMinutes > 0)
                {
                    // Compares the absolute difference with the tolerance. Example: with 15
                    // minutes of tolerance, -10 becomes 0 while -20 stays.
                    if ((minutesWorkDiference < 0 ? minutesWorkDiference * -1 : minutesWorkDiference) < toleranceIsento.TotalMinutes)
                    {
                        minutesWorkDiference = 0;
                    }
                }

                //Verify how many time worked on the week
                if (minutesWorkDiference < 0)
                {
                    //Minutos em falta na semana
                    //Check if is on the past
                    if (endOfWeek < DateTime.Now)
                    {
                        //Insert absences (fault) on past with a limit of day expected hours

                        minutesWorkDiference *= -1;
                        // The multiply comes before the cast, so a fractional daily share is
                        // kept. For example, 7.5 h becomes 7.5 * 60 = 450 min.
                        int minutesLimitChangeDay = (int)(hoursPerDay * 60);
                        // Walks back from Sunday to startOfWeek and books at most one day's share
                        // on each scheduled day, so the last days of the week take the fault
                        // first. Example: with 600 minutes missing and a 480 share, the latest
                        // scheduled day gets 480 and the one before gets 120.
                        for (currentDate = endOfWeek.Date; currentDate >= startOfWeek; currentDate = currentDate.AddDays(-1))
                        {
                            // Days with no entry or no schedule get nothing, but the return test
                            // below still runs for them.
                            if (schedulesDictionary.ContainsKey(currentDate.Date) && schedulesDictionary[currentDate.Date].EmployeeHasSchedule)
                            {
                                ScheduleDto scheduleDay = schedulesDictionary[currentDate.Date];

                                int minAbscenceDaily;
                                // The split is taken from the remaining minutes even when
                                // CheckIfCanAddAbsence later adds nothing because of an overlap.
                                if (minutesWorkDiference > minutesLimitChangeDay)
                                {
                                    minAbscenceDaily = minutesLimitChangeDay;
                                    minutesWorkDiference -= minutesLimitChangeDay;
                                }
                                else
                                {
                                    minAbscenceDaily = minutesWorkDiference;
                                    minutesWorkDiference = 0;
                                }

                                List<Guid> listEmployeesGuid = new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees };
                                // For date itself, the caller's list is used and
                                // CheckIfCanAddAbsence appends to it; other days read absences
                                // between the schedule's StartOfDay and EndOfDay.
                                List<AbsenceWithReasonDto> listAbsencesDay = currentDate.Date == date.Date ? listAbsencesOfDay : _logic.Database.GetAbsencesWithReasonListDto(listEmployeesGuid, scheduleDay.StartOfDay, scheduleDay.EndOfDay);

                                TimeSpan tsTotalAbsencesAdded = TimeSpan.Zero;

                                // Places the fault at the end of the scheduled day, from
                                // minAbscenceDaily minutes before EndOfDay up to EndOfDay.
                                // tsTotalAbsencesAdded is local and is not used afterwards.
                                TimeSpan tsTimeAdded = CheckIfCanAddAbsence(employeesWorkResumeInformation.Employee.IdEmployees, scheduleDay.EndOfDay.AddMinutes(-minAbscenceDaily), scheduleDay.EndOfDay,
                                        AppIdentifiers.idReasonsFault, false, false,
                                        schedule: scheduleDay, listAbsencesDay, ref tsTotalAbsencesAdded);

                                // Only days other than date get their stored resume refreshed
                                // here, and only when some time was actually added.
                                if (tsTimeAdded.TotalMinutes > 0 && currentDate.Date != date.Date)
                                {
                                    WorkResumeDto workResume = _logic.Database.GetWorkResumeListDto(new List<Guid>() { employeesWorkResumeInformation.Employee.IdEmployees }, currentDate, SharedUtils.GetEndDay(currentDate)).FirstOrDefault();
                                    if (workResume != null)
                                    {
                                        //Update absences info
                                        UpdateAbsencesInfo(workResume, currentDate, listAbsencesDay);
                                    }
                                }
                            }
                            // Returns once all missing minutes are assigned. If the loop reaches
                            // startOfWeek first, the minutes still left are not booked.
                            if (minutesWorkDiference <= 0)
                            {
                                return;
                            }
                        }
                    }
                }
                else if (minutesWorkDiference > 0)
                {
                    //Minutos a mais na semana
                    //Marcar esses minutos como extra
                    for (currentDate = endOfWeek.Date; currentDate >= startOfWeek && minutesWorkDiference > 0; currentDate = currentDate.AddDays(-1))
                    {
                        // The whole surplus goes to the latest scheduled day of the week, and the
                        // method returns after that single call.
                        if (schedulesDictionary.ContainsKey(currentDate.Date) && schedulesDictionary[currentDate.Date].EmployeeHasSchedule)
                        {
                            AddExtraHoursWeekSchedule(employeesWorkResumeInformation, currentDate, TimeSpan.FromMinutes(minutesWorkDiference));
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checks if employee has movements within the scheduled day
        /// </summary>
        public void VerifyFault(ScheduleDto schedule, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume)
        {
            //Não tem horário
            if (!schedule.EmployeeHasSchedule)
            {
                // Without a schedule, a day is never a fault.
                workResume.Fault = false;
                return;
            }
            //Tem horário
            if (schedule.Isento)
            {
                //Se tiver algum movimento ignora a falta
                if (todayTimeMovementsList != null && todayTimeMovementsList.Count > 0)
                {
                    // For an exempt schedule, any movement at all, at any time, clears the fault.
                    workResume.Fault = false;
                    return;

                }
                workResume.Fault = true;
            }
            else
            {
                // A scheduled, non-exempt day with no movements is a fault.
                if (todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
                {
                    workResume.Fault = true;
                    return;
                }
                //Verifica se existem movimentos dentro do dia do horário, se sim então não é falta

                IEnumerable<MovementDto> lstMov = from row in todayTimeMovementsList
                                                  where row.Date >= schedule.StartOfDay && row.Date <= schedule.EndOfDay
                                                  select row;
                // Only movements between StartOfDay and EndOfDay, both inclusive, clear the fault.
                if (lstMov.Any())
                {
                        workResume.Fault = false;
                    return;
                }
                // Movements exist, but none falls within the scheduled day.
                workResume.Fault = true;
            }
        }

        /// <summary>
        /// Checks if employee isn't a "Isento" and has the first mov as a entry and if 
        /// the employee has an absence of type late in process
        /// If the employee doesn't have a late by absence then insert the late in the movement
        /// </summary>
        public void VerifyLate(List<AbsenceWithReasonDto> listAbsencesOfDay, List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, WorkResumeDto workResume)
        {
            // In these cases LateTimeTimeSpan is left with whatever value it already had.
            if (!schedule.EmployeeHasSchedule || schedule.Isento || todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
            {
                return;
            }

            // Movements are read in list order, so the check depends on the list being ordered by
            // time.
            foreach (var mov in todayTimeMovementsList)
            {
                try
                {
                    // Only entry movements are looked at; other types are skipped.
                    if (SharedUtils.IsEntryMovement(mov.MovimentType))
                    {
                        // An entry at or before StopEntryHourDate ends the check with no late time
                        // set.
                        if (mov.Date <= schedule.StopEntryHourDate)
                        {
                            return;
                        }

                        // Late time is set only when this entry is at position 0 of the list; a
                        // late entry further down leaves the value unchanged and the loop goes on.
                        // With ToleranceCountToLateEntry on, lateness is measured from
                        // EntryHourDate. Example: entry 09:00, stop 09:10 and a movement at 09:20
                        // give 20 minutes instead of 10.
                        if (mov.Date > schedule.StopEntryHourDate && (todayTimeMovementsList.IndexOf(mov) == 0)) //Check only the first entry movement
                        {
                            workResume.LateTimeTimeSpan = GetLateTime(
                                mov.Date,
                                _logic.Parameters.ParametersDto.ToleranceCountToLateEntry ? schedule.EntryHourDate : schedule.StopEntryHourDate,
                                listAbsencesOfDay,
                                schedule.BreaksList?.FirstOrDefault());
                        }
                    }
                }
                catch (Exception exception)
                {
                    // An error on one movement is logged and the loop moves on to the next; the
                    // client id is prefixed only in cloud mode.
                    AppLog.Log.Error($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}ApplicationCore (verifyFault) - Verifying mov type.", exception);
                }
            }
        }

        /// <summary>
        /// Returns the time spent late </summary>
        public TimeSpan GetLateTime(DateTime movementDate, DateTime dateToCompare, List<AbsenceWithReasonDto> listAbsencesOfDay, BreakDto breakDto)
        {
            // True selects the plain path below, where lateness is measured without taking
            // absences out.
            bool absencesNull = false; //Força a verificação das saídas intervaladas

            // An empty or null list means there is no absence to take out.
            if (listAbsencesOfDay == null || listAbsencesOfDay.Count == 0)
            {
                absencesNull = true;
            }

            AbsenceWithReasonDto currentAbsence = null;
            if (!absencesNull)
            {
                // A late-type absence is treated as if no absence existed, so the late time is not
                // counted twice.
                currentAbsence = GetCurrentAbsence(listAbsencesOfDay, movementDate);
                if (currentAbsence != null && currentAbsence.Reason.IdReasons == AppIdentifiers.idReasonsLate) //If is late doens't add because is on the following verification
                {
                    absencesNull = true;
                }
            }

            //Without absences or the absence is a late
            //Is not on a schedule

            if (absencesNull)
            {
                // Without a break, or when breaks count as late time, lateness is the raw
                // difference. Example: movement 10:30 against 09:00 gives 1:30.
                if (_logic.Parameters.ParametersDto.BreakCountToLateTime || breakDto == null)
                {
                    return movementDate.Subtract(dateToCompare);
                }
                else //Count break time
                {
                    //if movement in schedule break time
                    if (movementDate > breakDto.EntryHourDate && movementDate < breakDto.ExitHourDate)
                    {
                        // When the movement falls inside the break, the part of the break already
                        // passed is removed. Example: compare 09:00, break 12:00-13:00, movement
                        // 12:20 gives 3:20 - 0:20 = 3:00.
                        return movementDate.Subtract(dateToCompare).Subtract(movementDate.Subtract(breakDto.EntryHourDate));
                    }

                    //If movement is after schedule break time 
                    if (movementDate > breakDto.EntryHourDate && movementDate > breakDto.ExitHourDate)
                    {
                        // When the movement comes after the break, the whole break window is
                        // removed. Example: compare 09:00, break 12:00-13:00, movement 14:00 gives
                        // 5:00 - 1:00 = 4:00.
                        return movementDate.Subtract(dateToCompare).Subtract(breakDto.ExitHourDate.Subtract(breakDto.EntryHourDate));
                    }

                    //If movement is before schedule break time (verification already made to tolerance late -> normal tolerance and tolerance from schedule breaks)
                    return movementDate.Subtract(dateToCompare);
                }
            }
            else
            {
                // tsTime collects the late minutes; tsTimeOfDayAbsence holds the gap between
                // dateToCompare and the absence start.
                TimeSpan tsTime = TimeSpan.Zero;
                TimeSpan tsTimeOfDayAbsence = TimeSpan.Zero;

                if (currentAbsence == null)
                {
                    // Looks the absence up again when it was not found above.
                    currentAbsence = GetCurrentAbsence(listAbsencesOfDay, movementDate);
                }

                if (currentAbsence == null)
                {
                    // No absence starts at or before the movement, so the raw difference is
                    // returned.
                    return movementDate.Subtract(dateToCompare);
                }

                // Time from dateToCompare to the absence start counts as late. If the absence
                // starts at or before dateToCompare, this stays zero.
                if (currentAbsence.Absence.StartDate > dateToCompare)
                {
                    tsTimeOfDayAbsence = currentAbsence.Absence.StartDate.Subtract(dateToCompare);
                }

                //If movement is between the current absence there isn't minutes added
                //Adds only if after absence
                if (movementDate >= currentAbsence.Absence.StartDate && movementDate <= currentAbsence.Absence.EndDate)
                {
                    // A movement inside the absence counts only the gap before the absence.
                    tsTime = tsTime.Add(tsTimeOfDayAbsence);
                }

                // For a movement after the absence, the gap before it and the time after its end
                // are added. Example: compare 09:00, absence 09:30-10:00, movement 10:15 gives 30
                // + 15 = 45 minutes.
                if (movementDate > currentAbsence.Absence.EndDate)
                {
                    if (breakDto == null)
                    {
                        TimeSpan tsTimeAfterAbsence = movementDate.Subtract(currentAbsence.Absence.EndDate);

                        if (tsTimeOfDayAbsence >= TimeSpan.Zero)
                            tsTime = tsTime.Add(tsTimeOfDayAbsence);

                        if (tsTimeAfterAbsence >= TimeSpan.Zero)
                            tsTime = tsTime.Add(tsTimeAfterAbsence);
                    }
                    else
                    {
                        // With a break, the time after the absence comes from GetLateAfterAbsence,
                        // which leaves out the break.
                        TimeSpan tsTimeAfterAbsence = GetLateAfterAbsence(breakDto, movementDate, currentAbsence.Absence.EndDate);

                        if (tsTimeOfDayAbsence >= TimeSpan.Zero)
                            tsTime = tsTime.Add(tsTimeOfDayAbsence);

                        if (tsTimeAfterAbsence >= TimeSpan.Zero)
                            tsTime = tsTime.Add(tsTimeAfterAbsence);
                    }
                    return tsTime;
                }

                // Reached when the movement is within the absence, because GetCurrentAbsence only
                // returns absences starting at or before it.
                return tsTime;
            }
        }

        ///<summary>
        ///Get the movement time which is after the last employee absence
        ///</summary>
        public TimeSpan GetLateAfterAbsence(BreakDto brk, DateTime movDate, DateTime absenceStop)
        {
            // Movement before the break starts and after the absence ends: the plain gap counts.
            if ((movDate <= brk.EntryHourDate) && (movDate >= absenceStop))
            {
                return movDate.Subtract(absenceStop);
            }

            // Movement inside a break that starts after the absence: only the time up to the break
            // start counts.
            if ((movDate >= brk.EntryHourDate) && (movDate <= brk.ExitHourDate) && (brk.EntryHourDate >= absenceStop))
            {
                return brk.EntryHourDate.Subtract(absenceStop);
            }

            // Movement after the break: the time after the break exit is added, plus the time from
            // absence end to break start when the break begins after the absence. Example: absence
            // ends 10:00, break 12:00-13:00, movement 13:30 gives 30 + 120 = 150 minutes.
            if (movDate >= brk.ExitHourDate)
            {
                TimeSpan tsTime = TimeSpan.Zero;

                tsTime = tsTime.Add(movDate.Subtract(brk.ExitHourDate));

                if ((brk.EntryHourDate >= absenceStop))
                {
                    tsTime = tsTime.Add(brk.EntryHourDate.Subtract(absenceStop));
                }

                return tsTime;
            }

            // Any other case, such as a movement before the absence ends, gives no late time.
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Get the absence containing the date sent in the list of absences for the day
        /// </summary>
        /// <param name="listAbsencesOfDay"></param>
        /// <param name="mov"></param>
        /// <returns></returns>
        public AbsenceWithReasonDto GetCurrentAbsence(List<AbsenceWithReasonDto> listAbsencesOfDay, DateTime mov)
        {
            // Only StartDate is compared, and the first match in list order is returned, so the
            // result depends on how the list is ordered.
            foreach (var absence in listAbsencesOfDay)
            {
                if (mov >= absence.Absence.StartDate)
                {
                    return absence;
                }
            }
            // Null when every absence starts after mov or the list is empty.
            return null;
        }

        /// <summary>
        /// Gets the Breaks expected data from schedule
        /// </summary>
        /// <param name="schedule"></param>
        /// <param name="workResume"></param>
        public void GetExpectedBreakTimeFromSchedule(ScheduleDto schedule, WorkResumeDto workResume)
        {
            // Both totals are reset so values from an earlier call do not carry over.
            workResume.ExpectedBreakHoursTimeSpan = TimeSpan.Zero;
            workResume.BreakHoursToRemoveTimeSpan = TimeSpan.Zero;

            if (schedule.Isento)
            {   //Para isentos
                // Exempt schedules use their single break time both as expected time and as time
                // to remove.
                workResume.ExpectedBreakHoursTimeSpan = schedule.TsIsentoBreakTime;
                workResume.BreakHoursToRemoveTimeSpan = schedule.TsIsentoBreakTime;
            }
            else if (schedule.BreaksList != null && schedule.BreaksList.Count > 0) //if has break times
            {
                foreach (var brk in schedule.BreaksList)
                {
                    // All break durations add to the expected time. Example: breaks of 60 and 15
                    // minutes, with only the 60 flagged, give 75 expected and 60 to remove.
                    workResume.ExpectedBreakHoursTimeSpan = workResume.ExpectedBreakHoursTimeSpan.Add(brk.TsDuration);

                    if (brk.CountToRemoveLunchHour) //if break time is to remove
                    {
                        workResume.BreakHoursToRemoveTimeSpan = workResume.BreakHoursToRemoveTimeSpan.Add(brk.TsDuration);
                    }
                }
            }
        }

        /// <summary>
        /// Remove system fault from the list of employee's absences 
        /// If an existing absence covers the entire period of the fault, remove the fault 
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public void RemoveFaultToAbsences(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime startDate, DateTime endDate, DateTime date, bool isento)
        {
            // When no absences are loaded, the rows to remove come from
            // GetEmployeeAbsencesToRemove and each is deleted by its idAbsences.
            if (employeesWorkResumeInformation.AbsencesList == null)
            {
                DataTable dtEmployeeAbsences = _logic.DbMethods.GetEmployeeAbsencesToRemove(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), startDate, endDate, date, isento);
                if (dtEmployeeAbsences != null && dtEmployeeAbsences.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtEmployeeAbsences.Rows)
                    {
                        _logic.DbMethods.delEmployeeAbsences(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), dr["idAbsences"].ToString());
                    }
                }
            }
            else
            {
                // Keeps absences without comments that overlap the range: the absence starts
                // inside it, or the range's start or end falls inside the absence.
                List<AbsenceWithReasonDto> listSystemFault = employeesWorkResumeInformation.AbsencesList.Where(x =>
                                string.IsNullOrEmpty((x.Absence.Comments)) && ((x.Absence.StartDate >= startDate && x.Absence.StartDate <= endDate) ||
                           (startDate >= x.Absence.StartDate && startDate <= x.Absence.EndDate) || (endDate >= x.Absence.StartDate && endDate <= x.Absence.EndDate))).ToList();

                if (listSystemFault.Count > 0)
                {
                    foreach (AbsenceWithReasonDto absenceWithReason in listSystemFault)
                    {
                        // Of those, only system faults are deleted. The in-memory AbsencesList is
                        // not changed here.
                        if (SharedUtils.IsSystemFault(absenceWithReason.Absence.Reason, true))
                        {
                            _logic.DbMethods.delEmployeeAbsences(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), absenceWithReason.Absence.IdAbsences.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Verifies if you can insert an absence. Removes from absenceToAdd the time taken from the employee's other absences.
        /// </summary>
        /// <param name="idEmployees"> </param>
        /// <param name="startAbsenceDate"> Absence StartDate</param>
        /// <param name="endAbsenceDate"> Absence EndDate</param>
        /// <param name="idReason"> Absence Reason</param>
        /// <param name="checkBreakForLate"> </param>
        /// <param name="checkBreakForEarlyExit"> </param>
        /// <param name="schedule"> </param>
        /// <param name="listAbsencesOfDay"> </param>
        /// <param name="tsTotalAbsences"> </param>
        /// <param name="ts">Time of absence, calculates the difference between the start and end dates in case it is null </param>
        /// <returns>Time of the absence added</returns>
        public TimeSpan CheckIfCanAddAbsence(Guid idEmployees, DateTime startAbsenceDate, DateTime endAbsenceDate, Guid idReason, bool checkBreakForLate, bool checkBreakForEarlyExit, ScheduleDto schedule, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences, TimeSpan? ts = null)
        {
            //--Check if employee hasen't other absences in the period
            TimeSpan tsToReturn = new TimeSpan();
            // Overlap test against the day's list: an absence starting inside [start, end), ending
            // inside (start, end], or wrapping the whole range. Any overlap skips the insert and
            // returns zero.
            if (listAbsencesOfDay.Where(x => x.Absence.StartDate >= startAbsenceDate && x.Absence.StartDate < endAbsenceDate ||
            x.Absence.EndDate > startAbsenceDate && x.Absence.EndDate <= endAbsenceDate ||
            x.Absence.StartDate < startAbsenceDate && x.Absence.EndDate > endAbsenceDate).ToList().Count == 0)
            {
                if (ts == null)
                {
                    // Without ts, the length is the plain range. Example: 17:30 to 18:00 gives 30
                    // minutes.
                    tsToReturn = endAbsenceDate - startAbsenceDate;
                }
                else
                {
                    tsToReturn = (TimeSpan)ts;
                }

                // Break time is removed from late absences only when breaks do not count as late
                // time.
                if (checkBreakForLate && !_logic.Parameters.ParametersDto.BreakCountToLateTime)
                {
                    //Remove break time isento
                    foreach (var brk in schedule.BreaksList)
                    {
                        // An absence ending after the break removes the break window, capped at
                        // TsDuration. Example: break 12:00-13:30 with a 60-minute duration removes
                        // 60.
                        if (endAbsenceDate > brk.EntryHourDate && endAbsenceDate > brk.ExitHourDate)
                        {
                            TimeSpan tsTimeBreak = brk.ExitHourDate - brk.EntryHourDate;
                            if (tsTimeBreak > brk.TsDuration)
                            {
                                tsTimeBreak = brk.TsDuration;
                            }
                            tsToReturn -= tsTimeBreak;
                        }
                        else if (endAbsenceDate > brk.EntryHourDate && endAbsenceDate < brk.ExitHourDate)
                        {
                            // An absence ending inside the break removes the part already passed,
                            // capped at TsDuration.
                            TimeSpan tsTimeBreak = endAbsenceDate - brk.EntryHourDate;
                            if (tsTimeBreak > brk.TsDuration)
                            {
                                tsTimeBreak = brk.TsDuration;
                            }
                            tsToReturn -= tsTimeBreak;
                        }
                    }
                }

                if (checkBreakForEarlyExit)
                {
                    //Remove break time isento
                    foreach (var brk in schedule.BreaksList)
                    {
                        // For early exits, an absence starting before the break's exit removes the
                        // full break duration.
                        if (startAbsenceDate < brk.ExitHourDate)
                        {
                            tsToReturn = tsToReturn.Subtract(brk.TsDuration);
                        }
                        else if (startAbsenceDate < brk.EntryHourDate)
                        {
                            TimeSpan tsTimeBreak = brk.EntryHourDate - startAbsenceDate;
                            if (tsTimeBreak > brk.TsDuration)
                            {
                                tsToReturn = tsToReturn.Subtract(brk.TsDuration);
                            }
                            else
                            {
                                tsToReturn = tsToReturn.Subtract(tsTimeBreak);
                            }
                        }
                    }
                }

                // Under one minute, nothing is stored, yet the length is still returned.
                if (tsToReturn.TotalMinutes >= 1) //Add more than one minute
                {
                    // Approval is automatic when AutomaticApproveSystemFaults is on; otherwise the
                    // absence is approved only when NeedApprovedBySuperior is off.
                    bool approved = true;
                    if (!_logic.Parameters.ParametersDto.AutomaticApproveSystemFaults)
                    {
                        approved = !_logic.Parameters.ParametersDto.NeedApprovedBySuperior;
                    }

                    // The absence is filed on the schedule's day, with no comments.
                    AbsenceDto result = AddAbsence(idEmployees, idReason, schedule.Date.Date, startAbsenceDate, endAbsenceDate, tsToReturn, "",
                                        _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults, true, "", approved, "");

                    if (result != null)
                    {
                        // Appending to the caller's list makes later calls on the same list treat
                        // this range as taken.
                        listAbsencesOfDay.Add(new AbsenceWithReasonDto { Absence = result, Reason = _logic.AuxiliarTables.Reasons.Where(x => x.IdReasons == idReason).FirstOrDefault() });
                    }
                    // The total grows whenever the length reaches a minute, even when AddAbsence
                    // returns null.
                    tsTotalAbsences = tsTotalAbsences.Add(tsToReturn);
                }
            }
            // Zero on overlap; otherwise the computed length, whether or not it was stored.
            return tsToReturn;
        }


    }
}
