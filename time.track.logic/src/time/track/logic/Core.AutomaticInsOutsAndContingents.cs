/*
 * Adds scheduled automatic movements and keeps employee contingent balances current, as part of
 * the Core partial class. CheckAutomaticInsOuts moves each stored automatic in/out schedule
 * forward one day at a time from its LastRun. For each day it adds entry, exit, break or single
 * movements through CheckAddMovementAutomaticInsOuts, can recalculate that day, and then saves the
 * new LastRun. CalcEmployeeContingent works out a balance for each employee contingent whose
 * period holds the calculation date, either from a fixed value or from work resume totals, and
 * then updates the matching value row or inserts a new one. DeleteEmployeeContingent and
 * RecalcEmployeeContingentValues change the used days or hours on value rows linked to a reason:
 * the first subtracts what one absence used, and the second recounts every absence of that reason.
 * Every method except the CalcVacationsResume overload catches exceptions and logs them, with the
 * client id as a prefix when running in the cloud.
 */
using Guid = System.Guid;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources;
using DataLayer;
using System.Linq;
using Newtonsoft.Json;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Each stored schedule is advanced day by day from the day after LastRun up to now or its
        /// EndDate, whichever comes first. LastRun is then saved, so the next call resumes where
        /// this one stopped. Any exception is logged and the method returns false. An exception also
        /// stops every employee after the one that failed.
        /// </summary>
        public bool CheckAutomaticInsOuts(Guid? idEmployees = null)
        {
            try
            {
                List<Guid> listEmployees = new List<Guid>();
                // When no employee is given, the list stays empty, and the query decides which
                // schedules an empty filter returns.
                if (idEmployees is not null) listEmployees.Add((Guid)idEmployees);
                List<EmployeeAutomaticInOutDto> l = _logic.Database.GetEmployeeAutomaticInOutListDtoToProcess(listEmployees);
                if (l != null)
                {
                    foreach (EmployeeAutomaticInOutDto emp in l)
                    {
                        // Each schedule row is logged as JSON before any of its fields are
                        // changed.
                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + JsonConvert.SerializeObject(emp));
                        // LastRun holds the last processed day, so the first candidate day is the
                        // next one, normalised by GetEndDay. The same normalisation of EndDate
                        // lets the later `<=` comparison include the whole final day.
                        emp.LastRun = (emp.LastRun.AddDays(1)).GetEndDay();
                        emp.EndDate = emp.EndDate.GetEndDay();
                        // If the schedule starts later than LastRun, this skips ahead so the first
                        // processed day is BeginDate. Example: LastRun 1 May end-of-day and
                        // BeginDate 5 May 00:00 stops at 5 May end-of-day. That day is
                        // BeginDate.
                        while (emp.LastRun < emp.BeginDate)
                        {
                            emp.LastRun = emp.LastRun.AddDays(1);
                        }
                        // A day is processed only once its end-of-day stamp has passed and while
                        // it is not after EndDate. Today is therefore never handled until
                        // tomorrow's call.
                        while (emp.LastRun < DateTime.Now && emp.LastRun <= emp.EndDate)
                        {
                            // Holidays and vacation days add nothing, but the loop still moves
                            // past them at the end of the iteration.
                            if (!VerifyHolidays(emp.LastRun, emp.IdEmployee.ToString()) && !IsEmployeeOnVacations(emp.IdEmployee.ToString(), emp.LastRun, out _))
                            {
                                string day = string.Empty;
                                var runToday = false;
                                // Maps the weekday to the codes 1 (Sunday) to 7 (Saturday) that
                                // DaysToRepeat is matched against. For example, a Wednesday gives
                                // "4", and the day runs only if DaysToRepeat contains "4".
                                switch (emp.LastRun.DayOfWeek.ToString())
                                {
                                    case "Sunday": day = "1"; break;
                                    case "Monday": day = "2"; break;
                                    case "Tuesday": day = "3"; break;
                                    case "Wednesday": day = "4"; break;
                                    case "Thursday": day = "5"; break;
                                    case "Friday": day = "6"; break;
                                    case "Saturday": day = "7"; break;
                                }
                                if (emp.DaysToRepeat.Contains(day)) runToday = true;
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "runToday: " + runToday);
                                if (runToday)
                                {
                                    // Without OnlyAddIfHaveMovements the day always qualifies.
                                    // With it, the day qualifies only if the employee already has
                                    // a movement between midnight and LastRun on that day.
                                    bool idMovsWithDevice = true;
                                    if (emp.OnlyAddIfHaveMovements)
                                    {
                                        idMovsWithDevice = false;
                                        List<MovementDto> movements = _logic.Database.GetMovementListDto(new List<Guid> { emp.IdEmployee }, emp.LastRun.Date, emp.LastRun);
                                        if (movements != null && movements.Count > 0)
                                        {
                                            foreach (MovementDto m in movements)
                                            {
                                                // A movement whose Device equals
                                                // AppIdentifiers.idDevices does not count, so a day
                                                // with only such movements adds nothing.
                                                if (m.Device != AppIdentifiers.idDevices)
                                                {
                                                    idMovsWithDevice = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (idMovsWithDevice)
                                    {
                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Run today");
                                        if (emp.AccordingToSchedule == 1)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "accordingToSchedule");
                                            // The schedule dictionary is read for this single day
                                            // and indexed by the day's date.
                                            Dictionary<DateTime, ScheduleDto> schedulesRes = GetSchedulesDictionary(emp.IdEmployee, emp.LastRun.Date, emp.LastRun);
                                            ScheduleDto schedule = schedulesRes[emp.LastRun.Date];
                                            // No movements are added when the schedule is missing,
                                            // when the employee has no schedule that day, or when
                                            // Isento is set.
                                            if (schedule != null && schedule.EmployeeHasSchedule && !schedule.Isento)
                                            {
                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "has schedule: ");
                                                if (emp.AddEntryExitMovements)
                                                {
                                                    // The entry and exit take their times from the
                                                    // schedule, with emp.RandomTime passed along for
                                                    // each call.
                                                    CheckAddMovementAutomaticInsOuts(emp.IdEmployee, schedule.EntryHourDate, emp.RandomTime, AppIdentifiers.idMovimentsTypeEntryWork, true, true);
                                                    CheckAddMovementAutomaticInsOuts(emp.IdEmployee, schedule.ExitHourDate, emp.RandomTime, AppIdentifiers.idMovimentsTypeExitWork, false, true);
                                                }
                                                if (emp.AddBreakMovements)
                                                {
                                                    // Only breaks whose ProccessTimeAndMovs is false get
                                                    // automatic movements.
                                                    foreach (BreakDto b in schedule.BreaksList)
                                                    {
                                                        if (b.ProccessTimeAndMovs == false)
                                                        {
                                                            DateTime entry = b.EntryHourDate;
                                                            DateTime exit = b.ExitHourDate;
                                                            // When the break lasts less than its window, a
                                                            // random start is picked so that the break still
                                                            // fits inside the window. Example: window
                                                            // 12:00–14:00 with a 60-minute duration gives
                                                            // Utils.RandomInt(0, 60). An offset of 25 then gives
                                                            // a break from 12:25 to 13:25.
                                                            if (b.TsDuration < b.TsInterval)
                                                            {
                                                                double randomTimeEntry = Utils.RandomInt(0, (int)(b.ExitHourDate - b.EntryHourDate - b.TsDuration).TotalMinutes);
                                                                entry = b.EntryHourDate.AddMinutes(randomTimeEntry);
                                                                exit = entry.Add(b.TsDuration);
                                                            }
                                                            // The exit for the break is added first and the
                                                            // return second, so each pair reads as out and then
                                                            // back in.
                                                            CheckAddMovementAutomaticInsOuts(emp.IdEmployee, entry, emp.RandomTime, AppIdentifiers.idMovimentsTypeExitForBreak, false, false);
                                                            CheckAddMovementAutomaticInsOuts(emp.IdEmployee, exit, emp.RandomTime, AppIdentifiers.idMovimentsTypeEntryAfterBreak, true, false);
                                                        }
                                                    }
                                                }
                                                // When AutomaticRecalcData is on, only this employee
                                                // and the span from midnight to LastRun of the
                                                // processed day are recalculated.
                                                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                                                {
                                                    string movRes = string.Empty;
                                                    RecalcData(null, movRes, emp.LastRun.Date, emp.LastRun, true, null, new List<Guid> { emp.IdEmployee });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "not accordingToSchedule");
                                            // Time is read as hours:minutes with optional seconds.
                                            // For example, "08:30" becomes 08:30:00 on the
                                            // processed date. With fewer than two parts nothing is
                                            // added. A part that is not a number makes
                                            // Convert.ToInt32 throw, which ends in the catch and
                                            // returns false.
                                            string[] t = emp.Time.Split(':');
                                            if (t.Length >= 2)
                                            {
                                                int h = Convert.ToInt32(t[0]);
                                                int m = Convert.ToInt32(t[1]);
                                                int s = t.Length > 2 ? Convert.ToInt32(t[2]) : 0;
                                                DateTime newDate = emp.LastRun.Date.Add(new TimeSpan(h, m, s));
                                                // SharedUtils.IsEntryMovement decides from the
                                                // configured movement type whether this counts as an
                                                // entry.
                                                CheckAddMovementAutomaticInsOuts(emp.IdEmployee, newDate, emp.RandomTime, emp.MovimentType, SharedUtils.IsEntryMovement(emp.MovimentType, false), false);
                                                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                                                {
                                                    RecalcData(null, string.Empty, emp.LastRun.Date, emp.LastRun, true, null, new List<Guid> { emp.IdEmployee });
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Moves on to the next day whether or not anything was added.
                            emp.LastRun = emp.LastRun.AddDays(1);
                        }
                        // Steps back to the last day that was actually examined. Example: if
                        // yesterday was processed and the loop stopped at today's end-of-day
                        // because that time has not yet passed, LastRun is saved as yesterday. The
                        // next call then starts at today.
                        emp.LastRun = emp.LastRun.AddDays(-1);
                        // Progress is saved per employee, so schedules finished before a later
                        // failure keep their new LastRun.
                        _logic.Database.UpdateEmployeeAutomaticInOutDto(emp);
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller only learns of a failure through the false return; details go to the
                // error log.
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") + "verifyAutomaticInsOuts error ", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Guid.Parse throws on text that is not a valid Guid. This overload has no catch of its
        /// own.
        /// </summary>
        public void CalcVacationsResume(string idEmployee, int year)
        {
            CalcVacationsResume(Guid.Parse(idEmployee), year);
        }

        public void CalcEmployeeContingent(EmployeeDto employee, List<EmployeeContingentDto> employeeContingents, DateTime dateCalc)
        {
            try
            {
                // When the caller passes no list, all of the employee's contingents are loaded.
                // The same list is used later by the 90-day check for calcValues 6.
                if (employeeContingents is null) employeeContingents = _logic.Database.GetEmployeeContingentListDto(new List<Guid> { employee.IdEmployees });
                foreach (EmployeeContingentDto ec in employeeContingents)
                {
                    DateTime startDate = ec.StartDate;
                    DateTime endDate = ec.EndDate;
                    int calcValues = ec.CalcValues;
                    float fixedValue = ec.FixedValue;
                    int period = ec.Period;
                    Guid idEmployeesContingent = ec.IdEmployeesContingent;
                    Guid idContingent = ec.IdContingent;
                    // Both bounds are strict, so a dateCalc equal to the contingent's StartDate or
                    // EndDate is skipped.
                    if (dateCalc > startDate && dateCalc < endDate)
                    {
                        bool addNew = true;
                        EmployeeContingentValueDto ecv = null;
                        DateTime start = new();
                        DateTime end = new();
                        // These are the stored value rows (balances per period) of this one
                        // employee contingent.
                        List<EmployeeContingentValueDto> ecValues = _logic.Database.GetEmployeeContingentListDto(idEmployeesContingent);
                        if (ecValues != null && ecValues.Count > 0)
                        {
                            foreach (EmployeeContingentValueDto ecValue in ecValues)
                            {
                                start = ecValue.StartDate;
                                end = ecValue.EndDate;
                                // For calcValues 6 a row matches only when its StartDate is
                                // exactly dateCalc. For all other types a row matches when
                                // dateCalc falls inside its range. The first match is reused and
                                // updated instead of a new row being inserted.
                                if (calcValues == 6)
                                {
                                    if (dateCalc == start)
                                    {
                                        ecv = ecValue;
                                        addNew = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (dateCalc >= start && dateCalc <= end)
                                    {
                                        ecv = ecValue;
                                        addNew = false;
                                        break;
                                    }
                                }
                            }
                        }
                        // calc ends up as a balance in hours for the summed types, or as the fixed
                        // value for types 1 and 6.
                        float calc = 0;
                        // For a new row, the period that holds dateCalc is found from the
                        // contingent's own dates, and its end becomes the new row's EndDate.
                        if (addNew)
                        {
                            DateTime startTest = startDate;
                            DateTime endTest = endDate;
                            int monthsToPass = -1;
                            // Period codes 1–5 map to 1, 2, 3, 6 and 12 months. Any other code
                            // leaves -1, which means no stepping.
                            switch (period)
                            {
                                case 1: monthsToPass = 1; break;
                                case 2: monthsToPass = 2; break;
                                case 3: monthsToPass = 3; break;
                                case 4: monthsToPass = 6; break;
                                case 5: monthsToPass = 12; break;
                                case 6: break;
                            }
                            // With period 7 the whole contingent range, from StartDate to EndDate,
                            // is used as the period.
                            if (period != 7)
                            {
                                // Steps forward by whole periods until the current period ends
                                // after dateCalc. Example: StartDate 1 Jan, 3 months, dateCalc 20
                                // May. The first period ends 31 Mar 23:59:59, before 20 May, so
                                // the start moves to 1 Apr. The next end, 30 Jun 23:59:59, is not
                                // before 20 May, so the loop stops. endTest then becomes 30 Jun
                                // 23:59:59, clipped to the contingent's EndDate first.
                                while (startTest.AddMonths(monthsToPass).AddSeconds(-1) < dateCalc && monthsToPass != -1)
                                    startTest = startTest.AddMonths(monthsToPass);
                                endTest = startTest.AddMonths(monthsToPass);
                                if (endTest > endDate) endTest = endDate;
                                endTest = endTest.AddSeconds(-1);

                                // Without a month step, the period becomes the calendar year of
                                // dateCalc.
                                if (monthsToPass == -1)
                                {
                                    startTest = new DateTime(dateCalc.Year, 1, 1);
                                    endTest = new DateTime(dateCalc.Year, 12, 31);
                                }
                            }
                            start = startTest;
                            end = endTest;
                        }
                        // Type 1 uses the configured fixed value directly.
                        if (calcValues == 1)
                        {
                            calc = fixedValue;
                        }
                        else if (calcValues == 2)
                        {
                            List<WorkResumeDto> wh = _logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, start, end);
                            if (wh != null)
                            {
                                foreach (WorkResumeDto work in wh)
                                {
                                    // DayOfWeek 0 is Sunday, so type 2 totals the extra minutes on
                                    // Sundays in the period. It then turns them into hours, for
                                    // example 90 minutes gives 1.5.
                                    if ((int)(work.Date.DayOfWeek) == 0)
                                    {
                                        calc += Convert.ToSingle(work.ExtraHoursTimeSpan.TotalMinutes);
                                    }
                                }
                            }
                            if (calc > 0)
                            {
                                calc /= 60;
                            }
                        }
                        else if (calcValues == 3)
                        {
                            List<WorkResumeDto> wh = _logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, start, end);
                            if (wh != null)
                            {
                                foreach (WorkResumeDto work in wh)
                                {
                                    // Type 3 totals extra minutes on Monday to Friday plus any day
                                    // flagged as holiday, then turns them into hours.
                                    if (work.Date.DayOfWeek == DayOfWeek.Monday ||
                                        work.Date.DayOfWeek == DayOfWeek.Tuesday ||
                                        work.Date.DayOfWeek == DayOfWeek.Wednesday ||
                                        work.Date.DayOfWeek == DayOfWeek.Thursday ||
                                        work.Date.DayOfWeek == DayOfWeek.Friday || work.IsHoliday)
                                    {
                                        calc += Convert.ToSingle(work.ExtraHoursTimeSpan.TotalMinutes);
                                    }
                                }
                            }
                            if (calc > 0)
                            {
                                calc /= 60;
                            }
                        }
                        else if (calcValues == 4)
                        {
                            List<WorkResumeDto> wh = _logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, start, end);
                            if (wh != null)
                            {
                                foreach (WorkResumeDto work in wh)
                                {
                                    // Type 4 totals extra minutes on every day of the period.
                                    calc += Convert.ToSingle(work.ExtraHoursTimeSpan.TotalMinutes);
                                }
                            }
                            if (calc > 0)
                            {
                                calc /= 60;
                            }
                        }
                        else if (calcValues == 5)
                        {
                            // Type 5 looks at the calendar month before the period start. For
                            // example, a start of 1 Apr reads 1 Mar 00:00 to 31 Mar 23:59:59.
                            DateTime previousMonth = start.AddMonths(-1);
                            previousMonth = new DateTime(previousMonth.Year, previousMonth.Month, 1);
                            List<WorkResumeDto> wh = _logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, previousMonth, previousMonth.AddMonths(1).AddSeconds(-1));
                            int needPerf = 0;
                            int perfFeitaAntes = 0;
                            if (wh != null)
                            {
                                foreach (WorkResumeDto work in wh)
                                {
                                    needPerf += (int)work.MinWorkHoursTimeSpan.TotalMinutes;
                                    perfFeitaAntes += (int)work.EfectiveWorkHoursTimeSpan.TotalMinutes;
                                    // Extra minutes that were not approved count as work done in
                                    // addition to effective work.
                                    if (!work.ExtraHoursAproved)
                                    {
                                        perfFeitaAntes += (int)work.ExtraHoursTimeSpan.TotalMinutes;
                                    }
                                }
                            }
                            // The surplus over required minutes is floored at 0 and capped at 420
                            // minutes, then turned into hours. Example: 9600 done minus 9000
                            // needed gives 600, which is capped to 420 and becomes 7.
                            calc = (perfFeitaAntes - needPerf);
                            if (calc < 0) calc = 0;
                            if (calc > 420) { calc = 420; }
                            if (calc > 0)
                            {
                                calc /= 60;
                            }
                        }
                        else if (calcValues == 6)
                        {
                            if (employee is not null)
                            {
                                bool fixedCostCenter = employee.FixedCostCenter;
                                List<Guid> listCostCenters = new List<Guid>();
                                // The cost centres come from the employee's fixed cost centre or,
                                // if it is not fixed, from every cost centre assigned to the
                                // employee.
                                if (fixedCostCenter)
                                {
                                    listCostCenters.Add((Guid)employee.IdCostCenter);
                                }
                                else
                                {
                                    List<EmployeeCostCenterDto> t = _logic.Database.GetEmployeeCostCenterListDto(new List<Guid> { employee.IdEmployees });
                                    if (t != null && t.Count > 0)
                                    {
                                        foreach (EmployeeCostCenterDto cc in t)
                                        {
                                            listCostCenters.Add(cc.IdCostCenter);
                                        }
                                    }
                                }
                                if (listCostCenters.Count > 0)
                                {
                                    // The window reaches back 90 days but not before the
                                    // contingent's StartDate. Example: dateCalc 10 Jun and
                                    // StartDate 1 Jan give 12 Mar.
                                    DateTime datePeriod = dateCalc.Date.AddDays(-90);
                                    if (datePeriod < startDate) datePeriod = startDate;
                                    // If any of the employee's contingents starts inside the
                                    // window, the whole method returns and the remaining
                                    // contingents are not processed. Because the current
                                    // contingent is in the list, this happens whenever dateCalc is
                                    // within 90 days of its StartDate.
                                    if (employeeContingents.Any(x => x.StartDate >= datePeriod && x.StartDate <= dateCalc))
                                    {
                                        return;
                                    }
                                    //check desvinculacao
                                    List<MovementAggregateDto> movementAggregates = _logic.Database.GetMovementAggregateListDto(new List<Guid> { employee.IdEmployees }, datePeriod, dateCalc.GetEndDay());
                                    // The fixed value is granted only when there are movements in
                                    // the window, none of them come from a device assigned to one
                                    // of the employee's cost centres, and the first returned
                                    // aggregate is dated before the day after the window start.
                                    if (movementAggregates != null && movementAggregates.Count > 0 && movementAggregates.Where(m => listCostCenters.Contains(m.Device.IdCostCenterAffectation)).ToList().Count == 0 && movementAggregates[0].Movement.Date < datePeriod.AddDays(1))
                                    {
                                        calc = fixedValue;
                                        if (addNew == false)
                                        {
                                            ecv.BalanceDays = calc;
                                            ecv.BalanceHours = calc;
                                            _logic.Database.UpdateEmployeeContingentValueDto(ecv);
                                        }
                                        else
                                        {
                                            ecv = new()
                                            {
                                                IdContingent = idContingent,
                                                IdEmployees = employee.IdEmployees,
                                                IdEmployeesContingent = idEmployeesContingent,
                                                StartDate = dateCalc,
                                                EndDate = end,
                                                BalanceDays = calc,
                                                BalanceHours = calc
                                            };
                                            _logic.Database.AddEmployeeContingentValueDto(ecv);
                                        }
                                    }
                                }
                            }
                            // An existing row for this date is deleted when no value was granted,
                            // including when fixedValue itself is 0.
                            if (calc == 0 && addNew == false)
                            {
                                _logic.Database.DeleteEmployeeContingentValueDto(ecv.IdEmployeesContingentValues);
                            }
                        }
                        // Type 6 has already saved or deleted above, so only the other types are
                        // written here.
                        if (calcValues != 6)
                        {
                            if (addNew == false)
                            {
                                // An existing row keeps its dates, and only its balances are
                                // overwritten. BalanceDays and BalanceHours both receive the same
                                // number.
                                ecv.BalanceDays = calc;
                                ecv.BalanceHours = calc;
                                _logic.Database.UpdateEmployeeContingentValueDto(ecv);
                            }
                            else
                            {
                                // A new row starts at dateCalc itself rather than at the period
                                // start, and it ends at the computed period end.
                                ecv = new()
                                {
                                    IdContingent = idContingent,
                                    IdEmployees = employee.IdEmployees,
                                    IdEmployeesContingent = idEmployeesContingent,
                                    StartDate = dateCalc,
                                    EndDate = end,
                                    BalanceDays = calc,
                                    BalanceHours = calc
                                };
                                _logic.Database.AddEmployeeContingentValueDto(ecv);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : ""), ex);
            }
        }

        public void DeleteEmployeeContingent(string idReasons, string idEmployee, DateTime startDate, DateTime endDate, bool diasSeguidos)
        {
            try
            {
                // Only reasons with NeedContingent == 1 touch contingent values. A reason that is
                // not found does nothing.
                ReasonDto r = _logic.AuxiliarTables.Reasons.Where(x => x.IdReasons == Guid.Parse(idReasons)).FirstOrDefault();
                if (r != null && r.NeedContingent == 1)
                {
                    // Value rows are fetched once for the start date, then filtered per contingent
                    // linked to the reason.
                    DataTable contingents = _logic.DbMethods.getEmployeeContingentValuesByDate(idEmployee, startDate);
                    foreach (DataRow dr in _logic.DbMethods.getReasonsContingent(idReasons).Rows)
                    {
                        DataRow[] filteredContingents = contingents.Select($"idContingent = '{dr["idContingent"]}' ");
                        if (filteredContingents.Length != 0)
                        {
                            foreach (DataRow dataRow in filteredContingents)
                            {
                                // For day-based contingents, exactly one day is given back,
                                // whatever the length of the absence.
                                if (dataRow["daysOrHours"].ToString() == "1")
                                {
                                    _logic.DbMethods.updateEmployeeContingentValues(dataRow["idEmployeesContingentValues"].ToString(),
                                                SharedUtils.GetDouble(dataRow["usedDays"], 0) - 1);
                                }
                                else
                                {
                                    double usedHours = 0;
                                    DateTime refDate = startDate;
                                    // For hour-based contingents, each day from startDate to
                                    // endDate is checked, and only days with a schedule count,
                                    // unless diasSeguidos is set.
                                    while (refDate <= endDate)
                                    {
                                        Schedules s = new(_logic, idEmployee, refDate);
                                        if (s.SchedulesDto.EmployeeHasSchedule || diasSeguidos)
                                        {
                                            // Holidays are skipped unless the days are consecutive
                                            // (diasSeguidos), in which case every calendar day
                                            // counts.
                                            if (VerifyHolidays(refDate, idEmployee) && diasSeguidos == false)
                                            {
                                                refDate = refDate.AddDays(1);
                                                continue;
                                            }
                                            DateTime dayInit = startDate;
                                            DateTime dayFinal = endDate;

                                            TimeSpan timeSpan = new TimeSpan(0, 0, 0);
                                            if (diasSeguidos == false)
                                            {
                                                // The absence time for the day is worked out from
                                                // the day's schedule, with the whole absence range
                                                // passed as the bounds.
                                                timeSpan = CalculateAbsenceTime(s.SchedulesDto, refDate, dayInit, dayFinal, TimeSpan.FromSeconds(0));
                                            }
                                            else
                                            {
                                                // Consecutive-day absences count a flat 7 hours per
                                                // day. For example, three days give back 21 hours.
                                                timeSpan = new TimeSpan(7, 0, 0);

                                            }
                                            //if a full day or more keep only the remainder
                                            if (timeSpan.Days >= 1)
                                                timeSpan = timeSpan.Subtract(new TimeSpan(timeSpan.Days, 0, 0, 0));
                                            usedHours += timeSpan.TotalHours;
                                        }
                                        refDate = refDate.AddDays(1);
                                    }
                                    // The summed hours are subtracted from the row's stored
                                    // usedHours.
                                    _logic.DbMethods.updateEmployeeContingentValues(dataRow["idEmployeesContingentValues"].ToString(),
                                                   (SharedUtils.GetDouble(dataRow["usedHours"], 0) - usedHours));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : ""), ex);
            }
        }

        public void RecalcEmployeeContingentValues(Guid idEmployees, DateTime date, Guid idReasons)
        {
            try
            {
                // Unlike DeleteEmployeeContingent, this recounts the used amount from all stored
                // absences instead of adjusting it step by step.
                DataTable contingents = _logic.DbMethods.getEmployeeContingentValuesByDate(idEmployees.ToString(), date);
                foreach (DataRow dr in _logic.DbMethods.getReasonsContingent(idReasons.ToString()).Rows)
                {
                    DataRow[] filteredContingents = contingents.Select($"idContingent = '{dr["idContingent"]}' ");
                    if (filteredContingents.Length != 0)
                    {
                        foreach (DataRow dataRow in filteredContingents)
                        {
                            DateTime startDate = Convert.ToDateTime(dataRow["startDate"]);
                            DateTime endDate = Convert.ToDateTime(dataRow["endDate"]);

                            // Strict bounds mean a date equal to the row's start or end leaves the
                            // row unchanged.
                            if (date > startDate && date < endDate)
                            {
                                double usedValue = 0;
                                bool daysOrHours = false;
                                if (dataRow["daysOrHours"].ToString() == "1")
                                {
                                    daysOrHours = true;
                                }
                                // Absences for this reason are read over the value row's own
                                // period, not just the given date.
                                DataTable ausencias = _logic.DbMethods.GetEmployeeDatePeriodAbsencesByReason(idEmployees.ToString(), startDate, endDate, idReasons.ToString());
                                if (ausencias != null && ausencias.Rows.Count > 0)
                                {
                                    foreach (DataRow absence in ausencias.Rows)
                                    {
                                        if (daysOrHours == true)
                                        {
                                            // Day-based rows count one per absence row.
                                            usedValue += 1;
                                        }
                                        else
                                        {
                                            int hours = Convert.ToInt32(absence["hours"]);
                                            int minutes = Convert.ToInt32(absence["minutes"]);
                                            // Hour-based rows add hours plus minutes as a
                                            // fraction. Example: 2h30 and 1h45 give 2 + 0.5 + 1 +
                                            // 0.75 = 4.25.
                                            usedValue += hours;
                                            usedValue += (double)minutes / 60;
                                        }
                                    }
                                }
                                // Rounding keeps two decimals, so 20 minutes, which is 0.333…, is
                                // stored as 0.33. The recounted total replaces the stored value.
                                usedValue = Math.Round(usedValue, 2);
                                _logic.DbMethods.updateEmployeeContingentValues(dataRow["idEmployeesContingentValues"].ToString(), usedValue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : ""), ex);
            }
        }
    }
}
