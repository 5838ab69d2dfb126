using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using track.infrastructure.logging;

namespace DataLayer
{
    /// <summary>
    /// Schedules, their breaks, and how employees get them: an employee has a profile for a period
    /// (EmployeeProfile), a profile has one month row per year and month (ProfileMonthSchedules),
    /// and the month row (MonthSchedules) holds the schedule of each day in day1 to day31.
    /// </summary>
    public partial class DataLayer
    {
        #region Schedules

        public DataTable GetSchedule(string idSchedules)
        {
            return Query(@"
                SELECT s.*
                FROM Schedules s
                WHERE s.deletedAt IS NULL AND s.idSchedules = @idSchedules",
                IdParam("@idSchedules", idSchedules));
        }

        public DataTable GetScheduleByCode(string code)
        {
            return Query(@"
                SELECT s.*
                FROM Schedules s
                WHERE s.deletedAt IS NULL AND s.code = @code",
                TextParam("@code", (code ?? string.Empty).Trim()));
        }

        /// <summary>
        /// Adds a schedule and returns its id, or "-1" on failure (logged). See
        /// ScheduleColumns for what is stored.
        /// </summary>
        public string addSchedules(string name, DateTime workingTime, DateTime entry, DateTime exit, DateTime previousDay,
            DateTime entryToleranceBefore, DateTime entryToleranceAfter, DateTime exitTolerance, bool deductJustified,
            string absenceScreenColor, int maxBeforeEntry, int maxAfterExit, string absencesDayType, string screenColor,
            bool activateCountingWorkDay, bool abscenceAutoForWorkingDay, DateTime maxCountingWorkDay,
            DateTime maxExtraHoursPerDay, bool lifeScreen, string scheduleCode, DateTime mealAllowanceLimit,
            bool separateBySections, DateTime beginValidate, DateTime endValidate, bool useDefaultSchedule,
            DateTime beginHourWork, DateTime endHourWork, DateTime beginHourBreak, bool useBreaksSchedule,
            bool useInBetween, bool useFlexibleWorkSchedule, bool onDuty, DateTime shiftChangeTime,
            bool notPaidLackTime, DateTime shiftChangeTimeTolerance, DateTime lastDate, bool lastFlag)
        {
            try
            {
                Guid id = Guid.NewGuid();
                List<KeyValuePair<string, SqlParameter>> columns = ScheduleColumns(name, workingTime, entry, exit, previousDay,
                    entryToleranceBefore, entryToleranceAfter, exitTolerance, absenceScreenColor, screenColor, scheduleCode);
                var parameters = new List<SqlParameter>(columns.Select(c => c.Value)) { GuidParam("@idSchedules", id), NowParam() };
                string sql = "INSERT INTO Schedules (idSchedules, isento, startPreviousDay, enabled, availableToAllDepartments, createdAt, "
                    + string.Join(", ", columns.Select(c => c.Key))
                    + ") VALUES (@idSchedules, 0, 0, 1, 1, @now, "
                    + string.Join(", ", columns.Select(c => c.Value.ParameterName)) + ")";
                return Execute(sql, parameters.ToArray()) > 0 ? id.ToString() : "-1";
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(LogPrefix() + "addSchedules: " + ex.Message, ex);
                return "-1";
            }
        }

        /// <summary>
        /// Changes a schedule with the same values addSchedules takes. Returns the rows changed,
        /// or -1 on failure (logged).
        /// </summary>
        public int UpdateSchedules(string idSchedules, string name, DateTime workingTime, DateTime entry, DateTime exit,
            DateTime previousDay, DateTime entryToleranceBefore, DateTime entryToleranceAfter, DateTime exitTolerance,
            bool deductJustified, string absenceScreenColor, int maxBeforeEntry, int maxAfterExit, string absencesDayType,
            string screenColor, bool activateCountingWorkDay, bool abscenceAutoForWorkingDay, DateTime maxCountingWorkDay,
            DateTime maxExtraHoursPerDay, bool lifeScreen, string scheduleCode, DateTime mealAllowanceLimit,
            bool separateBySections, DateTime beginValidate, DateTime endValidate, bool useDefaultSchedule,
            DateTime beginHourWork, DateTime endHourWork, DateTime beginHourBreak, bool useBreaksSchedule,
            bool useInBetween, bool useFlexibleWorkSchedule, bool onDuty, DateTime shiftChangeTime,
            bool notPaidLackTime, DateTime shiftChangeTimeTolerance, DateTime lastDate, bool lastFlag)
        {
            try
            {
                List<KeyValuePair<string, SqlParameter>> columns = ScheduleColumns(name, workingTime, entry, exit, previousDay,
                    entryToleranceBefore, entryToleranceAfter, exitTolerance, absenceScreenColor, screenColor, scheduleCode);
                var parameters = new List<SqlParameter>(columns.Select(c => c.Value)) { KeyParam("@idSchedules", idSchedules), NowParam() };
                string sql = "UPDATE Schedules SET updatedAt = @now, "
                    + string.Join(", ", columns.Select(c => c.Key + " = " + c.Value.ParameterName))
                    + " WHERE idSchedules = @idSchedules AND deletedAt IS NULL";
                return Execute(sql, parameters.ToArray());
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(LogPrefix() + "UpdateSchedules: " + ex.Message, ex);
                return -1;
            }
        }

