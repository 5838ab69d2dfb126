/*
 * Records absences for one employee, one day at a time across a date range, and adds automatic
 * clock movements. The absence path first checks the reason's duration limits. It then walks each
 * day, clips the requested interval to the day's schedule and fixed periods, and caps the time
 * against the daily work hours. It checks the vacation balance when the reason requires it and
 * inserts or updates the absence. Each saved absence then drives contingent recalculation,
 * approvals, tracking requests and optional data recalculation. The movement helper can skip an
 * existing movement of the same type and can shift the time by a random number of seconds before
 * passing it to CheckMovementToAdd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using track.application;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.domain;
using DataLayer;
using track.application.Dtos;
using System.Net.Http;
using track.application.Dtos.Aggregates;
using track.resources;
using ClosedXML.Excel;
using System.Web.Caching;
using System.Web;
using System.Windows;
using System.Runtime.InteropServices;

namespace time.track.logic
{
    public partial class Core
    {
        #region Auxiliar Methods

        /// <summary>
        /// The returned list mixes status codes and absence objects. A failed duration limit
        /// returns a list holding only its code: -2 for minimum days, -3 for maximum days, -4 for
        /// minimum minutes, -5 for maximum minutes. Otherwise the loop appends -6 for each locked
        /// day, 99 for each day refused for lack of vacation balance, and each absence that was
        /// saved. idAbsencesList receives the id of every saved absence. With insert false,
        /// idAbsences is the record that is updated.
        /// </summary>
        public ArrayList ProcessAbsencesToDB(Guid idEmployees, DateTime startDate, DateTime endDate, Guid idReasons, string justification, bool approved, bool insert, Guid idAbsences, bool diasSeguidos, string absenceJustificationPath, bool approvedBySuperior, bool isToApprove, out List<Guid> idAbsencesList, string idEmployeeToDoTheAction = "", string app = "")
        {
            idAbsencesList = new List<Guid>();
            ArrayList myRet = new ArrayList();
            DateTime currentDate = startDate;

            // Only an empty string is replaced by the logged-in employee's id; a null value is
            // passed on unchanged.
            if (idEmployeeToDoTheAction == "") idEmployeeToDoTheAction = _logic.EmployeeDetails.Employee.IdEmployees.ToString();
            // A null, empty or single-space justification becomes a timestamped text that differs
            // for create and edit. Other blank strings, such as two spaces, are kept as given.
            if (string.IsNullOrEmpty(justification) || justification == " ")
            {
                if (insert) justification = "Criada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                else justification = "Editada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }

            // Schedules are loaded from two days before the start to the end of the day after the
            // end. The loop reads daysList[date.Date] for every day it visits, so each of those
            // days must have an entry.
            var daysList = GetSchedulesDictionary(idEmployees, startDate.AddDays(-2), endDate.AddDays(1).GetEndDay(), false);
            bool moreThanADay = false;
            // Both conditions are needed for moreThanADay. For example, 09:00 to 10:00 the next
            // day is 25 hours, so it is true and every day uses the full scheduled entry and exit.
            // 09:00 to 08:00 the next day is 23 hours, so it is false and the request is clipped
            // to each day's schedule.
            if (startDate.Date < endDate.Date && (endDate - startDate).TotalHours > 24) moreThanADay = true;

            // When the reason is not found, every flag stays false and every limit stays zero, so
            // no duration check, fixed-period handling or vacation rule applies.
            var reasons = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReasons);
            bool adjustFixedPeriod = false;
            bool separateFixedPeriod = false;
            bool discountFromVacations = false;
            int minDuration = 0;
            int maxDuration = 0;
            int minDurationMinutes = 0;
            int maxDurationMinutes = 0;
            bool deleteVacationDay = false;
            bool addAbsencesOnHolidaysIfHaveSchedule = false;
            if (reasons != null)
            {
                // The flags are stored as integers, and only the value 1 turns a flag on.
                adjustFixedPeriod = reasons.AdjustFixedPeriod == 1 ? true : false;
                separateFixedPeriod = reasons.SeparateFixedPeriod == 1 ? true : false;
                discountFromVacations = reasons.DiscountFromVacations == 1 ? true : false;
                minDuration = reasons.MinDuration;
                maxDuration = reasons.MaxDuration;
                minDurationMinutes = reasons.MinDurationMinutes;
                maxDurationMinutes = reasons.MaxDurationMinutes;
                deleteVacationDay = reasons.DeleteVacationDay;
                addAbsencesOnHolidaysIfHaveSchedule = reasons.AddAbsencesOnHolidaysIfHaveSchedule;
                var code = reasons.Code;
            }

            // The limits are tested in order: days, then minutes. A limit of zero disables its
            // check. TotalDays is fractional, so a minimum of 2 rejects 09:00 one day to 18:00 the
            // next, which is 1.375 days.
            if (minDuration > 0)
            {
                if ((endDate - startDate).TotalDays < minDuration)
                {
                    myRet.Add(-2);
                    return myRet;
                }
            }

            if (maxDuration > 0)
            {
                if ((endDate - startDate).TotalDays > maxDuration)
                {
                    myRet.Add(-3);
                    return myRet;
                }
            }

            if (minDurationMinutes > 0)
            {
                if ((endDate - startDate).TotalMinutes < minDurationMinutes)
                {
                    myRet.Add(-4);
                    return myRet;
                }
            }

            if (maxDurationMinutes > 0)
            {
                if ((endDate - startDate).TotalMinutes > maxDurationMinutes)
                {
                    myRet.Add(-5);
                    return myRet;
                }
            }
            // The aggregates span from the day before the start to the last second of the day
            // after the end. They supply the employee name and, per day, the holiday flag and
            // break time.
            var c = _logic.Database.GetWorkResumeAggregate(new List<Guid>() { idEmployees }, startDate.Date.AddDays(-1), endDate.Date.AddDays(2).AddSeconds(-1), false, false, false, false, false, false, false);

            string employeeName = c != null && c.Count > 0 ? c.First().Employee.Name : "";
            if (string.IsNullOrEmpty(employeeName))
            {
                var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees);
                if (employee != null)
                {
                    var empName = employee.Name;
                }
            }

            // currentDate keeps startDate's time of day and steps by whole days. A final day is
            // visited only while that stepped value is not past endDate.
            while (currentDate <= endDate)
            {
                DateTime date = currentDate;
                WorkResumeAggregateDto dayWhithoutMovAgg = null;
                // A day's aggregate is used only when the range is not multi-day and is not a
                // single day running from hour 0 to hour 23. Otherwise the holiday flag comes from
                // VerifyHolidays and the break time stays zero.
                if (c != null && c.Count > 0 && !moreThanADay)
                {
                    if (!(startDate.Date == endDate.Date && startDate.Hour == 0 && endDate.Hour == 23))
                        dayWhithoutMovAgg = c.FirstOrDefault(x => x.WorkResume.Date == currentDate.Date);
                }

                // When the reason deletes vacation days, the first vacation found on the current
                // day is removed if it is at least one day long. Its day count is then taken
                // back from the current year's used total.
                if (deleteVacationDay)
                {
                    DateTime s = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 0, 0, 0);
                    DateTime e = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 23, 59, 59);
                    var vacs = _logic.Database.GetVacationListDto(new List<Guid>() { idEmployees }, s, e, 1);

                    if (vacs != null && vacs.Count > 0)
                    {
                        var f = vacs.First();
                        if (f.NumberDays >= 1)
                        {
                            // The vacation record is deleted first. The resume row for the current
                            // day's year is then rewritten with only "used" reduced, for example
                            // from 10 to 7 for a 3-day vacation. The other columns are written
                            // back as read.
                            _logic.DbMethods.delEmployeeVacations(idEmployees.ToString(), f.IdVacations.ToString());
                            var resumeTable = _logic.DbMethods.GetEmployeeYearVacationsResume(idEmployees.ToString(), currentDate.Year);
                            if (resumeTable != null && resumeTable.Rows.Count > 0)
                            {
                                _logic.DbMethods.UpdateVacationsResume(resumeTable.Rows[0]["idVacationsResume"].ToString(),
                                                idEmployees.ToString(), currentDate.Year, resumeTable.Rows[0]["total"].GetDouble(),
                                                resumeTable.Rows[0]["used"].GetDouble() - f.NumberDays, resumeTable.Rows[0]["older"].GetDouble(),
                                                resumeTable.Rows[0]["code"].ToString(), resumeTable.Rows[0]["notes"].ToString());
                            }
                        }
                    }
                }

                if (dayWhithoutMovAgg != null) date = dayWhithoutMovAgg.WorkResume.Date;

                // The aggregate's holiday flag is preferred. VerifyHolidays is only a fallback
                // when there is no aggregate for the day.
                bool dayIsHoliday = dayWhithoutMovAgg != null ? dayWhithoutMovAgg.WorkResume.IsHoliday : VerifyHolidays(date.Date, idEmployees);
                var schedule = daysList[date.Date];

                // Without diasSeguidos, a day is skipped when it has no schedule. A scheduled
                // holiday is also skipped unless the reason allows absences on such days. With
                // diasSeguidos, every day goes on to the lock check.
                if (!diasSeguidos)
                {
                    if (schedule.EmployeeHasSchedule && dayIsHoliday)
                    {
                        if (!addAbsencesOnHolidaysIfHaveSchedule)
                        {
                            currentDate = currentDate.AddDays(1);
                            continue;
                        }
                    }
                    else if (!schedule.EmployeeHasSchedule)
                    {
                        currentDate = currentDate.AddDays(1);
                        continue;
                    }
                }

                // A locked day records -6 and is skipped. The remaining days are still processed.
                if (_logic.Core.CheckIfDayIsLocked(null, idEmployees, date))
                {
                    myRet.Add(-6);
                    currentDate = currentDate.AddDays(1);
                    continue;
                }

                if (schedule.EmployeeHasSchedule)
                {
                    // The daily cap starts from the schedule's minimum work hours. For a weekly
                    // schedule with a zero daily value on a non-holiday weekday, the cap becomes
                    // the weekly minutes spread over five days. For example, 2400 minutes is 40 h,
                    // giving 8 h.
                    DateTime maxWorkHours = schedule.MinWorkHours;
                    if (schedule.WeekSchedule && maxWorkHours.Hour == 0 && maxWorkHours.Minute == 0 && maxWorkHours.Second == 0 && date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday && !dayIsHoliday)
                    {
                        //temos que calcular as horas do dia da semana que estamos a resolver
                        //calcula a media (para poder ter em conta o numero de dias de trabalho)
                        int numberDaysWeek = 5; //não sabemos quantos dias de trabalho temos :(

                        //Minutes also suports hours, because 60 minute = 1 hour
                        var d = TimeSpan.FromMinutes(schedule.MinutesMinWeekWorkHours);
                        double media = d.TotalHours / numberDaysWeek;
                        maxWorkHours = maxWorkHours.AddHours(media);
                    }

                    // The break time is passed to CalculateAbsenceTime. It stays zero unless a day
                    // aggregate was picked.
                    TimeSpan breakTime = new TimeSpan(0, 0, 0, 0);

                    if (dayWhithoutMovAgg != null)
                    {
                        var workHours = dayWhithoutMovAgg.WorkResume.BreakHours;
                        breakTime = new TimeSpan(workHours.Hour, workHours.Minute, workHours.Second);
                    }

                    DateTime s, e;

                    // A multi-day range takes the full scheduled window each day. A single range
                    // is clamped into it. With a 09:00–18:00 schedule, a request for 08:00–12:00
                    // becomes 09:00–12:00. A request for 19:00–20:00 collapses to 18:00–18:00.
                    if (moreThanADay)
                    {
                        s = schedule.EntryHourDate;
                        e = schedule.ExitHourDate;
                    }

                    else
                    {
                        s = startDate;
                        e = endDate;

                        if (s < schedule.EntryHourDate) s = schedule.EntryHourDate;
                        if (s > schedule.ExitHourDate) s = schedule.ExitHourDate;
                        if (e < schedule.EntryHourDate) e = schedule.EntryHourDate;
                        if (e > schedule.ExitHourDate) e = schedule.ExitHourDate;
                    }

                    // adjustFixedPeriod narrows [s, e] further to the schedule's fixed periods.
                    // Which rule applies depends on whether one or both fixed periods are set.
                    if (adjustFixedPeriod)
                    {

                        if (schedule.Fixed1 && schedule.Fixed2)
                        {
                            // With two fixed periods and separation on, each period is saved as
                            // its own absence, clipped to [s, e]. This path skips the daily cap and
                            // the vacation balance check. On an edit the first period saved updates
                            // the given absence and a second one is inserted.
                            if (separateFixedPeriod)
                            {
                                #region faz a justificação separada para cada periodo fixo de acordo com o horario do colaborador

                                DateTime startDateFixed, endDateFixed;
                                TimeSpan difTimeWork;
                                //periodo fixo 1
                                //******************
                                startDateFixed = schedule.FixedStart1Date;
                                endDateFixed = schedule.FixedStop1Date;

                                // The fixed period is intersected with the already clipped [s, e].
                                // An empty or inverted result saves nothing for this period.
                                if (startDateFixed < s) startDateFixed = s;
                                if (endDateFixed > e) endDateFixed = e;

                                if (startDateFixed < endDateFixed)
                                {
                                    //Calculamos o tempo de trabalho para a justificação
                                    difTimeWork = CalculateAbsenceTime(schedule, date, startDateFixed, endDateFixed, breakTime);

                                    var absence = insert || idAbsencesList.Count > 0
                                        ? AddAbsence(idEmployees, idReasons, date, startDateFixed, endDateFixed, difTimeWork, justification, approved, false, "", approvedBySuperior, absenceJustificationPath)
                                        : UpdateAbsence(idAbsences, idEmployees, idReasons, date, startDateFixed, endDateFixed, difTimeWork, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);

                                    if (absence != null)
                                    {
                                        myRet.Add(absence);
                                        idAbsencesList.Add(absence.IdAbsences);
                                        // Each saved period gets its own contingent recalculation,
                                        // approval and tracking request, keyed by that period's
                                        // own absence id.
                                        RecalcEmployeeContingentValues(idEmployees, date, idReasons);
                                        AddOrUpdateApprovals("absences", absence.IdAbsences.ToString(), idEmployeeToDoTheAction, idEmployees.ToString(), approved, isToApprove);
                                        CheckTrackingRequests(absence.IdAbsences.ToString(), "absences", idEmployees.ToString(), approved, false, idEmployeeToDoTheAction);
                                    }
                                }

                                //periodo fixo 2
                                //******************
                                startDateFixed = schedule.FixedStart2Date;
                                endDateFixed = schedule.FixedStop2Date;

                                if (startDateFixed < s) startDateFixed = s;
                                if (endDateFixed > e) endDateFixed = e;

                                if (startDateFixed < endDateFixed)
                                {
                                    //Calculamos o tempo de trabalho para a justificação
                                    difTimeWork = CalculateAbsenceTime(schedule, date, startDateFixed, endDateFixed, breakTime);

                                    var absence = insert || idAbsencesList.Count > 0
                                        ? AddAbsence(idEmployees, idReasons, date, startDateFixed, endDateFixed, difTimeWork, justification, approved, false, "", approvedBySuperior, absenceJustificationPath)
                                        : UpdateAbsence(idAbsences, idEmployees, idReasons, date, startDateFixed, endDateFixed, difTimeWork, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);

                                    if (absence != null)
                                    {
                                        myRet.Add(absence);
                                        idAbsencesList.Add(absence.IdAbsences);
                                        RecalcEmployeeContingentValues(idEmployees, date, idReasons);
                                        AddOrUpdateApprovals("absences", absence.IdAbsences.ToString(), idEmployeeToDoTheAction, idEmployees.ToString(), approved, isToApprove);
                                        CheckTrackingRequests(absence.IdAbsences.ToString(), "absences", idEmployees.ToString(), approved, false, idEmployeeToDoTheAction);
                                    }
                                }

                                // Data is recalculated once for the day, after both periods, and
                                // only when the automatic recalculation parameter is on.
                                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                                    RecalcData(null, string.Empty, date, date, false, null, new List<Guid>() { idEmployees });

                                //Passamos ao próximo dia
                                currentDate = currentDate.AddDays(1);

                                #endregion
                                // The continue skips the daily cap, the vacation check and the
                                // common save below, because both periods have already been
                                // handled.
                                continue;
                            }
                            else
                            {
                                #region considera os dois periodos fixos separados pelo horario de trabalho
                                // The interval is held between the first period's start and the
                                // second period's stop. A start that falls in the gap moves
                                // forward to the second period's start, and an end in the gap
                                // moves back to the first period's stop. With periods 09–12 and
                                // 14–18, a request for 13:00–17:00 becomes 14:00–17:00.
                                if (s < schedule.FixedStart1Date) s = schedule.FixedStart1Date;
                                if (e > schedule.FixedStop2Date) e = schedule.FixedStop2Date;
                                if (s > schedule.FixedStop1Date && s < schedule.FixedStart2Date) s = schedule.FixedStart2Date;
                                if (e < schedule.FixedStart2Date && e > schedule.FixedStop1Date) e = schedule.FixedStop1Date;
                                #endregion
                            }
                        }
                        else if (schedule.Fixed1)
                        {
                            // With only one fixed period set, the interval is simply clamped to
                            // that period.
                            if (s < schedule.FixedStart1Date) s = schedule.FixedStart1Date;
                            if (e > schedule.FixedStop1Date) e = schedule.FixedStop1Date;
                        }
                        else if (schedule.Fixed2)
                        {
                            if (s < schedule.FixedStart2Date) s = schedule.FixedStart2Date;
                            if (e > schedule.FixedStop2Date) e = schedule.FixedStop2Date;
                        }
                    }

                    // The cap grows by the whole days contained in the time, so only the part
                    // within a day is limited. With an 08:00 cap, 9h30 becomes 8h, while 1 day 2h
                    // stays as it is because its cap is 1 day 8h.
                    TimeSpan time = CalculateAbsenceTime(schedule, date, s, e, breakTime);

                    TimeSpan maxTimeSpan = new TimeSpan(maxWorkHours.Hour, maxWorkHours.Minute, maxWorkHours.Second);
                    maxTimeSpan = maxTimeSpan.Add(TimeSpan.FromDays(time.Days));

                    if (time > maxTimeSpan)
                    {
                        time = maxTimeSpan;
                    }

                    if (discountFromVacations)
                    {
                        // The balance is read for startDate's year, not for the current day's
                        // year. If no resume row exists, it is calculated once and read again
                        // before row 0 is used.
                        DataTable dtVacs = _logic.DbMethods.GetEmployeeYearVacationsResume(idEmployees.ToString(), startDate.Year);
                        if (dtVacs.Rows.Count < 1)
                        {
                            _logic.Core.CalcVacationsResume(idEmployees.ToString(), startDate.Year);
                            dtVacs = _logic.DbMethods.GetEmployeeYearVacationsResume(idEmployees.ToString(), startDate.Year);
                        }

                        // The balance left is total plus older minus used, where older counts only
                        // when olderApproved is true. For example, 22 + 3 − 24 leaves 1.
                        double totalAVacar = dtVacs.Rows[0]["total"].GetDouble();
                        double vacationsOlder = dtVacs.Rows[0]["older"].GetDouble();
                        if (Convert.ToBoolean(dtVacs.Rows[0]["olderApproved"]) == false)
                            vacationsOlder = 0;
                        double employeeVacationsUsed = dtVacs.Rows[0]["used"].GetDouble();
                        double totalVacationsLeft = (totalAVacar + vacationsOlder) - employeeVacationsUsed;

                        // A full day, or more than half the capped time, needs at least one day
                        // left. With an 8h cap, 5h needs at least 1, while 3h needs only a
                        // positive balance such as 0.5. A refused day records 99 and is skipped.
                        if (time.Days > 0 || time.TotalHours > maxTimeSpan.TotalHours / 2)
                        {
                            if (totalVacationsLeft < 1)
                            {
                                myRet.Add(99);
                                currentDate = currentDate.AddDays(1);
                                continue;
                            }
                        }
                        else
                        {
                            if (totalVacationsLeft <= 0)
                            {
                                myRet.Add(99);
                                currentDate = currentDate.AddDays(1);
                                continue;
                            }
                        }
                    }

                    // For exempt or weekly schedules, the interval is rebuilt from the computed
                    // time. It is anchored to e when the schedule starts on the previous day,
                    // otherwise to s. For example, s at 09:00 with 8h gives e at 17:00. Whole days
                    // in the time are not added.
                    if (schedule.Isento || schedule.WeekSchedule)
                    {
                        if (schedule.StartPreviousDay)
                            s = e.AddHours(-time.Hours).AddMinutes(-time.Minutes).AddSeconds(-time.Seconds);
                        else
                            e = s.AddHours(time.Hours).AddMinutes(time.Minutes).AddSeconds(time.Seconds);
                    }

                    // On insert, idAbsences is replaced with the new id so that the approval and
                    // tracking calls below refer to it. On update it keeps the id that was passed
                    // in.
                    if (insert)
                    {
                        var absence = AddAbsence(idEmployees, idReasons, date, s, e, time, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
                        if (absence != null)
                        {
                            myRet.Add(absence);
                            idAbsences = absence.IdAbsences;
                            idAbsencesList.Add(absence.IdAbsences);
                            RecalcEmployeeContingentValues(idEmployees, date, idReasons);
                        }
                        if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                            RecalcData(null, idEmployees.ToString(), date, date);
                    }
                    else
                    {
                        var absence = UpdateAbsence(idAbsences, idEmployees, idReasons, date, s, e, time, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
                        if (absence != null)
                        {
                            myRet.Add(absence);
                            RecalcEmployeeContingentValues(idEmployees, date, idReasons);
                            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                                RecalcData(null, idEmployees.ToString(), date, date);
                        }
                    }


                    // Approvals and tracking requests run once per processed day, with the id held
                    // in idAbsences at that point.
                    AddOrUpdateApprovals("absences", idAbsences.ToString(), idEmployeeToDoTheAction, idEmployees.ToString(), approved, isToApprove);
                    CheckTrackingRequests(idAbsences.ToString(), "absences", idEmployees.ToString(), approved, false, idEmployeeToDoTheAction);
                }
                else if (diasSeguidos)
                {
                    // This branch only handles days without a schedule under diasSeguidos. It
                    // saves a zero-length absence at the middle of the day's StartOfDay–EndOfDay
                    // span, or at noon when the day has no schedule entry.
                    DateTime dateTime;
                    if (!daysList.ContainsKey(date.Date))
                        dateTime = new DateTime(date.Year, date.Month, date.Day, 12, 0, 0);
                    else
                        dateTime = daysList[date.Date].StartOfDay + TimeSpan.FromTicks((daysList[date.Date].EndOfDay - daysList[date.Date].StartOfDay).Ticks / 2);
                    var d = dateTime;
                    if (insert)
                    {
                        var absence = AddAbsence(idEmployees, idReasons, date, d, d, TimeSpan.Zero, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
                        if (absence != null)
                        {
                            idAbsences = absence.IdAbsences;
                            myRet.Add(absence);
                            idAbsencesList.Add(absence.IdAbsences);
                            RecalcEmployeeContingentValues(idEmployees, date, idReasons);
                        }

                        if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                            RecalcData(null, idEmployees.ToString(), date, date);
                    }
                    else
                    {
                        var absence = UpdateAbsence(idAbsences, idEmployees, idReasons, date, d, d, TimeSpan.Zero, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
                        if (absence != null)
                        {
                            myRet.Add(absence);
                            RecalcEmployeeContingentValues(idEmployees, date, idReasons);
                            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                                RecalcData(null, idEmployees.ToString(), date, date);
                        }
                    }

                    AddOrUpdateApprovals("absences", idAbsences.ToString(), idEmployeeToDoTheAction, idEmployees.ToString(), approved, isToApprove);
                    CheckTrackingRequests(idAbsences.ToString(), "absences", idEmployees.ToString(), approved, false, idEmployeeToDoTheAction);
                }
                else
                {
                    AppLog.Log.Debug("Does not have schedule and not diasSeguidos");
                }
                currentDate = currentDate.AddDays(1);
            }
            // The vacation resume is refreshed once, after all days, and only for startDate's
            // year.
            RefreshVacationsResume(idEmployees.ToString(), startDate.Year);
            return myRet;
        }

        /// <summary>
        /// Adds one automatic movement for the employee. Before that, it can return early when a
        /// confirmed movement of the same type already exists, and it can shift the time by a
        /// random number of seconds.
        /// </summary>
        public void CheckAddMovementAutomaticInsOuts(Guid idEmployees, DateTime dateMove, DateTime randomTime, Guid idMovimentsType, bool negative, bool checkType = false)
        {
            if (checkType)
            {
                // The search runs from midnight up to dateMove itself, so a same-type movement
                // later that day does not stop the insert.
                var l = _logic.Database.GetMovementListDto(new List<Guid>() { idEmployees }, dateMove.Date, dateMove, true, false, (int)SituationMovements.Confirmed, false);
                if (l != null)
                {
                    var existingMovements = l.Where(x => x.MovimentType == idMovimentsType);
                    if (existingMovements != null && existingMovements.Count() > 0)
                    {
                        return;
                    }
                }
            }

            // Only randomTime's time of day matters. For example, 00:10:00 draws between 0 and 600
            // seconds, subtracted from dateMove when negative is true. A zero time of day leaves
            // dateMove unchanged.
            if (randomTime.TimeOfDay.TotalMinutes > 0)
            {
                int randomSeconds;

                if (negative)
                    randomSeconds = -Utils.RandomInt(0, (int)randomTime.TimeOfDay.TotalSeconds);
                else
                    randomSeconds = Utils.RandomInt(0, (int)randomTime.TimeOfDay.TotalSeconds);

                dateMove = dateMove.AddSeconds(randomSeconds);
            }

            // The movement is sent as a manual-source entry with a fixed label and the logged-in
            // user's id. CheckMovementToAdd decides whether it is actually added.
            CheckMovementToAdd(idEmployees, MovementSource.SourceManual, dateMove, idMovimentsType, null, "", false, true, "Marcação Automática", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0f, 0f, 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "", false, null, false, false, null, null, false, false, "", false);
        }
        #endregion
    }
}
