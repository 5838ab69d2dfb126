using time.track.logic;
using System;
using System.Collections;
using System.Data;
using track.infrastructure.logging;

namespace Reporting
{
    /// <summary>
    /// Builds one row per pair of consecutive punches by the same employee on the same day on a
    /// device; an unpaired punch gets a row with no exit and zero time.
    /// </summary>
    public class logicReportAccumulatedPerDevice
    {
        /// <summary>
        /// Both tables passed by ref are replaced with new ones; returns the same table as result.
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdDevices, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedDevices)
        {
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
                foreach (string s in selectedIdDevices)
                {
                    System.Data.DataTable ss;
                    // Rows are taken in the order returned; pairing assumes they come grouped by
                    // employee and sorted by date.
                    ss = pLogic.DbMethods.GetLastDeviceMovimentsWithoutWorkCodeFrominterval(s, searchStart, searchStop);
                    // An empty id marks "no open entry punch"; every id compared here must be
                    // non-empty.
                    string ei = "";
                    DateTime ed = DateTime.Now;
                    DataRow ef = null;
                    foreach (DataRow sd in ss.Rows)
                    {
                        string sei = sd["idEmployees"].ToString();
                        DateTime sed = Convert.ToDateTime(sd["date"]);
                        if (ei == "")
                        {
                            ed = sed;
                            ei = sei;
                            ef = sd;
                        }
                        else
                        {
                            // The inner date test repeats this one and is always true when
                            // reached.
                            if (sei == ei && ed.Date == sed.Date)
                            {
                                if (ed.Date == sed.Date)
                                {
                                    // Example: entry 08:00, exit 12:30 gives "04:30" and 270
                                    // minutes; a span over 24 hours would lose its days in "hh".
                                    TimeSpan dif = sed - ed;
                                    result.Rows.Add(new object[] { s, sd["deviceName"].ToString(), sei, sd["number"].ToString(), sd["name"].ToString(), sd["depName"].ToString(), sed.ToString("yyyy-MM-dd"), Utils.GetWeekDayName(sed), Utils.GetWeekCalc(sed), ed.ToString("HH:mm"), sed.ToString("HH:mm"), dif.ToString(@"hh\:mm"), "", dif.TotalMinutes });
                                    // Each device is listed once, only if it produced a row.
                                    if (selectedDevices.Select(string.Format("idDevices = '{0}'", s)).Length == 0)
                                    {
                                        selectedDevices.Rows.Add(new object[] { s, sd["deviceName"].ToString() });
                                    }
                                    // After a pair the next punch starts a new entry, so punches
                                    // pair as 1-2, 3-4.
                                    ei = "";
                                }
                            }
                            else
                            {
                                // A change of employee or day closes the open entry as a lone
                                // punch, and the current punch opens the next entry.
                                result.Rows.Add(new object[] { s, ef["deviceName"].ToString(), ei, ef["number"].ToString(), ef["name"].ToString(), ef["depName"].ToString(), ed.ToString("yyyy-MM-dd"), Utils.GetWeekDayName(ed), Utils.GetWeekCalc(ed), ed.ToString("HH:mm"), "", "00:00", "", 0 });
                                if (selectedDevices.Select(string.Format("idDevices = '{0}'", s)).Length == 0)
                                {
                                    selectedDevices.Rows.Add(new object[] { s, sd["deviceName"].ToString() });
                                }
                                ed = sed;
                                ei = sei;
                                ef = sd;
                            }
                        }
                    }
                    // A trailing open entry would otherwise be lost when the device's rows end.
                    if (ei != "")
                    {
                        result.Rows.Add(new object[] { s, ef["deviceName"].ToString(), ei, ef["number"].ToString(), ef["name"].ToString(), ef["depName"].ToString(), ed.ToString("yyyy-MM-dd"), Utils.GetWeekDayName(ed), Utils.GetWeekCalc(ed), ed.ToString("HH:mm"), "", "00:00", "", 0 });
                        if (selectedDevices.Select(string.Format("idDevices = '{0}'", s)).Length == 0)
                        {
                            selectedDevices.Rows.Add(new object[] { s, ef["deviceName"].ToString() });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops all remaining devices; rows added so far are kept and
                // returned.
                AppLog.Log.Error("", ex);
            }
            return result;
        }
    }
}
