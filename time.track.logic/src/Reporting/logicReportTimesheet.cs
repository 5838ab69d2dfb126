/*
 * Builds the rows of a per-employee timesheet report from daily work records, which arrive already
 * computed. ConsultData loads the records for all selected employees in one call. For each
 * employee it walks those records in date order with a date cursor, and can insert placeholder
 * rows for days that have no record. Each record day passing the role filter becomes a full row
 * with up to ten formatted movements, hour differences, month-to-date sums, extra hours and cost
 * center allocation. GetMovementLocation matches each movement to the device that registered it.
 * The three Build methods define the schemas of the tables handed back through ref parameters, and
 * the positional Rows.Add calls depend on their column order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace Reporting
{
    /// <summary>
    /// Stateless holder of static methods. Every call to ConsultData creates fresh tables and
    /// shares nothing with other calls.
    /// </summary>
    public class logicReportTimesheet
    {
        /// <summary>
        /// Fills result with one row per reported day, selectedEmployees with one row per employee
        /// who has records, and totalEmployees with percentages summed per cost center code. It
        /// returns the same table object it assigns to result. The three ref arguments are
        /// replaced, not appended to, so any tables the caller passes in are discarded. The search
        /// range drives everything: records are fetched from the first of searchStart's month, but
        /// rows are only produced from searchStart onward.
        /// </summary>
        public static DataTable ConsultData(
            time.track.logic.Logic pLogic,
            ArrayList selectedIdEmployees,
            DateTime searchStart,
            DateTime searchStop,
            ref DataTable result,
            ref DataTable selectedEmployees,
            ref DataTable totalEmployees)
        {
            // Each entry is turned into a Guid through its string form. This runs before the try
            // block, so an id that is not a Guid throws straight to the caller instead of being
            // logged, and no tables are assigned in that case.
            var selectedEmployeesList = selectedIdEmployees
                .Cast<object>()
                .Select(x => Guid.Parse(x.ToString()))
                .ToList();

            // The empty tables are created before the try so the caller always gets tables with
            // the full schema. If an exception is logged midway, the rows added up to that point
            // remain in them.
            result = BuildResultTable();
            selectedEmployees = BuildSelectedEmployeesTable();
            totalEmployees = BuildTotalEmployeesTable();

            try
            {
                // Records are loaded from day 1 of searchStart's month, not from searchStart
                // itself. The earlier days are never printed, but the month-to-date sums below
                // need them. For example, searchStart on 15 March loads from 1 March, so the row
                // for 20 March can sum 1 to 19 March.
                DateTime dtSearchStart = new DateTime(searchStart.Year, searchStart.Month, 1);

                // One query covers all selected employees. The per-employee loop then filters this
                // list in memory instead of querying again. The seven false flags are passed as
                // they stand.
                List<WorkResumeAggregateDto> workResumesAll = pLogic.Database.GetWorkResumeAggregate(
                    selectedEmployeesList,
                    dtSearchStart,
                    searchStop,
                    false,
                    false,
                    false,
                    false,
                    false,
                    false,
                    false);

                // Everything below runs once per employee. The schedules, cost center allocation
                // and movement tables are loaded per employee because their queries take a single
                // id.
                foreach (Guid idEmployees in selectedEmployeesList)
                {
                    string idEmployee = idEmployees.ToString();

                    // The dictionary is keyed by calendar date and looked up with tempDate.Date in
                    // the gap loops. Its range starts a day before searchStart and ends at the end
                    // of the day after searchStop, so the first and last report days are covered.
                    Dictionary<DateTime, ScheduleDto> schedules = pLogic.Core.GetSchedulesDictionary(
                        idEmployees,
                        searchStart.AddDays(-1),
                        SharedUtils.GetEndDay(searchStop.AddDays(1)),
                        false);

                    // Allocation rows for the search range. Each record day is later matched
                    // against them by employee id and start date to fill the affectation and
                    // costCenterCode columns.
                    DataTable dtCostCenterAllocation = pLogic.DbMethods.GetEmployeesCostCenterAllocation(
                        idEmployee,
                        searchStart,
                        searchStop);

                    // Movements from a day before to a day after the range, which
                    // GetMovementLocation searches for each movement time to find its device. A
                    // movement outside this window finds no row and so adds no device.
                    DataTable dtLastEmployeeMoves = pLogic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(
                        idEmployee,
                        searchStart.AddDays(-1),
                        searchStop.AddDays(1),
                        false);

                    // The records are assumed to be in ascending date order. The date cursor and
                    // the gap rows below only advance forward and cannot go back for an
                    // out-of-order record.
                    List<WorkResumeAggregateDto> listByEmployees = workResumesAll
                        .Where(x => x.WorkResume.IdEmployee == idEmployees)
                        .ToList();

                    // employeeNumber stays 0 when no record in the period was processed. The
                    // trailing filler loop treats 0 as the signal to look up the employee's
                    // details itself.
                    int employeeNumber = 0;
                    string name = string.Empty;
                    string department = string.Empty;
                    string rhEmployeeNumber = string.Empty;
                    string scheduleName = string.Empty;
                    // Date cursor for the days already written. It starts at searchStart, and
                    // after each record it points to the day after that record. The gap loop fills
                    // the days between the cursor and the next record, and the trailing loop fills
                    // from the cursor to searchStop.
                    DateTime tempDate = searchStart;

                    // With no records the employee gets no selectedEmployees row and no record
                    // rows. Only the trailing loop can still produce rows for them, starting from
                    // searchStart.
                    if (listByEmployees != null && listByEmployees.Count > 0)
                    {
                        string costCenter = string.Empty;
                        string dislocatedText = string.Empty;
                        string profession = string.Empty;

                        // Employee master data supplies the cost center name, the dislocated flag
                        // and the profession. These stay empty strings when the employee is not in
                        // the auxiliary table.
                        EmployeeDto employe = pLogic.AuxiliarTables.Employees
                            .FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));

                        if (employe != null)
                        {
                            // A null cost center id is replaced by AppIdentifiers.idCostCenter, so
                            // null and that value both take the database lookup in the else
                            // branch. Any other id is resolved from the cached cost center list,
                            // and an unknown id leaves the name empty.
                            Guid idCostCenter = employe.IdCostCenter ?? AppIdentifiers.idCostCenter;

                            if (idCostCenter != AppIdentifiers.idCostCenter)
                            {
                                CostCenterDto cc = pLogic.AuxiliarTables.CostCenters
                                    .FirstOrDefault(c => c.IdCostCenter == idCostCenter);

                                if (cc != null)
                                {
                                    costCenter = cc.Name;
                                }
                            }
                            else
                            {
                                DataTable costCenterDt = pLogic.DbMethods.GetEmployeesCostCenter(idEmployee);

                                if (costCenterDt != null && costCenterDt.Rows.Count > 0)
                                {
                                    // Only the first returned row's name column is used.
                                    costCenter = costCenterDt.Rows[0]["name"].ToString();
                                }
                            }

                            // The flag is turned into the literal yes or no text shown in the
                            // dislocatedText column.
                            dislocatedText = employe.Dislocated ? "Sim" : "Não";
                            profession = employe.Profession;
                        }

                        // Each record carries an equal share of 100 percent, rounded to two
                        // decimals. The count includes records from the start of the month before
                        // searchStart. For example, 3 records give 33.33 for the totals table and
                        // "33.3" as the row text.
                        double percentage = Math.Round((1.0 / listByEmployees.Count) * 100.0, 2);
                        double percentageFirst = Math.Round(percentage, 1);
                        string formattedNumber = percentageFirst.ToString("F1");

                        foreach (WorkResumeAggregateDto workResume in listByEmployees)
                        {
                            // Records between the first of the month and searchStart were loaded
                            // only for the month sums. They produce no row, and the date cursor
                            // does not advance for them.
                            if (workResume.WorkResume.Date < searchStart)
                            {
                                continue;
                            }

                            string idWorkResult = workResume.WorkResume.IdWorkResume.ToString();
                            // These header values are overwritten by every processed record, so
                            // after the loop they hold the last record's values. The trailing rows
                            // and the selectedEmployees row use them.
                            employeeNumber = workResume.Employee.Number;
                            name = workResume.Employee.Name;

                            department = workResume.Department.Name;
                            rhEmployeeNumber = workResume.Employee.RhEmployeeNumber;
                            // A record without a schedule gives an empty schedule name.
                            scheduleName = workResume.Schedule?.Name ?? string.Empty;

                            DateTime startOfDay = workResume.WorkResume.StartOfDay;
                            DateTime endOfDay = workResume.WorkResume.EndOfDay;

                            DateTime tempDay = workResume.WorkResume.Date;

                            // Gap rows are only produced when at least one of these two parameters
                            // is on. With both off, days without a record are not shown and the
                            // cursor just moves one day per record.
                            if (pLogic.Parameters.ParametersDto.AllDaysInReports ||
                                pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                            {
                                // Writes one placeholder row per missing day until the cursor
                                // reaches this record's date. For example, with the cursor on the
                                // 3rd and a record on the 6th, the 3rd, 4th and 5th are
                                // considered.
                                while (tempDate < tempDay)
                                {
                                    string scheduleMinWorkHours = string.Empty;
                                    string absenceInfoAux = string.Empty;
                                    string scheduleRealUsed = string.Empty;
                                    string scheduleTextColor = string.Empty;
                                    string scheduleBackColor = string.Empty;

                                    bool haveAbsenceInformation = false;
                                    bool vacationInformation = false;

                                    // The schedule and absence data is only gathered when expected
                                    // hours are shown. Without it, scheduleMinWorkHours stays
                                    // empty.
                                    if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                                    {
                                        DateTime tempDateSchedule = tempDate.Date;
                                        DateTime tempEndOfDay = tempDateSchedule.AddDays(1).AddSeconds(-1);
                                        bool scheduleIsento = false;

                                        // A day counts as scheduled only if the dictionary has it,
                                        // the employee has a schedule that day, and it is not a
                                        // holiday for the employee. Otherwise the absence query
                                        // keeps the whole calendar day, from 00:00:00 to 23:59:59,
                                        // as its window, and exemption stays false.
                                        if (schedules.ContainsKey(tempDate.Date) &&
                                            schedules[tempDate.Date].EmployeeHasSchedule &&
                                            !pLogic.Core.VerifyHolidays(tempDate, idEmployee))
                                        {
                                            ScheduleDto schedule = schedules[tempDate.Date];
                                            scheduleMinWorkHours = schedule.MinWorkHours.ToString("HH:mm");
                                            tempDateSchedule = schedule.StartOfDay;
                                            tempEndOfDay = schedule.EndOfDay;
                                            scheduleIsento = schedule.Isento;
                                        }

                                        // Absence rows for the day's window. When there are any,
                                        // the first row gives the colors and all of them are
                                        // joined by BuildAbsenceInfo.
                                        DataTable absenceInformation = pLogic.DbMethods.GetEmployeeAbsencesFromDate(
                                            idEmployee,
                                            tempDateSchedule,
                                            tempEndOfDay,
                                            tempDate,
                                            scheduleIsento,
                                            false,
                                            true);

                                        if (absenceInformation != null && absenceInformation.Rows.Count > 0)
                                        {
                                            haveAbsenceInformation = true;
                                            scheduleRealUsed = absenceInformation.Rows[0]["backColor"].ToString();
                                            scheduleTextColor = absenceInformation.Rows[0]["textColor"].ToString();
                                            absenceInfoAux = time.track.logic.Utils.BuildAbsenceInfo(
                                                absenceInformation,
                                                false,
                                                false,
                                                false);
                                        }

                                        vacationInformation = pLogic.Core.IsEmployeeOnVacations(
                                            idEmployee,
                                            tempDate,
                                            out int totalHours);

                                        // Vacation is appended to any absence text with a " | "
                                        // separator, or used alone when there was none.
                                        if (vacationInformation)
                                        {
                                            absenceInfoAux = absenceInfoAux.Trim() == ""
                                                ? Resx.Vacations
                                                : absenceInfoAux + " | " + Resx.Vacations;
                                        }
                                    }

                                    // When only the expected-hours parameter is on, days without
                                    // an active, non-holiday schedule are skipped entirely. Only
                                    // the cursor moves on.
                                    if (!pLogic.Parameters.ParametersDto.AllDaysInReports &&
                                        scheduleMinWorkHours == "")
                                    {
                                        tempDate = tempDate.AddDays(1);
                                        continue;
                                    }

                                    string backColor = string.Empty;
                                    string textColor = string.Empty;
                                    string descriptionToAppearInDaysWithoutSchedule =
                                        pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;

                                    // Colors are chosen in priority order. A found absence blocks
                                    // every other choice, then come vacation, holiday and weekend.
                                    // Any exception in this block is swallowed, so the day is
                                    // still written.
                                    if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                                    {
                                        try
                                        {
                                            if (!haveAbsenceInformation)
                                            {
                                                if (vacationInformation)
                                                {
                                                    backColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                                                    textColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                                                }
                                                else if (pLogic.Core.VerifyHolidays(tempDate, idEmployee))
                                                {
                                                    backColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                                                    textColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                                    descriptionToAppearInDaysWithoutSchedule += " - " + Resx.Holiday;
                                                }
                                                else if (time.track.logic.Utils.IsWeekend(tempDate))
                                                {
                                                    backColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                                    textColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // Invalid color. Ignore it
                                        }
                                    }

                                    // Rows are withheld only when the current user's role has
                                    // OnlyIsDataBool set and the parameter limits such roles to
                                    // days with errors. Gap rows have no error flag, so they never
                                    // pass for those roles.
                                    if ((!pLogic.EmployeeDetails.Role.OnlyIsDataBool ||
                                         !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors))
                                    {
                                        // The order of these 33 values must follow the columns of
                                        // BuildResultTable. Movement, hours, absence, device,
                                        // allocation and percentage columns are empty strings for
                                        // a missing day.
                                        result.Rows.Add(
                                            idEmployee,
                                            rhEmployeeNumber,
                                            name,
                                            profession,
                                            string.Empty,
                                            costCenter,
                                            dislocatedText,
                                            tempDate,
                                            time.track.logic.Utils.GetWeekDayName(tempDate, 0),
                                            scheduleName,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty);
                                    }

                                    tempDate = tempDate.AddDays(1);
                                }
                            }

                            // Moves the cursor past this record's day. If the gap loop ran, the
                            // cursor equals the record date at this point, so it ends on the
                            // following day.
                            tempDate = tempDate.AddDays(1);

                            string mov1 = string.Empty;
                            string mov2 = string.Empty;
                            string mov3 = string.Empty;
                            string mov4 = string.Empty;
                            string mov5 = string.Empty;
                            string mov6 = string.Empty;
                            string mov7 = string.Empty;
                            string mov8 = string.Empty;
                            string mov9 = string.Empty;
                            string mov10 = string.Empty;

                            string nameDay = time.track.logic.Utils.GetWeekDayName(tempDay, 0);
                            int numberWeek = time.track.logic.Utils.GetWeekCalc(tempDay);

                            // Distinct, non-empty device names of this day's movements, later
                            // joined with ", " into the devices column.
                            List<string> listDevices = new List<string>();

                            // A fixed date whose year fails the "Year > 2007" tests below, so it
                            // also serves as the default for movement slots that hold no time.
                            DateTime tempParsedDate = new DateTime(2000, 1, 1);
                            DateTime dt1 = new DateTime(2000, 1, 1);
                            DateTime dt2 = new DateTime(2000, 1, 1);
                            DateTime dt3 = new DateTime(2000, 1, 1);
                            DateTime dt4 = new DateTime(2000, 1, 1);
                            DateTime dt5 = new DateTime(2000, 1, 1);
                            DateTime dt6 = new DateTime(2000, 1, 1);
                            DateTime dt7 = new DateTime(2000, 1, 1);
                            DateTime dt8 = new DateTime(2000, 1, 1);
                            DateTime dt9 = new DateTime(2000, 1, 1);
                            DateTime dt10 = new DateTime(2000, 1, 1);

                            // A movement slot is shown only when its year is after 2007. Otherwise
                            // the column stays an empty string. M1 to M10 fill movEntry1,
                            // movExit1, movEntry2 and so on in that order.
                            if (workResume.WorkResume.M1.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M1;
                                mov1 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                // A trailing * marks a movement that falls on or after midnight of
                                // the day after the record's date. For example, a record dated the
                                // 10th with a movement at 01:30 on the 11th gets a *.
                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov1 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                // Only the device name is used from the lookup. A device already
                                // in the list or an empty name is not added again.
                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M2.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M2;
                                mov2 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov2 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M3.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M3;
                                mov3 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov3 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M4.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M4;
                                mov4 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov4 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M5.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M5;
                                mov5 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov5 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M6.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M6;
                                mov6 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov6 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M7.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M7;
                                mov7 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov7 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M8.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M8;
                                mov8 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov8 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            if (workResume.WorkResume.M9.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M9;
                                mov9 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov9 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            // The tenth slot fills movExit5, the last movement column.
                            if (workResume.WorkResume.M10.Year > 2007)
                            {
                                tempParsedDate = workResume.WorkResume.M10;
                                mov10 = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(tempParsedDate);

                                if (tempParsedDate >= tempDay.Date.AddDays(1))
                                {
                                    mov10 += "*";
                                }

                                (string device, string location, string obs) = GetMovementLocation(pLogic, dtLastEmployeeMoves, tempParsedDate);

                                if (!listDevices.Contains(device) && !string.IsNullOrEmpty(device))
                                {
                                    listDevices.Add(device);
                                }
                            }

                            // The expected and effective time values are formatted for display.
                            // The numeric hour fields read further down are used for the
                            // difference calculations.
                            DateTime minWorkHours = workResume.WorkResume.MinWorkHours;
                            DateTime efectiveWorkHours = workResume.WorkResume.EfectiveWorkHours;
                            string stringMinWorkHours = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(minWorkHours);
                            string stringEfectiveWorkHours = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(efectiveWorkHours);
                            bool efectiveWorkHoursManual = workResume.WorkResume.EfectiveWorkHoursManual;
                            string efectiveWorkHoursManualValue = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(workResume.WorkResume.EfectiveWorkHoursManualValue);
                            // When the record's extra hours are approved, the stored display text
                            // is used as is. Otherwise the value is rebuilt from the per-item
                            // details, and it is "00:00" if there are none.
                            string extraHours = workResume.WorkResume.ExtraHoursToDisplay;

                            if (!workResume.WorkResume.ExtraHoursAproved)
                            {
                                extraHours = "00:00";

                                // Only detail rows marked extraHoursApproved count toward the sum.
                                DataTable workResumeExtraHoursDetails = pLogic.DbMethods.GetWorkResumeExtraHoursDetails(idWorkResult);

                                if (workResumeExtraHoursDetails != null && workResumeExtraHoursDetails.Rows.Count > 0)
                                {
                                    DateTime tempDateTime = DateTime.Now;
                                    // The sum is built as a time of day on today's date, and only
                                    // its Hour, Minute and Second are read later, so the date part
                                    // plays no role. For example, approved items of 01:20 and
                                    // 00:50 give 02:10. A total of 24 hours or more wraps into the
                                    // next day, and only the hours past midnight show.
                                    DateTime sumOfExtras = tempDateTime.Date;
                                    DateTime xExtraHoursEachDay;

                                    foreach (DataRow dataRow in workResumeExtraHoursDetails.Rows)
                                    {
                                        if (Convert.ToBoolean(dataRow["extraHoursApproved"]))
                                        {
                                            xExtraHoursEachDay = Convert.ToDateTime(dataRow["extraHours"]);
                                            tempDateTime = sumOfExtras.AddHours(xExtraHoursEachDay.Hour);
                                            tempDateTime = tempDateTime.AddMinutes(xExtraHoursEachDay.Minute);
                                            sumOfExtras = tempDateTime.AddSeconds(xExtraHoursEachDay.Second);
                                        }
                                    }

                                    DateTime extraHoursRound = sumOfExtras;

                                    // Rounding works on the minute only, in steps of
                                    // MinTimeForExtraHours minutes. The loop checks one step-sized
                                    // slot of the hour per iteration. A value sitting exactly on a
                                    // slot boundary, such as 1:15 with 15-minute steps, is left as
                                    // it is, seconds included.
                                    if (pLogic.Parameters.ParametersDto.RoundExtraHours)
                                    {
                                        int extraTimeTol = Convert.ToInt32(pLogic.Parameters.ParametersDto.MinTimeForExtraHours);
                                        // The number of slots in an hour. With 15 this is 4 slots:
                                        // 0-14, 15-29, 30-44 and 45-59. A step of zero throws here
                                        // and ends the whole report through the outer catch. A
                                        // step over 60 gives 0 slots, and then no rounding
                                        // happens.
                                        int minuteTol = 60 / extraTimeTol;

                                        for (int i = 0; i < minuteTol; i++)
                                        {
                                            if (i == 0)
                                            {
                                                // The first slot only applies to minutes 1 to
                                                // step-1. Minute 0 is already whole and is not
                                                // touched.
                                                if (extraHoursRound.Minute > 0 && extraHoursRound.Minute < extraTimeTol)
                                                {
                                                    if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                    {
                                                        double maxTimeFraction = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;

                                                        // Rounds up when the minute is at least half a step,
                                                        // otherwise down to the full hour. With 15-minute
                                                        // steps, 1:10 becomes 1:15 and 1:04 becomes 1:00.
                                                        // Seconds are cleared either way.
                                                        if (extraHoursRound.Minute >= maxTimeFraction)
                                                        {
                                                            extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol - extraHoursRound.Minute);
                                                            extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                        }
                                                        else
                                                        {
                                                            extraHoursRound = extraHoursRound.AddMinutes(-extraHoursRound.Minute);
                                                            extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without round-up, any remainder in the first slot
                                                        // is cut, so 1:14 becomes 1:00.
                                                        extraHoursRound = extraHoursRound.AddMinutes(-extraHoursRound.Minute);
                                                        extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                    }
                                                }
                                            }
                                            else if (extraHoursRound.Minute > extraTimeTol * i &&
                                                     extraHoursRound.Minute < extraTimeTol * (i + 1))
                                            {
                                                // The same half-step rule is applied within a later
                                                // slot, using the offset from the slot start. With
                                                // 15-minute steps, 1:40 is 10 past 1:30 and becomes
                                                // 1:45, while 1:32 becomes 1:30. Rounding up from
                                                // the last slot reaches the next full hour. Once
                                                // moved onto a boundary, the value matches no later
                                                // slot because the tests are strict.
                                                if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                {
                                                    double maxTimeFraction = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                                    int tempMinuteValue = extraHoursRound.Minute - extraTimeTol * i;

                                                    if (tempMinuteValue >= maxTimeFraction)
                                                    {
                                                        extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol - tempMinuteValue);
                                                        extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                    }
                                                    else
                                                    {
                                                        int tempMin = extraHoursRound.Minute;
                                                        extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol * i - tempMin);
                                                        extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                    }
                                                }
                                                else
                                                {
                                                    // Rounding down moves the minute back to the slot
                                                    // start, so 1:44 becomes 1:30.
                                                    int tempMin = extraHoursRound.Minute;
                                                    extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol * i - tempMin);
                                                    extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                }
                                            }
                                        }
                                    }

                                    // Hour and minute are zero-padded to two digits to form
                                    // "HH:mm" text. Seconds are dropped.
                                    string hoursAux = extraHoursRound.Hour >= 10
                                        ? $"{extraHoursRound.Hour}"
                                        : $"0{extraHoursRound.Hour}";

                                    string minAux = extraHoursRound.Minute >= 10
                                        ? $"{extraHoursRound.Minute}"
                                        : $"0{extraHoursRound.Minute}";

                                    extraHours = $"{hoursAux}:{minAux}";
                                }
                            }

                            string extraHoursMonth = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(workResume.WorkResume.ExtraHours);
                            string lateTime = time.track.logic.Utils.DateTimeToStringOnlyHourAbbreviated(workResume.WorkResume.LateTime);
                            string scheduleCalendarName = workResume.WorkInformation.Name;
                            string absenceDescription = workResume.WorkResume.AbsenceDescription;

                            bool faults = false;
                            bool fault = workResume.WorkResume.Fault;

                            // A HasExceptions value of exactly 1 marks the day as having errors.
                            // This lets the row through the role filter below.
                            if (workResume.WorkResume.HasExceptions == 1)
                            {
                                faults = true;
                            }

                            float hoursExpectedWork = workResume.WorkResume.HoursExpectedWork;

                            // A manually entered effective value, when flagged, takes the place of
                            // the computed full value.
                            float hoursEfectiveWork =
                                efectiveWorkHoursManual
                                    ? workResume.WorkResume.HoursEfectiveWorkManualValue
                                    : workResume.WorkResume.FullEfectiveWorkHoursValue;

                            float hoursLateTime = workResume.WorkResume.HoursLateTime;
                            float hoursExtra = workResume.WorkResume.HoursExtra;
                            string workResumeTextColor = workResume.WorkResume.TextColor;
                            string workResumeBackColor = workResume.WorkResume.BackColor;

                            try
                            {
                                string[] tempString = extraHours.Split(':');
                                int hoursPart = Convert.ToInt32(tempString[0]);
                                int minutesPart = Convert.ToInt32(tempString[1]);
                            }
                            catch
                            {
                            }

                            DateTime firstDayMonthCalc = tempDay.AddMonths(-1);

                            // Same role rule as for the gap rows, except that days with errors are
                            // always written.
                            if ((!pLogic.EmployeeDetails.Role.OnlyIsDataBool ||
                                 !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors) || faults)
                            {
                                string lessHours = string.Empty;
                                string plusHours = string.Empty;
                                string lessHoursMonth = string.Empty;
                                string plusHoursMonth = string.Empty;
                                string extraHoursMonthResume = string.Empty;

                                // The difference is expected minus effective, and the code treats
                                // both as minutes. A negative result goes, negated, to the
                                // lessHours column, and a non-negative one to plusHours. For
                                // example, expected 480 and effective 510 give -30, so lessHours
                                // is "00:30" and plusHours is "00:00".
                                float diff = hoursExpectedWork - hoursEfectiveWork;

                                if (diff < 0)
                                {
                                    lessHours = TimeSpan.FromMinutes(diff * -1).ToString(@"hh\:mm");
                                    plusHours = "00:00";
                                }
                                else
                                {
                                    plusHours = TimeSpan.FromMinutes(diff).ToString(@"hh\:mm");
                                    lessHours = "00:00";
                                }

                                float lessHoursSum = 0;
                                float plusHoursSum = 0;
                                double extraHoursSum2 = 0;

                                // Month-to-date base: the employee's records from day 1 of this
                                // record's month up to, but not including, its date. Days before
                                // searchStart are included, and so are days the role filter hides.
                                List<WorkResumeAggregateDto> filteredList = (listByEmployees)
                                    .Where(x => x.WorkResume.Date >= new DateTime(tempDay.Year, tempDay.Month, 1) &&
                                                x.WorkResume.Date < tempDay)
                                    .ToList();

                                foreach (WorkResumeAggregateDto workResumeAux in filteredList)
                                {
                                    float dayEfectiveWork = workResumeAux.WorkResume.EfectiveWorkHoursManual
                                        ? workResumeAux.WorkResume.HoursEfectiveWorkManualValue
                                        : workResumeAux.WorkResume.FullEfectiveWorkHoursValue;

                                    // Each earlier day's difference is added to one of two sums by
                                    // sign. For example, days with differences -20 and +30 leave
                                    // lessHoursSum at -20 and plusHoursSum at 30.
                                    diff = workResumeAux.WorkResume.HoursExpectedWork - dayEfectiveWork;

                                    if (diff < 0)
                                    {
                                        lessHoursSum += diff;
                                    }
                                    else
                                    {
                                        plusHoursSum += diff;
                                    }

                                    try
                                    {
                                        string auxExtraHoursString = "00:00";

                                        // The extra hours of each earlier day are rebuilt exactly
                                        // as for the current row when not approved. Otherwise the
                                        // stored display text is used.
                                        if (!workResumeAux.WorkResume.ExtraHoursAproved)
                                        {
                                            DataTable workResumeExtraHoursDetails = pLogic.DbMethods.GetWorkResumeExtraHoursDetails(
                                                workResumeAux.WorkResume.IdWorkResume.ToString());

                                            // With no detail rows the day contributes "00:00".
                                            if (workResumeExtraHoursDetails != null && workResumeExtraHoursDetails.Rows.Count > 0)
                                            {
                                                DateTime tempDateTime = DateTime.Now;
                                                DateTime sumOfExtras = tempDateTime.Date;
                                                DateTime xExtraHoursEachDay;

                                                foreach (DataRow dataRow in workResumeExtraHoursDetails.Rows)
                                                {
                                                    if (Convert.ToBoolean(dataRow["extraHoursApproved"]))
                                                    {
                                                        xExtraHoursEachDay = Convert.ToDateTime(dataRow["extraHours"]);
                                                        tempDateTime = sumOfExtras.AddHours(xExtraHoursEachDay.Hour);
                                                        tempDateTime = tempDateTime.AddMinutes(xExtraHoursEachDay.Minute);
                                                        sumOfExtras = tempDateTime.AddSeconds(xExtraHoursEachDay.Second);
                                                    }
                                                }

                                                DateTime extraHoursRound = sumOfExtras;

                                                // The same step rounding as above, applied per
                                                // earlier day before the day is summed. Each day is
                                                // rounded on its own, not the month total.
                                                if (pLogic.Parameters.ParametersDto.RoundExtraHours)
                                                {
                                                    int extraTimeTol = Convert.ToInt32(pLogic.Parameters.ParametersDto.MinTimeForExtraHours);
                                                    int minuteTol = 60 / extraTimeTol;

                                                    for (int i = 0; i < minuteTol; i++)
                                                    {
                                                        if (i == 0)
                                                        {
                                                            if (extraHoursRound.Minute > 0 && extraHoursRound.Minute < extraTimeTol)
                                                            {
                                                                if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                                {
                                                                    double maxTimeFraction = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;

                                                                    if (extraHoursRound.Minute >= maxTimeFraction)
                                                                    {
                                                                        extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol - extraHoursRound.Minute);
                                                                        extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                                    }
                                                                    else
                                                                    {
                                                                        extraHoursRound = extraHoursRound.AddMinutes(-extraHoursRound.Minute);
                                                                        extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    extraHoursRound = extraHoursRound.AddMinutes(-extraHoursRound.Minute);
                                                                    extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                                }
                                                            }
                                                        }
                                                        else if (extraHoursRound.Minute > extraTimeTol * i &&
                                                                 extraHoursRound.Minute < extraTimeTol * (i + 1))
                                                        {
                                                            if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                            {
                                                                double maxTimeFraction = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                                                int tempMinuteValue = extraHoursRound.Minute - extraTimeTol * i;

                                                                if (tempMinuteValue >= maxTimeFraction)
                                                                {
                                                                    extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol - tempMinuteValue);
                                                                    extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                                }
                                                                else
                                                                {
                                                                    int tempMin = extraHoursRound.Minute;
                                                                    extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol * i - tempMin);
                                                                    extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                int tempMin = extraHoursRound.Minute;
                                                                extraHoursRound = extraHoursRound.AddMinutes(extraTimeTol * i - tempMin);
                                                                extraHoursRound = extraHoursRound.AddSeconds(-extraHoursRound.Second);
                                                            }
                                                        }
                                                    }
                                                }

                                                string hoursAux = extraHoursRound.Hour >= 10
                                                    ? $"{extraHoursRound.Hour}"
                                                    : $"0{extraHoursRound.Hour}";

                                                string minAux = extraHoursRound.Minute >= 10
                                                    ? $"{extraHoursRound.Minute}"
                                                    : $"0{extraHoursRound.Minute}";

                                                auxExtraHoursString = $"{hoursAux}:{minAux}";
                                            }
                                        }
                                        else
                                        {
                                            auxExtraHoursString = workResumeAux.WorkResume.ExtraHoursToDisplay;
                                        }

                                        // Text without a colon adds nothing to the sum. A part
                                        // that is not a number throws, and the catch below skips
                                        // only this day.
                                        string[] tempString = auxExtraHoursString.Split(':');

                                        if (tempString.Length > 1)
                                        {
                                            extraHoursSum2 += new TimeSpan(Convert.ToInt32(tempString[0]), Convert.ToInt32(tempString[1]), 0).TotalMinutes;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                // The sums are turned into "hh:mm" text, which shows only the
                                // hours component of a TimeSpan. For example, 1500 minutes, one
                                // day and one hour, prints as "01:00". The less sum is negated
                                // back to a positive duration.
                                lessHoursMonth = TimeSpan.FromMinutes(lessHoursSum * -1).ToString(@"hh\:mm");
                                plusHoursMonth = TimeSpan.FromMinutes(plusHoursSum).ToString(@"hh\:mm");
                                extraHoursMonthResume = TimeSpan.FromMinutes(extraHoursSum2).ToString(@"hh\:mm");

                                string code = string.Empty;
                                string description = string.Empty;

                                // Looks up the allocation row whose employee id and start date
                                // equal this day. The date text comes from
                                // SharedUtils.GetDateTime. With no match, code and description
                                // stay empty.
                                DataRow[] rows = dtCostCenterAllocation.Select(
                                    string.Format("idEmployees = '{0}' AND startDate = '{1}'",
                                        idEmployee,
                                        SharedUtils.GetDateTime(tempDay.Date, false)));

                                if (rows.Length > 0)
                                {
                                    code = rows[0]["costCenterCode"].ToString();
                                    description = rows[0]["costCenter"].ToString();
                                }

                                // The full record row, in the column order of BuildResultTable.
                                // extraHours holds this day's value and extraHoursMonthResume the
                                // earlier days of the month. The percentage column gets the
                                // one-decimal text.
                                result.Rows.Add(
                                    idEmployee,
                                    rhEmployeeNumber,
                                    name,
                                    profession,
                                    string.Empty,
                                    costCenter,
                                    dislocatedText,
                                    tempDay,
                                    time.track.logic.Utils.GetWeekDayName(tempDay, 0),
                                    scheduleName,
                                    mov1,
                                    mov2,
                                    mov3,
                                    mov4,
                                    mov5,
                                    mov6,
                                    mov7,
                                    mov8,
                                    mov9,
                                    mov10,
                                    stringMinWorkHours,
                                    stringEfectiveWorkHours,
                                    lessHours,
                                    lessHoursMonth,
                                    plusHours,
                                    plusHoursMonth,
                                    extraHours,
                                    extraHoursMonthResume,
                                    absenceDescription,
                                    string.Join(", ", listDevices),
                                    description,
                                    code,
                                    formattedNumber);

                                // Days without an allocation code do not count toward the totals
                                // table.
                                if (!string.IsNullOrEmpty(code))
                                {
                                    // Totals are matched on the cost center code alone. The first
                                    // row added for a code keeps that employee's id, number and
                                    // name, and later shares for the same code, from any employee,
                                    // add to it.
                                    DataRow[] totalRows = totalEmployees.Select("costCenterCode = '" + code + "'");

                                    if (totalRows.Length == 0)
                                    {
                                        totalEmployees.Rows.Add(
                                            idEmployee,
                                            rhEmployeeNumber,
                                            name,
                                            code,
                                            description,
                                            percentage);
                                    }
                                    else
                                    {
                                        // For example, two records of an employee with 4 records
                                        // in total, both under the same code, give 25 + 25 = 50.
                                        totalRows[0]["percentage"] = Convert.ToDouble(totalRows[0]["percentage"]) + percentage;
                                    }
                                }
                            }
                        }

                        // Added once per employee with records, after all of them, so
                        // rhEmployeeNumber and name come from the last processed record. An empty
                        // employee number is stored as DBNull because the column is typed int.
                        selectedEmployees.Rows.Add(
                            idEmployee,
                            string.IsNullOrEmpty(rhEmployeeNumber) ? (object)DBNull.Value : rhEmployeeNumber,
                            name,
                            profession,
                            string.Empty,
                            costCenter,
                            dislocatedText);
                    }

                    // The trailing fill only runs when both parameters are on. It covers the days
                    // from the cursor up to searchStop: after the last record, or the whole range
                    // when the employee had none.
                    if (pLogic.Parameters.ParametersDto.AllDaysInReports &&
                        pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                    {
                        // The comparison is strict, so a day equal to searchStop is not written.
                        while (tempDate < searchStop)
                        {
                            // With no processed record, the name and department are looked up in
                            // the cached employee list. This is done on each pass until a non-zero
                            // number is found.
                            if (employeeNumber == 0)
                            {
                                EmployeeDto employeeDto = pLogic.AuxiliarTables.Employees
                                    .FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));

                                if (employeeDto != null)
                                {
                                    employeeNumber = employeeDto.Number;
                                    name = employeeDto.Name;

                                    department = pLogic.AuxiliarTables.Departments
                                        .FirstOrDefault(x => x.IdDepartment == employeeDto.IdDepartment)?.Name ?? string.Empty;
                                }
                            }

                            // If the employee is still unknown or has number 0, no row is written
                            // for the day, but the cursor still advances.
                            if (employeeNumber != 0)
                            {
                                string scheduleMinWorkHours = string.Empty;
                                string absenceInfoAux = string.Empty;
                                string scheduleRealUsed = string.Empty;
                                string scheduleTextColor = string.Empty;
                                string scheduleBackColor = string.Empty;

                                bool haveAbsenceInformation = false;
                                bool vacationInformation = false;

                                if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                                {
                                    DateTime tempDateSchedule = tempDate.Date;
                                    DateTime tempEndOfDay = tempDateSchedule.AddDays(1).AddSeconds(-1);
                                    bool scheduleIsento = false;

                                    if (schedules.ContainsKey(tempDate.Date) &&
                                        schedules[tempDate.Date].EmployeeHasSchedule &&
                                        !pLogic.Core.VerifyHolidays(tempDate, idEmployee))
                                    {
                                        ScheduleDto schedule = schedules[tempDate.Date];
                                        scheduleMinWorkHours = schedule.MinWorkHours.ToString("HH:mm");
                                        tempDateSchedule = schedule.StartOfDay;
                                        tempEndOfDay = schedule.EndOfDay;
                                        scheduleIsento = schedule.Isento;
                                    }

                                    DataTable absenceInformation = pLogic.DbMethods.GetEmployeeAbsencesFromDate(
                                        idEmployee,
                                        tempDateSchedule,
                                        tempEndOfDay,
                                        tempDate,
                                        scheduleIsento,
                                        false,
                                        true);

                                    if (absenceInformation != null && absenceInformation.Rows.Count > 0)
                                    {
                                        haveAbsenceInformation = true;
                                        scheduleRealUsed = absenceInformation.Rows[0]["backColor"].ToString();
                                        scheduleTextColor = absenceInformation.Rows[0]["textColor"].ToString();
                                        absenceInfoAux = time.track.logic.Utils.BuildAbsenceInfo(
                                            absenceInformation,
                                            false,
                                            false,
                                            false);
                                    }

                                    vacationInformation = pLogic.Core.IsEmployeeOnVacations(
                                        idEmployee,
                                        tempDate,
                                        out int totalHours);

                                    if (vacationInformation)
                                    {
                                        absenceInfoAux = absenceInfoAux.Trim() == ""
                                            ? Resx.Vacations
                                            : absenceInfoAux + " | " + Resx.Vacations;
                                    }
                                }

                                // Both parameters are on here, so this skip never fires in this
                                // loop. It mirrors the gap loop.
                                if (!pLogic.Parameters.ParametersDto.AllDaysInReports &&
                                    scheduleMinWorkHours == "")
                                {
                                    tempDate = tempDate.AddDays(1);
                                    continue;
                                }

                                string backColor = string.Empty;
                                string textColor = string.Empty;
                                string descriptionToAppearInDaysWithoutSchedule =
                                    pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;

                                // Same color priority as in the gap loop: absence first, then
                                // vacation, holiday and weekend. Errors are swallowed.
                                if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                                {
                                    try
                                    {
                                        if (!haveAbsenceInformation)
                                        {
                                            if (vacationInformation)
                                            {
                                                backColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                                                textColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                                            }
                                            else if (pLogic.Core.VerifyHolidays(tempDate, idEmployee))
                                            {
                                                backColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                                                textColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                                descriptionToAppearInDaysWithoutSchedule += " - " + Resx.Holiday;
                                            }
                                            else if (time.track.logic.Utils.IsWeekend(tempDate))
                                            {
                                                backColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                                textColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                if ((!pLogic.EmployeeDetails.Role.OnlyIsDataBool ||
                                     !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors))
                                {
                                    // Unlike the gap rows, these rows leave profession, cost
                                    // center and dislocated text empty. rhEmployeeNumber and
                                    // scheduleName keep whatever the last processed record set,
                                    // which is empty if there was none.
                                    result.Rows.Add(
                                        idEmployee,
                                        rhEmployeeNumber,
                                        name,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        tempDate,
                                        time.track.logic.Utils.GetWeekDayName(tempDate, 0),
                                        scheduleName,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty,
                                        string.Empty);
                                }
                            }

                            // Advances for every day, including days skipped above for an unknown
                            // employee.
                            tempDate = tempDate.AddDays(1);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure inside the range loop is logged and ends processing for all
                // remaining employees. The tables keep the rows written so far.
                track.infrastructure.logging.AppLog.Log.Error("", exception);
            }

            // The same object as the result ref parameter, so the return value and the ref give
            // one table.
            return result;
        }

        /// <summary>
        /// Finds the movement row for one timestamp and returns its device name plus the name and
        /// code of the cost center it was assigned to. A null table, no matching row or an unknown
        /// cost center leave the matching parts as empty strings. Only the first matching row is
        /// used.
        /// </summary>
        public static (string Device, string Location, string obs) GetMovementLocation(
            time.track.logic.Logic pLogic,
            DataTable dtMovements,
            DateTime movement)
        {
            string device = string.Empty;
            string location = string.Empty;
            string obs = string.Empty;

            if (dtMovements != null)
            {
                // The filter matches rows whose date equals the movement time written to the
                // millisecond. A movement with no row at exactly that instant returns empty
                // values.
                DataRow[] rows = dtMovements.Select(string.Format("date = '{0:yyyy-MM-dd HH:mm:ss.fff}'", movement));

                if (rows != null && rows.Length > 0)
                {
                    device = rows[0]["deviceName"].ToString();

                    // An empty or DBNull value leaves the Guid empty, so no cost center matches.
                    Guid.TryParse(rows[0]["idCostCenterAffectation"].ToString(), out Guid idCostCenterAffectation);

                    // The assigned cost center is resolved from the cached list. An empty Guid
                    // finds nothing, so location and obs stay empty.
                    CostCenterDto costCenterDto = pLogic.AuxiliarTables.CostCenters
                        .FirstOrDefault(c => c.IdCostCenter == idCostCenterAffectation);

                    if (costCenterDto != null)
                    {
                        location = costCenterDto.Name;
                        obs = costCenterDto.Code;
                    }

                    string justification = rows[0]["justification"].ToString();
                }
            }

            return (device, location, obs);
        }

        /// <summary>
        /// Schema of the report rows. Both ConsultData row writers pass 33 values by position, so a
        /// column added, removed or moved here must be matched in each Rows.Add call. The ten
        /// movement values fill movEntry1 through movExit5 in the order given.
        /// </summary>
        private static DataTable BuildResultTable()
        {
            DataTable result = new DataTable();

            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("rhEmployeeNumber", typeof(string));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("profession", typeof(string));
            result.Columns.Add("professionDescription", typeof(string));
            result.Columns.Add("costCenter", typeof(string));
            result.Columns.Add("dislocatedText", typeof(string));

            // Typed DateTime, so the rows receive the day as a date value rather than text.
            result.Columns.Add("date", typeof(DateTime));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("schedule", typeof(string));

            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));

            result.Columns.Add("expectedHours", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("lessHours", typeof(string));
            result.Columns.Add("lessHoursMonth", typeof(string));
            result.Columns.Add("plusHours", typeof(string));
            result.Columns.Add("plusHoursMonth", typeof(string));
            result.Columns.Add("extraHours", typeof(string));
            result.Columns.Add("extraHOursMonth", typeof(string));
            result.Columns.Add("absenceInfo", typeof(string));
            result.Columns.Add("devices", typeof(string));
            result.Columns.Add("affectation", typeof(string));
            result.Columns.Add("costCenterCode", typeof(string));
            // Holds the one-decimal text of the per-record share, unlike the double percentage
            // column of the totals table.
            result.Columns.Add("percentage", typeof(string));

            return result;
        }

        /// <summary>
        /// One row per employee who has records in the loaded period. Its first seven columns have
        /// the same names as those of the result table.
        /// </summary>
        private static DataTable BuildSelectedEmployeesTable()
        {
            DataTable selectedEmployees = new DataTable();

            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            // Typed int, so ConsultData stores DBNull when the employee number is empty.
            selectedEmployees.Columns.Add("rhEmployeeNumber", typeof(int));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("profession", typeof(string));
            selectedEmployees.Columns.Add("professionDescription", typeof(string));
            selectedEmployees.Columns.Add("costCenter", typeof(string));
            selectedEmployees.Columns.Add("dislocatedText", typeof(string));

            return selectedEmployees;
        }

        /// <summary>
        /// Cost center totals. The percentage column is a double so it can be summed in place when
        /// more records with the same code arrive.
        /// </summary>
        private static DataTable BuildTotalEmployeesTable()
        {
            DataTable totalEmployees = new DataTable();

            totalEmployees.Columns.Add("idEmployee", typeof(string));
            totalEmployees.Columns.Add("rhEmployeeNumber", typeof(int));
            totalEmployees.Columns.Add("name", typeof(string));
            totalEmployees.Columns.Add("costCenterCode", typeof(string));
            totalEmployees.Columns.Add("costCenterName", typeof(string));
            totalEmployees.Columns.Add("percentage", typeof(double));

            return totalEmployees;
        }
    }
}
