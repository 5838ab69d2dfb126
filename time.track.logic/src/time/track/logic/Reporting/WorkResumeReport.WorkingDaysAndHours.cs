/*
 * Builds per-day rows for the work-resume report and two monthly grid reports, one counting days
 * and one summing hours for each employee. GetMovementLocation tags a movement time with a short
 * marker by matching its exact timestamp, and GetFunction looks up the career function that is
 * current at call time. AddDay assembles one day view model and files it into the main list plus
 * any flagged category lists, while AddEmployee keeps each employee listed once per list.
 * GetWorkingDaysReport and GetWorkingHoursReport share one shape: when the PortalUseDemo parameter
 * is set they return fixed demo data; otherwise one database query fetches all work-resume records
 * for the employees and period, and each employee gets one cell per calendar day plus three
 * totals. All of these read shared pLogic state: the database, parameters, core services and
 * auxiliary tables.
 */
namespace time.track.logic.Reporting;

using System;
using System.Collections.Generic;
using System.Linq;
using global::track.application.Dtos.Aggregates;
using global::track.application.ReportViewModel;
using global::track.domain.Entities;
using global::track.resources.Resources.Localization;
using static global::track.domain.AppIdentifiers;

public partial class WorkResumeReport : ReportBase
{
    /// <summary>
    /// Returns a marker for the movement whose Date equals movementDate exactly, ticks included, so
    /// a value rounded or truncated differently from the stored one finds nothing. Returns an empty
    /// string when the list is null or no movement matches; when several movements share the same
    /// time, the first one wins.
    /// </summary>
    public static string GetMovementLocation(List<MovementDto> listMovements, DateTime movementDate)
    {
        var movementLocation = "";
        if (listMovements != null)
        {
            MovementDto? mov = listMovements.FirstOrDefault(x => x.Date == movementDate);
            if (mov != null)
            {
                // Movements whose type differs from idDevices get "(T)". Only idDevices-type
                // movements are split further by their justification text.
                if (mov.MovimentType != idDevices)
                {
                    movementLocation = "(T)";
                }
                else
                {
                    // This is an exact, case-sensitive match against the fixed justification text,
                    // so any difference in spelling or spacing falls through to "(M)".
                    if (mov.Justification == "Marcação Automática")
                    {
                        movementLocation = "(A)";
                    }
                    else
                    {
                        movementLocation = "(M)";
                    }
                }
            }
        }
        return movementLocation;
    }

    /// <summary>
    /// Returns the name of the career function whose period contains the current clock time.
    /// Returns an empty string when getResume is false, when the employee has no career functions,
    /// or when no name is found. Makes one database call per invocation when getResume is true.
    /// </summary>
    private string GetFunction(Guid idEmployees, bool getResume)
    {
        var function = string.Empty;
        if (getResume)
        {
            List<EmployeeCareerFunctionDto> careerFunctions = pLogic.Database.GetEmployeeCareerFunctionListDto(new List<Guid> { idEmployees });
            // The property pattern also covers a null list, so a null result from the database
            // call is treated like an empty one.
            if (careerFunctions is { Count: > 0 })
            {
                foreach (var careerFunction in careerFunctions)
                {
                    // Both bounds are strict, so a function starting or ending exactly at the
                    // current instant does not match. The first matching record in list order
                    // wins, even if periods overlap. DateTime.Now is read twice, so the two
                    // comparisons may use slightly different instants.
                    if (DateTime.Now > careerFunction.StartDate && DateTime.Now < careerFunction.EndDate)
                    {
                        // A null anywhere along the chain (the auxiliary tables, their
                        // career-function list, or a missing id) yields an empty string. The loop
                        // still stops here, so later records are not tried.
                        function = pLogic.AuxiliarTables?.CareerFunctions?.FirstOrDefault(x => x.IdCareerFunction == careerFunction.IdCareerFunction)?.Name ?? string.Empty;
                        break;
                    }
                }
            }
        }
        return function;
    }

