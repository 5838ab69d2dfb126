/*
 * Builds the data for three work-summary reports from a list of employees and a date range: a
 * per-day extra-hours grid, a weekday grid of effective hours, and a period resume of minimum,
 * effective, extra and late time with vacations and absences. Each public builder first normalises
 * the range, truncating the start to midnight and passing the end through SharedUtils.GetEndDay.
 * It returns an empty model when no employees are given, and otherwise fetches records for all
 * employees in one call through pLogic.Database before filtering them per employee in memory. Time
 * is summed as TimeSpan and rendered as text such as "26h05min" or "26h 5min", with whole days
 * folded into the hour count. The private helpers format day counts and absence totals for the
 * period resume, and GetDateFromTime places a time string on a given day.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain.Entities;
using time.track.logic;
using Resources = track.resources.Resources.Localization.Resx;


namespace time.track.logic.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        /// <summary>
        /// Returns one row per input employee, in input order. Each row has a day cell for every
        /// calendar date from startDate to endDate and a total of the extra hours shown. A cell
        /// stays empty when there is no work resume for that date, when the resume is flagged as a
        /// fault, or when its extra time is not above zero.
        /// </summary>
        public List<ExtraHoursReportViewModel> GetExtraHoursReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // Dropping the time of day makes every currentDate in the loop below a midnight, and
            // the per-day lookup compares dates only.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            List<ExtraHoursReportViewModel> result = new List<ExtraHoursReportViewModel>();

            // Null and empty lists both yield an empty list, before any database call is made.
            if (employeeReportList is null || employeeReportList.Count == 0)
            {
                return result;
            }

            var employeesId = employeeReportList.Select(x => x.IdEmployees).ToList();

            // One query covers all selected employees; its rows are split per employee inside the
            // loop instead of querying once per employee.
            var WorkResumeListDto = pLogic.Database.GetWorkResumeAggregate(employeesId, startDate, endDate, false, false, false, false, false, false, true);

            foreach (var employee in employeeReportList)
            {
                // Running sum of only the extra time that is actually displayed; faulted days and
                // days with nothing above zero never reach it.
                TimeSpan totalEmployeeExtraHours = new TimeSpan();

                // Rows for this employee only; an employee with no rows still gets a full set of
                // empty day cells.
                var employeeWorkResume = WorkResumeListDto.Where(x => x.Employee.IdEmployees == employee.IdEmployees).ToList();

                ExtraHoursReportViewModel model = new ExtraHoursReportViewModel()
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };


                // Steps one whole day at a time over every midnight up to endDate.
                DateTime currentDate = startDate;
                while (currentDate <= endDate)
                {
                    // These defaults give an empty white cell with black text, which days without
                    // a work resume keep.
                    ExtraHoursReportViewModelDaysViewModel day = new ExtraHoursReportViewModelDaysViewModel()
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF", //white
                        ForegroundColor = "#000000" //black
                    };

                    //get work resume
                    WorkResumeAggregateDto employeeWR = employeeWorkResume.FirstOrDefault(x => x.WorkResume != null && x.WorkResume.Date.Date == currentDate.Date);

                    // The lookup above already skips rows without a WorkResume and takes the first
                    // match when several share a date, so this check mainly covers the case of no
                    // row at all.
                    if (employeeWR is not null && employeeWR.WorkResume is not null)
                    {
                        WorkResumeDto workResume = employeeWR.WorkResume;
                        TimeSpan extraHoursTimeSpan = TimeSpan.Zero;
                        bool hasExtraHours = false;


                        //check if extra hours are aproved
                        //if not empty the data except background
                        string displayExtraHours = workResume.ExtraHoursToDisplay;

                        // When the day as a whole is not approved, the display falls back to the
                        // sum of the individually approved extra-hour entries, or "00:00" when
                        // there are no entries. An approved day keeps ExtraHoursToDisplay as it
                        // is.
                        if (!workResume.ExtraHoursAproved)
                        {
                            displayExtraHours = "00:00";

                            // Entries come from the aggregate's own WorkResumeExtraHours, narrowed
                            // to this resume's id.
                            List<WorkResumeExtraHourDto> wreh = employeeWR.WorkResumeExtraHours.Where(x => x.IdWorkResume == workResume.IdWorkResume).ToList();

                            if (wreh != null && wreh.Count > 0)
                            {
                                //get the sum of all approved hours
                                DateTime date = DateTime.Now.Date;

                                // The sum is built on today's midnight, and only its Hour and
                                // Minute are read back below, so entry seconds are added but never
                                // shown. Example: approved entries of 01:30 and 00:45 give 02:15.
                                foreach (WorkResumeExtraHourDto i in wreh)
                                {
                                    if (i.ExtraHoursApproved)
                                    {
                                        // Only Hour, Minute and Second of each entry's ExtraHours
                                        // are used; its date part is ignored.
                                        date = date.AddHours(i.ExtraHours.Hour).AddMinutes(i.ExtraHours.Minute).AddSeconds(i.ExtraHours.Second);
                                    }
                                }
                                //from date to string
                                string extraHour;

                                // Pads the hour to two digits, so 2 becomes "02" and 11 stays
                                // "11", giving "02:15" style text for TimeSpan.TryParse below.
                                if (date.Hour >= 10)
                                {
                                    extraHour = date.Hour.ToString();
                                }
                                else
                                {
                                    extraHour = "0" + date.Hour.ToString();
                                }

                                string extraMinutes = date.Minute < 10 ? "0" + date.Minute.ToString() : date.Minute.ToString();
                                displayExtraHours = extraHour + ":" + extraMinutes;
                            }
                        }


                        // Text that is empty or does not parse leaves extraHoursTimeSpan at zero,
                        // so the day shows no value and adds nothing to the total.
                        if (!string.IsNullOrEmpty(displayExtraHours))
                        {
                            if (TimeSpan.TryParse(displayExtraHours, out TimeSpan tsParse))
                            {
                                extraHoursTimeSpan = tsParse;
                            }
                        }

                        // The flag is reset so that the display branch and the total below read
                        // the same value.
                        bool fault = workResume.Fault;
                        hasExtraHours = false;

                        //only display the value if fault is false
                        if (!fault)
                        {
                            // Hours above 23 are carried in Days, so they are added back as Days *
                            // 24: a span of 1.02:05 gives "26h05min". Minutes are padded to two
                            // digits and seconds are dropped.
                            if (extraHoursTimeSpan > TimeSpan.Zero)
                            {
                                hasExtraHours = true;
                                int hours = extraHoursTimeSpan.Hours + (extraHoursTimeSpan.Days * 24);
                                string minutes = extraHoursTimeSpan.Minutes.ToString();

                                if (minutes.Length < 2)
                                {
                                    minutes = "0" + minutes;
                                }

                                day.Value = hours.ToString() + "h" + minutes + "min";
                            }
                        }

                        // The total grows only for days whose value was displayed, so faulted days
                        // never count.
                        if (hasExtraHours)
                        {
                            totalEmployeeExtraHours += extraHoursTimeSpan;
                        }

                        // These override the hex defaults with the resume's own colours, or with
                        // the names "White" and "Black" when those are empty. Colours apply even
                        // on a faulted day that shows no value.
                        day.BackgroundColor = string.IsNullOrEmpty(workResume.BackColor) ? "White" : workResume.BackColor;
                        day.ForegroundColor = string.IsNullOrEmpty(workResume.TextColor) ? "Black" : workResume.TextColor;
                    }

                    // Every date gets a cell, so every row has the same number of Days entries.
                    model.Days.Add(day);
                    currentDate = currentDate.AddDays(1);
                }

                // Same rendering as the day cells, so a total of 2.03:07 becomes "51h07min".
                int totalEmployeeExtraHoursHours = totalEmployeeExtraHours.Hours + (totalEmployeeExtraHours.Days * 24);
                string totalEmployeeExtraHoursMinutes = totalEmployeeExtraHours.Minutes.ToString();

                if (totalEmployeeExtraHoursMinutes.Length < 2)
                {
                    totalEmployeeExtraHoursMinutes = "0" + totalEmployeeExtraHoursMinutes;
                }

                model.TotalExtraHours = totalEmployeeExtraHoursHours.ToString() + "h" + totalEmployeeExtraHoursMinutes + "min";

                // The row is added even when all its cells are empty, with a total of "0h00min".
                result.Add(model);
            }

            return result;
        }


        /// <summary>
        /// Builds a header with one label per weekday and one row per employee, holding that
        /// employee's effective hours per weekday plus totals for the period. Cells are keyed by
        /// DayOfWeek, not by date. When the range is longer than a week, a later date of the same
        /// weekday overwrites the earlier one in both header and rows, while the totals still cover
        /// the whole range.
        /// </summary>
        public WorkResumeByWeekViewModel GetWorkResumeWeekReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            var result = new WorkResumeByWeekViewModel()
            {
                WorkResumeByWeekHeader = new WorkResumeByWeekHeaderViewModel(),
                WorkResumeByWeekData = new List<WorkResumeByWeekDataViewModel>()
            };

            // With no employees the header object exists, but all its weekday labels stay unset.
            if (employeeReportList is null || employeeReportList.Count == 0)
            {
                return result;
            }

            var employeesId = employeeReportList.Select(x => x.IdEmployees).ToList();

            // This report reads plain work resume rows through GetWorkResumeListDto, not the
            // aggregate used by the other two builders.
            var workResumeListDto = pLogic.Database.GetWorkResumeListDto(employeesId, startDate, endDate);

            // Each label joins the weekday's resource text, the day number and Utils.GetMonthText
            // for the month, in that order and separated by spaces.
            for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
            {
                switch (currentDate.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        result.WorkResumeByWeekHeader.MondayValue =
                            String.Format("{0} {1} {2}", Resources.Monday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Tuesday:
                        result.WorkResumeByWeekHeader.TuesdayValue =
                            String.Format("{0} {1} {2}", Resources.Tuesday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Wednesday:
                        result.WorkResumeByWeekHeader.WednesdayValue =
                            String.Format("{0} {1} {2}", Resources.Wednesday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Thursday:
                        result.WorkResumeByWeekHeader.ThursdayValue =
                            String.Format("{0} {1} {2}", Resources.Thursday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Friday:
                        result.WorkResumeByWeekHeader.FridayValue =
                            String.Format("{0} {1} {2}", Resources.Friday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Saturday:
                        result.WorkResumeByWeekHeader.SaturdayValue =
                            String.Format("{0} {1} {2}", Resources.Saturday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Sunday:
                        result.WorkResumeByWeekHeader.SundayValue =
                            String.Format("{0} {1} {2}", Resources.Sunday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                }
            }

            foreach (var employee in employeeReportList)
            {
                // totalMinutes sums each resume's minimum work time and totalEfectiveMinutes its
                // effective work time; both are full TimeSpans.
                TimeSpan totalMinutes = new TimeSpan();
                TimeSpan totalEfectiveMinutes = new TimeSpan();

                var workResume = workResumeListDto.Where(x => x.IdEmployee == employee.IdEmployees).ToList();

                WorkResumeByWeekDataViewModel model = new WorkResumeByWeekDataViewModel()
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {

                    // Colours are fixed here; nothing in this report changes them.
                    string gridColumnEmployeeTextColor = "Black";
                    string gridColumnEmployeeBackColor = "White";
                    TimeSpan tsHours = new TimeSpan();

                    //get work resume
                    WorkResumeDto wr = workResume.FirstOrDefault(x => x.Date.Date == currentDate.Date);

                    // Dates without a resume show a zero span and add nothing to either total.
                    if (wr is not null)
                    {
                        tsHours = wr.EfectiveWorkHoursTimeSpan;
                        totalMinutes = totalMinutes.Add(wr.MinWorkHoursTimeSpan);
                        totalEfectiveMinutes = totalEfectiveMinutes.Add(wr.EfectiveWorkHoursTimeSpan);
                    }

                    // Column suffixes follow the cases, from Seg for Monday to Dom for Sunday.
                    switch (currentDate.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            model.GridColumnEmployeeWeekSeg = SharedUtils.TimeSpanToHourFormat(tsHours);
                            model.GridColumnEmployeeWeekSegTextColor = gridColumnEmployeeTextColor;
                            model.GridColumnEmployeeWeekSegBackColor = gridColumnEmployeeBackColor;
                            break;
                        case DayOfWeek.Tuesday:
                            model.GridColumnEmployeeWeekTer = SharedUtils.TimeSpanToHourFormat(tsHours);
                            model.GridColumnEmployeeWeekTerTextColor = gridColumnEmployeeTextColor;
                            model.GridColumnEmployeeWeekTerBackColor = gridColumnEmployeeBackColor;
                            break;
                        case DayOfWeek.Wednesday:
                            model.GridColumnEmployeeWeekQua = SharedUtils.TimeSpanToHourFormat(tsHours);
                            model.GridColumnEmployeeWeekQuaTextColor = gridColumnEmployeeTextColor;
                            model.GridColumnEmployeeWeekQuaBackColor = gridColumnEmployeeBackColor;
                            break;
                        case DayOfWeek.Thursday:
                            model.GridColumnEmployeeWeekQui = SharedUtils.TimeSpanToHourFormat(tsHours);
                            model.GridColumnEmployeeWeekQuiTextColor = gridColumnEmployeeTextColor;
                            model.GridColumnEmployeeWeekQuiBackColor = gridColumnEmployeeBackColor;
                            break;
                        case DayOfWeek.Friday:
                            model.GridColumnEmployeeWeekSex = SharedUtils.TimeSpanToHourFormat(tsHours);
                            model.GridColumnEmployeeWeekSexTextColor = gridColumnEmployeeTextColor;
                            model.GridColumnEmployeeWeekSexBackColor = gridColumnEmployeeBackColor;
                            break;
                        case DayOfWeek.Saturday:
                            model.GridColumnEmployeeWeekSab = SharedUtils.TimeSpanToHourFormat(tsHours);
                            model.GridColumnEmployeeWeekSabTextColor = gridColumnEmployeeTextColor;
                            model.GridColumnEmployeeWeekSabBackColor = gridColumnEmployeeBackColor;
                            break;
                        case DayOfWeek.Sunday:
                            model.GridColumnEmployeeWeekDom = SharedUtils.TimeSpanToHourFormat(tsHours);
                            model.GridColumnEmployeeWeekDomTextColor = gridColumnEmployeeTextColor;
                            model.GridColumnEmployeeWeekDomBackColor = gridColumnEmployeeBackColor;
                            break;
                    }
                }

                // Difference is effective minus minimum time, so it is negative when less was
                // worked than required. Observations carries the effective total and WeekWork the
                // minimum total, all formatted by SharedUtils.TimeSpanToHourFormat.
                TimeSpan tsDiff = totalEfectiveMinutes.Subtract(totalMinutes);
                model.Difference = SharedUtils.TimeSpanToHourFormat(tsDiff);
                model.Observations = SharedUtils.TimeSpanToHourFormat(totalEfectiveMinutes);
                model.WeekWork = SharedUtils.TimeSpanToHourFormat(totalMinutes);

                // Rows keep the order of employeeReportList.
                result.WorkResumeByWeekData.Add(model);
            }

            return result;
        }

        /// <summary>
        /// Puts a time string such as "08:30" on the calendar day of baseDate, giving that day at
        /// 08:30, after discarding baseDate's own time. Empty or unparsable input returns
        /// SharedUtils.GetMinimunDate() instead of throwing.
        /// </summary>
        internal static DateTime GetDateFromTime(string timeStr, DateTime baseDate)
        {
            if (string.IsNullOrEmpty(timeStr)) return SharedUtils.GetMinimunDate();
            if (System.TimeSpan.TryParse(timeStr, out System.TimeSpan ts))
                return baseDate.Date.Add(ts);
            return SharedUtils.GetMinimunDate();
        }

        /// <summary>
        /// Produces one summary row per input employee plus grand totals over all of them. It
        /// covers minimum, effective, extra and late hours from work resumes, vacation days,
        /// justified and unjustified absence time with per-reason counts, a count of resumes
        /// flagged NotTratedExceptions, and an absenteeism percentage.
        /// </summary>
        public MonthResumeReportViewModel GetMonthResumeWithExtraHoursReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            MonthResumeReportViewModel result = new MonthResumeReportViewModel()
            {
                StartDate = startDate,
                EndDate = endDate,
                Employees = new List<MonthResumeWithExtraHoursEmployeeViewModel>()
            };

            // Returns with StartDate and EndDate set but with no rows or totals.
            if (employeeReportList is null || employeeReportList.Count == 0)
            {
                return result;
            }

            var employeesId = employeeReportList.Select(x => x.IdEmployees).ToList();

            // Grand totals keep whole hours and leftover minutes in separate counters. Minutes are
            // carried into hours only after every employee has been added.
            double totalVacations = 0;
            int totalHours = 0;
            int totalMinutes = 0;

            int totalWorkingHours = 0;
            int totalWorkingMinutes = 0;

            int totalInjustifiedAbsenceHours = 0;
            int totalInjustifiedAbsenceMinutes = 0;

            int totalJustifiedAbsenceHours = 0;
            int totalJustifiedAbsenceMinutes = 0;

            int totalExtraWorkingHours = 0;
            int totalExtraWorkingMinutes = 0;

            int totalLateHours = 0;
            int totalLateMinutes = 0;
            
            // Vacations and absences are fetched for the same employee ids and range as the
            // resumes; the extra numeric and boolean arguments are passed as they stand.
            var workResumeListDto = pLogic.Database.GetWorkResumeAggregate(employeesId, startDate, endDate, false, false, false, false, false, false, true);

            var vacationsListDto = pLogic.Database.GetVacationListDto(employeesId, startDate, endDate, 1);
            var absencesListDto = pLogic.Database.GetAbsencesWithReasonListDto(employeesId, startDate, endDate, null, 0, 1, false);

            // When no employee has any resume, the result has no rows at all, even for employees
            // who have vacations or absences in the range.
            if (workResumeListDto is null || workResumeListDto.Count == 0)
            {
                return result;
            }

            foreach (var employee in employeeReportList)
            {
                var model = new MonthResumeWithExtraHoursEmployeeViewModel()
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty
                };

                TimeSpan employeeMinTimeSpan = new TimeSpan();
                TimeSpan employeeWorkingTimeSpan = new TimeSpan();
                TimeSpan employeeExtraTimeSpan = new TimeSpan();
                TimeSpan employeeLateTimeSpan = new TimeSpan();

                int daysWork = 0;
                // Collects " Reason (count);" pairs for this employee's absences.
                string justifyFaultsSTR = "";

                int employeeAnomalies = 0;

                // Parallel lists: titleCount[i] is the number of absences whose reason name is
                // titleList[i], in order of first appearance.
                List<string> titleList = new List<string>();
                List<int> titleCount = new List<int>();

                // These placeholders are all overwritten further down; DaysWork and Holidays are
                // overwritten before the absences are read.
                model.InjustifiedAbsences = "0h 0min";
                model.JustifiedAbsences = "0h 0min";
                model.Holidays = "0 dias";
                model.DaysWork = "0 dia(s)";
                var employeeVacations = vacationsListDto.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
                double numberDays = 0; //double because of the days in first vacation activity

                // A vacation that starts inside the range adds its full NumberDays, even if it
                // runs past endDate. One that began before startDate adds nothing.
                foreach (var vacation in employeeVacations)
                {
                    //no first version só consideramos as férias no mês selecionado e ao ano não inteiro
                    if (vacation.StartDate >= startDate && vacation.StartDate <= endDate)
                    {
                        numberDays += vacation.NumberDays;
                    }
                }

                // A value such as 2.5 is rendered with the current culture's decimal separator,
                // followed by the plural word.
                model.Holidays = numberDays.ToString() + GetStringDay(numberDays);
                totalVacations += numberDays;

                // Gets the list of work resumes for employee 
                var employeeWR = workResumeListDto.Where(x => x.Employee.IdEmployees == employee.IdEmployees).ToList();

                // An employee without resumes keeps zero spans and zero days worked, but still
                // gets a row.
                if (employeeWR != null && employeeWR.Count > 0)
                {
                    daysWork = 0;

                    foreach (var wr in employeeWR)
                    {
                        var workResume = wr.WorkResume;

                        if (workResume is not null)
                        {
                            // Each resume flagged NotTratedExceptions adds one to the count
                            // reported in Observations.
                            if (workResume.NotTratedExceptions)
                            {
                                employeeAnomalies++;
                            }
                            
                            DateTime date = workResume.Date.Date;
                            // Only Hour and Minute of these DateTime fields are read, so each
                            // daily value stays below 24h and seconds are ignored.
                            TimeSpan minHoursTS = System.TimeSpan.FromHours(workResume.MinWorkHours.Hour).Add(System.TimeSpan.FromMinutes(workResume.MinWorkHours.Minute));
                            TimeSpan workingHoursTS = System.TimeSpan.FromHours(workResume.EfectiveWorkHours.Hour).Add(System.TimeSpan.FromMinutes(workResume.EfectiveWorkHours.Minute));
                            TimeSpan lateHoursTS = System.TimeSpan.FromHours(workResume.LateTime.Hour).Add(System.TimeSpan.FromMinutes(workResume.LateTime.Minute));

                            TimeSpan extraHoursTS = TimeSpan.Zero;

                            // Here the extra time is taken from ExtraHoursToDisplay whether or not
                            // the day is approved; text that does not parse counts as zero.
                            if (!string.IsNullOrEmpty(workResume.ExtraHoursToDisplay) && System.TimeSpan.TryParse(workResume.ExtraHoursToDisplay, out System.TimeSpan ts))
                            {
                                extraHoursTS = ts;
                            }

                            //special rule for full week work time if user has got some week schedule

                            var schedule = wr.Schedule;
                            // With a week schedule, the day's minimum is replaced by an equal
                            // share of the weekly minimum across the days that have resumes in the
                            // same Monday-to-Sunday week.
                            if (schedule is not null && schedule.WeekSchedule)
                            {
                                //get work time for all the week
                                DateTime filterStartDate = date;
                                DateTime filterEndDate = date;


                                // Sets the range from that week's Monday 00:00 to its Sunday
                                // 23:59:59. For a Wednesday, the start is two days back and the
                                // end is five days ahead less one second.
                                switch (date.DayOfWeek)
                                {
                                    case DayOfWeek.Monday:
                                        filterStartDate = date;
                                        filterEndDate = date.AddDays(7).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Tuesday:
                                        filterStartDate = date.AddDays(-1);
                                        filterEndDate = date.AddDays(6).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Wednesday:
                                        filterStartDate = date.AddDays(-2);
                                        filterEndDate = date.AddDays(5).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Thursday:
                                        filterStartDate = date.AddDays(-3);
                                        filterEndDate = date.AddDays(4).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Friday:
                                        filterStartDate = date.AddDays(-4);
                                        filterEndDate = date.AddDays(3).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Saturday:
                                        filterStartDate = date.AddDays(-5);
                                        filterEndDate = date.AddDays(2).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Sunday:
                                        filterStartDate = date.AddDays(-6);
                                        filterEndDate = date.AddDays(1).AddSeconds(-1);
                                        break;
                                }

                                // Counts this employee's resumes dated within that week among the
                                // rows fetched for the report range. A week cut by startDate or
                                // endDate is therefore shared over fewer days.
                                int countMinHours = employeeWR.Where(x => x.WorkResume != null && x.WorkResume.Date >= filterStartDate && x.WorkResume.Date <= filterEndDate).Count();

                                int totalMinuteWeekWork = 0;

                                DateTime weekMinWorkHours = schedule.MinWeekWorkHours;

                                // MinWeekWorkHours holds a duration in a DateTime: every day past
                                // day 1 adds 1440 minutes, and then the time of day is added.
                                // Example: day 2 at 16:00 gives 1440 + 960 = 2400 minutes, which
                                // is 40 hours.
                                while (weekMinWorkHours.Day > 1)
                                {

                                    totalMinuteWeekWork += 1440;
                                    weekMinWorkHours = weekMinWorkHours.AddDays(-1);
                                }

                                totalMinuteWeekWork += (weekMinWorkHours.Hour * 60);
                                totalMinuteWeekWork += weekMinWorkHours.Minute;

                                // Integer division: 2400 minutes over 5 resumes gives 480 (8h),
                                // while over 7 it gives 342 and drops the remainder. A zero count
                                // yields zero minutes.
                                minHoursTS = System.TimeSpan.FromMinutes(countMinHours > 0 ? totalMinuteWeekWork / countMinHours : 0);
                            }

                            // Sums stay as TimeSpan, so no rounding happens until rendering.
                            employeeMinTimeSpan += minHoursTS;
                            employeeWorkingTimeSpan += workingHoursTS;
                            employeeExtraTimeSpan += extraHoursTS;
                            employeeLateTimeSpan += lateHoursTS;

                            //se working hours > 0 conta mais um dia
                            if (minHoursTS.TotalMinutes > 0)
                            {
                                // A day counts as worked when its minimum, after any week share,
                                // is above zero, whatever time was actually worked.
                                daysWork += 1;
                            }
                        }
                    }
                }

                //total em horas trabalho mínimo
                int totalmin = employeeMinTimeSpan.Hours + (employeeMinTimeSpan.Days * 24);
                
                //total em horas trabalho efetivo
                int totalefe = employeeWorkingTimeSpan.Hours + (employeeWorkingTimeSpan.Days * 24);
                
                //total em horas de horas suplementares
                int totalsup = employeeExtraTimeSpan.Hours + (employeeExtraTimeSpan.Days * 24);

                //total em horas de atrasos
                int totalatr = employeeLateTimeSpan.Hours + (employeeLateTimeSpan.Days * 24);
                
                // Hours already include whole days as Days * 24. Minutes are not padded, so 26
                // hours and 5 minutes renders as "26h 5min".
                model.DaysWork = daysWork.ToString() + " dia(s)";
                model.MinWorkHours = totalmin.ToString() + "h " + employeeMinTimeSpan.Minutes.ToString() + "min";
                model.TotalWorkHours = totalefe.ToString() + "h " + employeeWorkingTimeSpan.Minutes.ToString() + "min";
                model.TotalExtraHours = totalsup.ToString() + "h " + employeeExtraTimeSpan.Minutes.ToString() + "min";
                model.TotalLate = totalatr.ToString() + "h " + employeeLateTimeSpan.Minutes.ToString() + "min";

                TimeSpan injustifiedAbsence = new TimeSpan();
                TimeSpan justifiedAbsence = new TimeSpan();

                // Absences are filtered again by StartDate inside the range, so one that begins
                // before startDate is left out even if the query returned it.
                var employeeAbsences = absencesListDto.Where(x => x.Absence.IdEmployees == employee.IdEmployees
                                                             && x.Absence.StartDate >= startDate && x.Absence.StartDate <= endDate).ToList();

                if (employeeAbsences != null && employeeAbsences.Count > 0)
                {
                    foreach (var absence in employeeAbsences)
                    {
                        int hours = absence.Absence.Hours;
                        int minutes = absence.Absence.Minutes;
                           
                        // SharedUtils.IsSystemFault on the reason id decides the bucket: true adds
                        // to unjustified time, false to justified time.
                        if (SharedUtils.IsSystemFault(absence.Reason.IdReasons, false))
                        {
                            // new TimeSpan(hours, minutes, 0) normalises minute overflow, so 1
                            // hour and 90 minutes adds 2h30min.
                            injustifiedAbsence = injustifiedAbsence.Add(new TimeSpan(hours, minutes, 0));
                        }
                        else //é justificada
                        {
                            justifiedAbsence = justifiedAbsence.Add(new TimeSpan(hours, minutes, 0));
                        }


                        // A null reason name is grouped under the empty string.
                        string currentTitle = absence.Reason.Name ?? string.Empty;

                        if (titleList.Contains(currentTitle))
                        {
                            int index = titleList.IndexOf(currentTitle);
                            titleCount[index] = (titleCount[index] + 1);
                        }
                        else
                        {
                            titleList.Add(currentTitle);
                            titleCount.Add(1);
                        }
                    }
                }

                model.JustifiedAbsences = BuildTotalAbsenceTime(justifiedAbsence.Days, justifiedAbsence.Hours, justifiedAbsence.Minutes);
                model.InjustifiedAbsences = BuildTotalAbsenceTime(injustifiedAbsence.Days, injustifiedAbsence.Hours, injustifiedAbsence.Minutes);

                for (int n = 0; n < titleList.Count; n++)
                {
                    // Example: reason A twice and reason B once give " A (2); B (1);".
                    justifyFaultsSTR = justifyFaultsSTR + " " + titleList[n] + " (" + titleCount[n].ToString() + ");";
                }

                // Only each employee's leftover Minutes go into the minute counters, because the
                // hour figures already include days.
                totalHours += totalmin;
                totalMinutes += employeeMinTimeSpan.Minutes;

                totalWorkingHours += totalefe;
                totalWorkingMinutes += employeeWorkingTimeSpan.Minutes;

                totalJustifiedAbsenceHours += justifiedAbsence.Days * 24 + justifiedAbsence.Hours;
                totalJustifiedAbsenceMinutes += justifiedAbsence.Minutes;

                totalInjustifiedAbsenceHours += injustifiedAbsence.Days * 24 + injustifiedAbsence.Hours;
                totalInjustifiedAbsenceMinutes += injustifiedAbsence.Minutes;

                totalExtraWorkingHours += totalsup;
                totalExtraWorkingMinutes += employeeExtraTimeSpan.Minutes;

                totalLateHours += totalatr;
                totalLateMinutes += employeeLateTimeSpan.Minutes;

                model.JustifyString = justifyFaultsSTR;
                model.Observations = "";
                if (employeeAnomalies > 0)
                {
                    model.Observations = employeeAnomalies.ToString() + " " + Resources.Inconsistencies;
                }
                
                result.Employees.Add(model);
                // Count is the row's 1-based position, read after the Add.
                model.Count = result.Employees.Count.ToString();

            }


            // Carries minutes into hours: 10 hours and 75 minutes become 11h 15min. Each counter
            // below is carried the same way before it is rendered.
            while (totalMinutes >= 60)
            {
                totalMinutes = totalMinutes - 60;
                totalHours = totalHours + 1;
            }

            result.TotalMinWorkHours =  totalHours.ToString() + "h " + totalMinutes.ToString() + "min";

            while (totalWorkingMinutes >= 60)
            {
                totalWorkingMinutes = totalWorkingMinutes - 60;
                totalWorkingHours = totalWorkingHours + 1;
            }

            result.TotalWorkHours = totalWorkingHours + "h " + totalWorkingMinutes.ToString() + "min";

            while (totalInjustifiedAbsenceMinutes >= 60)
            {
                totalInjustifiedAbsenceMinutes = totalInjustifiedAbsenceMinutes - 60;
                totalInjustifiedAbsenceHours = totalInjustifiedAbsenceHours + 1;
            }

            result.TotalUnjustifiedAbsences =totalInjustifiedAbsenceHours.ToString() + "h " + totalInjustifiedAbsenceMinutes.ToString() + "min";

            while (totalJustifiedAbsenceMinutes >= 60)
            {
                totalJustifiedAbsenceMinutes = totalJustifiedAbsenceMinutes - 60;
                totalJustifiedAbsenceHours = totalJustifiedAbsenceHours + 1;
            }

            result.TotalJustifiedAbsences = totalJustifiedAbsenceHours.ToString() + "h " + totalJustifiedAbsenceMinutes.ToString() + "min";
            while (totalExtraWorkingMinutes >= 60)
            {
                totalExtraWorkingMinutes = totalExtraWorkingMinutes - 60;
                totalExtraWorkingHours = totalExtraWorkingHours + 1;
            } 
            result.TotalExtraHours = totalExtraWorkingHours.ToString() + "h " + totalExtraWorkingMinutes.ToString() + "min";

            while (totalLateMinutes >= 60)
            {
                totalLateMinutes = totalLateMinutes - 60;
                totalLateHours = totalLateHours + 1;
            }
           
            result.TotalLate = totalLateHours.ToString() + "h " + totalLateMinutes.ToString() + "min";

            result.TotalVacations = totalVacations;

            // Rebuilt from the carried counters; the constructor accepts hour counts above 23.
            TimeSpan total = new TimeSpan(totalHours, totalMinutes, 0);
            
            TimeSpan totaltrabalhado = new TimeSpan(totalWorkingHours, totalWorkingMinutes, 0);

            if (total.TotalMinutes > 0)
            {
                // Percentage of required time not worked, truncated: 150h worked of 160h required
                // gives 93.75, which casts to 93, so the result is 7. If more is worked than
                // required, the value goes negative.
                result.Absenteeism = 100 - (int)((totaltrabalhado.TotalMinutes / total.TotalMinutes) * 100);
            }
            else
            {
                // With no required time, the rate is set to zero instead of dividing by zero.
                result.Absenteeism = 0;
            }
            

            return result;
        }

        /// <summary>
        /// Exactly 1 gives the singular resource word; any other value, including 0 and 0.5, gives
        /// the plural. Both are lowercased and preceded by a space.
        /// </summary>
        private string GetStringDay(double nrDays)
        {
            if (nrDays == 1)
            {
                return " " + Resources.Day.ToLower();
            }

            return " " + Resources.Days.ToLower();
        }

        /// <summary>
        /// Folds days into hours: 1 day, 3 hours and 5 minutes give "27h 5min". Minutes are not
        /// padded.
        /// </summary>
        private string BuildTotalAbsenceTime(int days, int hours, int minutes)
        {
            StringBuilder result = new StringBuilder();

            if (days > 0)
            {
                hours += days * 24;
            }

            result.Append(hours);
            result.Append("h ");
            result.Append(minutes);
            result.Append("min");

            return result.ToString();
        }
    }
}
