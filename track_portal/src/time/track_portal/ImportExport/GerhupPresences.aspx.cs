/*
 * Lets a user pick employees and a date range, builds a table of presence periods for them, shows
 * it in a grid and exports it as an xlsx sheet. Page_Load checks access and sets the labels. On
 * the first load it restores the saved date filters and stores an empty table. On postbacks it
 * rebinds the grid from the table kept in the session. ButtonImport_Click rebuilds that table from
 * each employee's daily work summary, movements and schedule, adds absences that count as
 * presence, writes an audit entry and binds the grid. ButtonCreate_Click later writes the same
 * session table to a workbook in its own download folder and opens the link, so a Consult must
 * come before Create file in the same session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;

using time.track.logic;
using System.Data;
using track.domain;
using track.infrastructure.logging;
using System.IO;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class GerhupPresences : BasePageExtended
    {
        /// <summary>The rows of the last Consult, kept in the session for Create file.</summary>
        private DataTable _finalTable
        {
            // The session entry is what links the two buttons: ButtonImport_Click fills it and
            // BuildExportFile reads it on a later request, while the page itself keeps no table
            // between requests.
            get => GetSessionValue<DataTable>("GerhupPresencesTable");
            set => SetSessionValue("GerhupPresencesTable", value);
        }

        /// <summary>The chosen employees as an SQL list ("'id1','id2'"), kept in the session.</summary>
        private string listEmployees
        {
            // Page_Load empties this value on every request, so it only holds a real selection
            // between loadData and the end of ButtonImport_Click.
            get => GetSessionValue<string>("GerhupPresencesEmployees");
            set => SetSessionValue("GerhupPresencesEmployees", value);
        }

        /// <summary>
        /// This runs before the button handlers on every request, so a Consult postback first binds
        /// the previous table and ButtonImport_Click then replaces and rebinds it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // The export module counts as present on a cloud installation or when the licence
            // grants it; when ValidateUserAccess refuses, the rest of the page setup is skipped.
            if (!ValidateUserAccess(moduleExportation: TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            {
                return;
            }
            // Labels and grid texts are set on every request, postbacks included, so they always
            // follow the current language.
            loadLanguageResources();
            // This is cleared on postbacks too, which is why ButtonImport_Click has to call
            // loadData before it reads the list.
            listEmployees = "";
            // Only a plain first request restores filters and builds the empty table; callbacks
            // and postbacks skip this.
            if (!IsCallback&&!IsPostBack)
            {
                AddViewPageAudit("GerhupPresences", "");
                //load filters;
                
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                // These filters are the ones ButtonImport_Click saved, so the page reopens with
                // the range of the last Consult.
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                // Storing an empty table here lets Create file show its "no data" alert instead of
                // finding no table when no Consult has run.
                LoadInitialData();
            }
            else
            {
                // Rebinding from the session keeps the last Consult result in the grid across
                // postbacks, since the grid has no data source of its own between requests.
                if (_finalTable != null)
                {
                    ASPxGridView1.DataSource = _finalTable;
                    ASPxGridView1.DataBind();
                }
            }
        }


        /// <summary>
        /// Sets the breadcrumb, the active menu entries, the grid texts and every label and button
        /// text from the Resx resources.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.GerhupPresences);
            SetActiveMenuItems("ParentImportExport", "GerhupPresences");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.GerhupPresences;

            ASPxLabel1.Text = $"{Resx.EndDate}:";
            ASPxLabel5.Text = $"{Resx.StartDate}:";
            ASPxLabel2.Text = $"{Resx.Employees}:";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            ASPxCheckBoxDiscount.Text = Resx.ExportExtraFields;

        }

        /// <summary>
        /// The first load only needs the empty result table.
        /// </summary>
        void LoadInitialData()
        {

            BuildFinalTable();
        }


        /// <summary>
        /// Creates a new empty table and stores it in the session, replacing any earlier result.
        /// All eleven columns are strings holding already formatted text. BuildExportFile reads
        /// them by name, so a renamed column must be renamed there too.
        /// </summary>
        void BuildFinalTable()
        {
            _finalTable = new DataTable();
          
            _finalTable.Rows.Clear();
            _finalTable.Columns.Clear();

            _finalTable.Columns.Add("professionalSituation", typeof(string));
            _finalTable.Columns.Add("beginDate", typeof(string));
            _finalTable.Columns.Add("endDate", typeof(string));
            _finalTable.Columns.Add("code", typeof(string));
            _finalTable.Columns.Add("hours", typeof(string));
            _finalTable.Columns.Add("beginTime", typeof(string));
            _finalTable.Columns.Add("endTime", typeof(string));
            _finalTable.Columns.Add("compensation", typeof(string));
            _finalTable.Columns.Add("fundament", typeof(string));
            _finalTable.Columns.Add("name", typeof(string));
            _finalTable.Columns.Add("comments", typeof(string));

        }
        /// <summary>
        /// Validates the range, saves it as the user's filter, then rebuilds the whole result
        /// table. Rows come from movements first, then from absences, and the table is bound to the
        /// grid at the end.
        /// </summary>
        protected void ButtonImport_Click(Object sender, EventArgs e)
        {
            // An end date before the start date is rejected before anything is saved or queried.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }
            // Saved before the query so the next first load of the page starts from this range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            try
            {
                // Starting from an empty table means a second Consult replaces the rows of the
                // first instead of adding to them.
                BuildFinalTable();
                loadData();
                // Turns the SQL-style list back into Guids: "'a','b'" splits on commas, each part
                // is trimmed of spaces and quotes, and parts that are not valid Guids are dropped,
                // so an empty selection gives an empty list.
                List<Guid> idEmployees = listEmployees.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim().Trim(new char[] { '\'' }))
            .Where(x => Guid.TryParse(x, out _)).Select(Guid.Parse).ToList();
            
                // The range starts at midnight of the start date and ends at the value
                // SharedUtils.GetEndDay gives for the end date.
                var workResumes = Database.GetWorkResumeAggregate(idEmployees, ASPxDateEdit1.Date.Date, SharedUtils.GetEndDay(ASPxDateEdit2.Date));

                

                if (workResumes != null && workResumes.Count > 0)
                {
                    
                   foreach (WorkResumeAggregateDto workResume in workResumes)
                    {
                        // Both strings start as the day in dd.MM.yyyy. dateEntry is later
                        // overwritten with the scheduled entry time, while dateEntry2 keeps the
                        // day and fills beginDate and endDate of every movement row.
                        DateTime data = workResume.WorkResume.Date;
                        string dateEntry = data.ToString("dd.MM.yyyy");  
                        string dateEntry2 = data.ToString("dd.MM.yyyy");


                        string startDate = "";
                        string endDate = "";
                        // The code is left-padded with zeros to four characters, so "12" becomes
                        // "0012"; a longer code is kept as it is.
                        string validationCode = workResume.WorkResume.ValidationObs;
                        while(validationCode.Length < 4) 
                        {
                            validationCode = "0" + validationCode;
                        }
                        
                        string compensation = workResume.WorkResume.Compensation;
                        string fundament = workResume.WorkResume.Fundament;

                        bool isHoliday = workResume.WorkResume.IsHoliday;

                        DataTable dtSchedule = new DataTable();
                        // Returns the day's movements as rows and also fills dtSchedule through
                        // the ref argument; the branch below depends on whether that schedule came
                        // back.
                        DataTable table = TimeTrackLogic.Logic.Core.GetMovimentsFromDate(data, workResume.WorkResume.IdEmployee.ToString(), true, DateTime.Now, DateTime.Now, DateTime.Now, false, ref dtSchedule);

                        // A working day with a schedule only yields time outside the scheduled
                        // hours. A holiday or a day without a schedule goes to the else branch,
                        // where every entry and exit pair becomes a row.
                        if (dtSchedule != null && dtSchedule.Rows.Count > 0 && !isHoliday)
                        {
                            // Only the first schedule row is used. Its clock times are moved onto
                            // the summary's date so they can be compared with the movement
                            // timestamps.
                            DateTime entryTime = Convert.ToDateTime(dtSchedule.Rows[0]["entryHour"]);
                            entryTime = new DateTime(data.Year, data.Month, data.Day, entryTime.Hour, entryTime.Minute, entryTime.Second);
                            DateTime exitTime = Convert.ToDateTime(dtSchedule.Rows[0]["exitHour"]);
                            exitTime = new DateTime(data.Year, data.Month, data.Day, exitTime.Hour, exitTime.Minute, exitTime.Second);

                            DateTime entryTimeWithTol = entryTime;
                            DateTime exitWithTol = exitTime;

                            // With this parameter the window is widened: the entry is moved
                            // earlier by the clock value of startEntryHour and the exit later by
                            // stopExitHour. For example, entry 09:00 with 00:15 gives 08:45, and
                            // exit 18:00 with 00:30 gives 18:30.
                            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)
                            {
                                DateTime startEntryHour = Convert.ToDateTime(dtSchedule.Rows[0]["startEntryHour"]);
                                DateTime stopExitHour = Convert.ToDateTime(dtSchedule.Rows[0]["stopExitHour"]);


                                //reduzir
                                entryTimeWithTol = entryTimeWithTol.AddHours(-startEntryHour.Hour);
                                entryTimeWithTol = entryTimeWithTol.AddMinutes(-startEntryHour.Minute);
                                entryTimeWithTol = entryTimeWithTol.AddSeconds(-startEntryHour.Second);

                                //somar
                                exitWithTol = exitWithTol.AddHours(stopExitHour.Hour);
                                exitWithTol = exitWithTol.AddMinutes(stopExitHour.Minute);
                                exitWithTol = exitWithTol.AddSeconds(stopExitHour.Second);

                            }

                            // Rebuilding keeps the shifted date and clock time. For example, entry
                            // 00:10 with tolerance 00:15 gives 23:55 of the previous day.
                            entryTimeWithTol = new DateTime(entryTimeWithTol.Year, entryTimeWithTol.Month, entryTimeWithTol.Day, entryTimeWithTol.Hour, entryTimeWithTol.Minute, entryTimeWithTol.Second);
                            exitWithTol = new DateTime(exitWithTol.Year, exitWithTol.Month, exitWithTol.Day, exitWithTol.Hour, exitWithTol.Minute, exitWithTol.Second);

                            // Each movement is checked on its own against the widened window; the
                            // order of the rows does not matter in this branch.
                            foreach (DataRow row in table.Rows)
                            {
                                var movementDateTime = Convert.ToDateTime(row["date"]);

                                // Only work entries and extra-hour entries can produce time before
                                // the schedule.
                                if (row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryExtraHours.ToString() ||
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryWork.ToString())
                                {

                                    // Early arrival is measured against the widened entry, but the
                                    // row ends at the plain scheduled entry. With 09:00 and 00:15,
                                    // an entry at 08:30 gives 08:30–09:00, while one at 08:50
                                    // gives no row.
                                    if (movementDateTime < entryTimeWithTol)
                                    {
                                        startDate = movementDateTime.ToString("HH:mm"); 
                                        // dateEntry is reused here as the HH:mm end of the row.
                                        dateEntry = entryTime.ToString("HH:mm");

                                        // Times that only differ in seconds format to the same
                                        // minute, for example 09:00:10 against a schedule of
                                        // 09:00:30, and such zero-length rows are skipped.
                                        if(startDate == dateEntry)
                                        {
                                            continue;
                                        }
                                        // The count taken before Add is the index of the new empty
                                        // row, and each column is then filled through it.
                                        int index = _finalTable.Rows.Count;
                                        _finalTable.Rows.Add();

                                        _finalTable.Rows[index]["professionalSituation"] = workResume.Employee.NumberProfessionalSituationDecrypt;
                                        _finalTable.Rows[index]["beginDate"] = dateEntry2;
                                        _finalTable.Rows[index]["endDate"] = dateEntry2;
                                        _finalTable.Rows[index]["code"] = validationCode;

                                        // Hours are never filled for movement rows; the period is
                                        // given by beginTime and endTime.
                                        _finalTable.Rows[index]["hours"] = "";

                                        _finalTable.Rows[index]["beginTime"] = startDate;
                                        _finalTable.Rows[index]["endTime"] = dateEntry;
                                        _finalTable.Rows[index]["compensation"] = compensation;
                                        _finalTable.Rows[index]["fundament"] = fundament;

                                        _finalTable.Rows[index]["name"] = workResume.Employee.Name;
                                        _finalTable.Rows[index]["comments"] = "";
                                        // The row is done, so the exit test below is skipped for
                                        // this movement.
                                        continue;
                                    }

                                }

                                // Only work exits and extra-hour exits can produce time after the
                                // schedule.
                                if (row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeExitExtraHours.ToString() ||
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeExitWork.ToString())
                                {

                                    // Late leaving runs from the plain scheduled exit to the
                                    // movement. With 18:00 and 00:30, an exit at 19:10 gives
                                    // 18:00–19:10, while one at 18:20 gives no row.
                                    if (movementDateTime > exitWithTol)
                                    {
                                        startDate = exitTime.ToString("HH:mm");
                                        endDate = movementDateTime.ToString("HH:mm");
                                        int index = _finalTable.Rows.Count;
                                        // As with entries, a period that formats to the same
                                        // minute at both ends is not written.
                                        if( startDate != endDate)
                                        {
                                            _finalTable.Rows.Add();

                                            _finalTable.Rows[index]["professionalSituation"] = workResume.Employee.NumberProfessionalSituationDecrypt;
                                            _finalTable.Rows[index]["beginDate"] = dateEntry2;
                                            _finalTable.Rows[index]["endDate"] = dateEntry2;
                                            _finalTable.Rows[index]["code"] = validationCode;
                                            _finalTable.Rows[index]["hours"] = "";

                                            _finalTable.Rows[index]["beginTime"] = startDate;
                                            _finalTable.Rows[index]["endTime"] = endDate;
                                            _finalTable.Rows[index]["compensation"] = compensation;
                                            _finalTable.Rows[index]["fundament"] = fundament;

                                           
                                            _finalTable.Rows[index]["name"] = workResume.Employee.Name;
                                            _finalTable.Rows[index]["comments"] = "";
                                        }
                                        
                                    }

                                }


                            }
                        }
                        else
                        {
                            // These initial values are never written out, because a row is only
                            // produced after a start and an end have both been read from
                            // movements.
                            DateTime startPeriod = DateTime.Now;

                            DateTime endPeriod = DateTime.Now;

                            // hasStart records that an entry has been seen. found is set on an
                            // exit only when a start exists, and it is cleared as soon as the row
                            // is written.
                            bool found = false;
                            bool hasStart = false;
                            foreach ( DataRow row in table.Rows)
                            {
                                if (
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString() ||
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryExtraHours.ToString() ||
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeEntryWork.ToString())
                                {
                                    // A newer entry replaces an unpaired earlier one. Entries
                                    // after a break count here as well, so a day with a break
                                    // gives one row per worked span.
                                    startPeriod = Convert.ToDateTime(row["date"]);
                                    hasStart = true;
                                    found = false;
                                    continue;
                                }

                                if (
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeExitExtraHours.ToString() ||
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeExitForBreak.ToString() ||
                                    row["movimentType"].ToString() == AppIdentifiers.idMovimentsTypeExitWork.ToString())
                                {
                                    endPeriod = Convert.ToDateTime(row["date"]);
                                    // hasStart is not reset after a pair, so a second exit with no
                                    // entry in between pairs with the last start. Entry 08:00,
                                    // exit 12:00, exit 13:00 gives 08:00–12:00 and 08:00–13:00.
                                    found = hasStart;
                                }

                                if (found)
                                {
                                    found = false;
                                    startDate = startPeriod.ToString("HH:mm");
                                    endDate = endPeriod.ToString("HH:mm");

                                    // Spans that begin and end in the same minute are dropped.
                                    if (startDate != endDate)
                                    {
                                        int index = _finalTable.Rows.Count;
                                        _finalTable.Rows.Add();

                                        _finalTable.Rows[index]["professionalSituation"] = workResume.Employee.NumberProfessionalSituationDecrypt;
                                        _finalTable.Rows[index]["beginDate"] = dateEntry2;
                                        _finalTable.Rows[index]["endDate"] = dateEntry2;
                                        _finalTable.Rows[index]["code"] = validationCode;
                                        _finalTable.Rows[index]["hours"] = "";

                                        _finalTable.Rows[index]["beginTime"] = startDate;
                                        _finalTable.Rows[index]["endTime"] = endDate;
                                        _finalTable.Rows[index]["compensation"] = compensation;
                                        _finalTable.Rows[index]["fundament"] = fundament;

                                        _finalTable.Rows[index]["name"] = workResume.Employee.Name;
                                        _finalTable.Rows[index]["comments"] = "";
                                    }
                                }
                            }
                        }

                    }
                }

                // Absences are read for the same employees and range and appended after all
                // movement rows.
                DataTable absences;
                // When ApplicationWebUtils.IsListableSql accepts the list, it is passed as it is.
                // Otherwise the Guids are sent as a one-column table built below.
                if (ApplicationWebUtils.IsListableSql(listEmployees))
                {
                    // The end bound is the last second of the end date, so an end date of 31.01
                    // queries up to 31.01 23:59:59.
                    absences = TimeTrackLogic.Logic.DbMethods.GetEmployeesAbsencesByList(listEmployees, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                }
                else
                {
                    DataTable stringList = new DataTable();
                    stringList.Columns.Add("guidValue", typeof(string));
                    // Each comma-separated part has its quotes removed and is kept only if it
                    // parses as a Guid, so stray entries never reach the query.
                    string[] arraySplitted = listEmployees.Split(',');
                    for (int w = 0; w < arraySplitted.Length; w++)
                    {
                        string guidString = arraySplitted[w].Replace("'", "");
                        Guid guidTest;
                        bool isValidGuid = Guid.TryParse(guidString, out guidTest);
                        if (isValidGuid)
                        {
                            stringList.Rows.Add(arraySplitted[w].Replace("'", ""));
                        }
                    }
                    absences = TimeTrackLogic.Logic.DbMethods.GetEmployeesAbsencesInList(stringList, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                }

                //obter as que nao sao de falta eljunta-se
                if (absences != null && absences.Rows.Count > 0)
                {
                    for (int w = 0; w < absences.Rows.Count; w++)
                    {
                        // Only absences flagged to count as presence become rows; all others are
                        // ignored.
                        bool hasPresence = Convert.ToBoolean(absences.Rows[w]["countAsPresence"]);
                        if (hasPresence)
                        {
                            // The index is taken before the row is added, as in the movement rows;
                            // no row is added if the check further down fails.
                            int index = _finalTable.Rows.Count;
                            int hoursAbs = Convert.ToInt32(absences.Rows[w]["hours"]);
                            int minutesAbs = Convert.ToInt32(absences.Rows[w]["minutes"]);
                            DateTime startDate = Convert.ToDateTime(absences.Rows[w]["startDate"]);
                            DateTime endDate = Convert.ToDateTime(absences.Rows[w]["endDate"]);

                            // Unlike movement rows, beginDate and endDate come from the absence's
                            // own start and end, so one row can span several days.
                            string dateEntry = startDate.ToString("dd.MM.yyyy");
                            string dateEntry2 = endDate.ToString("dd.MM.yyyy");

                            string start = startDate.ToString("HH:mm");
                            string end = endDate.ToString("HH:mm");
                            // Exactly 6 or 7 hours with no minutes is treated as a whole day and
                            // written without times. For example, 7h00 gives blank times, while
                            // 7h30 keeps the start and end times.
                            if(hoursAbs == 6 || hoursAbs == 7)//full day
                            {
                                if(minutesAbs == 0)
                                {
                                    start = "";
                                    end = "";
                                }
                            }
                            // The reason code gets the same four-character zero padding as the
                            // validation code.
                            string code = absences.Rows[w]["codereason"].ToString();
                            while (code.Length < 4)
                            {
                                code = "0" + code;
                            }
                            // Whole-day rows are always added. A timed absence is added only when
                            // its start and end differ in HH:mm.
                            if((start == "" && end =="") ||start != end)
                            {
                                _finalTable.Rows.Add();

                                _finalTable.Rows[index]["professionalSituation"] = absences.Rows[w]["numberProfessionalSituation"];
                                _finalTable.Rows[index]["beginDate"] = dateEntry;
                                _finalTable.Rows[index]["endDate"] = dateEntry2;
                                _finalTable.Rows[index]["code"] = code;

                                _finalTable.Rows[index]["hours"] = "";

                                _finalTable.Rows[index]["beginTime"] = start;
                                _finalTable.Rows[index]["endTime"] = end;
                                // Absence rows have no compensation or fundament.
                                _finalTable.Rows[index]["compensation"] = "";
                                _finalTable.Rows[index]["fundament"] = "";

                                _finalTable.Rows[index]["name"] = absences.Rows[w]["emplName"];

                                _finalTable.Rows[index]["comments"] = absences.Rows[w]["comments"];
                            }
                        }
                    }

                }


                // The audit text is built in all four languages from the same resource, with the
                // page name, the selected tree node text and both date texts filled into the
                // format.
                string ptMessage = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "PT"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string enMessage = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "EN"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string frMessage = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "FR"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string esMessage = string.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "ES"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                // The audit entry records the current user as the one who ran the Consult.
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ptMessage, enMessage, frMessage, esMessage, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The grid is bound to the rebuilt table, which is also the table that Create file
                // will export.
                ASPxGridView1.DataSource = _finalTable;
                ASPxGridView1.DataBind();
            }
            catch(Exception ex)
            {
                // Any error is only logged, with no alert; the grid keeps what Page_Load bound
                // earlier in this request.
                AppLog.Log.Error("",ex);
            }
        }
        
        /// <summary>
        /// Stores the tree's current selection as the SQL-style list that ButtonImport_Click
        /// parses.
        /// </summary>
        private void loadData()
        {

            listEmployees = SelectionTree.GetSelectedIdEmployeesList();
        }

        /// <summary>
        /// Exports the table from the last Consult, not the current filters, so changing dates or
        /// employees without a new Consult exports the old rows.
        /// </summary>
        protected void ButtonCreate_Click(Object sender, EventArgs e)
        {
            // An empty result, including the empty table stored on the first load, is refused with
            // an alert.
            if(_finalTable.Rows.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildExportFile();
        }

        /// <summary>
        /// Copies the session table into a new sheet with the target headers, saves it under the
        /// downloads path and opens it in a new browser window. It then writes an audit entry and
        /// shows a success alert.
        /// </summary>
        void BuildExportFile()
        {
            try
            {
                // The name is fixed, so each export is written to its own folder inside the
                // downloads folder.
                string FileName = "S02_002_Presencas_v1.0_TP.xlsx";
                string exportFolder = Guid.NewGuid().ToString("N");
                // The unique folder must exist before SaveAs, which writes into it.
                Directory.CreateDirectory(Path.Combine(TimeTrackLogic.DownloadsPath, exportFolder));
                string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, exportFolder, FileName);
                AppLog.Log.Debug("FileName: " + FileName);
                // ClosedXML builds the workbook from the DataTable below, so the DataTable columns
                // become the sheet's header row.
                var workbook = new ClosedXML.Excel.XLWorkbook();
                var dataTable = new DataTable();


               
                // The nine base headers are always written, in the same order as the values added
                // for each row.
                dataTable.Columns.Add("Sit.Prof", typeof(string));
                dataTable.Columns.Add("Início", typeof(string));
                dataTable.Columns.Add("Real", typeof(string));
                dataTable.Columns.Add("GeRHuP", typeof(string));
                dataTable.Columns.Add("Hora de ausência", typeof(string));
                dataTable.Columns.Add("Inicio", typeof(string));
                dataTable.Columns.Add("Fim", typeof(string));
                dataTable.Columns.Add("Tipo compensação", typeof(string));
                dataTable.Columns.Add("Fundamento", typeof(string));
                // Name and comments are added only when this box is checked, and the row loop
                // below follows the same choice.
                if (ASPxCheckBoxDiscount.Checked)
                {
                    dataTable.Columns.Add("Nome", typeof(string));

                    dataTable.Columns.Add("Justificação", typeof(string));
                }
                


                // Each result row is copied as text. Values are passed by position, so their order
                // must match the header order above.
                for (int index = 0; index < _finalTable.Rows.Count; index++)
                {
                    if (ASPxCheckBoxDiscount.Checked)
                    {
                        // With the box checked, each row has eleven values, ending with name and
                        // comments.
                        dataTable.Rows.Add(
                       _finalTable.Rows[index]["professionalSituation"].ToString(),
                       _finalTable.Rows[index]["beginDate"].ToString(),
                       _finalTable.Rows[index]["endDate"].ToString(),
                       _finalTable.Rows[index]["code"].ToString(),
                       _finalTable.Rows[index]["hours"].ToString(),
                       _finalTable.Rows[index]["beginTime"].ToString(),
                       _finalTable.Rows[index]["endTime"].ToString(),
                       _finalTable.Rows[index]["compensation"].ToString(),
                       _finalTable.Rows[index]["fundament"].ToString(),
                       _finalTable.Rows[index]["name"].ToString(),
                       _finalTable.Rows[index]["comments"].ToString()
                       );
                      
                    }
                    else
                    {
                        // Without the box, only the first nine values are copied, matching the
                        // nine headers.
                        dataTable.Rows.Add(
                       _finalTable.Rows[index]["professionalSituation"].ToString(),
                       _finalTable.Rows[index]["beginDate"].ToString(),
                       _finalTable.Rows[index]["endDate"].ToString(),
                       _finalTable.Rows[index]["code"].ToString(),
                       _finalTable.Rows[index]["hours"].ToString(),
                       _finalTable.Rows[index]["beginTime"].ToString(),
                       _finalTable.Rows[index]["endTime"].ToString(),
                       _finalTable.Rows[index]["compensation"].ToString(),
                       _finalTable.Rows[index]["fundament"].ToString()
                       );
                    }
                   
                }

                // The sheet gets the same fixed name as the file, without the extension.
                workbook.Worksheets.Add(dataTable, "S02_002_Presencas_v1.0_TP");
                // Column widths are fitted to the contents after the data is in the sheet.
                workbook.Worksheet(1).Columns().AdjustToContents();
                workbook.SaveAs(filePath);

                // The link is opened only when the file is found on disk after saving.
                FileInfo fi = new FileInfo(filePath);
                if (fi.Exists)
                {
                    // The link joins the downloads URL, the unique folder and the file name,
                    // matching the folder layout used for saving.
                    string downloadLink = TimeTrackLogic.DownloadsUrl + exportFolder + "/" + fi.Name;
                    // A startup script is registered so the browser opens the download in a new
                    // window after this postback completes.
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + downloadLink + "','_blank');", true);
                }

                // The export audit uses the "ExportFilesIntegration" text with the page name in
                // each of the four languages.
                string ptMessage = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "PT"));
                string enMessage = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "EN"));
                string frMessage = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "FR"));
                string esMessage = string.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), time.track.logic.Shared.Rm_GetString("GerhupPresences", "ES"));
                // The export audit is tagged with the "Portal" origin, as the consult audit is.
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, ptMessage, enMessage, frMessage, esMessage, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

            }
            catch (Exception ex)
            {
                // Any failure while building or saving shows an error alert and is logged.
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                AppLog.Log.Error("",ex);
            }
        }

    }
}
