/*
 * Builds a meal allowance report from per-day work summaries. Days where the summary's Meal value
 * is 1 add to the employee's credit count. Any other day adds to a discount count and gets a
 * detail row with the day's four movement times, its schedule and its effective time. The
 * per-employee counts are kept as running totals over the summaries. They are written into the
 * employee's row in selectedEmployees when the employee changes and once more after the loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic;
using track.domain;
using track.infrastructure.logging;

namespace Reporting
{
    public class logicReportMealAllowance
    {
        /// <summary>
        /// Creates both ref tables and fills them. Exceptions are logged and the tables are left as
        /// far as they were built.
        /// </summary>
        public static void ConsultData(Logic pLogic, string idEmployeeslist, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedEmployees)
        {
            try
            {
                result = new DataTable();
                result.Columns.Add("idEmployee", typeof(string));
                result.Columns.Add("number", typeof(string));
                result.Columns.Add("name", typeof(string));
                result.Columns.Add("depName", typeof(string));
                result.Columns.Add("date", typeof(string));
                result.Columns.Add("m1", typeof(string));
                result.Columns.Add("m2", typeof(string));
                result.Columns.Add("m3", typeof(string));
                result.Columns.Add("m4", typeof(string));
                result.Columns.Add("schedule", typeof(string));
                result.Columns.Add("effective", typeof(string));
                result.Columns.Add("discounts", typeof(string));
                
                selectedEmployees = new DataTable();
                selectedEmployees.Columns.Add("idEmployee", typeof(string));
                selectedEmployees.Columns.Add("number", typeof(int));
                selectedEmployees.Columns.Add("name", typeof(string));
                selectedEmployees.Columns.Add("depName", typeof(string));
                selectedEmployees.Columns.Add("totalDiscounts", typeof(string));
                selectedEmployees.Columns.Add("totalCredit", typeof(string));
                selectedEmployees.Columns.Add("rhEmployeeNumber", typeof(string));

                // These running counts belong to the current employee. They are written out and
                // reset whenever the employee id changes.
                int totalDiscounts = 0;
                int totalCredit = 0;

                // Takes a comma-separated list, trims spaces and single quotes from each item, and
                // drops items that are not GUIDs. For example, "'a1…', x, 'b2…'" keeps only the
                // two GUIDs.
                List<Guid> idEmployees = (from x in idEmployeeslist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                          select x.Trim().Trim(new Char[] { '\'' }) into x
                                          where Guid.TryParse(x, out _)
                                          select Guid.Parse(x)).ToList();

                // The per-employee totals assume that all summaries of one employee come
                // consecutively in this list. If an employee reappears later, the counts restart
                // and overwrite the earlier totals.
                List<track.application.Dtos.Aggregates.WorkResumeAggregateDto> data = pLogic.Database.GetWorkResumeAggregate(idEmployees, searchStart, searchStop, false, false, false, false, false, false, false);
                string prevIdEmployee = "";
                DateTime nextDay = searchStart;
                int empNumber = 0;
                string empName = "";
                string empDepName = "";
                foreach (track.application.Dtos.Aggregates.WorkResumeAggregateDto x in data)
                {
                    string idEmployee = x.WorkResume.IdEmployee.ToString();
                    // On a change of employee, the finished employee's counts go into its summary
                    // row before the counters are reset.
                    if(prevIdEmployee != "" && prevIdEmployee!= idEmployee)
                    {
                        DataRow[] prevEmployeeRows = selectedEmployees.Select(string.Format("idEmployee = '{0}'", prevIdEmployee));
                        if(prevEmployeeRows.Length != 0)
                        {
                            prevEmployeeRows[0]["totalDiscounts"] = totalDiscounts;
                            prevEmployeeRows[0]["totalCredit"] = totalCredit;
                        }
                        nextDay = searchStart;
                        totalDiscounts = 0;
                        totalCredit = 0;
                    }
                    DateTime workResumeDate = x.WorkResume.Date;
                    empNumber = x.Employee.Number;
                    empName = x.Employee.Name;
                    empDepName = x.Department.Name;
                    // Adds each employee only once. The zero totals written here are replaced when
                    // the employee's block ends.
                    if (selectedEmployees.Select(string.Format("idEmployee = '{0}'", idEmployee)).Length == 0)
                    {
                        selectedEmployees.Rows.Add(new object[] { idEmployee, empNumber, empName, empDepName, totalDiscounts, totalCredit, x.Employee.RhEmployeeNumber });
                    }

                    // The effective time is treated as whole minutes. Unless FullEffectiveHours is
                    // set, extra hours are added. Example: 420 + 30 = 450 minutes, shown below as
                    // 07:30.
                    int effectiveHours = (int) x.WorkResume.HoursEfectiveWork;
                    if (!pLogic.Parameters.ParametersDto.FullEffectiveHours)
                    {
                        effectiveHours += (int)x.WorkResume.HoursExtra;
                    }
                    // A day with Meal equal to 1 only raises the credit count and gets no detail
                    // row. Every other day is listed as a discount.
                    if (x.WorkResume.Meal == 1)
                    {
                        totalCredit += 1;
                    }
                    else
                    {
                        TimeSpan efetiveHoursInTime = TimeSpan.FromMinutes(effectiveHours);
                        string schedule = "";
                        // The schedule text appears only when the day's schedule differs from
                        // AppIdentifiers.idSchedules and schedule data is loaded; otherwise it
                        // stays blank.
                        if (x.WorkResume.IdSchedule != AppIdentifiers.idSchedules && x.Schedule != null )
                        {
                            schedule = string.Format("[{0}-{1}]", x.Schedule.EntryHour.ToString("HH:mm"), x.Schedule.ExitHour.ToString("HH:mm"));
                        }
                        // The discounts column holds the running count at that row. For example,
                        // the third discounted day of an employee shows 3.
                        totalDiscounts += 1;
                        result.Rows.Add(new object[] { idEmployee, empNumber, empName, empDepName, Utils.DateTimeToStringToShowToUser(workResumeDate), x.WorkResume.M1.ToString("HH:mm"), x.WorkResume.M2.ToString("HH:mm"), x.WorkResume.M3.ToString("HH:mm"), x.WorkResume.M4.ToString("HH:mm"), schedule, efetiveHoursInTime.ToString(@"hh\:mm"), totalDiscounts });
                    }

                    if (nextDay <= workResumeDate)
                        nextDay = workResumeDate.AddDays(1);

                    prevIdEmployee = idEmployee;
                }
                // The last employee has no following change of id to flush it, so its totals are
                // written here. With no data, prevIdEmployee is empty and nothing matches.
                DataRow[] lastEmployeeRows = selectedEmployees.Select(string.Format("idEmployee = '{0}'", prevIdEmployee));
                if (lastEmployeeRows.Length != 0)
                {
                    lastEmployeeRows[0]["totalDiscounts"] = totalDiscounts;
                    lastEmployeeRows[0]["totalCredit"] = totalCredit;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }
    }
}
