using DataLayer;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace time.track.logic.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        /// <summary>
        /// Obter resumo do trabalho por funcionários
        /// </summary>
        public WorkResumeReportViewModel GetWorkResumeReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate, bool showColor = true, bool showAbsenceDetails = false, bool showAbsenceCode = false, bool showAbsenceOnlyName = false, bool showMovementsDetails = false, bool showMovementsDetailsInObservations = false, bool randomId = false, bool getParamExtraHours = false, bool showMovementsOrigin = false, bool showZones = false, bool includeLateOnFault = false, bool paramExtraHoursFormatHHmm = false, bool extraHoursSaturdaySundayHolidayHasDayOff = false, bool getResume = false)
        {
            // The period always runs from midnight of the first day to the end of the last day, so
            // callers can pass any time of day.
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            WorkResumeReportViewModel workResumeReportViewModel = new WorkResumeReportViewModel();
            workResumeReportViewModel.DayAbsencesViewModel = new List<WorkResumeDayViewModel>();
            workResumeReportViewModel.DayDelaysViewModel = new List<WorkResumeDayViewModel>();
            workResumeReportViewModel.DayExtraHoursViewModel = new List<WorkResumeDayViewModel>();
            workResumeReportViewModel.DayFaultsViewModel = new List<WorkResumeDayViewModel>();
            workResumeReportViewModel.DayViewModel = new List<WorkResumeDayViewModel>();
            workResumeReportViewModel.SelectedEmployees = new List<WorkResumeEmployeeViewModel>();
            workResumeReportViewModel.SelectedEmployeesAbsences = new List<WorkResumeEmployeeViewModel>();
            workResumeReportViewModel.SelectedEmployeesDelays = new List<WorkResumeEmployeeViewModel>();
            workResumeReportViewModel.SelectedEmployeesExtraHours = new List<WorkResumeEmployeeViewModel>();
            workResumeReportViewModel.SelectedEmployeesFaults = new List<WorkResumeEmployeeViewModel>();
            workResumeReportViewModel.Totals = new List<WorkResumeTotalViewModel>();
            // With no employees, the caller still gets every list initialised and empty, never
            // null.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return workResumeReportViewModel;
            }
            // The schedule lookup starts ten days before the period and ends a day after it, so
            // the dictionary covers more than the reported days.
            DateTime date = startDate.Date.AddDays(-10.0);
            DateTime endDay = endDate.Date.AddDays(1.0).GetEndDay();
            // All per-day aggregates for every selected employee are loaded in one query and then
            // split per employee in memory.
            List<WorkResumeAggregateDto> allResume = pLogic.Database.GetWorkResumeAggregate(idEmployeeList, startDate, endDate, false, false, false, false, false, false, true);
            // Extra-hour records are only loaded when a caller asks for the per-type columns or
            // the totals; otherwise the empty list makes both sections do nothing.
            List<ExtraHourDto> allExtraHours = ((!getParamExtraHours && !getResume) ? new List<ExtraHourDto>() : pLogic.Database.GetExtraHoursListDto(idEmployeeList, startDate, endDate));
            List<HourPackageDto> allHoursPackage = pLogic.Database.GetHourPackageListDto(idEmployeeList);
            // Hour-bank day totals are read from the first day of the start month, not from the
            // start date, so the running balance below includes days of that month before the
            // period.
            List<HourPackageResumeDto> allHoursPackageResume = pLogic.Database.GetHourPackageResumeListDto(idEmployeeList, new DateTime(startDate.Year, startDate.Month, 1), endDate);
            foreach (Guid idEmployee in idEmployeeList)
            {
                List<WorkResumeAggregateDto> resume = allResume.Where((WorkResumeAggregateDto x) => x.WorkResume.IdEmployee == idEmployee).ToList();
                List<ExtraHourDto> extraHours = allExtraHours.Where((ExtraHourDto x) => x.IdEmployee == idEmployee).ToList();
                EmployeeDto employeeDto = pLogic.AuxiliarTables.Employees.FirstOrDefault((EmployeeDto x) => x.IdEmployee == idEmployee);
                // Employees without a known employee record or without any aggregate in the period
                // are left out of every list, including the totals.
                if (employeeDto == null || resume == null || resume.Count <= 0)
                {
                    continue;
                }
                // Absences, movements, vacations and department come from the first aggregate
                // only, so they are treated as the same for every day of this employee.
                WorkResumeAggregateDto workResumeAggregateDto = resume.FirstOrDefault();
                List<AbsenceWithReasonDto> allAbsences = workResumeAggregateDto.Absences;
                List<MovementDto> allMovements = workResumeAggregateDto.Moviments;
                List<VacationDto> allVacations = workResumeAggregateDto.Vacations;
                DepartmentDto departmentDto = workResumeAggregateDto.Department;
                string function = GetFunction(idEmployee, getResume);
                AddEmployee(workResumeReportViewModel.SelectedEmployees, employeeDto, departmentDto.Name, function);
                EmployeeParameterSettings employeeParameterSettings = pLogic.Core.GetEmployeeParametersDto(employeeDto);
                // The schedule dictionary is only filled when expected hours are shown on all
                // days; otherwise it stays empty and days without a record get no schedule.
                Dictionary<DateTime, ScheduleDto> dictionaryScheduleDay = ((!pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays) ? new Dictionary<DateTime, ScheduleDto>() : pLogic.Core.GetSchedulesDictionary(idEmployee, date, endDay));
                // Running totals for the totals row: expected, worked and extra hours, in that
                // order.
                TimeSpan currentTotal = default(TimeSpan);
                TimeSpan currentTotal2 = default(TimeSpan);
                TimeSpan currentTotal3 = default(TimeSpan);
                for (DateTime currentDate = startDate.Date; currentDate <= endDate.Date; currentDate = currentDate.AddDays(1.0))
                {
                    // A day with a stored aggregate takes the full branch below; a day without one
                    // can only produce a placeholder row further down.
                    WorkResumeAggregateDto workResumeAggregateDto2 = resume.FirstOrDefault((WorkResumeAggregateDto x) => x.WorkResume.Date.Date == currentDate);
                    if (workResumeAggregateDto2 != null)
                    {
                        var currentResume = workResumeAggregateDto2.HoursPackageResume;
                        ScheduleDto schedule = workResumeAggregateDto2.Schedule;
                        WorkResumeDto workResume = workResumeAggregateDto2.WorkResume;
                        WorkInformationDto workInformation = workResumeAggregateDto2.WorkInformation;
                        List<WorkResumeExtraHourDto> list = workResumeAggregateDto2.WorkResumeExtraHours.Where((WorkResumeExtraHourDto x) => x.Date != null && x.Date.Value.Date == currentDate.Date).ToList();
                        List<MovementDto> currentMovements = allMovements.Where((MovementDto x) => x.Date.Date == currentDate.Date).ToList();
                        string movText = string.Empty;
                        // Justifications are only gathered when they are shown in the details or
                        // in the observations, and automatic or mobile source labels are removed
                        // so only text typed by a person remains.
                        if ((showMovementsDetails || showMovementsDetailsInObservations) && currentMovements != null && currentMovements.Count > 0)
                        {
                            foreach (MovementDto item in currentMovements)
                            {
                                string value = item.Justification.Replace("Marcação Mobile", string.Empty).Replace("Mobile (Offline)", string.Empty).Replace("Mobile", string.Empty)
                                    .Replace("Saída automática de horário", string.Empty)
                                    .Replace("Marcação Automática", string.Empty)
                                    .Replace("Portal, Página de marcação", string.Empty)
                                    .Trim();
                                // Justifications that were only a source label become empty after
                                // the removals and are skipped, so they add no stray "; ".
                                if (!string.IsNullOrEmpty(value))
                                {
                                    movText = movText + value + "; ";
                                }
                            }
                        }
                        Guid hprId = Guid.Empty;
                        string strIn1 = string.Empty;
                        string strOut1 = string.Empty;
                        string strIn2 = string.Empty;
                        string strOut2 = string.Empty;
                        string strIn3 = string.Empty;
                        string strOut3 = string.Empty;
                        string strIn4 = string.Empty;
                        string strOut4 = string.Empty;
                        string strIn5 = string.Empty;
                        string strOut5 = string.Empty;
                        // Punches that are not set keep this fixed placeholder date, and their
                        // text stays empty.
                        DateTime MIn1 = new DateTime(2000, 1, 1);
                        DateTime MIn2 = new DateTime(2000, 1, 1);
                        DateTime MIn3 = new DateTime(2000, 1, 1);
                        DateTime MIn4 = new DateTime(2000, 1, 1);
                        DateTime MIn5 = new DateTime(2000, 1, 1);
                        DateTime MOut1 = new DateTime(2000, 1, 1);
                        DateTime MOut2 = new DateTime(2000, 1, 1);
                        DateTime MOut3 = new DateTime(2000, 1, 1);
                        DateTime MOut4 = new DateTime(2000, 1, 1);
                        DateTime MOut5 = new DateTime(2000, 1, 1);
                        // Punch values with a year up to 2007 count as not set. The ten punches
                        // pair up as five in/out pairs: M1 and M2, M3 and M4, and so on.
                        if (workResume.M1.Year > 2007)
                        {
                            MIn1 = workResume.M1;
                            strIn1 = workResume.M1.DateTimeToStringOnlyHourAbbreviated();
                            // A star marks a punch that falls on a later calendar day than the day
                            // it belongs to, such as an exit after midnight.
                            if (MIn1.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strIn1 += "*";
                            }
                            // The location of the matching movement is only appended when the
                            // movement origin is requested.
                            if (showMovementsOrigin)
                            {
                                strIn1 += GetMovementLocation(currentMovements, MIn1);
                            }
                        }
                        if (workResume.M2.Year > 2007)
                        {
                            MOut1 = workResume.M2;
                            strOut1 = workResume.M2.DateTimeToStringOnlyHourAbbreviated();
                            if (MOut1.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strOut1 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strOut1 += GetMovementLocation(currentMovements, MOut1);
                            }
                        }
                        if (workResume.M3.Year > 2007)
                        {
                            MIn2 = workResume.M3;
                            strIn2 = workResume.M3.DateTimeToStringOnlyHourAbbreviated();
                            if (MIn2.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strIn2 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strIn2 += GetMovementLocation(currentMovements, MIn2);
                            }
                        }
                        if (workResume.M4.Year > 2007)
                        {
                            MOut2 = workResume.M4;
                            strOut2 = workResume.M4.DateTimeToStringOnlyHourAbbreviated();
                            if (MOut2.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strOut2 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strOut2 += GetMovementLocation(currentMovements, MOut2);
                            }
                        }
                        if (workResume.M5.Year > 2007)
                        {
                            MIn3 = workResume.M5;
                            strIn3 = workResume.M5.DateTimeToStringOnlyHourAbbreviated();
                            if (MIn3.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strIn3 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strIn3 += GetMovementLocation(currentMovements, MIn3);
                            }
                        }
                        if (workResume.M6.Year > 2007)
                        {
                            MOut3 = workResume.M6;
                            strOut3 = workResume.M6.DateTimeToStringOnlyHourAbbreviated();
                            if (MOut3.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strOut3 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strOut3 += GetMovementLocation(currentMovements, MOut3);
                            }
                        }
                        if (workResume.M7.Year > 2007)
                        {
                            MIn4 = workResume.M7;
                            strIn4 = workResume.M7.DateTimeToStringOnlyHourAbbreviated();
                            if (MIn4.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strIn4 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strIn4 += GetMovementLocation(currentMovements, MIn4);
                            }
                        }
                        if (workResume.M8.Year > 2007)
                        {
                            MOut4 = workResume.M8;
                            strOut4 = workResume.M8.DateTimeToStringOnlyHourAbbreviated();
                            if (MOut4.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strOut4 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strOut4 += GetMovementLocation(currentMovements, MOut4);
                            }
                        }
                        if (workResume.M9.Year > 2007)
                        {
                            MIn5 = workResume.M9;
                            strIn5 = workResume.M9.DateTimeToStringOnlyHourAbbreviated();
                            if (MIn5.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strIn5 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strIn5 += GetMovementLocation(currentMovements, MIn5);
                            }
                        }
                        if (workResume.M10.Year > 2007)
                        {
                            MOut5 = workResume.M10;
                            strOut5 = workResume.M10.DateTimeToStringOnlyHourAbbreviated();
                            if (MOut5.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strOut5 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strOut5 += GetMovementLocation(currentMovements, MOut5);
                            }
                        }
                        string expectedHours = workResume.MinWorkHours.DateTimeToStringOnlyHourAbbreviated();
                        string text = workResume.FullEfectiveWorkHours.DateTimeToStringOnlyHourAbbreviated(fillEmptyValues: true);
                        // The full effective hours are shown when that parameter is on; otherwise
                        // the normal effective hours are used.
                        string efectiveHours = (pLogic.Parameters.ParametersDto.FullEffectiveHours ? text : workResume.EfectiveWorkHours.DateTimeToStringOnlyHourAbbreviated(fillEmptyValues: true));
                        bool efectiveWorkHoursManual = workResume.EfectiveWorkHoursManual;
                        string text2 = workResume.EfectiveWorkHoursManualValue.DateTimeToStringOnlyHourAbbreviated();
                        // A hand-entered worked value always replaces the calculated one.
                        string workedHours = (efectiveWorkHoursManual ? text2 : efectiveHours);
                        string extraHours1 = workResume.ExtraHoursToDisplay;
                        // When the day's extra hours as a whole are not approved, only the
                        // individually approved extra-hour entries of that day are added up; with
                        // no entries the day shows "00:00".
                        if (!workResume.ExtraHoursAproved)
                        {
                            extraHours1 = "00:00";
                            if (list != null && list.Count > 0)
                            {
                                // The sum is built on top of midnight today, so only its hour and
                                // minute are kept: a sum of 24 hours or more wraps to the next day
                                // and only the remainder is shown.
                                DateTime dateTime = DateTime.Now.Date;
                                foreach (WorkResumeExtraHourDto item2 in list)
                                {
                                    if (item2.ExtraHoursApproved)
                                    {
                                        dateTime = dateTime.AddHours(item2.ExtraHours.Hour).AddMinutes(item2.ExtraHours.Minute).AddSeconds(item2.ExtraHours.Second);
                                    }
                                }
                                DateTime dateTime2 = dateTime;
                                if (pLogic.Parameters.ParametersDto.RoundExtraHours)
                                {
                                    // Rounding works on slots of MinTimeForExtraHours minutes
                                    // inside the hour; there are 60 / slot slots. With a slot of
                                    // 15 there are four slots, 0-15, 15-30, 30-45 and 45-60.
                                    int num = Convert.ToInt32(pLogic.Parameters.ParametersDto.MinTimeForExtraHours);
                                    int num2 = 60 / num;
                                    for (int i = 0; i < num2; i++)
                                    {
                                        // The first slot only handles minutes strictly between 0
                                        // and the slot length. A minute of 0, or one already at or
                                        // past the slot length, is left for the other slots.
                                        if (i == 0)
                                        {
                                            if (dateTime2.Minute <= 0 || dateTime2.Minute >= num)
                                            {
                                                continue;
                                            }
                                            // Rounding up goes to the next slot boundary only from
                                            // half a slot onward. With a slot of 15, 1:08 becomes
                                            // 1:15 and 1:07 becomes 1:00. Without rounding up, any
                                            // minute inside the first slot is cut back to the full
                                            // hour.
                                            if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                            {
                                                double num3 = (double)pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2.0;
                                                if ((double)dateTime2.Minute >= num3)
                                                {
                                                    dateTime2 = dateTime2.AddMinutes(num - dateTime2.Minute);
                                                    dateTime2 = dateTime2.AddSeconds(-dateTime2.Second);
                                                }
                                                else
                                                {
                                                    dateTime2 = dateTime2.AddMinutes(-dateTime2.Minute);
                                                    dateTime2 = dateTime2.AddSeconds(-dateTime2.Second);
                                                }
                                            }
                                            else
                                            {
                                                dateTime2 = dateTime2.AddMinutes(-dateTime2.Minute);
                                                dateTime2 = dateTime2.AddSeconds(-dateTime2.Second);
                                            }
                                        }
                                        else if (dateTime2.Minute > num * i && dateTime2.Minute < num * (i + 1))
                                        {
                                            if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                            {
                                                double num4 = (double)pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2.0;
                                                // Offset inside the current slot. With a slot of 15
                                                // and minute 38 this is 8, which is at least 7.5, so
                                                // the value moves up by 7 minutes to :45.
                                                int num5 = dateTime2.Minute - num * i;
                                                if ((double)num5 >= num4)
                                                {
                                                    dateTime2 = dateTime2.AddMinutes(num - num5);
                                                    dateTime2 = dateTime2.AddSeconds(-dateTime2.Second);
                                                }
                                                else
                                                {
                                                    // Rounding down goes back to the start of the slot.
                                                    // With a slot of 15, minute 37 becomes :30.
                                                    int minute = dateTime2.Minute;
                                                    dateTime2 = dateTime2.AddMinutes(num * i - minute);
                                                    dateTime2 = dateTime2.AddSeconds(-dateTime2.Second);
                                                }
                                            }
                                            else
                                            {
                                                int minute2 = dateTime2.Minute;
                                                dateTime2 = dateTime2.AddMinutes(num * i - minute2);
                                                dateTime2 = dateTime2.AddSeconds(-dateTime2.Second);
                                            }
                                        }
                                    }
                                }
                                // The rounded value is shown as a zero-padded "HH:mm" string, such
                                // as "01:05".
                                string text3 = ((dateTime2.Hour >= 10) ? dateTime2.Hour.ToString() : ("0" + dateTime2.Hour));
                                string text4 = ((dateTime2.Minute >= 10) ? dateTime2.Minute.ToString() : ("0" + dateTime2.Minute));
                                extraHours1 = text3 + ":" + text4;
                            }
                        }
                        // The "hh\:mm" pattern only takes hours from 0 to 23 with two digits, so a
                        // value outside that form fails to parse and is left out of the total.
                        if (TimeSpan.TryParseExact(expectedHours, "hh\\:mm", CultureInfo.InvariantCulture, out var result))
                        {
                            currentTotal += result;
                        }
                        if (TimeSpan.TryParseExact(workedHours, "hh\\:mm", CultureInfo.InvariantCulture, out var result2))
                        {
                            currentTotal2 += result2;
                        }
                        if (TimeSpan.TryParseExact(extraHours1, "hh\\:mm", CultureInfo.InvariantCulture, out var result3))
                        {
                            currentTotal3 += result3;
                        }
                        string extraHoursText = workResume.ExtraHours.DateTimeToStringOnlyHourAbbreviated(fillEmptyValues: true);
                        string lateTimeHours = workResume.LateTime.DateTimeToStringOnlyHourAbbreviated();
                        string obs = workInformation.Name;
                        if (showMovementsDetailsInObservations)
                        {
                            obs = movText;
                        }
                        string absenceDescription = workResume.AbsenceDescription;
                        if (showAbsenceDetails)
                        {
                            absenceDescription = workResume.AbsenceDescriptionDetails;
                        }
                        else if (showAbsenceCode)
                        {
                            absenceDescription = workResume.AbsenceDescriptionCode;
                        }
                        else if (showAbsenceOnlyName)
                        {
                            absenceDescription = workResume.AbsenceDescriptionOnlyName;
                        }
                        bool hasErrors = workResume.HasExceptions == 1;
                        bool fault = workResume.Fault;
                        float hoursExpectedWork = workResume.HoursExpectedWork;
                        // A hand-entered worked value also replaces the numeric worked hours.
                        float num6 = (efectiveWorkHoursManual ? workResume.HoursEfectiveWorkManualValue : workResume.HoursEfectiveWork);
                        float hoursLateTime = workResume.HoursLateTime;
                        float num7 = workResume.HoursExtra;
                        string fontColor = workResume.TextColor;
                        string backgroundColor = workResume.BackColor;
                        // The numeric extra value is always replaced by the minutes in the
                        // displayed extra text, such as "01:30" giving 90. Text that cannot be
                        // split and parsed gives 0.
                        try
                        {
                            string[] array = extraHours1.Split(':');
                            num7 = Convert.ToInt32(array[0]) * 60 + Convert.ToInt32(array[1]);
                        }
                        catch
                        {
                            num7 = 0f;
                        }
                        // The hour-bank fields default to "00:00": previous balance, approved
                        // value, period total, running balance, manual value and calculated value.
                        string value2 = "00:00";
                        string value3 = "00:00";
                        string value4 = "00:00";
                        string value5 = "00:00";
                        string value6 = "00:00";
                        string value7 = "00:00";
                        // The hour-bank balance carried in is the one stored for the month before
                        // the current day.
                        DateTime date2 = currentDate.AddMonths(-1);
                        int num8 = 0;
                        HourPackageDto hourPackageDto = allHoursPackage.FirstOrDefault((HourPackageDto x) => x.IdEmployee == idEmployee && x.PeriodMonth == date2.Month && x.PeriodYear == date2.Year);
                        if (hourPackageDto != null)
                        {
                            num8 = (int)hourPackageDto.Balance;
                            // In January, May and September a positive quarter limit caps the
                            // carried balance. A positive monthly limit caps it in every month. A
                            // limit of zero or less means no cap, and negative balances are never
                            // raised.
                            if (employeeParameterSettings.HourPackageMaxQuarterPass > 0 && (currentDate.Month == 1 || currentDate.Month == 5 || currentDate.Month == 9) && num8 > employeeParameterSettings.HourPackageMaxQuarterPass && employeeParameterSettings.HourPackageMaxQuarterPass > 0)
                            {
                                num8 = employeeParameterSettings.HourPackageMaxQuarterPass;
                            }
                            if (num8 > employeeParameterSettings.HourPackageMaxMonthPass && employeeParameterSettings.HourPackageMaxMonthPass > 0)
                            {
                                num8 = employeeParameterSettings.HourPackageMaxMonthPass;
                            }
                            // The balance is a number of minutes shown as signed hours and
                            // minutes. For -90 minutes the sign comes from the negative total, the
                            // hour part is "01" and the minutes are "30", giving "-01:30". For -30
                            // minutes the hour part is 0, so the sign still gives "-00:30".
                            int totalMinutes = num8;
                            TimeSpan timeSpan = TimeSpan.FromMinutes(totalMinutes);
                            string text5 = "";
                            if (timeSpan.TotalHours < 0.0)
                            {
                                text5 = "-";
                            }
                            int hours = (int)timeSpan.TotalHours;
                            string text6 = hours.ToString().Replace("-", "");
                            if (text6.Length < 2)
                            {
                                text6 = "0" + text6;
                            }
                            int minutes = timeSpan.Minutes;
                            string text7 = minutes.ToString().Replace("-", "");
                            if (text7.Length < 2)
                            {
                                text7 = "0" + text7;
                            }
                            value2 = $"{text5}{text6}:{text7}";
                        }
                        // Running total of hour-bank day results from the first day of the current
                        // day's month up to and including the current day. For each day the manual total
                        // is used when it is marked manual, otherwise the calculated total.
                        List<HourPackageResumeDto> list2 = allHoursPackageResume.Where((HourPackageResumeDto x) => x.IdEmployee == idEmployee && x.Date.Year == currentDate.Year && x.Date.Month == currentDate.Month && x.Date.Date <= currentDate.Date).ToList();
                        if (list2 != null && list2.Count > 0)
                        {
                            int num9 = 0;
                            foreach (HourPackageResumeDto item3 in list2)
                            {
                                if (item3.Manual)
                                {
                                    num9 += (int)item3.TotalManual;
                                }
                                else
                                {
                                    num9 += (int)item3.Total;
                                }
                            }
                            TimeSpan timeSpan2 = TimeSpan.FromMinutes(num9);
                            string text8 = "";
                            if (timeSpan2.TotalHours < 0.0)
                            {
                                text8 = "-";
                            }
                            int hours = (int)timeSpan2.TotalHours;
                            string text9 = hours.ToString().Replace("-", "");
                            if (text9.Length < 2)
                            {
                                text9 = "0" + text9;
                            }
                            int minutes = timeSpan2.Minutes;
                            string text10 = minutes.ToString().Replace("-", "");
                            if (text10.Length < 2)
                            {
                                text10 = "0" + text10;
                            }
                            value3 = $"{text8}{text9}:{text10}";
                            // The running balance adds the carried monthly balance, after the caps
                            // above, to the running total. With a balance of 120 and a running
                            // total of -45 this gives 75 minutes, shown as "01:15".
                            num9 += num8;
                            TimeSpan timeSpan3 = TimeSpan.FromMinutes(num9);
                            string text11 = "";
                            if (timeSpan3.TotalHours < 0.0)
                            {
                                text11 = "-";
                            }
                            hours = (int)timeSpan3.TotalHours;
                            string text12 = hours.ToString().Replace("-", "");
                            if (text12.Length < 2)
                            {
                                text12 = "0" + text12;
                            }
                            minutes = timeSpan3.Minutes;
                            string text13 = minutes.ToString().Replace("-", "");
                            if (text13.Length < 2)
                            {
                                text13 = "0" + text13;
                            }
                            value4 = $"{text11}{text12}:{text13}";
                        }
                        // The current day's own hour-bank entry supplies its id and its calculated
                        // and manual values.
                        if (currentResume != null)
                        {
                            hprId = currentResume.IdHoursPackageResume;
                            TimeSpan timeSpan4 = TimeSpan.FromMinutes(currentResume.Total);
                            string text14 = "";
                            if (timeSpan4.TotalHours < 0.0)
                            {
                                text14 = "-";
                            }
                            int hours = (int)timeSpan4.TotalHours;
                            string text15 = hours.ToString().Replace("-", "");
                            if (text15.Length < 2)
                            {
                                text15 = "0" + text15;
                            }
                            int minutes = timeSpan4.Minutes;
                            string text16 = minutes.ToString().Replace("-", "");
                            if (text16.Length < 2)
                            {
                                text16 = "0" + text16;
                            }
                            value7 = $"{text14}{text15}:{text16}";
                            timeSpan4 = TimeSpan.FromMinutes(currentResume.TotalManual);
                            string text17 = "";
                            if (timeSpan4.TotalHours < 0.0)
                            {
                                text17 = "-";
                            }
                            hours = (int)timeSpan4.TotalHours;
                            string text18 = hours.ToString().Replace("-", "");
                            if (text18.Length < 2)
                            {
                                text18 = "0" + text18;
                            }
                            minutes = timeSpan4.Minutes;
                            string text19 = minutes.ToString().Replace("-", "");
                            if (text19.Length < 2)
                            {
                                text19 = "0" + text19;
                            }
                            value6 = $"{text17}{text18}:{text19}";
                            // The approved value is only filled for an approved entry, using the
                            // manual value when the entry is marked manual. Otherwise it stays
                            // "00:00".
                            if (currentResume.Approved)
                            {
                                if (currentResume.Manual)
                                {
                                    value5 = value6;
                                }
                                else
                                {
                                    value5 = value7;
                                }
                            }
                        }
                        string nightWork = workResume.NightWork.ToString("HH:mm");
                        string value8 = workResume.ExtraHoursManualValue.DateTimeToStringOnlyHourAbbreviated();
                        bool closed = workResume.Closed;
                        bool closedToEmployees = workResume.ClosedToEmployees;
                        string value9 = workResume.Observations;
                        // Per-type extra-hour cells start as "00:00" in hour format and as empty
                        // text in decimal format, so types without data look like that format's
                        // empty value.
                        string value10 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value11 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value12 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value13 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value14 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value15 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value16 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value17 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value18 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value19 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value20 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value21 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value22 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value23 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value24 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value25 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value26 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value27 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string value28 = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string zoneName = "";
                        // Zone names of the day's movements are joined with " | ". Movements
                        // without a zone name add nothing.
                        if (showZones && currentMovements != null && pLogic.AuxiliarTables.Zones != null && pLogic.AuxiliarTables.Zones.Count > 0)
                        {
                            foreach (MovementDto item4 in currentMovements)
                            {
                                string zoneName2 = pLogic.Core.GetZoneName(item4);
                                if (!string.IsNullOrEmpty(zoneName2))
                                {
                                    zoneName += ((zoneName == "") ? zoneName2 : (" | " + zoneName2));
                                }
                            }
                        }
                        if (getParamExtraHours && extraHours != null && extraHours.Count > 0)
                        {
                            List<ExtraHourDto> list3 = extraHours.Where((ExtraHourDto x) => x.Date.Date == currentDate.Date).ToList();
                            if (list3 != null && list3.Count > 0)
                            {
                                decimal num10 = default(decimal);
                                foreach (ExtraHourDto extraHoursDto in list3)
                                {
                                    // Each quantity is weighted by the factor of its type. A type
                                    // that cannot be found gives factor 0, so its value is 0. For
                                    // example 2 hours at factor 1.5 give 3.
                                    decimal num11 = extraHoursDto.Quantity * (pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault((TypeExtraHourDto z) => z.IdTypeExtraHours == extraHoursDto.IdTypeExtraHours)?.Factor ?? 0m);
                                    // In hour format the weighted hours are turned into hours and
                                    // minutes; otherwise they are rounded to two decimals.
                                    string str2 = (paramExtraHoursFormatHHmm ? decimal.ToDouble(num11).HoursToHourFormat() : Math.Round(num11, 2).ToString());
                                    // When a day has more than one entry of the same type, the
                                    // later entry replaces the earlier one in the cell instead of
                                    // being added.
                                    if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault)
                                    {
                                        value10 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour)
                                    {
                                        value11 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour)
                                    {
                                        value12 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour)
                                    {
                                        value13 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSaturdays)
                                    {
                                        value14 = str2;
                                        // Saturday, Sunday and holiday extra hours only count
                                        // toward the day-off total when that option is on. Day-off
                                        // entries always count and have no cell of their own.
                                        if (extraHoursSaturdaySundayHolidayHasDayOff)
                                        {
                                            num10 += num11;
                                        }
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays)
                                    {
                                        value15 = str2;
                                        if (extraHoursSaturdaySundayHolidayHasDayOff)
                                        {
                                            num10 += num11;
                                        }
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays)
                                    {
                                        value16 = str2;
                                        if (extraHoursSaturdaySundayHolidayHasDayOff)
                                        {
                                            num10 += num11;
                                        }
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDay)
                                    {
                                        value17 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNight)
                                    {
                                        value18 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal)
                                    {
                                        value19 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit)
                                    {
                                        value20 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit)
                                    {
                                        value21 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOff)
                                    {
                                        num10 += num11;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnHolidays)
                                    {
                                        value22 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSundays)
                                    {
                                        value23 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays)
                                    {
                                        value24 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHourNight)
                                    {
                                        value25 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHourNight)
                                    {
                                        value26 = str2;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOffNight)
                                    {
                                        value27 = str2;
                                    }
                                }
                                value28 = (paramExtraHoursFormatHHmm ? decimal.ToDouble(num10).HoursToHourFormat() : Math.Round(num10, 2).ToString());
                            }
                        }
                        // Without colours every row uses black text on white, whatever the day's
                        // status colours are.
                        if (!showColor)
                        {
                            fontColor = "Black";
                            backgroundColor = "White";
                        }
                        // Worked hours minus night work, so this column shows only the daytime
                        // part.
                        TimeSpan timeSpan5 = workResume.FullEfectiveWorkHoursTimeSpan - workResume.NightWorkTimeSpan;
                        bool isOnVacancies = workResume.IsOnVacancies;
                        bool isOnAbsences = workResume.IsOnAbsences;
                        // Users with a data-only role see only days with errors when that
                        // parameter is on. Everyone else sees every day.
                        if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors || hasErrors)
                        {
                            // The day is flagged as a fault on errors or a fault, and also on any
                            // late time when late time is included in faults.
                            AddDay(workResumeReportViewModel, employeeDto, departmentDto.Name, function, workResume.Date, workResume.IdWorkResume, isOnAbsences, extraHours1 != "00:00", lateTimeHours != "00:00", hasErrors || fault || (includeLateOnFault && lateTimeHours != "00:00"), strIn1, strOut1, strIn2, strOut2, strIn3, strOut3, strIn4, strOut4, strIn5, strOut5, expectedHours, efectiveHours, extraHours1, lateTimeHours, obs, absenceDescription, hasErrors, hoursExpectedWork, num6, hoursLateTime, num7, fontColor, backgroundColor, schedule.Name, value2, value5, value3, value4, MIn1, MOut1, MIn2, MOut2, MIn3, MOut3, MIn4, MOut4, MIn5, MOut5, workResume.StartOfDay, workResume.EndOfDay, nightWork, extraHoursText, value8, value6, hprId, value7, closed, movText, exists: true, fault, value10, value11, value12, value13, value14, value15, value16, value17, value18, value19, value20, value21, value28, value22, value23, value24, value25, value26, value27, zoneName, efectiveWorkHoursManual, text2, workedHours, text, closedToEmployees, value9, timeSpan5.TimeSpanToHourFormat(), isOnVacancies ? "S" : "N", isOnAbsences ? "S" : "N", (schedule.IdSchedules == AppIdentifiers.idSchedules) ? "S" : "N");
                        }
                        continue;
                    }
                    // Days without a stored aggregate are only listed when all days are shown or
                    // when expected hours are shown on all days.
                    if (!pLogic.Parameters.ParametersDto.AllDaysInReports && !pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                    {
                        continue;
                    }
                    DateTime startDay = currentDate;
                    DateTime endDay2 = startDay.GetEndDay();
                    string scheduleMinWorkHours = "";
                    string text20 = "";
                    string scheduleName = "";
                    string text21 = "";
                    string text22 = "";
                    bool flag = false;
                    bool flag2 = false;
                    if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                    {
                        // A holiday, or a day with no schedule for the employee, keeps the
                        // calendar day bounds and an empty expected value.
                        if (dictionaryScheduleDay.ContainsKey(currentDate.Date) && dictionaryScheduleDay[currentDate.Date].EmployeeHasSchedule && !pLogic.Core.VerifyHolidays(currentDate, idEmployee))
                        {
                            ScheduleDto scheduleDto = dictionaryScheduleDay[currentDate.Date];
                            scheduleName = scheduleDto.Name;
                            scheduleMinWorkHours = scheduleDto.MinWorkHours.ToString("HH:mm");
                            startDay = scheduleDto.StartOfDay;
                            endDay2 = scheduleDto.EndOfDay;
                        }
                        // Absences and vacations count for the day when they overlap the schedule
                        // bounds, or the calendar day when there is no schedule. Colours come from
                        // the first overlapping absence, while the text lists all of them.
                        List<AbsenceWithReasonDto> list4 = allAbsences.Where((AbsenceWithReasonDto x) => x.Absence.StartDate <= endDay2 && x.Absence.EndDate >= startDay).ToList();
                        if (list4 != null && list4.Count > 0)
                        {
                            AbsenceWithReasonDto absenceWithReasonDto2 = list4.First();
                            flag = true;
                            AddEmployee(workResumeReportViewModel.SelectedEmployeesAbsences, employeeDto, departmentDto.Name, function);
                            text21 = absenceWithReasonDto2.Reason.BackColor;
                            text22 = absenceWithReasonDto2.Reason.TextColor;
                            // The detail, code and name-only options are checked in that order, so
                            // the first one that is on decides the absence text format.
                            text20 = ((!showAbsenceDetails) ? ((!showAbsenceCode) ? ((!showAbsenceOnlyName) ? Utils.BuildAbsenceInfo(list4, false, false, false) : Utils.BuildAbsenceInfo(list4, false, false, true)) : Utils.BuildAbsenceInfo(list4, false, true, false)) : Utils.BuildAbsenceInfo(list4, true, false, false));
                        }
                        flag2 = allVacations.Where((VacationDto x) => x.StartDate <= endDay2 && x.EndDate >= startDay).ToList().Count > 0;
                        if (flag2)
                        {
                            // Vacations are added after any absence text, separated by " | ".
                            text20 = ((!(text20.Trim() == "")) ? (text20 + " | " + global::track.resources.Resources.Localization.Resx.Vacations) : global::track.resources.Resources.Localization.Resx.Vacations);
                        }
                    }
                    // When not all days are shown, a day without a record is only listed when it
                    // has expected hours from a schedule.
                    if (!pLogic.Parameters.ParametersDto.AllDaysInReports && scheduleMinWorkHours == "")
                    {
                        continue;
                    }
                    string newValue = string.Empty;
                    string newValue2 = string.Empty;
                    string newValue3 = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                    // Colour priority for days without a record: absence first, then vacation,
                    // then holiday, then weekend. A holiday also adds its label to the
                    // description.
                    if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                    {
                        if (flag)
                        {
                            newValue = text22;
                            newValue2 = text21;
                        }
                        else if (flag2)
                        {
                            newValue2 = pLogic.Parameters.ParametersDto.VacationsBackColor;
                            newValue = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        }
                        else if (pLogic.Core.VerifyHolidays(currentDate, idEmployee))
                        {
                            newValue2 = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                            newValue = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                            newValue3 += $" - {Resx.Holiday}";
                        }
                        else if (currentDate.IsWeekend())
                        {
                            newValue2 = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                            newValue = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                        }
                    }
                    if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                    {
                        // Days without a record have no stored id. They get Guid.Empty unless
                        // random ids are asked for, and then each row gets a new id.
                        Guid idDay = (randomId ? Guid.NewGuid() : Guid.Empty);
                        AddDay(workResumeReportViewModel, employeeDto, departmentDto.Name, function, currentDate, idDay, flag, false, false, false, "", "", "", "", "", "", "", "", "", "", scheduleMinWorkHours, "", "", "", newValue3, text20, false, 0f, 0f, 0f, 0f, newValue, newValue2, scheduleName, "", "", "", "", null, null, null, null, null, null, null, null, null, null, startDay, endDay2, "", "", "", "", null, "", false, "", false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, "", "", "", false, "", "", flag2 ? "S" : "N", flag ? "S" : "N", "S");
                    }
                }
                if (getResume)
                {
                    decimal num12 = 0m;
                    decimal num13 = 0m;
                    decimal num14 = 0m;
                    decimal num15 = 0m;
                    decimal num16 = 0m;
                    TimeSpan timeSpan6 = TimeSpan.Zero;
                    TimeSpan timeSpan7 = TimeSpan.Zero;
                    // Totals of unjustified absences and late arrivals come from all of the
                    // employee's absences in the first aggregate, added up as hours and minutes.
                    foreach (AbsenceWithReasonDto item5 in allAbsences)
                    {
                        if (item5.Reason.IdReasons == AppIdentifiers.idReasonsFault)
                        {
                            timeSpan6 += new TimeSpan(item5.Absence.Hours, item5.Absence.Minutes, 0);
                        }
                        if (item5.Reason.IdReasons == AppIdentifiers.idReasonsLate)
                        {
                            timeSpan7 += new TimeSpan(item5.Absence.Hours, item5.Absence.Minutes, 0);
                        }
                    }
                    foreach (ExtraHourDto extraHourDto in extraHours)
                    {
                        decimal num17 = extraHourDto.Quantity;
                        decimal factor = pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault((TypeExtraHourDto x) => x.IdTypeExtraHours == extraHourDto.IdTypeExtraHours)?.Factor ?? 0m;
                        // Extra hours are grouped first by factor, 1.5 and then 1.75, and only
                        // then by type, so a Sunday, holiday or night type with one of those
                        // factors is counted in the factor group. The quantities are not weighted
                        // here.
                        if (factor == 1.5m)
                        {
                            num12 += Math.Round(num17, 2);
                        }
                        else if (factor == 1.75m)
                        {
                            num13 += Math.Round(num17, 2);
                        }
                        else if (extraHourDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays)
                        {
                            num14 += Math.Round(num17, 2);
                        }
                        else if (extraHourDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays)
                        {
                            num15 += Math.Round(num17, 2);
                        }
                        else if (extraHourDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal)
                        {
                            num16 += Math.Round(num17, 2);
                        }
                    }
                    // Totals are shown as decimal hours with at most two decimals and a dot
                    // separator: 90 minutes of late time give "1.5". Expected, worked and extra
                    // hours use the running totals of the listed days.
                    workResumeReportViewModel.Totals.Add(new WorkResumeTotalViewModel
                    {
                        IdEmployee = idEmployee,
                        Number = employeeDto.Number,
                        Name = employeeDto.Name,
                        Function = function,
                        Department = departmentDto.Name,
                        TotalExtraHours1 = num12.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalExtraHours2 = num13.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalExtraHoursSunday = num14.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalExtraHoursHoliday = num15.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalNocturnal = num16.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalInjustified = timeSpan6.TotalHours.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalLate = timeSpan7.TotalHours.ToString("0.##", CultureInfo.InvariantCulture),
                        Expected = currentTotal.TimeSpanToHourFormat(),
                        Efective = currentTotal2.TimeSpanToHourFormat(),
                        Extra = currentTotal3.TimeSpanToHourFormat()
                    });
                }
            }
            return workResumeReportViewModel;
        }
    }
}
