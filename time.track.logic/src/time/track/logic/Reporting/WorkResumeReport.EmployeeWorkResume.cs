/*
 * Builds a work summary for each employee and each day in a date range and returns it as a
 * WorkResumeReportViewModel. Data for all requested employees is loaded first in a few bulk
 * queries: daily aggregates, extra-hour records, hour-bank balances and hour-bank day results.
 * These are then filtered in memory per employee and per day. A day with a stored record gets
 * punch times, hour totals, extra-hour breakdowns and hour-bank balances formatted as text. A day
 * without a record can still become a row built from the schedule, absences and vacations,
 * depending on parameters. Every row goes through AddDay, and getResume appends one totals row per
 * employee.
 */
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
            // The range is normalized so the start is midnight and the end goes through GetEndDay.
            // The day loop walks from startDate.Date to endDate.Date inclusive, so passing the
            // same day as start and end yields exactly one day.
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            // Every list on the model is created before the early return. Callers therefore always
            // receive non-null collections, which are empty when the employee list is null or
            // empty.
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
            // A null or empty employee list returns the empty model without any database query.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return workResumeReportViewModel;
            }
            // These two values are passed only to GetSchedulesDictionary below. They widen the
            // schedule window to ten days before the start and to the end of the day after the
            // last date.
            DateTime date = startDate.Date.AddDays(-10.0);
            DateTime endDay = endDate.Date.AddDays(1.0).GetEndDay();
            // One bulk query returns the daily aggregates for every employee in the range. The
            // result is split per employee and per day in memory, so the loops below make no
            // per-day query for these rows.
            List<WorkResumeAggregateDto> allResume = pLogic.Database.GetWorkResumeAggregate(idEmployeeList, startDate, endDate, false, false, false, false, false, false, true);
            // Extra-hour records are needed only for the per-type columns (getParamExtraHours) or
            // the totals row (getResume). Otherwise an empty list skips the query, and the
            // per-employee filter then yields nothing.
            List<ExtraHourDto> allExtraHours = ((!getParamExtraHours && !getResume) ? new List<ExtraHourDto>() : pLogic.Database.GetExtraHoursListDto(idEmployeeList, startDate, endDate));
            // Hour-bank balances are loaded for these employees without a date filter. The day
            // loop picks the one for the month before each day by PeriodMonth and PeriodYear.
            List<HourPackageDto> allHoursPackage = pLogic.Database.GetHourPackageListDto(idEmployeeList);
            // Day results start on the first day of startDate's month rather than on startDate.
            // The monthly running balance for a day adds every result from day 1 of its month. For
            // a report starting on the 20th, days 1 to 19 must still be loaded for the balance on
            // the 20th to be complete.
            List<HourPackageResumeDto> allHoursPackageResume = pLogic.Database.GetHourPackageResumeListDto(idEmployeeList, new DateTime(startDate.Year, startDate.Month, 1), endDate);
            foreach (Guid idEmployee in idEmployeeList)
            {
                // Each employee's rows are taken from the bulk results. An id listed twice is
                // processed twice and produces duplicate rows.
                List<WorkResumeAggregateDto> resume = allResume.Where((WorkResumeAggregateDto x) => x.WorkResume.IdEmployee == idEmployee).ToList();
                List<ExtraHourDto> extraHours = allExtraHours.Where((ExtraHourDto x) => x.IdEmployee == idEmployee).ToList();
                // The employee must exist in the cached auxiliary employee table; the database
                // rows alone are not enough.
                EmployeeDto employeeDto = pLogic.AuxiliarTables.Employees.FirstOrDefault((EmployeeDto x) => x.IdEmployee == idEmployee);
                // The employee is skipped entirely, with no entry in SelectedEmployees, when it is
                // missing from the cache or has no aggregate in the range.
                if (employeeDto == null || resume == null || resume.Count <= 0)
                {
                    continue;
                }
                // Absences, movements, vacations and the department for the whole range are read
                // from the employee's first aggregate row. The same lists are reused for every day
                // below.
                WorkResumeAggregateDto workResumeAggregateDto = resume.FirstOrDefault();
                List<AbsenceWithReasonDto> allAbsences = workResumeAggregateDto.Absences;
                List<MovementDto> allMovements = workResumeAggregateDto.Moviments;
                List<VacationDto> allVacations = workResumeAggregateDto.Vacations;
                DepartmentDto departmentDto = workResumeAggregateDto.Department;
                // The function text is fetched once per employee and repeated on every row and on
                // the totals row.
                string function = GetFunction(idEmployee, getResume);
                // The employee goes into the main employee list before the day loop, so it is
                // listed even if every one of its days is filtered out later.
                AddEmployee(workResumeReportViewModel.SelectedEmployees, employeeDto, departmentDto.Name, function);
                // Per-employee parameter settings supply the hour-bank carry limits used in the
                // day loop.
                EmployeeParameterSettings employeeParameterSettings = pLogic.Core.GetEmployeeParametersDto(employeeDto);
                // The schedule dictionary is read only under ShowExpectedHoursInAllReportDays, so
                // when that flag is off an empty dictionary avoids the query.
                Dictionary<DateTime, ScheduleDto> dictionaryScheduleDay = ((!pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays) ? new Dictionary<DateTime, ScheduleDto>() : pLogic.Core.GetSchedulesDictionary(idEmployee, date, endDay));
                // Running sums for the totals row. They collect only values that parse as hh:mm,
                // and only from days with a stored record.
                TimeSpan totalExpected = default(TimeSpan);
                TimeSpan totalWorked = default(TimeSpan);
                TimeSpan totalExtra = default(TimeSpan);
                for (DateTime currentDate = startDate.Date; currentDate <= endDate.Date; currentDate = currentDate.AddDays(1.0))
                {
                    // A day with a stored record goes through this branch and ends with continue.
                    // A day without one falls through to the schedule-based row further down. If
                    // two rows share a date, only the first is used.
                    WorkResumeAggregateDto dayAggregate = resume.FirstOrDefault((WorkResumeAggregateDto x) => x.WorkResume.Date.Date == currentDate);
                    if (dayAggregate != null)
                    {
                        // HoursPackageResume can be null, which leaves the day's hour-bank texts
                        // at "00:00".
                        var currentResume = dayAggregate.HoursPackageResume;
                        ScheduleDto schedule = dayAggregate.Schedule;
                        WorkResumeDto workResume = dayAggregate.WorkResume;
                        WorkInformationDto workInformation = dayAggregate.WorkInformation;
                        // Entries without a date are excluded. Only the current day's entries are
                        // kept, for the approved-only sum further down.
                        List<WorkResumeExtraHourDto> dayExtraHourEntries = dayAggregate.WorkResumeExtraHours.Where((WorkResumeExtraHourDto x) => x.Date != null && x.Date.Value.Date == currentDate.Date).ToList();
                        List<MovementDto> currentMovements = allMovements.Where((MovementDto x) => x.Date.Date == currentDate.Date).ToList();
                        string movText = string.Empty;
                        // Justifications are collected only when movement details are requested,
                        // either as a column or as observations. A fixed set of origin labels is
                        // removed from each one and the rest is trimmed. Non-empty leftovers are
                        // joined with "; ", so texts "A" and "B" give "A; B; ", keeping the
                        // trailing separator.
                        if ((showMovementsDetails || showMovementsDetailsInObservations) && currentMovements != null && currentMovements.Count > 0)
                        {
                            foreach (MovementDto item in currentMovements)
                            {
                                string value = item.Justification.Replace("Marcação Mobile", string.Empty).Replace("Mobile (Offline)", string.Empty).Replace("Mobile", string.Empty)
                                    .Replace("Saída automática de horário", string.Empty)
                                    .Replace("Marcação Automática", string.Empty)
                                    .Replace("Portal, Página de marcação", string.Empty)
                                    .Trim();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    movText = movText + value + "; ";
                                }
                            }
                        }
                        // Display text and times for five in/out pairs. A slot with no usable
                        // punch keeps an empty string and the 2000-01-01 default time, and is
                        // passed to AddDay like that.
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
                        // The ten punch fields map in order to five pairs: M1, M3, M5, M7 and M9
                        // are entries; M2, M4, M6, M8 and M10 are exits. A field counts as a punch
                        // only when its year is after 2007. A punch dated on or after the day
                        // following currentDate gets "*" appended, e.g. an exit at 01:30 the next
                        // morning. With showMovementsOrigin, the matching movement's location text
                        // is appended after that.
                        if (workResume.M1.Year > 2007)
                        {
                            MIn1 = workResume.M1;
                            strIn1 = workResume.M1.DateTimeToStringOnlyHourAbbreviated();
                            if (MIn1.Date >= currentDate.Date.AddDays(1.0))
                            {
                                strIn1 += "*";
                            }
                            if (showMovementsOrigin)
                            {
                                strIn1 += GetMovementLocation(currentMovements, MIn1);
                            }
                        }
                        // M2 fills the first exit slot under the same year, next-day and origin
                        // rules as M1.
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
                        // M3 and M4 fill the second pair. Skipping one field only empties that
                        // slot; later fields still land in their own fixed slots.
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
                        // M5 and M6 fill the third pair, using the same checks.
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
                        // M7 and M8 fill the fourth pair.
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
                        // M9 and M10 fill the fifth and last pair. Punches beyond ten are not
                        // shown.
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
                        // Expected hours come from MinWorkHours. Effective hours use the full
                        // effective value when the FullEffectiveHours parameter is on, otherwise
                        // EfectiveWorkHours, and both are filled even when empty.
                        string expectedHours = workResume.MinWorkHours.DateTimeToStringOnlyHourAbbreviated();
                        string fullEfectiveWorkHours = workResume.FullEfectiveWorkHours.DateTimeToStringOnlyHourAbbreviated(fillEmptyValues: true);
                        string efectiveHours = (pLogic.Parameters.ParametersDto.FullEffectiveHours ? fullEfectiveWorkHours : workResume.EfectiveWorkHours.DateTimeToStringOnlyHourAbbreviated(fillEmptyValues: true));
                        bool efectiveWorkHoursManual = workResume.EfectiveWorkHoursManual;
                        string efectiveWorkHoursManualValue = workResume.EfectiveWorkHoursManualValue.DateTimeToStringOnlyHourAbbreviated();
                        // Worked hours prefer the manual value whenever the record is flagged
                        // manual. A manual 07:30 therefore replaces a calculated 08:00 both in the
                        // row and in the totals.
                        string workedHours = (efectiveWorkHoursManual ? efectiveWorkHoursManualValue : efectiveHours);
                        // When the day's extra hours are approved as a whole, the stored display
                        // text is used. Otherwise the value starts at "00:00" and is rebuilt from
                        // entries approved one by one. It stays "00:00" when there are no entries
                        // or none is approved.
                        string extraHours1 = workResume.ExtraHoursToDisplay;
                        if (!workResume.ExtraHoursAproved)
                        {
                            extraHours1 = "00:00";
                            if (dayExtraHourEntries != null && dayExtraHourEntries.Count > 0)
                            {
                                // The sum starts at today's midnight, so adding each approved
                                // entry's hours, minutes and seconds leaves the total in the time
                                // of day. Entries of 01:10 and 00:35 read 01:45. Only Hour and
                                // Minute are read afterwards.
                                DateTime approvedExtraHoursSum = DateTime.Now.Date;
                                foreach (WorkResumeExtraHourDto extraHourEntry in dayExtraHourEntries)
                                {
                                    if (extraHourEntry.ExtraHoursApproved)
                                    {
                                        approvedExtraHoursSum = approvedExtraHoursSum.AddHours(extraHourEntry.ExtraHours.Hour).AddMinutes(extraHourEntry.ExtraHours.Minute).AddSeconds(extraHourEntry.ExtraHours.Second);
                                    }
                                }
                                DateTime roundedExtraHours = approvedExtraHoursSum;
                                // With RoundExtraHours on, the minutes are rounded to slots of
                                // MinTimeForExtraHours minutes. The slot count is 60 divided by
                                // that value, so zero throws DivideByZeroException. Slot i covers
                                // minutes strictly between slotMinutes*i and slotMinutes*(i+1). A
                                // minute exactly on a boundary, such as 30 with 15-minute slots,
                                // is left unchanged, seconds included.
                                if (pLogic.Parameters.ParametersDto.RoundExtraHours)
                                {
                                    int slotMinutes = pLogic.Parameters.ParametersDto.MinTimeForExtraHours;
                                    int slotCount = 60 / slotMinutes;
                                    for (int i = 0; i < slotCount; i++)
                                    {
                                        // The first slot starts at 0, so the raw minute is
                                        // compared. A minute of 0, or of at least one slot, is
                                        // left to the later slots. With 15-minute slots and
                                        // RoundExtraHoursUp, 00:10 reaches half a slot (7.5) and
                                        // becomes 00:15, while 00:05 drops to 00:00.
                                        if (i == 0)
                                        {
                                            if (roundedExtraHours.Minute <= 0 || roundedExtraHours.Minute >= slotMinutes)
                                            {
                                                continue;
                                            }
                                            if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                            {
                                                double halfSlot = (double)pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2.0;
                                                if ((double)roundedExtraHours.Minute >= halfSlot)
                                                {
                                                    roundedExtraHours = roundedExtraHours.AddMinutes(slotMinutes - roundedExtraHours.Minute);
                                                    roundedExtraHours = roundedExtraHours.AddSeconds(-roundedExtraHours.Second);
                                                }
                                                else
                                                {
                                                    roundedExtraHours = roundedExtraHours.AddMinutes(-roundedExtraHours.Minute);
                                                    roundedExtraHours = roundedExtraHours.AddSeconds(-roundedExtraHours.Second);
                                                }
                                            }
                                            else
                                            {
                                                // Without RoundExtraHoursUp, a minute inside the
                                                // first slot is cut to zero and seconds are cleared.
                                                roundedExtraHours = roundedExtraHours.AddMinutes(-roundedExtraHours.Minute);
                                                roundedExtraHours = roundedExtraHours.AddSeconds(-roundedExtraHours.Second);
                                            }
                                        }
                                        else if (roundedExtraHours.Minute > slotMinutes * i && roundedExtraHours.Minute < slotMinutes * (i + 1))
                                        {
                                            // Later slots measure the minute from the slot start.
                                            // With 15-minute slots, 37 is 7 minutes into slot 2;
                                            // that is below 7.5, so it drops to 30. Minute 38 is 8
                                            // minutes in, so it rises to 45. Minute 53 rises by 7
                                            // and carries into the next hour at minute 0.
                                            if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                            {
                                                double halfSlot = (double)pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2.0;
                                                int minuteInSlot = roundedExtraHours.Minute - slotMinutes * i;
                                                if ((double)minuteInSlot >= halfSlot)
                                                {
                                                    roundedExtraHours = roundedExtraHours.AddMinutes(slotMinutes - minuteInSlot);
                                                    roundedExtraHours = roundedExtraHours.AddSeconds(-roundedExtraHours.Second);
                                                }
                                                else
                                                {
                                                    int minute = roundedExtraHours.Minute;
                                                    roundedExtraHours = roundedExtraHours.AddMinutes(slotMinutes * i - minute);
                                                    roundedExtraHours = roundedExtraHours.AddSeconds(-roundedExtraHours.Second);
                                                }
                                            }
                                            else
                                            {
                                                // Without RoundExtraHoursUp the minute is truncated
                                                // to its slot start, so both 37 and 44 become 30.
                                                int minute2 = roundedExtraHours.Minute;
                                                roundedExtraHours = roundedExtraHours.AddMinutes(slotMinutes * i - minute2);
                                                roundedExtraHours = roundedExtraHours.AddSeconds(-roundedExtraHours.Second);
                                            }
                                        }
                                    }
                                }
                                // Hour and minute are padded to two digits, so 1 hour 5 minutes
                                // gives "01:05".
                                string hourText = ((roundedExtraHours.Hour >= 10) ? roundedExtraHours.Hour.ToString() : ("0" + roundedExtraHours.Hour));
                                string minuteText = ((roundedExtraHours.Minute >= 10) ? roundedExtraHours.Minute.ToString() : ("0" + roundedExtraHours.Minute));
                                extraHours1 = hourText + ":" + minuteText;
                            }
                        }
                        // Only text in hh:mm form with hours 0 to 23 parses. Empty strings or
                        // other shapes add nothing to the totals, and no error is raised.
                        if (TimeSpan.TryParseExact(expectedHours, "hh\\:mm", CultureInfo.InvariantCulture, out var expectedSpan))
                        {
                            totalExpected += expectedSpan;
                        }
                        if (TimeSpan.TryParseExact(workedHours, "hh\\:mm", CultureInfo.InvariantCulture, out var workedSpan))
                        {
                            totalWorked += workedSpan;
                        }
                        if (TimeSpan.TryParseExact(extraHours1, "hh\\:mm", CultureInfo.InvariantCulture, out var extraSpan))
                        {
                            totalExtra += extraSpan;
                        }
                        // ExtraHours is shown padded even when empty. lateTimeHours is later
                        // compared with "00:00" to set the late and fault flags.
                        string extraHoursText = workResume.ExtraHours.DateTimeToStringOnlyHourAbbreviated(fillEmptyValues: true);
                        string lateTimeHours = workResume.LateTime.DateTimeToStringOnlyHourAbbreviated();
                        // Observations default to the work information name. When
                        // showMovementsDetailsInObservations is set, the movement text replaces
                        // them entirely, even when that text is empty.
                        string obs = workInformation.Name;
                        if (showMovementsDetailsInObservations)
                        {
                            obs = movText;
                        }
                        // Only one absence text is used, chosen in this order: details, then code,
                        // then name only, then the plain description.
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
                        // HasExceptions is numeric, and only a value of exactly 1 counts as an
                        // error.
                        bool hasErrors = workResume.HasExceptions == 1;
                        bool fault = workResume.Fault;
                        float hoursExpectedWork = workResume.HoursExpectedWork;
                        // The numeric effective hours follow the same manual preference as the
                        // worked-hours text.
                        float hoursEfectiveWork = (efectiveWorkHoursManual ? workResume.HoursEfectiveWorkManualValue : workResume.HoursEfectiveWork);
                        float hoursLateTime = workResume.HoursLateTime;
                        float hoursExtra = workResume.HoursExtra;
                        string fontColor = workResume.TextColor;
                        string backgroundColor = workResume.BackColor;
                        // hoursExtra becomes the total minutes of the extra-hours text, so "01:30"
                        // gives 90. Text that does not split into two integer parts, such as an
                        // empty string, makes Convert or the index throw, and the catch sets 0.
                        try
                        {
                            string[] extraHoursParts = extraHours1.Split(':');
                            hoursExtra = Convert.ToInt32(extraHoursParts[0]) * 60 + Convert.ToInt32(extraHoursParts[1]);
                        }
                        catch
                        {
                            hoursExtra = 0f;
                        }
                        // Hour-bank texts default to "00:00" and keep it when the matching balance
                        // or day result is missing.
                        string packageHoursMonthBefore = "00:00";
                        string packageHoursBalanceMonth = "00:00";
                        string packageHoursBalanceMonthAccumulated = "00:00";
                        string packageHoursBalanceDay = "00:00";
                        string packageHoursBalanceDayManual = "00:00";
                        string packageHoursBalanceDayOriginal = "00:00";
                        // AddMonths(-1) crosses year boundaries, so a January day looks up
                        // December of the previous year.
                        DateTime monthBefore = currentDate.AddMonths(-1);
                        int balanceMonthBefore = 0;
                        HourPackageDto hourPackageDto = allHoursPackage.FirstOrDefault((HourPackageDto x) => x.IdEmployee == idEmployee && x.PeriodMonth == monthBefore.Month && x.PeriodYear == monthBefore.Year);
                        if (hourPackageDto != null)
                        {
                            // The carried balance is in minutes, cast to int. In January, May and
                            // September it is capped at HourPackageMaxQuarterPass when that limit
                            // is positive. In every month it is then capped at
                            // HourPackageMaxMonthPass when that limit is positive. Only values
                            // above a limit are reduced; negatives pass unchanged. A balance of
                            // 600 with limits 480 and 300 ends at 300.
                            balanceMonthBefore = (int)hourPackageDto.Balance;
                            if (employeeParameterSettings.HourPackageMaxQuarterPass > 0 && (currentDate.Month == 1 || currentDate.Month == 5 || currentDate.Month == 9) && balanceMonthBefore > employeeParameterSettings.HourPackageMaxQuarterPass && employeeParameterSettings.HourPackageMaxQuarterPass > 0)
                            {
                                balanceMonthBefore = employeeParameterSettings.HourPackageMaxQuarterPass;
                            }
                            if (balanceMonthBefore > employeeParameterSettings.HourPackageMaxMonthPass && employeeParameterSettings.HourPackageMaxMonthPass > 0)
                            {
                                balanceMonthBefore = employeeParameterSettings.HourPackageMaxMonthPass;
                            }
                            // Minutes become signed "HH:MM" text. The sign comes from TotalHours,
                            // and hours and minutes are printed without their own minus and padded
                            // to two digits. So -95 gives "-01:35", and -30 gives "-00:30" even
                            // though the whole-hour part is zero. Totals of 100 hours or more
                            // print three hour digits.
                            TimeSpan balanceMonthBeforeSpan = TimeSpan.FromMinutes(balanceMonthBefore);
                            string balanceSign = "";
                            if (balanceMonthBeforeSpan.TotalHours < 0.0)
                            {
                                balanceSign = "-";
                            }
                            int hours = (int)balanceMonthBeforeSpan.TotalHours;
                            string balanceHoursText = hours.ToString().Replace("-", "");
                            if (balanceHoursText.Length < 2)
                            {
                                balanceHoursText = "0" + balanceHoursText;
                            }
                            int minutes = balanceMonthBeforeSpan.Minutes;
                            string balanceMinutesText = minutes.ToString().Replace("-", "");
                            if (balanceMinutesText.Length < 2)
                            {
                                balanceMinutesText = "0" + balanceMinutesText;
                            }
                            packageHoursMonthBefore = $"{balanceSign}{balanceHoursText}:{balanceMinutesText}";
                        }
                        // Running total of hour-bank day results from the first day of the current
                        // day's month up to and including the current day. For each day the manual total
                        // is used when it is marked manual, otherwise the calculated total.
                        List<HourPackageResumeDto> monthResumes = allHoursPackageResume.Where((HourPackageResumeDto x) => x.IdEmployee == idEmployee && x.Date.Year == currentDate.Year && x.Date.Month == currentDate.Month && x.Date.Date <= currentDate.Date).ToList();
                        if (monthResumes != null && monthResumes.Count > 0)
                        {
                            int runningMinutes = 0;
                            foreach (HourPackageResumeDto monthResume in monthResumes)
                            {
                                if (monthResume.Manual)
                                {
                                    runningMinutes += (int)monthResume.TotalManual;
                                }
                                else
                                {
                                    runningMinutes += (int)monthResume.Total;
                                }
                            }
                            // The month total uses the same signed formatting as the carried
                            // balance. It covers only the day results of the current month so far.
                            TimeSpan monthTotalSpan = TimeSpan.FromMinutes(runningMinutes);
                            string monthTotalSign = "";
                            if (monthTotalSpan.TotalHours < 0.0)
                            {
                                monthTotalSign = "-";
                            }
                            int hours = (int)monthTotalSpan.TotalHours;
                            string monthTotalHoursText = hours.ToString().Replace("-", "");
                            if (monthTotalHoursText.Length < 2)
                            {
                                monthTotalHoursText = "0" + monthTotalHoursText;
                            }
                            int minutes = monthTotalSpan.Minutes;
                            string monthTotalMinutesText = minutes.ToString().Replace("-", "");
                            if (monthTotalMinutesText.Length < 2)
                            {
                                monthTotalMinutesText = "0" + monthTotalMinutesText;
                            }
                            packageHoursBalanceMonth = $"{monthTotalSign}{monthTotalHoursText}:{monthTotalMinutesText}";
                            // The accumulated value adds the capped carried balance to the month
                            // total. A month total of -45 plus a carried 120 gives 75, shown as
                            // "01:15". With no day results this month, both texts stay "00:00"
                            // even if a carried balance exists.
                            runningMinutes += balanceMonthBefore;
                            TimeSpan accumulatedSpan = TimeSpan.FromMinutes(runningMinutes);
                            string accumulatedSign = "";
                            if (accumulatedSpan.TotalHours < 0.0)
                            {
                                accumulatedSign = "-";
                            }
                            hours = (int)accumulatedSpan.TotalHours;
                            string accumulatedHoursText = hours.ToString().Replace("-", "");
                            if (accumulatedHoursText.Length < 2)
                            {
                                accumulatedHoursText = "0" + accumulatedHoursText;
                            }
                            minutes = accumulatedSpan.Minutes;
                            string accumulatedMinutesText = minutes.ToString().Replace("-", "");
                            if (accumulatedMinutesText.Length < 2)
                            {
                                accumulatedMinutesText = "0" + accumulatedMinutesText;
                            }
                            packageHoursBalanceMonthAccumulated = $"{accumulatedSign}{accumulatedHoursText}:{accumulatedMinutesText}";
                        }
                        // The day's own hour-bank result comes from its aggregate, and its id is
                        // passed on to AddDay. The calculated Total and the manual TotalManual are
                        // both formatted and passed separately, whatever the approval state.
                        if (currentResume != null)
                        {
                            hprId = currentResume.IdHoursPackageResume;
                            TimeSpan dayResumeSpan = TimeSpan.FromMinutes(currentResume.Total);
                            string originalSign = "";
                            if (dayResumeSpan.TotalHours < 0.0)
                            {
                                originalSign = "-";
                            }
                            int hours = (int)dayResumeSpan.TotalHours;
                            string originalHoursText = hours.ToString().Replace("-", "");
                            if (originalHoursText.Length < 2)
                            {
                                originalHoursText = "0" + originalHoursText;
                            }
                            int minutes = dayResumeSpan.Minutes;
                            string originalMinutesText = minutes.ToString().Replace("-", "");
                            if (originalMinutesText.Length < 2)
                            {
                                originalMinutesText = "0" + originalMinutesText;
                            }
                            packageHoursBalanceDayOriginal = $"{originalSign}{originalHoursText}:{originalMinutesText}";
                            dayResumeSpan = TimeSpan.FromMinutes(currentResume.TotalManual);
                            string manualSign = "";
                            if (dayResumeSpan.TotalHours < 0.0)
                            {
                                manualSign = "-";
                            }
                            hours = (int)dayResumeSpan.TotalHours;
                            string manualHoursText = hours.ToString().Replace("-", "");
                            if (manualHoursText.Length < 2)
                            {
                                manualHoursText = "0" + manualHoursText;
                            }
                            minutes = dayResumeSpan.Minutes;
                            string manualMinutesText = minutes.ToString().Replace("-", "");
                            if (manualMinutesText.Length < 2)
                            {
                                manualMinutesText = "0" + manualMinutesText;
                            }
                            packageHoursBalanceDayManual = $"{manualSign}{manualHoursText}:{manualMinutesText}";
                            // The effective day balance is set only for approved results, taking
                            // the manual text when the result is marked manual. Unapproved results
                            // leave it at "00:00", while the original and manual texts still carry
                            // their values.
                            if (currentResume.Approved)
                            {
                                if (currentResume.Manual)
                                {
                                    packageHoursBalanceDay = packageHoursBalanceDayManual;
                                }
                                else
                                {
                                    packageHoursBalanceDay = packageHoursBalanceDayOriginal;
                                }
                            }
                        }
                        // Night work is formatted directly with "HH:mm", unlike the neighbouring
                        // fields, so it is never left empty.
                        string nightWork = workResume.NightWork.ToString("HH:mm");
                        string extraHoursManualValue = workResume.ExtraHoursManualValue.DateTimeToStringOnlyHourAbbreviated();
                        bool closed = workResume.Closed;
                        bool closedToEmployees = workResume.ClosedToEmployees;
                        string observations = workResume.Observations;
                        // Per-type extra-hour columns start empty, or as "00:00" when HH:mm format
                        // is requested. A day without records of a type still shows the
                        // placeholder matching the chosen format.
                        string extraHoursDefault = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursFirstExtraHour = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursSecondExtraHour = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursThirdExtraHour = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursSaturdays = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursSundays = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursHolidays = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursDay = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursNight = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursNocturnal = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursUntilLimit = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursAfterLimit = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursWorkOnHolidays = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursWorkOnSundays = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursWorkOnSaturdays = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursFirstExtraHourNight = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursSecondExtraHourNight = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursOnDayOffNight = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string extraHoursOnDayOff = ((!paramExtraHoursFormatHHmm) ? "" : "00:00");
                        string zoneName = "";
                        // Zone names of the day's movements are joined with " | " in movement
                        // order. Movements without a zone name are skipped and repeated names are
                        // kept. Nothing is looked up when the zone table is null or empty.
                        if (showZones && currentMovements != null && pLogic.AuxiliarTables.Zones != null && pLogic.AuxiliarTables.Zones.Count > 0)
                        {
                            foreach (MovementDto movement in currentMovements)
                            {
                                string movementZoneName = pLogic.Core.GetZoneName(movement);
                                if (!string.IsNullOrEmpty(movementZoneName))
                                {
                                    zoneName += ((zoneName == "") ? movementZoneName : (" | " + movementZoneName));
                                }
                            }
                        }
                        // Per-type columns are filled only with getParamExtraHours. A record's
                        // value is its Quantity times the Factor of its type from the cached
                        // table, or 0 when the type is not found. With two records of the same
                        // type on one day, the later overwrites the earlier.
                        if (getParamExtraHours && extraHours != null && extraHours.Count > 0)
                        {
                            List<ExtraHourDto> dayExtraHours = extraHours.Where((ExtraHourDto x) => x.Date.Date == currentDate.Date).ToList();
                            if (dayExtraHours != null && dayExtraHours.Count > 0)
                            {
                                // The day-off total accumulates instead of overwriting. OnDayOff
                                // records always add. Saturday, Sunday and Holiday records add
                                // only when extraHoursSaturdaySundayHolidayHasDayOff is set, and
                                // they still fill their own columns.
                                decimal dayOffHours = default(decimal);
                                foreach (ExtraHourDto extraHoursDto in dayExtraHours)
                                {
                                    decimal weightedHours = extraHoursDto.Quantity * (pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault((TypeExtraHourDto z) => z.IdTypeExtraHours == extraHoursDto.IdTypeExtraHours)?.Factor ?? 0m);
                                    // In HH:mm mode the weighted value goes through
                                    // HoursToHourFormat. Otherwise it is rounded to two decimals
                                    // and printed in the current culture, so 2 hours at factor 1.5
                                    // gives 3.
                                    string weightedHoursText = (paramExtraHoursFormatHHmm ? decimal.ToDouble(weightedHours).HoursToHourFormat() : Math.Round(weightedHours, 2).ToString());
                                    if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault)
                                    {
                                        extraHoursDefault = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour)
                                    {
                                        extraHoursFirstExtraHour = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour)
                                    {
                                        extraHoursSecondExtraHour = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour)
                                    {
                                        extraHoursThirdExtraHour = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSaturdays)
                                    {
                                        extraHoursSaturdays = weightedHoursText;
                                        if (extraHoursSaturdaySundayHolidayHasDayOff)
                                        {
                                            dayOffHours += weightedHours;
                                        }
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays)
                                    {
                                        extraHoursSundays = weightedHoursText;
                                        if (extraHoursSaturdaySundayHolidayHasDayOff)
                                        {
                                            dayOffHours += weightedHours;
                                        }
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays)
                                    {
                                        extraHoursHolidays = weightedHoursText;
                                        if (extraHoursSaturdaySundayHolidayHasDayOff)
                                        {
                                            dayOffHours += weightedHours;
                                        }
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDay)
                                    {
                                        extraHoursDay = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNight)
                                    {
                                        extraHoursNight = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal)
                                    {
                                        extraHoursNocturnal = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit)
                                    {
                                        extraHoursUntilLimit = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit)
                                    {
                                        extraHoursAfterLimit = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOff)
                                    {
                                        // OnDayOff records have no column of their own; their
                                        // weighted hours reach the row only through
                                        // extraHoursOnDayOff.
                                        dayOffHours += weightedHours;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnHolidays)
                                    {
                                        extraHoursWorkOnHolidays = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSundays)
                                    {
                                        extraHoursWorkOnSundays = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays)
                                    {
                                        extraHoursWorkOnSaturdays = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHourNight)
                                    {
                                        extraHoursFirstExtraHourNight = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHourNight)
                                    {
                                        extraHoursSecondExtraHourNight = weightedHoursText;
                                    }
                                    else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOffNight)
                                    {
                                        extraHoursOnDayOffNight = weightedHoursText;
                                    }
                                }
                                // This is written whenever the day has any extra-hour record. It
                                // shows zero in the chosen format when no record counts as day
                                // off.
                                extraHoursOnDayOff = (paramExtraHoursFormatHHmm ? decimal.ToDouble(dayOffHours).HoursToHourFormat() : Math.Round(dayOffHours, 2).ToString());
                            }
                        }
                        // With showColor off, the record's colors are replaced by black text on
                        // white. The rows for days without a record are not affected.
                        if (!showColor)
                        {
                            fontColor = "Black";
                            backgroundColor = "White";
                        }
                        // Daytime work is full effective time minus night work, passed as
                        // hour-format text.
                        TimeSpan diurnalWork = workResume.FullEfectiveWorkHoursTimeSpan - workResume.NightWorkTimeSpan;
                        bool isOnVacancies = workResume.IsOnVacancies;
                        bool isOnAbsences = workResume.IsOnAbsences;
                        // For a role with OnlyIsDataBool, and with
                        // OnlyShowToRolesOnlyIsDataDaysWithErrors on, only days with exceptions
                        // are emitted. Other roles get every day. The fault flag is set by an
                        // exception, by a stored fault, or by lateness when includeLateOnFault is
                        // on. The last three arguments are "S"/"N" for vacation, absence and a
                        // schedule id equal to AppIdentifiers.idSchedules.
                        if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors || hasErrors)
                        {
                            AddDay(workResumeReportViewModel, employeeDto, departmentDto.Name, function, workResume.Date, workResume.IdWorkResume, isOnAbsences, extraHours1 != "00:00", lateTimeHours != "00:00", hasErrors || fault || (includeLateOnFault && lateTimeHours != "00:00"), strIn1, strOut1, strIn2, strOut2, strIn3, strOut3, strIn4, strOut4, strIn5, strOut5, expectedHours, efectiveHours, extraHours1, lateTimeHours, obs, absenceDescription, hasErrors, hoursExpectedWork, hoursEfectiveWork, hoursLateTime, hoursExtra, fontColor, backgroundColor, schedule.Name, packageHoursMonthBefore, packageHoursBalanceDay, packageHoursBalanceMonth, packageHoursBalanceMonthAccumulated, MIn1, MOut1, MIn2, MOut2, MIn3, MOut3, MIn4, MOut4, MIn5, MOut5, workResume.StartOfDay, workResume.EndOfDay, nightWork, extraHoursText, extraHoursManualValue, packageHoursBalanceDayManual, hprId, packageHoursBalanceDayOriginal, closed, movText, exists: true, fault, extraHoursDefault, extraHoursFirstExtraHour, extraHoursSecondExtraHour, extraHoursThirdExtraHour, extraHoursSaturdays, extraHoursSundays, extraHoursHolidays, extraHoursDay, extraHoursNight, extraHoursNocturnal, extraHoursUntilLimit, extraHoursAfterLimit, extraHoursOnDayOff, extraHoursWorkOnHolidays, extraHoursWorkOnSundays, extraHoursWorkOnSaturdays, extraHoursFirstExtraHourNight, extraHoursSecondExtraHourNight, extraHoursOnDayOffNight, zoneName, efectiveWorkHoursManual, efectiveWorkHoursManualValue, workedHours, fullEfectiveWorkHours, closedToEmployees, observations, diurnalWork.TimeSpanToHourFormat(), isOnVacancies ? "S" : "N", isOnAbsences ? "S" : "N", (schedule.IdSchedules == AppIdentifiers.idSchedules) ? "S" : "N");
                        }
                        continue;
                    }
                    // A day without a stored record becomes a row only when AllDaysInReports or
                    // ShowExpectedHoursInAllReportDays is on.
                    if (!pLogic.Parameters.ParametersDto.AllDaysInReports && !pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                    {
                        continue;
                    }
                    // Day bounds default to the calendar day and are replaced by the schedule's
                    // start and end when a schedule applies. These bounds also decide which
                    // absences and vacations overlap the day.
                    DateTime startDay = currentDate;
                    DateTime endOfDay = startDay.GetEndDay();
                    string scheduleMinWorkHours = "";
                    string absenceInfo = "";
                    string scheduleName = "";
                    string absenceBackColor = "";
                    string absenceTextColor = "";
                    bool hasAbsences = false;
                    bool hasVacations = false;
                    if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                    {
                        // A schedule applies only when the dictionary holds the date, the employee
                        // has a schedule that day, and the day is not a holiday for the employee.
                        // A holiday therefore leaves expected hours empty.
                        if (dictionaryScheduleDay.ContainsKey(currentDate.Date) && dictionaryScheduleDay[currentDate.Date].EmployeeHasSchedule && !pLogic.Core.VerifyHolidays(currentDate, idEmployee))
                        {
                            ScheduleDto scheduleDto = dictionaryScheduleDay[currentDate.Date];
                            scheduleName = scheduleDto.Name;
                            scheduleMinWorkHours = scheduleDto.MinWorkHours.ToString("HH:mm");
                            startDay = scheduleDto.StartOfDay;
                            endOfDay = scheduleDto.EndOfDay;
                        }
                        // An absence overlaps when it starts no later than the day's end and ends
                        // no earlier than its start. The first overlapping absence supplies the
                        // colors. The info text covers all overlapping absences, using the same
                        // details/code/name precedence as above.
                        List<AbsenceWithReasonDto> dayAbsences = allAbsences.Where((AbsenceWithReasonDto x) => x.Absence.StartDate <= endOfDay && x.Absence.EndDate >= startDay).ToList();
                        if (dayAbsences != null && dayAbsences.Count > 0)
                        {
                            AbsenceWithReasonDto firstAbsence = dayAbsences.First();
                            hasAbsences = true;
                            AddEmployee(workResumeReportViewModel.SelectedEmployeesAbsences, employeeDto, departmentDto.Name, function);
                            absenceBackColor = firstAbsence.Reason.BackColor;
                            absenceTextColor = firstAbsence.Reason.TextColor;
                            absenceInfo = ((!showAbsenceDetails) ? ((!showAbsenceCode) ? ((!showAbsenceOnlyName) ? Utils.BuildAbsenceInfo(dayAbsences, false, false, false) : Utils.BuildAbsenceInfo(dayAbsences, false, false, true)) : Utils.BuildAbsenceInfo(dayAbsences, false, true, false)) : Utils.BuildAbsenceInfo(dayAbsences, true, false, false));
                        }
                        // Any overlapping vacation adds the localized vacations label, joined with
                        // " | " after existing absence text.
                        hasVacations = allVacations.Where((VacationDto x) => x.StartDate <= endOfDay && x.EndDate >= startDay).ToList().Count > 0;
                        if (hasVacations)
                        {
                            absenceInfo = ((!(absenceInfo.Trim() == "")) ? (absenceInfo + " | " + global::track.resources.Resources.Localization.Resx.Vacations) : global::track.resources.Resources.Localization.Resx.Vacations);
                        }
                    }
                    // Without AllDaysInReports, a day with no applicable schedule is dropped.
                    // ShowExpectedHoursInAllReportDays alone therefore adds rows only for
                    // scheduled, non-holiday days.
                    if (!pLogic.Parameters.ParametersDto.AllDaysInReports && scheduleMinWorkHours == "")
                    {
                        continue;
                    }
                    string textColor = string.Empty;
                    string backColor = string.Empty;
                    // The info column starts from the DescriptionToAppearInDaysWithoutSchedule
                    // parameter. The holiday label is appended only inside the color block, so it
                    // appears only when ShowAbsencesColor is on.
                    string extraInfo = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                    // Colors are chosen in this order: absence, vacation, holiday, weekend. With
                    // ShowAbsencesColor off, both colors stay empty.
                    if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                    {
                        if (hasAbsences)
                        {
                            textColor = absenceTextColor;
                            backColor = absenceBackColor;
                        }
                        else if (hasVacations)
                        {
                            backColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                            textColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        }
                        else if (pLogic.Core.VerifyHolidays(currentDate, idEmployee))
                        {
                            backColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                            textColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                            extraInfo += $" - {Resx.Holiday}";
                        }
                        else if (currentDate.IsWeekend())
                        {
                            backColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                            textColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                        }
                    }
                    // Under the role restriction these rows are never emitted, since they cannot
                    // carry errors. The id is a new Guid per row when randomId is set, otherwise
                    // Guid.Empty for every such row. Punch, hour-bank and extra columns are empty
                    // or null, and the schedule flag is always "S".
                    if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                    {
                        Guid idDay = (randomId ? Guid.NewGuid() : Guid.Empty);
                        AddDay(workResumeReportViewModel, employeeDto, departmentDto.Name, function, currentDate, idDay, hasAbsences, false, false, false, "", "", "", "", "", "", "", "", "", "", scheduleMinWorkHours, "", "", "", extraInfo, absenceInfo, false, 0f, 0f, 0f, 0f, textColor, backColor, scheduleName, "", "", "", "", null, null, null, null, null, null, null, null, null, null, startDay, endOfDay, "", "", "", "", null, "", false, "", false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, "", "", "", false, "", "", hasVacations ? "S" : "N", hasAbsences ? "S" : "N", "S");
                    }
                }
                // The totals row is built only with getResume. Unjustified and late totals add the
                // hours and minutes of the absences whose reason is the fault or late reason id.
                // The absences come from the employee's first aggregate.
                if (getResume)
                {
                    decimal totalExtraHoursFactor150 = 0m;
                    decimal totalExtraHoursFactor175 = 0m;
                    decimal totalExtraHoursSunday = 0m;
                    decimal totalExtraHoursHoliday = 0m;
                    decimal totalNocturnal = 0m;
                    TimeSpan totalUnjustified = TimeSpan.Zero;
                    TimeSpan totalLate = TimeSpan.Zero;
                    foreach (AbsenceWithReasonDto absence in allAbsences)
                    {
                        if (absence.Reason.IdReasons == AppIdentifiers.idReasonsFault)
                        {
                            // Hours and minutes build the TimeSpan, so 1:30 plus 0:45 totals 2.25
                            // hours.
                            totalUnjustified += new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                        }
                        if (absence.Reason.IdReasons == AppIdentifiers.idReasonsLate)
                        {
                            totalLate += new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                        }
                    }
                    // Extra-hour totals use raw quantities, not weighted ones, each rounded to two
                    // decimals before adding. Factors 1.5 and 1.75 are checked before the type, so
                    // a Sunday record with factor 1.5 counts in the first bucket. Records matching
                    // neither a factor nor the Sunday, Holiday or Nocturnal types are left out.
                    foreach (ExtraHourDto extraHourDto in extraHours)
                    {
                        decimal quantity = extraHourDto.Quantity;
                        decimal factor = pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault((TypeExtraHourDto x) => x.IdTypeExtraHours == extraHourDto.IdTypeExtraHours)?.Factor ?? 0m;
                        if (factor == 1.5m)
                        {
                            totalExtraHoursFactor150 += Math.Round(quantity, 2);
                        }
                        else if (factor == 1.75m)
                        {
                            totalExtraHoursFactor175 += Math.Round(quantity, 2);
                        }
                        else if (extraHourDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays)
                        {
                            totalExtraHoursSunday += Math.Round(quantity, 2);
                        }
                        else if (extraHourDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays)
                        {
                            totalExtraHoursHoliday += Math.Round(quantity, 2);
                        }
                        else if (extraHourDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal)
                        {
                            totalNocturnal += Math.Round(quantity, 2);
                        }
                    }
                    // Numeric totals use "0.##" with the invariant culture, so 2.5 prints "2.5", 3
                    // prints "3" and 2.25 prints "2.25". Expected, Efective and Extra are the
                    // hh:mm sums over days with a stored record, formatted with
                    // TimeSpanToHourFormat.
                    workResumeReportViewModel.Totals.Add(new WorkResumeTotalViewModel
                    {
                        IdEmployee = idEmployee,
                        Number = employeeDto.Number,
                        Name = employeeDto.Name,
                        Function = function,
                        Department = departmentDto.Name,
                        TotalExtraHours1 = totalExtraHoursFactor150.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalExtraHours2 = totalExtraHoursFactor175.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalExtraHoursSunday = totalExtraHoursSunday.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalExtraHoursHoliday = totalExtraHoursHoliday.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalNocturnal = totalNocturnal.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalInjustified = totalUnjustified.TotalHours.ToString("0.##", CultureInfo.InvariantCulture),
                        TotalLate = totalLate.TotalHours.ToString("0.##", CultureInfo.InvariantCulture),
                        Expected = totalExpected.TimeSpanToHourFormat(),
                        Efective = totalWorked.TimeSpanToHourFormat(),
                        Extra = totalExtra.TimeSpanToHourFormat()
                    });
                }
            }
            // Employees skipped for missing data leave no trace in the returned model.
            return workResumeReportViewModel;
        }
    }
}