        /// <summary>
        /// The Schedules columns written by addSchedules and UpdateSchedules. Hours and the
        /// working time keep only their time of day. previousDay is the hour at which the
        /// schedule's day changes, the two entry tolerances go before and after the entry and the
        /// exit tolerance on both sides of the exit; the two screen colours are the schedule's
        /// background and text colours. The other arguments of those methods have no column in
        /// Schedules and are not stored.
        /// </summary>
        private static List<KeyValuePair<string, SqlParameter>> ScheduleColumns(string name, DateTime workingTime, DateTime entry,
            DateTime exit, DateTime previousDay, DateTime entryToleranceBefore, DateTime entryToleranceAfter, DateTime exitTolerance,
            string absenceScreenColor, string screenColor, string scheduleCode)
        {
            return new List<KeyValuePair<string, SqlParameter>>
            {
                new KeyValuePair<string, SqlParameter>("name", TextParam("@name", name)),
                new KeyValuePair<string, SqlParameter>("code", TextParam("@code", (scheduleCode ?? string.Empty).Trim())),
                new KeyValuePair<string, SqlParameter>("minWorkHours", HourParam("@minWorkHours", workingTime)),
                new KeyValuePair<string, SqlParameter>("entryHour", HourParam("@entryHour", entry)),
                new KeyValuePair<string, SqlParameter>("exitHour", HourParam("@exitHour", exit)),
                new KeyValuePair<string, SqlParameter>("hourToChangeDay", HourParam("@hourToChangeDay", previousDay)),
                new KeyValuePair<string, SqlParameter>("startEntryHour", HourParam("@startEntryHour", entryToleranceBefore)),
                new KeyValuePair<string, SqlParameter>("stopEntryHour", HourParam("@stopEntryHour", entryToleranceAfter)),
                new KeyValuePair<string, SqlParameter>("startExitHour", HourParam("@startExitHour", exitTolerance)),
                new KeyValuePair<string, SqlParameter>("stopExitHour", HourParam("@stopExitHour", exitTolerance)),
                new KeyValuePair<string, SqlParameter>("color", TextParam("@color", absenceScreenColor)),
                new KeyValuePair<string, SqlParameter>("textColor", TextParam("@textColor", screenColor)),
            };
        }

        /// <summary>The breaks of a schedule (Breaks.idSchedules), in the order of their start.</summary>
        public DataTable getSchedulesBreaks(string idSchedules)
        {
            return Query(@"
                SELECT b.*
                FROM Breaks b
                WHERE b.deletedAt IS NULL AND b.idSchedules = @idSchedules
                ORDER BY b.exitHour",
                IdParam("@idSchedules", idSchedules));
        }

        /// <summary>
        /// Adds a break to a schedule. The hours and tolerances keep only their time of day.
        /// </summary>
        public void addSchedulesBreaks(string idSchedules, string breakType, DateTime duration, DateTime entryHour, DateTime exitHour,
            DateTime startEntryHour, DateTime stopEntryHour, DateTime startExitHour, DateTime stopExitHour,
            bool proccessTimeAndMovs, bool countToRemoveLunchHour)
        {
            Execute(@"
                INSERT INTO Breaks (idBreaks, idSchedules, breakType, duration, entryHour, exitHour, startEntryHour, stopEntryHour,
                    startExitHour, stopExitHour, proccessTimeAndMovs, countToRemoveLunchHour, createdAt)
                VALUES (@idBreaks, @idSchedules, @breakType, @duration, @entryHour, @exitHour, @startEntryHour, @stopEntryHour,
                    @startExitHour, @stopExitHour, @proccessTimeAndMovs, @countToRemoveLunchHour, @now)",
                GuidParam("@idBreaks", Guid.NewGuid()), KeyParam("@idSchedules", idSchedules), TextParam("@breakType", breakType),
                HourParam("@duration", duration), HourParam("@entryHour", entryHour), HourParam("@exitHour", exitHour),
                HourParam("@startEntryHour", startEntryHour), HourParam("@stopEntryHour", stopEntryHour),
                HourParam("@startExitHour", startExitHour), HourParam("@stopExitHour", stopExitHour),
                BitParam("@proccessTimeAndMovs", proccessTimeAndMovs), BitParam("@countToRemoveLunchHour", countToRemoveLunchHour),
                NowParam());
        }

