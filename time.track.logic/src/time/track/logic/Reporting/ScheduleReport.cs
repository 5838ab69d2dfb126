/*
 * Builds week, month and year schedule reports for a list of employees as view models of per-day
 * text and colours. Each report method first loads every schedule-related list for all employees
 * and the whole range. It then filters absences and vacations per employee, builds that employee's
 * day-keyed schedule dictionary through pLogic.Core.GetSchedulesDictionary, and walks the range
 * one day at a time. On each day, vacation takes precedence over absence, absence over holiday,
 * and in the month and year reports holiday over weekend. The month and year reports also share
 * one legend of distinct schedules and reasons across all employees. The month report computes
 * hour indicators and, when checkMonthBalance is set, reads the previous month's stored balance
 * and writes the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// Stateless between calls: every report method builds a fresh model and keeps nothing in the
    /// instance besides what the base class holds.
    /// </summary>
    public class ScheduleReport : ReportBase
    {
        /// <summary>
        /// The logic object is handed to the base class; the pLogic member that every method below
        /// uses for database, core and parameter access is not declared here, so it comes from
        /// there.
        /// </summary>
        public ScheduleReport(Logic logic) : base(logic) { }

        #region GetScheduleByWeekReport
        /// <summary>
        /// Produces one header row of day labels and one row per employee with a text and colour
        /// slot per weekday. Slots are keyed by day of week, not by date, so a range longer than
        /// seven days writes the same slot again and the latest date wins; for a range running
        /// Monday to the following Monday, the Monday column describes the second Monday.
        /// </summary>
        public ScheduleByWeekViewModel GetScheduleByWeekReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // Truncating to midnight makes the loop dates line up with the date keys of the
            // schedule dictionary and with the .Date comparisons below.
            startDate = startDate.Date;
            // The adjusted end date serves both as the inclusive loop limit and as the upper bound
            // of every database query below.
            endDate = SharedUtils.GetEndDay(endDate);

            // Header and data list are created up front so callers get a non-null, empty model
            // even on the early return.
            var model = new ScheduleByWeekViewModel()
            {
                ScheduleByWeekHeader = new ScheduleByWeekHeaderViewModel(),
                ScheduleByWeekData = new List<ScheduleByWeekDataViewModel>()
            };

            // A null or empty employee list returns before the header is filled and before any
            // database query runs.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return model;
            }

            //Create week header
            for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
            {
                // Each date in the range fills the header slot for its weekday; weekdays the range
                // does not reach keep the header's default value.
                switch (currentDate.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        // The label is the short day name, the day number and the month text; the
                        // 5th of month 3 gives the Monday3 resource, then "5", then the text
                        // Utils.GetMonthText returns for 3.
                        model.ScheduleByWeekHeader.MondayValue = string.Format("{0} {1} {2}", Resx.Monday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Tuesday:
                        model.ScheduleByWeekHeader.TuesdayValue = string.Format("{0} {1} {2}", Resx.Tuesday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Wednesday:
                        model.ScheduleByWeekHeader.WednesdayValue = string.Format("{0} {1} {2}", Resx.Wednesday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Thursday:
                        model.ScheduleByWeekHeader.ThursdayValue = string.Format("{0} {1} {2}", Resx.Thursday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Friday:
                        model.ScheduleByWeekHeader.FridayValue = string.Format("{0} {1} {2}", Resx.Friday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Saturday:
                        model.ScheduleByWeekHeader.SaturdayValue = string.Format("{0} {1} {2}", Resx.Saturday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Sunday:
                        model.ScheduleByWeekHeader.SundayValue = string.Format("{0} {1} {2}", Resx.Sunday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    default:
                        break;
                }
            }

            //Update team data
            List<Guid> arrayIdEmployees = employeeReportList.Select(x => x.IdEmployees).ToList();

            // All lists are read once for the whole employee set instead of once per employee; the
            // per-employee work below only filters or passes them on.
            List<EmployeeProfileSchedulesDto> listSchedulingProfiles = pLogic.Database.GetEmployeeProfileSchedulesListDto(arrayIdEmployees, startDate, endDate);
            List<ScheduleChangeDto> listScheduleChanges = pLogic.Database.GetScheduleChangeListDto(arrayIdEmployees, startDate, endDate);
            List<ScheduleChangeRequestDto> listScheduleChangeRequest = pLogic.Database.GetScheduleChangeRequestListDto(arrayIdEmployees, startDate, endDate);
            List<ScaleDto> listScales = pLogic.Database.GetScaleListDto(arrayIdEmployees, startDate, endDate);
            List<AbsenceWithReasonDto> listAbsences = pLogic.Database.GetAbsencesWithReasonListDto(arrayIdEmployees, startDate, endDate);
            List<VacationDto> listVacations = pLogic.Database.GetVacationListDto(arrayIdEmployees, startDate, endDate);
            // AI schedules are fetched by employee only, with no date bounds, unlike the other
            // lists.
            List<AiScheduleDto> listAiSchedule = pLogic.Database.GetAiSchedulesByEmployee(arrayIdEmployees);

            // Absences are kept only for this employee and only when SharedUtils.IsSystemFault is
            // false for their reason. These two filtered lists, together with the shared
            // unfiltered lists and the employee id, are what GetSchedulesDictionary receives.
            foreach (var employee in employeeReportList)
            {
                //Filter lists for the employee
                var listAbsencesForEmployee = listAbsences
                    .Where(x => x.Absence.IdEmployees == employee.IdEmployees && !SharedUtils.IsSystemFault(x.Reason.IdReasons))
                    .ToList();
                // Vacations are matched on employee id alone; day matching happens inside the date
                // loop.
                var listVacationsForEmployee = listVacations
                    .Where(x => x.IdEmployees == employee.IdEmployees)
                    .ToList();

                //Get schedule dictionary for employee
                var scheduleDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false, listSchedulingProfiles, null, null, listScheduleChanges, listScales, listAbsencesForEmployee, listVacationsForEmployee,
                    listScheduleChangeRequest, null, null, listAiSchedule);

                // A fresh row per employee, filled day by day and added to the model only after
                // the loop.
                var employeeForModel = new ScheduleByWeekDataViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    Observations = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    // Defaults apply when the dictionary has no entry for the date or the entry
                    // has EmployeeHasSchedule false: the WithoutSchedule text, black on white.
                    string column = Resx.WithoutSchedule;
                    string foregroundColor = "Black";
                    string backgroundColor = "White";
                    // Lookup is by the date part, so the dictionary keys are compared at midnight.
                    var scheduleForDay = scheduleDictionary.ContainsKey(currentDate.Date) ? scheduleDictionary[currentDate.Date] : null;
                    if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                    {
                        // An abbreviation "M" with entry 09:00 and exit 18:00 gives "M - 09:00 -
                        // 18:00"; the schedule's own text and back colours replace the defaults.
                        column = string.Format("{0} - {1:HH:mm} - {2:HH:mm}", scheduleForDay.Abbreviation, scheduleForDay.EntryHourDate, scheduleForDay.ExitHourDate);
                        foregroundColor = scheduleForDay.TextColor;
                        backgroundColor = scheduleForDay.Color;
                    }

                    // A vacation counts for the day when either its processing date or its start
                    // date falls on it.
                    var dayVacations = listVacationsForEmployee
                        .Where(x => x.DateOfProccess.Date == currentDate.Date || x.StartDate.Date == currentDate.Date)
                        .ToList();

                    // Absences match on their processing date only.
                    var dayAbsences = listAbsencesForEmployee
                            .Where(x => x.Absence.DateOfProccess.Date == currentDate.Date)
                            .ToList();

                    //Change day with vacation or absence
                    if (dayVacations.Count > 0)
                    {
                        // The prefix keeps the schedule text behind it, so a scheduled vacation
                        // day reads "F - M - 09:00 - 18:00" and an unscheduled one reads "F - "
                        // followed by the WithoutSchedule text. Colours come from the vacation
                        // parameters.
                        column = string.Concat("F", " - ", column);
                        foregroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        backgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                    }
                    else if (dayAbsences.Count > 0)
                    {
                        // Only the first absence of the day is shown; others on the same date are
                        // ignored.
                        AbsenceWithReasonDto firstAbsence = dayAbsences[0];
                        column = string.Concat(firstAbsence.Reason.Abbreviation, " - ", column);
                        foregroundColor = firstAbsence.Reason.TextColor;
                        backgroundColor = firstAbsence.Reason.BackColor;
                    }
                    else if (pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees))
                    {
                        // Holidays are checked only when there is no vacation or absence, since
                        // the else-if chain stops at the first match.
                        column = string.Concat("H", " - ", column);
                        foregroundColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                        backgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                    }

                    // Copies the day's text and colours into the weekday columns; Seg, Ter, Qua,
                    // Qui, Sex, Sab and Dom are the column suffixes for Monday through Sunday as
                    // mapped in the cases.
                    switch (currentDate.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            employeeForModel.GridColumnEmployeeWeekSeg = column;
                            employeeForModel.GridColumnEmployeeWeekSegTextColor = foregroundColor;
                            employeeForModel.GridColumnEmployeeWeekSegBackColor = backgroundColor;
                            break;
                        case DayOfWeek.Tuesday:
                            employeeForModel.GridColumnEmployeeWeekTer = column;
                            employeeForModel.GridColumnEmployeeWeekTerTextColor = foregroundColor;
                            employeeForModel.GridColumnEmployeeWeekTerBackColor = backgroundColor;
                            break;
                        case DayOfWeek.Wednesday:
                            employeeForModel.GridColumnEmployeeWeekQua = column;
                            employeeForModel.GridColumnEmployeeWeekQuaTextColor = foregroundColor;
                            employeeForModel.GridColumnEmployeeWeekQuaBackColor = backgroundColor;
                            break;
                        case DayOfWeek.Thursday:
                            employeeForModel.GridColumnEmployeeWeekQui = column;
                            employeeForModel.GridColumnEmployeeWeekQuiTextColor = foregroundColor;
                            employeeForModel.GridColumnEmployeeWeekQuiBackColor = backgroundColor;
                            break;
                        case DayOfWeek.Friday:
                            employeeForModel.GridColumnEmployeeWeekSex = column;
                            employeeForModel.GridColumnEmployeeWeekSexTextColor = foregroundColor;
                            employeeForModel.GridColumnEmployeeWeekSexBackColor = backgroundColor;
                            break;
                        case DayOfWeek.Saturday:
                            employeeForModel.GridColumnEmployeeWeekSab = column;
                            employeeForModel.GridColumnEmployeeWeekSabTextColor = foregroundColor;
                            employeeForModel.GridColumnEmployeeWeekSabBackColor = backgroundColor;
                            break;
                        case DayOfWeek.Sunday:
                            employeeForModel.GridColumnEmployeeWeekDom = column;
                            employeeForModel.GridColumnEmployeeWeekDomTextColor = foregroundColor;
                            employeeForModel.GridColumnEmployeeWeekDomBackColor = backgroundColor;
                            break;
                        default:
                            break;
                    }
                }

                // Every employee in the input gets a row, even one with no schedule data, which
                // then shows only defaults.
                model.ScheduleByWeekData.Add(employeeForModel);
            }

            return model;
        }
        #endregion
        /// <summary>
        /// Covers one calendar month, shown both as a day list and as DayNN properties, with hour
        /// indicators and an optional stored balance per employee. With checkMonthBalance set this
        /// method writes to the database, and the previous month's stored balance feeds the current
        /// month's figures.
        /// </summary>
        public ScheduleByMonthReportViewModel GetScheduleByMonthReport(List<EmployeeReportDto> employeeReportList, int year, int month, bool showScheduleOnVacationsDays, bool checkMonthBalance = false)
        {
            // A month outside 1–12 or an invalid year makes the DateTime constructor throw before
            // any work is done.
            DateTime startDate = new DateTime(year, month, 1);
            // One second before the first of the next month, so the inclusive loop below runs
            // exactly once per day of the month, for example 30 times for a 30-day month.
            DateTime endDate = startDate.AddMonths(1).AddSeconds(-1);

            var model = new ScheduleByMonthReportViewModel()
            {
                Month = startDate.Month,
                Year = startDate.Year,
                Employees = new List<ScheduleByMonthReportEmployeeViewModel>(),
                Reasons = new List<SchedulesReportReasonViewModel>(),
                Schedules = new List<SchedulesReportScheduleViewModel>()
            };

            // Empty or null input returns the empty model without querying or writing any balance.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return model;
            }

            //Update team data
            List<Guid> arrayIdEmployees = employeeReportList.Select(x => x.IdEmployees).ToList();

            List<EmployeeProfileSchedulesDto> listSchedulingProfiles = pLogic.Database.GetEmployeeProfileSchedulesListDto(arrayIdEmployees, startDate, endDate);
            List<ScheduleChangeDto> listScheduleChanges = pLogic.Database.GetScheduleChangeListDto(arrayIdEmployees, startDate, endDate);
            List<ScheduleChangeRequestDto> listScheduleChangeRequest = pLogic.Database.GetScheduleChangeRequestListDto(arrayIdEmployees, startDate, endDate);
            List<ScaleDto> listScales = pLogic.Database.GetScaleListDto(arrayIdEmployees, startDate, endDate);
            List<AbsenceWithReasonDto> listAbsences = pLogic.Database.GetAbsencesWithReasonListDto(arrayIdEmployees, startDate, endDate);
            List<VacationDto> listVacations = pLogic.Database.GetVacationListDto(arrayIdEmployees, startDate, endDate);
            List<AiScheduleDto> listAiSchedule = pLogic.Database.GetAiSchedulesByEmployee(arrayIdEmployees);
            // Balances are only queried when needed; otherwise an empty list makes every lookup
            // below return null.
            List<EmployeeMonthBalanceDto> listMonthBalance = checkMonthBalance ? pLogic.Database.GetEmployeeMonthBalanceListDtoByEmployees(arrayIdEmployees) : new List<EmployeeMonthBalanceDto>();

            foreach (var employee in employeeReportList)
            {
                //Filter lists for the employee
                var listAbsencesForEmployee = listAbsences
                    .Where(x => x.Absence.IdEmployees == employee.IdEmployees && !SharedUtils.IsSystemFault(x.Reason.IdReasons))
                    .ToList();
                var listVacationsForEmployee = listVacations
                    .Where(x => x.IdEmployees == employee.IdEmployees)
                    .ToList();

                //Get schedule dictionary for employee
                var scheduleDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false, listSchedulingProfiles, null, null, listScheduleChanges, listScales, listAbsencesForEmployee, listVacationsForEmployee,
                    listScheduleChangeRequest, null, null, listAiSchedule);

                // Indicator fields start as "0" strings and are overwritten after the day loop.
                var employeeForModel = new ScheduleByMonthReportEmployeeViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    Dep = string.IsNullOrWhiteSpace(employee.DepartmentName) ? string.Empty : employee.DepartmentName.Substring(0, 1),
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                    Days = new List<ScheduleByMonthReportDaysViewModel>(),
                    DayOff = "0",
                    Vacations = "0",
                    Balance = "0",
                    NumberHoursVacations = "0",
                    BalanceMonthBefore = "0",
                    NumberHoursExpected = "0",
                    NumberHoursSchedule = "0",
                    NumberSchedules = "0",
                };

                //Calculate value for some indicators
                int dayOff = 0, expectedWorkDays = 0, numbDaysSchedule = 0, numberSchedules = 0;
                // Sums the NumberDays of the vacation record matched on each day, so a half-day
                // record adds its own NumberDays value rather than 1.
                float vacations = 0;
                // minutesScheduleWorkHours collects minutes during the loop and is turned into
                // whole hours afterwards; minutesVacationsNoHours gains hoursWorkPerDay, which is
                // 8, per vacation day.
                int minutesScheduleWorkHours = 0, minutesVacationsNoHours = 0;
                // A fixed eight-hour day drives both the expected hours and the vacation hours.
                int hoursWorkPerDay = 8;

                //Balance month before
                int balanceMonthBefore = 0;
                // The carried balance is read only when balances are enabled; otherwise it stays 0
                // and does not affect the expected hours.
                if (checkMonthBalance)
                {
                    // AddMonths(-1) rolls over the year, so month 1 looks up month 12 of the
                    // previous year.
                    var dateMonthBefore = startDate.AddMonths(-1);
                    var lastMonthBalance = listMonthBalance.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.Month == dateMonthBefore.Month && x.Year == dateMonthBefore.Year);
                    if (lastMonthBalance != null)
                    {
                        balanceMonthBefore = lastMonthBalance.Balance;
                    }
                }

                // Runs once per calendar day of the month, producing exactly one day entry per
                // date.
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    var day = new ScheduleByMonthReportDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };
                    // Computed before the branches because it affects both the scheduled-hours
                    // count and the expected work days, not only the colouring.
                    bool isHoliday = pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees);

                    // Only the first matching vacation record is used, matched by processing date
                    // or start date as in the week report.
                    var dayVacations = listVacationsForEmployee.FirstOrDefault(x => x.DateOfProccess.Date == currentDate.Date || x.StartDate.Date == currentDate.Date);

                    var dayAbsences = listAbsencesForEmployee
                        .Where(x => x.Absence.DateOfProccess.Date == currentDate.Date)
                        .FirstOrDefault();

                    //Update arrays
                    var scheduleForDay = scheduleDictionary.ContainsKey(currentDate.Date) ? scheduleDictionary[currentDate.Date] : null;
                    // A scheduled day shows the schedule abbreviation, with an empty string in
                    // place of null, in the schedule's colours.
                    if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                    {
                        day.Value = scheduleForDay.Abbreviation ?? "";
                        day.ForegroundColor = scheduleForDay.TextColor;
                        day.BackgroundColor = scheduleForDay.Color;

                        //Save schedule to archive legend
                        var arraySameSchedule = model.Schedules.FirstOrDefault(x => x.IdSchedule == scheduleForDay.IdSchedules);
                        // The legend is shared by all employees and deduplicated by schedule id;
                        // the first occurrence's name, colours and hours are kept.
                        if (arraySameSchedule == null)
                        {
                            model.Schedules.Add(new SchedulesReportScheduleViewModel()
                            {
                                IdSchedule = scheduleForDay.IdSchedules,
                                Name = scheduleForDay.Name,
                                Abbreviation = scheduleForDay.Abbreviation,
                                ForegroundColor = scheduleForDay.TextColor,
                                BackgroundColor = scheduleForDay.Color,
                                EntryExitDescription = string.Format("{0:HH:mm} - {1:HH:mm}", scheduleForDay.EntryHourDate, scheduleForDay.ExitHourDate)
                            });
                        }

                        // Scheduled time counts only on days that are neither holiday nor
                        // vacation, while absence days still count. A MinWorkHours of 7:30 adds
                        // 450 minutes.
                        if (!isHoliday && dayVacations == null)
                        {
                            numberSchedules++;
                            minutesScheduleWorkHours += (scheduleForDay.MinWorkHours.Hour * 60) + scheduleForDay.MinWorkHours.Minute;
                        }
                    }
                    else
                    {
                        // Every day without a schedule counts as a day off, whatever else happens
                        // on it.
                        dayOff++;
                    }

                    if (dayVacations != null)
                    {
                        // A NumberDays of exactly 1 is a full day "F"; any other value is shown as
                        // "F1/2".
                        string vacationsType = dayVacations.NumberDays == 1 ? "F" : "F1/2";
                        if (showScheduleOnVacationsDays)
                        {
                            // With the schedule shown, a day with abbreviation "M" becomes "F-M",
                            // and an unscheduled day becomes "F-".
                            day.Value = string.Concat(vacationsType, "-", day.Value);
                        }
                        else
                        {
                            day.Value = vacationsType;
                        }
                        day.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        day.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;

                        //update vacations
                        vacations += dayVacations.NumberDays;
                        // Adds a full eight hours per vacation day, including days marked "F1/2".
                        minutesVacationsNoHours += hoursWorkPerDay;
                    }
                    else if (dayAbsences != null)
                    {
                        // A reason abbreviation "D" on a day with schedule "M" gives "D-M"; a
                        // blank abbreviation falls back to "A-".
                        day.Value = string.Concat(string.IsNullOrWhiteSpace(dayAbsences.Reason.Abbreviation) ? "A-" : dayAbsences.Reason.Abbreviation + "-", day.Value);
                        day.ForegroundColor = dayAbsences.Reason.TextColor;
                        day.BackgroundColor = dayAbsences.Reason.BackColor;

                        //If absence is dayOff update value
                        if (dayAbsences.Reason.CountAsDayOff && (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule))
                        {
                            // Counts only when the day is scheduled, because an unscheduled day
                            // was already counted as a day off above and would otherwise be
                            // counted twice.
                            dayOff++;
                        }

                        //Save reason to archive legend
                        var arraySameReason = model.Reasons.FirstOrDefault(x => x.IdReason == dayAbsences.IdReasons);
                        // The reason legend is deduplicated by reason id across all employees; the
                        // first occurrence supplies the shown values.
                        if (arraySameReason == null)
                        {
                            model.Reasons.Add(new SchedulesReportReasonViewModel()
                            {
                                IdReason = dayAbsences.IdReasons,
                                Name = dayAbsences.ReasonName,
                                Abbreviation = dayAbsences.Reason.Abbreviation,
                                ForegroundColor = dayAbsences.Reason.TextColor,
                                BackgroundColor = dayAbsences.Reason.BackColor
                            });
                        }
                    }
                    else if (isHoliday)
                    {
                        // Holiday prefix, for example "H-M"; only reached without a vacation or
                        // absence on the day.
                        day.Value = string.Concat("H-", day.Value);
                        day.ForegroundColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                        day.BackgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                    }
                    else if (currentDate.Date.DayOfWeek == DayOfWeek.Sunday || currentDate.Date.DayOfWeek == DayOfWeek.Saturday)
                    {
                        // Weekend colouring is the lowest precedence and changes only the colours,
                        // not the text.
                        day.ForegroundColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                        day.BackgroundColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                    }

                    // Expected work days are weekdays that are not holidays; vacation and absence
                    // days are still included here, and vacation hours are subtracted later
                    // instead.
                    if (currentDate.DayOfWeek != DayOfWeek.Saturday && currentDate.DayOfWeek != DayOfWeek.Sunday && !isHoliday)
                    {
                        expectedWorkDays++;
                    }

                    employeeForModel.Days.Add(day);
                }

                //Calculate final value for some indicators
                int numberHoursExpected = (expectedWorkDays * hoursWorkPerDay) - balanceMonthBefore - minutesVacationsNoHours; //N.horas contratadas 
                // Integer division drops leftover minutes, so 9,130 minutes become 152 hours. The
                // expected hours on the line above are expected days times 8, minus the carried
                // balance, minus vacation hours.
                minutesScheduleWorkHours = minutesScheduleWorkHours / 60;
                // Example: 21 expected days give 168 hours; with a carried balance of 4 and 2
                // vacation days (16 hours), expected is 148. With 19 scheduled days of 8 hours, or
                // 152 hours, the balance is 152 − 148 = 4.
                int numberHoursWork = minutesScheduleWorkHours - numberHoursExpected; //N.horas Trabalho

                // The view model holds all indicators as strings.
                employeeForModel.Vacations = vacations.ToString();
                employeeForModel.DayOff = dayOff.ToString();
                employeeForModel.Balance = numberHoursWork.ToString();
                employeeForModel.NumberHoursVacations = minutesVacationsNoHours.ToString();
                employeeForModel.BalanceMonthBefore = balanceMonthBefore.ToString();
                employeeForModel.NumberHoursExpected = numberHoursExpected.ToString();
                employeeForModel.NumberHoursSchedule = minutesScheduleWorkHours.ToString();
                employeeForModel.NumberSchedules = numberSchedules.ToString();

                //Save employee month balance record
                if (checkMonthBalance)
                {
                    // Upserts this month's balance so that a later run for the next month can read
                    // it as the carried balance. Running the same month again overwrites the
                    // stored value, and the balance is recalculated from whatever is stored for
                    // the month before.
                    var existingBalanceRecord = listMonthBalance.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.Month == startDate.Month && x.Year == startDate.Year);
                    if (existingBalanceRecord != null)
                    {
                        existingBalanceRecord.Balance = numberHoursWork;
                        pLogic.Database.UpdateEmployeeMonthBalanceDto(existingBalanceRecord);
                    }
                    else
                    {
                        pLogic.Database.AddEmployeeMonthBalanceDto(new EmployeeMonthBalanceDto()
                        {
                            IdEmployees = employee.IdEmployees,
                            Month = startDate.Month,
                            Year = startDate.Year,
                            Balance = numberHoursWork
                        });
                    }
                }

                // Copies each day's text into properties named Day01, Day02 and so on by
                // reflection; index 0 maps to Day01 and index 30 to Day31. The view model type
                // must expose a settable property for every index the month reaches.
                for (int i = 0; i < employeeForModel.Days.Count; i++)
                {
                    string propToSet = string.Format("Day{0:00}", i + 1);
                    var prop = typeof(ScheduleByMonthReportEmployeeViewModel).GetProperty(propToSet);
                    prop.SetValue(employeeForModel, employeeForModel.Days[i].Value);
                }
                model.Employees.Add(employeeForModel);
            }
            return model;
        }

        /// <summary>
        /// Covers one calendar year and adds one row per employee per month, with the month number
        /// set on each row. It uses the same day colouring and shared legends as the month report,
        /// but computes no indicators and writes nothing to the database.
        /// </summary>
        public ScheduleByYearReportViewModel GetScheduleByYearReport(List<EmployeeReportDto> employeeReportList, int year, bool showScheduleOnVacationsDays)
        {
            DateTime startDate = new DateTime(year, 1, 1);
            // One second before the next new year, so every day of the year falls inside the query
            // range.
            DateTime endDate = startDate.AddYears(1).AddSeconds(-1);

            var model = new ScheduleByYearReportViewModel()
            {
                Year = startDate.Year,
                Employees = new List<ScheduleByYearReportEmployeeViewModel>(),
                Reasons = new List<SchedulesReportReasonViewModel>(),
                Schedules = new List<SchedulesReportScheduleViewModel>()
            };

            // Empty or null input returns the empty model before any query runs.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return model;
            }

            //Update team data
            List<Guid> arrayIdEmployees = employeeReportList.Select(x => x.IdEmployees).ToList();

            // Every list is loaded once for the full year and all employees; the monthly rows
            // below only read from them.
            List<EmployeeProfileSchedulesDto> listSchedulingProfiles = pLogic.Database.GetEmployeeProfileSchedulesListDto(arrayIdEmployees, startDate, endDate);
            List<ScheduleChangeDto> listScheduleChanges = pLogic.Database.GetScheduleChangeListDto(arrayIdEmployees, startDate, endDate);
            List<ScheduleChangeRequestDto> listScheduleChangeRequest = pLogic.Database.GetScheduleChangeRequestListDto(arrayIdEmployees, startDate, endDate);
            List<ScaleDto> listScales = pLogic.Database.GetScaleListDto(arrayIdEmployees, startDate, endDate);
            List<AbsenceWithReasonDto> listAbsences = pLogic.Database.GetAbsencesWithReasonListDto(arrayIdEmployees, startDate, endDate);
            List<VacationDto> listVacations = pLogic.Database.GetVacationListDto(arrayIdEmployees, startDate, endDate);
            List<AiScheduleDto> listAiSchedule = pLogic.Database.GetAiSchedulesByEmployee(arrayIdEmployees);

            // The schedule dictionary is built once per employee for the whole year and reused for
            // all twelve monthly rows.
            foreach (var employee in employeeReportList)
            {
                //Filter lists for the employee
                var listAbsencesForEmployee = listAbsences
                    .Where(x => x.Absence.IdEmployees == employee.IdEmployees && !SharedUtils.IsSystemFault(x.Reason.IdReasons))
                    .ToList();
                var listVacationsForEmployee = listVacations
                    .Where(x => x.IdEmployees == employee.IdEmployees)
                    .ToList();

                //Get schedule dictionary for employee
                var scheduleDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, false, listSchedulingProfiles, null, null, listScheduleChanges, listScales, listAbsencesForEmployee, listVacationsForEmployee,
                    listScheduleChangeRequest, null, null, listAiSchedule);

                // Twelve rows per employee, so the Employees list ends up with twelve entries for
                // each input employee.
                for (int currentMonth = 1; currentMonth <= 12; currentMonth++)
                {
                    var employeeForModel = new ScheduleByYearReportEmployeeViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name,
                        Department = employee.DepartmentName,
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        Days = new List<ScheduleByYearReportDaysViewModel>(),
                        Month = currentMonth
                    };

                    // Bounds of the current month: the first day at midnight through one second
                    // before the next month.
                    DateTime currentStartDate = new DateTime(startDate.Year, currentMonth, 1);
                    DateTime currentEndDate = currentStartDate.AddMonths(1).AddSeconds(-1);
                    for (DateTime currentDate = currentStartDate; currentDate <= currentEndDate; currentDate = currentDate.AddDays(1))
                    {
                        var day = new ScheduleByYearReportDaysViewModel
                        {
                            Day = currentDate.Day,
                            DayOfWeek = currentDate.DayOfWeek,
                            Value = string.Empty,
                            BackgroundColor = "#FFFFFF",
                            ForegroundColor = "#000000"
                        };
                        // Used only for colouring here; unlike the month report, the year report
                        // does no day counting.
                        bool isHoliday = pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees);

                        // First matching vacation by processing date or start date, as in the
                        // other reports.
                        var dayVacations = listVacationsForEmployee.FirstOrDefault(x => x.DateOfProccess.Date == currentDate.Date || x.StartDate.Date == currentDate.Date);

                        var dayAbsences = listAbsencesForEmployee
                            .Where(x => x.Absence.DateOfProccess.Date == currentDate.Date)
                            .FirstOrDefault();

                        //Update arrays
                        var scheduleForDay = scheduleDictionary.ContainsKey(currentDate.Date) ? scheduleDictionary[currentDate.Date] : null;
                        // Same schedule display and legend deduplication as the month report,
                        // keyed on schedule id.
                        if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                        {
                            day.Value = scheduleForDay.Abbreviation ?? "";
                            day.ForegroundColor = scheduleForDay.TextColor;
                            day.BackgroundColor = scheduleForDay.Color;

                            //Save schedule to archive legend
                            var arraySameSchedule = model.Schedules.FirstOrDefault(x => x.IdSchedule == scheduleForDay.IdSchedules);
                            if (arraySameSchedule == null)
                            {
                                model.Schedules.Add(new SchedulesReportScheduleViewModel()
                                {
                                    IdSchedule = scheduleForDay.IdSchedules,
                                    Name = scheduleForDay.Name,
                                    Abbreviation = scheduleForDay.Abbreviation,
                                    ForegroundColor = scheduleForDay.TextColor,
                                    BackgroundColor = scheduleForDay.Color,
                                    EntryExitDescription = string.Format("{0:HH:mm} - {1:HH:mm}", scheduleForDay.EntryHourDate, scheduleForDay.ExitHourDate)
                                });
                            }
                        }

                        // Vacation takes precedence over absence, holiday and weekend, and uses
                        // the same "F" or "F1/2" marking as the month report.
                        if (dayVacations != null)
                        {
                            string vacationsType = dayVacations.NumberDays == 1 ? "F" : "F1/2";
                            if (showScheduleOnVacationsDays)
                            {
                                day.Value = string.Concat(vacationsType, "-", day.Value);
                            }
                            else
                            {
                                day.Value = vacationsType;
                            }
                            day.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                            day.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                        }
                        else if (dayAbsences != null)
                        {
                            // A blank reason abbreviation falls back to "A-"; otherwise the
                            // abbreviation and a dash prefix the schedule text.
                            day.Value = string.Concat(string.IsNullOrWhiteSpace(dayAbsences.Reason.Abbreviation) ? "A-" : dayAbsences.Reason.Abbreviation + "-", day.Value);
                            day.ForegroundColor = dayAbsences.Reason.TextColor;
                            day.BackgroundColor = dayAbsences.Reason.BackColor;

                            //Save reason to archive legend
                            var arraySameReason = model.Reasons.FirstOrDefault(x => x.IdReason == dayAbsences.IdReasons);
                            // The reason legend collects the first-seen values for each reason id
                            // across all employees and months.
                            if (arraySameReason == null)
                            {
                                model.Reasons.Add(new SchedulesReportReasonViewModel()
                                {
                                    IdReason = dayAbsences.IdReasons,
                                    Name = dayAbsences.ReasonName,
                                    Abbreviation = dayAbsences.Reason.Abbreviation,
                                    ForegroundColor = dayAbsences.Reason.TextColor,
                                    BackgroundColor = dayAbsences.Reason.BackColor
                                });
                            }
                        }
                        else if (isHoliday)
                        {
                            // Holiday marking applies only when the day has no vacation or
                            // absence.
                            day.Value = string.Concat("H-", day.Value);
                            day.ForegroundColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                            day.BackgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                        }
                        else if (currentDate.Date.DayOfWeek == DayOfWeek.Sunday || currentDate.Date.DayOfWeek == DayOfWeek.Saturday)
                        {
                            // Weekend days with nothing else on them keep their text and take only
                            // the weekend colours.
                            day.ForegroundColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                            day.BackgroundColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                        }

                        employeeForModel.Days.Add(day);
                    }
                    // Each month's row is added as soon as its days are filled, so rows come
                    // grouped by employee in month order.
                    model.Employees.Add(employeeForModel);
                }
            }
            return model;
        }
    }
}
