/*
 * Static helpers for building general time-report tables. GetMovementLocation looks up one
 * movement timestamp in a movements table and returns a short marker chosen from that row's device
 * and justification. CalcWorkRegime takes an employee's regime rules and daily work resumes and
 * produces one text line per month or week. Each line says whether the count of non-telework days
 * reached the regime's required number. AddRow copies a long positional list of formatted values
 * into a new row of a caller-built DataTable, whose columns must already exist under the names it
 * writes. The helpers share no state and can be called in any order.
 */
using DataLayer;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using time.track.logic;
using track.infrastructure.logging;

namespace Reporting
{
    public partial class logicReportGeneral
    {
        #region Métodos Estáticos

        /// <summary>
        /// Filters the table on its date column using the movement timestamp formatted down to
        /// milliseconds, so only rows whose stored date matches to the millisecond are found.
        /// Returns an empty string when the table is null or nothing matches; otherwise only the
        /// first matching row decides the marker.
        /// </summary>
        public static string GetMovementLocation(DataTable dtMovements, DateTime movement)
        {
            string movementLocation = "";
            if (dtMovements != null)
            {
                 DataRow[] rows = dtMovements.Select(string.Format("date = '{0:yyyy-MM-dd HH:mm:ss.fff}'", movement));

                 if (rows != null && rows.Length > 0)
                 {
                     // Both columns are read through ToString, so a DBNull value reads as an empty
                     // string rather than throwing.
                     string idDevice = rows[0]["device"].ToString();
                     string justification = rows[0]["justification"].ToString();
                     // Three cases in order: a device differing from AppIdentifiers.idDevices
                     // gives "(T)"; a matching device whose justification is exactly "Marcação
                     // Automática" (ordinal, case- and accent-sensitive string equality) gives
                     // "(A)"; any other justification with the matching device gives "(M)".
                     if (idDevice != AppIdentifiers.idDevices.ToString())
                         movementLocation = "(T)";
                     else if (justification == "Marcação Automática")
                         movementLocation = "(A)";
                     else
                         movementLocation = "(M)";
                 }
            }

            return movementLocation;
        }

