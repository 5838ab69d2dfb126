/*
 * Reports each selected employee's package-hours balance around a period. Each row holds the
 * balance just before the period, two totals inside it, and the balance at the period's end.
 * Employee details come from the cached auxiliary tables. The four minute totals come from the
 * same database method with different ranges and arguments. Each total is stored both as raw
 * minutes and as a signed hours:minutes string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic;
using track.domain.Entities;
using track.infrastructure.logging;

namespace Reporting
{
    public class logicReportPackageHoursDetailsPeriod
    {
        /// <summary>
        /// Rebuilds both ref tables. It adds one row to each table for every selected id found
        /// among the cached employees, and returns the result table it assigned.
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime startDate, DateTime endDate, ref DataTable result, ref DataTable selectedEmployees)
        {
            // Every entry must be a GUID string. This runs before the try block, so a bad entry
            // throws to the caller.
            List<Guid> idEmployees = selectedIdEmployees.Cast<object>()
                                       .Select(x => Guid.Parse(x.ToString()))
                                       .ToList();

            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));

            result.Columns.Add("dateBeforePeriod", typeof(string));
            result.Columns.Add("balanceBeforePeriod", typeof(string));
            result.Columns.Add("strBalanceBeforePeriod", typeof(string));
            result.Columns.Add("negativePeriod", typeof(string));
            result.Columns.Add("strNegativePeriod", typeof(string));
            result.Columns.Add("positivePeriod", typeof(string));
            result.Columns.Add("strPositivePeriod", typeof(string));            
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("balance", typeof(string));
            result.Columns.Add("strBalance", typeof(string));
            result.Columns.Add("rhEmployeeNumber", typeof(string));

            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(int));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));
            selectedEmployees.Columns.Add("rhEmployeeNumber", typeof(string));

            try
            {
                // Widens the range to whole days. Example: an end at 14:00 becomes 23:59:59 of
                // that same day, and a start at 08:00 becomes 00:00.
                startDate = startDate.Date;
                endDate = endDate.Date;
                endDate = endDate.AddDays(1);
                endDate = endDate.AddSeconds(-1);


                // One second before the period, which is 23:59:59 of the previous day. It is used
                // both as the end of the opening balance and as the date shown for it.
                DateTime lastDay = startDate.AddSeconds(-1);
                foreach (Guid idEmployee in idEmployees)
                {
                    string idEmp = idEmployee.ToString();
                    // Ids missing from the cached employee list are skipped in both tables. A
                    // missing department gives an empty name.
                    EmployeeDto emp = pLogic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmp));
                    if (emp != null)
                    {
                        selectedEmployees.Rows.Add(new object[] {
                                idEmp,
                                emp.Number,
                                emp.Name,
                                pLogic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == emp.IdDepartment)?.Name ?? string.Empty, emp.RhEmployeeNumber });
                        // The first and last calls sum from a fixed year-2000 start up to lastDay
                        // and up to endDate. The middle two cover only the period, and they differ
                        // in their mode argument.
                        int packageHoursLastDay = pLogic.DbMethods.GetTotalHoursPackageFromEmployeeAndDate(idEmp, new DateTime(2000, 1, 1), lastDay, 0, true);
                        int packageHoursNegative = pLogic.DbMethods.GetTotalHoursPackageFromEmployeeAndDate(idEmp, startDate, endDate, 2, false);
                        int packageHoursPositive = pLogic.DbMethods.GetTotalHoursPackageFromEmployeeAndDate(idEmp, startDate, endDate, 1, false);
                        int packageHours = pLogic.DbMethods.GetTotalHoursPackageFromEmployeeAndDate(idEmp, new DateTime(2000, 1, 1), endDate, 0, true);

                        // Formats minutes as hours:mm with at least two hour digits. Example: 3000
                        // minutes gives 50:00, and 75 minutes gives 1:15, padded to 01:15. Hours
                        // can exceed 24 because TotalHours is used.
                        TimeSpan ts = TimeSpan.FromMinutes(packageHoursLastDay);
                        string strTs = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts).Replace("-", "");
                        if (strTs.Length < 5)
                            strTs = "0" + strTs;
                        // The sign is taken from the minute value, not from the text. Example: −30
                        // minutes has (int)TotalHours of 0, so the text alone would show 00:30
                        // with no sign; here it becomes -00:30.
                        if (packageHoursLastDay < 0)
                            strTs = "-" + strTs;

                        ts = TimeSpan.FromMinutes(packageHoursNegative);
                        string strNegativeTs = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts).Replace("-", "");
                        if (strNegativeTs.Length < 5)
                            strNegativeTs = "0" + strNegativeTs;
                        if (packageHoursNegative < 0)
                            strNegativeTs = "-" + strNegativeTs;

                        ts = TimeSpan.FromMinutes(packageHoursPositive);
                        string strPositiveTs = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts).Replace("-", "");
                        if (strPositiveTs.Length < 5)
                            strPositiveTs = "0" + strPositiveTs;
                        if (packageHoursPositive < 0)
                            strPositiveTs = "-" + strPositiveTs;

                        ts = TimeSpan.FromMinutes(packageHours);
                        string strTs2 = string.Format("{0}:{1:mm}", (int)ts.TotalHours, ts).Replace("-", "");
                        if (strTs2.Length < 5)
                            strTs2 = "0" + strTs2;
                        if (packageHours < 0)
                            strTs2 = "-" + strTs2;

                        // Raw minute values go into the balance columns next to their formatted
                        // strings. The period end is shown as the last day of the period.
                        result.Rows.Add(new object[] { idEmp,
                                                        emp.Number,
                                                        emp.Name,
                                                        pLogic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == emp.IdDepartment)?.Name ?? string.Empty,
                                                        Utils.DateTimeToStringToShowToUser(lastDay), packageHoursLastDay, strTs,
                                                        packageHoursNegative, strNegativeTs,
                                                        packageHoursPositive, strPositiveTs,
                                                        Utils.DateTimeToStringToShowToUser(endDate), packageHours, strTs2, emp.RhEmployeeNumber});
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining employees. It is logged, and the rows built so
                // far are returned.
                AppLog.Log.Error("", ex);
            }
            return result;
        }
    }
}
