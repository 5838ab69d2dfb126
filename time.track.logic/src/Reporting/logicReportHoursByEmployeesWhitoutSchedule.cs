/*
 * Builds a per-day report of worked time for the chosen employees from their task start/stop
 * movements and exterior-work exit/re-entry movements, without consulting any schedule. For each
 * employee it loads every movement in the range once, walks the range one day at a time, and
 * groups that day's movements by work code. A small state counter pairs each group's movements
 * into up to five entry/exit intervals. An interval left open is closed with a stop from the next
 * day, and the intervals are summed into one row per day and work code. Movements are deleted from
 * the loaded table as they are consumed, so no movement is used twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic;
using track.domain;
using track.infrastructure.logging;

namespace Reporting
{
    public class logicReportHoursByEmployeesWhitoutSchedule
    {
        /// <summary>
        /// Rebuilds both ref tables from scratch. It fills result with one row per employee, day
        /// and work code, and selectedEmployees with one row per employee that has any movement in
        /// the range. It returns the same result table that it assigns to the ref parameter.
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedEmployees)
        {
            // Every entry must be a GUID string. This conversion runs before the try block, so a
            // bad entry throws to the caller instead of being logged.
            List<Guid> idEmployees = selectedIdEmployees.Cast<object>()
                                       .Select(x => Guid.Parse(x.ToString()))
                                       .ToList();

            // Holds five entry/exit pairs per row, so the day's movements for one work code fill
            // at most five intervals; the work code goes into extraInfo.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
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

            // Filled only for employees that have at least one movement in the range, with the
            // same identity columns as result.
            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(int));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));

            try
            {
                foreach (Guid idEmployee in idEmployees)
                {
                    string idEmployeeString = idEmployee.ToString();
                    DateTime start = searchStart;
                    DateTime stop = searchStop;

                    // Loads the employee's movements for the whole range at once. The per-day
                    // filtering below, and the next-day lookup for open intervals, both work on
                    // this in-memory table.
                    DataTable moviments = pLogic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployeeString, searchStart, searchStop);

                    // An employee with no movements in the range gets no rows at all, not even the
                    // empty-day rows controlled by AllDaysInReports.
                    if (moviments != null && moviments.Rows.Count > 0)
                    {

                        // Identity data comes from the first movement row. The employee column
                        // here is named idEmployees, unlike the idEmployee column of the output
                        // tables.
                        string empId = moviments.Rows[0]["idEmployees"].ToString();
                        int empNumber = Convert.ToInt32(moviments.Rows[0]["number"]);
                        string empName = moviments.Rows[0]["name"].ToString();
                        string empDepName = moviments.Rows[0]["depName"].ToString();

                        selectedEmployees.Rows.Add(empId, empNumber, empName, empDepName);

                        // Steps one day at a time from searchStart, keeping its time of day. Each
                        // day is the 24-hour window starting at start.
                        while (start < stop)
                        {
                            // Both bounds are strict, so this selects movements dated after start
                            // and before the same time on the following day.
                            DataRow[] row = moviments.Select(string.Format("date > '{0}' AND date < '{1}' ", Utils.DateTimeToString(start), Utils.DateTimeToString(start.AddDays(1))));
                            if (row != null && row.Length > 0)
                            {
                                // Each work code seen on the day gets its own intervals and its
                                // own output row. A day with movements under two codes therefore
                                // produces two rows.
                                Dictionary<string, List<MovementObject>> workcodes = new Dictionary<string, List<MovementObject>>();
                                for (int i = 0; i < row.Length; i++)
                                {
                                    string movType = row[i]["movimentType"].ToString();
                                    DateTime mDate = Convert.ToDateTime(row[i]["date"]);
                                    string workCode = row[i]["workCode"].ToString();

                                    if (!workcodes.ContainsKey(workCode))
                                    {
                                        workcodes.Add(workCode, new List<MovementObject>());
                                    }

                                    // Only the id, time and type are kept. The id is needed later
                                    // to delete the source row from the movements table.
                                    workcodes[workCode].Add(new MovementObject() { id = row[i]["idMoviments"].ToString(), date = mDate, movementType = movType });
                                }

                                foreach (string key in workcodes.Keys)
                                {
                                    // Every slot starts at a year-2000 date. The sum below skips
                                    // any interval where either end still has year 2000, so an
                                    // exit with no matching entry, or the reverse, adds nothing.
                                    DateTime M1entrada = new DateTime(2000, 1, 1);
                                    DateTime M1saida = new DateTime(2000, 1, 1);
                                    DateTime M2entrada = new DateTime(2000, 1, 1);
                                    DateTime M2saida = new DateTime(2000, 1, 1);
                                    DateTime M3entrada = new DateTime(2000, 1, 1);
                                    DateTime M3saida = new DateTime(2000, 1, 1);
                                    DateTime M4entrada = new DateTime(2000, 1, 1);
                                    DateTime M4saida = new DateTime(2000, 1, 1);
                                    DateTime M5entrada = new DateTime(2000, 1, 1);
                                    DateTime M5saida = new DateTime(2000, 1, 1);
                                    string M1entradaS = "";
                                    string M1saidaS = "";
                                    string M2entradaS = "";
                                    string M2saidaS = "";
                                    string M3entradaS = "";
                                    string M3saidaS = "";
                                    string M4entradaS = "";
                                    string M4saidaS = "";
                                    string M5entradaS = "";
                                    string M5saidaS = "";

                                    // Odd values mean an interval is open (entry seen, exit
                                    // pending). Even values mean the last interval is closed; the
                                    // value 2n means n intervals are done. It runs from 0 up to
                                    // 10.
                                    int efetiveHoursCount = 0;

                                    for (int i = 0; i < workcodes[key].Count; i++)
                                    {
                                        DateTime mDate = workcodes[key][i].date;
                                        Guid movType = Guid.Parse(workcodes[key][i].movementType);

                                        // A task start or a leave for exterior work opens the next
                                        // interval. From an odd state, a second entry skips to the
                                        // next slot, leaving the previous interval without an
                                        // exit. At state 9 or 10 there is no case, so further
                                        // entries are ignored.
                                        if (movType == AppIdentifiers.idMovimentsTypeTaskStart || movType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                                        {
                                            switch (efetiveHoursCount)
                                            {
                                                case 0:
                                                    M1entrada = mDate;
                                                    M1entradaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 1;
                                                    break;

                                                case 1:
                                                case 2:
                                                    M2entrada = mDate;
                                                    M2entradaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 3;
                                                    break;

                                                case 3:
                                                case 4:
                                                    M3entrada = mDate;
                                                    M3entradaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 5;
                                                    break;

                                                case 5:
                                                case 6:
                                                    M4entrada = mDate;
                                                    M4entradaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 7;
                                                    break;

                                                case 7:
                                                case 8:
                                                    M5entrada = mDate;
                                                    M5entradaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 9;
                                                    break;
                                            }
                                        }

                                        // A task stop or a return from exterior work closes the
                                        // current interval. From an even state, a second exit
                                        // fills the next slot with no entry, so that slot counts
                                        // as zero. At state 10 further exits are ignored.
                                        if (movType == AppIdentifiers.idMovimentsTypeTaskStop || movType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                                        {
                                            switch (efetiveHoursCount)
                                            {
                                                // Example: stop 12:30 arriving first moves the state
                                                // from 0 to 2. M1entrada keeps year 2000, so slot 1
                                                // shows only the exit and adds no time.
                                                case 0:
                                                case 1:
                                                    M1saida = mDate;
                                                    M1saidaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 2;
                                                    break;

                                                case 2:
                                                case 3:
                                                    M2saida = mDate;
                                                    M2saidaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 4;
                                                    break;
                                                case 4:
                                                case 5:
                                                    M3saida = mDate;
                                                    M3saidaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 6;
                                                    break;
                                                case 6:
                                                case 7:
                                                    M4saida = mDate;
                                                    M4saidaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 8;
                                                    break;

                                                case 8:
                                                case 9:
                                                    M5saida = mDate;
                                                    M5saidaS = mDate.ToString("HH:mm");
                                                    efetiveHoursCount = 10;
                                                    break;
                                            }
                                        }

                                        // Deletes the consumed movement from the loaded table, so
                                        // the next-day lookup for open intervals and later days
                                        // only see unused movements.
                                        DataRow[] toRemove = moviments.Select("idMoviments = '" + (workcodes[key][i].id) + "'");
                                        if (toRemove != null && toRemove.Length > 0)
                                        {
                                            moviments.Rows.Remove(toRemove[0]);
                                        }
                                    }

                                    //case missing last movement
                                    if (efetiveHoursCount == 1 || efetiveHoursCount == 3 || efetiveHoursCount == 5 || efetiveHoursCount == 7 || efetiveHoursCount == 9)
                                    {
                                        // An interval still open at the end of the day is closed
                                        // with the first stop of the next day, if that is the
                                        // first movement there and has the same work code; the asterisk marks such a borrowed
                                        // exit.
                                        DataRow[] after = moviments.Select(string.Format("date > '{0}' AND date < '{1}' ", Utils.DateTimeToString(start.AddDays(1)), Utils.DateTimeToString(start.AddDays(2))));
                                        if (after != null && after.Length > 0)
                                        {
                                            if ((after[0]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeTaskStop.ToString() || after[0]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork.ToString()) && after[0]["workCode"].ToString() == key)
                                            {
                                                DateTime mDate = Convert.ToDateTime(after[0]["date"]);
                                                // Only odd states can reach this switch, so only the
                                                // case that shares its label with an odd value takes
                                                // effect. For example, state 3 fills M2saida and
                                                // moves to 4.
                                                switch (efetiveHoursCount)
                                                {
                                                    case 0:
                                                    case 1:
                                                        M1saida = mDate;
                                                        M1saidaS = mDate.ToString("HH:mm") + "*";
                                                        efetiveHoursCount = 2;
                                                        break;

                                                    case 2:
                                                    case 3:
                                                        M2saida = mDate;
                                                        M2saidaS = mDate.ToString("HH:mm") + "*";
                                                        efetiveHoursCount = 4;
                                                        break;

                                                    case 4:
                                                    case 5:
                                                        M3saida = mDate;
                                                        M3saidaS = mDate.ToString("HH:mm") + "*";
                                                        efetiveHoursCount = 6;
                                                        break;

                                                    case 6:
                                                    case 7:
                                                        M4saida = mDate;
                                                        M4saidaS = mDate.ToString("HH:mm") + "*";
                                                        efetiveHoursCount = 8;
                                                        break;

                                                    case 8:
                                                    case 9:
                                                        M5saida = mDate;
                                                        M5saidaS = mDate.ToString("HH:mm") + "*";
                                                        efetiveHoursCount = 10;
                                                        break;
                                                }
                                                // The borrowed stop is deleted so the next day does
                                                // not also count it as that day's first movement.
                                                moviments.Rows.Remove(after[0]);
                                            }
                                        }
                                    }

                                    // A group whose movements all hit ignored cases stays at 0 and
                                    // produces no row.
                                    if (efetiveHoursCount > 0)
                                    {
                                        TimeSpan totalTime = new TimeSpan();

                                        // Example: 09:00 start, 12:30 stop, 13:30 start, 18:00
                                        // stop give state 4 with intervals 3:30 and 4:30. The
                                        // total is 08:00:00. An interval whose exit came from the
                                        // next day includes the time across midnight.
                                        if (efetiveHoursCount >= 2 && M1entrada.Year != 2000 && M1saida.Year != 2000)
                                        {
                                            totalTime = totalTime.Add(M1saida - M1entrada);
                                        }
                                        if (efetiveHoursCount >= 4 && M2entrada.Year != 2000 && M2saida.Year != 2000)
                                        {
                                            totalTime = totalTime.Add(M2saida - M2entrada);
                                        }
                                        if (efetiveHoursCount >= 6 && M3entrada.Year != 2000 && M3saida.Year != 2000)
                                        {
                                            totalTime = totalTime.Add(M3saida - M3entrada);
                                        }
                                        if (efetiveHoursCount >= 8 && M4entrada.Year != 2000 && M4saida.Year != 2000)
                                        {
                                            totalTime = totalTime.Add(M4saida - M4entrada);
                                        }
                                        if (efetiveHoursCount >= 10 && M5entrada.Year != 2000 && M5saida.Year != 2000)
                                        {
                                            totalTime = totalTime.Add(M5saida - M5entrada);
                                        }
                                        // The date and weekday shown are those of start, the day
                                        // being walked, even when an exit was taken from the next
                                        // day. The work code goes into extraInfo.
                                        result.Rows.Add(new object[] { idEmployeeString, empNumber, empName, empDepName, Utils.DateTimeToStringToShowToUser(start), Utils.GetWeekDayName(start, 0), M1entradaS, M1saidaS, M2entradaS, M2saidaS, M3entradaS, M3saidaS, M4entradaS, M4saidaS, M5entradaS, M5saidaS, totalTime.ToString(@"hh\:mm\:ss"), key });
                                    }
                                }
                            }
                            else
                            {
                                // A day with no movements gets a row with blank slots and 00:00
                                // only when the AllDaysInReports parameter is set; otherwise the
                                // day is left out.
                                if (pLogic.Parameters.ParametersDto.AllDaysInReports)
                                {
                                    result.Rows.Add(new object[] { idEmployeeString, empNumber, empName, empDepName, Utils.DateTimeToStringToShowToUser(start), Utils.GetWeekDayName(start, 0), "", "", "", "", "", "", "", "", "", "", "00:00", "" });
                                }
                            }
                            // Advances to the next day in the range.
                            start = start.AddDays(1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the whole report. It is logged, and the rows built so far
                // are still returned.
                AppLog.Log.Error("", ex);
            }
            return result;
        }
    }
}