    /// <summary>
    /// Builds one day view model from the given values, copying most of them straight through, and
    /// always adds it to DayViewModel and the employee to SelectedEmployees. Each of the four flags
    /// also adds the day to a category list (absences, extra hours, delays, faults) and the
    /// employee to that category's employee list, so one day can appear in several lists.
    /// </summary>
    private void AddDay(WorkResumeReportViewModel workResumeReportView, EmployeeDto employee, string departmentName, string function, DateTime date, Guid idWorkResume,
        bool addToAbsence = false, bool AddToExtraHours = false, bool AddToDelay = false, bool AddToFault = false,
        string movEntry1 = "", string movExit1 = "", string movEntry2 = "", string movExit2 = "", string movEntry3 = "", string movExit3 = "",
        string movEntry4 = "", string movExit4 = "", string movEntry5 = "", string movExit5 = "",
        string expectedHours = "", string efectiveHoursOriginal = "", string extraHours = "", string late = "",
        string extraInfo = "", string absenceInfo = "", bool hasErrors = false,
        float hoursExpectedWork = 0, float hoursEfectiveWork = 0, float hoursLateTime = 0, float hoursExtra = 0,
        string textColor = "", string backColor = "", string scheduleInfo = "",
        string packageHoursMonthBefore = "", string packageHoursBalanceDay = "",
        string packageHoursBalanceMonth = "", string packageHoursBalanceMonthAccumulated = "",
        DateTime? m1 = null, DateTime? m2 = null, DateTime? m3 = null, DateTime? m4 = null, DateTime? m5 = null,
        DateTime? m6 = null, DateTime? m7 = null, DateTime? m8 = null, DateTime? m9 = null, DateTime? m10 = null,
        DateTime? startOfDay = null, DateTime? endOfDay = null, string nightWork = "",
        string extraHoursOriginalValue = "", string extraHoursManualValue = "",
        string packageHoursBalanceDayManual = "", Guid? idHoursPackageResume = null,
        string packageHoursBalanceDayOriginal = "", bool closed = false,
        string movementsDetails = "", bool exists = false, bool faults = false,
        string extraHoursDefault = "", string extraHoursFirstExtraHour = "", string extraHoursSecondExtraHour = "", string extraHoursThirdExtraHour = "",
        string extraHoursSaturdays = "", string extraHoursSundays = "", string extraHoursHolidays = "", string extraHoursDay = "",
        string extraHoursNight = "", string extraHoursNocturnal = "", string extraHoursUntilLimit = "", string extraHoursAfterLimit = "",
        string extraHoursOnDayOff = "", string extraHoursWorkOnHolidays = "", string extraHoursWorkOnSundays = "", string extraHoursWorkOnSaturdays = "",
        string extraHoursFirstExtraHourNight = "", string extraHoursSecondExtraHourNight = "", string extraHoursOnDayOffNight = "",
        string zones = "", bool efectiveWorkHoursManual = false, string efectiveWorkHoursManualValue = "", string efectiveHours = "",
        string fullEfectiveWorkHours = "", bool closedToEmployees = false, string observations = "", string diurnalWork = "",
        string hasVacations = "", string hasAbsences = "", string isDayOff = "")
    {
        // The date-derived texts (formatted date, weekday name, week number) come from extension
        // methods on date, so callers pass only the DateTime. Unset nullable inputs get defaults
        // here: M1 to M10 become SharedUtils.GetMinimunDate(), StartOfDay becomes midnight of
        // date, EndOfDay becomes SharedUtils.GetEndDay(date), and IdHoursPackageResume becomes
        // Guid.Empty. Readers of the view model therefore never see null for these.
        var newDay = new WorkResumeDayViewModel
        {
            IdWorkResume = idWorkResume,
            IdEmployee = employee.IdEmployees,
            Number = employee.Number,
            Name = employee.Name,
            RhEmployeeNumber = employee.RhEmployeeNumber,
            Department = departmentName,
            Date = date,
            DateStr = date.DateTimeToStringOnlyDate(),
            WeekDayName = date.GetWeekDayName(),
            WeekCalc = date.GetWeekCalc(),
            MovEntry1 = movEntry1,
            MovExit1 = movExit1,
            MovEntry2 = movEntry2,
            MovExit2 = movExit2,
            MovEntry3 = movEntry3,
            MovExit3 = movExit3,
            MovEntry4 = movEntry4,
            MovExit4 = movExit4,
            MovEntry5 = movEntry5,
            MovExit5 = movExit5,
            ExpectedHours = expectedHours,
            EfectiveHoursOriginal = efectiveHoursOriginal,
            ExtraHours = extraHours,
            Late = late,
            ExtraInfo = extraInfo,
            AbsenceInfo = absenceInfo,
            HasErrors = hasErrors,
            HoursExpectedWork = hoursExpectedWork,
            HoursEfectiveWork = hoursEfectiveWork,
            HoursLateTime = hoursLateTime,
            HoursExtra = hoursExtra,
            TextColor = textColor,
            BackColor = backColor,
            ScheduleInfo = scheduleInfo,
            PackageHoursMonthBefore = packageHoursMonthBefore,
            PackageHoursBalanceDay = packageHoursBalanceDay,
            PackageHoursBalanceMonth = packageHoursBalanceMonth,
            PackageHoursBalanceMonthAccumulated = packageHoursBalanceMonthAccumulated,
            M1 = m1 ?? SharedUtils.GetMinimunDate(),
            M2 = m2 ?? SharedUtils.GetMinimunDate(),
            M3 = m3 ?? SharedUtils.GetMinimunDate(),
            M4 = m4 ?? SharedUtils.GetMinimunDate(),
            M5 = m5 ?? SharedUtils.GetMinimunDate(),
            M6 = m6 ?? SharedUtils.GetMinimunDate(),
            M7 = m7 ?? SharedUtils.GetMinimunDate(),
            M8 = m8 ?? SharedUtils.GetMinimunDate(),
            M9 = m9 ?? SharedUtils.GetMinimunDate(),
            M10 = m10 ?? SharedUtils.GetMinimunDate(),
            StartOfDay = startOfDay ?? date.Date,
            EndOfDay = endOfDay ?? SharedUtils.GetEndDay(date),
            NightWork = nightWork,
            ExtraHoursOriginalValue = extraHoursOriginalValue,
            ExtraHoursManualValue = extraHoursManualValue,
            PackageHoursBalanceDayManual = packageHoursBalanceDayManual,
            IdHoursPackageResume = idHoursPackageResume ?? Guid.Empty,
            PackageHoursBalanceDayOriginal = packageHoursBalanceDayOriginal,
            Closed = closed,
            MovementsDetails = movementsDetails,
            Exists = exists,
            Faults = faults,
            ExtraHoursDefault = extraHoursDefault,
            ExtraHoursFirstExtraHour = extraHoursFirstExtraHour,
            ExtraHoursSecondExtraHour = extraHoursSecondExtraHour,
            ExtraHoursThirdExtraHour = extraHoursThirdExtraHour,
            ExtraHoursSaturdays = extraHoursSaturdays,
            ExtraHoursSundays = extraHoursSundays,
            ExtraHoursHolidays = extraHoursHolidays,
            ExtraHoursDay = extraHoursDay,
            ExtraHoursNight = extraHoursNight,
            ExtraHoursNocturnal = extraHoursNocturnal,
            ExtraHoursUntilLimit = extraHoursUntilLimit,
            ExtraHoursAfterLimit = extraHoursAfterLimit,
            ExtraHoursOnDayOff = extraHoursOnDayOff,
            ExtraHoursWorkOnHolidays = extraHoursWorkOnHolidays,
            ExtraHoursWorkOnSundays = extraHoursWorkOnSundays,
            ExtraHoursWorkOnSaturdays = extraHoursWorkOnSaturdays,
            ExtraHoursFirstExtraHourNight = extraHoursFirstExtraHourNight,
            ExtraHoursSecondExtraHourNight = extraHoursSecondExtraHourNight,
            ExtraHoursOnDayOffNight = extraHoursOnDayOffNight,
            Zones = zones,
            EfectiveWorkHoursManual = efectiveWorkHoursManual,
            EfectiveWorkHoursManualValue = efectiveWorkHoursManualValue,
            EfectiveHours = efectiveHours,
            FullEfectiveWorkHours = fullEfectiveWorkHours,
            ClosedToEmployees = closedToEmployees,
            Observations = observations,
            DiurnalWork = diurnalWork,
            HasVacations = hasVacations,
            HasAbsences = hasAbsences,
            IsDayOff = isDayOff
        };
        // The main list receives every day, whatever the flags, in call order. No check for
        // duplicate dates is made.
        workResumeReportView.DayViewModel.Add(newDay);
        // The employee row is registered with this call's department and function. If the employee
        // is already listed, these values are ignored (see AddEmployee).
        AddEmployee(workResumeReportView.SelectedEmployees, employee, departmentName, function);
        // The flags are independent: for example, addToAbsence and AddToDelay both true put the
        // day in both lists.
        if (addToAbsence)
        {
            workResumeReportView.DayAbsencesViewModel.Add(newDay);
            AddEmployee(workResumeReportView.SelectedEmployeesAbsences, employee, departmentName, function);
        }
        if (AddToExtraHours)
        {
            workResumeReportView.DayExtraHoursViewModel.Add(newDay);
            AddEmployee(workResumeReportView.SelectedEmployeesExtraHours, employee, departmentName, function);
        }
        if (AddToDelay)
        {
            workResumeReportView.DayDelaysViewModel.Add(newDay);
            AddEmployee(workResumeReportView.SelectedEmployeesDelays, employee, departmentName, function);
        }
        if (AddToFault)
        {
            workResumeReportView.DayFaultsViewModel.Add(newDay);
            AddEmployee(workResumeReportView.SelectedEmployeesFaults, employee, departmentName, function);
        }
    }

