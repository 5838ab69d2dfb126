/*
 * Loads task production rows for a list of employees within a date range. It recalculates the
 * production index and package hours for rows still marked "-1", or for all rows when recalc is
 * set, and writes the results back through DbMethods. It then fills an accumulated value on every
 * row.
 */
using System;
using System.Data;
using track.infrastructure.logging;
using track.resources;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// Gestão de produção por tarefa
    /// </summary>
    public class logicReportTaskManagementProductionEmployees
    {

        /// <summary>
        /// Any exception is logged and swallowed, so a failed query returns null instead of
        /// throwing.
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, string idEmployeeslist, DateTime searchStart, DateTime searchStop, bool recalc)
        {
            DataTable auxiliarTable = null;
            try
            {
                auxiliarTable = pLogic.DbMethods.getTaskManagementProductionByDateAndIdEmployees(searchStart, searchStop, idEmployeeslist);
                auxiliarTable.Columns.Add("accumulated", typeof(float));

                if (auxiliarTable != null)
                {
                    for (int row = 0; row < auxiliarTable.Rows.Count; row++)
                    {
                        // Because | binds tighter than &&, a row is recalculated only when its
                        // production id is not the empty Guid and either a stored value is "-1" or
                        // recalc is true.
                        if ((auxiliarTable.Rows[row]["indexProduction"].ToString() == "-1" || auxiliarTable.Rows[row]["packageHours"].ToString() == "-1" || auxiliarTable.Rows[row]["accumulated"].ToString() == "-1") | recalc && auxiliarTable.Rows[row]["idTaskManagementProduction"].ToString() != "00000000-0000-0000-0000-000000000000")
                        {
                            double index = pLogic.Core.RecalcTaskManagementProduction(auxiliarTable.Rows[row]["idEmployees"].ToString(), Convert.ToDateTime(auxiliarTable.Rows[row]["startDate"]), auxiliarTable.Rows[row]["idTaskManagement"].ToString(), Convert.ToInt32(auxiliarTable.Rows[row]["taskManagementIndexType"]), SharedUtils.GetDouble(auxiliarTable.Rows[row]["taskManagementIndexValue"]));
                            double packageHours = 0;
                            // Package hours stay 0 unless the row counts toward package hours and
                            // its average is positive, which also prevents division by zero.
                            if (Convert.ToBoolean(auxiliarTable.Rows[row]["countToPackageHours"]))
                            {
                                if (SharedUtils.GetDouble(auxiliarTable.Rows[row]["average"], defaultValue: 0) > 0)
                                {
                                    // Computes (average × minutes − index × minutes) / average,
                                    // rounded to 2 decimals. For example, average 10, 60 minutes
                                    // and index 8 give (600 − 480) / 10 = 12.
                                    packageHours = Math.Round((((SharedUtils.GetDouble(auxiliarTable.Rows[row]["average"], defaultValue: 0) * Convert.ToInt32(auxiliarTable.Rows[row]["numberMinutes"]) - (index * Convert.ToInt32(auxiliarTable.Rows[row]["numberMinutes"]))) / SharedUtils.GetDouble(auxiliarTable.Rows[row]["average"], defaultValue: 0))), 2);
                                }
                            }
                            // The values are persisted first and then copied into the row, so the
                            // returned table matches what was stored.
                            pLogic.DbMethods.changeTaskManagementProduction(auxiliarTable.Rows[row]["idTaskManagementProduction"].ToString(), index, packageHours);
                            auxiliarTable.Rows[row]["indexProduction"] = index;
                            auxiliarTable.Rows[row]["packageHours"] = packageHours;
                        }
                        // The accumulated value is fetched for every row, recalculated or not,
                        // using the row's end date and employee id.
                        auxiliarTable.Rows[row]["accumulated"] = pLogic.DbMethods.getTaskManagementProductionAccumulatedByDateAndIdEmployees(Convert.ToDateTime(auxiliarTable.Rows[row]["endDate"]), auxiliarTable.Rows[row]["idEmployees"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {

                AppLog.Log.Error("", ex);
            }
            return auxiliarTable;

        }


    }
}
