/*
 * Builds a table of finished task intervals from time-clock movements, posts them as a JSON array
 * to a remote work-order API, and applies the per-item results back to the database.
 * GetTasksToExport pairs each task-exit movement with the latest earlier movement in a one-day
 * window. A pair counts only when that movement is a task start for the same work code, and it
 * yields one row with the duration in hours. ExportTasks takes that table, serializes its rows and
 * posts them. It then matches each echoed item to a row by task code, date, employee number and
 * duration. A success marks both movements as sent, and a closed-order reply flags the task
 * management as closed. Every instance shares one static HttpClient, which the latest constructor
 * call replaces.
 */
using DataLayer;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Data;
using System.Net.Http;
using System.Threading.Tasks;
using track.domain;
using track.infrastructure.logging;

namespace time.track.logic
{
    /// <summary>
    /// Element of the JSON array returned by the API. ExportTasks reads its four string fields to
    /// find the export row the item answers.
    /// </summary>
    public class SgmTask
    {
        public string workOrderId { get; set; }
        public string date { get; set; }
        public string duration { get; set; }
        public string employeeCode { get; set; }
        /// <summary>
        /// Holds the API's result code and message. ExportTasks acts on result "0" and on result
        /// "5".
        /// </summary>
        public SgmTaskResponse responseData { get; set; }
    }

    public class SgmTaskResponse
    {
        public string result { get; set; }
        public string message { get; set; }
    }

    public class SgmApi
    {
        private readonly HttpMessageHandler handler = new HttpClientHandler();
        private readonly Logic _logic;
        private readonly string _url;

        /// <summary>
        /// Static, so all SgmApi instances post through the client created by whichever constructor
        /// ran last, with that instance's base URL.
        /// </summary>
        private static HttpClient client;

        public SgmApi(Logic logic, string url)
        {
            this._logic = logic;
            this._url = url;
            // The trailing slash makes the relative path "api/WorkOrderEmployeeTimes/Multiple"
            // append to the base path. Without it, URI resolution would replace the base's last
            // segment, so a base ending in "/sgm" would lose "sgm".
            if (!_url.EndsWith("/"))
            {
                _url += "/";
            }

            client = new HttpClient(handler)
            {
                BaseAddress = new Uri(_url),
                Timeout = new TimeSpan(0, 1, 0)
            };
            client.DefaultRequestHeaders.Add("ContentType", "application/json");
        }