        /// <summary>Removes every break of the schedule.</summary>
        public void DelSchedulesBreaks(string idSchedules)
        {
            Execute(@"
                UPDATE Breaks SET deletedAt = @now
                WHERE idSchedules = @idSchedules AND deletedAt IS NULL",
                KeyParam("@idSchedules", idSchedules), NowParam());
        }

        public void DelBreak(string idBreaks)
        {
            Execute(@"
                UPDATE Breaks SET deletedAt = @now
                WHERE idBreaks = @idBreaks AND deletedAt IS NULL",
                KeyParam("@idBreaks", idBreaks), NowParam());
        }

        #endregion

        #region Schedules of a day

        /// <summary>
        /// For each profile with a month row for the date: the profile, the day's schedule
        /// (idSchedule) and whether that schedule is exempt (isento).
        /// </summary>
        public DataTable GetDateIdSchedules(DateTime date)
        {
            return Query(@"
                SELECT pms.idProfile, pms.idMonthSchedules, s.idSchedules AS idSchedule, s.name, s.isento
                FROM ProfileMonthSchedules pms
                INNER JOIN Profile p ON p.idProfile = pms.idProfile
                INNER JOIN MonthSchedules ms ON ms.idMonthSchedules = pms.idMonthSchedules
                INNER JOIN Schedules s ON s.idSchedules = " + DayColumn("ms", date) + @"
                WHERE pms.deletedAt IS NULL AND p.deletedAt IS NULL AND ms.deletedAt IS NULL AND s.deletedAt IS NULL
                    AND pms.year = @year AND pms.month = @month",
                IntParam("@year", date.Year), IntParam("@month", date.Month));
        }

        /// <summary>
        /// The schedule the employee's profile gives for the day, with every Schedules column and
        /// the profile. Empty when the employee has no profile, month row or schedule that day.
        /// </summary>
        public DataTable GetEmployeeScheduleFromDate(string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT s.*, ep.idProfile
                FROM EmployeeProfile ep
                INNER JOIN ProfileMonthSchedules pms ON pms.idProfile = ep.idProfile
                INNER JOIN MonthSchedules ms ON ms.idMonthSchedules = pms.idMonthSchedules
                INNER JOIN Schedules s ON s.idSchedules = " + DayColumn("ms", date) + @"
                WHERE ep.deletedAt IS NULL AND pms.deletedAt IS NULL AND ms.deletedAt IS NULL AND s.deletedAt IS NULL
                    AND ep.idEmployee = @idEmployee
                    AND CAST(ep.dataInit AS date) <= CAST(@date AS date)
                    AND CAST(ep.dataEnd AS date) >= CAST(@date AS date)
                    AND pms.year = @year AND pms.month = @month
                ORDER BY ep.dataInit DESC",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date),
                IntParam("@year", date.Year), IntParam("@month", date.Month));
        }

