/*
 * Builds an extra-hours report for a set of employees over a date range. ConsultaData parses the
 * employee id list and loads work-resume aggregates from pLogic.Database. For each aggregate it
 * fetches the extra-hours detail rows from pLogic.DbMethods and turns the approved, non-zero ones
 * into report rows. It fills two tables: the returned one with one row per reported interval, and
 * the ref table selectedEmployees with one row per employee and date that produced at least one
 * report row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using time.track.logic;
using track.application.Dtos.Aggregates;
using track.domain;

namespace Reporting
{

    /// <summary>
    /// Holds only a static query method, so no state is kept between calls.
    /// </summary>
    public class logicReportCustomExtraHours
    {
        //Consulta SQL com os RESULTADOS
        public static DataTable ConsultaData(Logic pLogic, string listEmployees, DateTime startDate, DateTime endDate, ref DataTable selectedEmployees)
        {
            // Report columns hold preformatted strings: the date as yyyy-MM-dd, and the times and
            // total as HH:mm.
            DataTable result = new DataTable();

            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(Int32));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));

            result.Columns.Add("startDate", typeof(string));
            result.Columns.Add("endDate", typeof(string));
            result.Columns.Add("total", typeof(string));

            // The caller's table is replaced rather than appended to, so any rows it held before
            // the call are dropped; later lookups deduplicate against this table.
            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(Int32));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));
            selectedEmployees.Columns.Add("date", typeof(string));
            selectedEmployees.Columns.Add("rhEmployeeNumber", typeof(string));

            // Entries may be quoted, e.g. "'g1', 'g2',,bad" yields g1 and g2, because the empty
            // entry is removed and bad fails Guid.TryParse and is skipped; an empty string gives
            // an empty list.
            List<Guid> ListIdEmployee = listEmployees.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim().Trim('\'')).Where(x => Guid.TryParse(x, out var id)).Select(Guid.Parse).ToList();
            List<WorkResumeAggregateDto> input = pLogic.Database.GetWorkResumeAggregate(ListIdEmployee, startDate, endDate, false, false, false, true, false, false, false);

            // A null or empty aggregate list returns an empty report that still has its column
            // layout.
            if (input != null && input.Count > 0)
            {
                foreach (WorkResumeAggregateDto Line in input)
                {
                    string Date = Line.WorkResume.Date.ToString("yyyy-MM-dd");
                    // Day-level approval: when true, every detail row of the day qualifies
                    // regardless of its own flag.
                    bool extraHoursAproved = Line.WorkResume.ExtraHoursAproved;

                    DataTable workResumeExtraHoursByIdWorkResume = pLogic.DbMethods.GetWorkResumeExtraHoursDetailsWithEmployee(Line.WorkResume.IdWorkResume.ToString());

                    if(workResumeExtraHoursByIdWorkResume != null && workResumeExtraHoursByIdWorkResume.Rows.Count > 0)
                    {
                        // Counted over all detail rows before the loop, so the branch below can
                        // tell when exactly one row was approved on its own.
                        int numberLinesAproved = workResumeExtraHoursByIdWorkResume.Select("extraHoursApproved = 'true'").Length;
                        foreach (DataRow extraHoursRow in workResumeExtraHoursByIdWorkResume.Rows)
                        {
                            bool approved = Convert.ToBoolean(extraHoursRow["extraHoursApproved"]);

                            // A row is kept if either the day or the row itself is approved.
                            if (extraHoursAproved | approved)
                            {
                               

                                bool addTotal = false;

                                DateTime extraStart = Convert.ToDateTime(extraHoursRow["extraStart"]);
                                DateTime extraEnd = Convert.ToDateTime(extraHoursRow["extraEnd"]);
                                // The extra-hours column is read as a time of day; only its hour
                                // and minute are checked and printed, so seconds are dropped.
                                DateTime total = Convert.ToDateTime(extraHoursRow["extraHours"]);

                                // Rows whose total is 00:00 are skipped entirely.
                                if (total.Hour > 0 || total.Minute > 0)
                                {
                                    // se for só uma linha de horas extra, e estiver aprovada, ou as horas estão alteradas, colocar isto no relatório
                                    if (workResumeExtraHoursByIdWorkResume.Rows.Count == 1 && extraHoursAproved || (!extraHoursAproved && numberLinesAproved == 1))
                                    {
                                        // Reached when the day is approved and has exactly one
                                        // detail row, or when the day is not approved and exactly
                                        // one row is approved; because && binds before ||, two
                                        // rows under day approval fall to the else branch. In this
                                        // branch the displayed total takes precedence over the
                                        // row's total.
                                        if (Line.WorkResume.ExtraHoursToDisplay != total.ToString("HH:mm"))
                                        {
                                            // A displayed total of 00:00 that differs from the
                                            // row's total produces no report row.
                                            if (Line.WorkResume.ExtraHoursToDisplay != "00:00")
                                            {
                                                // The start is recomputed backward from the real end
                                                // so the interval matches the displayed duration,
                                                // e.g. an end of 20:00 and a display of 01:30 give a
                                                // start of 18:30.
                                                extraStart = extraEnd.AddMinutes(-Line.WorkResume.ExtraHoursToDisplayTimeSpan.TotalMinutes);
                                                result.Rows.Add(new Object[] { extraHoursRow["idEmployee"].ToString(), extraHoursRow["number"].ToString(), extraHoursRow["emplName"].ToString(), extraHoursRow["depName"].ToString(), Date, extraStart.ToString("HH:mm"), extraEnd.ToString("HH:mm"), Line.WorkResume.ExtraHoursToDisplay });
                                                addTotal = true;

                                                // The employee is added to the per-day table only
                                                // once for each idEmployee and date.
                                                if (selectedEmployees.Select(string.Format("idEmployee = '{0}' AND date = '{1}'", extraHoursRow["idEmployee"], Date)).Length == 0)
                                                {
                                                    selectedEmployees.Rows.Add(new Object[] { extraHoursRow["idEmployee"].ToString(), extraHoursRow["number"].ToString(), extraHoursRow["emplName"].ToString(), extraHoursRow["depName"].ToString(), Date, extraHoursRow["rhEmployeeNumber"].ToString() });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The displayed total equals the row's total, so the
                                            // row's own interval is reported.
                                            result.Rows.Add(new Object[] { extraHoursRow["idEmployee"].ToString(), extraHoursRow["number"].ToString(), extraHoursRow["emplName"].ToString(), extraHoursRow["depName"].ToString(), Date, extraStart.ToString("HH:mm"), extraEnd.ToString("HH:mm"), total.ToString("HH:mm") });
                                            addTotal = true;

                                            if (selectedEmployees.Select(string.Format("idEmployee = '{0}' AND date = '{1}'", extraHoursRow["idEmployee"], Date)).Length == 0)
                                            {
                                                selectedEmployees.Rows.Add(new Object[] { extraHoursRow["idEmployee"].ToString(), extraHoursRow["number"].ToString(), extraHoursRow["emplName"].ToString(), extraHoursRow["depName"].ToString(), Date, extraHoursRow["rhEmployeeNumber"].ToString() });
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With several detail rows under day approval, each
                                        // qualifying interval becomes its own report row with its
                                        // own total.
                                        result.Rows.Add(new Object[] { extraHoursRow["idEmployee"].ToString(), extraHoursRow["number"].ToString(), extraHoursRow["emplName"].ToString(), extraHoursRow["depName"].ToString(), Date, extraStart.ToString("HH:mm"), extraEnd.ToString("HH:mm"), total.ToString("HH:mm") });
                                        addTotal = true;

                                        if (selectedEmployees.Select(string.Format("idEmployee = '{0}' AND date = '{1}'", extraHoursRow["idEmployee"], Date)).Length == 0)
                                        {
                                            selectedEmployees.Rows.Add(new Object[] { extraHoursRow["idEmployee"].ToString(), extraHoursRow["number"].ToString(), extraHoursRow["emplName"].ToString(), extraHoursRow["depName"].ToString(), Date, extraHoursRow["rhEmployeeNumber"].ToString() });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The report rows are returned, and the matching employee-day rows come back through
            // selectedEmployees.
            return result;
        }
    }
}