        /// <summary>
        /// Returns one row per exit movement that pairs with a task start. With a null selection,
        /// one query covers every task-management code. Otherwise each selected task management is
        /// queried by its own code. The entry and exit movement ids kept in each row are what
        /// ExportTasks later marks as sent.
        /// </summary>
        public DataTable GetTasksToExport(ArrayList selectedIdTaskManagement, DateTime startdate, DateTime endDate, bool byCreated = false, bool onlyNotSent = false)
        {
            DataTable dtExport = new DataTable();
            dtExport.Columns.Add("id", typeof(string));
            dtExport.Columns.Add("idMovimentsEntry", typeof(string));
            dtExport.Columns.Add("idMovimentsExit", typeof(string));
            dtExport.Columns.Add("idTaskManagement", typeof(string));
            dtExport.Columns.Add("taskCode", typeof(string));
            dtExport.Columns.Add("taskName", typeof(string));
            dtExport.Columns.Add("date", typeof(string));
            dtExport.Columns.Add("duration", typeof(decimal));
            dtExport.Columns.Add("number", typeof(string));
            dtExport.Columns.Add("name", typeof(string));

            // Loaded once and used as the lookup from task code to idTaskManagement and name.
            DataTable dtTaskManagement = _logic.DbMethods.getAllTaskManagement("", false, AppIdentifiers.idUsers.ToString(), true, true, true);

            if(selectedIdTaskManagement == null)
            {
                string taskCodeFilter = "";
                foreach (DataRow dr in dtTaskManagement.Rows)
                {
                    // Builds a comma-separated list of quoted codes, for example 'A1', 'B''2',
                    // passed as the code filter of the period query.
                    taskCodeFilter += string.IsNullOrEmpty(taskCodeFilter) ? QuoteLiteral(dr["code"]) : ", " + QuoteLiteral(dr["code"]);
                }

                // With no task-management rows the filter stays empty and the method returns the
                // table with columns only.
                if (!string.IsNullOrEmpty(taskCodeFilter))
                {
                    DataTable dt = _logic.DbMethods.GetEmployeesWithNewExitTaskMovsOnPeriod("", startdate, endDate, byCreated, onlyNotSent, taskCodeFilter);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (var i = 0; i < dt.Rows.Count; i++)
                        {
                            var taskCode = dt.Rows[i]["workcode"].ToString();
                            var taskManagementFilter = dtTaskManagement.Select("code = " + QuoteLiteral(taskCode));

                            // Exit movements whose work code has no task-management row are
                            // skipped.
                            if (taskManagementFilter == null || taskManagementFilter.Length == 0)
                                continue;

                            var idTaskManagement = taskManagementFilter[0]["idTaskManagement"].ToString();
                            var taskName = taskManagementFilter[0]["name"].ToString();

                            TimeSpan totalDuration = new TimeSpan(0, 0, 0);
                            DateTime exitDate = Convert.ToDateTime(dt.Rows[i]["date"]);
                            var idEmployee = dt.Rows[i]["idEmployee"].ToString();
                            var idMovExit = dt.Rows[i]["idMoviments"].ToString();
                            // The window runs from 24 hours before the exit to one second before
                            // it, so the exit movement itself is excluded. The code treats the
                            // table's last row as the candidate entry.
                            DataTable dtEmployeeMoveAux = _logic.DbMethods.GetLastEmployeeMovimentsFromintervalWithWorkCode(idEmployee, exitDate.AddDays(-1), exitDate.AddSeconds(-1), taskCode);
                            if (dtEmployeeMoveAux != null && dtEmployeeMoveAux.Rows.Count > 0 && dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["workCode"].ToString() == dt.Rows[i]["workCode"].ToString())
                            {
                                // Only a task-start movement forms a pair. If the candidate is any
                                // other movement type, this exit yields no row.
                                if (dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeTaskStart.ToString())
                                {
                                    DateTime entryDateAux = Convert.ToDateTime(dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["date"]);
                                    var idMovEntry = dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["idMoviments"].ToString();
                                    // Example: entry 08:15 and exit 10:00 give 1:45, so TotalHours
                                    // 1.75 is exported as 1.75. An interval of 09:00 to 09:20
                                    // gives 0.333… and is rounded to 0.33.
                                    totalDuration = totalDuration.Add(exitDate - entryDateAux);

                                    // Drops zero or negative intervals. Any positive span passes,
                                    // even one under a minute: 30 seconds becomes 0.0083 hours and
                                    // rounds to 0.01.
                                    if (totalDuration.TotalMinutes > 0)
                                    {
                                        // The new Guid gives each row its own id. The date column
                                        // holds only the exit's calendar day, which ExportTasks
                                        // later compares against the echoed date.
                                        dtExport.Rows.Add(new object[] {
                                            Guid.NewGuid().ToString(),
                                            idMovEntry,
                                            idMovExit,
                                            idTaskManagement,
                                            taskCode,
                                            taskName,
                                            exitDate.ToString("yyyy-MM-dd"),
                                            decimal.Round(Convert.ToDecimal(totalDuration.TotalHours), 2),
                                            dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["number"].ToString(),
                                            dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["name"].ToString() });
                                    }
                                }
                            }


                        }
                    }
                }
            }
            else
            {
                foreach (DataRow dr in dtTaskManagement.Rows)
                {
                    // Contains compares strings, so the selection must hold idTaskManagement
                    // values as strings to match.
                    if (selectedIdTaskManagement == null || selectedIdTaskManagement.Contains(dr["idTaskManagement"].ToString()))
                    {
                        var idTaskManagement = dr["idTaskManagement"].ToString();
                        var taskCode = dr["code"].ToString();
                        var taskName = dr["name"].ToString();

                        // Here the code goes in the first argument and the filter list is empty,
                        // the reverse of the null-selection branch.
                        DataTable dt = _logic.DbMethods.GetEmployeesWithNewExitTaskMovsOnPeriod(taskCode, startdate, endDate, byCreated, onlyNotSent, "");
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (var i = 0; i < dt.Rows.Count; i++)
                            {
                                TimeSpan totalDuration = new TimeSpan(0, 0, 0);
                                DateTime exitDate = Convert.ToDateTime(dt.Rows[i]["date"]);
                                var idEmployee = dt.Rows[i]["idEmployee"].ToString();
                                var idMovExit = dt.Rows[i]["idMoviments"].ToString();
                                // Same pairing rule as the null-selection branch: last movement in
                                // the prior day, same work code, task-start type.
                                DataTable dtEmployeeMoveAux = _logic.DbMethods.GetLastEmployeeMovimentsFromintervalWithWorkCode(idEmployee, exitDate.AddDays(-1), exitDate.AddSeconds(-1), taskCode);
                                if (dtEmployeeMoveAux != null && dtEmployeeMoveAux.Rows.Count > 0 && dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["workCode"].ToString() == dt.Rows[i]["workCode"].ToString())
                                {
                                    if (dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeTaskStart.ToString())
                                    {
                                        DateTime entryDateAux = Convert.ToDateTime(dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["date"]);
                                        var idMovEntry = dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["idMoviments"].ToString();
                                        totalDuration = totalDuration.Add(exitDate - entryDateAux);

                                        if (totalDuration.TotalMinutes > 0)
                                        {
                                            dtExport.Rows.Add(new object[] {
                                                Guid.NewGuid().ToString(),
                                                idMovEntry,
                                                idMovExit,
                                                idTaskManagement,
                                                taskCode,
                                                taskName,
                                                exitDate.ToString("yyyy-MM-dd"),
                                                decimal.Round(Convert.ToDecimal(totalDuration.TotalHours), 2),
                                                dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["number"].ToString(),
                                                dtEmployeeMoveAux.Rows[dtEmployeeMoveAux.Rows.Count - 1]["name"].ToString() });
                                        }
                                    }
                                }


                            }
                        }

                    }
                }
            }