        /// <summary>
        /// The school timetable the employee's profile gives for the day: the day's entry in the
        /// month row names a SchoolScheduleScales row instead of a schedule. Its key is returned
        /// as idSchoolSchedulesScales, with the name and the per-weekday lists of
        /// SchoolSchedules ids.
        /// </summary>
        public DataTable GetSchoolSchedulesScalesByEmployeeAndDate(string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT ss.idSchoolScheduleScales AS idSchoolSchedulesScales, ss.name,
                    ss.mondaySchoolSchedules, ss.tuesdaySchoolSchedules, ss.wednesdaySchoolSchedules, ss.thursdaySchoolSchedules,
                    ss.fridaySchoolSchedules, ss.saturdaySchoolSchedules, ss.sundaySchoolSchedules, ep.idProfile
                FROM EmployeeProfile ep
                INNER JOIN ProfileMonthSchedules pms ON pms.idProfile = ep.idProfile
                INNER JOIN MonthSchedules ms ON ms.idMonthSchedules = pms.idMonthSchedules
                INNER JOIN SchoolScheduleScales ss ON ss.idSchoolScheduleScales = " + DayColumn("ms", date) + @"
                WHERE ep.deletedAt IS NULL AND pms.deletedAt IS NULL AND ms.deletedAt IS NULL AND ss.deletedAt IS NULL
                    AND ep.idEmployee = @idEmployee
                    AND CAST(ep.dataInit AS date) <= CAST(@date AS date)
                    AND CAST(ep.dataEnd AS date) >= CAST(@date AS date)
                    AND pms.year = @year AND pms.month = @month
                ORDER BY ep.dataInit DESC",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date),
                IntParam("@year", date.Year), IntParam("@month", date.Month));
        }

        /// <summary>School timetable entries; startTime and endTime are "HH:mm:ss" text.</summary>
        public DataTable GetAllSchoolSchedules()
        {
            return Query(@"
                SELECT sc.idSchoolSchedules, sc.name, sc.startTime, sc.endTime
                FROM SchoolSchedules sc
                WHERE sc.deletedAt IS NULL
                ORDER BY sc.startTime");
        }

        /// <summary>The employee's approved schedule change (status 1) for the day.</summary>
        public DataTable GetEmployeeScheduleChangeFromDate(string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT sc.idSchedulesChanges, sc.idEmployee, sc.date, sc.idScheduleBefore, sc.idScheduleAfter, sc.status
                FROM SchedulesChanges sc
                WHERE sc.deletedAt IS NULL AND sc.status = 1
                    AND sc.idEmployee = @idEmployee
                    AND CAST(sc.date AS date) = CAST(@date AS date)
                ORDER BY sc.createdAt DESC",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        /// <summary>
        /// The day's approved schedule change as the SAP file writes it: payroll number, date and
        /// the code of the schedule changed to.
        /// </summary>
        public DataTable GetEmployeeScheduleChangeFromDateSAP(string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT e.rhEmployeeNumber, e.number, e.name, sc.date, s.code, s.name AS scheduleName
                FROM SchedulesChanges sc
                INNER JOIN Employees e ON e.idEmployees = sc.idEmployee
                INNER JOIN Schedules s ON s.idSchedules = sc.idScheduleAfter
                WHERE sc.deletedAt IS NULL AND e.deletedAt IS NULL AND s.deletedAt IS NULL AND sc.status = 1
                    AND sc.idEmployee = @idEmployee
                    AND CAST(sc.date AS date) = CAST(@date AS date)",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        #endregion

        #region Month schedules

        /// <summary>The profile's month row for the month and year.</summary>
        public DataTable getProfileMonthSchedules(string idProfile, int month, int year)
        {
            return Query(@"
                SELECT pms.idProfileMonthSchedules, pms.idProfile, pms.idMonthSchedules, pms.year, pms.month
                FROM ProfileMonthSchedules pms
                WHERE pms.deletedAt IS NULL AND pms.idProfile = @idProfile AND pms.month = @month AND pms.year = @year",
                IdParam("@idProfile", idProfile), IntParam("@month", month), IntParam("@year", year));
        }

        /// <summary>Every profile month that uses this month row.</summary>
        public DataTable getProfileMonthSchedulesID(string idMonthSchedules)
        {
            return Query(@"
                SELECT pms.idProfileMonthSchedules, pms.idProfile, pms.idMonthSchedules, pms.year, pms.month
                FROM ProfileMonthSchedules pms
                WHERE pms.deletedAt IS NULL AND pms.idMonthSchedules = @idMonthSchedules",
                IdParam("@idMonthSchedules", idMonthSchedules));
        }

        /// <summary>Removes every profile month that uses this month row.</summary>
        public void deleteProfileMonthScheduleID(string idMonthSchedules)
        {
            Execute(@"
                UPDATE ProfileMonthSchedules SET deletedAt = @now
                WHERE idMonthSchedules = @idMonthSchedules AND deletedAt IS NULL",
                KeyParam("@idMonthSchedules", idMonthSchedules), NowParam());
        }

        /// <summary>
        /// Adds a month row with the schedules of days 1 to 31 and returns its id, or "-1" on
        /// failure (logged).
        /// </summary>
        public string addMonthSchedules(string day1, string day2, string day3, string day4, string day5, string day6,
            string day7, string day8, string day9, string day10, string day11, string day12, string day13, string day14,
            string day15, string day16, string day17, string day18, string day19, string day20, string day21,
            string day22, string day23, string day24, string day25, string day26, string day27, string day28,
            string day29, string day30, string day31)
        {
            try
            {
                string[] days = { day1, day2, day3, day4, day5, day6, day7, day8, day9, day10, day11, day12, day13, day14,
                    day15, day16, day17, day18, day19, day20, day21, day22, day23, day24, day25, day26, day27, day28,
                    day29, day30, day31 };
                Guid id = Guid.NewGuid();
                var parameters = new List<SqlParameter> { GuidParam("@idMonthSchedules", id), NowParam() };
                parameters.AddRange(DayParams(days));
                string columns = string.Join(", ", Enumerable.Range(1, 31).Select(d => "day" + d));
                string values = string.Join(", ", Enumerable.Range(1, 31).Select(d => "@day" + d));
                string sql = "INSERT INTO MonthSchedules (idMonthSchedules, createdAt, " + columns + ") VALUES (@idMonthSchedules, @now, " + values + ")";
                return Execute(sql, parameters.ToArray()) > 0 ? id.ToString() : "-1";
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(LogPrefix() + "addMonthSchedules: " + ex.Message, ex);
                return "-1";
            }
        }

        /// <summary>Sets the schedules of days 1 to 31 of a month row.</summary>
        public void updateMonthSchedules(string idMonthSchedules, string day1, string day2, string day3, string day4, string day5,
            string day6, string day7, string day8, string day9, string day10, string day11, string day12, string day13,
            string day14, string day15, string day16, string day17, string day18, string day19, string day20,
            string day21, string day22, string day23, string day24, string day25, string day26, string day27,
            string day28, string day29, string day30, string day31)
        {
            string[] days = { day1, day2, day3, day4, day5, day6, day7, day8, day9, day10, day11, day12, day13, day14,
                day15, day16, day17, day18, day19, day20, day21, day22, day23, day24, day25, day26, day27, day28,
                day29, day30, day31 };
            var parameters = new List<SqlParameter> { KeyParam("@idMonthSchedules", idMonthSchedules), NowParam() };
            parameters.AddRange(DayParams(days));
            string sets = string.Join(", ", Enumerable.Range(1, 31).Select(d => "day" + d + " = @day" + d));
            Execute("UPDATE MonthSchedules SET updatedAt = @now, " + sets + " WHERE idMonthSchedules = @idMonthSchedules AND deletedAt IS NULL",
                parameters.ToArray());
        }

        /// <summary>
        /// Sets one day of a month row. dayColumn must be "day1" to "day31"; anything else is
        /// refused with ArgumentException.
        /// </summary>
        public void UpdateMonthSchedulesDay(string idMonthSchedules, string dayColumn, string idSchedules)
        {
            string column = (dayColumn ?? string.Empty).Trim();
            if (!column.StartsWith("day") || !int.TryParse(column.Substring(3), out int day) || day < 1 || day > 31 || column != "day" + day)
            {
                throw new ArgumentException("Not a day column of MonthSchedules: " + dayColumn, nameof(dayColumn));
            }
            Execute("UPDATE MonthSchedules SET " + column + " = @idSchedules, updatedAt = @now WHERE idMonthSchedules = @idMonthSchedules AND deletedAt IS NULL",
                KeyParam("@idMonthSchedules", idMonthSchedules), KeyParam("@idSchedules", idSchedules), NowParam());
        }

        /// <summary>Links a month row to a profile for the year and month.</summary>
        public void addProfileMonthSchedule(int year, int month, string idProfile, string idMonthSchedules)
        {
            Execute(@"
                INSERT INTO ProfileMonthSchedules (idProfileMonthSchedules, idProfile, idMonthSchedules, year, month, createdAt)
                VALUES (@id, @idProfile, @idMonthSchedules, @year, @month, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idProfile", idProfile), KeyParam("@idMonthSchedules", idMonthSchedules),
                IntParam("@year", year), IntParam("@month", month), NowParam());
        }

        private static IEnumerable<SqlParameter> DayParams(string[] days)
        {
            for (int i = 0; i < days.Length; i++)
            {
                yield return IdParam("@day" + (i + 1), days[i]);
            }
        }

        /// <summary>The MonthSchedules column holding the schedule of the date's day, e.g. "ms.day7".</summary>
        private static string DayColumn(string alias, DateTime date)
        {
            return alias + ".day" + date.Day;
        }

        #endregion
    }
}
