/*
 * Builds a per-device attendance report by pairing each device's movements into entry/exit rows
 * for the same employee on the same calendar day. For each requested device it fetches the
 * interval's movements and walks them in the order they come back, holding at most one pending
 * entry. A matching next movement closes the pair with its duration, and anything else flushes the
 * pending entry as an entry-only row. A second table collects each device that produced at least
 * one row. Any exception is logged and swallowed, so the caller may receive a partially filled
 * result.
 */
using time.track.logic;
using System;
using System.Collections;
using System.Data;
using track.infrastructure.logging;

namespace Reporting
{
    public class logicReportAccumulatedPerDevice
    {
        /// <summary>
        /// Fills both ref tables and also returns the result table; callers must read the device
        /// list through the selectedDevices ref argument.
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdDevices, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedDevices)
        {
            // Rows are added below as positional object arrays, so this column order must match
            // every Rows.Add call in this method.
            result = new DataTable();
            result.Columns.Add("idDevices", typeof(System.String));
            result.Columns.Add("deviceName", typeof(System.String));
            result.Columns.Add("idEmployee", typeof(System.String));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(System.String));
            result.Columns.Add("depName", typeof(System.String));
            result.Columns.Add("date", typeof(System.String));
            result.Columns.Add("weekDayName", typeof(System.String));
            result.Columns.Add("weekCalc", typeof(int));
            result.Columns.Add("movEntry1", typeof(System.String));
            result.Columns.Add("movExit1", typeof(System.String));
            result.Columns.Add("efectiveHours", typeof(System.String));
            result.Columns.Add("extraInfo", typeof(System.String));
            result.Columns.Add("efectiveMinutes", typeof(float));
            selectedDevices = new DataTable();
            selectedDevices.Columns.Add("idDevices", typeof(System.String));
            selectedDevices.Columns.Add("name", typeof(System.String));
            try
            {
                // Pairing state is reset per device, so an entry is never paired with a movement
                // from another device.
                foreach (string idDevice in selectedIdDevices)
                {
                    System.Data.DataTable movements;
                    movements = pLogic.DbMethods.GetLastDeviceMovimentsWithoutWorkCodeFrominterval(idDevice, searchStart, searchStop);
                    // An empty entryEmployeeId means no entry is pending, so a movement whose
                    // employee id is itself empty cannot be told apart from that state.
                    string entryEmployeeId = "";
                    // Placeholder only: entryDate is overwritten by the first movement before it
                    // is ever read.
                    DateTime entryDate = DateTime.Now;
                    DataRow entryRow = null;
                    foreach (DataRow movement in movements.Rows)
                    {
                        string employeeId = movement["idEmployees"].ToString();
                        DateTime movementDate = Convert.ToDateTime(movement["date"]);
                        // No pending entry, so this movement opens one.
                        if (entryEmployeeId == "")
                        {
                            entryDate = movementDate;
                            entryEmployeeId = employeeId;
                            entryRow = movement;
                        }
                        else
                        {
                            // Same employee on the same calendar day closes the pair; another
                            // employee, or the same employee on a later day, falls through to the
                            // else branch.
                            if (employeeId == entryEmployeeId && entryDate.Date == movementDate.Date)
                            {
                                if (entryDate.Date == movementDate.Date)
                                {
                                    // The duration is written as "hh:mm" and as total minutes;
                                    // e.g. entry 08:00 and exit 12:30 give "04:30" and 270. Both
                                    // times fall on one calendar day, so the gap stays under 24
                                    // hours.
                                    TimeSpan dif = movementDate - entryDate;
                                    result.Rows.Add(new object[] { idDevice, movement["deviceName"].ToString(), employeeId, movement["number"].ToString(), movement["name"].ToString(), movement["depName"].ToString(), movementDate.ToString("yyyy-MM-dd"), Utils.GetWeekDayName(movementDate), Utils.GetWeekCalc(movementDate), entryDate.ToString("HH:mm"), movementDate.ToString("HH:mm"), dif.ToString(@"hh\:mm"), "", dif.TotalMinutes });
                                    // The filter keeps selectedDevices to one row per device id.
                                    if (selectedDevices.Select(string.Format("idDevices = '{0}'", idDevice)).Length == 0)
                                    {
                                        selectedDevices.Rows.Add(new object[] { idDevice, movement["deviceName"].ToString() });
                                    }
                                    // Clearing the pending entry makes the next movement open a
                                    // new entry rather than pair with this exit.
                                    entryEmployeeId = "";
                                }
                            }
                            else
                            {
                                // The pending entry had no matching exit, so it is written with an
                                // empty exit, "00:00" and 0 minutes, using the details of the
                                // entry's own movement row.
                                result.Rows.Add(new object[] { idDevice, entryRow["deviceName"].ToString(), entryEmployeeId, entryRow["number"].ToString(), entryRow["name"].ToString(), entryRow["depName"].ToString(), entryDate.ToString("yyyy-MM-dd"), Utils.GetWeekDayName(entryDate), Utils.GetWeekCalc(entryDate), entryDate.ToString("HH:mm"), "", "00:00", "", 0 });
                                if (selectedDevices.Select(string.Format("idDevices = '{0}'", idDevice)).Length == 0)
                                {
                                    selectedDevices.Rows.Add(new object[] { idDevice, movement["deviceName"].ToString() });
                                }
                                // The movement that broke the pair becomes the new pending entry.
                                entryDate = movementDate;
                                entryEmployeeId = employeeId;
                                entryRow = movement;
                            }
                        }
                    }
                    // An entry still pending after the last movement is flushed as an entry-only
                    // row.
                    if (entryEmployeeId != "")
                    {
                        result.Rows.Add(new object[] { idDevice, entryRow["deviceName"].ToString(), entryEmployeeId, entryRow["number"].ToString(), entryRow["name"].ToString(), entryRow["depName"].ToString(), entryDate.ToString("yyyy-MM-dd"), Utils.GetWeekDayName(entryDate), Utils.GetWeekCalc(entryDate), entryDate.ToString("HH:mm"), "", "00:00", "", 0 });
                        if (selectedDevices.Select(string.Format("idDevices = '{0}'", idDevice)).Length == 0)
                        {
                            selectedDevices.Rows.Add(new object[] { idDevice, entryRow["deviceName"].ToString() });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, and rows added before the failure remain in both
                // tables.
                AppLog.Log.Error("", ex);
            }
            return result;
        }
    }
}