            return dtExport;
        }

        /// <summary>
        /// Completes with true at once without contacting the API.
        /// </summary>
        public Task<bool> TestConnectionAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns the accumulated Portuguese result lines, one per matched item. If anything
        /// throws, the lines gathered so far are returned with an error sentence appended.
        /// </summary>
        public async Task<string> ExportTasks(DataTable dt)
        {
            string message = "";
            try
            {
                AppLog.Log.Debug(string.Format("number tasks to export SGM: {0}", dt.Rows.Count));

                string jsonToSend = "[";
                foreach (DataRow dr in dt.Rows)
                {
                    // The string starts as "[" of length 1, so a comma goes before every element
                    // except the first.
                    if (jsonToSend.Length > 1)
                    {
                        jsonToSend += ",";
                    }
                    // The invariant culture writes the decimal duration with a dot, for example
                    // 1.75, never 1,75. The task code is inserted without quotes, so it must
                    // already be valid as a JSON value, such as a number.
                    jsonToSend += string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "{{ \"workOrderId\": {0}," +
                        "\"date\": \"{1}\"," +
                        "\"duration\": \"{2}\"," +
                        "\"employeeCode\": \"{3}\"}}",
                        dr["taskCode"],
                        dr["date"],
                        dr["duration"],
                        dr["number"]);
                }
                jsonToSend += "]";

                AppLog.Log.Debug("json: " + jsonToSend);

                var stringContent = new StringContent(
                        jsonToSend,
                        System.Text.Encoding.UTF8,
                        "application/json"
                        );

                // The relative path resolves against the client's BaseAddress set in the
                // constructor.
                var response = await client.PostAsync("api/WorkOrderEmployeeTimes/Multiple", stringContent).ConfigureAwait(false);

                // The body is read whatever the status code. If it is not a JSON array of items,
                // deserialization or the loop throws and control reaches the catch.
                string result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                var lstResutl = JsonConvert.DeserializeObject<System.Collections.Generic.List<SgmTask>>(result);
                // The echoed duration is invariant text, so Select must read it with the invariant
                // culture too.
                dt.Locale = System.Globalization.CultureInfo.InvariantCulture;
                foreach (SgmTask jr in lstResutl)
                {
                    // Splitting at 'T' drops any time part so the echoed date compares with the
                    // yyyy-MM-dd text stored in the row. QuoteLiteral guards against apostrophes
                    // in echoed values. If several rows share all four values, only the first is
                    // used.
                    DataRow[] drFound = dt.Select("taskCode = " + QuoteLiteral(jr.workOrderId) + " AND date = " + QuoteLiteral(jr.date.Split('T')[0]) + " AND number = " + QuoteLiteral(jr.employeeCode) + " AND duration = " + QuoteLiteral(jr.duration));
                    if (drFound.Length != 0)
                    {
                        DataRow drAux = drFound[0];
                        // A line is added for every matched item, whatever its result code.
                        message += "Resultado da tarefa " + jr.workOrderId + ", funcionário " + jr.employeeCode + ", na data " + jr.date.Split('T')[0] + ": " + jr.responseData.message + "\n";
                        AppLog.Log.Debug("taskCode '" + jr.workOrderId + "', date '" + jr.date + "', number '" + jr.employeeCode + "', result: " + jr.responseData.result + ", message: " + jr.responseData.message);
                        if(jr.responseData.result == "0")
                        {
                            // Passes the entry and exit movement ids as one quoted,
                            // comma-separated list, for example '12', '13', so both movements of
                            // the pair are marked together.
                            _logic.DbMethods.UpdateMovimentsSentToEticadata(QuoteLiteral(drAux["idMovimentsEntry"]) + ", " + QuoteLiteral(drAux["idMovimentsExit"]));
                        }
                        else if(jr.responseData.result == "5" && jr.responseData.message.ToLower().Contains("fechada"))
                        {
                            // Result "5" counts as a closed order only when the message contains
                            // "fechada". ToLower makes that test case-insensitive.
                            _logic.DbMethods.UpdateTaskManagementClosedOnSgm(drAux["idTaskManagement"].ToString(), true);
                        }
                    }
                    else
                    {
                        // Unmatched items are logged only and add nothing to the returned message.
                        AppLog.Log.Debug("taskCode '" + jr.workOrderId + "' not found");
                    }
                }
            }
            catch (System.Exception ex)
            {
                AppLog.Log.Error("Error export task: " + ex.Message, ex);
                // Appended after any lines already built, so a failure partway still returns the
                // earlier results.
                message += "Erro ao enviar tarefa para a API!";
            }

            return message;
        }

        /// <summary>
        /// Wraps a value in single quotes and doubles embedded quotes, for example O'Neil becomes
        /// 'O''Neil'. The result is used both in DataTable.Select expressions and in the id lists
        /// passed to DbMethods. A null or DBNull value becomes the empty literal ''.
        /// </summary>
        private static string QuoteLiteral(object value)
        {
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }
    }
}
