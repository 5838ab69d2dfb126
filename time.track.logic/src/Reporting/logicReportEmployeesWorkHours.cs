/*
 * Fills per-day and total work-hour cells for every employee row already present in a caller-built
 * table. For each row it parses the employee id, loads that employee's schedule dictionary and
 * daily work-resume aggregates for the period, and walks the days. A day's minimum hours can be
 * raised from a weekly schedule, and its shown hours are picked from effective, full effective or
 * effective plus extra hours according to the application parameters. Per-day values go into a
 * column named by day of month, and the minimum, shown and extra sums are written as "H:mm" totals
 * with hours past 24 kept. The table must already hold the idEmployees, per-day, minWorkHours,
 * totalWorkHours and totalExtraHours columns.
 */
using time.track.logic;
using System;
using System.Data;
using track.infrastructure.logging;
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Aggregates;

namespace Reporting
{
    public class logicReportEmployeesWorkHours
    {
        public static void ConsultData(Logic pLogic, DateTime startDate, DateTime endDate, ref DataTable result)
        {
            // Each row is handled on its own, and its sums restart at zero.
            for (int rr = 0; rr < result.Rows.Count; rr++)
            {
                string ide = result.Rows[rr]["idEmployees"].ToString();
                TimeSpan sMinWorkHours = new TimeSpan();
                TimeSpan sTotalHours = new TimeSpan();
                TimeSpan sExtraHours = new TimeSpan();
                string sminutescalc;

                // Guid.Parse sits outside any try block, so an id that does not parse stops the
                // whole method.
                Guid id = Guid.Parse(ide);
                // The schedule range is widened by a day on each side, while lookups below use
                // only the work day's own date.
                var dicSchedule = pLogic.Core.GetSchedulesDictionary(id, startDate.AddDays(-1), endDate.AddDays(1).GetEndDay(), false);

                var workResumes = pLogic.Database.GetWorkResumeAggregate(new System.Collections.Generic.List<Guid> { id }, startDate, endDate);

                if (workResumes != null && workResumes.Count > 0)
                {
                    foreach (WorkResumeAggregateDto x in workResumes)
                    {
                        // The duration fields are DateTime values whose time of day holds the
                        // amount, so only Hour, Minute and Second are read from them below.
                        DateTime xDate = x.WorkResume.Date;
                        bool isHoliday = x.WorkResume.IsHoliday;
                        DateTime xdatecalc = x.WorkResume.Date.Date;
                        DateTime minWorkHours = x.WorkResume.MinWorkHours;
                        DateTime efectiveWorkHours = x.WorkResume.EfectiveWorkHours;
                        DateTime fullEfectiveWorkHours = x.WorkResume.FullEfectiveWorkHours;
                        DateTime extraHours = x.WorkResume.ExtraHours;
                        bool faulttmp = x.WorkResume.Fault;
                        bool isento = x.WorkResume.Isento;
                        bool isonvacancies = x.WorkResume.IsOnVacancies;
                        //Se tiver definida a semana como o horario atribuir o mínimo para o funcionário!!
                        //Tem que ser um funcionário sem POO para poder ser feito.
                        try
                        {
                            // The weekly-schedule minimum applies only to an exempt weekday that
                            // is not a holiday or vacation day, has zero minimum hours on record,
                            // and has a schedule entry with EmployeeHasSchedule set.
                            if (isento && minWorkHours == new DateTime(minWorkHours.Year, minWorkHours.Month, minWorkHours.Day, 0, 0, 0) &&
                                            !isHoliday &&
                                            xDate.DayOfWeek != DayOfWeek.Saturday &&
                                            xDate.DayOfWeek != DayOfWeek.Sunday && !isonvacancies && dicSchedule.ContainsKey(xDate.Date) && dicSchedule[xDate.Date].EmployeeHasSchedule)
                            {
                                ScheduleDto dayschedule = dicSchedule[xDate.Date];
                                if (dayschedule.WeekSchedule)
                                {
                                    int totalweekhours = 0;
                                    try
                                    {
                                        DateTime dtMinWeekWorkHours = dayschedule.MinWeekWorkHours;
                                        // MinWeekWorkHours encodes the weekly total as a day count
                                        // plus hours: (Day − 1) × 24 + Hour, with minutes ignored.
                                        // For example Day 2 and Hour 16 give 40 hours.
                                        int totaldays = dtMinWeekWorkHours.Day;
                                        totalweekhours = dtMinWeekWorkHours.Hour;
                                        for (; totaldays > 1; totaldays--)
                                        {
                                            totalweekhours += 24;
                                        }
                                    }
                                    catch
                                    {
                                        // If the weekly value cannot be read, the day keeps its
                                        // recorded minimum.
                                        totalweekhours = 0;
                                    }
                                    if (totalweekhours > 0)
                                    {
                                        // The weekly total is spread over five weekdays and
                                        // rounded to two decimals; 40 gives 8.0 hours a day and 37
                                        // gives 7.4.
                                        double dayHours = Math.Round(totalweekhours / 5.0, 2);
                                        minWorkHours = minWorkHours.AddHours(dayHours);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here is logged, and the day continues with the minimum it
                            // already had.
                            AppLog.Log.Error("", ex);
                        }

                        // When extra hours are hidden on scheduled days or not shown at all, an
                        // ordinary scheduled day shows only effective hours. Days under
                        // AppIdentifiers.idSchedules, absences, vacations and holidays still
                        // follow the FullEffectiveHours choice.
                        TimeSpan completeHours;
                        // Mostrar e somar apenas o definido no horario!!
                        if (pLogic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule || !pLogic.Parameters.ParametersDto.HourPackageShowExtraHours)
                        {
                            if (x.WorkResume.IdSchedule != AppIdentifiers.idSchedules && !x.WorkResume.IsOnAbsences && !x.WorkResume.IsOnVacancies && !isHoliday)
                            {
                                completeHours = new TimeSpan(efectiveWorkHours.Hour, efectiveWorkHours.Minute, efectiveWorkHours.Second);
                            }
                            else
                            {
                                if (pLogic.Parameters.ParametersDto.FullEffectiveHours)
                                {
                                    completeHours = new TimeSpan(fullEfectiveWorkHours.Hour, fullEfectiveWorkHours.Minute, fullEfectiveWorkHours.Second);
                                }
                                else
                                {
                                    completeHours = new TimeSpan(efectiveWorkHours.Hour, efectiveWorkHours.Minute, efectiveWorkHours.Second) + new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second);
                                }
                            }
                        }
                        else
                        {
                            //não esconde nos dias com horario, ou mostra as extra-horas. Mostra tudo
                            if (pLogic.Parameters.ParametersDto.FullEffectiveHours)
                            {
                                completeHours = new TimeSpan(fullEfectiveWorkHours.Hour, fullEfectiveWorkHours.Minute, fullEfectiveWorkHours.Second);
                            }
                            else
                            {
                                completeHours = new TimeSpan(efectiveWorkHours.Hour, efectiveWorkHours.Minute, efectiveWorkHours.Second) + new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second);
                            }
                        }

                        // Whole days are folded into hours, so a sum past midnight still prints in
                        // full; e.g. effective 20:00 plus extra 06:30 is 1 day 2:30, which gives
                        // hours 26 and "26:30".
                        int hours = completeHours.Hours + completeHours.Days * 24;
                        // Days with zero shown hours leave their cell untouched.
                        if (hours != 0 || completeHours.Minutes != 0)
                        {
                            sminutescalc = completeHours.Minutes.ToString();
                            if (sminutescalc.Length < 2)
                            {
                                sminutescalc = "0" + sminutescalc;
                            }

                            // The column is picked by day of month only, 1 to 31, and hours are
                            // padded to two digits, e.g. 7h05 becomes "07:05".
                            result.Rows[rr]["gridColumnEmployeeDay" + xdatecalc.Day.ToString()] = hours < 10 ? "0" + hours + ":" + sminutescalc : hours + ":" + sminutescalc;
                        }

                        // Every day's minimum is summed, whether or not it was raised above.
                        sMinWorkHours += new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, minWorkHours.Second);
                        // Seconds are dropped from the shown-hours sum, while the minimum and
                        // extra sums keep them.
                        sTotalHours += new TimeSpan(completeHours.Hours, completeHours.Minutes, 0);
                        // && binds before ||, so extra hours are summed when extras are shown and
                        // not hidden, or on any day that is not an ordinary scheduled day. This
                        // matches the days on which the branch above can include extra hours.
                        if (!pLogic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule && pLogic.Parameters.ParametersDto.HourPackageShowExtraHours || x.WorkResume.IdSchedule == AppIdentifiers.idSchedules || x.WorkResume.IsOnAbsences || x.WorkResume.IsOnVacancies || isHoliday)
                        {
                            sExtraHours += new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second);
                        }
                    }
                }

                // Totals fold whole days into hours, as for the per-day cells; e.g. 1 day 17h 5m
                // is written as "41:05".
                int htotal = sMinWorkHours.Hours + sMinWorkHours.Days * 24;
                int htotalTotalHours = sTotalHours.Hours + sTotalHours.Days * 24;
                int htotalExtraHours = sExtraHours.Hours + sExtraHours.Days * 24;
                sminutescalc = sMinWorkHours.Minutes.ToString();
                if (sminutescalc.Length < 2)
                {
                    sminutescalc = "0" + sminutescalc;
                }

                // Employees with no work resumes still get "00:00" in all three total columns.
                result.Rows[rr]["minWorkHours"] = htotal < 10 ? "0" + htotal + ":" + sminutescalc : htotal + ":" + sminutescalc;
                sminutescalc = sTotalHours.Minutes.ToString();
                if (sminutescalc.Length < 2)
                {
                    sminutescalc = "0" + sminutescalc;
                }

                result.Rows[rr]["totalWorkHours"] = htotalTotalHours < 10 ? "0" + htotalTotalHours + ":" + sminutescalc : htotalTotalHours + ":" + sminutescalc;
                sminutescalc = sExtraHours.Minutes.ToString();
                if (sminutescalc.Length < 2)
                {
                    sminutescalc = "0" + sminutescalc;
                }
                result.Rows[rr]["totalExtraHours"] = (htotalExtraHours < 10 ? "0" + htotalExtraHours + ":" + sminutescalc : htotalExtraHours + ":" + sminutescalc);
            }
        }
    }
}