        /// <summary>
        /// Builds a " | "-separated summary with one entry per period per regime. Each entry
        /// compares the number of distinct non-telework dates in employeeResumeDays with
        /// reg.NumberDays, and presentCount &gt;= NumberDays reads "Cumpriu". The calc range
        /// decides which periods are walked, and the search range filters only the monthly entries.
        /// An empty regime list returns an empty string.
        /// </summary>
        private static string CalcWorkRegime(System.Collections.Generic.List<WorkResumeAggregateDto> employeeResumeDays, System.Collections.Generic.List<EmployeeWorkRegimeDto> employeeRegimes, System.DateTime searchStartDate, System.DateTime searchEndDate, System.DateTime calcStartDate, System.DateTime calcEndDate)
        {
            var lines = new System.Collections.Generic.List<string>();
            foreach (var reg in employeeRegimes)
            {
                // Regime bounds are compared as dates only; an open-ended regime (EndDate null) is
                // treated as running to calcEndDate.
                var regStart = reg.StartDate.Date;
                var regEnd = reg.EndDate?.Date ?? calcEndDate;

                // período efetivo dentro do mês
                var from = regStart < calcStartDate ? calcStartDate : regStart;
                // from and to clip the regime to the calc range; for example, a regime starting
                // before calcStartDate gets from = calcStartDate, and one ending after calcEndDate
                // gets to = calcEndDate.
                var to = regEnd > calcEndDate ? calcEndDate : regEnd;

                // PeriodType 1 counts per calendar month; every other value falls into the weekly
                // branch below.
                if (reg.PeriodType == 1) // MENSAL
                {
                    // Starts at the first day of from's month, so a partly covered month is
                    // counted over its whole length, not just the clipped days.
                    var month = new System.DateTime(from.Year, from.Month, 1);
                    while (month <= to)
                    {
                        var monthStart = month;
                        var monthEnd = month.AddMonths(1).AddDays(-1);
                        // A walked month produces a line only if it overlaps the search window; if
                        // the calc range spans three months but the search window lies inside one,
                        // only that month is reported.
                        if (monthEnd >= searchStartDate && monthStart <= searchEndDate )
                        {
                            // Distinct dates are counted, so several resumes on the same day count
                            // once, and telework days are excluded. Comparing Date.Date against
                            // monthEnd keeps the whole last day of the month inside the range.
                            int presentCount = System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(System.Linq.Enumerable.Where(employeeResumeDays, x => x.WorkResume.Date.Date >= monthStart && x.WorkResume.Date.Date <= monthEnd), x => !x.WorkResume.IsTeleworkDay), x=>  x.WorkResume.Date.Date)).Count();
                            // The month name follows the current culture's MMMM format. Example:
                            // with NumberDays 8 and 10 on-site dates the entry reads "Cumpriu dias
                            // presenciais (10 de 8)"; with 6 dates it reads "Não cumpriu ... (6 de
                            // 8)".
                            lines.Add($"{monthStart:MMMM yyyy} — {(presentCount >= reg.NumberDays ? "Cumpriu" : "Não cumpriu")} dias presenciais ({presentCount} de {reg.NumberDays})");
                        }                       
                        month = month.AddMonths(1);
                    }
                }
                else // SEMANAL - contamos a semana onde o dia calculado está
                {
                    // calcula todas as semanas que sobrepõem o período calculado
                    var cursor = from;
                    // Every Monday-to-Sunday week touching [from, to] gets a line; only from and
                    // to bound this walk.
                    while (cursor <= to)
                    {
                        // início da semana (ISO: Monday) começando em/antes de cursor
                        var weekStart = cursor;
                        while (weekStart.DayOfWeek != System.DayOfWeek.Monday) weekStart = weekStart.AddDays(-1);
                        // weekStart is found by stepping back one day at a time to Monday, so a
                        // Thursday cursor steps back three days. The first and last weeks can
                        // therefore extend beyond [from, to], and their counts include resumes on
                        // those outside days.
                        var weekEnd = weekStart.AddDays(6);
                        // Uses the same counting rule as the monthly branch: distinct non-telework
                        // dates, here between Monday and Sunday inclusive.
                        int presentCount = System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(System.Linq.Enumerable.Where(employeeResumeDays, x => x.WorkResume.Date.Date >= weekStart && x.WorkResume.Date.Date <= weekEnd), x => !x.WorkResume.IsTeleworkDay), x => x.WorkResume.Date.Date)).Count();
                        // The week number comes from the current culture's calendar with
                        // FirstFourDayWeek and Monday as the first day, and the label pairs it
                        // with weekStart.Year.
                        var weekNum = System.Globalization.CultureInfo.CurrentCulture.Calendar
                            .GetWeekOfYear(weekStart, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
                        lines.Add($"Semana {weekNum:D2}/{weekStart.Year} — {(presentCount >= reg.NumberDays ? "Cumpriu" : "Não cumpriu")} {presentCount} de {reg.NumberDays} dias presenciais");
                        // The day after weekEnd is always the next Monday, so each week is emitted
                        // once and the back-step loop only moves on the first pass.
                        cursor = weekEnd.AddDays(1);
                    }
                }
            }
            // Entries from all regimes are joined in regime order, monthly or weekly as each
            // regime dictates.
            return System.String.Join(" | ", lines);
        }

        /// <summary>
        /// Creates one row from result's schema, fills each named column from the matching
        /// argument, then appends the row. The numbered trailing comments give each argument's
        /// position, which positional callers must keep. Arguments from m1 onward have defaults:
        /// fixed timestamp strings for m1 to m10 and the day bounds, empty strings, false flags,
        /// and "N" for hasVacations, hasAbsences and isDayOff. This lets callers name only the
        /// values they set.
        /// </summary>
        private static void AddRow(DataTable result,//0
                                    string idEmployee,//1
                                    int number,//2
                                    string name,//3
                                    string depName,//4
                                    string date,//5
                                    string dateStr,//6
                                    string weekDayName,//7
                                    string weekCalc,//8
                                    string movEntry1,//9
                                    string movExit1, //10
                                    string movEntry2, //11
                                    string movExit2, //12
                                    string movEntry3,//13
                                    string movExit3,//14
                                    string movEntry4,//15
                                    string movExit4,//16
                                    string movEntry5,//17
                                    string movExit5,//18
                                    string expectedHours,//Empty_19
                                    string efectiveHoursOriginal,//20                                                              
                                    string extraHours,//Empty_21
                                    string late,//Empty_22
                                    string extraInfo,//23                                 
                                    string absenceInfo,  //24                               
                                    string hasErrors,//25
                                    string hoursExpectedWork,//26
                                    string hoursEfectiveWork,//27
                                    string hoursLateTime,  //28                               
                                    string hoursExtra,//29
                                    string textColor,//30
                                    string backColor,//31
                                    string rhEmployeeNumber,//32
                                    string scheduleInfo,//33
                                    string packageHoursMonthBefore,//34 quota horas mes antes
                                    string packageHoursBalanceDay,//35  saldo pacote horas do dia 
                                    string packageHoursBalanceMonth,//36 quota horas mes + packageHoursBalanceDay
                                    string packageHoursBalanceMonthAccumulated,//37 quota horas mes + packageHoursBalanceDay aculumado 
                                    string idWorkResume,//38
                                    string m1 = "2021-01-01 00:00:00",//39
                                    string m2 = "2021-01-01 00:00:00",//40
                                    string m3 = "2021-01-01 00:00:00",//41
                                    string m4 = "2021-01-01 00:00:00",//42
                                    string m5 = "2021-01-01 00:00:00",//43
                                    string m6 = "2021-01-01 00:00:00",//44
                                    string m7 = "2021-01-01 00:00:00",//45
                                    string m8 = "2021-01-01 00:00:00",//46
                                    string m9 = "2021-01-01 00:00:00",//47
                                    string m10 = "2021-01-01 00:00:00",//48
                                    string startOfDay = "2021-01-01 00:00:00",//49
                                    string endOfDay = "2021-01-01 23:59:59",//50
                                    string nightWork = "",//51
                                    string extraHoursOriginalValue = "",//52
                                    string extraHoursManualValue = "",//53
                                    string packageHoursBalanceDayManual = "",//54 saldo manual
                                    string idHoursPackageResume = "" ,//55 necessario ter id guardado para gravar nova quota horas
                                    string packageHoursBalanceDayOriginal = "", //56
                                    string efectiveHours = "",//57                               
                                    string fullEfectiveWorkHours = "",//58
                                    bool closed = false,//59
                                    string movementsDetails = "",//60
                                    bool exists = false,//61
                                    bool faults = false,//62
                                    string extraHoursDefault = "",//63
                                    string extraHoursFirstExtraHour = "",
                                    string extraHoursSecondExtraHour = "",
                                    string extraHoursThirdExtraHour = "",
                                    string extraHoursSaturdays = "",
                                    string extraHoursSundays = "",
                                    string extraHoursHolidays = "",
                                    string extraHoursDay = "",
                                    string extraHoursNight = "",
                                    string extraHoursNocturnal = "",
                                    string extraHoursUntilLimit = "",
                                    string extraHoursAfterLimit = "",
                                    string extraHoursOnDayOff = "",
                                    string extraHoursWorkOnHolidays = "",
                                    string extraHoursWorkOnSundays = "",
                                    string extraHoursWorkOnSaturdays = "",
                                    string extraHoursFirstExtraHourNight = "",
                                    string extraHoursSecondExtraHourNight = "",
                                    string extraHoursOnDayOffNight = "",
                                    string zones="",
                                    bool efectiveWorkHoursManual = false,
                                    string efectiveWorkHoursManualValue = "",
                                    bool closedToEmployees = false,
                                    string observations="",
                                    string diurnalWork = "",
                                    string hasVacations="N",
                                    string hasAbsences="N",
                                    string isDayOff="N"
            )
        {
            // Any failure while filling, such as a column missing from result or a value its
            // column type cannot take, is logged and swallowed. In that case no row is added, and
            // the caller gets no signal beyond the log.
            try
            {
                // NewRow builds from result's schema, so result must already have every column
                // written below.
                DataRow row = result.NewRow();
                row["idEmployee"] = idEmployee;
                row["number"] = number;
                row["name"] = name;
                row["depName"] = depName;
                row["date"] = date;
                row["dateStr"] = dateStr;
                row["weekDayName"] = weekDayName;
                row["weekCalc"] = weekCalc;
                row["movEntry1"] = movEntry1;
                row["movExit1"] = movExit1;
                row["movEntry2"] = movEntry2;
                row["movExit2"] = movExit2;
                row["movEntry3"] = movEntry3;
                row["movExit3"] = movExit3;
                row["movEntry4"] = movEntry4;
                row["movExit4"] = movExit4;
                row["movEntry5"] = movEntry5;
                row["movExit5"] = movExit5;
                row["expectedHours"] = expectedHours;
                row["efectiveHoursOriginal"] = efectiveHoursOriginal;
                row["extraHours"] = extraHours;
                row["late"] = late;
                row["extraInfo"] = extraInfo;
                row["absenceInfo"] = absenceInfo;
                row["hasErrors"] = hasErrors;
                // These four names start with a capital letter; DataTable column lookup by name
                // falls back to a case-insensitive match when there is exactly one candidate, so
                // they also find lower-case columns.
                row["HoursExpectedWork"] = hoursExpectedWork;
                row["HoursEfectiveWork"] = hoursEfectiveWork;
                row["HoursLateTime"] = hoursLateTime;
                row["HoursExtra"] = hoursExtra;
                row["textColor"] = textColor;
                row["backColor"] = backColor;
                row["rhEmployeeNumber"] = rhEmployeeNumber;
                row["scheduleInfo"] = scheduleInfo;

                row["packageHoursMonthBefore"] = packageHoursMonthBefore;// quota horas mes antes
                row["packageHoursBalanceDay"] = packageHoursBalanceDay; // saldo pacote horas do dia      
                row["packageHoursBalanceMonth"] = packageHoursBalanceMonth;// quota horas mes + packageHoursBalanceDay
                row["packageHoursBalanceMonthAccumulated"] = packageHoursBalanceMonthAccumulated;// quota horas mes + packageHoursBalanceDay aculumado 

                row["idWorkResume"] = idWorkResume;
                row["m1"] = m1;
                row["m2"] = m2;
                row["m3"] = m3;
                row["m4"] = m4;
                row["m5"] = m5;
                row["m6"] = m6;
                row["m7"] = m7;
                row["m8"] = m8;
                row["m9"] = m9;
                row["m10"] = m10;
                row["startOfDay"] = startOfDay;
                row["endOfDay"] = endOfDay;
                row["nightWork"] = nightWork;
                row["extraHoursOriginalValue"] = extraHoursOriginalValue;
                row["extraHoursManualValue"] = extraHoursManualValue;
                row["packageHoursBalanceDayManual"] = packageHoursBalanceDayManual;// saldo manual
                row["idHoursPackageResume"] = idHoursPackageResume;// necessario ter id guardado para gravar nova quota horas
                row["packageHoursBalanceDayOriginal"] = packageHoursBalanceDayOriginal;
                // closed, exists and faults are stored as bool values, so these columns must
                // accept a boolean.
                row["closed"] = closed;
                row["movementsDetails"] = movementsDetails;
                row["exists"] = exists;
                row["faults"] = faults;

                //extra hours
                row["extraHoursDefault"] = extraHoursDefault;
                row["extraHoursFirstExtraHour"] = extraHoursFirstExtraHour;
                row["extraHoursSecondExtraHour"] = extraHoursSecondExtraHour;
                row["extraHoursThirdExtraHour"] = extraHoursThirdExtraHour;
                row["extraHoursSaturdays"] = extraHoursSaturdays;
                row["extraHoursSundays"] = extraHoursSundays;
                row["extraHoursHolidays"] = extraHoursHolidays;
                row["extraHoursDay"] = extraHoursDay;
                row["extraHoursNight"] = extraHoursNight;
                row["extraHoursNocturnal"] = extraHoursNocturnal;
                row["extraHoursUntilLimit"] = extraHoursUntilLimit;
                row["extraHoursAfterLimit"] = extraHoursAfterLimit;
                row["extraHoursOnDayOff"] = extraHoursOnDayOff;
                row["extraHoursWorkOnHolidays"] = extraHoursWorkOnHolidays;
                row["extraHoursWorkOnSundays"] = extraHoursWorkOnSundays;
                row["extraHoursWorkOnSaturdays"] = extraHoursWorkOnSaturdays;
                row["extraHoursFirstExtraHourNight"] = extraHoursFirstExtraHourNight;
                row["extraHoursSecondExtraHourNight"] = extraHoursSecondExtraHourNight;
                row["extraHoursOnDayOffNight"] = extraHoursOnDayOffNight;
                row["zones"] = zones;

                row["efectiveWorkHoursManual"] = efectiveWorkHoursManual;
                row["efectiveWorkHoursManualValue"] = efectiveWorkHoursManualValue;
                row["efectiveHours"] = efectiveHours;
                row["fullEfectiveWorkHours"] = fullEfectiveWorkHours;

                row["closedToEmployees"] = closedToEmployees;
                row["observations"] = observations;
                row["diurnalWork"] = diurnalWork;
                row["hasVacations"] = hasVacations;
                row["hasAbsences"] = hasAbsences;
                row["isDayOff"] = isDayOff;

                // The row joins result only after every assignment has succeeded, so an exception
                // earlier leaves result without a partial row.
                result.Rows.Add(row);
            }
            catch (Exception e)
            {
                AppLog.Log.Error("Error " + e.Message,e);
            }
        }

        #endregion
    }
}
