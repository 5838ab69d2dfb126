/*
 * Builds a per-employee, per-day, per-task hours table for a set of selected employees over a date
 * range. ConsultData fetches work resumes for all the employees in one call. For each resume it
 * loads that day's movements, drops those whose work code is any of the values 0 to 10, and groups
 * the rest by work code. Each group's timestamps are paired in order into intervals whose summed
 * length, after an optional lunch deduction and rounding, becomes one result row with up to ten
 * formatted times and the task name. A second table lists each employee that had at least one
 * resume.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using track.domain;
using track.infrastructure.logging;

namespace Reporting
{
    /// <summary>
    /// Holds a single static report query and keeps no state; both output tables are rebuilt on
    /// every call and handed back through ref parameters.
    /// </summary>
    public class logicReportHoursByEmployees
    {
        // idEmployee, 
        // number
        // name
        // depName
        // date
        // weekDayName
        // movEntry1,
        // movExit1
        // movEntry2,
        // movExit2
        // movEntry3
        // movExit3
        // movEntry4
        // movExit4
        // movEntry5
        // movExit5
        // efectiveHours
        // extraInfo

        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedEmployees)
        {
            // Each selected id is converted to text and parsed as a Guid. This runs before the try
            // block, so an entry that is not a valid Guid throws to the caller instead of being
            // logged.
            var idEmployeesList = selectedIdEmployees.Cast<object>().Select(x => Guid.Parse(x.ToString())).ToList();

            // Any table the caller passed in is replaced. The 18 columns below are positional
            // targets for the object arrays added later, so their order must match those arrays.
            result = new DataTable();

            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            // Although named as entry/exit pairs, these ten columns receive m1 to m10, the first
            // ten timestamps of one work code in list order.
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
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));

            // Gets one row per employee that has at least one resume in the range.
            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(int));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));
            selectedEmployees.Columns.Add("rhEmployeeNumber", typeof(string));


            // A failure anywhere below is logged, and the method returns whatever rows were added
            // before it, so result can be partial.
            try
            {
                // One query fetches resumes for all selected employees over the range; they are
                // split per employee in memory below.
                var workResumes = pLogic.Database.GetWorkResumeAggregate(idEmployeesList, searchStart, searchStop, false, false, false, false, false, false, false);

                foreach (var idEmployees in idEmployeesList)
                {
                    int employeeNumber = 0;
                    string employeeName = string.Empty;
                    string departmentName = string.Empty;
                    string employeeRhNumber = string.Empty;

                    // ToList returns an empty list rather than null, so an employee without
                    // resumes simply skips the inner loop.
                    var aggResumes = workResumes.Where(x => x.WorkResume.IdEmployee == idEmployees).ToList();


                    if (aggResumes != null)
                    {
                        // resume(s)
                        foreach (var aggResume in aggResumes)
                        {
                            // Employee and department details are overwritten on each resume, so
                            // the selectedEmployees row carries the values from the employee's
                            // last resume.
                            employeeNumber = aggResume.Employee.Number;
                            employeeName = aggResume.Employee.Name;
                            departmentName = aggResume.Department.Name;
                            employeeRhNumber = aggResume.Employee.RhEmployeeNumber;

                            DateTime date = aggResume.WorkResume.Date;
                            string weekDayName = Utils.GetWeekDayName(date);
                            string m1 = string.Empty;
                            string m2 = string.Empty;
                            string m3 = string.Empty;
                            string m4 = string.Empty;
                            string m5 = string.Empty;
                            string m6 = string.Empty;
                            string m7 = string.Empty;
                            string m8 = string.Empty;
                            string m9 = string.Empty;
                            string m10 = string.Empty;

                            // Starts as a zero hours-and-minutes string; it is replaced for every
                            // work code before a row is written.
                            string effectiveHours = Utils.DateTimeToStringOnlyHourAbbreviated(new DateTime(1999, 1, 1, 0, 0, 0));

                            string taskName = "";

                            // The resume's StartOfDay and EndOfDay bound the movement query, so
                            // only movements inside that window are summed.
                            var startOfDay = aggResume.WorkResume.StartOfDay;
                            var endOfDay = aggResume.WorkResume.EndOfDay;

                            DataTable dtMovs = pLogic.DbMethods.GetLastEmployeeMovimentsFrominterval(aggResume.WorkResume.IdEmployee.ToString(), startOfDay, endOfDay, true);

                            int movLenght = 0;

                            Dictionary<string, List<DateTime>> movements = new Dictionary<string, List<DateTime>>();
                            if (dtMovs != null)
                            {
                                // Keeps only rows whose workcode is none of the literal values 0
                                // to 10, compared as strings. movLenght counts these kept rows
                                // over all work codes for the day, not per code.
                                var rows = dtMovs.Select("workcode <> '0' AND workcode <> '1' AND workcode <> '2' AND workcode <> '3' AND workcode <> '4' AND workcode <> '5' AND workcode <> '6' AND workcode <> '7' AND workcode <> '8' AND workcode <> '9' AND workcode <> '10'");
                                movLenght = rows.Length;
                                for (int i = 0; i < rows.Length; i++)
                                {
                                    var movementType = rows[i]["movimentType"].ToString();

                                    // Timestamps are read through SharedUtils.GetDateTime, with
                                    // the IgnoreSecondsOfMovements parameter passed along.
                                    var date2 = SharedUtils.GetDateTime(rows[i]["date"], pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                    var workCode = rows[i]["workCode"].ToString();

                                    // Movements are grouped by work code, and each list keeps the
                                    // order in which Select returned its rows.
                                    if (!movements.ContainsKey(workCode))
                                    {
                                        movements.Add(workCode, new List<DateTime>());
                                    }

                                    movements[workCode].Add(date2);

                                }
                            }

                            // Each work code becomes its own result row for this day, with its
                            // slots and total rebuilt from scratch.
                            foreach (string key in movements.Keys)
                            {
                                TimeSpan totalHoursEh = new TimeSpan(0, 0, 0);
                                m1 = string.Empty;
                                m2 = string.Empty;
                                m3 = string.Empty;
                                m4 = string.Empty;
                                m5 = string.Empty;
                                m6 = string.Empty;
                                m7 = string.Empty;
                                m8 = string.Empty;
                                m9 = string.Empty;
                                m10 = string.Empty;

                                // bInMovement flips on each timestamp, so every odd index closes
                                // an interval opened by the one before it. For example, 09:00,
                                // 12:00, 13:00, 17:30 gives 3:00 + 4:30 = 7:30. A trailing
                                // unmatched timestamp adds nothing.
                                bool bInMovement = false;
                                for (int i = 0; i < movements[key].Count; i++)
                                {
                                    if (bInMovement)
                                    {
                                        totalHoursEh = totalHoursEh.Add(movements[key][i] - movements[key][i - 1]);
                                    }
                                    bInMovement = !bInMovement;

                                    // Only the first ten timestamps get a display slot; any later
                                    // ones still count toward the total above.
                                    switch (i)
                                    {
                                        case 0:
                                            {
                                                m1 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;
                                        case 1:
                                            {
                                                m2 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;
                                        case 2:
                                            {
                                                m3 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;
                                        case 3:
                                            {
                                                m4 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;
                                        case 4:
                                            {
                                                m5 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;

                                        case 5:
                                            {
                                                m6 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;

                                        case 6:
                                            {
                                                m7 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;

                                        case 7:
                                            {
                                                m8 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;

                                        case 8:
                                            {
                                                m9 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;

                                        case 9:
                                            {
                                                m10 = Utils.DateTimeToStringOnlyHourAbbreviated(movements[key][i]);
                                            }
                                            break;
                                    }
                                }

                                try
                                {
                                    // The lunch deduction needs three things: exactly two
                                    // movements kept across all work codes for the day, either
                                    // employee lunch flag equal to 1, and a resume schedule that
                                    // is not AppIdentifiers.idSchedules.
                                    if (movLenght == 2)
                                    {
                                        bool removeLunch = aggResume.Employee.RemoveLunchHour.GetValueOrDefault() == 1;
                                        bool removeLunchWithoutMovements = aggResume.Employee.RemoveLunchHourWithoutMoviments.GetValueOrDefault() == 1;
                                        if ((removeLunch || removeLunchWithoutMovements) && aggResume.WorkResume.IdSchedule != AppIdentifiers.idSchedules)
                                        {
                                            //remove hora de almoço
                                            DateTime pause = aggResume.WorkResume.ExpectedBreakHours;
                                            DateTime breakHours = aggResume.WorkResume.BreakHours;
                                            // Deducts the shortfall of the recorded break against
                                            // the expected one: expected 1:00 and recorded 0:20
                                            // removes 0:40. When the recorded break is equal or
                                            // longer, nothing is removed.
                                            if (pause > breakHours)
                                            {
                                                totalHoursEh = totalHoursEh.Subtract(pause - breakHours);
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // If the deduction fails, the error is logged and the
                                    // undeducted total is kept.
                                    AppLog.Log.Error("", e);
                                }

                                // Rounding is delegated to Utils.RoundTaskTime, which receives the
                                // logic context.
                                totalHoursEh = Utils.RoundTaskTime(pLogic, totalHoursEh);

                                // The hh specifier shows only the hours component of the TimeSpan,
                                // so a total of 24 hours or more drops its whole days.
                                effectiveHours = totalHoursEh.ToString(@"hh\:mm");

                                // The task name defaults to the raw work code and is replaced by
                                // the name column of the first lookup row, if the lookup returns
                                // any.
                                taskName = key;
                                DataTable dtTask = pLogic.DbMethods.getTaskManagementByCode(key);
                                if (dtTask != null && dtTask.Rows.Count > 0)
                                {
                                    taskName = dtTask.Rows[0]["name"].ToString();
                                }

                                // Values go positionally into the 18 columns defined at the top:
                                // id, number, name and department, then the formatted date and
                                // weekday, m1 to m10, the hours and the task name.
                                result.Rows.Add(new object[]
                                {
                                    aggResume.WorkResume.IdEmployee.ToString(),employeeNumber,employeeName,departmentName,
                                    Utils.DateTimeToStringToShowToUser(date),weekDayName,
                                    m1,m2,m3,m4,m5,m6,m7,m8,m9,m10,effectiveHours,taskName
                                }
                                );
                            }
                        }

                        // Employees whose resume list is empty get no selectedEmployees row.
                        if (aggResumes.Count > 0)
                        {
                            selectedEmployees.Rows.Add(new object[] { idEmployees.ToString(), employeeNumber, employeeName, departmentName, employeeRhNumber });
                        }
                    }
                }
            }         
            catch (Exception e)
            {
                AppLog.Log.Error("",e);             
            }


            // The returned table is the same object assigned to the ref result parameter.
            return result;
        }
    }
}
