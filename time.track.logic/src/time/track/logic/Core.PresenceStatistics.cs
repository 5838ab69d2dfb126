/*
 * Builds one day's list of schedule entries, each holding the employees due on that schedule and
 * its timed checkpoints. It then sorts employees into presence lists from their latest clock
 * movements and saves those lists as a statistics record. LoadDateSchedulesInfo fills
 * res.CoreSchedules from schedule/profile rows. It drops employees who are absent or on vacation
 * (via isEmployeeOnAbcence), and re-files employees with a schedule change on that date under
 * their previous schedule. Every entry takes its id from the class counter idCoreSchedulesCount,
 * which LoadEmployeesInfoBasedOnTheLastMovs later matches against notStartedSchedulesCoreId. That
 * method fills the caller's lists, and addStatisticsToDB joins them into strings and inserts or
 * updates the current date's statistics row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using track.domain.Entities;
using ClosedXML.Excel;
using DataLayer;
using Newtonsoft.Json;
using System.Linq;
using track.domain;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Mutates and returns the same res object. The data argument is used only for the
        /// per-profile employee lookup, while every operation time and every absence, vacation and
        /// schedule-change check uses res.Date. Work runs in two phases: first one CoreSchedules
        /// per profile row, then extra entries for employees re-filed under their previous
        /// schedule.
        /// </summary>
        public DaysInformation LoadDateSchedulesInfo(DataTable dateSchedulesProfiles, DaysInformation res, DateTime data)
        {

            // Maps an idScheduleBefore string to an ArrayList of employee id strings. It is filled
            // across all profile rows, so employees coming from different profiles but sharing a
            // previous schedule are merged before the second phase runs.
            Hashtable mixedEmployees = new Hashtable();
            for (int i = 0; i < dateSchedulesProfiles.Rows.Count; i++)
            {
                string idSchedule = dateSchedulesProfiles.Rows[i]["idSchedule"].ToString();
                // Rows whose schedule id equals AppIdentifiers.idSchedules are skipped entirely,
                // so that profile's employees get no entry from this row.
                if (idSchedule != AppIdentifiers.idSchedules.ToString())
                {
                    bool isento = false;
                    // A missing or unconvertible isento value, including DBNull, which
                    // Convert.ToBoolean rejects, leaves the flag false instead of aborting the
                    // whole loop.
                    try
                    {
                        isento = Convert.ToBoolean(dateSchedulesProfiles.Rows[i]["isento"]);
                    }
                    catch { }
                    string idProfile = dateSchedulesProfiles.Rows[i]["idProfile"].ToString();
                    // The lookup is scoped to the current user's id and the data argument. A null
                    // result skips the profile without logging.
                    DataTable employeesByProfile = _logic.DbMethods.GetAllProfileEmployees(idProfile, _logic.EmployeeDetails.User.IdUsers.ToString(), data);
                    if (employeesByProfile != null)
                    {
                        // Yields string employee ids that pass both the absence and the vacation
                        // check for res.Date. The isento flag only changes how absences are
                        // queried.
                        ArrayList profileEmployees = RemoveEmployeesOnAbsencesOrOnVacations(employeesByProfile, res.Date, isento);

                        //Employees with mixed schedules
                        ArrayList cloneProfileEmployee = (ArrayList)profileEmployees.Clone();
                        // Iterates a copy because profileEmployees loses entries inside the loop.
                        // Removing from the list being walked by index would shift later items and
                        // skip some employees.
                        for (int j = 0; j < cloneProfileEmployee.Count; j++)
                        {
                            // Any row means the employee changed schedule on res.Date. Only the
                            // first row's idScheduleBefore is used, and the employee leaves this
                            // profile's list to be handled in the second phase.
                            DataTable dtScheduleChange = _logic.DbMethods.GetEmployeeScheduleChangeFromDate(cloneProfileEmployee[j].ToString(), res.Date);
                            if (dtScheduleChange != null && dtScheduleChange.Rows.Count > 0)
                            {
                                profileEmployees.Remove(cloneProfileEmployee[j]);
                                string scdBefore = dtScheduleChange.Rows[0]["idScheduleBefore"].ToString();
                                // The Hashtable indexer returns null for an absent key, which is
                                // how the first employee for a previous schedule creates its list.
                                if (mixedEmployees[scdBefore] == null)
                                {
                                    ArrayList newLstEmployees = new ArrayList();
                                    newLstEmployees.Add(cloneProfileEmployee[j].ToString());
                                    mixedEmployees.Add(scdBefore, newLstEmployees);
                                }
                                else
                                {
                                    ArrayList tmp = (ArrayList)mixedEmployees[scdBefore];
                                    tmp.Add(cloneProfileEmployee[j].ToString());
                                    mixedEmployees[scdBefore] = tmp;
                                }
                            }
                        }


                        
                        // A profile whose employees were all filtered out or re-filed produces no
                        // entry and does not advance the counter.
                        if (profileEmployees.Count > 0)
                        {
                            // idCoreSchedulesCount is a class field, not a local, so ids keep
                            // increasing across both phases and across calls. Each operation below
                            // receives the same id, which links it back to this entry.
                            idCoreSchedulesCount += 1;
                            CoreSchedules coreSchedule = new CoreSchedules(idCoreSchedulesCount, res.Date, idSchedule, profileEmployees);
                            // When the schedule is null, an error is logged. When it has no rows,
                            // nothing is logged. In both cases the entry is still added at the
                            // end, without Schedule, Breaks or Operations being set here.
                            DataTable dt3 = _logic.DbMethods.GetSchedule(idSchedule);
                            if (dt3 != null)
                            {
                                if (dt3.Rows.Count > 0)
                                {
                                    coreSchedule.Schedule = dt3;
                                    coreSchedule.Breaks = _logic.DbMethods.getSchedulesBreaks(idSchedule);


                                    ArrayList operations = new ArrayList();
                                    // Schedules flagged isento get an empty operations list.
                                    // Non-exempt ones get six operations in a fixed order: entry,
                                    // entry-window start, entry-window end, exit, exit-window
                                    // start, exit-window end. The list is not sorted by time.
                                    if (!Convert.ToBoolean(dt3.Rows[0]["isento"]))
                                    {
                                        DateTime entryHour = Convert.ToDateTime(dt3.Rows[0]["entryHour"]);
                                        // Only the time of day from entryHour is kept, placed on
                                        // res.Date. For example, entryHour 09:00 becomes 09:00 on
                                        // the schedule's date, with Alarm set and code 0.
                                        DateTime entryHourDateTime = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);
                                        CoreOperations operationEntryWork = new CoreOperations(entryHourDateTime, 0, idCoreSchedulesCount);
                                        operationEntryWork.Alarm = true;
                                        operations.Add(operationEntryWork);

                                        DateTime startEntryHour = Convert.ToDateTime(dt3.Rows[0]["startEntryHour"]);
                                        DateTime operationEntryWork_2Date = entryHourDateTime;
                                        // Subtracting hours, minutes and seconds one after another
                                        // equals subtracting the whole time-of-day offset. For
                                        // example, 09:00 minus a startEntryHour of 00:30 gives
                                        // 08:30 (code 3). An offset larger than the entry time
                                        // moves the result onto the previous day: 00:15 minus
                                        // 00:30 gives 23:45 the day before.
                                        operationEntryWork_2Date = operationEntryWork_2Date.AddHours(-startEntryHour.Hour);
                                        operationEntryWork_2Date = operationEntryWork_2Date.AddMinutes(-startEntryHour.Minute);
                                        operationEntryWork_2Date = operationEntryWork_2Date.AddSeconds(-startEntryHour.Second);
                                        CoreOperations operationEntryWork_2 = new CoreOperations(operationEntryWork_2Date, 3, idCoreSchedulesCount);
                                        operations.Add(operationEntryWork_2);

                                        DateTime stopEntryHour = Convert.ToDateTime(dt3.Rows[0]["stopEntryHour"]);
                                        DateTime operationEntryWork_3Date = entryHourDateTime;
                                        // stopEntryHour is added as a duration after the entry
                                        // time. For example, 09:00 plus 01:00 gives 10:00, with
                                        // code 1.
                                        operationEntryWork_3Date = operationEntryWork_3Date.AddHours(stopEntryHour.Hour);
                                        operationEntryWork_3Date = operationEntryWork_3Date.AddMinutes(stopEntryHour.Minute);
                                        operationEntryWork_3Date = operationEntryWork_3Date.AddSeconds(stopEntryHour.Second);
                                        CoreOperations operationEntryWork_3 = new CoreOperations(operationEntryWork_3Date, 1, idCoreSchedulesCount);
                                        // Only this end-of-entry-window operation carries an
                                        // employee list, and it is the same profileEmployees
                                        // object handed to the CoreSchedules constructor.
                                        operationEntryWork_3.Employees = profileEmployees;
                                        operations.Add(operationEntryWork_3);


                                        DateTime exitHour = Convert.ToDateTime(dt3.Rows[0]["exitHour"]);
                                        // Exit checkpoints follow the same pattern. The nominal
                                        // exit time is placed on res.Date with Alarm set and code
                                        // 0.
                                        DateTime exitHourDateTime = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);
                                        CoreOperations operationExitWork = new CoreOperations(exitHourDateTime, 0, idCoreSchedulesCount);
                                        operationExitWork.Alarm = true;
                                        operations.Add(operationExitWork);

                                        DateTime startExitHour = Convert.ToDateTime(dt3.Rows[0]["startExitHour"]);
                                        DateTime operationExitWork_2Date = exitHourDateTime;
                                        // The exit-window start is exitHour minus startExitHour.
                                        // For example, 18:00 minus 00:15 gives 17:45. It uses code
                                        // 0 and has no Alarm set.
                                        operationExitWork_2Date = operationExitWork_2Date.AddHours(-startExitHour.Hour);
                                        operationExitWork_2Date = operationExitWork_2Date.AddMinutes(-startExitHour.Minute);
                                        operationExitWork_2Date = operationExitWork_2Date.AddSeconds(-startExitHour.Second);
                                        CoreOperations operationExitWork_2 = new CoreOperations(operationExitWork_2Date, 0, idCoreSchedulesCount);
                                        operations.Add(operationExitWork_2);

                                        DateTime stopExitHour = Convert.ToDateTime(dt3.Rows[0]["stopExitHour"]);
                                        DateTime operationExitWork_3Date = exitHourDateTime;
                                        // The exit-window end is exitHour plus stopExitHour. For
                                        // example, 18:00 plus 02:00 gives 20:00, with code 2. An
                                        // offset that passes midnight lands on the next day.
                                        operationExitWork_3Date = operationExitWork_3Date.AddHours(stopExitHour.Hour);
                                        operationExitWork_3Date = operationExitWork_3Date.AddMinutes(stopExitHour.Minute);
                                        operationExitWork_3Date = operationExitWork_3Date.AddSeconds(stopExitHour.Second);
                                        CoreOperations operationExitWork_3 = new CoreOperations(operationExitWork_3Date, 2, idCoreSchedulesCount);
                                        operations.Add(operationExitWork_3);
                                    }
                                    coreSchedule.Operations = operations;
                                }
                            }
                            else
                            {
                                // The client id is prefixed only in cloud mode, so local logs
                                // start directly with the message.
                                AppLog.Log.Error((_logic.UseCloud?_logic.ClientId :"") +
                                    "ApplicationCore - Error finding schedule(" + idSchedule + ") details.", null);
                            }
                            
                            // Added even when the schedule could not be loaded, so later readers
                            // of res.CoreSchedules may meet entries without schedule data.
                            res.CoreSchedules.Add(coreSchedule);
                        }
                    }
                }
            }

            // Second phase: each previous schedule collected above receives the employees who
            // changed away from it on res.Date.
            if (mixedEmployees.Keys.Count > 0)
            {
                foreach (object key in mixedEmployees.Keys)
                {
                    bool alreadyThere = false;
                    string scdId = key.ToString();
                    ArrayList emps = (ArrayList)mixedEmployees[key];

                    // The first existing entry with that schedule id, whether built in phase one
                    // or already present in res, gets the employees appended. Its operations are
                    // not rebuilt, so no new checkpoint lists them.
                    foreach (CoreSchedules cs in res.CoreSchedules)
                    {
                        if (cs.IdSchedule == scdId)
                        {
                            alreadyThere = true;
                            cs.Employees.AddRange(emps);
                            break;
                        }
                    }
                    // No existing entry: build a new one for the previous schedule with emps as
                    // its employees, taking the next counter id.
                    if (!alreadyThere)
                    {
                        idCoreSchedulesCount += 1;
                        CoreSchedules coreSchedule2 = new CoreSchedules(idCoreSchedulesCount, res.Date, scdId, emps);
                        // Same lookup rules as phase one. A null table logs an error, an empty one
                        // does not, and the entry is added either way.
                        DataTable dt3 = _logic.DbMethods.GetSchedule(scdId);
                        if (dt3 != null)
                        {
                            if (dt3.Rows.Count > 0)
                            {
                                coreSchedule2.Schedule = dt3;
                                coreSchedule2.Breaks = _logic.DbMethods.getSchedulesBreaks(scdId);


                                // Builds the same six operations as phase one, in the same order
                                // and with the same codes. Only the end-of-entry-window operation
                                // receives emps.
                                ArrayList operations = new ArrayList();
                                if (!Convert.ToBoolean(dt3.Rows[0]["isento"]))
                                {
                                    DateTime entryHour = Convert.ToDateTime(dt3.Rows[0]["entryHour"]);
                                    // Example: exitHour-style placement is identical. An entryHour
                                    // of 08:00 becomes 08:00 on res.Date, regardless of the time
                                    // part of res.Date.
                                    DateTime entryHourDateTime = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);
                                    CoreOperations operationEntryWork = new CoreOperations(entryHourDateTime, 0, idCoreSchedulesCount);
                                    operationEntryWork.Alarm = true;
                                    operations.Add(operationEntryWork);

                                    DateTime startEntryHour = Convert.ToDateTime(dt3.Rows[0]["startEntryHour"]);
                                    DateTime operationEntryWork_2Date = entryHourDateTime;
                                    operationEntryWork_2Date = operationEntryWork_2Date.AddHours(-startEntryHour.Hour);
                                    operationEntryWork_2Date = operationEntryWork_2Date.AddMinutes(-startEntryHour.Minute);
                                    operationEntryWork_2Date = operationEntryWork_2Date.AddSeconds(-startEntryHour.Second);
                                    CoreOperations operationEntryWork_2 = new CoreOperations(operationEntryWork_2Date, 3, idCoreSchedulesCount);
                                    operations.Add(operationEntryWork_2);

                                    DateTime stopEntryHour = Convert.ToDateTime(dt3.Rows[0]["stopEntryHour"]);
                                    DateTime operationEntryWork_3Date = entryHourDateTime;
                                    operationEntryWork_3Date = operationEntryWork_3Date.AddHours(stopEntryHour.Hour);
                                    operationEntryWork_3Date = operationEntryWork_3Date.AddMinutes(stopEntryHour.Minute);
                                    operationEntryWork_3Date = operationEntryWork_3Date.AddSeconds(stopEntryHour.Second);
                                    CoreOperations operationEntryWork_3 = new CoreOperations(operationEntryWork_3Date, 1, idCoreSchedulesCount);
                                    operationEntryWork_3.Employees = emps;
                                    operations.Add(operationEntryWork_3);


                                    DateTime exitHour = Convert.ToDateTime(dt3.Rows[0]["exitHour"]);
                                    DateTime exitHourDateTime = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);
                                    CoreOperations operationExitWork = new CoreOperations(exitHourDateTime, 0, idCoreSchedulesCount);
                                    operationExitWork.Alarm = true;
                                    operations.Add(operationExitWork);

                                    DateTime startExitHour = Convert.ToDateTime(dt3.Rows[0]["startExitHour"]);
                                    DateTime operationExitWork_2Date = exitHourDateTime;
                                    operationExitWork_2Date = operationExitWork_2Date.AddHours(-startExitHour.Hour);
                                    operationExitWork_2Date = operationExitWork_2Date.AddMinutes(-startExitHour.Minute);
                                    operationExitWork_2Date = operationExitWork_2Date.AddSeconds(-startExitHour.Second);
                                    CoreOperations operationExitWork_2 = new CoreOperations(operationExitWork_2Date, 0, idCoreSchedulesCount);
                                    operations.Add(operationExitWork_2);

                                    DateTime stopExitHour = Convert.ToDateTime(dt3.Rows[0]["stopExitHour"]);
                                    DateTime operationExitWork_3Date = exitHourDateTime;
                                    operationExitWork_3Date = operationExitWork_3Date.AddHours(stopExitHour.Hour);
                                    operationExitWork_3Date = operationExitWork_3Date.AddMinutes(stopExitHour.Minute);
                                    operationExitWork_3Date = operationExitWork_3Date.AddSeconds(stopExitHour.Second);
                                    CoreOperations operationExitWork_3 = new CoreOperations(operationExitWork_3Date, 2, idCoreSchedulesCount);
                                    operations.Add(operationExitWork_3);
                                }

                                coreSchedule2.Operations = operations;
                            }
                        }
                        else
                        {
                            AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId : "") + 
                                "ApplicationCore - Error finding schedule(" + scdId + ") details.", null);
                        }
                        
                        res.CoreSchedules.Add(coreSchedule2);
                    }

                }
            }
            // Returns the instance that was passed in, now holding both phases' entries.
            return res;
        }

        /// <summary>
        /// Serialises each presence list with Utils.putIdEmployessOnString and writes one
        /// statistics record for the current date. Watch the argument order: both database calls
        /// take the on-break string before the faults string, unlike this method's parameter order.
        /// </summary>
        public void addStatisticsToDB(ArrayList EmployeesIN, ArrayList EmployeesLATE, ArrayList EmployeesLATEOUT, ArrayList EmployeesFAULTS, ArrayList EmployeesONBREAK, ArrayList EmployeesVACANCIES, ArrayList EmployeesABCENSES, ArrayList EmployeesEXTRAHOURS, string strConnectedDevices, ArrayList EmployeesOthers)
        {
            String idEmployeesInString = Utils.putIdEmployessOnString(EmployeesIN);
            String idEmployeesLATEString = Utils.putIdEmployessOnString(EmployeesLATE);
            String idEmployeesLATEOUTString = Utils.putIdEmployessOnString(EmployeesLATEOUT);
            String idEmployeesFAULTSString = Utils.putIdEmployessOnString(EmployeesFAULTS);
            String idEmployeesONBREAKString = Utils.putIdEmployessOnString(EmployeesONBREAK);
            String idEmployeesVACANCIESString = Utils.putIdEmployessOnString(EmployeesVACANCIES);
            String idEmployeesABCENSESString = Utils.putIdEmployessOnString(EmployeesABCENSES);
            String idEmployeesEXTRAHOURSString = Utils.putIdEmployessOnString(EmployeesEXTRAHOURS);
            String idEmployeesOthersString = Utils.putIdEmployessOnString(EmployeesOthers);
            // The lookup is by DateTime.Now, which is read again for the insert or update. If
            // there is no table or it has no rows, a new record is added; otherwise the first
            // row's idStatistics is updated and any further rows are left as they are.
            var res = _logic.DbMethods.GetStatisticsFromDate(DateTime.Now);
            if (res == null || res.Rows.Count == 0)
            {
                _logic.DbMethods.addStatistic(DateTime.Now, idEmployeesInString, idEmployeesLATEString, idEmployeesLATEOUTString, idEmployeesONBREAKString, idEmployeesFAULTSString, idEmployeesVACANCIESString, idEmployeesABCENSESString, idEmployeesEXTRAHOURSString, strConnectedDevices, idEmployeesOthersString);
            }
            else
            {
                _logic.DbMethods.changeStatistics(res.Rows[0]["idStatistics"].ToString(), DateTime.Now, idEmployeesInString, idEmployeesLATEString, idEmployeesLATEOUTString, idEmployeesONBREAKString, idEmployeesFAULTSString, idEmployeesVACANCIESString, idEmployeesABCENSESString, idEmployeesEXTRAHOURSString, strConnectedDevices, idEmployeesOthersString);
            }
        }
        /// <summary>
        /// Classifies employees into the caller's lists. Lists are only appended to or removed
        /// from, never replaced. The method reads entries the caller already placed in
        /// employeesABCENSES and employeesFAULTS, and it can remove entries from employeesFAULTS.
        /// It also removes entries from the caller's schedulesUnfinished.
        /// </summary>
        public void LoadEmployeesInfoBasedOnTheLastMovs(ArrayList schedulesUnfinished, ArrayList notStartedSchedulesCoreId, DateTime dateToday,
            ref ArrayList employeesIN, ref ArrayList employeesLATE, ref ArrayList employeesLATEOUT, ref ArrayList employeesONBREAK, ref ArrayList employeesFAULTS, ref ArrayList employeesVACANCIES, ref ArrayList employeesABCENSES, ref ArrayList employeesEXTRAHOURS, ref ArrayList employeesOthers)
        {
            // Candidate pool: enabled employees with TypeOfApproval 0, 3 or 4. Removing an id from
            // this list marks it as handled. An employee in several schedules is therefore
            // classified by the first one only, and anyone never removed falls to the final loop.
            List<Guid> employeesNotTreated = _logic.AuxiliarTables.Employees
                .Where(x => x.Enable && (x.TypeOfApproval == 0 || x.TypeOfApproval == 3 || x.TypeOfApproval == 4))
                .Select(x => x.IdEmployees).ToList();


            // A copy is iterated because matching entries are removed from schedulesUnfinished
            // itself; removing from a list inside its own foreach would throw.
            ArrayList cloneSchedulesUnfinished = new ArrayList();
            cloneSchedulesUnfinished.AddRange(schedulesUnfinished);

            /*Remove all the schedules have started but have to wait to a patical time eg. month of december (see inactiveDatesToAssiduity) */
            foreach (CoreSchedules cloneScheduleUnfinished in cloneSchedulesUnfinished)
            {
                // Ids here are the counter values assigned in LoadDateSchedulesInfo, compared with
                // each entry's Id. The inner break stops after the first match.
                foreach (int coreId in notStartedSchedulesCoreId)
                {
                    if (cloneScheduleUnfinished.Id == coreId)
                    {
                        schedulesUnfinished.Remove(cloneScheduleUnfinished);
                        break;
                    }
                }
            }


            foreach (CoreSchedules scheduleInfo in schedulesUnfinished)
            {
                if (scheduleInfo.Schedule.Rows.Count > 0)//caso exista pelo menos um horário neste dia e para este perfil
                {
                    // Defaults to midnight of the schedule's date. If the column is missing or
                    // bad, the error is logged and this default is used.
                    DateTime hourToChangeDay = new DateTime(scheduleInfo.Date.Year, scheduleInfo.Date.Month, scheduleInfo.Date.Day, 0, 0, 0);
                    try
                    {
                        hourToChangeDay = Convert.ToDateTime(scheduleInfo.Schedule.Rows[0]["hourToChangeDay"]);
                    }
                    catch (Exception e1)
                    {
                        AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId : "") + "Error: hourToChangeDay not defined. Use default (00:00)", e1);
                    }
                    // Only the time of hourToChangeDay is kept, placed on the schedule's date. It
                    // is the lower bound of every movement query below. For example, a value of
                    // 04:00 makes queries cover 04:00 of that date until now.
                    hourToChangeDay = new DateTime(scheduleInfo.Date.Year, scheduleInfo.Date.Month, scheduleInfo.Date.Day, hourToChangeDay.Hour, hourToChangeDay.Minute, hourToChangeDay.Second);
                    /*case the schedule is exempted*/
                    if (Convert.ToBoolean(scheduleInfo.Schedule.Rows[0]["isento"]))
                    {
                        // Exempt schedules have no time windows. An employee goes to employeesIN
                        // only if the latest movement since hourToChangeDay is an entry type dated
                        // dateToday; everyone else goes to employeesOthers. Ids must be GUID
                        // strings, or Guid.Parse throws.
                        foreach (string employeeToTreat in scheduleInfo.Employees)
                        {
                            if (employeesNotTreated.Contains(Guid.Parse(employeeToTreat)))
                            {
                                employeesNotTreated.Remove(Guid.Parse(employeeToTreat));
                                bool canInserEmployeeOnOthers = true;
                                DataTable dtLastEmployeeMoviment = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(employeeToTreat, hourToChangeDay, DateTime.Now, false);
                                if (dtLastEmployeeMoviment != null)
                                {
                                    if (dtLastEmployeeMoviment.Rows.Count != 0)
                                    {
                                        // The last row of the result is treated as the latest
                                        // movement.
                                        Guid idMovimentType = Guid.Parse(dtLastEmployeeMoviment.Rows[dtLastEmployeeMoviment.Rows.Count - 1]["movimentType"].ToString());
                                        DateTime lastEmployeeMoviment = Convert.ToDateTime(dtLastEmployeeMoviment.Rows[dtLastEmployeeMoviment.Rows.Count - 1]["date"]);
                                        if (idMovimentType == AppIdentifiers.idMovimentsTypeEntryWork || idMovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                                        {
                                            if (lastEmployeeMoviment.Date == dateToday.Date)  //só colocar no in se estiver realmente po ponto de entrar
                                            {
                                                employeesIN.Add(employeeToTreat);
                                                canInserEmployeeOnOthers = false;
                                            }
                                        }

                                    }
                                }
                                if (canInserEmployeeOnOthers)
                                {
                                    employeesOthers.Add(employeeToTreat);
                                }
                            }

                        }
                    }
                    else
                    {
                        // The four window bounds use the same offset arithmetic as
                        // LoadDateSchedulesInfo. For example, entry 09:00 with offsets 00:30 and
                        // 01:00 gives the window 08:30 to 10:00.
                        DateTime entryHour = Convert.ToDateTime(scheduleInfo.Schedule.Rows[0]["entryHour"]);
                        DateTime entryHourDateTime = new DateTime(scheduleInfo.Date.Year, scheduleInfo.Date.Month, scheduleInfo.Date.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);
                        DateTime startEntryHour = Convert.ToDateTime(scheduleInfo.Schedule.Rows[0]["startEntryHour"]);
                        DateTime startEntryDateTime = entryHourDateTime;
                        startEntryDateTime = startEntryDateTime.AddHours(-startEntryHour.Hour);
                        startEntryDateTime = startEntryDateTime.AddMinutes(-startEntryHour.Minute);
                        startEntryDateTime = startEntryDateTime.AddSeconds(-startEntryHour.Second);
                        DateTime endEntryHour = Convert.ToDateTime(scheduleInfo.Schedule.Rows[0]["stopEntryHour"]);
                        DateTime endEntryDateTime = entryHourDateTime;
                        endEntryDateTime = endEntryDateTime.AddHours(endEntryHour.Hour);
                        endEntryDateTime = endEntryDateTime.AddMinutes(endEntryHour.Minute);
                        endEntryDateTime = endEntryDateTime.AddSeconds(endEntryHour.Second);

                        DateTime exitHour = Convert.ToDateTime(scheduleInfo.Schedule.Rows[0]["exitHour"]);
                        DateTime exitHourDateTime = new DateTime(scheduleInfo.Date.Year, scheduleInfo.Date.Month, scheduleInfo.Date.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);
                        DateTime startExitHour = Convert.ToDateTime(scheduleInfo.Schedule.Rows[0]["startExitHour"]);
                        DateTime startExitDateTime = exitHourDateTime;
                        startExitDateTime = startExitDateTime.AddHours(-startExitHour.Hour);
                        startExitDateTime = startExitDateTime.AddMinutes(-startExitHour.Minute);
                        startExitDateTime = startExitDateTime.AddSeconds(-startExitHour.Second);
                        DateTime endExitHour = Convert.ToDateTime(scheduleInfo.Schedule.Rows[0]["stopExitHour"]);
                        DateTime endExitDateTime = exitHourDateTime;
                        endExitDateTime = endExitDateTime.AddHours(endExitHour.Hour);
                        endExitDateTime = endExitDateTime.AddMinutes(endExitHour.Minute);
                        endExitDateTime = endExitDateTime.AddSeconds(endExitHour.Second);



                        // Employees are classified here only once the entry window has opened.
                        // Before that they stay in employeesNotTreated and are classified by the
                        // final loop from today's movements alone. For example, with the window
                        // opening at 08:30 and dateToday at 08:00, this block is skipped.
                        if (startEntryDateTime < dateToday)
                        {
                            foreach (string employeeToTreat in scheduleInfo.Employees)
                            {
                                if (employeesNotTreated.Contains(Guid.Parse(employeeToTreat)))
                                {
                                    employeesNotTreated.Remove(Guid.Parse(employeeToTreat));


                                    // Movements from hourToChangeDay to now. The last row decides
                                    // the state below.
                                    DataTable dtLastEmployeeMoviment = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(employeeToTreat, hourToChangeDay, DateTime.Now, false);
                                    bool isIN = false;
                                    bool isONBREAK = false;
                                    bool isEXTRAHOURS = false;
                                    bool canInserEmployeeOnOthers = true;

                                    if (dtLastEmployeeMoviment != null)
                                    {
                                        if (dtLastEmployeeMoviment.Rows.Count != 0)
                                        {
                                            Guid idMovimentType = Guid.Parse(dtLastEmployeeMoviment.Rows[dtLastEmployeeMoviment.Rows.Count - 1]["movimentType"].ToString());
                                            DateTime lastEmployeeMoviment = Convert.ToDateTime(dtLastEmployeeMoviment.Rows[dtLastEmployeeMoviment.Rows.Count - 1]["date"]);
                                            // A latest movement before midnight of the previous
                                            // day counts as stale. Employees already in
                                            // employeesABCENSES or employeesFAULTS are then
                                            // skipped entirely, with no late check and no Others.
                                            // Other stale employees keep all flags false.
                                            if (lastEmployeeMoviment < DateTime.Now.Date.AddDays(-1))
                                            {
                                                if (employeesABCENSES.Contains(employeeToTreat))
                                                {
                                                    continue;
                                                }
                                                if (employeesFAULTS.Contains(employeeToTreat))
                                                {
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // An entry or return-from-break movement means
                                                // present. Present employees are taken out of
                                                // employeesFAULTS.
                                                if (idMovimentType == AppIdentifiers.idMovimentsTypeEntryWork || idMovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                                                {
                                                    employeesIN.Add(employeeToTreat);
                                                    isIN = true;
                                                    canInserEmployeeOnOthers = false;
                                                    if (employeesFAULTS.Contains(employeeToTreat))
                                                    {
                                                        employeesFAULTS.Remove(employeeToTreat);
                                                    }
                                                }
                                                else if (idMovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                                                {
                                                    // Exit-for-break puts the employee in
                                                    // employeesONBREAK. isIN is still set, so the late
                                                    // check below also applies to them.
                                                    employeesONBREAK.Add(employeeToTreat);
                                                    isIN = true;
                                                    canInserEmployeeOnOthers = false;
                                                    if (employeesFAULTS.Contains(employeeToTreat))
                                                    {
                                                        employeesFAULTS.Remove(employeeToTreat);
                                                    }
                                                }
                                                else if (idMovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                                                {
                                                    // Entry into extra hours marks the employee as
                                                    // present in extra hours, which exempts them from
                                                    // the late-out branch below.
                                                    isEXTRAHOURS = true;
                                                    employeesEXTRAHOURS.Add(employeeToTreat);
                                                    canInserEmployeeOnOthers = false;
                                                    if (employeesFAULTS.Contains(employeeToTreat))
                                                    {
                                                        employeesFAULTS.Remove(employeeToTreat);
                                                    }
                                                }
                                                else if (idMovimentType == AppIdentifiers.idMovimentsTypeExitWork || idMovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                                                {
                                                    isEXTRAHOURS = true;//the idea is that the employee already finish their normal or extra hours and he is going to stay in this state till end the extra hours
                                                }
                                            }
                                        }

                                    }
                                    // Applies only once the entry window has closed. Present
                                    // employees get a second query ending at endEntryDateTime; no
                                    // movement there means their first punch came after the
                                    // window. For example, window end 10:00 and first punch 10:20
                                    // add the employee to employeesLATE, on top of employeesIN or
                                    // employeesONBREAK. Employees with no present state and no
                                    // extra-hours flag go to employeesLATEOUT.
                                    if (endEntryDateTime < dateToday)
                                    {

                                        if (isIN)
                                        {
                                            /*Calculate the delay and the absences*/
                                            DataTable dtMovsAboutThisSchedule = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(employeeToTreat, hourToChangeDay, endEntryDateTime, false);
                                            if (dtMovsAboutThisSchedule == null || dtMovsAboutThisSchedule.Rows.Count == 0)
                                            {
                                                employeesLATE.Add(employeeToTreat);
                                                canInserEmployeeOnOthers = false;
                                            }
                                        }
                                        else if (!(isEXTRAHOURS || isONBREAK))
                                        {
                                            employeesLATEOUT.Add(employeeToTreat);
                                            canInserEmployeeOnOthers = false;
                                        }
                                    }
                                    // Reached by employees who are in no list from this schedule.
                                    // That includes those whose entry window is still open and who
                                    // have no qualifying movement.
                                    if (canInserEmployeeOnOthers)
                                    {
                                        employeesOthers.Add(employeeToTreat);
                                    }
                                }

                            }
                        }


                    }
                }
            }

            /*See the employees that haven't schedules*/
            foreach (Guid emp in employeesNotTreated)
            {
                // Employees still in the pool, either without an open schedule today or skipped
                // above, are classified from movements since today's midnight only. A null result
                // leaves the employee in no list at all.
                var dtEmpLastAct = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(emp.ToString(), DateTime.Now.Date, DateTime.Now, false);
                if (dtEmpLastAct != null)
                {
                    if (dtEmpLastAct.Rows.Count != 0)
                    {
                        DataRow lastRowMoviment = dtEmpLastAct.Rows[dtEmpLastAct.Rows.Count - 1];
                        Guid idMovimentType = Guid.Parse(lastRowMoviment["movimentType"].ToString());
                        DateTime lastEmployeeMoviment = Convert.ToDateTime(lastRowMoviment["date"]);
                        if (lastEmployeeMoviment < DateTime.Now.Date.AddDays(-1))
                        {
                            employeesOthers.Add(emp.ToString());
                        }
                        else if (idMovimentType == AppIdentifiers.idMovimentsTypeEntryWork || idMovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                        {
                            // As in the scheduled branch, an entry movement clears the employee
                            // from employeesFAULTS. The on-break branch below does not.
                            employeesIN.Add(emp.ToString());
                            if (employeesFAULTS.Contains(emp.ToString()))
                            {
                                employeesFAULTS.Remove(emp.ToString());
                            }
                        }
                        else if (idMovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                        {
                            employeesONBREAK.Add(emp.ToString());
                        }
                        else if (idMovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                        {
                            employeesEXTRAHOURS.Add(emp.ToString());
                            if (employeesFAULTS.Contains(emp.ToString()))
                            {
                                employeesFAULTS.Remove(emp.ToString());
                            }
                        }
                        else
                        {
                            // Any other latest movement type, such as an exit, puts the employee
                            // in employeesOthers.
                            employeesOthers.Add(emp.ToString());
                        }

                    }
                    else
                    {
                        // No movement today also means employeesOthers.
                        employeesOthers.Add(emp.ToString());
                    }
                }
            }

        }


        /// <summary>
        /// These employees will not be treated, the profile handles the information about the absences at the do provide database method
        /// Still useful to save time, eg. one employee on absence/vacations for the day that he already came to the company and registered he enter to work
        /// </summary>
        /// <param name="employees"></param>
        /// <returns></returns>
        private ArrayList RemoveEmployeesOnAbsencesOrOnVacations(DataTable employees, DateTime date, bool idProfileIsento)
        {
            // Absence is checked over the whole day, 00:00:00 to 23:59:59 of date. The returned
            // list holds id strings in the table's row order.
            ArrayList result = new ArrayList();
            for (int i = 0; i < employees.Rows.Count; i++)
            {
                string emp = employees.Rows[i]["idEmployees"].ToString();

                // The out values are discarded. Because && short-circuits, the vacation lookup
                // runs only for employees who are not absent.
                if (!isEmployeeOnAbcence(emp, date, out TimeSpan _, new DateTime(date.Year, date.Month, date.Day, 0, 0, 0), new DateTime(date.Year, date.Month, date.Day, 23, 59, 59), idProfileIsento)
                    &&
                (!IsEmployeeOnVacations(emp, date, out int _)))
                {
                    result.Add(emp);
                }
            }
            return result;
        }

        /// <summary>
        /// checks if employees is absence between that period
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <returns></returns>
        public bool isEmployeeOnAbcence(string idEmployee, DateTime date, out TimeSpan timeOfAbsenceBlock, DateTime start, DateTime stop, bool isento)
        {
            // Reports true when any non-system-fault absence row covers the exact moment date.
            // timeOfAbsenceBlock is the span of the last matching row, or zero. start and stop
            // only bound the database query, and the local copies are overwritten while scanning
            // rows.
            DateTime startAbs = start;
            DateTime endAbs = stop;
            timeOfAbsenceBlock = new TimeSpan(0, 0, 0);
            // The isento flag is forwarded to the query, so the same employee may get different
            // rows for exempt and non-exempt profiles.
            DataTable dtAbsences = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, startAbs, endAbs, date, isento, false, true);
            if (dtAbsences != null)
            {
                if (dtAbsences.Rows.Count == 0)
                {
                    // No rows means not absent, with timeOfAbsenceBlock left at zero.
                    return false;
                }
                else
                {
                    bool isAbsent = false;
                    for (int j = 0; j < dtAbsences.Rows.Count; j++)
                    {
                        // Rows whose reason SharedUtils.IsSystemFault flags are ignored, so they
                        // never make the employee count as absent here.
                        if (SharedUtils.IsSystemFault(dtAbsences.Rows[j]["idReason"].ToString(), false))
                        {
                            continue;
                        }
                        else
                        {
                            DataRow dtRow = dtAbsences.Rows[j];
                            startAbs = Convert.ToDateTime(dtRow["startDate"]);
                            endAbs = Convert.ToDateTime(dtRow["endDate"]);
                            // The bounds are inclusive and compare full timestamps. If date is at
                            // midnight, an absence from 09:00 to 18:00 that same day does not
                            // contain it and the result is false.
                            if (date >= startAbs && date <= endAbs)
                            {
                                // There is no break, so a later matching row overwrites an earlier
                                // one's span. For example, a matching row from 09:00 to 13:00
                                // reports four hours.
                                timeOfAbsenceBlock = endAbs.Subtract(startAbs);
                                isAbsent = true;
                            }
                        }
                    }
                    return isAbsent;
                }
            }
            else
            {
                // A failed query is logged and treated as not absent, so the employee stays in
                // scheduling.
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId : "") +
                    " Error quering database for the absences of the employee: " + idEmployee + " for " + date.ToString() + "!", null);
                return false;
            }
        }
    }
}
