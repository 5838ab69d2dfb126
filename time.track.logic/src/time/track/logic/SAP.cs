/*
 * Moves one employee's time data between the database and an external system as fixed-width text
 * files, CSV and Excel files, and SOAP requests, and reads that system's files back into the
 * database. Each export pairs a get method, which builds a DataTable, with a generate or export
 * method that reads it by column name, so both sides must agree on the names. Each import pairs an
 * importFile method, which parses a file into trimmed string columns, with an importDataTable
 * method that applies those rows. The only shared state is the Logic instance. The import methods
 * update its cached employee, department and profile lists alongside the database, so later rows
 * in the same run can see earlier changes.
 */
namespace time.track.logic
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Xml;

    using ClosedXML.Excel;

    using DevExpress.XtraReports.UI;

    using Newtonsoft.Json.Linq;

    using global::track.application.Dtos.Aggregates;
    using global::track.application.Dtos.Helpers;
    using global::track.domain;
    using global::track.domain.Entities;
    using global::track.domain.Helpers;
    using global::track.infrastructure.logging;

    /// <summary>
    /// Holds no state of its own apart from the Logic reference, so its methods can be called in
    /// any order and from several instances over the same Logic. Each method works on one employee
    /// or one file per call. Callers loop over employees and then hand the collected table to the
    /// matching writer.
    /// </summary>
    public class SAP
    {
        /// <summary>
        /// Every database call, cached list and global parameter used below is reached through this
        /// one object. It is set once in the constructor and never replaced, so all methods see the
        /// same caches the rest of the program uses.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// Only stores the shared Logic object and does no other work. It is not checked for null,
        /// so a null argument fails at the first member access of whichever method runs first.
        /// </summary>
        public SAP(Logic logic)
        {
            this._logic = logic;
        }

        /// <summary>
        /// Returns the movements of one employee in the interval, with two columns added for the
        /// movements file: a P10 or P20 type and a 4-character device code. generateFileMoviments
        /// reads rhEmployeeNumber and date from the same rows, so the query must return those
        /// columns too.
        /// </summary>
        public DataTable getMoviments(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // The trailing false is passed through unchanged. The returned table must have
            // movimentType and deviceNumber columns, because the loop below reads them by name for
            // every row.
            DataTable dtMovs = this._logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startDate, endDate, false);
       
            // The columns are added to the table that DbMethods returned, so the caller gets that
            // same table back, extended, rather than a copy. Columns.Add raises an error if a
            // column with either name already exists.
            dtMovs.Columns.Add("movimentTypeSAP", typeof(string));
            dtMovs.Columns.Add("codeSAP", typeof(string));

            // Rows are changed in place by index. None are added or removed, so the row order is
            // exactly what the query returned, and the file is written in that order.
            for (int j = 0; j < dtMovs.Rows.Count; j++)
            {
                // Entries become P10 and exits P20. Any other movement type also becomes P10.
                if (SharedUtils.IsEntryMovement(dtMovs.Rows[j]["movimentType"].ToString()))
                {
                    dtMovs.Rows[j]["movimentTypeSAP"] = "P10";
                }
                else if (SharedUtils.IsExitMovement(dtMovs.Rows[j]["movimentType"].ToString()))
                {
                    dtMovs.Rows[j]["movimentTypeSAP"] = "P20";
                }
                else{
                    dtMovs.Rows[j]["movimentTypeSAP"] = "P10";
                }
                // The device number is forced to exactly 4 characters. For example, "7" becomes
                // "0007" and "123456" becomes "1234".
                string deviceCode = dtMovs.Rows[j]["deviceNumber"].ToString();
                while (deviceCode.Length < 4)
                {
                    deviceCode = "0" + deviceCode;
                }

                if (deviceCode.Length > 4)
                {
                    deviceCode = deviceCode.Substring(0, 4);
                }
                // ToString on a DBNull device number gives an empty string, which the padding
                // turns into "0000". Every row therefore gets a code of exactly four characters,
                // even when the device is unknown.
                dtMovs.Rows[j]["codeSAP"] = deviceCode;
            }

            return dtMovs;
        }


        /// <summary>
        /// Same output shape as getMoviments, but the rows come from the DbMethods call that takes
        /// one date instead of a start and an end. Callers can switch between the two readers
        /// without changing the file writer.
        /// </summary>
        public DataTable getMovimentsByCreatedDate(string idEmployee, DateTime date)
        {
            // The table must provide movimentType, deviceNumber, rhEmployeeNumber and date, as for
            // getMoviments.
            DataTable dtMovs = this._logic.DbMethods.GetLastEmployeeMovimentsFromCreatedAt(idEmployee, date);

            dtMovs.Columns.Add("movimentTypeSAP", typeof(string));
            dtMovs.Columns.Add("codeSAP", typeof(string));

            for (int j = 0; j < dtMovs.Rows.Count; j++)
            {
                // This repeats the mapping used in getMoviments: entries give P10, exits give P20,
                // and anything else gives P10. The two readers keep their own copies of this
                // block, so a change to the mapping has to be made in both of them.
                if (SharedUtils.IsEntryMovement(dtMovs.Rows[j]["movimentType"].ToString()))
                {
                    dtMovs.Rows[j]["movimentTypeSAP"] = "P10";
                }
                else if (SharedUtils.IsExitMovement(dtMovs.Rows[j]["movimentType"].ToString()))
                {
                    dtMovs.Rows[j]["movimentTypeSAP"] = "P20";
                }
                else
                {
                    dtMovs.Rows[j]["movimentTypeSAP"] = "P10";
                }
                // The device code gets the same padding and cutting as in getMoviments. For
                // example, "42" becomes "0042" and "98765" becomes "9876".
                string deviceCode = dtMovs.Rows[j]["deviceNumber"].ToString();
                while (deviceCode.Length < 4)
                {
                    deviceCode = "0" + deviceCode;
                }

                if (deviceCode.Length > 4)
                {
                    deviceCode = deviceCode.Substring(0, 4);
                }
                dtMovs.Rows[j]["codeSAP"] = deviceCode;
            }

            return dtMovs;
        }

        /// <summary>
        /// Reads the movement logs for the interval and shapes them like the other two movement
        /// readers, so generateFileMoviments can write them. The logs carry no movement direction,
        /// so this source cannot tell entries from exits in the file.
        /// </summary>
        public DataTable getMovimentsAll(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // The log query must return deviceNumber, plus rhEmployeeNumber and date for the
            // writer.
            DataTable dtMovs = this._logic.DbMethods.GetLastEmployeeMovimentsLogsFrominterval(idEmployee, startDate, endDate);

            dtMovs.Columns.Add("movimentTypeSAP", typeof(string));
            dtMovs.Columns.Add("codeSAP", typeof(string));
            // This source has no movementType column, so every row is written as P10.
            dtMovs.Columns.Add("movimentType", typeof(string));

            // The added movimentType column is left null in every row. It only gives this table
            // the same set of columns as the tables from getMoviments and
            // getMovimentsByCreatedDate.
            for (int j = 0; j < dtMovs.Rows.Count; j++)
            {
                dtMovs.Rows[j]["movimentTypeSAP"] = "P10";
                string deviceCode = dtMovs.Rows[j]["deviceNumber"].ToString();
                while (deviceCode.Length < 4)
                {
                    deviceCode = "0" + deviceCode;
                }

                if (deviceCode.Length > 4)
                {
                    deviceCode = deviceCode.Substring(0, 4);
                }
                dtMovs.Rows[j]["codeSAP"] = deviceCode;
            }

            return dtMovs;
        }

        /// <summary>
        /// Writes one line per row of a table from one of the movement readers, in table order and
        /// with no header. File.CreateText creates the file or overwrites an existing one, and
        /// writes UTF-8 without a byte-order mark.
        /// </summary>
        public void generateFileMoviments(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                // Rows without a payroll number are left out of the file.
                if (dtData.Rows[i]["rhEmployeeNumber"].ToString().Length >= 1)
                {
                    string line = "";
                    // The payroll number is written as stored, with no padding. Fields after it
                    // sit at fixed offsets only when every payroll number in the file has the same
                    // length.
                    line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                    // Each line is the payroll number, then yyyyMMddHHmm, then P10/P20, then the
                    // 4-digit device code, with no separators.
                    line += Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMddHHmm");
                    // Worked line: payroll number 1234, an exit at 08:07 on device 7 gives 1234,
                    // then the 12-digit timestamp ending in 0807, then P20, then 0007, all run
                    // together with no separators.
                    line += dtData.Rows[i]["movimentTypeSAP"].ToString();
                    line += dtData.Rows[i]["codeSAP"].ToString();
                    sw.WriteLine(line);
                }
            }
            if (sw != null)
            {
                // Closing flushes the buffered lines to disk. Until this call runs, the file may
                // be empty or only partly written.
                sw.Close();
            }
        }



        /// <summary>
        /// Writes one line per row of a table the caller builds, which needs rhEmployeeNumber,
        /// date, code and quantity columns. Unlike the movements file, no row is skipped, so a
        /// blank payroll number gives a line that starts directly with the date.
        /// </summary>
        public void generateFileExtraHours(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                // Only the day is written, as yyyyMMdd. Any time of day in the date cell is
                // dropped, so two records on the same day produce two lines with the same date.
                line += Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMdd");
                line += dtData.Rows[i]["code"].ToString();
                // The two-decimal value uses the current culture's separator and is zero-padded to
                // 10. For example, 7.5 becomes "0000007.50".
                string valueStr =
                    string.Format("{0:0.00}", Math.Round(SharedUtils.GetDouble(dtData.Rows[i]["quantity"]), 2));
                // Padding only adds characters. A value that is already 10 characters or longer is
                // written unchanged; for example, 12345678.25 stays 11 characters and moves the
                // end of the line.
                while (valueStr.Length < 10)
                {
                    valueStr = "0" + valueStr;
                }

                line += valueStr;
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Builds a six-column table of one employee's absences, followed by their vacations in the
        /// range, for generateFileAbsences. The employee is looked up in the cached
        /// AuxiliarTables.Employees list, not in the database, so an employee missing from the
        /// cache gives an empty table.
        /// </summary>
        public DataTable getAbsences(string idEmployee, DateTime startDate, DateTime endDate)
        {
         
            DataTable dtData = new DataTable();
            dtData.Columns.Add("rhEmployeeNumber", typeof(string));
            dtData.Columns.Add("emplName", typeof(string));
            dtData.Columns.Add("startDate", typeof(string));
            dtData.Columns.Add("endDate", typeof(string));
            dtData.Columns.Add("reasonName", typeof(string));
            dtData.Columns.Add("codereason", typeof(string));
            // Guid.Parse throws FormatException when idEmployee is not a GUID. The caller then
            // gets that exception rather than an empty table.
            Guid id = Guid.Parse(idEmployee);
            List<Guid> ids = new List<Guid>() { id };
            // An unknown employee returns the empty table with its columns.
            EmployeeDto e = this._logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (e == null)
            {
                return dtData;
            }
            // The list call gets the one-element id list and the range; null, 0 and 1 are passed
            // through as they stand. A null result is allowed and simply adds no absence rows.
            List<AbsenceWithReasonDto> lsAbsences = this._logic.Database.GetAbsencesWithReasonListDto(ids, startDate, endDate, null, 0, 1);

            if (lsAbsences != null)
            {
                foreach (AbsenceWithReasonDto absences in lsAbsences)
                {
                    // StartDate and EndDate are DateTime values stored in string columns, so they
                    // are saved in the current culture's ToString form. generateFileAbsences
                    // parses them back with Convert.ToDateTime, which works when both steps run
                    // under the same culture.
                    dtData.Rows.Add(new object[] { e.RhEmployeeNumber, e.Name, absences.StartDate, absences.EndDate , absences.Reason.Name, absences.Reason.Code });
                }
            }

            // Get Vacations
            List<VacationDto> lsVacations = this._logic.Database.GetVacationListDto(ids, startDate, endDate, 1);
            // Vacations come from a separate list call with the same ids and range. Each vacation
            // record becomes its own row after all the absence rows, so the table and the file
            // list absences first.
            if (lsVacations != null)
            {
                foreach (VacationDto vac in lsVacations)
                {
                    // Vacations are added with a fixed name and reason code alongside the real
                    // absences.
                    dtData.Rows.Add(new object[] { e.RhEmployeeNumber, e.Name, vac.StartDate, vac.EndDate, "Férias", "0101" });
                }
            }

            return dtData;
        }

        /// <summary>
        /// Each line is the payroll number, the start and the end as yyyyMMddHHmm, then the reason
        /// code. For vacation rows, that code is the fixed value set in getAbsences. The name
        /// columns are not written.
        /// </summary>
        public void generateFileAbsences(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                // Convert.ToDateTime parses the string cell in the current culture. A cell that
                // does not parse throws out of the method, and the lines written before it stay in
                // the file.
                line += Convert.ToDateTime(dtData.Rows[i]["startDate"]).ToString("yyyyMMddHHmm");
                line += Convert.ToDateTime(dtData.Rows[i]["endDate"]).ToString("yyyyMMddHHmm");
                line += dtData.Rows[i]["codereason"].ToString();
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Passes the call straight through to DbMethods. The table must provide rhEmployeeNumber,
        /// dataInit, dataEnd and code, which generateFileChangeScale reads by name.
        /// </summary>
        public DataTable getChangeScale(string idEmployee)
        {
           return this._logic.DbMethods.GetEmployeeAllProfilesSAP(idEmployee);
        }

        /// <summary>
        /// One line per profile period: the payroll number, the start day and the end day as
        /// yyyyMMdd, then the code. Any time of day in dataInit or dataEnd is dropped.
        /// </summary>
        public void generateFileChangeScale(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                line += Convert.ToDateTime(dtData.Rows[i]["dataInit"]).ToString("yyyyMMdd");
                line += Convert.ToDateTime(dtData.Rows[i]["dataEnd"]).ToString("yyyyMMdd");
                line += dtData.Rows[i]["code"].ToString();
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }

        }

        /// <summary>
        /// Asks DbMethods for the schedule-change rows of each date from start to stop and merges
        /// them into one table. If no day returns rows, the result is an empty table with no
        /// columns, and generateFileChangeSchedule then writes an empty file.
        /// </summary>
        public DataTable getChangeSchedule(string idEmployee, DateTime start, DateTime stop)
        {
            // Starts with no columns. It is replaced by the first non-empty day's table, so the
            // column layout comes from DbMethods, and every later day must return the same layout
            // for the rows to line up.
            DataTable dt = new DataTable();

            // Dates are compared by day, so stop is inclusive. The first day with data supplies
            // the table's columns.
            while (start.Date <= stop.Date)
            {
                DataTable dtSchedule = this._logic.DbMethods.GetEmployeeScheduleChangeFromDateSAP(idEmployee, start);
                if (dtSchedule != null && dtSchedule.Rows.Count > 0)
                {
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        dt = dtSchedule;
                    }
                    else
                    {
                        for (int i = 0; i < dtSchedule.Rows.Count ; i++)
                        {
                            // ItemArray copies the values by position into a new row of the first
                            // day's table. Rows from later days land in the same columns in the
                            // same order.
                            dt.Rows.Add(dtSchedule.Rows[i].ItemArray);
                        }
                    }
                }

                // start is a local copy of the caller's value, so moving it forward here does not
                // change the caller's variable. Example: a start on day 1 at 15:00 and a stop on
                // day 3 at 08:00 visit days 1, 2 and 3, because only the date parts are compared.
                start = start.AddDays(1);
            }
            return dt;
        }

        /// <summary>
        /// Writes one line per changed day from the table getChangeSchedule merged. It needs
        /// rhEmployeeNumber, date and code columns, and reads no others.
        /// </summary>
        public void generateFileChangeSchedule(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                // The same date is written as both start and end.
                line += Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMdd");
                line += Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMdd");
                line += dtData.Rows[i]["code"].ToString();
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }

        }

        /// <summary>
        /// Returns the employee record table unchanged; the second argument, true, is passed
        /// through as is. generateFileIDs reads its rhEmployeeNumber and number columns.
        /// </summary>
        public DataTable getIDs(string idEmployee)
        {
            return this._logic.DbMethods.getEmployee(idEmployee, true);
        }

        /// <summary>
        /// Writes one line per employee: the payroll number followed by the number padded to 8
        /// digits. Example: payroll number 1234 and number 57 give 123400000057.
        /// </summary>
        public void generateFileIDs(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";

                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();

                string number = dtData.Rows[i]["number"].ToString();
                // The number is zero-padded to 8 digits. Longer numbers are written as they are.
                while (number.Length < 8)
                {
                    number = "0" + number;
                }
                line += number;
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// For each day from startDate to stopDate, adds up the employee's time in and out that
        /// falls inside the configured night window. Returns one row per day with at least one
        /// whole hour. The window times come from the employee's parameter settings, the range of
        /// movements read comes from the day's schedule, and generateFileNightWork writes the
        /// result.
        /// </summary>
        public DataTable getNightWork(string idEmployee, DateTime startDate, DateTime stopDate)
        {

            DataTable dtData = new DataTable();
            dtData.Columns.Add("rhEmployeeNumber", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("date", typeof(string));
            dtData.Columns.Add("code", typeof(string));
            dtData.Columns.Add("hours", typeof(string));

            // Guid.Parse runs inside the lambda, so a bad idEmployee throws FormatException at the
            // first comparison. An empty employee cache means the lambda never runs, and the
            // method returns the empty table.
            EmployeeDto e = this._logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
            if (e == null)
            {
                return dtData;
            }
            // Only the time-of-day parts of ExtraHourNightShift and ExtraHourNightShiftEnd are
            // used below. Their date parts have no effect.
            EmployeeParameterSettings empSettings = this._logic.Core.GetEmployeeParametersDto(e);
            DateTime nightStart = empSettings.ExtraHourNightShift;
            DateTime nightEnd = empSettings.ExtraHourNightShiftEnd;

            // Any exception inside the day loop is logged and swallowed, and the rows built for
            // earlier days are still returned. A failure on one day therefore shortens the result
            // without telling the caller.
            try
            {
                // Each pass covers one calendar day. The night window runs from the configured
                // night start on that day to the configured night end on the next day. For
                // example, 22:00 and 06:00 give a window from 22:00 on day D to 06:00 on day D+1.
                while (startDate <= stopDate)
                {
                    // Without a schedule, movements are read for the whole calendar day, from
                    // 00:00:00 to 23:59:59.
                    DateTime start = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
                    DateTime end = new DateTime(startDate.Year, startDate.Month, startDate.Day, 23, 59, 59);
                    bool prev = false;
                    // When a schedule exists, its StartOfDay and EndOfDay replace the default
                    // range. An exit after midnight is only seen if that range reaches past
                    // midnight.
                    ScheduleDto schedule = this._logic.Core.GetScheduleFromDate(idEmployee, startDate);
                    if (schedule != null)
                    {
                        start = schedule.StartOfDay;
                        end = schedule.EndOfDay;
                        prev = schedule.StartPreviousDay;
                    }

                    DateTime startNight = new DateTime(startDate.Year, startDate.Month, startDate.Day, nightStart.Hour, nightStart.Minute, nightStart.Second);
                    DateTime endNight = new DateTime(startDate.Year, startDate.Month, startDate.Day, nightEnd.Hour, nightEnd.Minute, nightEnd.Second);

                    // The end is always moved to the next day, even when the configured end is
                    // later than the start. With a 20:00 to 23:00 setting, the window would run
                    // from 20:00 on day D to 23:00 on day D+1.
                    endNight = endNight.AddDays(1);
                    // When the schedule starts on the previous day, the whole night window moves
                    // one day earlier, so it runs from 22:00 on D-1 to 06:00 on D.
                    if (prev)
                    {
                        startNight = startNight.AddDays(-1);
                        endNight = endNight.AddDays(-1);
                    }

                    // lasEntry starts at DateTime.MinValue for each day, so an exit with no
                    // earlier entry that day is treated as if the entry came before the window.
                    // Example with a 22:00 to 06:00 window: a lone exit at 23:30 adds 1h30.
                    DateTime lasEntry = new DateTime();
                    // Movements are read again for each day over the range chosen above; the false
                    // argument is passed through unchanged. The loop expects the rows in time
                    // order, because each exit is paired with the most recent entry before it.
                    DataTable dtMoves = this._logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, start, end, false);
                    // time adds up every entry/exit pair of the current day and starts again at
                    // zero for each new day.
                    TimeSpan time = new TimeSpan(0, 0, 0);
                    bool addLastTime = false;
                    if (dtMoves != null)
                    {
                        for (int i = 0; i < dtMoves.Rows.Count; i++)
                        {
                            string moveType = dtMoves.Rows[i]["movimentType"].ToString();
                            DateTime dt = Convert.ToDateTime(dtMoves.Rows[i]["date"]);

                            if (SharedUtils.IsEntryMovement(moveType))
                            {
                                // Example with a 22:00 to 06:00 window: entry at 21:00 on D, exit
                                // at 02:00 on D+1. The entry is after 06:00 on D, so addLastTime
                                // stays false. The exit is inside the window and the entry is
                                // before it, so 02:00 minus 22:00 adds 4h.
                                lasEntry = dt;
                                // endNight minus one day is the night end time on the day itself,
                                // for example 06:00 on day D. An entry before that point marks the
                                // open stretch as needing a count if no exit falls inside the
                                // window.
                                DateTime dtAfterMidnight = endNight.AddDays(-1);
                                if (dt < dtAfterMidnight)
                                {
                                    // entrada antes da meia noite
                                    addLastTime = true;
                                }
                            }
                            else if (SharedUtils.IsExitMovement(moveType))
                            {
                                // Only exits after the night window opens add time. The counted
                                // span is clipped to the window on both sides. The start is the
                                // later of the last entry and startNight; the end is the earlier
                                // of the exit and endNight.
                                if (dt > startNight)
                                {
                                    // Example: entry at 23:00 on D, exit at 07:00 on D+1 adds
                                    // 06:00 minus 23:00, which is 7h. An entry at 20:00 with an
                                    // exit at 07:00 the next morning adds the whole window, 8h.
                                    if (dt > endNight)
                                    {
                                        // An exit after the window closes counts only when the
                                        // matching entry was before the window end. An entry that
                                        // is already past endNight adds nothing.
                                        if (lasEntry < endNight)
                                        {
                                            if (lasEntry < startNight)
                                            {
                                                time = time + (endNight - startNight);
                                                addLastTime = false;
                                            }
                                            else
                                            {
                                                time = time + (endNight - lasEntry);
                                                addLastTime = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Exit inside the window: an entry at 23:00 and an exit at
                                        // 03:00 the next day add 4h. An entry at 21:00 with the
                                        // same exit adds 5h, counted from 22:00.
                                        if (lasEntry < startNight)
                                        {
                                            time = time + (dt - startNight);
                                            addLastTime = false;
                                        }
                                        else
                                        {
                                            time = time + (dt - lasEntry);
                                            addLastTime = false;
                                        }

                                    }
                                }

                                // This catch-up runs only for an exit that did not add window
                                // time. It adds the gap from the last entry up to the night end on
                                // the day itself.
                                if (addLastTime)
                                {
                                    // Example: entry at 05:00 on D, exit at 07:00 on D. The entry
                                    // before 06:00 set addLastTime. The exit is before 22:00, so
                                    // no window time is added, and this block adds 06:00 minus
                                    // 05:00, which is 1h.
                                    DateTime dtAfterMidnight = endNight.AddDays(-1);
                                    if (lasEntry < dtAfterMidnight)
                                    {
                                        // nao teve saida, mas adiciona até a hora da saída obrigatória
                                        time = time + (dtAfterMidnight - lasEntry);
                                    }
                                    // The flag is cleared here, so an early entry is counted at
                                    // most once even if several exits follow it.
                                    addLastTime = false;
                                }
                            }
                        }
                    }

                    // Rounds up to the next whole hour when the minutes part is above 55. For
                    // example, 2h56m becomes 3h00.
                    if (time.Minutes > 55)
                    {
                        // Seconds and the remaining minutes are dropped only when rounding up.
                        // Otherwise TotalHours below still includes them: 2h30m15s is kept as it
                        // is and is stored as 2.5 after rounding to two decimals.
                        time = new TimeSpan(time.Days, time.Hours + 1, 0, 0);
                    }

                    // Checks the Hours component of the TimeSpan, not TotalHours. Days are written
                    // only when at least one full hour was counted, so a 0h45m night produces no
                    // row.
                    if (time.Hours > 0)
                    {
                        // RhEmployeeNumber is trimmed first, so a value made only of spaces counts
                        // as blank.
                        string number = e.RhEmployeeNumber.Trim();

                        if (number == string.Empty)
                        {
                            // Falls back to the internal employee number when the payroll number
                            // is blank, so every row still carries an identifier.
                            number = e.Number.ToString();
                        }

                        // Rows.Add() appends an empty row, and the next lines fill it through the
                        // last index. The row must stay the last one while its cells are set.
                        dtData.Rows.Add();
                        dtData.Rows[dtData.Rows.Count - 1]["rhEmployeeNumber"] = number;
                        dtData.Rows[dtData.Rows.Count - 1]["name"] = e.Name;
                        // startDate.ToString() keeps the loop day's time of day and uses the
                        // current culture. generateFileNightWork parses it back with
                        // Convert.ToDateTime and writes only yyyyMMdd.
                        dtData.Rows[dtData.Rows.Count - 1]["date"] = startDate.ToString();
                        dtData.Rows[dtData.Rows.Count - 1]["code"] = this._logic.Parameters.ParametersDto.NightWorkCode;
                        // Hours are stored rounded to two decimals, for example 3.93.
                        // generateFileNightWork pads the value to a width of 10.
                        dtData.Rows[dtData.Rows.Count - 1]["hours"] = Math.Round(time.TotalHours, 2).ToString();
                    }


                    // Adds exactly one day and keeps startDate's time of day, so the loop ends by
                    // comparing full date-times with stopDate. With startDate at 10:00 and
                    // stopDate at 09:00, the stopDate day itself is not visited.
                    startDate = startDate.AddDays(1);
                }

            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

            return dtData;
        }

        /// <summary>
        /// Writes one line per night-work row: the payroll number, the day as yyyyMMdd, the night
        /// work code, then the hours zero-padded to 10 characters. Example: 3.93 hours become
        /// 0000003.93 under a culture that uses a dot.
        /// </summary>
        public void generateFileNightWork(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                line += Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMdd");
                line += dtData.Rows[i]["code"].ToString();
                string valueStr =
                    string.Format("{0:0.00}", Math.Round(SharedUtils.GetDouble(dtData.Rows[i]["hours"]), 2));
                while (valueStr.Length < 10)
                {
                    valueStr = "0" + valueStr;
                }

                line += valueStr;
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Pairs work-code movements into periods and returns one row per closed period, for
        /// generateFilePresences. Rows are taken in the order DbMethods returns them. Only the two
        /// movement types named below open a period; any other movement can close one.
        /// </summary>
        public DataTable getPresences(string idEmployee, DateTime start, DateTime stop)
        {
            // The table must provide date, movimentType, workCode, rhEmployeeNumber and name, all
            // read by name in the loop.
            DataTable dt = this._logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployee, start, stop);
            DataTable dtData = new DataTable();
            dtData.Columns.Add("rhEmployeeNumber", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("beginDate", typeof(string));
            dtData.Columns.Add("endDate", typeof(string));
            dtData.Columns.Add("code", typeof(string));

            // Ten years in the past keeps the first closing movement from matching before any
            // period has been opened.
            DateTime beginDate = DateTime.Now.AddYears(-10);
            string lastWorkCode = "";

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DateTime date = Convert.ToDateTime(dt.Rows[i]["date"]);
                string movType = dt.Rows[i]["movimentType"].ToString();
                string workCode = dt.Rows[i]["workCode"].ToString();

                // A task-start or exterior-work exit opens a period. The next other movement on
                // the same day with the same work code closes it and produces a row.
                if (movType == AppIdentifiers.idMovimentsTypeExitToExteriorWork.ToString()
                    || movType == AppIdentifiers.idMovimentsTypeTaskStart.ToString())
                {
                    // A new opening movement simply replaces the open period, so two openings in a
                    // row keep only the second one.
                    beginDate = date;
                    lastWorkCode = dt.Rows[i]["workCode"].ToString();
                }
                else
                {
                    // Example: a task start at 09:00 with code A, then an exit at 12:30 the same
                    // day with code A, gives a row from 09:00 to 12:30 with code A. An exit on the
                    // next day, or one with code B, produces nothing.
                    if (beginDate.Date == date.Date && workCode == lastWorkCode)
                    {
                        dtData.Rows.Add();
                        dtData.Rows[dtData.Rows.Count - 1]["rhEmployeeNumber"] = dt.Rows[i]["rhEmployeeNumber"].ToString();
                        dtData.Rows[dtData.Rows.Count - 1]["name"] = dt.Rows[i]["name"].ToString();
                        // Both dates are stored as current-culture strings. generateFilePresences
                        // parses them back with Convert.ToDateTime.
                        dtData.Rows[dtData.Rows.Count - 1]["beginDate"] = beginDate.ToString();
                        dtData.Rows[dtData.Rows.Count - 1]["endDate"] = date.ToString();
                        dtData.Rows[dtData.Rows.Count - 1]["code"] = workCode;
                    }
                }
            }

            return dtData;
        }

        /// <summary>
        /// Each line is the payroll number, the begin and end as yyyyMMddHHmm, then the work code,
        /// with no separators or padding.
        /// </summary>
        public void generateFilePresences(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";

                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                line += Convert.ToDateTime(dtData.Rows[i]["beginDate"]).ToString("yyyyMMddHHmm");
                line += Convert.ToDateTime(dtData.Rows[i]["endDate"]).ToString("yyyyMMddHHmm");
                line += dtData.Rows[i]["code"].ToString();
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Returns the year's vacation summary table from DbMethods with empty codes filled in.
        /// Rows are changed in place; none are added or removed, and rows with a code are left
        /// alone.
        /// </summary>
        public DataTable getVacations(string idEmployee, int year)
        {
            DataTable dt = this._logic.DbMethods.GetEmployeeYearVacationsResumeSAP(idEmployee, year);

            // Hard code here to fill empty codes
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Empty codes are filled by year. If the decrypted join date falls in the
                    // requested year, the code is 49; otherwise it is 50.
                    if (dt.Rows[i]["code"].ToString() == "")
                    {
                        // joinDate is stored encrypted, so it goes through CryptorEngine.Decrypt
                        // before Convert.ToDateTime. A value that does not decrypt to a date
                        // throws out of the method.
                        if (Convert.ToDateTime(CryptorEngine.Decrypt(dt.Rows[i]["joinDate"].ToString())).Year == year)
                        {
                            dt.Rows[i]["code"] = "49";
                        }
                        else
                        {
                            dt.Rows[i]["code"] = "50";
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Each line is the payroll number, the year, the code, then the total, joined with no
        /// padding, so field widths follow the stored values.
        /// </summary>
        public void generateFileVacations(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                string code = dtData.Rows[i]["code"].ToString();
                // A still-empty code is written as 50.
                if (code == "")
                {
                    code = "50";
                }

                line += dtData.Rows[i]["rhEmployeeNumber"].ToString();
                line += dtData.Rows[i]["year"].ToString();
                line += code;
                line += dtData.Rows[i]["total"].ToString();
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }

        }

        /// <summary>
        /// Reads a fixed-width employee file in ISO-8859-1 into a table of 37 trimmed string
        /// columns, one row per non-empty line, in file order. No value is checked here.
        /// importDataTableEmployees parses the dates and numbers later.
        /// </summary>
        public DataTable importFileEmployees(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("beginDate", typeof(string));
            dtResult.Columns.Add("endDate", typeof(string));
            dtResult.Columns.Add("number", typeof(string));
            dtResult.Columns.Add("name", typeof(string));
            dtResult.Columns.Add("companyNumber", typeof(string));
            dtResult.Columns.Add("group", typeof(string));
            dtResult.Columns.Add("department", typeof(string));
            dtResult.Columns.Add("contract", typeof(string));
            dtResult.Columns.Add("identity", typeof(string));
            dtResult.Columns.Add("nif", typeof(string));
            dtResult.Columns.Add("socialSecurity", typeof(string));
            dtResult.Columns.Add("dateBirth", typeof(string));
            dtResult.Columns.Add("status", typeof(string));
            dtResult.Columns.Add("dependence", typeof(string));
            dtResult.Columns.Add("workerSpouse", typeof(string));
            dtResult.Columns.Add("deficientSpouse", typeof(string));
            dtResult.Columns.Add("numberDependences", typeof(string));
            dtResult.Columns.Add("numberDependencesDeficients", typeof(string));
            dtResult.Columns.Add("enable", typeof(string));
            dtResult.Columns.Add("iban", typeof(string));
            dtResult.Columns.Add("iban2", typeof(string));
            dtResult.Columns.Add("iban3", typeof(string));
            dtResult.Columns.Add("iban4", typeof(string));
            dtResult.Columns.Add("contactName", typeof(string));
            dtResult.Columns.Add("address", typeof(string));
            dtResult.Columns.Add("address2", typeof(string));
            dtResult.Columns.Add("postalCode", typeof(string));
            dtResult.Columns.Add("city", typeof(string));
            dtResult.Columns.Add("country", typeof(string));
            dtResult.Columns.Add("phone", typeof(string));
            dtResult.Columns.Add("com1", typeof(string));
            dtResult.Columns.Add("num1", typeof(string));
            dtResult.Columns.Add("com2", typeof(string));
            dtResult.Columns.Add("num2", typeof(string));
            dtResult.Columns.Add("com3", typeof(string));
            dtResult.Columns.Add("num3", typeof(string));
            dtResult.Columns.Add("email", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    // Only zero-length lines are skipped. A line of spaces that reaches the full
                    // width is parsed into a row of empty strings.
                    if (linha.Length > 0)
                    {
                        // Fixed-width layout. A non-empty line shorter than 888 characters makes
                        // Substring throw, which aborts the whole read.
                        string beginDate = linha.Substring(0, 8);
                        string endDate = linha.Substring(8, 8);
                        string number = linha.Substring(16, 8);
                        // Each field starts where the previous one ends: the name starts at 24 and
                        // runs for 80 characters to 104, where the 4-character company number
                        // begins. Changing one width means moving every later offset.
                        string name = linha.Substring(24, 80);
                        string companyNumber = linha.Substring(104, 4);
                        string group = linha.Substring(108, 1);
                        string department = linha.Substring(109, 10);
                        string contract = linha.Substring(119, 10);
                        string identity = linha.Substring(129, 30);
                        string nif = linha.Substring(159, 9);
                        string socialSecurity = linha.Substring(168, 15);
                        string dateBirth = linha.Substring(183, 8);
                        string status = linha.Substring(191, 1);
                        string dependece = linha.Substring(192, 2);
                        string workerSpouse = linha.Substring(194, 1);
                        string deficientSpouse = linha.Substring(195, 1);
                        string numberDependences = linha.Substring(196, 2);
                        string numberDependencesDeficients = linha.Substring(198, 2);
                        string enablePayment = linha.Substring(200, 1);
                        // Four account fields of 42 characters each follow one another, from
                        // offset 201 up to 369.
                        string iban = linha.Substring(201, 42);
                        string iban2 = linha.Substring(243, 42);
                        string iban3 = linha.Substring(285, 42);
                        string iban4 = linha.Substring(327, 42);
                        string contactname = linha.Substring(369, 40);
                        string address = linha.Substring(409, 60);
                        string address2 = linha.Substring(469, 40);
                        string postalCode = linha.Substring(509, 10);
                        string city = linha.Substring(519, 40);
                        string country = linha.Substring(559, 3);
                        string phone = linha.Substring(562, 14);
                        string com1 = linha.Substring(576, 4);
                        string cont1 = linha.Substring(580, 20);
                        string com2 = linha.Substring(600, 4);
                        string cont2 = linha.Substring(604, 20);
                        string com3 = linha.Substring(624, 4);
                        string cont3 = linha.Substring(628, 20);
                        // This last field, 240 characters from offset 648, is what sets the
                        // minimum line length.
                        string email = linha.Substring(648, 240);

                        dtResult.Rows.Add();
                        // Every value is trimmed, so padding never reaches the table. An all-space
                        // field becomes an empty string, which the import treats as missing.
                        dtResult.Rows[dtResult.Rows.Count - 1]["beginDate"] = beginDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["endDate"] = endDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["number"] = number.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = name.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["companyNumber"] = companyNumber.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["group"] = group.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["department"] = department.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["contract"] = contract.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["identity"] = identity.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["nif"] = nif.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["socialSecurity"] = socialSecurity.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["dateBirth"] = dateBirth.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["status"] = status.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["dependence"] = dependece.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["workerSpouse"] = workerSpouse.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["deficientSpouse"] = deficientSpouse.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numberDependences"] = numberDependences.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numberDependencesDeficients"] = numberDependencesDeficients.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["enable"] = enablePayment.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["iban"] = iban.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["iban2"] = iban2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["iban3"] = iban3.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["iban4"] = iban4.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["contactName"] = contactname.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["address"] = address.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["address2"] = address2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["postalCode"] = postalCode.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["city"] = city.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["country"] = country.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["phone"] = phone.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["com1"] = com1.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["num1"] = cont1.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["com2"] = com2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["num2"] = cont2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["com3"] = com3.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["num3"] = cont3.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["email"] = email.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Applies rows from importFileEmployees to the database. A row with a past end date
        /// deactivates the matching employee. A matched employee is updated with the file values
        /// merged over the stored record, and an unmatched one is inserted with defaults. Returns
        /// the number of updates and inserts that succeeded.
        /// </summary>
        public int importDataTableEmployees(DataTable dtResult, bool warning)
        {

            // Maps payroll number to employee id. On duplicate payroll numbers the first one read
            // wins.
            Hashtable htTable = new Hashtable();
            // The lookup is built once, from the employee details returned for the logged-in
            // user's id, before any row is handled. Employees inserted during this run are not
            // added to it, so a payroll number that appears again later in the file takes the
            // insert branch again.
            DataTable dt = this._logic.DbMethods.getAllEmployeesDetails(this._logic.EmployeeDetails.User.IdUsers.ToString(), true, false);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string idEmp = dt.Rows[i]["idEmployees"].ToString();
                    string rhEmpNumber = dt.Rows[i]["rhEmployeeNumber"].ToString();
                    if (!htTable.ContainsKey(rhEmpNumber))
                    {
                        htTable.Add(rhEmpNumber, idEmp);
                    }
                }
            }
            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                // Convert.ToInt32 throws on a non-numeric number, which stops the whole import at
                // that row.
                int number = Convert.ToInt32(dtResult.Rows[i]["number"]);
                string numberStr = dtResult.Rows[i]["number"].ToString();
                // Apostrophes are removed from the free-text fields; for example, a'b becomes ab.
                // address and address2 are joined with no separator between them.
                string name = dtResult.Rows[i]["name"].ToString().Replace("'", "");
                string email = dtResult.Rows[i]["email"].ToString().Replace("'", "");
                string address = dtResult.Rows[i]["address"].ToString().Replace("'", "") + dtResult.Rows[i]["address2"].ToString().Replace("'", "");
                string postalCode = dtResult.Rows[i]["postalCode"].ToString().Replace("'", "");

                int dependenceNumber = 0;
                int vigilantNumber = 0;
                // Defaults used when the file gives nothing: a birth date 30 years before today
                // and a join date of today.
                DateTime dateBirth = DateTime.Now.Date.AddYears(-30);
                DateTime joinDate = DateTime.Now.Date;
                // These defaults apply when the file or stored record supplies nothing.
                string photo = "Imagem_default.svg";
                int gender = 0;
                int deficiency = 0;
      
                // identityTicket and fiscalNumber start as -1, but they are overwritten from the
                // file further down, even with an empty string. For existing employees, only an
                // empty file value falls back to the stored one.
                string identityTicket = "-1";
                DateTime identityTicketDate = DateTime.Now.Date;
                string fiscalNumber = "-1";
                string socialSecurity = "";
                string contactName = dtResult.Rows[i]["contactName"].ToString().Replace("'", "");
                string personalHousePhone = dtResult.Rows[i]["phone"].ToString().Replace("'", "");
                string personalMobilePhone = dtResult.Rows[i]["num1"].ToString().Replace("'", "");
                string companyPhone = dtResult.Rows[i]["num2"].ToString().Replace("'", "");
                string companyMobilePhone = dtResult.Rows[i]["num3"].ToString().Replace("'", "");

                // Phones are shifted left into empty slots, in the order house, personal mobile,
                // company, company mobile. For example, only num2 set ends up as the house phone.
                if (personalHousePhone == "" && personalMobilePhone != "")
                {
                    personalHousePhone = personalMobilePhone;
                    personalMobilePhone = "";
                }
                if (personalHousePhone == "" && companyPhone != "")
                {
                    personalHousePhone = companyPhone;
                    companyPhone = "";
                }
                if (personalHousePhone == "" && companyMobilePhone != "")
                {
                    personalHousePhone = companyMobilePhone;
                    companyMobilePhone = "";
                }
                if (personalMobilePhone == "" && companyPhone != "")
                {
                    personalMobilePhone = companyPhone;
                    companyPhone = "";
                }
                if (personalMobilePhone == "" && companyMobilePhone != "")
                {
                    personalMobilePhone = companyMobilePhone;
                    companyMobilePhone = "";
                }

                // deviceName is never filled from the file. An existing employee always keeps the
                // stored device name, and a new one gets an empty string.
                string id = "0";
                string deviceName = string.Empty;
                string directory = string.Empty;
                string nib = "";
                string nib2 = "";
                string nib3 = "";
                string nib4 = "";
                int maritalStatus = -1;

                // Employees are matched on the payroll number. id stays "0" for new employees, and
                // that value selects the insert branch below.
                if (htTable.ContainsKey(numberStr))
                {
                    // Matching compares strings exactly, after the trimming done at read time.
                    // 00001234 in the file does not match 1234 in the database, so that row takes
                    // the insert path with number 1234 and payroll number 00001234.
                    id = htTable[numberStr].ToString();
                }

                string noEmployee = dtResult.Rows[i]["number"].ToString();
                try
                {
                    // Rows with an end date before today deactivate an existing employee and are
                    // skipped. A number of "00000000" or an unparsable end date bypasses this
                    // check.
                    if (noEmployee != "00000000")
                    {
                        // ParseExact needs exactly eight digits. An empty or malformed end date
                        // throws, the empty catch swallows it, and the row goes on to be imported
                        // as if it had no end date.
                        DateTime endDate = DateTime.ParseExact(dtResult.Rows[i]["endDate"].ToString(), "yyyyMMdd",
                                            System.Globalization.CultureInfo.InvariantCulture).Date;
                        if (endDate < DateTime.Now.Date)
                        {
                            if (id != "0")
                            {
                                this._logic.DbMethods.inactiveEmployee(id);
                            }

                            // continue skips the rest of the row, so a deactivated employee is
                            // neither updated nor counted.
                            continue;
                        }
                    }
                }
                catch { }

                try
                {
                    // A begin date of "00000000" means yesterday. An unparsable date keeps today,
                    // set above; an existing employee keeps the stored join date instead (below).
                    if (dtResult.Rows[i]["beginDate"].ToString() == "00000000")
                    {
                        joinDate = DateTime.Now.AddDays(-1).Date;
                    }
                    else
                    {
                        // A valid begin date replaces the default. Its time part is midnight,
                        // because the format has no time.
                        joinDate = DateTime.ParseExact(dtResult.Rows[i]["beginDate"].ToString(), "yyyyMMdd",
                        System.Globalization.CultureInfo.InvariantCulture);
                    }
                    
                }
                catch { }
                
                try
                {
                    // A birth date that does not parse keeps the default set above.
                    dateBirth = DateTime.ParseExact(dtResult.Rows[i]["dateBirth"].ToString(), "yyyyMMdd",
                            System.Globalization.CultureInfo.InvariantCulture);
                }
                catch { }

                // These fields are copied from the file as they stand. Empty strings here are what
                // the existing-employee branch later replaces with stored values.
                identityTicket = dtResult.Rows[i]["identity"].ToString();
                fiscalNumber = dtResult.Rows[i]["nif"].ToString();
                socialSecurity = dtResult.Rows[i]["socialSecurity"].ToString();
                nib = dtResult.Rows[i]["iban"].ToString();
                nib2 = dtResult.Rows[i]["iban2"].ToString();
                nib3 = dtResult.Rows[i]["iban3"].ToString();
                nib4 = dtResult.Rows[i]["iban4"].ToString();
                
                try
                {
                    if (dtResult.Rows[i]["dependence"].ToString() != "")
                    {
                        // Convert.ToInt32 accepts the trimmed two-digit field, so 03 gives 3. A
                        // non-numeric value throws and leaves the default of 0.
                        dependenceNumber = Convert.ToInt32(dtResult.Rows[i]["dependence"]);
                    }
                }
                catch { }
                try
                {
                    if (dtResult.Rows[i]["numberDependences"].ToString() != "")
                    {
                        // vigilantNumber comes from the numberDependences column and is later sent
                        // in the argument commented ndependentes.
                        vigilantNumber = Convert.ToInt32(dtResult.Rows[i]["numberDependences"]);
                    }
                }
                catch { }
                try
                {
                    if (dtResult.Rows[i]["status"].ToString() != "")
                    {
                        maritalStatus = Convert.ToInt32(dtResult.Rows[i]["status"]);
                        // The file's marital status codes 2 and 3 are swapped, and 6 maps to 4.
                        // Other values pass through unchanged.
                        if (maritalStatus == 2)
                        {
                            maritalStatus = 3;
                        }
                        else if (maritalStatus == 3)
                        {
                            maritalStatus = 2;
                        }
                        else if (maritalStatus == 6)
                        {
                            maritalStatus = 4;
                        }
                    }
                }
                catch { }

                // Both flags default to the global parameters. Only the existing-employee branch
                // can replace them with stored values.
                bool ignoreHolidays = this._logic.Parameters.ParametersDto.IgnoreHolidays;
                bool ignoreExtraHours = this._logic.Parameters.ParametersDto.IgnoreExtraHours;
                // The city starts as the default id and is replaced by the first match of
                // getCitiesByName on the file's city. The country is never taken from the file, so
                // it stays the default id unless a stored record replaces it.
                string city = AppIdentifiers.idCity.ToString();
                string country = AppIdentifiers.idCountry.ToString();
                DataTable dtCity = this._logic.DbMethods.getCitiesByName(dtResult.Rows[i]["city"].ToString());
                if (dtCity != null && dtCity.Rows.Count > 0)
                {
                    city = dtCity.Rows[0]["idCity"].ToString();
                }

                // id is non-zero only when the payroll number was found in the lookup built at the
                // start of the method.
                if (id != "0")
                {
                    // The stored record is reloaded for each row. If it is missing or empty, the
                    // row is neither updated nor inserted, and it is not counted.
                    DataTable dtEmp = this._logic.DbMethods.getEmployee(id, true);
                    if (dtEmp != null && dtEmp.Rows.Count > 0)
                    {

                        // For existing employees, blank or default imported fields keep the stored
                        // values. Fields the file does not carry are copied from the stored
                        // record.
                        try
                        {
                            // Address, Mobile, House 
                            if (address == "")
                            {
                                address = dtEmp.Rows[0]["address"].ToString();
                            }
                            if (postalCode == "")
                            {
                                postalCode = dtEmp.Rows[0]["postalCode"].ToString();
                            }

                            // A zero from the file, whether given or not, means the stored count
                            // is kept. The file therefore cannot set an existing employee's count
                            // back to 0.
                            if (dependenceNumber == 0)
                            {
                                dependenceNumber = Convert.ToInt32(dtEmp.Rows[0]["dependenceNumber"]);
                            }
                            if (vigilantNumber == 0)
                            {
                                vigilantNumber = Convert.ToInt32(dtEmp.Rows[0]["vigilantNumber"]);
                            }

                            // JoinDate
                            if (dtResult.Rows[i]["beginDate"].ToString() != "00000000" && !DateTime.TryParseExact(dtResult.Rows[i]["beginDate"].ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _))
                            {
                                // The stored join date is used only when the file's begin date is
                                // neither 00000000 nor a valid yyyyMMdd value. A valid date, or
                                // 00000000, always replaces it.
                                if (dtEmp.Rows[0]["joinDate"].ToString() != "")
                                {
                                    joinDate = Convert.ToDateTime(dtEmp.Rows[0]["joinDate"]);
                                }
                            }
                            // gender and deficiency are never read from the file, so they are
                            // still 0 here, and an existing employee always keeps the stored
                            // values.
                            if (gender == 0)
                            {
                                gender = Convert.ToInt32(dtEmp.Rows[0]["gender"]);
                            }

                            if (deficiency == 0)
                            {
                                deficiency = Convert.ToInt32(dtEmp.Rows[0]["deficiency"]);
                            }

                            if (identityTicket == "-1" || identityTicket == "")
                            {
                                identityTicket = dtEmp.Rows[0]["identityTicket"].ToString();
                            }
                            // identityTicketDate has no file value. Whenever a stored date is
                            // present, it replaces the today default.
                            if (dtEmp.Rows[0]["identityTicketDate"].ToString() != "")
                            {
                                identityTicketDate = Convert.ToDateTime(dtEmp.Rows[0]["identityTicketDate"]);
                            }
                            if (fiscalNumber == "-1" || fiscalNumber == "")
                            {
                                fiscalNumber = dtEmp.Rows[0]["fiscalNumber"].ToString();
                            }
                            if (socialSecurity == "")
                            {
                                socialSecurity = dtEmp.Rows[0]["socialSecurity"].ToString();
                            }
                            if (personalHousePhone == "")
                            {
                                personalHousePhone = dtEmp.Rows[0]["personalHousePhone"].ToString();
                            }
                            if (personalMobilePhone == "")
                            {
                                personalMobilePhone = dtEmp.Rows[0]["personalMobilePhone"].ToString();
                            }
                            if (companyMobilePhone == "")
                            {
                                companyMobilePhone = dtEmp.Rows[0]["companyMobilePhone"].ToString();
                            }
                            if (companyPhone == "")
                            {
                                companyPhone = dtEmp.Rows[0]["companyPhone"].ToString();
                            }

                            if (deviceName == "")
                            {
                                deviceName = dtEmp.Rows[0]["deviceName"].ToString();
                            }

                            if (nib == "")
                            {
                                nib = dtEmp.Rows[0]["nib"].ToString();
                            }
                            if (email == "")
                            {
                                email = dtEmp.Rows[0]["personalEmail"].ToString();
                            }
                            if (nib2 == "")
                            {
                                nib2 = dtEmp.Rows[0]["nib2"].ToString();
                            }
                            if (nib3 == "")
                            {
                                nib3 = dtEmp.Rows[0]["nib3"].ToString();
                            }
                            // maritalStatus is still -1 only when the file's status was empty or
                            // not numeric; then the stored status is kept.
                            if (maritalStatus == -1)
                            {
                                maritalStatus = Convert.ToInt32(dtEmp.Rows[0]["maritalStatus"]);
                            }
                            if (nib4 == "")
                            {
                                nib4 = dtEmp.Rows[0]["nib4"].ToString();
                            }

                            try
                            {
                                // A stored flag that is not a valid boolean makes
                                // Convert.ToBoolean throw. The catch then falls back to the global
                                // parameter instead of failing the row.
                                if (dtEmp.Rows[0]["ignoreHolidays"] != null &&
                                    dtEmp.Rows[0]["ignoreHolidays"].ToString() != "")
                                {
                                    ignoreHolidays = Convert.ToBoolean(dtEmp.Rows[0]["ignoreHolidays"]);
                                }
                            }
                            catch
                            {
                                ignoreHolidays = this._logic.Parameters.ParametersDto.IgnoreHolidays;
                            }
                            try
                            {
                                if (dtEmp.Rows[0]["ignoreExtraHours"] != null &&
                                    dtEmp.Rows[0]["ignoreExtraHours"].ToString() != "")
                                {
                                    ignoreExtraHours = Convert.ToBoolean(dtEmp.Rows[0]["ignoreExtraHours"]);
                                }
                            }
                            catch
                            {
                                ignoreExtraHours = this._logic.Parameters.ParametersDto.IgnoreExtraHours;
                            }


                            // Comparing with the default id shows whether getCitiesByName found
                            // anything; if it did not, the stored city is kept. The country test
                            // always succeeds, because country was never changed above.
                            if (city == AppIdentifiers.idCity.ToString())
                            {
                                city = dtEmp.Rows[0]["city"].ToString();
                            }
                            if (country == AppIdentifiers.idCountry.ToString())
                            {
                                country = dtEmp.Rows[0]["country"].ToString();
                            }
                            if (contactName == "")
                            {
                                contactName = dtEmp.Rows[0]["emergencyName1"].ToString();
                            }

                            // The default matches the fixed early date the insert branch passes
                            // for companyStart. It is replaced only when a stored value exists.
                            DateTime publicFunctionJoinDate = new DateTime(1900, 1, 1);
                            if (dtEmp.Rows[0]["publicFunctionJoinDate"].ToString() != "")
                            {
                                publicFunctionJoinDate = Convert.ToDateTime(dtEmp.Rows[0]["publicFunctionJoinDate"].ToString());
                            }

                            // Updates by passing the stored id. number comes from the stored
                            // record, while rhNumber takes the file's number, and most other
                            // arguments are copied straight from dtEmp. A DBNull in any column
                            // passed through Convert.ToInt32, ToDateTime or ToBoolean throws. The
                            // catch below logs that, and the row is then not counted.
                            this._logic.DbMethods.AddOrUpdateEmployee(
                                    Convert.ToInt32(dtEmp.Rows[0]["number"]),
                                    /* name, */
                                    name,
                                    /* gender, */ gender,
                                    /* deficiency, */ deficiency,
                                    /* dateBirth, */ dateBirth,
                                    /* idDepartment, */ dtEmp.Rows[0]["idDepartment"].ToString(),
                                    /* fiscalNumber, */ fiscalNumber,
                                    /* identityTicket, */ identityTicket,
                                    /* identityTicketDate, */ identityTicketDate,
                                    /* identityTicketCity, */ dtEmp.Rows[0]["identityTicketCity"].ToString(),
                                    /* passportNumber, */ dtEmp.Rows[0]["passportNumber"].ToString(),
                                    /* passportCountry, */ dtEmp.Rows[0]["passportCountry"].ToString(),
                                    /* joinDate, */ joinDate,
                                    /* nationality, */ dtEmp.Rows[0]["nationality"].ToString(),
                                    /* address, */ address,
                                    /* postalCode, */ postalCode,
                                    /* companyMobilePhone, */ companyMobilePhone,
                                    /* city, */ city,
                                    /* country, */ country,
                                    /* personalHousePhone, */ personalHousePhone,
                                    /* personalMobilePhone, */ personalMobilePhone,
                                    /* personalEmail */ email,
                                    /* companyPhone, */ companyPhone,
                                    /* companyEmail, */ email,
                                    /* photoFilename, */ dtEmp.Rows[0]["password"].ToString(),
                                    /* photo, */ dtEmp.Rows[0]["photo"].ToString(),          
                                    /* emergencyName, */ contactName,
                                    /* emergencyPhone, */ dtEmp.Rows[0]["emergencyPhone1"].ToString(),
                                    /* emergencyName2, */ dtEmp.Rows[0]["emergencyName2"].ToString(),
                                    /* emergencyPhone2, */ dtEmp.Rows[0]["emergencyPhone2"].ToString(),
                                    /* bloodType, */ dtEmp.Rows[0]["bloodType"].ToString(),
                                    /* active, */ true,
                                    /* notes, */ dtEmp.Rows[0]["notes"].ToString(),            
                                    /* id, */ id,
                                    /* isAdmin, */ false,
                                    /* profile, */ dtEmp.Rows[0]["idProfile"].ToString(),
                                    /* socialSecurity, */ socialSecurity,
                                    /* academicDegree, */ dtEmp.Rows[0]["idAcademicDegree"].ToString(),
                                    /* workType, */ dtEmp.Rows[0]["workType"].ToString(),
                                    /* deviceName, */ deviceName,
                                    /* devicePrivilege, */ Convert.ToInt32(dtEmp.Rows[0]["devicePrivilege"]),
                                    /* minWeekHours, */ dtEmp.Rows[0]["minWeekHours"].ToString(),
                                    /* rhNumber, */ dtResult.Rows[i]["number"].ToString(),
                                    /* directory, */ dtEmp.Rows[0]["activeDirName"].ToString(),
                                    /* hoursPackage, */ Convert.ToInt32(dtEmp.Rows[0]["hoursPackage"]),
                                    /* maritalStatus, */ maritalStatus,
                                    /* ndependentes, */ vigilantNumber.ToString(),
                                    /* nib, */ nib,
                                    /* typeID1, */ Convert.ToInt32(dtEmp.Rows[0]["typeID1"]),
                                    /* typeID2, */ Convert.ToInt32(dtEmp.Rows[0]["typeID2"]),
                                    /* dependenceNumber, */ dependenceNumber,
                                    /* initials, */ dtEmp.Rows[0]["initials"].ToString(),
                                    /* passportNumber, */ 0,
                                    /* passportCountry, */ "1",
                                    /* identityTicketCity, */ 0,
                                    /* nib2, */ nib2,
                                    /* nib3, */ nib3,
                                    /* nib4, */ nib4,
                                    /* workCity, */ dtEmp.Rows[0]["workCity"].ToString(),
                                    /* ignoreHolidays, */ ignoreHolidays,
                                    /* companyStart */ publicFunctionJoinDate,
                                    /* professionalSituation */ dtEmp.Rows[0]["professionalSituation"].ToString(),
                                    /* numberProfessionalSituation */ dtEmp.Rows[0]["numberProfessionalSituation"].ToString(),
                                    /* ignoreExtraHours */ ignoreExtraHours,
                                    /* disableHolidaysHours */ false,
                                    /* idTypeOrganismPublic */ 0,
                                    /* nationalServices */ 0,
                                    /* minWeekHoursIntermittent */ 0,
                                    /* isIntermittent */ false,
                                    /* isResearcher */ false,
                                    /* prefix */ "",
                                    /* getGettingMoreFoodSubsidy */ true,
                                    /* calcVacationsExcessFromScheduleChange */ true,
                                    /* companyNumber */ dtEmp.Rows[0]["companyNumber"].ToString(),
                                    /* idCostCenter */ dtEmp.Rows[0]["idCostCenter"].ToString(),
                                    /* pharmaceuticalAssociationRegistrationNumber */ dtEmp.Rows[0]["pharmaceuticalAssociationRegistrationNumber"].ToString(),
                                    /* pharmaceuticalAssociationProfessionalCard */ dtEmp.Rows[0]["pharmaceuticalAssociationProfessionalCard"].ToString(),
                                    /* insuranceType */ dtEmp.Rows[0]["insuranceType"].ToString(),
                                    /* insuranceCompany */ dtEmp.Rows[0]["insuranceCompany"].ToString(),
                                    /* insurancePolicy */ dtEmp.Rows[0]["insurancePolicy"].ToString(),
                                    /* insuranceStartDate */ Convert.ToDateTime(dtEmp.Rows[0]["insuranceStartDate"]),
                                    /* insuranceEndDate */ Convert.ToDateTime(dtEmp.Rows[0]["insuranceEndDate"]),
                                    /* exitDate */ Convert.ToDateTime(dtEmp.Rows[0]["exitDate"]),
                                    /* a1 */ Convert.ToDateTime(dtEmp.Rows[0]["a1"]),
                                    /* differentTypeExtraHours */ Convert.ToBoolean(dtEmp.Rows[0]["differentTypeExtraHours"]),
                                    /* dislocated */ Convert.ToBoolean(dtEmp.Rows[0]["dislocated"]),
                                    /* measure */ dtEmp.Rows[0]["measure"].ToString(),
                                    /* measureDescription */ dtEmp.Rows[0]["measureDescription"].ToString(),
                                    /* humanResourcesArea */ dtEmp.Rows[0]["humanResourcesArea"].ToString(),
                                    /* humanResourcesAreaDescription */ dtEmp.Rows[0]["humanResourcesAreaDescription"].ToString(),
                                    /* humanResourcesSubarea */ dtEmp.Rows[0]["humanResourcesSubarea"].ToString(),
                                    /* humanResourcesSubareaDescription */ dtEmp.Rows[0]["humanResourcesSubareaDescription"].ToString(),
                                    /* employeeGroup */ dtEmp.Rows[0]["employeeGroup"].ToString(),
                                    /* employeeGroupDescription */ dtEmp.Rows[0]["employeeGroupDescription"].ToString(),
                                    /* employeeSubgroup */ dtEmp.Rows[0]["employeeSubgroup"].ToString(),
                                    /* employeeSubgroupDescription */ dtEmp.Rows[0]["employeeSubgroupDescription"].ToString(),
                                    /* processingArea */ dtEmp.Rows[0]["processingArea"].ToString(),
                                    /* processingAreaDescription */ dtEmp.Rows[0]["processingAreaDescription"].ToString(),
                                    /* position */ dtEmp.Rows[0]["position"].ToString(),
                                    /* positionDescription */ dtEmp.Rows[0]["positionDescription"].ToString(),
                                    /* profession */ dtEmp.Rows[0]["profession"].ToString(),
                                    /* professionDescription */ dtEmp.Rows[0]["professionDescription"].ToString(),
                                    /* isPensioner */ Convert.ToBoolean(dtEmp.Rows[0]["isPensioner"]),
                                    /* isDeceased */ Convert.ToBoolean(dtEmp.Rows[0]["isDeceased"]),
                                    /* isConvictedOffender */ false,
                                    /* ibanCompensation */ "",
                                    /* convertRemainingVacationDays */ true,
                                    /* validateRemainingVacationDays */ true,
                                    ""
                            );
                            // Only successful updates are counted. A failing update is logged and
                            // the loop goes on.
                            result++;

                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("Employees, import button click ", ex);
                        }

                    }
                }
                else
                {
                    // New employees get default department, profile, city and related values. The
                    // counter rises only when the insert does not return "-1".
                    if (this._logic.DbMethods.AddOrUpdateEmployee(
                            /* number, */ number,
                            /* name, */ name,
                            /* gender, */ gender,
                            /* deficiency, */ deficiency,
                            /* dateBirth, */ dateBirth,
                            /* idDepartment, */ AppIdentifiers.idDepartment.ToString(),
                            /* fiscalNumber, */ fiscalNumber,
                            /* identityTicket, */ identityTicket,
                            /* identityTicketDate, */ identityTicketDate,
                            /* identityTicketCity, */ AppIdentifiers.idCity.ToString(),
                            /* passportNumber, */ "0",
                            /* passportCountry, */ AppIdentifiers.idCountry.ToString(),
                            /* joinDate, */ joinDate,
                            /* nationality, */ AppIdentifiers.idNationality.ToString(),
                            /* address, */ address,
                            /* postalCode, */ postalCode,
                            /* companyMobilePhone, */ companyMobilePhone,
                            /* city, */ city,
                            /* country, */ country,
                            /* personalHousePhone, */ personalHousePhone,
                            /* personalMobilePhone, */ personalMobilePhone,
                            /* personalEmail */ email,
                            /* companyPhone, */ companyPhone,
                            /* companyEmail, */ email,
                            /* photoFilename, */ "0",
                            /* photo, */ photo,
                            /* emergencyName, */ contactName,
                            /* emergencyPhone, */ "",
                            /* emergencyName2, */ "",
                            /* emergencyPhone2, */ "",
                            /* bloodType, */ "",
                            /* active, */ true,
                            /* notes, */ "",
                            /* id, */ id,
                            /* isAdmin, */ false,
                            /* profile, */ AppIdentifiers.idProfile.ToString(),
                            /* socialSecurity, */ socialSecurity,
                            /* academicDegree, */ AppIdentifiers.idAcademicDegree.ToString(),
                            /* workType, */ "Full-Time",
                            /* deviceName, */ deviceName,
                            /* devicePrivilege, */ 1,
                            /* minWeekHours, */ "",
                            /* rhNumber, */ numberStr,
                            /* directory, */ directory,
                            /* hoursPackage, */ Convert.ToInt32(this._logic.Parameters.ParametersDto.UseHourPackage),
                            /* maritalStatus, */ maritalStatus,
                            /* ndependentes, */ vigilantNumber.ToString(),
                            /* nib, */ nib,
                            /* typeID1, */ 0,
                            /* typeID2, */ 0,
                            /* dependenceNumber, */ dependenceNumber,
                            /* initials, */ "",
                            /* passportNumber, */ 0,
                            /* passportCountry, */ "1",
                            /* identityTicketCity, */ 0,
                            /* nib2, */ nib2,
                            /* nib3, */ nib3,
                            /* nib4, */ nib4,
                            /* workCity, */ AppIdentifiers.idCity.ToString(),
                            /* ignoreHolidays, */ ignoreHolidays,
                            /* companyStart */ new DateTime(1900, 1, 1),
                            /* professionalSituation */ "",
                            /* numberProfessionalSituation */ "",
                            /* ignoreExtraHours */ ignoreExtraHours,
                            /* disableHolidaysHours */ false,
                            /* idTypeOrganismPublic */ 0,
                            /* nationalServices */ 0,
                            /* minWeekHoursIntermittent */ 0,
                            /* isIntermittent */ false,
                            /* isResearcher */ false,
                            /* prefix */ "",        
                            /* getGettingMoreFoodSubsidy */ true,
                            /* calcVacationsExcessFromScheduleChange */ true,
                            /* companyNumber */ "",
                            /* idCostCenter */ AppIdentifiers.idCostCenter.ToString(),
                            /* pharmaceuticalAssociationRegistrationNumber */ "",
                            /* pharmaceuticalAssociationProfessionalCard */ "",
                            /* insuranceType */ "", 
                            /* insuranceCompany */ "", 
                            /* insurancePolicy */ "", 
                            /* insuranceStartDate */ new DateTime(1900, 1, 1),  
                            /* insuranceEndDate */ new DateTime(1900, 1, 1),
                            /* exitDate */ new DateTime(2100, 12, 31),
                            /* a1 */ new DateTime(2100, 12, 31),
                            /* differentTypeExtraHours */ false,
                            /* dislocated */ false,
                            /* measure */ "", 
                            /* measureDescription */ "", 
                            /* humanResourcesArea */ "", 
                            /* humanResourcesAreaDescription */ "", 
                            /* humanResourcesSubarea */ "", 
                            /* humanResourcesSubareaDescription */ "", 
                            /* employeeGroup */ "", 
                            /* employeeGroupDescription */ "", 
                            /* employeeSubgroup */ "", 
                            /* employeeSubgroupDescription */ "", 
                            /* processingArea */ "", 
                            /* processingAreaDescription */ "", 
                            /* position */ "", 
                            /* positionDescription */ "", 
                            /* profession */ "", 
                            /* professionDescription */ "",
                            /* isPensioner */ false,
                            /* isDeceased */ false,
                            /* isConvictedOffender */ false,
                            /* ibanCompensation */ "",
                            /* convertRemainingVacationDays */ true,
                            /* validateRemainingVacationDays */ true,
                            ""
                    ) != "-1") result++;
                }

            }
            // result counts only updates and inserts that succeeded. Deactivations, skipped rows
            // and failures are not included.
            return result;
        }

        /// <summary>
        /// Reads pairs of payroll number and department code from a fixed-width ISO-8859-1 file,
        /// one trimmed row per non-empty line. A line shorter than 16 characters throws and stops
        /// the read.
        /// </summary>
        public DataTable importFileEmployeesDepartment(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("number", typeof(string));
            dtResult.Columns.Add("code", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Lines need at least 16 characters: an 8-character number then an
                        // 8-character department code.
                        string number = linha.Substring(0, 8);
                        string code = linha.Substring(8, 8);

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["number"] = number.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Import employees department
        /// </summary>
        /// <param name="dtResult"></param>
        /// <returns>int - Number of employees changed</returns>
        public int importDataTableEmployeesDepartment(DataTable dtResult)
        {

            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {

                // Both values are trimmed strings from the file. The employee is found by payroll
                // number and the department by code, each with its own database query per row.
                string number = dtResult.Rows[i]["number"].ToString();
                string code = dtResult.Rows[i]["code"].ToString();

                // Rows whose employee or department code is not found are skipped and not counted.
                DataTable dt = this._logic.DbMethods.GetEmployeeFromRHNumber(number);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string id = dt.Rows[0]["idEmployees"].ToString();
                    DataTable dtDep = this._logic.DbMethods.getDepartmentByCode(code);
                    if(dtDep != null && dtDep.Rows.Count > 0)
                    {
                        string idDep = dtDep.Rows[0]["idDepartment"].ToString();
                        // When a query returns several rows, only the first employee and the first
                        // department are used. Every pair that resolves counts once.
                        this._logic.DbMethods.ChangeEmployeeDepartment(id, idDep);
                        result++;
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Reads scale assignments from a fixed-width ISO-8859-1 file: payroll number, begin and
        /// end dates, and a profile code, each 8 characters, trimmed into string columns.
        /// </summary>
        public DataTable importFileEmployeesScales(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("number", typeof(string));
            dtResult.Columns.Add("beginDate", typeof(string));
            dtResult.Columns.Add("endDate", typeof(string));
            dtResult.Columns.Add("code", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Lines need at least 32 characters. Dates are yyyyMMdd and parsed
                        // positionally below.
                        string number = linha.Substring(0, 8);
                        string beginDate = linha.Substring(8, 8);
                        string endDate = linha.Substring(16, 8);
                        string code = linha.Substring(24, 8);

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["number"] = number.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["beginDate"] = beginDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["endDate"] = endDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Import employees scales from file
        /// </summary>
        /// <param name="dtResult"></param>
        /// <returns>int - Number of employees changed</returns>
        public int importDataTableEmployeesScales(DataTable dtResult)
        {

            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {

                string number = dtResult.Rows[i]["number"].ToString();
                string beginDateStr = dtResult.Rows[i]["beginDate"].ToString();
                string endDateStr = dtResult.Rows[i]["endDate"].ToString();
                string code = dtResult.Rows[i]["code"].ToString();

                // The dates are cut by position as yyyy, MM and dd. A field shorter than 8
                // characters makes Substring throw, and 00000000 gives month 0, which the DateTime
                // constructor rejects. Either exception leaves the method and stops the import at
                // that row, with the earlier rows already applied.
                DateTime beginDate = new DateTime(Convert.ToInt32(beginDateStr.Substring(0, 4)),
                                    Convert.ToInt32(beginDateStr.Substring(4, 2)),
                                    Convert.ToInt32(beginDateStr.Substring(6, 2)),0,0,0);

                DateTime endDate = new DateTime(Convert.ToInt32(endDateStr.Substring(0, 4)),
                                    Convert.ToInt32(endDateStr.Substring(4, 2)),
                                    Convert.ToInt32(endDateStr.Substring(6, 2)), 0, 0, 0);

                DataTable dt = this._logic.DbMethods.GetEmployeeFromRHNumber(number);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string id = dt.Rows[0]["idEmployees"].ToString();
                    // Profiles are looked up by code with a database query, not in the cached
                    // profile list.
                    DataTable dtProfile = this._logic.DbMethods.GetProfilebyCode(code);
                    if(dtProfile != null && dtProfile.Rows.Count > 0)
                    {
                        string idProfile = dtProfile.Rows[0]["idProfile"].ToString();

                        // A profile period is added only if the employee has no profile at either
                        // the begin or the end date. Overlaps in the middle are not checked.
                        DataTable dtProf = this._logic.DbMethods.getEmployeeProfileByDate(id, beginDate);
                        if (dtProf == null || dtProf.Rows.Count == 0)
                        {
                            dtProf = this._logic.DbMethods.getEmployeeProfileByDate(id, endDate);
                        }
                        if (dtProf == null || dtProf.Rows.Count == 0)
                        {
                            // The new period runs from beginDate to endDate, both at midnight.
                            // Each period added counts once.
                            this._logic.DbMethods.addEmployeeProfile(id, idProfile, beginDate, endDate);
                            result++;
                        }
                    }
                    

                }
            }

            return result;
        }

        /// <summary>
        /// Reads department definitions from a fixed-width ISO-8859-1 file: an 8-character code, an
        /// 8-character parent code and a 20-character name, trimmed into string columns.
        /// </summary>
        public DataTable importFileDepartments(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("father", typeof(string));
            dtResult.Columns.Add("name", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Lines need at least 36 characters. A parent code of "00000000" means the
                        // department hangs from the default root.
                        string code = linha.Substring(0, 8);
                        string father = linha.Substring(8, 8);
                        string name = linha.Substring(16, 20);

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["father"] = father.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = name.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Creates or renames departments from importFileDepartments rows and keeps the database
        /// and the two cached department lists in step. Rows are handled in file order, and that
        /// order decides how parents are linked.
        /// </summary>
        public int importDataTableDepartments(DataTable dtResult)
        {
            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {

                string code = dtResult.Rows[i]["code"].ToString();
                string father = dtResult.Rows[i]["father"].ToString();
                string name = dtResult.Rows[i]["name"].ToString();

                // The parent is looked up in the cached list, so a parent must appear earlier in
                // the file, or already exist, to be linked.
                string idFather = AppIdentifiers.idDepartment.ToString();
                // A child listed before its parent in the same file is linked to the default root,
                // because the parent is not yet in the cache when the child is read. Example:
                // child then parent leaves the child under the root; parent then child links them.
                if (father != "00000000")
                {
                    DepartmentDto d = this._logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == father);
                    if (d != null)
                    {
                        idFather = d.IdDepartment.ToString();
                    }
                }

                // Existing departments only have their name refreshed, in the database and in the
                // employee-details list. The count includes rows left unchanged.
                DepartmentDto dep = this._logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == code);
                if (dep == null)
                {
                    // IdFather must parse as a GUID. idFather is either the default department id
                    // or a cached department's id.
                    dep = new DepartmentDto()
                    {
                        IdFather = Guid.Parse(idFather),
                        Name = name,
                        Code = code
                    };
                    // The DTO joins both cached lists only when the database insert reports
                    // success. A failed insert leaves the caches unchanged, and a later row naming
                    // this code as its parent falls back to the root.
                    if (this._logic.Database.AddDepartmentDto(dep))
                    {
                        this._logic.EmployeeDetails.DepartmentList.Add(dep);
                        this._logic.AuxiliarTables.Departments.Add(dep);
                    }
                }
                else if (dep.Name != name)
                {
                    // The cached DTO is renamed in place before the update call. The
                    // EmployeeDetails copy is then refreshed through UpdateFrom, so both lists
                    // show the new name.
                    dep.Name = name;
                    this._logic.Database.UpdateDepartmentDto(dep);
                    DepartmentDto depEmp = this._logic.EmployeeDetails.DepartmentList.FirstOrDefault(d => d.IdDepartment == dep.IdDepartment);
                    if (depEmp != null)
                    {
                        depEmp.UpdateFrom(dep);
                    }

                }

                result++;
            }

            return result;
        }

        /// <summary>
        /// Reads fixed-width schedule definitions in ISO-8859-1 into trimmed string columns: code,
        /// name, validity dates, working hours, entry and exit times, and one break with its code,
        /// times and duration.
        /// </summary>
        public DataTable importFileSchedules(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("name", typeof(string));
            dtResult.Columns.Add("beginDate", typeof(string));
            dtResult.Columns.Add("endDate", typeof(string));
            dtResult.Columns.Add("workHours", typeof(string));
            dtResult.Columns.Add("entryHour", typeof(string));
            dtResult.Columns.Add("exitHour", typeof(string));
            dtResult.Columns.Add("breakCode", typeof(string));
            dtResult.Columns.Add("breakEntry", typeof(string));
            dtResult.Columns.Add("breakExit", typeof(string));
            dtResult.Columns.Add("breakDuration", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Lines need at least 83 characters.
                        string code = linha.Substring(0, 4);
                        string name = linha.Substring(4, 15);
                        string beginDate = linha.Substring(19, 8);
                        string endDate = linha.Substring(27, 8);
                        string workHours = linha.Substring(35, 10);
                        string entryHour = linha.Substring(45, 6);
                        string exitHour = linha.Substring(51, 6);
                        string breakCode = linha.Substring(57, 4);
                        string breakEntry = linha.Substring(61, 6);
                        string breakExit = linha.Substring(67, 6);
                        string breakDuration = linha.Substring(73, 10);

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = name.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["beginDate"] = beginDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["endDate"] = endDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["workHours"] = workHours.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["entryHour"] = entryHour.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["exitHour"] = exitHour.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["breakCode"] = breakCode.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["breakEntry"] = breakEntry.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["breakExit"] = breakExit.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["breakDuration"] = breakDuration.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Creates or updates one schedule per row, matched by code through the database, and gives
        /// each schedule exactly one lunch break built from the row. Returns the number of inserts
        /// or updates that reported success. Parsing errors are not caught, so a bad row stops the
        /// import with earlier rows already saved.
        /// </summary>
        public int importDataTableSchedules(DataTable dtResult)
        {
            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {

                string code = dtResult.Rows[i]["code"].ToString();
                string name = dtResult.Rows[i]["name"].ToString();
                string workHours = dtResult.Rows[i]["workHours"].ToString();
                string entryHour = dtResult.Rows[i]["entryHour"].ToString();
                string exitHour = dtResult.Rows[i]["exitHour"].ToString();
                string breakEntry = dtResult.Rows[i]["breakEntry"].ToString();
                string breakExit = dtResult.Rows[i]["breakExit"].ToString();
                string breakDuration = dtResult.Rows[i]["breakDuration"].ToString();

                // A blank name falls back to the code, so every schedule gets a non-empty name.
                if (name == "")
                {
                    name = code;
                }

                string id = "0";
                DataTable dt = this._logic.DbMethods.GetScheduleByCode(code);
                if (dt != null && dt.Rows.Count > 0)
                {
                    id = dt.Rows[0]["idSchedules"].ToString();
                }

                // workHours is hours and hundredths of an hour separated by '.'. For example,
                // "8.50" gives 50*60/100 = 30 minutes, so 08:30. A value with no '.' throws, and
                // the exception is not caught here.
                string hour = workHours.Split('.')[0];
                string minute = workHours.Split('.')[1];
                // The fraction is read as written and scaled by 60/100 with integer division: 8.33
                // gives 1980/100 = 19 minutes, so 08:19. The fraction must have two digits, since
                // 8.5 gives only 3 minutes.
                DateTime workingTime = new DateTime(2001, 1, 1, Convert.ToInt32(hour), Convert.ToInt32(minute) * 60 / 100, 0);

                // Times in the file are HHmmss. "240000" cannot be a DateTime, so an hour of 24
                // becomes 23:59:59.
                int h = Convert.ToInt32(entryHour.Substring(0, 2));
                int m = Convert.ToInt32(entryHour.Substring(2, 2));
                int s = Convert.ToInt32(entryHour.Substring(4, 2));
                if (h == 24)
                {
                    h = 23;
                    m = 59;
                    s = 59;
                }
                DateTime entry = new DateTime(2001, 1, 1, h, m, s);

                h = Convert.ToInt32(exitHour.Substring(0, 2));
                m = Convert.ToInt32(exitHour.Substring(2, 2));
                s = Convert.ToInt32(exitHour.Substring(4, 2));
                if (h == 24) {
                    h = 23;
                    m = 59;
                    s = 59;
                }
                DateTime exit = new DateTime(2001, 1, 1, h, m, s);
                // These fixed tolerances are written to every imported schedule, both new and
                // updated. They are anchored on 2001-01-01 because only the time part is used.
                DateTime previousDay = new DateTime(2001, 1, 1, 4, 0, 0);
                DateTime limbo = new DateTime(2001, 1, 1, 1, 0, 0);
                DateTime limboExtra = new DateTime(2001, 1, 1, 0, 5, 0);
                DateTime maxExtraHours = new DateTime(2001, 1, 1, 1, 0, 0);
                DateTime maxBeforeEntry = new DateTime(2001, 1, 1, 0, 0, 0);

                // The break duration uses the same hours-and-hundredths rule as workHours, so 1.00
                // gives 01:00 and 0.50 gives 00:30.
                hour = breakDuration.Split('.')[0];
                minute = breakDuration.Split('.')[1];
                DateTime breakTime = new DateTime(2001, 1, 1, Convert.ToInt32(hour), Convert.ToInt32(minute) * 60 / 100, 0);
                
                h = Convert.ToInt32(breakEntry.Substring(0, 2));
                m = Convert.ToInt32(breakEntry.Substring(2, 2));
                s = Convert.ToInt32(breakEntry.Substring(4, 2));
                if (h == 24) {
                    h = 23;
                    m = 59;
                    s = 59;
                }
                DateTime breakEnt = new DateTime(2001, 1, 1, h, m, s);

                h = Convert.ToInt32(breakExit.Substring(0, 2));
                m = Convert.ToInt32(breakExit.Substring(2, 2));
                s = Convert.ToInt32(breakExit.Substring(4, 2));
                if (h == 24) {
                    h = 23;
                    m = 59;
                    s = 59;
                }
                DateTime breakExt = new DateTime(2001, 1, 1, h, m, s);

                // Validar se existe horario, caso contrario criar
                string idSchedule;
                // The schedule code identifies the record. An unknown code inserts a new schedule,
                // and a known code updates it in place.
                if (id == "0")
                {   
                    // addSchedules returns the new id as a string, or -1 on failure. The update
                    // call below passes the same tolerances, flags and colours, so a change here
                    // has to be made there too.
                    idSchedule = this._logic.DbMethods.addSchedules(name, 
                     /* workingTime */ workingTime,
                     /* entry */ entry,
                     /* exit */ exit,
                     previousDay,
                     limboExtra,
                     limboExtra,
                     limbo,
                     /* deductJustified */ false,
                     /* absenceScreenColor */ "White",
                     /* maxBeforeEntry */ 0,
                     /* maxAfterExit */ 0,
                     /* absencesDayType */ "",
                     /* screenColor */ "Black",
                     /* activateCountingWorkDay */ false,
                     /* abscenceAutoForWorkingDay */ false,
                     /* maxCountingWorkDay */ maxBeforeEntry,
                     /* maxExtraHoursPerDay */ maxExtraHours,
                     /* lifeScreen */ false,
                     /* scheduleCode */ code,
                     /* mealAllowanceLimit */ maxExtraHours,
                     /* separateBySections */ false,
                     /* beginValidate */ DateTime.Now.Date,
                     /* endValidate */ DateTime.Now.Date,
                     /* useDefaultSchedule */ false,
                     /* beginHourWork */ DateTime.Now.Date,
                     /* endHourWork */ DateTime.Now.Date,
                     /* beginHourBreak */ DateTime.Now.Date,
                     /* useBreaksSchedule */ true,
                     /* useInBetween */ true,
                     /* useFlexibleWorkSchedule */ false,
                     /* onDuty */ false,
                     /* shiftChangeTime */ DateTime.Now.Date,
                     /* notPaidLackTime */ false, 
                     /* shiftChangeTimeTolerance */ DateTime.Now.Date, 
                     DateTime.Now.Date,
                     false
                      );

                    if (idSchedule != "-1")
                    {
                        // The break is added only after a successful insert, with the lunch break
                        // type. The four MinValue arguments and the two flags are passed as they
                        // stand.
                        this._logic.DbMethods.addSchedulesBreaks(idSchedule, AppIdentifiers.idBreakTypeLunch.ToString(), breakTime, breakEnt, breakExt, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, true, false);
                        result++;
                    }
                }
                else
                {
                    // UpdateSchedules returns -1 on failure. In that case the old breaks are left
                    // in place and the row is not counted.
                    if (this._logic.DbMethods.UpdateSchedules(id, name,
                     /* workingTime */ workingTime,
                     /* entry */ entry,
                     /* exit */ exit,
                     previousDay,
                     limboExtra,
                     limboExtra,
                     limbo,
                     /* deductJustified */ false,
                     /* absenceScreenColor */ "White",
                     /* maxBeforeEntry */ 0,
                     /* maxAfterExit */ 0,
                     /* absencesDayType */ "",
                     /* screenColor */ "Black",
                     /* activateCountingWorkDay */ false,
                     /* abscenceAutoForWorkingDay */ false,
                     /* maxCountingWorkDay */ maxBeforeEntry,
                     /* maxExtraHoursPerDay */ maxExtraHours,
                     /* lifeScreen */ false,
                     /* scheduleCode */ code, 
                     /* mealAllowanceLimit */  maxExtraHours,
                     /* separateBySections */ false,
                     /* beginValidate */ DateTime.Now.Date,
                     /* endValidate */ DateTime.Now.Date,
                     /* useDefaultSchedule */ false,
                     /* beginHourWork */ DateTime.Now.Date,
                     /* endHourWork */ DateTime.Now.Date,
                     /* beginHourBreak */ DateTime.Now.Date,
                     /* useBreaksSchedule */ true,
                     /* useInBetween */ true,
                     /* useFlexibleWorkSchedule */ false,
                     /* onDuty */ false,
                     /* shiftChangeTime */ DateTime.Now.Date,
                     /* notPaidLackTime */ false, 
                     /* shiftChangeTimeTolerance */ DateTime.Now.Date, 
                     DateTime.Now.Date,
                     false
                      ) != -1)
                    {
                        // On update, every existing break link and break record is deleted first.
                        // Then the single lunch break from the file is added, so a schedule always
                        // ends with exactly one break.
                        DataTable dtBreaks = this._logic.DbMethods.getSchedulesBreaks(id);
                        if (dtBreaks != null && dtBreaks.Rows.Count > 0)
                        {
                            // All break links of the schedule are deleted in one call. Each break
                            // record is then deleted by id, using the list read before the links
                            // were removed.
                            this._logic.DbMethods.DelSchedulesBreaks(id);
                            for (int j = 0; j < dtBreaks.Rows.Count; j++)
                            {
                                string idBreak = dtBreaks.Rows[j]["idBreaks"].ToString();
                                this._logic.DbMethods.DelBreak(idBreak);
                            }
                        }
                        this._logic.DbMethods.addSchedulesBreaks(id, AppIdentifiers.idBreakTypeLunch.ToString(), breakTime, breakEnt, breakExt, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, true, false);
                        result++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads scale definitions from a fixed-width ISO-8859-1 file: an 8-character code, a
        /// 3-character sequence, seven weekday schedule codes and a 20-character name, trimmed into
        /// string columns.
        /// </summary>
        public DataTable importFileScales(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("seq", typeof(string));
            dtResult.Columns.Add("seg", typeof(string));
            dtResult.Columns.Add("ter", typeof(string));
            dtResult.Columns.Add("qua", typeof(string));
            dtResult.Columns.Add("qui", typeof(string));
            dtResult.Columns.Add("sex", typeof(string));
            dtResult.Columns.Add("sab", typeof(string));
            dtResult.Columns.Add("dom", typeof(string));
            dtResult.Columns.Add("name", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Lines need at least 59 characters. Weekday columns run Monday to Sunday,
                        // each holding a 4-character schedule code.
                        string code = linha.Substring(0, 8);
                        string seq = linha.Substring(8, 3);

                        string seg = linha.Substring(11, 4);
                        string ter = linha.Substring(15, 4);
                        string qua = linha.Substring(19, 4);
                        string qui = linha.Substring(23, 4);
                        string sex = linha.Substring(27, 4);
                        string sab = linha.Substring(31, 4);
                        string dom = linha.Substring(35, 4);
                        string name = linha.Substring(39, 20);

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["seq"] = seq.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["seg"] = seg.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["ter"] = ter.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["qua"] = qua.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["qui"] = qui.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["sex"] = sex.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["sab"] = sab.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["dom"] = dom.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = name.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// For each scale row, creates or renames the profile with that code and writes its weekday
        /// pattern into month schedules for every month from the current year onward. The result is
        /// counted per month written, not per row.
        /// </summary>
        public int importDataTableScales(DataTable dtResult)
        {
            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {

                string code = dtResult.Rows[i]["code"].ToString();
                string seg = dtResult.Rows[i]["seg"].ToString();
                string ter = dtResult.Rows[i]["ter"].ToString();
                string qua = dtResult.Rows[i]["qua"].ToString();
                string qui = dtResult.Rows[i]["qui"].ToString();
                string sex = dtResult.Rows[i]["sex"].ToString();
                string sab = dtResult.Rows[i]["sab"].ToString();
                string dom = dtResult.Rows[i]["dom"].ToString();
                string name = dtResult.Rows[i]["name"].ToString();
                if (name == "")
                {
                    name = code;
                }

                // Profiles are matched by code. A new code creates a profile, and an existing one
                // is renamed to the file's name.
                ProfileDto profile = this._logic.AuxiliarTables.Profiles.FirstOrDefault(x => x.Code == code);
                if (profile == null)
                {
                    // AddProfileDto receives the name, two empty strings and the code. Its result
                    // is checked for null below before any month is written.
                    profile = this._logic.Core.AddProfileDto(name, "", "", code);
                }
                else
                {
                    // An existing profile is renamed in the cache and then saved. The matching
                    // EmployeeDetails profile, found by code, is renamed too, so both lists agree.
                    profile.Name = name;
                    this._logic.Database.UpdateProfileDto(profile);
                    ProfileDto profEmp = this._logic.EmployeeDetails.ProfileList.FirstOrDefault(x => x.Code == code);
                    if(profEmp != null)
                    {
                        profEmp.Name = name;
                    }
                }

                if (profile != null)
                {
                    // Each scale is written for the current year and the next ten, which is 11
                    // years times 12 months.
                    int year = DateTime.Now.Year;
                    int maxYear = year + 10;
                    while (year <= maxYear)
                    {
                        // Each weekday starts at the default schedule id. The lookups below run
                        // again for every year, so the same seven codes are queried once per year
                        // for each row.
                        string idSegSchedule = AppIdentifiers.idSchedules.ToString();
                        string idTerSchedule = AppIdentifiers.idSchedules.ToString();
                        string idQuaSchedule = AppIdentifiers.idSchedules.ToString();
                        string idQuiSchedule = AppIdentifiers.idSchedules.ToString();
                        string idSexSchedule = AppIdentifiers.idSchedules.ToString();
                        string idSabSchedule = AppIdentifiers.idSchedules.ToString();
                        string idDomSchedule = AppIdentifiers.idSchedules.ToString();

                        DataTable dtSchedule = this._logic.DbMethods.GetScheduleByCode(seg);
                        // Uses the non-short-circuit '&'. A code with no match keeps the default
                        // schedule for that weekday.
                        if (dtSchedule != null & dtSchedule.Rows.Count > 0) 
                        { 
                            idSegSchedule = dtSchedule.Rows[0]["idSchedules"].ToString(); 
                        }
                        dtSchedule = this._logic.DbMethods.GetScheduleByCode(ter);
                        if (dtSchedule != null & dtSchedule.Rows.Count > 0) 
                        { 
                            idTerSchedule = dtSchedule.Rows[0]["idSchedules"].ToString(); 
                        }
                        dtSchedule = this._logic.DbMethods.GetScheduleByCode(qua);
                        if (dtSchedule != null & dtSchedule.Rows.Count > 0) 
                        { 
                            idQuaSchedule = dtSchedule.Rows[0]["idSchedules"].ToString(); 
                        }
                        dtSchedule = this._logic.DbMethods.GetScheduleByCode(qui);
                        if (dtSchedule != null & dtSchedule.Rows.Count > 0) 
                        { 
                            idQuiSchedule = dtSchedule.Rows[0]["idSchedules"].ToString(); 
                        }
                        dtSchedule = this._logic.DbMethods.GetScheduleByCode(sex);
                        if (dtSchedule != null & dtSchedule.Rows.Count > 0) 
                        { 
                            idSexSchedule = dtSchedule.Rows[0]["idSchedules"].ToString(); 
                        }
                        dtSchedule = this._logic.DbMethods.GetScheduleByCode(sab);
                        if (dtSchedule != null & dtSchedule.Rows.Count > 0) 
                        { 
                            idSabSchedule = dtSchedule.Rows[0]["idSchedules"].ToString(); 
                        }
                        dtSchedule = this._logic.DbMethods.GetScheduleByCode(dom);
                        if (dtSchedule != null & dtSchedule.Rows.Count > 0) 
                        { 
                            idDomSchedule = dtSchedule.Rows[0]["idSchedules"].ToString(); 
                        }
                        
                        for (int month = 1; month < 13; month++)
                        {
                            string idProfMonthSchedule = "0";
                            // idProfMonthSchedule stays 0 when the profile has no month schedule
                            // for that month and year, which selects the insert branch further
                            // down.
                            DataTable dtProfMonthSchedule = this._logic.DbMethods.getProfileMonthSchedules(profile.IdProfile.ToString(), month, year);
                            if (dtProfMonthSchedule != null && dtProfMonthSchedule.Rows.Count > 0)
                            {
                                idProfMonthSchedule = dtProfMonthSchedule.Rows[0]["idMonthSchedules"].ToString();
                            }

                            string[] idSchedules = new string[31];
                            // Always fills 31 slots. Days that do not exist in the month, such as
                            // 30 February, make the DateTime constructor throw, and those slots
                            // get the default schedule.
                            for (int day = 1; day < 32; day++)
                            {
                                try
                                {
                                    // Example: if the 1st of the month is a Wednesday, days 1, 8,
                                    // 15, 22 and 29 get the qua schedule, and the other weekdays
                                    // follow in the same way.
                                    DateTime dt = new DateTime(year, month, day);
                                    switch (dt.DayOfWeek) { 
                                        case DayOfWeek.Monday:
                                            idSchedules[day - 1] = idSegSchedule;
                                            break;
                                        case DayOfWeek.Tuesday:
                                            idSchedules[day - 1] = idTerSchedule;
                                            break;
                                        case DayOfWeek.Wednesday:
                                            idSchedules[day - 1] = idQuaSchedule;
                                            break;
                                        case DayOfWeek.Thursday:
                                            idSchedules[day - 1] = idQuiSchedule;
                                            break;
                                        case DayOfWeek.Friday:
                                            idSchedules[day - 1] = idSexSchedule;
                                            break;
                                        case DayOfWeek.Saturday:
                                            idSchedules[day - 1] = idSabSchedule;
                                            break;
                                        case DayOfWeek.Sunday:
                                            idSchedules[day - 1] = idDomSchedule;
                                            break;
                                        default:
                                            AppLog.Log.Error("import scales unable to identify day of week!");
                                            break;
                                    }
                                    
                                }
                                catch {
                                    idSchedules[day - 1] = AppIdentifiers.idSchedules.ToString();
                                }
                            }
                            
                            if (idProfMonthSchedule != "0")
                            {
                                DataTable dtMonthSchedule = this._logic.DbMethods.getProfileMonthSchedulesID(idProfMonthSchedule);
                                // A month with more than one stored row is deleted and rebuilt. A
                                // month with exactly one row is updated in place.
                                if(dtMonthSchedule != null && dtMonthSchedule.Rows.Count > 1)
                                {
                                    this._logic.DbMethods.deleteProfileMonthScheduleID(idProfMonthSchedule);
                                    idProfMonthSchedule = "0";
                                }
                            }

                            if (idProfMonthSchedule == "0")
                            {
                                // addMonthSchedules takes the 31 day ids in order and returns the
                                // new id, or -1 on failure.
                                string idMonthSchedule = this._logic.DbMethods.addMonthSchedules(idSchedules[0], idSchedules[1], idSchedules[2], idSchedules[3],
                                                    idSchedules[4], idSchedules[5], idSchedules[6], idSchedules[7], idSchedules[8], idSchedules[9],
                                                    idSchedules[10], idSchedules[11], idSchedules[12], idSchedules[13], idSchedules[14], idSchedules[15],
                                                    idSchedules[16], idSchedules[17], idSchedules[18], idSchedules[19], idSchedules[20], idSchedules[21],
                                                    idSchedules[22], idSchedules[23], idSchedules[24], idSchedules[25], idSchedules[26], idSchedules[27],
                                                    idSchedules[28], idSchedules[29], idSchedules[30]);
                                // The profile link is added only when both ids are valid, and only
                                // then is the month counted.
                                if(profile.IdProfile.ToString() != "-1" && idMonthSchedule != "-1")
                                {
                                    this._logic.DbMethods.addProfileMonthSchedule(year, month, profile.IdProfile.ToString(), idMonthSchedule);
                                    result++;
                                }
                            }
                            else
                            {
                                // The single stored month is updated in place with the new 31 day
                                // ids. Each updated month counts once.
                                this._logic.DbMethods.updateMonthSchedules(idProfMonthSchedule, idSchedules[0], idSchedules[1], idSchedules[2], idSchedules[3],
                                                    idSchedules[4], idSchedules[5], idSchedules[6], idSchedules[7], idSchedules[8], idSchedules[9],
                                                    idSchedules[10], idSchedules[11], idSchedules[12], idSchedules[13], idSchedules[14], idSchedules[15],
                                                    idSchedules[16], idSchedules[17], idSchedules[18], idSchedules[19], idSchedules[20], idSchedules[21],
                                                    idSchedules[22], idSchedules[23], idSchedules[24], idSchedules[25], idSchedules[26], idSchedules[27],
                                                    idSchedules[28], idSchedules[29], idSchedules[30]);
                                result++;
                            }
                        }
                        year++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads organizational records from a fixed-width ISO-8859-1 file into 37 trimmed string
        /// columns, covering company, areas, groups, departments, function, category, cost center,
        /// contract, three supervisors, dates, login and email.
        /// </summary>
        public DataTable importFileOrganizationalData(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("number", typeof(string));
            dtResult.Columns.Add("name", typeof(string));
            dtResult.Columns.Add("beginDate", typeof(string));
            dtResult.Columns.Add("endDate", typeof(string));
            dtResult.Columns.Add("company", typeof(string));
            dtResult.Columns.Add("companyName", typeof(string));
            dtResult.Columns.Add("companyNif", typeof(string));
            dtResult.Columns.Add("area", typeof(string));
            dtResult.Columns.Add("subArea", typeof(string));
            dtResult.Columns.Add("group", typeof(string));
            dtResult.Columns.Add("subgroup", typeof(string));
            dtResult.Columns.Add("departmentId", typeof(string));
            dtResult.Columns.Add("departmentName", typeof(string));
            dtResult.Columns.Add("areaDepartmentId", typeof(string));
            dtResult.Columns.Add("areaDepartmentName", typeof(string));
            dtResult.Columns.Add("groupFuncId", typeof(string));
            dtResult.Columns.Add("groupFuncName", typeof(string));
            dtResult.Columns.Add("funcId", typeof(string));
            dtResult.Columns.Add("funcName", typeof(string));
            dtResult.Columns.Add("categoryId", typeof(string));
            dtResult.Columns.Add("category", typeof(string));
            dtResult.Columns.Add("costCenter", typeof(string));
            dtResult.Columns.Add("costCenterName", typeof(string));
            dtResult.Columns.Add("contractId", typeof(string));
            dtResult.Columns.Add("contract", typeof(string));
            dtResult.Columns.Add("numSup1", typeof(string));
            dtResult.Columns.Add("nameSup1", typeof(string));
            dtResult.Columns.Add("numSup2", typeof(string));
            dtResult.Columns.Add("nameSup2", typeof(string));
            dtResult.Columns.Add("numSup3", typeof(string));
            dtResult.Columns.Add("nameSup3", typeof(string));
            dtResult.Columns.Add("ssc", typeof(string));
            dtResult.Columns.Add("S", typeof(string));
            dtResult.Columns.Add("entryDate", typeof(string));
            dtResult.Columns.Add("exitDate", typeof(string));
            dtResult.Columns.Add("login", typeof(string));
            dtResult.Columns.Add("email", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Lines need at least 1152 characters.
                        string number = linha.Substring(0, 8);
                        string name = linha.Substring(8, 80);
                        string beginDate = linha.Substring(88, 8);
                        string endDate = linha.Substring(96, 8);
                        string company = linha.Substring(104, 4);
                        string companyName = linha.Substring(108, 25);
                        string companyNif = linha.Substring(133, 20);
                        string area = linha.Substring(153, 4);
                        string subArea = linha.Substring(157, 4);
                        string group = linha.Substring(161, 1);
                        string subgroup = linha.Substring(162, 2);
                        string departmentId = linha.Substring(164, 10);
                        string departmentName = linha.Substring(174, 40);
                        string areaDepartmentId = linha.Substring(214, 8);
                        string areaDepartmentName = linha.Substring(222, 40);
                        string groupFuncId = linha.Substring(262, 5);
                        string groupFuncName = linha.Substring(267, 65);
                        string funcId = linha.Substring(332, 8);
                        string funcName = linha.Substring(340, 40);
                        string categoryId = linha.Substring(380, 6);
                        string category = linha.Substring(386, 64);
                        string costCenter = linha.Substring(450, 10);
                        string costCenterName = linha.Substring(460, 30);
                        string contractId = linha.Substring(490, 2);
                        string contract = linha.Substring(492, 20);
                        string numSup1 = linha.Substring(512, 8);
                        string nameSup1 = linha.Substring(520, 80);
                        string numSup2 = linha.Substring(600, 8);
                        string nameSup2 = linha.Substring(608, 80);
                        string numSup3 = linha.Substring(688, 8);
                        string nameSup3 = linha.Substring(696, 80);
                        string ssc = linha.Substring(776, 3);
                        string S = linha.Substring(779, 1);
                        string entryDate = linha.Substring(780, 8);
                        string exitDate = linha.Substring(788, 8);
                        string login = linha.Substring(796, 100);
                        string email = linha.Substring(896, 256);

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["number"] = number.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = name.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["beginDate"] = beginDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["endDate"] = endDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["company"] = company.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["companyName"] = companyName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["companyNif"] = companyNif.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["area"] = area.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["subArea"] = subArea.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["group"] = group.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["subgroup"] = subgroup.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["departmentId"] = departmentId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["departmentName"] = departmentName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["areaDepartmentId"] = areaDepartmentId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["areaDepartmentName"] = areaDepartmentName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["groupFuncId"] = groupFuncId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["groupFuncName"] = groupFuncName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["funcId"] = funcId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["funcName"] = funcName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["categoryId"] = categoryId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["category"] = category.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["costCenter"] = costCenter.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["costCenterName"] = costCenterName.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["contractId"] = contractId.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["contract"] = contract.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numSup1"] = numSup1.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["nameSup1"] = nameSup1.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numSup2"] = numSup2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["nameSup2"] = nameSup2.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["numSup3"] = numSup3.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["nameSup3"] = nameSup3.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["ssc"] = ssc.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["S"] = S.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["entryDate"] = entryDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["exitDate"] = exitDate.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["login"] = login.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["email"] = email.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Applies organizational rows. Each employee is moved to the most specific department
        /// found, given a career function, and gets a new set of up to three superiors.
        /// </summary>
        public int importDataTableOrganizationalData(DataTable dtResult)
        {
            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                string numberEmp = dtResult.Rows[i]["number"].ToString();
                // Apostrophes are removed from every field used below except numberEmp, which is
                // used trimmed as read.
                string beginDate = dtResult.Rows[i]["beginDate"].ToString().Replace("'", "");
                string endDate = dtResult.Rows[i]["endDate"].ToString().Replace("'", "");
                string company = dtResult.Rows[i]["company"].ToString().Replace("'", "");
                string companyName = dtResult.Rows[i]["companyName"].ToString().Replace("'", "");
                string dep = dtResult.Rows[i]["departmentId"].ToString().Replace("'", "");
                string areaDep = dtResult.Rows[i]["areaDepartmentId"].ToString().Replace("'", "");
                string category = dtResult.Rows[i]["category"].ToString().Replace("'", "");
                string numSup1 = dtResult.Rows[i]["numSup1"].ToString().Replace("'", "");
                string numSup2 = dtResult.Rows[i]["numSup2"].ToString().Replace("'", "");
                string numSup3 = dtResult.Rows[i]["numSup3"].ToString().Replace("'", "");

                // A dated record is applied only when it is the last row for that employee. Either
                // the next row has a different number, or the table ends. The file must list each
                // employee's rows together, or a stale record can be applied.
                bool foundOtherDate = false;
                // 99991231 marks an open-ended record, which is always applied.
                if (endDate != "99991231")
                {
                    if (dtResult.Rows.Count > i + 1)
                    {
                        // Example: two rows for employee 5, each with a closed end date, followed
                        // by a row for employee 6. Only the second row for employee 5 is applied.
                        if (dtResult.Rows[i + 1]["number"].ToString() != numberEmp)
                        {
                            foundOtherDate = true;
                        }
                    }
                    else
                    {
                        foundOtherDate = true;
                    }
                }

                if (endDate == "99991231" || foundOtherDate == true)
                {
                    
                    DataTable dt = this._logic.DbMethods.GetEmployeeFromRHNumber(numberEmp);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string id = dt.Rows[0]["idEmployees"].ToString();

                        // Department
                        string idDepartment = AppIdentifiers.idDepartment.ToString();
                        // The company code is looked up as a department code first, then by the
                        // company name. If neither is found, the default department is used.
                        DataTable dtDep = this._logic.DbMethods.getDepartmentByCode(company);
                        if (dtDep != null && dtDep.Rows.Count > 0)
                        {
                            idDepartment = dtDep.Rows[0]["idDepartment"].ToString();
                        }
                        else
                        {
                            dtDep = this._logic.DbMethods.GetDepartmentDataTableByName(companyName);
                            if (dtDep != null && dtDep.Rows.Count > 0)
                            {
                                idDepartment = dtDep.Rows[0]["idDepartment"].ToString();
                            }
                        }

                        string idDepartmentEmp;
                        // An empty employee department code, or one that is not found, falls back
                        // to the company-level department found above.
                        if (dep != "")
                        {
                            DataTable dtDepEmp = this._logic.DbMethods.getDepartmentByCode(dep);
                            if (dtDepEmp != null && dtDepEmp.Rows.Count > 0)
                            {
                                idDepartmentEmp = dtDepEmp.Rows[0]["idDepartment"].ToString();
                            }
                            else
                            {
                                idDepartmentEmp = idDepartment;
                            }
                        }
                        else
                        {
                            idDepartmentEmp = idDepartment;
                        }
                        string idDepartmentAreaEmp;
                        // A non-zero area department code takes precedence over the employee
                        // department. The employee department in turn takes precedence over the
                        // company department.
                        if (areaDep != "00000000")
                        {
                            DataTable dtAreaDepEmp = this._logic.DbMethods.getDepartmentByCode(areaDep);
                            if (dtAreaDepEmp != null && dtAreaDepEmp.Rows.Count > 0)
                            {
                                idDepartmentAreaEmp = dtAreaDepEmp.Rows[0]["idDepartment"].ToString();
                            }
                            else
                            {
                                idDepartmentAreaEmp = idDepartmentEmp;
                            }
                        }
                        else
                        {
                            idDepartmentAreaEmp = idDepartmentEmp;
                        }

                        // The employee is moved to the most specific department that was resolved.
                        this._logic.DbMethods.ChangeEmployeeDepartment(id, idDepartmentAreaEmp);

                        // Career
                        string idEmployeeCareer;
                        // An unknown category name creates a new career function, so every
                        // distinct spelling becomes its own entry.
                        DataTable dtCareer = this._logic.DbMethods.getCareerFunctionsByName(category);
                        // Career functions are looked up by the category text. addCareerFunctions
                        // returns the new id, and an empty string or -1 skips the assignment
                        // below.
                        if(dtCareer != null && dtCareer.Rows.Count > 0)
                        {
                            idEmployeeCareer = dtCareer.Rows[0]["idCareerFunction"].ToString();
                        }
                        else
                        {
                            idEmployeeCareer = this._logic.DbMethods.addCareerFunctions(category);
                        }

                        // Defaults used when the dates do not parse: the begin is now and the end
                        // is ten years from now. The open-ended marker instead gives a fixed
                        // far-future end.
                        DateTime beginDateC = DateTime.Now;
                        DateTime endDateC = DateTime.Now.AddYears(10);
                        try
                        {
                            beginDateC = DateTime.ParseExact(beginDate, "yyyyMMdd",
                            System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch { }
                        try
                        {
                            if(endDate == "99991231")
                            {
                                endDateC = new DateTime(2100, 12, 31);
                            }
                            else
                            {
                                endDateC = DateTime.ParseExact(endDate, "yyyyMMdd",
                            System.Globalization.CultureInfo.InvariantCulture);
                            }
                            
                        }
                        catch { }

                        // A career assignment is added only if the employee does not already hold
                        // that function. The dates are not compared.
                        if (idEmployeeCareer != "" && idEmployeeCareer != "-1")
                        {
                            bool create = true;
                            // Every stored career row of the employee is compared by function id.
                            // A match anywhere stops the new one from being added, whatever its
                            // dates.
                            DataTable dtEmpCareer = this._logic.DbMethods.GetEmployeeCareerFunction(id);
                            if (dtEmpCareer != null)
                            {

                                foreach (DataRow row in dtEmpCareer.Rows)
                                {
                                    if (row["idCareerFunction"].ToString() == idEmployeeCareer)
                                    {
                                        create = false;
                                        break;
                                    }
                                }
                            }
                            if (create)
                            {
                                // The end is stretched to the last second of its day. For example,
                                // 2024-03-31 becomes 2024-03-31 23:59:59.
                                this._logic.DbMethods.addEmployeeCareerFunction(id, idEmployeeCareer, beginDateC.Date, endDateC.Date.AddDays(1).AddSeconds(-1));
                            }
                        }

                        // Supervisor
                        this._logic.DbMethods.DeleteEmployeeSuperior(id);
                        // All existing superiors were removed just above, before any new one is
                        // found. An employee whose supervisor numbers are all blank, zero or
                        // unknown therefore ends up with none. Levels 1 to 3 follow the three file
                        // columns, and the last argument is passed as it stands.
                        if (numSup1 != "" && numSup1 != "00000000")
                        {
                            DataTable dtSup1 = this._logic.DbMethods.GetEmployeeFromRHNumber(numSup1);
                            if (dtSup1 != null && dtSup1.Rows.Count > 0)
                            {
                                string idSup = dtSup1.Rows[0]["idEmployees"].ToString();
                                this._logic.DbMethods.addEmployeeSuperior(id, idSup, 1, "0,1,2");
                            }
                        }
                                              
                        if (numSup2 != "" && numSup2 != "00000000")
                        {
                            DataTable dtSup2 = this._logic.DbMethods.GetEmployeeFromRHNumber(numSup2);
                            if (dtSup2 != null && dtSup2.Rows.Count > 0)
                            {
                                string idSup = dtSup2.Rows[0]["idEmployees"].ToString();
                                this._logic.DbMethods.addEmployeeSuperior(id, idSup, 2, "0,1,2");
                            }
                        }

                        if (numSup3 != "" && numSup3 != "00000000")
                        {
                            DataTable dtSup3 = this._logic.DbMethods.GetEmployeeFromRHNumber(numSup3);
                            if (dtSup3 != null && dtSup3.Rows.Count > 0)
                            {
                                string idSup = dtSup3.Rows[0]["idEmployees"].ToString();
                                this._logic.DbMethods.addEmployeeSuperior(id, idSup, 3, "0,1,2");
                            }
                        }
                    }
                }

                // The count includes skipped rows and rows whose employee was not found.
                result++;
            }

            return result;
        }

        /// <summary>
        /// Reads organizational structure records from a fixed-width ISO-8859-1 file: sequence,
        /// object type, code, counts, the down, next, up and previous links, an abbreviation and a
        /// text, all trimmed.
        /// </summary>
        public DataTable importFileOrganizationalStructure(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("seq", typeof(string));
            dtResult.Columns.Add("ot", typeof(string));
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("objCount", typeof(string));
            dtResult.Columns.Add("down", typeof(string));
            dtResult.Columns.Add("next", typeof(string));
            dtResult.Columns.Add("up", typeof(string));
            dtResult.Columns.Add("prev", typeof(string));
            dtResult.Columns.Add("abrev", typeof(string));
            dtResult.Columns.Add("text", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Lines need at least 153 characters.
                        string seq = linha.Substring(0, 4);
                        string ot = linha.Substring(4, 2);
                        string code = linha.Substring(6, 45);
                        string objCount = linha.Substring(51, 10);
                        string down = linha.Substring(61, 10);
                        string next = linha.Substring(71, 10);
                        string up = linha.Substring(81, 10);
                        string prev = linha.Substring(91, 10);
                        string abrev = linha.Substring(101, 12);
                        string text = linha.Substring(113, 40);

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["seq"] = seq.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["ot"] = ot.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["code"] = code.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["objCount"] = objCount.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["down"] = down.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["next"] = next.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["up"] = up.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["prev"] = prev.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["abrev"] = abrev.Trim();
                        dtResult.Rows[dtResult.Rows.Count - 1]["text"] = text.Trim();
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Adds departments for object-type O rows of the structure file, linking each to its
        /// parent through the up link. Returns the number of rows read, including rows that were
        /// ignored.
        /// </summary>
        public int importDataTableOrganizationalStructure(DataTable dtResult)
        {
            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                string code = dtResult.Rows[i]["code"].ToString();
                string ot = dtResult.Rows[i]["ot"].ToString();
                string up = dtResult.Rows[i]["up"].ToString();
                string name = dtResult.Rows[i]["text"].ToString();

                // Only rows of object type "O" with a parent become departments. Existing codes
                // are left untouched.
                if (up != "0" && ot == "O")
                {
                    DepartmentDto dep = this._logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == code);
                    if (dep == null)
                    {
                        string idFather = AppIdentifiers.idDepartment.ToString();
                        // The parent is found through the row whose seq equals this row's up. That
                        // parent must already be in the cached list.
                        DataRow[] rows = dtResult.Select(string.Format("seq = '{0}' ", up));
                        // Select builds its filter from up inside quotes. seq and up are both
                        // trimmed strings, so 0012 and 12 do not match. Only the first matching
                        // row is used.
                        if (rows.Length != 0)
                        {
                            DepartmentDto d = this._logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == rows[0]["code"].ToString());
                            if (d != null)
                            {
                                idFather = d.IdDepartment.ToString();
                            }
                        }

                        dep = new DepartmentDto()
                        {
                            Name = name,
                            Code = code,
                            IdFather = Guid.Parse(idFather),
                        };
                        // As in importDataTableDepartments, the new department joins both cached
                        // lists only after the database insert succeeds, so a later child in the
                        // file can find it as a parent.
                        if (this._logic.Database.AddDepartmentDto(dep))
                        {
                            this._logic.EmployeeDetails.DepartmentList.Add(dep);
                            this._logic.AuxiliarTables.Departments.Add(dep);
                        }
                    }
                }

                result++;
            }

            return result;
        }

        /// <summary>
        /// Reads a '|'-separated employee file in ISO-8859-1 into 25 trimmed string columns named
        /// after the file's fields, one row per non-empty line. Fields past the 25th are ignored,
        /// and no value is checked here.
        /// </summary>
        public DataTable importFileEmployeesAO(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("Codigo", typeof(string));
            dtResult.Columns.Add("Nome", typeof(string));
            dtResult.Columns.Add("NmAbr", typeof(string));
            dtResult.Columns.Add("Cartao", typeof(string));
            dtResult.Columns.Add("Cargo", typeof(string));
            dtResult.Columns.Add("DsCargo", typeof(string));
            dtResult.Columns.Add("Area", typeof(string));
            dtResult.Columns.Add("DsArea", typeof(string));
            dtResult.Columns.Add("SubArea", typeof(string));
            dtResult.Columns.Add("DsSubArea", typeof(string));
            dtResult.Columns.Add("Grupo", typeof(string));
            dtResult.Columns.Add("DsGrupo", typeof(string));
            dtResult.Columns.Add("Subgrupo", typeof(string));
            dtResult.Columns.Add("DsSubgrupo", typeof(string));
            dtResult.Columns.Add("CCst", typeof(string));
            dtResult.Columns.Add("DsCCst", typeof(string));
            dtResult.Columns.Add("UnidOrg", typeof(string));
            dtResult.Columns.Add("DsUnidOrg", typeof(string));
            dtResult.Columns.Add("Sexo", typeof(string));
            dtResult.Columns.Add("Dependentes", typeof(string));
            dtResult.Columns.Add("DiasFerias", typeof(string));
            dtResult.Columns.Add("Email", typeof(string));
            dtResult.Columns.Add("DtIniAct", typeof(string));
            dtResult.Columns.Add("DtFimAct", typeof(string));
            dtResult.Columns.Add("DtNasc", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // '|'-separated. Missing trailing fields become empty strings instead of
                        // failing.
                        string[] ln = linha.Split('|');
                        string codigo = ln.Length > 0 ? ln[0].Trim():"";
                        string Nome = ln.Length > 1 ? ln[1].Trim() : "";
                        string NmAbr = ln.Length > 2 ? ln[2].Trim() : "";
                        string Cartao = ln.Length > 3 ? ln[3].Trim() : "";
                        string Cargo = ln.Length > 4 ? ln[4].Trim() : "";
                        string DsCargo = ln.Length > 5 ? ln[5].Trim() : "";
                        string Area = ln.Length > 6 ? ln[6].Trim() : "";
                        string DsArea = ln.Length >7 ? ln[7].Trim() : "";
                        string SubArea = ln.Length > 8 ? ln[8].Trim() : "";
                        string DsSubArea = ln.Length > 9 ? ln[9].Trim() : "";
                        string Grupo = ln.Length > 10 ? ln[10].Trim() : "";
                        string DsGrupo = ln.Length > 11 ? ln[11].Trim() : "";
                        string Subgrupo = ln.Length > 12 ? ln[12].Trim() : "";
                        string DsSubgrupo = ln.Length > 13 ? ln[13].Trim() : "";
                        string CCst = ln.Length > 14 ? ln[14].Trim() : "";
                        string DsCCst = ln.Length > 15 ? ln[15].Trim() : "";
                        string UnidOrg = ln.Length > 16 ? ln[16].Trim() : "";
                        string DsUnidOrg = ln.Length > 17 ? ln[17].Trim() : "";
                        string Sexo = ln.Length > 18 ? ln[18].Trim() : "";
                        string Dependentes = ln.Length > 19 ? ln[19].Trim() : "";
                        string DiasFerias = ln.Length > 20 ? ln[20].Trim() : ""; 
                        string Email = ln.Length > 21 ? ln[21].Trim() : "";
                        string DtIniAct = ln.Length > 22 ? ln[22].Trim() : "";
                        string DtFimAct = ln.Length > 23 ? ln[23].Trim() : "";
                        string DtNasc = ln.Length > 24 ? ln[24].Trim() : "";

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["Codigo"] = codigo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Nome"] = Nome;
                        dtResult.Rows[dtResult.Rows.Count - 1]["NmAbr"] = NmAbr;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Cartao"] = Cartao;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Cargo"] = Cargo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsCargo"] = DsCargo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Area"] = Area;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsArea"] = DsArea;
                        dtResult.Rows[dtResult.Rows.Count - 1]["SubArea"] = SubArea;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsSubArea"] = DsSubArea;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Grupo"] = Grupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsGrupo"] = DsGrupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Subgrupo"] = Subgrupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsSubgrupo"] = DsSubgrupo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["CCst"] = CCst;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsCCst"] = DsCCst;
                        dtResult.Rows[dtResult.Rows.Count - 1]["UnidOrg"] = UnidOrg;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsUnidOrg"] = DsUnidOrg;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Sexo"] = Sexo;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Dependentes"] = Dependentes;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DiasFerias"] = DiasFerias;
                        dtResult.Rows[dtResult.Rows.Count - 1]["Email"] = Email;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DtIniAct"] = DtIniAct;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DtFimAct"] = DtFimAct;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DtNasc"] = DtNasc;
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Creates or updates employees from importFileEmployeesAO rows through the DTO layer,
        /// keeps the cached employee lists in step, and sets RFID cards and the current year's
        /// vacation allowance. Rows are handled in file order, one employee per row.
        /// </summary>
        public int importDataTableEmployeesAO(DataTable dtResult)
        {

            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                // Codigo must be numeric, or Convert throws and stops the import.
                int number = Convert.ToInt32(dtResult.Rows[i]["Codigo"]);
                string name = dtResult.Rows[i]["Nome"].ToString().Replace("'", "");

                // Account 
                string rfid = dtResult.Rows[i]["Cartao"].ToString().Replace("'", "");

                // Department
                string codeDep = dtResult.Rows[i]["CCst"].ToString().Replace("'", "");

                // Gender
                string genderStr = dtResult.Rows[i]["Sexo"].ToString().Replace("'", "");

                string dependenceNumberStr = dtResult.Rows[i]["Dependentes"].ToString().Replace("'", "");
                string maxVacationDaysStr = dtResult.Rows[i]["DiasFerias"].ToString().Replace("'", "");

                string email = dtResult.Rows[i]["Email"].ToString().Replace("'", "");

                string beginDateStr = dtResult.Rows[i]["DtIniAct"].ToString().Replace("'", "");
                string endDateStr = dtResult.Rows[i]["DtFimAct"].ToString().Replace("'", "");

                string birthDateStr = dtResult.Rows[i]["DtNasc"].ToString().Replace("'", "");

                string idDepartment = AppIdentifiers.idDepartment.ToString();
                // The department comes from the CCst column, matched against cached department
                // codes. An empty or unknown code leaves the default department.
                if(codeDep != "") {
                    DepartmentDto dep = this._logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == codeDep);

                    if (dep != null)
                    {
                        idDepartment = dep.IdDepartment.ToString();
                    }
                }

                // Only "F" maps to 1. Any other value is 0.
                int gender = genderStr == "F" ? 1 : 0;

                int dependenceNumber = 0;
                // A non-numeric dependants count leaves 0. A non-numeric DiasFerias leaves -1,
                // which later means the vacation summary is not touched.
                if (int.TryParse(dependenceNumberStr, out int numberDependences))
                {
                    dependenceNumber = numberDependences;
                }

                int daysMaxVacation = -1;
                if (int.TryParse(maxVacationDaysStr, out int days))
                {
                    daysMaxVacation = days;
                }

                DateTime beginDate = DateTime.Now;
                DateTime endDate = new DateTime(2100, 12, 31);
                DateTime birthDate = new DateTime(2000, 1, 1);

                // DateTime.TryParse uses the current culture, so the same text can give different
                // dates under different culture settings. A failed parse keeps the defaults above.
                if (DateTime.TryParse(beginDateStr, out DateTime parsedDate))
                {
                    beginDate = parsedDate;
                }
                if (DateTime.TryParse(endDateStr, out DateTime parsedEndDate))
                {
                    endDate = parsedEndDate;
                }
                if (DateTime.TryParse(birthDateStr, out DateTime parsedBirthDate))
                {
                    birthDate = parsedBirthDate;
                }

                // Matched on payroll number. Matched employees are updated and added to no list.
                // New ones are inserted and added to both cached lists.
                EmployeeDto employee = this._logic.AuxiliarTables.Employees.FirstOrDefault(x => x.RhEmployeeNumber == number.ToString());

                // Matching converts Codigo to an int first, so leading zeros are dropped: 00123
                // matches a stored payroll number of 123, but not one of 00123.
                if (employee != null)
                {
                    // The fields are set on the cached DTO and then saved. The aggregate copy in
                    // EmployeeDetails is refreshed from it afterwards.
                    employee.Name = name;
                    employee.Gender = gender;
                    employee.DateBirthDecrypt = birthDate;
                    employee.IdDepartment = Guid.Parse(idDepartment);
                    employee.JoinDateDecrypt = beginDate;
                    employee.CompanyEmailDecrypt = email;
                    employee.ExitDateDecrypt = endDate;
                    employee.DependenceNumberDecrypt = dependenceNumber;

                    this._logic.Database.UpdateEmployeeDto(employee);

                    EmployeeAggregateDto e = this._logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.Employee.IdEmployees == employee.IdEmployees);
                    if(e != null)
                    {
                        e.Employee.UpdateFrom(employee);
                    }

                    if (rfid != "")
                    {
                        try
                        {
                            // Only the first card returned is updated with the new number; if the
                            // employee has none, a card is added. Errors from either call are
                            // logged and do not stop the row.
                            DataTable dtRfid = this._logic.DbMethods.GetEmployeeRfidCards(employee.IdEmployees.ToString(), false);
                            if (dtRfid != null && dtRfid.Rows.Count > 0)
                            {
                                if (this._logic.DbMethods.UpdateRfidCard(dtRfid.Rows[0]["idRfidCards"].ToString(), rfid, true, "0") == -1)
                                {
                                    AppLog.Log.Error("Error updating card to employee");
                                }
                            }
                            else if (this._logic.DbMethods.addRfidCards(employee.IdEmployees.ToString(), rfid, true, "") == -1)
                            {
                                AppLog.Log.Error("Error adding card to employee");
                            }
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("Error processing card number", ex);
                        }
                    }

                    // The vacation summary for the current year is created if missing, then
                    // overwritten with the file's day allowance. Used and carried-over days are
                    // kept.
                    if (daysMaxVacation >= 0)
                    {
                        DataTable dtVacRes = this._logic.DbMethods.GetEmployeeYearVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);
                        if (dtVacRes == null || dtVacRes.Rows.Count == 0)
                        {
                            this._logic.Core.CalcVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);
                            dtVacRes = this._logic.DbMethods.GetEmployeeYearVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);
                        }
                        if (dtVacRes != null && dtVacRes.Rows.Count > 0)
                        {
                            // UpdateVacationsResume writes the file's days and copies used, older,
                            // code and notes from the row just read.
                            this._logic.DbMethods.UpdateVacationsResume(dtVacRes.Rows[0]["idVacationsResume"].ToString(), employee.IdEmployees.ToString(), DateTime.Now.Year, daysMaxVacation, SharedUtils.GetDouble(dtVacRes.Rows[0]["used"]), SharedUtils.GetDouble(dtVacRes.Rows[0]["older"]), dtVacRes.Rows[0]["code"].ToString(), dtVacRes.Rows[0]["notes"].ToString());
                        }
                    }

                    result++;
                }
                else
                {
                    employee = new EmployeeDto()
                    {
                        Number = number,
                        RhEmployeeNumber = number.ToString(),
                        Name = name,
                        Gender = gender,
                        DateBirthDecrypt = birthDate,
                        IdDepartment = Guid.Parse(idDepartment),
                        JoinDateDecrypt = beginDate,
                        CompanyEmailDecrypt = email,
                        ExitDateDecrypt = endDate,
                        DependenceNumberDecrypt = dependenceNumber
                    };

                    // Insert path: the number doubles as the payroll number. Nothing else happens
                    // unless AddEmployeeDto reports success. After that the employee joins both
                    // caches, gets a card if one was given, and gets a vacation summary for the
                    // current year.
                    if (this._logic.Database.AddEmployeeDto(employee))
                    {
                        this._logic.EmployeeDetails.EmployeeList.Add(new EmployeeAggregateDto() 
                        {
                            Employee = employee,
                            Department = this._logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == Guid.Parse(idDepartment))
                        });

                        this._logic.AuxiliarTables.Employees.Add(employee);

                        if (rfid != "")
                        {
                            try
                            {
                                if (this._logic.DbMethods.addRfidCards(employee.IdEmployees.ToString(), rfid, true, "") == -1)
                                {
                                    AppLog.Log.Error("Error adding card to employee");
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error("Error processing card number", ex);
                            }
                        }

                        // The summary is calculated for every new employee. The file's day count
                        // then replaces it only when DiasFerias parsed.
                        this._logic.Core.CalcVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);
                        if (daysMaxVacation >= 0)
                        {
                            DataTable dtVacRes = this._logic.DbMethods.GetEmployeeYearVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);
                            if (dtVacRes != null && dtVacRes.Rows.Count > 0)
                            {
                                this._logic.DbMethods.UpdateVacationsResume(dtVacRes.Rows[0]["idVacationsResume"].ToString(), employee.IdEmployees.ToString(), DateTime.Now.Year, daysMaxVacation, SharedUtils.GetDouble(dtVacRes.Rows[0]["used"]), SharedUtils.GetDouble(dtVacRes.Rows[0]["older"]), dtVacRes.Rows[0]["code"].ToString(), dtVacRes.Rows[0]["notes"].ToString());
                            }
                        }

                        // A newly added employee adds 2 to the returned count. An updated one adds
                        // 1.
                        result++;
                        result++;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Reads a '|'-separated hierarchy file in ISO-8859-1 into five trimmed string columns.
        /// Missing trailing fields become empty strings.
        /// </summary>
        public DataTable importFileHierarchiesAO(string path)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("CdHrq", typeof(string));
            dtResult.Columns.Add("DsHrq", typeof(string));
            dtResult.Columns.Add("CdRsp1", typeof(string));
            dtResult.Columns.Add("CdRsp2", typeof(string));
            dtResult.Columns.Add("CdHrqPai", typeof(string));

            //Limpa o DataTable para receber os dados do arquivo
            if (dtResult != null)
            {
                dtResult.Rows.Clear();
            }
            //Abrir um txt de texto simples, unicode ou ascii
            //ReadLine() le cada linha do arquivo e adiciona ao DataTable
            using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = reader.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // '|'-separated: department code, description, first and second
                        // responsible, parent.
                        string[] ln = linha.Split('|');
                        string CdHrq = ln.Length > 0 ? ln[0].Trim(): "";
                        string DsHrq = ln.Length > 1 ? ln[1].Trim(): "";
                        string CdRsp1 = ln.Length > 2 ? ln[2].Trim(): "";
                        string CdRsp2 = ln.Length > 3 ? ln[3].Trim(): "";
                        string CdHrqPai = ln.Length > 4 ? ln[4].Trim(): "";

                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["CdHrq"] = CdHrq;
                        dtResult.Rows[dtResult.Rows.Count - 1]["DsHrq"] = DsHrq;
                        dtResult.Rows[dtResult.Rows.Count - 1]["CdRsp1"] = CdRsp1;
                        dtResult.Rows[dtResult.Rows.Count - 1]["CdRsp2"] = CdRsp2;
                        dtResult.Rows[dtResult.Rows.Count - 1]["CdHrqPai"] = CdHrqPai;
                
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// For each hierarchy row, replaces the superiors of every employee in the department with
        /// that code by the two responsible people, found by payroll number. The result counts
        /// departments that had employees.
        /// </summary>
        public int importDataTableHierarchiesAO(DataTable dtResult)
        {

            int result = 0;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                string codeDep = dtResult.Rows[i]["CdHrq"].ToString().Replace("'", "");
                string codeSup1 = dtResult.Rows[i]["CdRsp1"].ToString().Replace("'", "");
                string codeSup2 = dtResult.Rows[i]["CdRsp2"].ToString().Replace("'", "");

                DataTable dtDep = this._logic.DbMethods.getDepartmentByCode(codeDep);
                if (dtDep != null && dtDep.Rows.Count > 0)
                {
                    DataTable dtEmpByDep = this._logic.DbMethods.GetEmployeesByDep(dtDep.Rows[0]["idDepartment"].ToString());
                    if (dtEmpByDep != null && dtEmpByDep.Rows.Count > 0)
                    {
                        // Counted once per department that has employees. Every employee in it has
                        // their superiors replaced by the two responsible people.
                        result++;
                        foreach (DataRow row in dtEmpByDep.Rows)
                        {
                            string idEmp = row["idEmployees"].ToString();

                            // Each employee's superiors are deleted before the new ones are looked
                            // up, so an unknown responsible person leaves that level empty. Both
                            // responsible people are looked up again for every employee.
                            this._logic.DbMethods.DeleteEmployeeSuperior(idEmp);
                            if (codeSup1 != "")
                            {
                                DataTable dtSup1 = this._logic.DbMethods.GetEmployeeFromRHNumber(codeSup1);
                                if (dtSup1 != null && dtSup1.Rows.Count > 0)
                                {
                                    string idSup = dtSup1.Rows[0]["idEmployees"].ToString();
                                    this._logic.DbMethods.addEmployeeSuperior(idEmp, idSup, 1, "0,1,2");
                                }
                            }

                            if (codeSup2 != "")
                            {
                                DataTable dtSup1 = this._logic.DbMethods.GetEmployeeFromRHNumber(codeSup2);
                                if (dtSup1 != null && dtSup1.Rows.Count > 0)
                                {
                                    string idSup = dtSup1.Rows[0]["idEmployees"].ToString();
                                    this._logic.DbMethods.addEmployeeSuperior(idEmp, idSup, 2, "0,1,2");
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one employee's absences and vacations in the range for generateFileAbsencesAO,
        /// with dates as ddMMyyyy, times as HHmm and the quantity as hours with two decimals.
        /// Ungrouped absences come first in list order, then one row per grouped reason, then one
        /// vacation row.
        /// </summary>
        public DataTable getAbsencesAO(string idEmployee, DateTime startDate, DateTime endDate)
        {
            DataTable dtData = new DataTable();
            dtData.Columns.Add("number", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("code", typeof(string));
            dtData.Columns.Add("startDate", typeof(string));
            dtData.Columns.Add("endDate", typeof(string));
            dtData.Columns.Add("quantity", typeof(string));
            dtData.Columns.Add("startTime", typeof(string));
            dtData.Columns.Add("endTime", typeof(string));

            Guid id = Guid.Parse(idEmployee);
            List<Guid> ids = new List<Guid>() { id };
            EmployeeDto e = this._logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (e == null)
            {
                return dtData;
            }
            List<AbsenceWithReasonDto> lsAbsences = this._logic.Database.GetAbsencesWithReasonListDto(ids, startDate, endDate, null, 0, 1);

            if (lsAbsences != null)
            {
                Dictionary<Guid, Tuple<string, string, string, DateTime, DateTime, TimeSpan>> grouped = new Dictionary<Guid, Tuple<string, string, string, DateTime, DateTime, TimeSpan>>();
                foreach (AbsenceWithReasonDto absences in lsAbsences)
                {
                    DateTime start = absences.StartDate;
                    DateTime end = absences.EndDate;
                    // The absence's hours and minutes give the quantity: 7h30 gives 7.50. The
                    // decimal separator follows the current culture, and generateFileAbsencesAO
                    // removes it.
                    TimeSpan ts = new TimeSpan(absences.Hours, absences.Minutes, 0);
                    
                    string number = e.RhEmployeeNumber.Trim();
                    if (number == string.Empty)
                    {
                        number = e.Number.ToString();
                    }

                    // Absences whose reason groups on export are merged into one row per reason.
                    // That row keeps the first start and the latest end and sums the hours.
                    if (absences.Reason.GroupOnExport)
                    {
                        // Check if entry by code exists
                        if (grouped.ContainsKey(absences.Reason.IdReasons))
                        {
                            // Example: two grouped absences of the same reason, 4h and then 3h30,
                            // become one row with the first start, the second end and 7.50 hours.
                            // The end is taken from whichever absence comes last in the list.
                            grouped[absences.Reason.IdReasons] = new Tuple<string, string, string, DateTime, DateTime, TimeSpan>(grouped[absences.Reason.IdReasons].Item1, grouped[absences.Reason.IdReasons].Item2, grouped[absences.Reason.IdReasons].Item3, grouped[absences.Reason.IdReasons].Item4, end, grouped[absences.Reason.IdReasons].Item6.Add(ts));
                        }
                        else
                        {
                            grouped.Add(absences.Reason.IdReasons, new Tuple<string, string, string, DateTime, DateTime, TimeSpan>(number, e.Name, absences.Reason.Code, start, end, ts));
                        }
                    }
                    else
                    {
                        // Ungrouped absences use ddMMyyyy dates and HHmm times. The quantity is
                        // hours with two decimals.
                        dtData.Rows.Add(new object[] { number, e.Name,
                                absences.Reason.Code, start.ToString("ddMMyyyy"), end.ToString("ddMMyyyy"), string.Format("{0:0.00}", ts.TotalHours),
                                start.ToString("HHmm"), end.ToString("HHmm"), });
                    }                  
                }

                if (grouped.Count > 0)
                {
                    // Grouped rows are added after all the ungrouped rows, one per reason id, in
                    // the dictionary's enumeration order.
                    foreach (var group in grouped)
                    {
                        // Grouped rows carry no times.
                        dtData.Rows.Add(new object[] { 
                            group.Value.Item1, group.Value.Item2,
                            group.Value.Item3, group.Value.Item4.ToString("ddMMyyyy"), group.Value.Item5.ToString("ddMMyyyy"), 
                            string.Format("{0:0.00}", group.Value.Item6.TotalHours), "", "", });
                    }
                }
            }

            // Get Vacations
            List<VacationDto> lsVacations = this._logic.Database.GetVacationListDto(ids, startDate, endDate, 1);
            // All vacations become one row running from the first record's start to the last
            // record's end. The quantity is the number of vacation records, not days.
            if (lsVacations != null && lsVacations.Count > 0)
            {
                // First and Last follow the order returned by GetVacationListDto. Any gap between
                // vacation records is still covered by the single row.
                DateTime start = lsVacations.First().StartDate;
                DateTime end = lsVacations.Last().EndDate;                
                string number = e.RhEmployeeNumber.Trim();
                if (number == string.Empty)
                {
                    number = e.Number.ToString();
                }

                dtData.Rows.Add(new object[] { number, e.Name, this._logic.Parameters.ParametersDto.VacationsCode, start.ToString("ddMMyyyy"), end.ToString("ddMMyyyy"),
                    string.Format("{0:0.00}", lsVacations.Count), "", "", });
            }

            return dtData;
        }

        /// <summary>
        /// Writes one fixed-width line per row: number 8, code 4, start date 8, end date 8,
        /// quantity 7, start time 4, end time 4. That is 43 characters when nothing overflows.
        /// Grouped and vacation rows have empty times, which become four spaces each.
        /// </summary>
        public void generateFileAbsencesAO(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                string number = dtData.Rows[i]["number"].ToString();
                // Every field is left-padded with spaces to its fixed width. Longer values are not
                // cut, which would shift later columns.
                while (number.Length < 8)
                {
                    number = " " + number;
                }

                line += number;
                number = dtData.Rows[i]["code"].ToString();
                while (number.Length < 4)
                {
                    number = " " + number;
                }
                line += number;
                number = dtData.Rows[i]["startDate"].ToString();
                while (number.Length < 8)
                {
                    number = " " + number;
                }
                line += number;
                number = dtData.Rows[i]["endDate"].ToString();
                while (number.Length < 8)
                {
                    number = " " + number;
                }
                line += number;
                // The decimal separator is removed and the value right-aligned in 7 characters.
                // For example, "7.50" becomes "    750".
                number = dtData.Rows[i]["quantity"].ToString().Replace(",", "").Replace(".","");
                while (number.Length < 7)
                {
                    number = " " + number;
                }
                // Example: 0.75 hours becomes 075 after the separator is removed, and is written
                // as four spaces then 075.
                line += number;
                number = dtData.Rows[i]["startTime"].ToString();
                while (number.Length < 4)
                {
                    number = " " + number;
                }
                line += number;
                number = dtData.Rows[i]["endTime"].ToString();
                while (number.Length < 4)
                {
                    number = " " + number;
                }
                line += number;
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Writes one '|'-separated line per row of a caller-built table with number, date, code
        /// and quantity. The widths are 8, 8, 8, 4, 9, 4 and 4, and the line ends with one space
        /// after the last bar: 53 characters when nothing overflows.
        /// </summary>
        public void generateFileExtraHoursAO(string fileName, DataTable dtData)
        {
            StreamWriter sw = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                string line = "";
                DateTime date = Convert.ToDateTime(dtData.Rows[i]["date"]);
                string number = dtData.Rows[i]["number"].ToString();
                // Fields are padded with spaces and separated by '|'. The same date fills both
                // date columns and the same time fills both time columns.
                while (number.Length < 8)
                {
                    number = " " + number;
                }
                line += number + "|";
                number = date.ToString("ddMMyyyy");
                while (number.Length < 8)
                {
                    number = " " + number;
                }
                line += number + "|";
                number = date.ToString("ddMMyyyy");
                while (number.Length < 8)
                {
                    number = " " + number;
                }
                line += number + "|";
                number = dtData.Rows[i]["code"].ToString();
                while (number.Length < 4)
                {
                    number = " " + number;
                }
                line += number + "|";
                // The two-decimal value uses the current culture's separator and is right-aligned
                // in 9 characters.
                number = string.Format("{0:0.00}", Math.Round(SharedUtils.GetDouble(dtData.Rows[i]["quantity"]), 2));
                while (number.Length < 9)
                {
                    number = " " + number;
                }
                line += number + "|";
                // Both times come from the same date cell, so that cell must carry the time of
                // day. A date without a time gives 0000 in both time fields.
                number = date.ToString("HHmm");
                while (number.Length < 4)
                {
                    number = " " + number;
                }
                line += number + "|";
                number = date.ToString("HHmm");
                while (number.Length < 4)
                {
                    number = " " + number;
                }
                line += number + "|";
                // The last field is a single space. The loop below never runs, because the value
                // is already one character long.
                number = " ";
                while (number.Length < 1)
                {
                    number = " " + number;
                }
                line += number;
                sw.WriteLine(line);
            }
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Same grouping and vacation rules as getAbsencesAO, but with dates as yyyy-MM-dd and
        /// times as HH:mm:ss, because ExportToWS reads this table. Grouped rows carry 00:00:00 for
        /// both times, and the vacation row carries the first start time and the last end time.
        /// </summary>
        public DataTable getAbsencesAOPelbevo(string idEmployee, DateTime startDate, DateTime endDate)
        {
            DataTable dtData = new DataTable();
            dtData.Columns.Add("number", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("code", typeof(string));
            dtData.Columns.Add("startDate", typeof(string));
            dtData.Columns.Add("endDate", typeof(string));
            dtData.Columns.Add("quantity", typeof(string));
            dtData.Columns.Add("startTime", typeof(string));
            dtData.Columns.Add("endTime", typeof(string));

            Guid id = Guid.Parse(idEmployee);
            List<Guid> ids = new List<Guid>() { id };
            EmployeeDto e = this._logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (e == null)
            {
                return dtData;
            }
            List<AbsenceWithReasonDto> lsAbsences = this._logic.Database.GetAbsencesWithReasonListDto(ids, startDate, endDate, null, 0, 1);

            if (lsAbsences != null)
            {
                Dictionary<Guid, Tuple<string, string, string, DateTime, DateTime, TimeSpan>> grouped = new Dictionary<Guid, Tuple<string, string, string, DateTime, DateTime, TimeSpan>>();
                foreach (AbsenceWithReasonDto absences in lsAbsences)
                {
                    DateTime start = absences.StartDate;
                    DateTime end = absences.EndDate;
                    // The quantity string uses the current culture's decimal separator. ExportToWS
                    // changes a comma to a dot before sending.
                    TimeSpan ts = new TimeSpan(absences.Hours, absences.Minutes, 0);

                    string number = e.RhEmployeeNumber.Trim();
                    if (number == string.Empty)
                    {
                        number = e.Number.ToString();
                    }

                    if (absences.Reason.GroupOnExport)
                    {
                        // Check if entry by code exists
                        if (grouped.ContainsKey(absences.Reason.IdReasons))
                        {
                            grouped[absences.Reason.IdReasons] = new Tuple<string, string, string, DateTime, DateTime, TimeSpan>(grouped[absences.Reason.IdReasons].Item1, grouped[absences.Reason.IdReasons].Item2, grouped[absences.Reason.IdReasons].Item3, grouped[absences.Reason.IdReasons].Item4, end, grouped[absences.Reason.IdReasons].Item6.Add(ts));
                        }
                        else
                        {
                            grouped.Add(absences.Reason.IdReasons, new Tuple<string, string, string, DateTime, DateTime, TimeSpan>(number, e.Name, absences.Reason.Code, start, end, ts));
                        }
                    }
                    else
                    {
                        // Dates use ISO format and times HH:mm:ss, because ExportToWS parses them
                        // back with Convert.ToDateTime.
                        dtData.Rows.Add(new object[] { number, e.Name,
                                absences.Reason.Code, start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"), string.Format("{0:0.00}", ts.TotalHours),
                                start.ToString("HH:mm:ss"), end.ToString("HH:mm:ss"), });
                    }
                }

                if (grouped.Count > 0)
                {
                    foreach (var group in grouped)
                    {
                        dtData.Rows.Add(new object[] {
                            group.Value.Item1, group.Value.Item2,
                            group.Value.Item3, group.Value.Item4.ToString("yyyy-MM-dd"), group.Value.Item5.ToString("yyyy-MM-dd"),
                            string.Format("{0:0.00}", group.Value.Item6.TotalHours), "00:00:00", "00:00:00", });
                    }
                }
            }

            // Get Vacations
            List<VacationDto> lsVacations = this._logic.Database.GetVacationListDto(ids, startDate, endDate, 1);
            if (lsVacations != null && lsVacations.Count > 0)
            {
                DateTime start = lsVacations.First().StartDate;
                DateTime end = lsVacations.Last().EndDate;
                string number = e.RhEmployeeNumber.Trim();
                if (number == string.Empty)
                {
                    number = e.Number.ToString();
                }

                dtData.Rows.Add(new object[] { number, e.Name, this._logic.Parameters.ParametersDto.VacationsCode, start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"),
                    string.Format("{0:0.00}", lsVacations.Count), start.ToString("HH:mm:ss"), end.ToString("HH:mm:ss"), });
            }

            return dtData;
        }

        /// <summary>
        /// Sends every row of the absence table in one SOAP 1.1 request, as items of ItFaltas, then
        /// writes the response to the console and the debug log. Nothing is returned and the
        /// response content is not examined, so an empty table still sends an envelope with no
        /// items.
        /// </summary>
        public void ExportToWS(string url, string login, string password, DataTable dataTable)
        {
            try
            {
                // The request is pre-authenticated with the supplied credentials. Failures are
                // only logged, so callers cannot tell whether the call succeeded.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // WebHeaderCollection.Add with one string splits it at the colon, so this adds a
                // header named SOAP with the value Action.
                request.Headers.Add(@"SOAP:Action");
                request.ContentType = "text/xml;charset=\"utf-8\"";
                request.Accept = "text/xml";
                request.Method = "POST";
                NetworkCredential networkCredential = new NetworkCredential(login, password);

                // The login and password go only into the credential object. The debug log below
                // records the envelope, not the credentials.
                request.PreAuthenticate = true;
                request.Credentials = networkCredential;

                string itFaltas = "";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DateTime startDate = Convert.ToDateTime(dataTable.Rows[i]["startDate"]);
                    DateTime endDate = Convert.ToDateTime(dataTable.Rows[i]["endDate"]);
                    // startTime and endTime are parsed as full date-times and only their time of
                    // day is written. An HH:mm:ss string parses as that time on today's date.
                    DateTime startTime = Convert.ToDateTime(dataTable.Rows[i]["startTime"]);
                    DateTime endTime = Convert.ToDateTime(dataTable.Rows[i]["endTime"]);
                    // Values go into the XML text unescaped. A '<' or '&' in a field makes LoadXml
                    // throw, and that is logged as a failure.
                    itFaltas += $@"
                            <item>
                               <Pernr>{dataTable.Rows[i]["number"]}</Pernr>
                               <Subty>{dataTable.Rows[i]["code"]}</Subty>
                               <Beguz>{startTime:HH:mm:ss}</Beguz>
                               <Enduz>{endTime:HH:mm:ss}</Enduz>
                               <Stdaz>{dataTable.Rows[i]["quantity"].ToString().Replace(",",".")}</Stdaz>
                               <Begda>{startDate:yyyy-MM-dd}</Begda>
                               <Endda>{endDate:yyyy-MM-dd}</Endda>
                            </item>";
                } 

                XmlDocument soapEnvelopeXml = new XmlDocument();
                // The envelope is parsed with LoadXml before anything is sent, so bad item text
                // fails here, before any connection is opened.
                soapEnvelopeXml.LoadXml($@"
                <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
                   <soapenv:Header/>
                   <soapenv:Body>
                      <urn:ZhrWsFaltas>
                         <!--Optional:-->
                         <ItFaltas>
                            <!--Zero or more repetitions: -->
                            {itFaltas}
                         </ItFaltas>
                      </urn:ZhrWsFaltas>
                   </soapenv:Body>
                </soapenv:Envelope> ");

                // The full request, with every employee number and absence, goes to the debug log.
                AppLog.Log.Debug("SAP Pelbevo request: " + soapEnvelopeXml.InnerXml);

                using (Stream stream = request.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }

                // GetResponse throws WebException for error status codes. The catch below only
                // logs it.
                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        System.Console.WriteLine(soapResult);
                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Builds one row per extra-hour record of one employee and works out a start and end time
        /// for each from the day's last recorded movement. Both dates hold the processing day.
        /// ExportToWSExtraHours sends these cells as stored.
        /// </summary>
        public DataTable getExtraHoursAOPelbevo(string idEmployee, DateTime startDate, DateTime endDate)
        {
            DataTable dtData = new DataTable();
            dtData.Columns.Add("number", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("code", typeof(string));
            dtData.Columns.Add("startDate", typeof(string));
            dtData.Columns.Add("endDate", typeof(string));
            dtData.Columns.Add("quantity", typeof(string));
            dtData.Columns.Add("startTime", typeof(string));
            dtData.Columns.Add("endTime", typeof(string));

            Guid id = Guid.Parse(idEmployee);
            List<Guid> ids = new List<Guid>() { id };
            EmployeeDto e = this._logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (e == null)
            {
                return dtData;
            }

            // Maps each processing day to the start of the earliest block placed on that day so
            // far. The next record on the same day ends where that block starts.
            Dictionary<DateTime, DateTime> DateReference = new Dictionary<DateTime, DateTime>();

            // Work resumes for the whole range are read once and searched for each record, instead
            // of being queried per day.
            List<WorkResumeAggregateDto> workResumesDB = this._logic.Database.GetWorkResumeAggregate(ids, startDate, endDate, false, false, false, false, false, false, false);
            List<ExtraHourDto> lsExtraHours = this._logic.Database.GetExtraHoursListDto(ids, startDate, endDate, null);

            if (lsExtraHours != null && lsExtraHours.Count > 0)
            {
                foreach (ExtraHourDto extraHour in lsExtraHours)
                {
                    string name = e.Name;
                    string number = e.RhEmployeeNumber.Trim();
                    if (number == string.Empty)
                    {
                        number = e.Number.ToString();
                    }

                    // SharedUtils.GetDouble turns Quantity into hours for the time arithmetic
                    // below. The row itself stores Quantity.ToString().
                    double extraHourQty = SharedUtils.GetDouble(extraHour.Quantity);

                    DateTime dateReference = extraHour.DateOfProccess.Date;

                    DateTime end = extraHour.Date;
                    DateTime start = extraHour.Date;

                    // Several extra-hour records on the same processing day are stacked backwards
                    // in time. For example, if the last movement is at 19:00, 2h gives 17:00-19:00
                    // and a further 1h gives 16:00-17:00.
                    if (DateReference.ContainsKey(dateReference))
                    {
                        end = DateReference[dateReference];
                        start = end.AddHours(-extraHourQty);

                        DateReference[dateReference] = start;
                    }
                    else
                    {
                        // Ir buscar o ultimo movimento registado
                        WorkResumeAggregateDto workResumeDB = workResumesDB.FirstOrDefault(wr => wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date);
                        // If there is no work resume for that day, start and end stay at the extra
                        // hour's own date and time, and that day is not stacked.
                        if (workResumeDB != null)
                        {
                            // A year after 2007 marks a movement slot as filled. The latest filled
                            // slot, searched from M10 down to M1, becomes the end of the first
                            // block.
                            if (workResumeDB.WorkResume.M10.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M10;
                            }
                            else if (workResumeDB.WorkResume.M9.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M9;
                            }
                            else if (workResumeDB.WorkResume.M8.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M8;
                            }
                            else if (workResumeDB.WorkResume.M7.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M7;
                            }
                            else if (workResumeDB.WorkResume.M6.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M6;
                            }
                            else if (workResumeDB.WorkResume.M5.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M5;
                            }
                            else if (workResumeDB.WorkResume.M4.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M4;
                            }
                            else if (workResumeDB.WorkResume.M3.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M3;
                            }
                            else if (workResumeDB.WorkResume.M2.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M2;
                            }
                            else if (workResumeDB.WorkResume.M1.Year > 2007)
                            {
                                end = workResumeDB.WorkResume.M1;
                            }

                            // If no slot has a year after 2007, end stays at the record's own
                            // date. The day is still recorded here, so later records on that day
                            // stack back from it.
                            start = end.AddHours(-extraHourQty);
                            DateReference.Add(dateReference, start);
                        }
                    }

                    // Both dates hold the processing day. The times carry the reconstructed span.
                    dtData.Rows.Add(new object[] { number, name,
                        this._logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours)?.Code ?? string.Empty,
                        dateReference.ToString("yyyy-MM-dd"), dateReference.ToString("yyyy-MM-dd"),
                        extraHour.Quantity.ToString(), start.ToString("HH:mm:ss"), end.ToString("HH:mm:ss"), });
                }
            }

            return dtData;
        }


        /// <summary>
        /// Sends a table built by getExtraHoursAOPelbevo as items of ItData in one SOAP 1.1
        /// request. The header, credentials, logging and error handling are the same as in
        /// ExportToWS.
        /// </summary>
        public void ExportToWSExtraHours(string url, string login, string password, DataTable dataTable)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Headers.Add(@"SOAP:Action");
                request.ContentType = "text/xml;charset=\"utf-8\"";
                request.Accept = "text/xml";
                request.Method = "POST";
                NetworkCredential networkCredential = new NetworkCredential(login, password);

                request.PreAuthenticate = true;
                request.Credentials = networkCredential;

                string itData = "";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // These conversions still run for every row. A cell that does not parse throws
                    // into the catch, and the request is never sent.
                    DateTime startDate = Convert.ToDateTime(dataTable.Rows[i]["startDate"]);
                    DateTime endDate = Convert.ToDateTime(dataTable.Rows[i]["endDate"]);
                    DateTime startTime = Convert.ToDateTime(dataTable.Rows[i]["startTime"]);
                    DateTime endTime = Convert.ToDateTime(dataTable.Rows[i]["endTime"]);
                    // Unlike ExportToWS, the cells are inserted as stored, so the table must
                    // already hold yyyy-MM-dd dates and HH:mm:ss times.
                    itData += $@"
                            <item>
                               <Pernr>{dataTable.Rows[i]["number"]}</Pernr>
                               <Subty>{dataTable.Rows[i]["code"]}</Subty>
                               <Beguz>{dataTable.Rows[i]["startTime"]}</Beguz>
                               <Enduz>{dataTable.Rows[i]["endTime"]}</Enduz>
                               <Anzhl>{dataTable.Rows[i]["quantity"].ToString().Replace(",", ".")}</Anzhl>
                               <Begda>{dataTable.Rows[i]["startDate"]}</Begda>
                               <Endda>{dataTable.Rows[i]["endDate"]}</Endda>
                            </item>";
                }

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml($@"
                <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
                   <soapenv:Header/>
                   <soapenv:Body>
                      <urn:ZhrWsHorasextra>
                         <ItData>
                            {itData}
                         </ItData>
                      </urn:ZhrWsHorasextra>
                   </soapenv:Body>
                </soapenv:Envelope> ");

                AppLog.Log.Debug("SAP Pelbevo request: " + soapEnvelopeXml.InnerXml);

                using (Stream stream = request.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        System.Console.WriteLine(soapResult);
                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Groups one employee's work-resume days in the range into runs of consecutive days with
        /// the same cost center, and gives each run a share of 100 in proportion to its day count.
        /// Days with no allocation record are skipped and break the current run, because the next
        /// day is no longer consecutive.
        /// </summary>
        public DataTable GetCostCenterAllocationAOPelbevo(string idEmployee, DateTime startDate, DateTime endDate)
        {
            DataTable dtData = new DataTable();
            dtData.Columns.Add("number", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("startDate", typeof(string));
            dtData.Columns.Add("endDate", typeof(string));
            dtData.Columns.Add("company", typeof(string));
            dtData.Columns.Add("costCenter", typeof(string));
            dtData.Columns.Add("percentage", typeof(string));
            
            Guid id = Guid.Parse(idEmployee);

            EmployeeDto employee = this._logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == id);

            if (employee != null)
            {
                string number = employee.RhEmployeeNumber.Trim();
                if (number == string.Empty)
                {
                    number = employee.Number.ToString();
                }

                List<Guid> ids = new List<Guid>() { id };
                // Work resumes are taken in the order returned. The run logic expects them in date
                // order, one per day.
                List<WorkResumeAggregateDto> workResumes = this._logic.Database.GetWorkResumeAggregate(ids, startDate, endDate, false, false, false, false, false, false, false);

                // Get allocation from DB
                DataTable costCenterAllocationDb = this._logic.DbMethods.GetEmployeesCostCenterAllocation(idEmployee, startDate, endDate);

                // Calculate the daily percentage
                int totalDays = workResumes.Count;
                // Each work-resume day carries an equal share of 100. For example, 30 days give
                // 3.33, and a 10-day group gives 33.3 after the F1 format.
                double dailyPercentage = Math.Round(1.0 / totalDays * 100, 2);
                // With no work resumes, 1.0 divided by 0 gives infinity rather than an exception,
                // and the loop below adds no rows.
                string name = employee.Name; 
                string company = employee.CompanyNumber; 

                // State of the run being built: its start, end, cost center and running
                // percentage. A null start means no run has begun yet.
                DateTime? groupStartDate = null;
                DateTime? groupEndDate = null;
                string groupCostCenter = null;
                double groupTotalPercentage = 0.0;

                foreach (var workResume in workResumes)
                {
                    DateTime workDate = workResume.WorkResume.Date;

                    // Get CostCenter from DB
                    DataRow[] CostCenterAllocationDbRow = costCenterAllocationDb.Select(string.Format("idEmployees = '{0}' AND startDate = '{1}'", idEmployee, SharedUtils.GetDateTime(workDate.Date)));
                    if (CostCenterAllocationDbRow.Length == 0)
                    {
                        // Skip this day if there is no relevant allocation data
                        continue;
                    }
                    string dayCostCenter = CostCenterAllocationDbRow[0]["costCenterCode"].ToString(); // Assuming the first row is the only relevant one

                    // If group is empty or the cost center changes, create a new group
                    if (!groupStartDate.HasValue)
                    {
                        // Start a new group
                        groupStartDate = workDate;
                        groupEndDate = workDate;
                        groupCostCenter = dayCostCenter;
                        groupTotalPercentage = dailyPercentage;
                    }
                    else if (workDate == groupEndDate.Value.AddDays(1) && dayCostCenter == groupCostCenter)
                    {
                        // Extend the current group
                        groupEndDate = workDate;
                        // Example with 30 days in the range: days 1 to 3 on cost center A, then
                        // day 4 on B. This gives a row for A with 3 times 3.33, which is 9.99 and
                        // is written as 10.0, and a new run starts for B.
                        groupTotalPercentage += dailyPercentage;
                    }
                    else
                    {
                        // We've reached a cost center change or a gap, so write out the last group
                        dtData.Rows.Add(new object[] {
                            number,
                            name,
                            groupStartDate.Value.ToString("yyyy-MM-dd"),
                            groupEndDate.Value.ToString("yyyy-MM-dd"),
                            company,
                            groupCostCenter,
                            Math.Round(groupTotalPercentage, 2).ToString("F1").Replace(",", ".") // Total percentage for the period
                        });

                        // Start a new group with the current workResume
                        groupStartDate = workDate;
                        groupEndDate = workDate;
                        groupCostCenter = dayCostCenter;
                        groupTotalPercentage = dailyPercentage;
                    }
                }

                // After loop, make sure to add the last group (if it exists)
                if (groupStartDate.HasValue)
                {
                    dtData.Rows.Add(new object[] {
                        number,
                        name,
                        groupStartDate.Value.ToString("yyyy-MM-dd"),
                        groupEndDate.Value.ToString("yyyy-MM-dd"),
                        company,
                        groupCostCenter,
                        Math.Round(groupTotalPercentage, 2).ToString("F1").Replace(",", ".") // Total percentage for the period
                    });
                }
            }

            return dtData;
        }

        /// <summary>
        /// Sends allocation runs as items of ItCustos, each with company, cost center and
        /// percentage. The request setup, logging and error handling are the same as in ExportToWS.
        /// </summary>
        public void ExportToWSCostCenterAllocation(string url, string login, string password, DataTable dataTable)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Headers.Add(@"SOAP:Action");
                request.ContentType = "text/xml;charset=\"utf-8\"";
                request.Accept = "text/xml";
                request.Method = "POST";
                NetworkCredential networkCredential = new NetworkCredential(login, password);

                request.PreAuthenticate = true;
                request.Credentials = networkCredential;

                string itCustos = "";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DateTime startDate = Convert.ToDateTime(dataTable.Rows[i]["startDate"]);
                    DateTime endDate = Convert.ToDateTime(dataTable.Rows[i]["endDate"]);
                    // The percentage cell is already formatted with '.' by
                    // GetCostCenterAllocationAOPelbevo.
                    itCustos += $@"
                            <item>
                               <Pernr>{dataTable.Rows[i]["number"]}</Pernr>
                               <Begda>{startDate:yyyy-MM-dd}</Begda>
                               <Endda>{endDate:yyyy-MM-dd}</Endda>
                               <Kbu01>{dataTable.Rows[i]["company"]}</Kbu01>
                               <Kst01>{dataTable.Rows[i]["costCenter"]}</Kst01>
                               <Kpr01>{dataTable.Rows[i]["percentage"]}</Kpr01>
                            </item>";
                }

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml($@"
                <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
                   <soapenv:Header/>
                   <soapenv:Body>
                      <urn:ZhrWsAfetacaocustos>
                         <!--Optional:-->
                         <ItCustos>
                            <!--Zero or more repetitions: -->
                            {itCustos}
                         </ItCustos>
                      </urn:ZhrWsAfetacaocustos>
                   </soapenv:Body>
                </soapenv:Envelope> ");

                AppLog.Log.Debug("SAP Pelbevo request: " + soapEnvelopeXml.InnerXml);

                using (Stream stream = request.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        System.Console.WriteLine(soapResult);
                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets one schedule code on each day of a date range in the month schedules of the
        /// employee's profile. When the employee has only the default profile, or none, a personal
        /// profile is created first, and any missing months are created as needed.
        /// </summary>
        public int AddSchedule(int number, string rhNumber, DateTime startDate, DateTime endDate, string scheduleCode)
        {
            DataTable? dtEmp = null;

            // A non-negative number takes precedence over rhNumber. Return codes: -1 no employee,
            // -2 profile could not be created or assigned, -3 month schedule could not be created,
            // -4 schedule code unknown, -5 invalid month id, 1 done.
            if (number >= 0)
            {
                // A number of 0 is looked up like any other. Callers that want the payroll-number
                // lookup pass a negative number.
                dtEmp = this._logic.DbMethods.GetEmployeeFromNumber(number);
            }
            else if (!String.IsNullOrEmpty(rhNumber))
            {
                dtEmp = this._logic.DbMethods.GetEmployeeFromRHNumber(rhNumber);
            }

            if (dtEmp == null || dtEmp.Rows.Count == 0)
            {
                return -1;
            }

            string idEmp = dtEmp.Rows[0]["idEmployees"].ToString();

            string idProfile = this._logic.DbMethods.GetEmployeeProfile(idEmp, startDate);
            // A profile is created when the employee has only the default profile, or none at that
            // date.
            if(idProfile == AppIdentifiers.idProfile.ToString() || idProfile == "-1")
            {
                AppLog.Log.Debug("Profile does not exist. Adding profile!");
                string profName = dtEmp.Rows[0]["name"].ToString();
                // The name is split on single spaces, so a double space gives an empty part: "A
                // B" splits into three parts and becomes "A B".
                string[] name = profName.Split(' ');
                // Names of more than two words are shortened to the first and last. For example,
                // "A B C" becomes "A C".
                if (name.Length > 2)
                {
                    profName = name[0] + " " + name[name.Length - 1];  
                }
                // AddProfileDto gets the shortened name, a fixed description text and two empty
                // strings. If the default profile id comes back, that is treated as failure.
                idProfile = this._logic.Core.AddProfileDto(profName, "Importação Excel", "", "").IdProfile.ToString();
                if (idProfile != AppIdentifiers.idProfile.ToString())
                {
                    // The employee is switched to the new profile, and a link from startDate to a
                    // fixed far date is added. The result of the switch decides between carrying
                    // on and returning -2.
                    int result = this._logic.DbMethods.ChangeEmployeeProfile(idEmp, idProfile);
                    this._logic.DbMethods.addEmployeeProfile(idEmp, idProfile, startDate, new DateTime(2100, 01, 01));
                    if (result == -1)
                    {
                        AppLog.Log.Debug("Error changing profile");
                        return -2;
                    }           
                }
                else {
                    AppLog.Log.Debug("Error adding profile!");
                    return -2;
                }          
            }

            // endDate is exclusive. Each day sets only its own day column, creating the month's
            // schedule with defaults the first time that month is seen.
            while (startDate < endDate)
            {
                string idMonthSchedule;
                // The month is looked up again for every day. A range spanning two months finds or
                // creates each month on its first day and reuses it on the following days.
                DataTable dt = this._logic.DbMethods.getProfileMonthSchedules(idProfile, startDate.Month, startDate.Year);
                if (dt == null || dt.Rows.Count == 0)
                {
                    // A new month gets the default schedule on all 31 days. Only the days inside
                    // the range are then changed.
                    idMonthSchedule = this._logic.DbMethods.addMonthSchedules(
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString(),
                        AppIdentifiers.idSchedules.ToString()
                    );

                    // The new id must parse as a GUID before it is linked to the profile.
                    // Otherwise the method returns -3, and days handled earlier stay saved.
                    if (Guid.TryParse(idMonthSchedule, out Guid _))
                    {
                        this._logic.DbMethods.addProfileMonthSchedule(startDate.Year, startDate.Month, idProfile, idMonthSchedule);
                    }
                    else return -3;
                }
                else
                {
                    idMonthSchedule = dt.Rows[0]["idMonthSchedules"].ToString();
                }

                if (Guid.TryParse(idMonthSchedule, out _))
                {
                    // The schedule code is looked up once per day. Example: a startDate on the 1st
                    // and an endDate on the 4th update day1, day2 and day3.
                    DataTable dtSchedule = this._logic.DbMethods.GetScheduleByCode(scheduleCode);
                    if (dtSchedule != null && dtSchedule.Rows.Count > 0)
                    {
                        // The column is chosen by day number, for example day7. An unknown
                        // schedule code stops the loop partway, leaving earlier days already
                        // changed.
                        this._logic.DbMethods.UpdateMonthSchedulesDay(idMonthSchedule, $"day{startDate.Day}", dtSchedule.Rows[0]["idSchedules"].ToString());
                    }
                    else return -4;
                }
                else return -5;

                startDate = startDate.AddDays(1);
            }

            return 1;
        }

        /// <summary>
        /// Asks the remote service for its schedule list with an empty SOAP 1.2 request and returns
        /// each item as a row of Schkz and Rtext. On any error the table is returned as it stands,
        /// usually empty, so an empty result can also mean failure.
        /// </summary>
        public DataTable ImportSchedulesToWS(string url, string login, string password)
        {

            DataTable dtData = new DataTable();
            dtData.Columns.Add("Schkz");
            dtData.Columns.Add("Rtext");

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // These calls use the SOAP 1.2 content type and envelope, while the export calls
                // use SOAP 1.1.
                request.ContentType = "application/soap+xml;charset=\"utf-8\"";
                request.Accept = "application/soap+xml";
                request.Method = "POST";
                NetworkCredential networkCredential = new NetworkCredential(login, password);

                request.PreAuthenticate = true;
                request.Credentials = networkCredential;

                string soapEnvelope = $@"
        <soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
           <soap:Header/>
           <soap:Body>
              <urn:ZhrWsListagemHorarios/>
           </soap:Body>
        </soap:Envelope>";

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml(soapEnvelope);

                using (Stream stream = request.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {

                        string soapResult = rd.ReadToEnd();
                        AppLog.Log.Debug("SAP Response: " + soapResult);

                        // Parse the response and return the entries
                        XmlDocument xmlResponse = new XmlDocument();
                        // The response is parsed as XML. A body that is not XML throws into the
                        // catch, and no rows are added.
                        xmlResponse.LoadXml(soapResult);

                        // Every <item> element anywhere in the response becomes a row. Missing
                        // children become empty strings.
                        foreach (XmlNode node in xmlResponse.GetElementsByTagName("item"))
                        {
                            string schkz = node["Schkz"]?.InnerText ?? string.Empty;
                            string rtext = node["Rtext"]?.InnerText ?? string.Empty;
                            dtData.Rows.Add(new object[] { schkz, rtext });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SAP Import Error: " + ex.Message, ex);
            }

            return dtData;
        }

        /// <summary>
        /// Follows the same request pattern as ImportSchedulesToWS, for the absence list. Each item
        /// gives Moabw, Subty, Begda, Endda and Atext as raw strings; the dates are not parsed.
        /// </summary>
        public DataTable ImportAbsencesFromWS(string url, string login, string password)
        {

            DataTable dtData = new DataTable();
            dtData.Columns.Add("Moabw");
            dtData.Columns.Add("Subty");
            dtData.Columns.Add("Begda");
            dtData.Columns.Add("Endda");
            dtData.Columns.Add("Atext");

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.ContentType = "application/soap+xml;charset=\"utf-8\"";
                request.Accept = "application/soap+xml";
                request.Method = "POST";
                NetworkCredential networkCredential = new NetworkCredential(login, password);

                request.PreAuthenticate = true;
                request.Credentials = networkCredential;

                string soapEnvelope = $@"
        <soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
           <soap:Header/>
           <soap:Body>
              <urn:ZhrWsListagemAusencias/>
           </soap:Body>
        </soap:Envelope>";

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml(soapEnvelope);

                using (Stream stream = request.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {

                        string soapResult = rd.ReadToEnd();
                        AppLog.Log.Debug("SAP Response: " + soapResult);

                        // Parse the response and return the entries
                        XmlDocument xmlResponse = new XmlDocument();
                        xmlResponse.LoadXml(soapResult);

                        foreach (XmlNode node in xmlResponse.GetElementsByTagName("item"))
                        {
                            string moabw = node["Moabw"]?.InnerText ?? string.Empty;
                            string subty = node["Subty"]?.InnerText ?? string.Empty;
                            string begda = node["Begda"]?.InnerText ?? string.Empty;
                            string endda = node["Endda"]?.InnerText ?? string.Empty;
                            string atext = node["Atext"]?.InnerText ?? string.Empty;
                            dtData.Rows.Add(new object[] { moabw, subty, begda, endda, atext });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SAP Import Error: " + ex.Message, ex);
            }

            return dtData;
        }

        /// <summary>
        /// Sends the allocation rows as items of ItSubdesloc in one SOAP 1.1 request. The setup,
        /// logging and error handling are the same as in ExportToWS.
        /// </summary>
        public void ExportToWSAllocation(string url, string login, string password, DataTable dataTable)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Headers.Add(@"SOAP:Action");
                request.ContentType = "text/xml;charset=\"utf-8\"";
                request.Accept = "text/xml";
                request.Method = "POST";
                NetworkCredential networkCredential = new NetworkCredential(login, password);

                request.PreAuthenticate = true;
                request.Credentials = networkCredential;

                string Allocation = "";
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DateTime startDate = Convert.ToDateTime(dataTable.Rows[i]["startDate"]);
                    DateTime endDate = Convert.ToDateTime(dataTable.Rows[i]["endDate"]);
                    //Allocation
                    string number = dataTable.Rows[i]["number"].ToString();
                    // Every item is sent with the same fixed wage type. The quantity is the day
                    // count from GetAllocationPelbevo.
                    string type = "1040";
                    string days = dataTable.Rows[i]["quantity"].ToString();

                    Allocation += $@"
                <item>
                   <Pernr>{number}</Pernr>
                   <Begda>{startDate:yyyy-MM-dd}</Begda>
                   <Endda>{endDate:yyyy-MM-dd}</Endda>
                   <Lgart>{type}</Lgart>
                   <Anzhl>{days}</Anzhl>
                </item>";
                }

                XmlDocument soapEnvelopeXml = new XmlDocument();
                soapEnvelopeXml.LoadXml($@"
        <soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""urn:sap-com:document:sap:soap:functions:mc-style"">
           <soapenv:Header/>
           <soapenv:Body>
              <urn:ZhrWsSubDeslocacao>
                 <ItSubdesloc>
                    {Allocation}
                 </ItSubdesloc>
              </urn:ZhrWsSubDeslocacao>
           </soapenv:Body>
        </soapenv:Envelope>");

                AppLog.Log.Debug("SAP Pelbevo request: " + soapEnvelopeXml.InnerXml);

                using (Stream stream = request.GetRequestStream())
                {
                    soapEnvelopeXml.Save(stream);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(response.GetResponseStream()))
                    {
                        string soapResult = rd.ReadToEnd();
                        System.Console.WriteLine(soapResult);
                        AppLog.Log.Debug("SAP Pelbevo response: " + soapResult);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("SAP Pelbevo error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Finds runs of at least 15 movement days on which none of the employee's movements was
        /// booked to one of their own cost centers. Returns one row per run that began on or after
        /// startDate, with the number of such days as the quantity.
        /// </summary>
        public DataTable GetAllocationPelbevo(string idEmployees, DateTime startDate, DateTime endDate)
        {
            DataTable dtData = new DataTable();
            dtData.Columns.Add("number", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("startDate", typeof(string));
            dtData.Columns.Add("endDate", typeof(string));
            dtData.Columns.Add("quantity", typeof(string));

            EmployeeDto employee = this._logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployees));
            if (employee != null)
            {
                string number = employee.RhEmployeeNumber.Trim();
                if (number == string.Empty)
                {
                    number = employee.Number.ToString();
                }

                // A fixed assignment uses only the employee's own cost center id. Otherwise every
                // id from GetEmployeesCostCenter counts as a home center. An empty list returns
                // the empty table.
                bool fixedAssigment = employee.FixedCostCenter ; // Get from DB
                List<string> listCostCenters = new List<string>();

                if (fixedAssigment)
                {
                    listCostCenters.Add(employee.IdCostCenter.ToString()); // Get from DB
                }
                else
                {
                    // Get from DB
                    DataTable dtCostCenters = this._logic.DbMethods.GetEmployeesCostCenter(idEmployees);
                    if (dtCostCenters != null && dtCostCenters.Rows.Count > 0) 
                    {
                        foreach(DataRow row in dtCostCenters.Rows)
                        {
                            listCostCenters.Add(row["idCostCenter"].ToString());
                        }
                    }
                }

                if (listCostCenters.Count > 0)
                {
                    // Movements from one month before the start are read so that a run already
                    // under way at startDate can be measured.
                    DateTime limitStartDate = startDate.AddMonths(-1);
                    DataTable deviceMovements = this._logic.DbMethods.GetDeviceMovementsLocation(idEmployees, limitStartDate, SharedUtils.GetEndDay(endDate));

                    if (deviceMovements != null && deviceMovements.Rows.Count > 0)
                    {

                        // Groups by calendar day. Runs count the days that have movements, not
                        // calendar days, so days with no movements neither break nor extend a run.
                        var deviceMovementsByDay = deviceMovements
                            .AsEnumerable()
                            .GroupBy(row => Convert.ToDateTime(row["date"]).Date);

                        int countMovements = 0;
                        DateTime? firstDayBefore = null;

                        foreach (var day in deviceMovementsByDay)
                        {
                            DateTime currentDay = day.Key;

                            // Check if all movements on the current day fail the condition
                            bool dayFailsCondition = day.All(row => !listCostCenters.Contains(row["idCostCenterAffectation"].ToString()));

                            // A day counts toward the run when every movement's
                            // idCostCenterAffectation is outside the home list. A single movement
                            // at a home center on that day breaks the run.
                            if (dayFailsCondition)
                            {
                                if (countMovements == 0)
                                {
                                    firstDayBefore = currentDay;
                                }
                                countMovements++;
                            }
                            else
                            {
                                // A run is reported only if it lasted at least 15 such days and
                                // began on or after startDate. The end date is the day before the
                                // run was broken.
                                if (countMovements >= 15 && firstDayBefore.Value >= startDate.Date)
                                {
                                    // Add to dtData
                                    dtData.Rows.Add(new object[] { number, employee.Name, firstDayBefore.HasValue ? firstDayBefore.GetValueOrDefault().ToString("yyyy-MM-dd") : null,
                                    currentDay.AddDays(-1).ToString("yyyy-MM-dd"), // End date is the previous day
                                    countMovements.ToString() });
                                }

                                // Example: 20 away days starting on or after startDate, then a
                                // home day, give a row with quantity 20 that ends the day before
                                // the home day. A run of 14 is dropped.
                                countMovements = 0; // Reset count
                                firstDayBefore = null; // Reset first day before
                            }
                        }

                        // Final check for group reaching the limit at the end of iteration
                        if (countMovements >= 15 && firstDayBefore.Value >= startDate.Date)
                        {
                            // A run still open at the last movement day ends on that day, not on
                            // endDate.
                            DateTime end  = deviceMovementsByDay.Last().Key;
                            dtData.Rows.Add(new object[] { number, employee.Name, firstDayBefore.HasValue ? firstDayBefore.GetValueOrDefault().ToString("yyyy-MM-dd") : null,
                                    end.ToString("yyyy-MM-dd"),
                                    countMovements.ToString() });
                        }
                    }
                }
            }

            return dtData;
        }

        /// <summary>
        /// Builds one employee's export rows for GenerateFileAllDataToCsv: absences, then
        /// vacations, then approved extra hours. Each row has the payroll number, code, name, a
        /// yyyyMMdd date and a quantity. The timespan column exists only to merge grouped absences
        /// and is not written to the file.
        /// </summary>
        public DataTable GetAllDataToCsv(string idEmployee, DateTime startDate, DateTime endDate, int option = 0)
        {
            DataTable dtData = new DataTable();
            dtData.Columns.Add("rhEmployeeNumber", typeof(string));
            dtData.Columns.Add("emplName", typeof(string));
            dtData.Columns.Add("codereason", typeof(string));
            dtData.Columns.Add("reasonName", typeof(string));
            dtData.Columns.Add("date", typeof(string));
            dtData.Columns.Add("quantity", typeof(string));
            dtData.Columns.Add("timespan", typeof(TimeSpan));

            Guid id = Guid.Parse(idEmployee);
            List<Guid> ids = new List<Guid>() { id };
            EmployeeDto e = this._logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (e == null)
            {
                return dtData;
            }

            // option picks the content: 0 = everything, 1 = extra hours, 2 = absences, 3 =
            // vacations.
            if (option == 0 || option == 2)
            {
                List<AbsenceWithReasonDto> lsAbsences = this._logic.Database.GetAbsencesWithReasonListDto(ids, startDate, endDate, null, 0, 1);

                if (lsAbsences != null)
                {
                    // last starts at now only so the first comparison has a value. Merging also
                    // needs an earlier row, so the first absence never merges.
                    DateTime last = DateTime.Now;

                    foreach (AbsenceWithReasonDto absences in lsAbsences)
                    {
                        string number = e.RhEmployeeNumber.Trim();

                        if (number == string.Empty)
                        {
                            number = e.Number.ToString();
                        }

                        DateTime start = absences.StartDate;
                        TimeSpan ts = new TimeSpan(absences.Hours, absences.Minutes, 0);

                        if (absences.Reason.ExportedInDays)
                        {
                            // For reasons exported in days, more than 4h or no hours counts as a
                            // unit of 1, and up to 4h counts as 0.5. This is stored as 1h or 0h30
                            // so the quantity reads 1.00 or 0.50.
                            if (ts.TotalHours > 4 || ts.TotalHours == 0)
                            {
                                // Example: a grouped reason exported in days, with absences of 4h
                                // on one day and 4h on the next, gives 0h30 for each and one
                                // merged row of 1.00.
                                ts = new TimeSpan(1, 0, 0);
                            }
                            else
                            {
                                ts = new TimeSpan(0, 30, 0);
                            }
                        }

                        if (absences.Reason.GroupOnExport)
                        {
                            bool merged = false;
                            if (dtData.Rows.Count > 0)
                            {
                                DataRow previous = dtData.Rows[dtData.Rows.Count - 1];
                                string previousReason = previous["codereason"].ToString();
                                // A grouped absence merges into the previous row only when that
                                // row has the same reason code and the previous absence started on
                                // the day before. Otherwise it starts a new row.
                                if (absences.Reason.Code == previousReason)
                                {
                                    // Check days
                                    if (last.Date == start.AddDays(-1).Date)
                                    {
                                        // The merged row keeps its original date, the first day of
                                        // the run. Only the quantity and the timespan change.
                                        ts = ((TimeSpan)previous["timespan"]).Add(ts);
                                        previous["quantity"] = string.Format("{0:0.00}", ts.TotalHours);
                                        previous["timespan"] = ts;
                                        merged = true;
                                    }
                                }
                            }

                            if (!merged)
                            {
                                dtData.Rows.Add(new object[] { number, e.Name,
                                        absences.Reason.Code, absences.Reason.Name, start.ToString("yyyyMMdd"), string.Format("{0:0.00}", ts.TotalHours), ts });
                            }
                        }
                        else
                        {
                            dtData.Rows.Add(new object[] { number, e.Name,
                                    absences.Reason.Code, absences.Reason.Name, start.ToString("yyyyMMdd"), string.Format("{0:0.00}", ts.TotalHours), ts });
                        }

                        // last holds the start of the previous absence of any reason, not only
                        // grouped ones.
                        last = start;
                    }
                }
            }

            if (option == 0 || option == 3)
            {
                // Get Vacations
                List<VacationDto> lsVacations = this._logic.Database.GetVacationListDto(ids, startDate, endDate, 1);
                if (lsVacations != null)
                {
                    foreach (VacationDto vac in lsVacations)
                    {
                        string number = e.RhEmployeeNumber.Trim();

                        if (number == string.Empty)
                        {
                            number = e.Number.ToString();
                        }

                        // The vacation quantity is the record's day count, written with ToString
                        // in the current culture rather than in the two-decimal form used for
                        // absences.
                        double numberDays = vac.NumberDays;

                        dtData.Rows.Add(new object[] { number, e.Name,
                        this._logic.Parameters.ParametersDto.VacationsCode, "Férias", vac.StartDate.ToString("yyyyMMdd"), numberDays.ToString(), TimeSpan.Zero});
                    }
                }
            }


            if (option == 0 || option == 1)
            {
                // Ir buscar o ultimo movimento registado
                List<WorkResumeAggregateDto> workResumesDB = this._logic.Database.GetWorkResumeAggregate(ids, startDate, endDate, false, false, false, false, false, false, false);

                // Work resumes for the range are read once, and each extra-hour record is matched
                // to its processing day.
                List<ExtraHourDto> lsExtraHours = this._logic.Database.GetExtraHoursListDto(ids, startDate, endDate, null);
                if (lsExtraHours != null && lsExtraHours.Count > 0)
                {
                    foreach (ExtraHourDto extraHour in lsExtraHours)
                    {
                        // Find if exists in WokrResume
                        WorkResumeAggregateDto workResume = workResumesDB.FirstOrDefault(wr => wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date);

                        // Extra hours are exported when their type skips approval, or when the
                        // day's work resume is marked as approved.
                        if (SharedUtils.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours) || (workResume != null && workResume.WorkResume.ExtraHoursAproved))
                        {
                            string name = e.Name;

                            string number = e.RhEmployeeNumber.Trim();

                            if (number == string.Empty)
                            {
                                number = e.Number.ToString();
                            }

                            TypeExtraHourDto? typeExtraHour = this._logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);

                            // The type code and description fall back to empty strings when the
                            // type is not in the cache.
                            dtData.Rows.Add(new object[] { number, name, typeExtraHour?.Code ?? string.Empty, typeExtraHour?.Description ?? string.Empty, extraHour.DateOfProccess.ToString("yyyyMMdd"), extraHour.Quantity.ToString(), TimeSpan.Zero });
                        }
                    }
                }
            }

            return dtData;
        }

        /// <summary>
        /// Writes a semicolon-separated file with a fixed header and one line per row, in UTF-8
        /// with a byte-order mark, overwriting any existing file. Values are not quoted, so a value
        /// containing a semicolon would split into two columns.
        /// </summary>
        public void GenerateFileAllDataToCsv(string fileName, DataTable dtData)
        {
            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                // Write header
                sw.WriteLine("DocEntry;U_CodFunc;U_CodMod;U_DescrMod;U_DataRef;U_Qtd;U_Percent;U_Valor");

                // Write data rows
                int docEntry = 1;
                // DocEntry is a 1-based running row number. The description, percent and value
                // columns are always left empty.
                foreach (DataRow row in dtData.Rows)
                {
                    string line = string.Join(";", new string[]
                    {
                        docEntry.ToString(),
                        row["rhEmployeeNumber"].ToString(),
                        row["codereason"].ToString(),
                        "",
                        row["date"].ToString(),
                        row["quantity"].ToString(),
                        "",
                        ""
                    });
                    sw.WriteLine(line);
                    docEntry++;
                }
            }
        }

        /// <summary>
        /// Runs the general report query for one employee and the range, and flattens its daily
        /// summary rows into a 10-column table for the Excel writer below. Only dtResumes is read;
        /// the other tables are filled by the report call and then dropped.
        /// </summary>
        public DataTable GetDralariaMovementsData(string idEmployee, DateTime startDate, DateTime endDate)
        {
            DataTable res = new DataTable();
            res.Columns.Add("number", typeof(string));
            res.Columns.Add("name", typeof(string));
            res.Columns.Add("date", typeof(DateTime));
            res.Columns.Add("mov1", typeof(string));
            res.Columns.Add("mov2", typeof(string));
            res.Columns.Add("mov3", typeof(string));
            res.Columns.Add("mov4", typeof(string));
            res.Columns.Add("state", typeof(string));
            res.Columns.Add("absence", typeof(string));
            res.Columns.Add("accessPlace", typeof(string));

            ArrayList ids = new ArrayList() { Guid.Parse(idEmployee) };

            DataTable dtMovs = new DataTable();
            DataTable dtHasMov = new DataTable();
            DataTable dtHasMovNotJust = new DataTable();
            DataTable dtMovsNotJust = new DataTable();
            DataTable dtSchedule = new DataTable();
            DataTable dtMovs1 = new DataTable();
            DataTable dtHasAmov = new DataTable();
            DataTable dtResumes = new DataTable();
            DataTable dtEmpSuper = new DataTable();
            DataTable dtEmployees = new DataTable();
            DataTable dtHoliday = new DataTable();

            // The flags and the absence-colour parameter are passed as they stand. The tables are
            // created above because ConsultData takes them by reference.
            global::Reporting.logicReportGeneral.ConsultData(this._logic, ids, startDate, endDate,
               this._logic.Parameters.ParametersDto.ShowAbsencesColor, false, false, true, false,
               false, ref dtResumes, ref dtMovs1, ref dtMovs, ref dtHasMov, ref dtHasMovNotJust, ref dtMovsNotJust, ref dtSchedule,
                ref dtEmpSuper, ref dtHasAmov, ref dtEmployees, ref dtHoliday, false, false, false, false, false, false, false, false);


            foreach(DataRow dr in dtResumes.Rows)
            {
                // exists
                if (SharedUtils.GetBool(dr["exists"], true))
                {
                    // A blank payroll number falls back to the internal number, as elsewhere in
                    // this class.
                    string number = dr["rhEmployeeNumber"].ToString().Trim();
                    if (string.IsNullOrEmpty(number))
                    {
                        number = dr["number"].ToString();
                    }
                    string name = dr["name"].ToString();
                    DateTime date = Convert.ToDateTime(dr["date"]);
                    string mov1 = dr["movEntry1"].ToString();
                    string mov2 = dr["movExit1"].ToString();
                    string mov3 = dr["movEntry2"].ToString();
                    string mov4 = dr["movExit2"].ToString();
                    string state;
                    // State priority: lateness first, then absence, then vacation, otherwise
                    // presence. A day that is both late and absent is reported as Atraso.
                    if (dr["late"].ToString() != "00:00" && dr["late"].ToString() != "")
                    {
                        state = "Atraso";
                    }
                    else if (dr["hasAbsences"].ToString() == "S")
                    {
                        state = "Ausência";
                    }
                    else if (dr["hasVacations"].ToString() == "S")
                    {
                        state = "Férias";
                    }
                    else
                    {
                        state = "Presença";
                    }
                    string absence = dr["absenceInfo"].ToString();
                    // accessPlace is always empty. The column is kept so the export has its fixed
                    // layout.
                    string accessPlace = string.Empty;

                    res.Rows.Add(new object[] { number, name, date, mov1, mov2, mov3, mov4, state, absence, accessPlace });
                }
            }

            return res;
        }
        /// <summary>
        /// Copies the rows into a table with Portuguese headers and writes it as an Excel file
        /// through Utils.GenerateExcelFile. The date cell is parsed from its string form in the
        /// current culture.
        /// </summary>
        public void GenerateFileDralariaMovements(string fileName, DataTable dtData)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID do Trabalhador", typeof(string));
            dt.Columns.Add("Nome", typeof(string));
            dt.Columns.Add("Data", typeof(DateTime));
            dt.Columns.Add("Hora de Entrada", typeof(string));
            dt.Columns.Add("Saída para Almoço", typeof(string));
            dt.Columns.Add("Retorno do Almoço", typeof(string));
            dt.Columns.Add("Hora de Saída", typeof(string));
            dt.Columns.Add("Estado", typeof(string));
            dt.Columns.Add("Motivo da Ausência", typeof(string));
            dt.Columns.Add("Local de Acesso", typeof(string));
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                dt.Rows.Add(new object[] { dtData.Rows[i]["number"].ToString(), dtData.Rows[i]["name"].ToString(),
                    Convert.ToDateTime(dtData.Rows[i]["date"].ToString()),
                    dtData.Rows[i]["mov1"].ToString(), dtData.Rows[i]["mov2"].ToString(),
                    dtData.Rows[i]["mov3"].ToString(), dtData.Rows[i]["mov4"].ToString(),
                    dtData.Rows[i]["state"].ToString(), dtData.Rows[i]["absence"].ToString(),
                    dtData.Rows[i]["accessPlace"].ToString()});
            }

            Utils.GenerateExcelFile(this._logic, fileName, dt);
        }
    }
}
