/*
 * Builds the general report table for a set of employees and a date range by handing the
 * calculation to the work summary report and copying each returned day into one row. ConsultData
 * first lays out the columns (an int "number", then every TextColumns name as string, then every
 * BoolColumns name as bool), then passes each day's values to AddRow. Number and Stamp turn floats
 * and timestamps into text for the string columns.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using time.track.logic;
using track.application.ReportViewModel;

namespace Reporting
{
    public partial class logicReportGeneral
    {
        /// <summary>
        /// These five columns are added as bool, after all the text columns; moving a name to
        /// TextColumns changes both its type and its position in the table.
        /// </summary>
        private static readonly string[] BoolColumns = { "closed", "exists", "faults", "efectiveWorkHoursManual", "closedToEmployees" };

        /// <summary>
        /// Each name becomes a string column, in this array order, right after "number". Hours and
        /// other numbers are therefore stored as text, which is why several values pass through
        /// Number or Stamp first.
        /// </summary>
        private static readonly string[] TextColumns =
        {
            "idEmployee", "name", "depName", "date", "dateStr", "weekDayName", "weekCalc",
            "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3", "movEntry4", "movExit4", "movEntry5", "movExit5",
            "expectedHours", "efectiveHoursOriginal", "extraHours", "late", "extraInfo", "absenceInfo", "hasErrors",
            "HoursExpectedWork", "HoursEfectiveWork", "HoursLateTime", "HoursExtra", "textColor", "backColor", "rhEmployeeNumber", "scheduleInfo",
            "packageHoursMonthBefore", "packageHoursBalanceDay", "packageHoursBalanceMonth", "packageHoursBalanceMonthAccumulated", "idWorkResume",
            "m1", "m2", "m3", "m4", "m5", "m6", "m7", "m8", "m9", "m10", "startOfDay", "endOfDay", "nightWork",
            "extraHoursOriginalValue", "extraHoursManualValue", "packageHoursBalanceDayManual", "idHoursPackageResume", "packageHoursBalanceDayOriginal",
            "movementsDetails", "extraHoursDefault", "extraHoursFirstExtraHour", "extraHoursSecondExtraHour", "extraHoursThirdExtraHour",
            "extraHoursSaturdays", "extraHoursSundays", "extraHoursHolidays", "extraHoursDay", "extraHoursNight", "extraHoursNocturnal",
            "extraHoursUntilLimit", "extraHoursAfterLimit", "extraHoursOnDayOff", "extraHoursWorkOnHolidays", "extraHoursWorkOnSundays",
            "extraHoursWorkOnSaturdays", "extraHoursFirstExtraHourNight", "extraHoursSecondExtraHourNight", "extraHoursOnDayOffNight", "zones",
            "efectiveWorkHoursManualValue", "efectiveHours", "fullEfectiveWorkHours", "observations", "diurnalWork",
            "hasVacations", "hasAbsences", "isDayOff"
        };

        /// <summary>
        /// The general report: one row per employee and day of the period (AddRow's columns), from
        /// the work summary that WorkResumeReport.GetWorkResumeReport computes with the same
        /// fourteen options, in the same order. A day with no stored summary gives a row whose
        /// "exists" is false. The other tables are left as passed: no caller reads them.
        /// </summary>
        public static void ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop,
            bool showColor, bool showAbsenceDetails, bool showAbsenceCode, bool showAbsenceOnlyName, bool showMovementsDetails, bool showMovementsDetailsInObservations,
            ref DataTable result, ref DataTable movements1, ref DataTable movements, ref DataTable hasMovements, ref DataTable hasMovementsNotJustified,
            ref DataTable movementsNotJustified, ref DataTable schedule, ref DataTable employeeSuperiors, ref DataTable hasAutomaticMovements,
            ref DataTable employees, ref DataTable holidays,
            bool randomId, bool getParamExtraHours, bool showMovementsOrigin, bool showZones, bool includeLateOnFault, bool paramExtraHoursFormatHHmm,
            bool extraHoursSaturdaySundayHolidayHasDayOff, bool getResume)
        {
            // A new table replaces whatever the caller passed in result, so its earlier columns
            // and rows are dropped; the ref parameter hands the new table back.
            result = new DataTable();
            // "number" is the only int column and always comes first.
            result.Columns.Add("number", typeof(int));
            foreach (string column in TextColumns)
            {
                result.Columns.Add(column, typeof(string));
            }

            foreach (string column in BoolColumns)
            {
                result.Columns.Add(column, typeof(bool));
            }

            // Each selected id is turned into text and parsed as a Guid. An entry that is not a
            // Guid makes Guid.Parse throw FormatException, and a null entry throws on ToString;
            // either way this happens before the report is computed. An empty list gives an empty
            // id list.
            var ids = selectedIdEmployees.Cast<object>().Select(x => Guid.Parse(x.ToString())).ToList();
            WorkResumeReportViewModel report = pLogic.ReportsManager.WorkResume.GetWorkResumeReport(ids, searchStart, searchStop, showColor,
                showAbsenceDetails, showAbsenceCode, showAbsenceOnlyName, showMovementsDetails, showMovementsDetailsInObservations, randomId,
                getParamExtraHours, showMovementsOrigin, showZones, includeLateOnFault, paramExtraHoursFormatHHmm,
                extraHoursSaturdaySundayHolidayHasDayOff, getResume);

            // Rows are added in the order DayViewModel yields them, with no sorting here.
            foreach (WorkResumeDayViewModel d in report.DayViewModel)
            {
                // The HasErrors flag becomes "S" when true and "N" otherwise, and the day's date
                // becomes "yyyy-MM-dd" text. Guids use their default hyphenated form.
                AddRow(result, d.IdEmployee.ToString(), d.Number, d.Name, d.Department, d.Date.ToString("yyyy-MM-dd"), d.DateStr, d.WeekDayName,
                    d.WeekCalc.ToString(), d.MovEntry1, d.MovExit1, d.MovEntry2, d.MovExit2, d.MovEntry3, d.MovExit3, d.MovEntry4, d.MovExit4,
                    d.MovEntry5, d.MovExit5, d.ExpectedHours, d.EfectiveHoursOriginal, d.ExtraHours, d.Late, d.ExtraInfo, d.AbsenceInfo,
                    d.HasErrors ? "S" : "N", Number(d.HoursExpectedWork), Number(d.HoursEfectiveWork), Number(d.HoursLateTime), Number(d.HoursExtra),
                    d.TextColor, d.BackColor, d.RhEmployeeNumber, d.ScheduleInfo, d.PackageHoursMonthBefore, d.PackageHoursBalanceDay,
                    d.PackageHoursBalanceMonth, d.PackageHoursBalanceMonthAccumulated, d.IdWorkResume.ToString(),
                    Stamp(d.M1), Stamp(d.M2), Stamp(d.M3), Stamp(d.M4), Stamp(d.M5), Stamp(d.M6), Stamp(d.M7), Stamp(d.M8), Stamp(d.M9), Stamp(d.M10),
                    Stamp(d.StartOfDay), Stamp(d.EndOfDay), d.NightWork, d.ExtraHoursOriginalValue, d.ExtraHoursManualValue,
                    d.PackageHoursBalanceDayManual, d.IdHoursPackageResume.ToString(), d.PackageHoursBalanceDayOriginal, d.EfectiveHours,
                    d.FullEfectiveWorkHours, d.Closed, d.MovementsDetails, d.Exists, d.Faults, d.ExtraHoursDefault, d.ExtraHoursFirstExtraHour,
                    d.ExtraHoursSecondExtraHour, d.ExtraHoursThirdExtraHour, d.ExtraHoursSaturdays, d.ExtraHoursSundays, d.ExtraHoursHolidays,
                    d.ExtraHoursDay, d.ExtraHoursNight, d.ExtraHoursNocturnal, d.ExtraHoursUntilLimit, d.ExtraHoursAfterLimit, d.ExtraHoursOnDayOff,
                    d.ExtraHoursWorkOnHolidays, d.ExtraHoursWorkOnSundays, d.ExtraHoursWorkOnSaturdays, d.ExtraHoursFirstExtraHourNight,
                    d.ExtraHoursSecondExtraHourNight, d.ExtraHoursOnDayOffNight, d.Zones, d.EfectiveWorkHoursManual, d.EfectiveWorkHoursManualValue,
                    d.ClosedToEmployees, d.Observations, d.DiurnalWork, d.HasVacations, d.HasAbsences, d.IsDayOff);
            }
        }

        /// <summary>
        /// Invariant culture keeps '.' as the decimal separator. For example, 7.5f gives "7.5" even
        /// when the current culture writes a decimal comma.
        /// </summary>
        private static string Number(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// No format provider is passed, so the current culture applies. The ':' in the pattern is
        /// that culture's time separator, and HH is the 24-hour clock. For example, 2:05 PM on 3
        /// March 2024 gives "2024-03-03 14:05:00" under a culture whose separator is ':'. An unset
        /// DateTime gives "0001-01-01 00:00:00".
        /// </summary>
        private static string Stamp(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