    /// <summary>
    /// Adds an employee row only if no row with the same IdEmployee exists. The first call for an
    /// employee therefore fixes its department and function in that list, and later calls with
    /// different values change nothing. The check scans the list linearly on every call.
    /// </summary>
    private void AddEmployee(List<WorkResumeEmployeeViewModel> selectedEmployees, EmployeeDto employee, string departmentName, string function)
    {
        if (!selectedEmployees.Any(x => x.IdEmployee == employee.IdEmployees))
        {
            selectedEmployees.Add(new WorkResumeEmployeeViewModel { IdEmployee = employee.IdEmployees, Number = employee.Number, Name = employee.Name, Department = departmentName, RhEmployeeNumber = employee.RhEmployeeNumber, Function = function });
        }
    }

    /// <summary>
    /// Returns one row per employee, with one cell per calendar day in the range and three day
    /// counts. A cell holds "W" when effective work time is positive, "E" when approved extra time
    /// is positive, "WE" when both are, and an empty string otherwise.
    /// </summary>
    public List<DaysHoursReportViewModel> GetWorkingDaysReport(
        List<EmployeeReportDto> employeeReportList,
        DateTime startDate,
        DateTime endDate)
    {
        // In demo mode the arguments are ignored and two fixed employee rows over a fixed 31-day
        // month are returned. Their totals are literal strings, not derived from the day cells.
        if (pLogic.Parameters.ParametersDto.PortalUseDemo)
        {
            var demoReport = new List<DaysHoursReportViewModel>();

            startDate = new DateTime(2025, 1, 1);
            endDate = new DateTime(2025, 1, 31);

            // Pedro Exemplo
            var firstEmployee = new DaysHoursReportViewModel
            {
                IdEmployee = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787"),
                Number = 1000,
                Name = "Pedro Exemplo",
                Department = "Departamento Desenvolvimento Software",
                RhEmployeeNumber = "1000",
                MinWorkHours = "22 dias",
                TotalWorkHours = "15 dias",
                TotalExtraHours = "3 dias"
            };

            // Days not named in the switch keep the empty value and the white/black colours.
            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                var day = new DaysHoursReportViewModelDaysViewModel
                {
                    Day = date.Day,
                    DayOfWeek = date.DayOfWeek,
                    Value = string.Empty,
                    BackgroundColor = "#FFFFFF",
                    ForegroundColor = "#000000"
                };

                switch (date.Day)
                {
                    case 2:
                    case 3:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 13:
                    case 14:
                    case 15:
                    case 17:
                    case 21:
                    case 23:
                    case 27:
                    case 28:
                        day.Value = "W";
                        break;
                    case 4:
                    case 19:
                        day.Value = "E";
                        break;
                    case 31:
                        day.Value = "WE";
                        break;
                }

                firstEmployee.Days.Add(day);
            }

            // Rui Exemplo
            var secondEmployee = new DaysHoursReportViewModel
            {
                IdEmployee = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050"),
                Number = 1001,
                Name = "Rui Exemplo",
                Department = "Departamento Desenvolvimento Software",
                RhEmployeeNumber = "1001",
                MinWorkHours = "22 dias",
                TotalWorkHours = "10 dias",
                TotalExtraHours = "0 dias"
            };

            // The second demo row uses only "W" values; every other day stays empty.
            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                var day = new DaysHoursReportViewModelDaysViewModel
                {
                    Day = date.Day,
                    DayOfWeek = date.DayOfWeek,
                    Value = string.Empty,
                    BackgroundColor = "#FFFFFF",
                    ForegroundColor = "#000000"
                };

                switch (date.Day)
                {
                    case 8:
                    case 9:
                    case 10:
                    case 16:
                    case 17:
                    case 22:
                    case 23:
                    case 27:
                    case 28:
                    case 30:
                        day.Value = "W";
                        break;
                }

                secondEmployee.Days.Add(day);
            }

