/*
 * Builds a weekly time report per device. Each selected device first gets one row per week number
 * reached by the days of the search range. Each of those weeks is then filled, department by
 * department, from a single movement table loaded once. For every department that has punches, the
 * result gets a header row, then one row per employee whose punches are rounded to the half hour
 * and paired into minutes per weekday, then a closing total row. Per-day minutes come from
 * CalcNumberMinutes and the punch text from ListDateTimeToString, and both are recomputed each
 * time a punch is added. Both ref tables are rebuilt, totalFinal becomes the sum of all block
 * totals, and weeks without any punch are removed from selectedDevicesWeeks before returning.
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
    /// <summary>
    /// Report Consult class.
    /// </summary>
    public class logicReportEmployeesByDevice
    {
        //Consulta SQL com os RESULTADOS
        public static DataTable ConsultData(Logic pLogic, Dictionary<string, string> selectedIdDevices, System.Collections.ArrayList selectedDepartments, string listIdEmployees, string listIdDevices, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedDevicesWeeks, ref int totalFinal)
        {
            // The caller's tables are replaced. The same result is also returned.
            result = new DataTable();

            // Every row added to this table passes 45 values in this exact order: eight identity
            // columns, five columns for each weekday from Monday to Sunday, then the two weekly
            // total columns. Adding, removing or moving a column means changing the header,
            // employee and total row arrays together.
            result.Columns.Add("idDevices", typeof(string));
            result.Columns.Add("deviceName", typeof(string));
            result.Columns.Add("idEmployees", typeof(string));
            result.Columns.Add("number", typeof(Int32));
            result.Columns.Add("rhEmployeeNumber", typeof(string));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            // Week number copied from the selectedDevicesWeeks row. Together with idDevices and
            // idEmployees, it is the key used to find an employee's row again.
            result.Columns.Add("week", typeof(Int32));
            //
            result.Columns.Add("mondayDate", typeof(string));
            // Stores the list object itself rather than its values. The employee loop casts it
            // back and adds punches to it in place, and every row gets its own new list, so rows
            // never share one.
            result.Columns.Add("mondayMovs", typeof(List<DateTime>));
            result.Columns.Add("mondayMovsStr", typeof(string));
            // Minutes worked that day as a whole number. The matching Str column holds the same
            // value formatted through Utils.TimeSpanToHourFormat, except on header and total rows,
            // where it stays empty.
            result.Columns.Add("mondayTotal", typeof(Int32));
            result.Columns.Add("mondayTotalStr", typeof(string));
            //
            result.Columns.Add("tuesdayDate", typeof(string));
            result.Columns.Add("tuesdayMovs", typeof(List<DateTime>));
            result.Columns.Add("tuesdayMovsStr", typeof(string));
            result.Columns.Add("tuesdayTotal", typeof(Int32));
            result.Columns.Add("tuesdayTotalStr", typeof(string));
            //
            result.Columns.Add("wednesdayDate", typeof(string));
            result.Columns.Add("wednesdayMovs", typeof(List<DateTime>));
            result.Columns.Add("wednesdayMovsStr", typeof(string));
            result.Columns.Add("wednesdayTotal", typeof(Int32));
            result.Columns.Add("wednesdayTotalStr", typeof(string));
            //
            result.Columns.Add("thursdayDate", typeof(string));
            result.Columns.Add("thursdayMovs", typeof(List<DateTime>));
            result.Columns.Add("thursdayMovsStr", typeof(string));
            result.Columns.Add("thursdayTotal", typeof(Int32));
            result.Columns.Add("thursdayTotalStr", typeof(string));
            //
            result.Columns.Add("fridayDate", typeof(string));
            result.Columns.Add("fridayMovs", typeof(List<DateTime>));
            result.Columns.Add("fridayMovsStr", typeof(string));
            result.Columns.Add("fridayTotal", typeof(Int32));
            result.Columns.Add("fridayTotalStr", typeof(string));
            //
            result.Columns.Add("saturdayDate", typeof(string));
            result.Columns.Add("saturdayMovs", typeof(List<DateTime>));
            result.Columns.Add("saturdayMovsStr", typeof(string));
            result.Columns.Add("saturdayTotal", typeof(Int32));
            result.Columns.Add("saturdayTotalStr", typeof(string));
            //
            result.Columns.Add("sundayDate", typeof(string));
            result.Columns.Add("sundayMovs", typeof(List<DateTime>));
            result.Columns.Add("sundayMovsStr", typeof(string));
            result.Columns.Add("sundayTotal", typeof(Int32));
            result.Columns.Add("sundayTotalStr", typeof(string));
            //
            result.Columns.Add("total", typeof(Int32));
            result.Columns.Add("totalStr", typeof(string));






            // One row per device and per week number. Each weekday column holds its date only if
            // that day falls inside the search range.
            selectedDevicesWeeks = new DataTable();

            // Row count at insert time. The removal loop at the end finds rows by this value.
            selectedDevicesWeeks.Columns.Add("id", typeof(Int32));
            selectedDevicesWeeks.Columns.Add("idDevices", typeof(string));
            selectedDevicesWeeks.Columns.Add("name", typeof(string));
            // Week number from Utils.GetWeekCalc. The pair of idDevices and this number identifies
            // a row, so each device has at most one row per week number.
            selectedDevicesWeeks.Columns.Add("number", typeof(Int32));
            // Each weekday column holds a yyyy-MM-dd date or an empty string. Later code reads an
            // empty string as "that day is outside the search range".
            selectedDevicesWeeks.Columns.Add("monday", typeof(string));
            selectedDevicesWeeks.Columns.Add("tuesday", typeof(string));
            selectedDevicesWeeks.Columns.Add("wednesday", typeof(string));
            selectedDevicesWeeks.Columns.Add("thursday", typeof(string));
            selectedDevicesWeeks.Columns.Add("friday", typeof(string));
            selectedDevicesWeeks.Columns.Add("saturday", typeof(string));
            selectedDevicesWeeks.Columns.Add("sunday", typeof(string));

            // The dictionary key is the device id written into idDevices, and the value is the
            // device name written into name. Every device gets the same set of weeks, since the
            // day loop restarts for each one.
            foreach (var devices in selectedIdDevices)
            {
                // Walks every day inclusive of both ends, so a partial first or last week leaves
                // some weekday columns empty.
                for (DateTime i = searchStart; i <= searchStop; i = i.AddDays(1))
                {
                    // Looks for the row of this device and the week of day i. The first day of a
                    // week that is reached creates the row, and later days of the same week fill
                    // it in.
                    DataRow[] rows = selectedDevicesWeeks.Select(string.Format("idDevices = '{0}' AND number = '{1}'", devices.Key, Utils.GetWeekCalc(i)));
                    if (rows.Length == 0)
                    {
                        // The array order is id, idDevices, name, number, then Monday to Sunday,
                        // so each case puts the date in the slot of its own weekday and leaves the
                        // other six empty. For example, a range starting on a Wednesday creates
                        // that week's row with only the wednesday column set.
                        switch (i.DayOfWeek)
                        {
                            // Sunday is the last weekday column, so its date goes in the final
                            // slot of the array.
                            case DayOfWeek.Sunday:
                                // id is the row count at insert time. It stays unique while rows
                                // are only added, and it is later used to remove weeks with no
                                // punches.
                                selectedDevicesWeeks.Rows.Add(new Object[] { selectedDevicesWeeks.Rows.Count, devices.Key, devices.Value, Utils.GetWeekCalc(i), "", "", "", "", "", "", i.ToString("yyyy-MM-dd") });
                                break;
                            case DayOfWeek.Monday:
                                selectedDevicesWeeks.Rows.Add(new Object[] { selectedDevicesWeeks.Rows.Count, devices.Key, devices.Value, Utils.GetWeekCalc(i), i.ToString("yyyy-MM-dd"), "", "", "", "", "", "" });
                                break;
                            case DayOfWeek.Tuesday:
                                selectedDevicesWeeks.Rows.Add(new Object[] { selectedDevicesWeeks.Rows.Count, devices.Key, devices.Value, Utils.GetWeekCalc(i), "", i.ToString("yyyy-MM-dd"), "", "", "", "", "" });
                                break;
                            case DayOfWeek.Wednesday:
                                selectedDevicesWeeks.Rows.Add(new Object[] { selectedDevicesWeeks.Rows.Count, devices.Key, devices.Value, Utils.GetWeekCalc(i), "", "", i.ToString("yyyy-MM-dd"), "", "", "", "" });
                                break;
                            case DayOfWeek.Thursday:
                                selectedDevicesWeeks.Rows.Add(new Object[] { selectedDevicesWeeks.Rows.Count, devices.Key, devices.Value, Utils.GetWeekCalc(i), "", "", "", i.ToString("yyyy-MM-dd"), "", "", "" });
                                break;
                            case DayOfWeek.Friday:
                                selectedDevicesWeeks.Rows.Add(new Object[] { selectedDevicesWeeks.Rows.Count, devices.Key, devices.Value, Utils.GetWeekCalc(i), "", "", "", "", i.ToString("yyyy-MM-dd"), "", "" });
                                break;
                            case DayOfWeek.Saturday:
                                selectedDevicesWeeks.Rows.Add(new Object[] { selectedDevicesWeeks.Rows.Count, devices.Key, devices.Value, Utils.GetWeekCalc(i), "", "", "", "", "", i.ToString("yyyy-MM-dd"), "" });
                                break;
                        }
                    }
                    else
                    {
                        // The week row already exists, so only this day's column is set. Since
                        // days advance one at a time, each column is written at most once per
                        // device.
                        switch (i.DayOfWeek)
                        {
                            case DayOfWeek.Sunday:
                                rows[0]["sunday"] = i.ToString("yyyy-MM-dd");
                                break;
                            case DayOfWeek.Monday:
                                rows[0]["monday"] = i.ToString("yyyy-MM-dd");
                                break;
                            case DayOfWeek.Tuesday:
                                rows[0]["tuesday"] = i.ToString("yyyy-MM-dd");
                                break;
                            case DayOfWeek.Wednesday:
                                rows[0]["wednesday"] = i.ToString("yyyy-MM-dd");
                                break;
                            case DayOfWeek.Thursday:
                                rows[0]["thursday"] = i.ToString("yyyy-MM-dd");
                                break;
                            case DayOfWeek.Friday:
                                rows[0]["friday"] = i.ToString("yyyy-MM-dd");
                                break;
                            case DayOfWeek.Saturday:
                                rows[0]["saturday"] = i.ToString("yyyy-MM-dd");
                                break;
                        }
                    }
                }
            }
            // Everything from here on writes into tables the caller already holds through the ref
            // parameters.
            try
            {
                // Reset before any block is added, so the caller receives only this call's sum
                // even if totalFinal came in with a value.
                totalFinal = 0;
                // Ids of week rows in which no department had a punch on this device.
                List< int > idRemove = new List<int>() ;
                // Fetched once for the whole range, then filtered in memory per week, department
                // and device.
                DataTable allMovements = pLogic.DbMethods.GetEmployeesMovimentsWithoutWorkCodeFromintervalAndFilterByDevices(listIdEmployees, listIdDevices, searchStart, searchStop,false);
                // Rows are visited in insertion order: device by device, and within a device, in
                // the order each week was first reached. Result blocks are appended in this same
                // order.
                foreach (DataRow rowWeek in selectedDevicesWeeks.Rows)
                {
                    bool addIdRemove = false;
                    // The same week row is scanned once per department, so one week can produce
                    // several blocks, one for each department with punches. The ArrayList items
                    // are cast to string by the foreach.
                    foreach (string rowDep in selectedDepartments)
                    {
                        // Year 2000 is a sentinel meaning "no day set yet". The checks below rely
                        // on no real week date falling in that year.
                        DateTime searchStartByDevices = new DateTime(2000, 1, 1);
                        // The stop also starts at the sentinel, but every week row was created
                        // with at least one filled day, so both bounds are set before use.
                        DateTime searchStopByDevices = new DateTime(2000, 1, 1);

                        // Start is the first filled weekday of the row and stop is the last. The
                        // days are checked Monday through Sunday.
                        if (rowWeek["monday"].ToString() != "")
                        {
                            // Monday is checked first, so when it is set it is both the start and,
                            // for now, the stop.
                            searchStartByDevices = Convert.ToDateTime(rowWeek["monday"].ToString());
                            searchStopByDevices = Convert.ToDateTime(rowWeek["monday"].ToString());
                        }
                        if (rowWeek["tuesday"].ToString() != "")
                        {
                            // Only the first filled day sets the start, because once a start is
                            // set its year is no longer 2000.
                            if (searchStartByDevices.Year == 2000)
                            {
                                searchStartByDevices = Convert.ToDateTime(rowWeek["tuesday"].ToString());
                            }
                            // Each later filled day overwrites the stop, so it ends as the last
                            // filled day.
                            searchStopByDevices = Convert.ToDateTime(rowWeek["tuesday"].ToString());
                        }
                        if (rowWeek["wednesday"].ToString() != "")
                        {
                            if (searchStartByDevices.Year == 2000)
                            {
                                searchStartByDevices = Convert.ToDateTime(rowWeek["wednesday"].ToString());
                            }
                            searchStopByDevices = Convert.ToDateTime(rowWeek["wednesday"].ToString());
                        }
                        if (rowWeek["thursday"].ToString() != "")
                        {
                            if (searchStartByDevices.Year == 2000)
                            {
                                searchStartByDevices = Convert.ToDateTime(rowWeek["thursday"].ToString());
                            }
                            searchStopByDevices = Convert.ToDateTime(rowWeek["thursday"].ToString());
                        }
                        if (rowWeek["friday"].ToString() != "")
                        {
                            if (searchStartByDevices.Year == 2000)
                            {
                                searchStartByDevices = Convert.ToDateTime(rowWeek["friday"].ToString());
                            }
                            searchStopByDevices = Convert.ToDateTime(rowWeek["friday"].ToString());
                        }
                        if (rowWeek["saturday"].ToString() != "")
                        {
                            if (searchStartByDevices.Year == 2000)
                            {
                                searchStartByDevices = Convert.ToDateTime(rowWeek["saturday"].ToString());
                            }
                            searchStopByDevices = Convert.ToDateTime(rowWeek["saturday"].ToString());
                        }
                        if (rowWeek["sunday"].ToString() != "")
                        {
                            if (searchStartByDevices.Year == 2000)
                            {
                                searchStartByDevices = Convert.ToDateTime(rowWeek["sunday"].ToString());
                            }
                            // Sunday is checked last, so when it is filled it is always the stop.
                            searchStopByDevices = Convert.ToDateTime(rowWeek["sunday"].ToString());
                        }

                        DataRow[] devicesRows;
                        // The stop moves to 23:59:59 of the last day, so punches later in that day
                        // are included.
                        searchStopByDevices = searchStopByDevices.AddDays(1);
                        // For example, a last day at 00:00 becomes 23:59:59 of that same day after
                        // these two steps.
                        searchStopByDevices = searchStopByDevices.AddSeconds(-1);

                        // Both bounds are exclusive, so a punch exactly at midnight of the first
                        // day, or at 23:59:59 of the last, is not matched.
                        devicesRows = allMovements.Select(string.Format("idDepartment = '{0}' AND device = '{1}' AND date > '{2}' AND date < '{3}' ", rowDep, rowWeek["idDevices"], searchStartByDevices, searchStopByDevices));

                        // A department with no punches on this device in this week adds nothing,
                        // neither a header nor a total row, and does not keep the week.
                        if (devicesRows != null && devicesRows.Length > 0)
                        {
                            // Marks this week row to be kept in selectedDevicesWeeks.
                            addIdRemove = true;
                            // Header row for a department block. It carries the department name in
                            // place of an employee and uses an empty Guid as its id.
                            result.Rows.Add(new Object[] { devicesRows[0]["device"].ToString(), devicesRows[0]["deviceName"].ToString(), Guid.Empty.ToString(), 0, "", devicesRows[0]["depName"].ToString(), devicesRows[0]["depName"].ToString(),
                            Convert.ToInt32(rowWeek["number"]),
                                
                                rowWeek["monday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["tuesday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["wednesday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["thursday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["friday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["saturday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["sunday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                0, string.Empty});

                            // Minutes for this department block only. It starts at 0 for each
                            // department, and each day update swaps that day's old value for its
                            // new one, so it keeps matching the current day totals changed in this
                            // block.
                            int sumTotalLastForEach = 0;

                            // Punches are sorted by employee and then by time. The pairing in
                            // CalcNumberMinutes assumes each day's list arrives in time order.
                            foreach (DataRow returnRow in Utils.OrderDataTable(devicesRows.CopyToDataTable(), "idEmployees, date").Rows)
                            {
                                

                                // Looks up this employee's row for the week and device, so every
                                // punch of the same employee in the block is accumulated into one
                                // row.
                                DataRow[] rowsEmployees = result.Select(string.Format("idEmployees = '{0}' AND week = '{1}' AND idDevices = '{2}'", returnRow["idEmployees"], rowWeek["number"], rowWeek["idDevices"]));
                                // The first punch of an employee creates a row with empty lists,
                                // zero minutes and "00:00" strings, placed after the department
                                // header.
                                if (rowsEmployees == null || rowsEmployees.Length == 0)
                                {
                                    // Device id and name come from the week row, the employee
                                    // fields come from the punch, and the week is the week row's
                                    // number.
                                    result.Rows.Add(new Object[] { rowWeek["idDevices"].ToString(), rowWeek["name"].ToString(), returnRow["idEmployees"].ToString(), Convert.ToInt32(returnRow["number"]), returnRow["rhEmployeeNumber"].ToString(), returnRow["name"].ToString(), returnRow["depName"].ToString(),
                                Convert.ToInt32(rowWeek["number"]),
                                
                                rowWeek["monday"].ToString(), new List<DateTime>(), string.Empty, 0, "00:00",
                                rowWeek["tuesday"].ToString(), new List<DateTime>(), string.Empty, 0, "00:00",
                                rowWeek["wednesday"].ToString(), new List<DateTime>(), string.Empty, 0, "00:00",
                                rowWeek["thursday"].ToString(), new List<DateTime>(), string.Empty, 0, "00:00",
                                rowWeek["friday"].ToString(), new List<DateTime>(), string.Empty, 0, "00:00",
                                rowWeek["saturday"].ToString(), new List<DateTime>(), string.Empty, 0, "00:00",
                                rowWeek["sunday"].ToString(), new List<DateTime>(), string.Empty, 0, "00:00",
                                0, "00:00"});
                                    // Read back after the insert, so the same row object is
                                    // updated in the code below.
                                    rowsEmployees = result.Select(string.Format("idEmployees = '{0}' AND week = '{1}' AND idDevices = '{2}'", returnRow["idEmployees"], rowWeek["number"], rowWeek["idDevices"]));
                                }

                                // After the read-back this holds, so every punch reaches the
                                // update below.
                                if (rowsEmployees != null && rowsEmployees.Length > 0)
                                {
                                    // The cast returns the list stored in the row, so adding a
                                    // punch below also changes the row's list before it is written
                                    // back.
                                    List<DateTime> mondayMovs = (List<DateTime>)rowsEmployees[0]["mondayMovs"];
                                    // Day totals are read as whole minutes and start at 0 on a new
                                    // row.
                                    Int32 totalMonday = Convert.ToInt32(rowsEmployees[0]["mondayTotal"]);

                                    List<DateTime> tuesdayMovs = (List<DateTime>)rowsEmployees[0]["tuesdayMovs"];
                                    Int32 totalTuesday = Convert.ToInt32(rowsEmployees[0]["tuesdayTotal"]);

                                    List<DateTime> wednesdayMovs = (List<DateTime>)rowsEmployees[0]["wednesdayMovs"];
                                    Int32 totalWednesday = Convert.ToInt32(rowsEmployees[0]["wednesdayTotal"]);

                                    List<DateTime> thursdayMovs = (List<DateTime>)rowsEmployees[0]["thursdayMovs"];
                                    Int32 totalThursday = Convert.ToInt32(rowsEmployees[0]["thursdayTotal"]);

                                    List<DateTime> fridayMovs = (List<DateTime>)rowsEmployees[0]["fridayMovs"];
                                    Int32 totalFriday = Convert.ToInt32(rowsEmployees[0]["fridayTotal"]);

                                    List<DateTime> saturdayMovs = (List<DateTime>)rowsEmployees[0]["saturdayMovs"];
                                    Int32 totalSaturday = Convert.ToInt32(rowsEmployees[0]["saturdayTotal"]);

                                    List<DateTime> sundayMovs = (List<DateTime>)rowsEmployees[0]["sundayMovs"];
                                    Int32 totalSunday = Convert.ToInt32(rowsEmployees[0]["sundayTotal"]);

                                    // Weekly minutes for this employee so far, adjusted below by
                                    // the change of the one day that receives the punch.
                                    Int32 total = Convert.ToInt32(rowsEmployees[0]["total"]);

                                    // The punch is rounded to the half hour: minutes 0 to 14
                                    // become :00, 15 to 44 become :30, and 45 or more round up to
                                    // the next hour. For example, 08:47 becomes 09:00 and 08:20
                                    // becomes 08:30.
                                    DateTime punchTime = Convert.ToDateTime(returnRow["date"]);

                                    //Check if has more than 15 min of delay
                                    Int32 hour = punchTime.Hour;
                                    // Hour and minute are rounded separately from the date.
                                    // Seconds are dropped, since the time is rebuilt from these
                                    // two values only.
                                    Int32 minute = punchTime.Minute;

                                    //Check if has greater than 45 min of minutes
                                    if (minute >= 45)
                                    {
                                        // A punch at 23:45 or later makes the hour 24. It becomes
                                        // the midnight that ends the day and stays in that day's list.
                                        hour += 1;
                                        minute = 0;
                                    }
                                    //or if the minutes is greater than 15
                                    else if (minute >= 15)
                                    {
                                        // For example, 08:15 and 08:44 both become 08:30.
                                        minute = 30;
                                    }
                                    //else the minutes are 0
                                    else
                                    {
                                        // For example, 08:14 becomes 08:00.
                                        minute = 0;
                                    }

                                    // The weekday is taken from the original punch, before
                                    // rebuilding, so the rounded time always goes into its own
                                    // day's list.
                                    DayOfWeek punchDay = punchTime.DayOfWeek;
                                    // Adding hour 24 to the date gives the next midnight, which
                                    // CalcNumberMinutes subtracts like any other time. For
                                    // example, a pair from 22:00 to that midnight counts 120
                                    // minutes.
                                    punchTime = punchTime.Date.AddHours(hour).AddMinutes(minute);

                                    // All seven weekdays have a case, so every punch lands in
                                    // exactly one list.
                                    switch (punchDay)
                                    {
                                        case DayOfWeek.Sunday:
                                            // Punches arrive sorted by time, and rounding keeps
                                            // their order, so the list stays in time order. For
                                            // example, Sunday punches at 08:10 and 12:20 become
                                            // 08:00 and 12:30 and give 270 minutes.
                                            sundayMovs.Add(punchTime);
                                            // The whole day is recomputed from all its punches,
                                            // and the previous day value is swapped out of both
                                            // running totals.
                                            int sunDayMinutes = CalcNumberMinutes(sundayMovs);

                                            // For example, with a weekly total of 600 and a Sunday
                                            // total of 240, a new Sunday value of 270 gives 600 -
                                            // 240 + 270 = 630.
                                            total = (total - totalSunday) + sunDayMinutes;
                                            sumTotalLastForEach = (sumTotalLastForEach - totalSunday) + sunDayMinutes;
                                            // Keeps the new day value, so the write-back below and
                                            // the next punch on this day both see it.
                                            totalSunday = sunDayMinutes;

                                            break;

                                        case DayOfWeek.Monday:
                                            // Same steps as Sunday: the punch is appended, the day
                                            // is recomputed from its whole list, and the old day
                                            // value is swapped out of both totals.
                                            mondayMovs.Add(punchTime);
                                            int monDayMinutes = CalcNumberMinutes(mondayMovs);

                                            total = (total - totalMonday) + monDayMinutes;
                                            sumTotalLastForEach = (sumTotalLastForEach - totalMonday) + monDayMinutes;
                                            totalMonday = monDayMinutes;

                                            break;

                                        case DayOfWeek.Tuesday:
                                            tuesdayMovs.Add(punchTime);
                                            int tuesDayMinutes = CalcNumberMinutes(tuesdayMovs);

                                            total = (total - totalTuesday) + tuesDayMinutes;
                                            sumTotalLastForEach = (sumTotalLastForEach - totalTuesday) + tuesDayMinutes;
                                            totalTuesday = tuesDayMinutes;

                                            break;

                                        case DayOfWeek.Wednesday:
                                            wednesdayMovs.Add(punchTime);
                                            int wednesDayMinutes = CalcNumberMinutes(wednesdayMovs);

                                            total = (total - totalWednesday) + wednesDayMinutes;
                                            sumTotalLastForEach = (sumTotalLastForEach - totalWednesday) + wednesDayMinutes;
                                            totalWednesday = wednesDayMinutes;

                                            break;

                                        case DayOfWeek.Thursday:
                                            thursdayMovs.Add(punchTime);
                                            int thursdayMinutes = CalcNumberMinutes(thursdayMovs);

                                            total = (total - totalThursday) + thursdayMinutes;
                                            sumTotalLastForEach = (sumTotalLastForEach - totalThursday) + thursdayMinutes;
                                            totalThursday = thursdayMinutes;

                                            break;

                                        case DayOfWeek.Friday:
                                            fridayMovs.Add(punchTime);
                                            int fridayMinutes = CalcNumberMinutes(fridayMovs);

                                            total = (total - totalFriday) + fridayMinutes;
                                            sumTotalLastForEach = (sumTotalLastForEach - totalFriday) + fridayMinutes;
                                            totalFriday = fridayMinutes;

                                            break;

                                        case DayOfWeek.Saturday:
                                            saturdayMovs.Add(punchTime);
                                            int saturdayMinutes = CalcNumberMinutes(saturdayMovs);

                                            total = (total - totalSaturday) + saturdayMinutes;
                                            sumTotalLastForEach = (sumTotalLastForEach - totalSaturday) + saturdayMinutes;
                                            totalSaturday = saturdayMinutes;

                                            break;

                                    }

                                    // All days are written back even though only one day changed.
                                    // The list objects are the same references read above.
                                    rowsEmployees[0]["mondayMovs"] = mondayMovs;
                                    // For example, punches at 08:00 and 12:30 give "08:00 -
                                    // 12:30", while a single punch gives "08:00*".
                                    rowsEmployees[0]["mondayMovsStr"] = ListDateTimeToString(mondayMovs);
                                    rowsEmployees[0]["mondayTotal"] = totalMonday;
                                    // new TimeSpan(0, minutes, 0) takes hours, minutes and
                                    // seconds, so values over 59 minutes carry into hours. For
                                    // example, 510 minutes becomes 8 hours 30 minutes.
                                    rowsEmployees[0]["mondayTotalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, totalMonday, 0));
                                    
                                    rowsEmployees[0]["tuesdayMovs"] = tuesdayMovs;
                                    rowsEmployees[0]["tuesdayMovsStr"] = ListDateTimeToString(tuesdayMovs);
                                    rowsEmployees[0]["tuesdayTotal"] = totalTuesday;
                                    rowsEmployees[0]["tuesdayTotalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, totalTuesday, 0));

                                    rowsEmployees[0]["wednesdayMovs"] = wednesdayMovs;
                                    rowsEmployees[0]["wednesdayMovsStr"] = ListDateTimeToString(wednesdayMovs);
                                    rowsEmployees[0]["wednesdayTotal"] = totalWednesday;
                                    rowsEmployees[0]["wednesdayTotalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, totalWednesday, 0));

                                    rowsEmployees[0]["thursdayMovs"] = thursdayMovs;
                                    rowsEmployees[0]["thursdayMovsStr"] = ListDateTimeToString(thursdayMovs);
                                    rowsEmployees[0]["thursdayTotal"] = totalThursday;
                                    rowsEmployees[0]["thursdayTotalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, totalThursday, 0));

                                    rowsEmployees[0]["fridayMovs"] = fridayMovs;
                                    rowsEmployees[0]["fridayMovsStr"] = ListDateTimeToString(fridayMovs);
                                    rowsEmployees[0]["fridayTotal"] = totalFriday;
                                    rowsEmployees[0]["fridayTotalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, totalFriday, 0));

                                    rowsEmployees[0]["saturdayMovs"] = saturdayMovs;
                                    rowsEmployees[0]["saturdayMovsStr"] = ListDateTimeToString(saturdayMovs);
                                    rowsEmployees[0]["saturdayTotal"] = totalSaturday;
                                    rowsEmployees[0]["saturdayTotalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, totalSaturday, 0));

                                    rowsEmployees[0]["sundayMovs"] = sundayMovs;
                                    rowsEmployees[0]["sundayMovsStr"] = ListDateTimeToString(sundayMovs);
                                    rowsEmployees[0]["sundayTotal"] = totalSunday;
                                    rowsEmployees[0]["sundayTotalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, totalSunday, 0));

                                    // The weekly total is rewritten after every punch, so the row
                                    // stays consistent after each step and not only at the end.
                                    rowsEmployees[0]["total"] = total;
                                    rowsEmployees[0]["totalStr"] = Utils.TimeSpanToHourFormat(new TimeSpan(0, total, 0));
                                }
                            }

                            // Adds this department block's minutes to the grand total and then
                            // appends a "Total" row. That total row uses AppIdentifiers.Default1
                            // as its employee id.
                            totalFinal += sumTotalLastForEach;
                            // Day columns on this row keep empty strings and zero totals. Only the
                            // last two values carry the block's minutes, formatted the same way as
                            // the day totals.
                            result.Rows.Add(new Object[] { devicesRows[0]["device"].ToString(), devicesRows[0]["deviceName"].ToString(), AppIdentifiers.Default1.ToString(), 0, "", "Total", devicesRows[0]["depName"].ToString(),
                            Convert.ToInt32(rowWeek["number"]),
                                
                                rowWeek["monday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["tuesday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["wednesday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["thursday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["friday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["saturday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                rowWeek["sunday"].ToString(), new List<DateTime>(), string.Empty, 0, string.Empty,
                                sumTotalLastForEach, Utils.TimeSpanToHourFormat(new TimeSpan(0, sumTotalLastForEach, 0))});
                        }
                    }
                    // Weeks with no punches in any department are removed after the loop, because
                    // the table cannot be modified while it is being iterated.
                    if (!addIdRemove)
                    {
                        // The row's id is kept, so the row can be removed once both loops have
                        // finished.
                        idRemove.Add(Convert.ToInt32(rowWeek["id"]));
                    }
                }
                // Removal happens only after the loop over selectedDevicesWeeks has finished, and
                // the result table is not touched here.
                foreach (int id in idRemove)
                {
                    // The id column is Int32, so the filter compares it as a number without
                    // quotes.
                    DataRow[] rows = selectedDevicesWeeks.Select(string.Format("id = {0}", id));
                    if (rows != null && rows.Length > 0)
                    {
                        selectedDevicesWeeks.Rows.Remove(rows[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception with an empty message, then rethrows with throw, which keeps
                // the original stack trace. The ref tables may already hold rows added before the
                // failure.
                AppLog.Log.Error("", ex);
                throw;
            }
            // The same object as the ref result, so callers can use either one.
            return result;
        }

        /// <summary>
        /// Joins the times as "HH:mm - HH:mm". An odd count gets a trailing "*" to mark an unpaired
        /// punch.
        /// </summary>
        private static String ListDateTimeToString(List<DateTime> list)
        {
            // An empty list gives an empty string, since zero is even and no star is added.
            String returnStr = "";
            foreach (DateTime time in list)
            {
                // The separator goes before every time except the first, which is recognised by
                // the text still being empty.
                returnStr += (returnStr == "" ? time.ToString("HH:mm") : " - " + time.ToString("HH:mm"));
            }
            // For example, 08:00, 12:00 and 13:00 give "08:00 - 12:00 - 13:00*".
            if (list.Count % 2 != 0)
            {
                returnStr += "*";
            }
            return returnStr;
        }

        /// <summary>
        /// Sums time across consecutive pairs (1st to 2nd, 3rd to 4th, and so on). A trailing
        /// unpaired punch adds nothing. For example, 08:00, 12:00, 13:00, 17:30 gives 510.
        /// </summary>
        private static Int32 CalcNumberMinutes(List<DateTime> list)
        {
            // An empty list, or a single punch, gives 0 minutes.
            TimeSpan calcMinutes = new TimeSpan(0, 0, 0);
            // Starts with no open pair.
            DateTime calcLastMoument = new DateTime(2000, 1, 1);

            foreach (DateTime time in list)
            {
                // Year 2000 marks an open pair start. The dates of real punches never fall in that
                // year.
                if (calcLastMoument.Year != 2000)
                {
                    // Each second punch closes the pair opened by the one before it. The
                    // difference uses full DateTime values, so a pair ending at the next day's
                    // midnight still counts correctly.
                    calcMinutes += time - calcLastMoument;
                    // Back to no open pair, so the next punch starts a new one.
                    calcLastMoument = new DateTime(2000, 1, 1);
                }
                else
                {
                    // The first, third and later odd-position punches open a pair.
                    calcLastMoument = time;
                }
            }
            // The cast drops any fraction of a minute. Punches here are rounded to whole half
            // hours, so the sum is already a whole number of minutes.
            return (int)calcMinutes.TotalMinutes;
        }
    }
}