            demoReport.Add(firstEmployee);
            demoReport.Add(secondEmployee);

            return demoReport;
        }

        // Normalising the start to midnight lets the loop step in whole days, and moving the end
        // with GetEndDay keeps the final day's midnight within the <= test. These normalised
        // values are also the range passed to the database query.
        startDate = startDate.Date;
        endDate = endDate.GetEndDay();

        var report = new List<DaysHoursReportViewModel>();

        // A null or empty list returns an empty report without querying the database.
        if (employeeReportList == null || employeeReportList.Count == 0)
        {
            return report;
        }

        var employeeIds = employeeReportList.Select(x => x.IdEmployees).ToList();
        // One query covers all employees. Each employee's records are then filtered in memory,
        // which scans the whole result once per employee.
        var allWorkResumeList = pLogic.Database.GetWorkResumeListDto(employeeIds, startDate, endDate);

        foreach (var employee in employeeReportList)
        {
            var workedDays = 0;
            var efectiveDays = 0;
            var extraHoursDays = 0;

            var wrList = allWorkResumeList.Where(x => x.IdEmployee == employee.IdEmployees).ToList();

            var row = new DaysHoursReportViewModel
            {
                IdEmployee = employee.IdEmployees,
                Number = employee.Number,
                Name = employee.Name,
                Department = employee.DepartmentName,
                RhEmployeeNumber = employee.RhEmployeeNumber
            };

            // Every day in the range yields a cell even when there is no record, so all rows have
            // the same number of cells, e.g. 31 for a 31-day range.
            for (var currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
            {
                var day = new DaysHoursReportViewModelDaysViewModel
                {
                    Day = currentDate.Day,
                    DayOfWeek = currentDate.DayOfWeek,
                    Value = string.Empty,
                    BackgroundColor = "#FFFFFF",
                    ForegroundColor = "#000000"
                };

                // Records are matched by calendar date. If an employee has more than one record
                // for a day, only the first in query order is used.
                var wr = wrList.FirstOrDefault(x => x.Date.Date == currentDate.Date);
                if (wr != null)
                {
                    // The count stored as MinWorkHours is the number of days whose expected work
                    // time is above zero, whether or not any work was done.
                    if (wr.MinWorkHoursTimeSpan.TotalMinutes > 0)
                    {
                        workedDays++;
                    }

                    if (wr.EfectiveWorkHoursTimeSpan.TotalMinutes > 0)
                    {
                        day.Value = "W";
                        efectiveDays++;
                    }

                    // Extra time counts only when it is approved and above zero; unapproved extra
                    // time leaves the cell without "E". Example: effective 0 with approved extra
                    // of 30 minutes gives "E" alone, while effective 8:00 with approved extra of
                    // 1:00 gives "WE".
                    if (wr.ExtraHoursAproved)
                    {
                        if (wr.ExtraHoursToDisplayTimeSpan.TotalMinutes > 0)
                        {
                            extraHoursDays++;
                            day.Value += "E";
                        }
                    }

                    // Days with a record use the record's colours, falling back to the names
                    // "White" and "Black" rather than the hex codes used for days without a
                    // record.
                    day.BackgroundColor = string.IsNullOrEmpty(wr.BackColor) ? "White" : wr.BackColor;
                    day.ForegroundColor = string.IsNullOrEmpty(wr.TextColor) ? "Black" : wr.TextColor;
                }

                row.Days.Add(day);
            }

            // Each total is rendered as the count followed by the localised word for days in lower
            // case, e.g. a count of 15 becomes "15 " plus that word.
            row.MinWorkHours = $"{workedDays} {Resx.Days.ToLower()}";
            row.TotalWorkHours = $"{efectiveDays} {Resx.Days.ToLower()}";
            row.TotalExtraHours = $"{extraHoursDays} {Resx.Days.ToLower()}";
            report.Add(row);
        }

        return report;
    }

    /// <summary>
    /// Same layout as GetWorkingDaysReport, but each cell holds the day's effective work time
    /// formatted by TimeSpanToHourFormat. The totals are summed durations of expected time,
    /// effective time and approved extra time.
    /// </summary>
    public List<DaysHoursReportViewModel> GetWorkingHoursReport(
        List<EmployeeReportDto> employeeReportList,
        DateTime startDate,
        DateTime endDate)
    {
        // Demo mode ignores the arguments and returns two fixed rows over a fixed month. Their
        // totals are literal strings, not sums of the cells.
        if (pLogic.Parameters.ParametersDto.PortalUseDemo)
        {
            var demoReport = new List<DaysHoursReportViewModel>();

            startDate = new DateTime(2025, 1, 1);
            endDate = new DateTime(2025, 1, 31);

            // Pedro Exemplo
            var firstEmployee = new DaysHoursReportViewModel
            {
                IdEmployee = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787"),
                Number = 1000,
                Name = "Pedro Exemplo",
                Department = "Departamento Desenvolvimento Software",
                RhEmployeeNumber = "1000",
                MinWorkHours = "176:00",
                TotalWorkHours = "120:00",
                TotalExtraHours = "18:00"
            };

            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                var day = new DaysHoursReportViewModelDaysViewModel
                {
                    Day = date.Day,
                    DayOfWeek = date.DayOfWeek,
                    Value = string.Empty,
                    BackgroundColor = "#FFFFFF",
                    ForegroundColor = "#000000"
                };

                switch (date.Day)
                {
                    case 2:
                    case 3:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 13:
                    case 14:
                    case 15:
                    case 17:
                    case 21:
                    case 23:
                    case 27:
                    case 28:
                        day.Value = "08:00";
                        break;
                    case 4:
                    case 19:
                        day.Value = "08:00";
                        break;
                    case 31:
                        day.Value = "02:00";
                        break;
                }

                firstEmployee.Days.Add(day);
            }

            // Rui Exemplo
            var secondEmployee = new DaysHoursReportViewModel
            {
                IdEmployee = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050"),
                Number = 1001,
                Name = "Rui Exemplo",
                Department = "Departamento Desenvolvimento Software",
                RhEmployeeNumber = "1001",
                MinWorkHours = "176:00",
                TotalWorkHours = "80:00",
                TotalExtraHours = "00:00"
            };

            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                var day = new DaysHoursReportViewModelDaysViewModel
                {
                    Day = date.Day,
                    DayOfWeek = date.DayOfWeek,
                    Value = string.Empty,
                    BackgroundColor = "#FFFFFF",
                    ForegroundColor = "#000000"
                };

                switch (date.Day)
                {
                    case 8:
                    case 9:
                    case 10:
                    case 16:
                    case 17:
                    case 22:
                    case 23:
                    case 27:
                    case 28:
                    case 30:
                        day.Value = "08:00";
                        break;
                }

                secondEmployee.Days.Add(day);
            }

            demoReport.Add(firstEmployee);
            demoReport.Add(secondEmployee);

            return demoReport;
        }

        startDate = startDate.Date;
        endDate = endDate.GetEndDay();

        var report = new List<DaysHoursReportViewModel>();

        // A null or empty list returns an empty report before any database or schedule lookup.
        if (employeeReportList == null || employeeReportList.Count == 0)
        {
            return report;
        }

        var employeeIds = employeeReportList.Select(x => x.IdEmployees).ToList();
        // A single query for all employees; the records are filtered per employee in memory below.
        var allWorkResumeList = pLogic.Database.GetWorkResumeListDto(employeeIds, startDate, endDate);

        // Dictionary para cache dos horários quando necessário
        Dictionary<DateTime, ScheduleDto>? scheduleDict = null;

        foreach (var employee in employeeReportList)
        {
            // The schedule cache belongs to one employee. Resetting it here keeps one employee's
            // schedules from being used for the next.
            scheduleDict = null;

            var totalMinWorkTime = TimeSpan.Zero;
            var totalEfectiveWorkTime = TimeSpan.Zero;
            var totalExtraHoursTime = TimeSpan.Zero;

            var wrList = allWorkResumeList.Where(x => x.IdEmployee == employee.IdEmployees).ToList();

            var row = new DaysHoursReportViewModel
            {
                IdEmployee = employee.IdEmployees,
                Number = employee.Number,
                Name = employee.Name,
                Department = employee.DepartmentName,
                RhEmployeeNumber = employee.RhEmployeeNumber
            };

            for (var currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
            {
                var day = new DaysHoursReportViewModelDaysViewModel
                {
                    Day = currentDate.Day,
                    DayOfWeek = currentDate.DayOfWeek,
                    Value = string.Empty,
                    BackgroundColor = "#FFFFFF",
                    ForegroundColor = "#000000"
                };

                var wr = wrList.FirstOrDefault(x => x.Date.Date == currentDate.Date);
                if (wr != null)
                {
                    // For an employee flagged Isento, with positive expected time, on a weekday
                    // that is neither a holiday nor a vacation day, the record's expected time is
                    // not used; the schedule's weekly minimum is added instead. Every other
                    // record, including Isento ones on weekends or holidays, adds its own expected
                    // time in the else branch.
                    if (wr.Isento && wr.MinWorkHoursTimeSpan.TotalMinutes > 0 && !wr.IsHoliday && currentDate.DayOfWeek != DayOfWeek.Saturday && currentDate.DayOfWeek != DayOfWeek.Sunday && !wr.IsOnVacancies)
                    {
                        // Fallback: construir scheduleDict só quando necessário
                        if (scheduleDict == null)
                        {
                            // Loaded at most once per employee, on the first qualifying day, and
                            // covers one day on either side of the report range. Employees with no
                            // qualifying day cause no schedule lookup.
                            scheduleDict = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate.AddDays(-1), endDate.AddDays(1).GetEndDay());
                        }

                        // Nothing is added to the expected total for the day if there is no
                        // schedule for the date, the employee has none, or it is not a week
                        // schedule. A week schedule's weekly minimum is added on each qualifying
                        // day, so five qualifying days add it five times.
                        if (scheduleDict.ContainsKey(currentDate.Date) && scheduleDict[currentDate.Date].EmployeeHasSchedule)
                        {
                            var schedule = scheduleDict[currentDate.Date];

                            if (schedule.WeekSchedule)
                            {
                                totalMinWorkTime = totalMinWorkTime.Add(schedule.MinWeekWorkHoursTimeSpan);
                            }
                        }
                    }
                    else
                    {
                        totalMinWorkTime = totalMinWorkTime.Add(wr.MinWorkHoursTimeSpan);
                    }

                    // The FullEffectiveHours parameter selects which effective-time field feeds
                    // both the cell and the total, so within one run the cells and the total
                    // always use the same field.
                    if (pLogic.Parameters.ParametersDto.FullEffectiveHours)
                    {
                        totalEfectiveWorkTime = totalEfectiveWorkTime.Add(wr.FullEfectiveWorkHoursTimeSpan);
                        day.Value = wr.FullEfectiveWorkHoursTimeSpan.TimeSpanToHourFormat();
                    }
                    else
                    {
                        var workHours = wr.EfectiveWorkHoursTimeSpan;
                        totalEfectiveWorkTime = totalEfectiveWorkTime.Add(workHours);
                        day.Value = workHours.TimeSpanToHourFormat();
                    }

                    // Example: approved extra of 1:30 adds 1:30 to the extra total, while
                    // unapproved or zero extra adds nothing. The cell text is unaffected either
                    // way.
                    if (wr.ExtraHoursAproved)
                    {
                        if (wr.ExtraHoursToDisplayTimeSpan.TotalMinutes > 0)
                        {
                            totalExtraHoursTime = totalExtraHoursTime.Add(wr.ExtraHoursToDisplayTimeSpan);
                        }
                    }

                    // As in GetWorkingDaysReport, empty record colours fall back to colour names
                    // rather than the hex codes used for days without a record.
                    day.BackgroundColor = string.IsNullOrEmpty(wr.BackColor) ? "White" : wr.BackColor;
                    day.ForegroundColor = string.IsNullOrEmpty(wr.TextColor) ? "Black" : wr.TextColor;
                }

                row.Days.Add(day);
            }

            // Totals go through the same TimeSpanToHourFormat helper as the cells. For example,
            // three days of 08:00 sum to a 24-hour TimeSpan before formatting.
            row.MinWorkHours = totalMinWorkTime.TimeSpanToHourFormat();
            row.TotalWorkHours = totalEfectiveWorkTime.TimeSpanToHourFormat();
            row.TotalExtraHours = totalExtraHoursTime.TimeSpanToHourFormat();
            report.Add(row);
        }

        return report;
    }
}
