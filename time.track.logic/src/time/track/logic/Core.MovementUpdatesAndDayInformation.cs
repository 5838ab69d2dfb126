/*
 * Reclassifies an employee's recorded movement and gathers per-day information for the Core
 * partial class. UpdateMovement reads the stored movement for an employee and date, writes its new
 * type, sets approval against the schedule and its breaks, and may insert an absence covering the
 * gap to the scheduled entry or exit. It then decides whether the movement stays a time movement
 * or becomes an access-only movement. CheckMovementsParameters post-processes a movement by adding
 * automatic attendance-start or task-stop movements one second earlier, and GetMovimentsFromDate
 * fetches a day's movements bounded by the schedule. LoadDayInformation collects holidays,
 * vacations, absences, faults and scheduled employees for one date into a DaysInformation object,
 * and most failures are logged through AppLog rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using track.domain;
using track.infrastructure.logging;
using track.resources;
using System.Linq;
using track.domain.Entities;
using track.domain.Enums;
using System.Web;
using ClosedXML.Excel;
using System.Reflection;
using track.application;
using System.Diagnostics;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Returns the stored movement id as a string, or "-1" when no movement exists for the
        /// employee at that date. The schedule must not be null, because its flags are read before
        /// anything else, and its BreaksList may be filled as a side effect.
        /// </summary>
        public string UpdateMovement(DateTime movementDate, String idEmployees, Guid movementType, ScheduleDto schedule, ReasonDto reasonDto = null)
        {
            // Only the first returned row is used, and every flag below is read from it before the
            // type is updated.
            DataTable dtMov = _logic.DbMethods.GetMoviment(idEmployees, movementDate);
            if (dtMov == null || dtMov.Rows.Count == 0)
                return "-1";
                
            DataRow row = dtMov.Rows[0];

            string idMoviment = row["idMoviments"].ToString();
            String aprovmentLvl = row["aprovmentLevel"].ToString();
            string workCode = row["workCode"].ToString();
            bool manualyClassified = SharedUtils.GetBool(row["manualyClassified"], true);
            bool isTimeMoviment = SharedUtils.GetBool(row["isTimeMoviment"], true);
            bool isAccessMoviment = SharedUtils.GetBool(row["isAccessMoviment"], false);
            string insertType = row["insertType"].ToString();
            bool differentParameters = SharedUtils.GetBool(row["differentParameters"], false);

            // The new type is written before approval and classification, so it remains even if a
            // later step throws. The third classification branch may overwrite it with the
            // access-allowed type.
            _logic.DbMethods.updateMovimentType(idMoviment, movementType.ToString());

            // Approvment part
            if (aprovmentLvl == "0" && schedule.EmployeeHasSchedule)
            {
                bool approved = true;

                // The global setting is only a fallback. An employee found in the cached employee
                // table gets the value from its own parameter set instead.
                bool requiredApprovalMovementsOutsideSchedule = _logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
                // idEmployees must parse as a Guid. This parse is outside any try, so a malformed
                // id throws to the caller.
                EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployees));
                if (employee != null)
                {
                    requiredApprovalMovementsOutsideSchedule = _logic.Core.GetEmployeeParametersDto(employee).RequiredApprovalMovementsOutsideSchedule;
                }

                // Approval is written only when this setting applies and the schedule is not
                // marked Isento; otherwise the stored approval is left untouched.
                if (requiredApprovalMovementsOutsideSchedule && !schedule.Isento)
                {
                    // Any movement before the schedule's earliest entry or after its latest exit
                    // is unapproved, whatever its type.
                    if (movementDate < schedule.StartEntryHourDate || movementDate > schedule.StopExitHourDate)
                    {
                        approved = false;
                    }
                    // If it is a exit for break or a entry after break verify if it is into schedule breaks
                    else if (movementType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || movementType == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        bool inScheduleBreak = false;

                        // Breaks are loaded lazily and stored on the passed schedule object, so
                        // later calls with the same object reuse them.
                        if (schedule.BreaksList.Count == 0)
                            schedule.BreaksList = GetScheduleBreaks(schedule);

                        // Each break that does not contain the date sets approved to false, and
                        // any break that does contain it sets inScheduleBreak. With breaks
                        // 10:00-10:30 and 15:00-15:15, a 10:10 break exit sets both flags, and the
                        // check after the loop restores approval. With no breaks at all the loop
                        // is skipped and the movement stays approved.
                        foreach (BreakDto breakDto in schedule.BreaksList)
                        {
                            if (movementDate < breakDto.StartEntryHourDate || movementDate > breakDto.StopExitHourDate)
                            {
                                approved = false;
                            }
                            else
                            {
                                inScheduleBreak = true;
                            }
                        }

                        // Si se ha encontrado alguna break dentro del horario se pondrá como aprovado en caso de que no esté dentro del rango de hora
                        if (inScheduleBreak && !approved)
                            approved = true;
                    }

                    _logic.DbMethods.updateMovimentApproved(idMoviment, approved);
                }
            }

            // Insert absence in pre-approved movement
            if (SharedUtils.IsWorkCodeMovement(workCode) && reasonDto != null && schedule.EmployeeHasSchedule) 
            {
                // Runs only for work-code movements that arrive with a reason and a schedule. It
                // records an absence for the scheduled time missed before an entry or after an
                // exit.
                Guid idReason = reasonDto.IdReasons;
                List<Guid> insertedAbsences;

                if (SharedUtils.IsEntryMovement(movementType, false))
                {
                    // Ver se passou a hora de entrada. Se já passou a hora de entrada, verificar se existe um movimento anterior ao momento atual
                    DataTable dtMovsBefore = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployees, schedule.StartOfDay, movementDate.AddSeconds(-1), false);
                    // An absence is inserted only when nothing without a work code exists from the
                    // start of the day up to one second before this entry, and the entry is later
                    // than the scheduled one. For example, entry 09:00 and movement 09:40 give an
                    // absence from 09:00 to 09:40. A null query result skips the insert.
                    if (dtMovsBefore != null && dtMovsBefore.Rows.Count == 0 && movementDate > schedule.EntryHourDate)
                    {
                        DataTable dtAbs = _logic.DbMethods.GetEmployeeDatePeriodAbsencesWithInclude(idEmployees, schedule.EntryHourDate, movementDate);
                        // An absence already found in the interval, or any non-empty message from
                        // CheckReasonsContingent, cancels the insert.
                        if (dtAbs == null || dtAbs.Rows.Count == 0)
                        {
                            // Check to see if have a valid reason
                            string checkReasonsContingent = this.CheckReasonsContingent(idEmployees, "", idReason.ToString(), schedule.EntryHourDate, movementDate, false, true);
                            if (checkReasonsContingent == "")
                            {
                                // Insert fault from entry date scheudle to current moviment date
                                ProcessAbsencesToDB(Guid.Parse(idEmployees), schedule.EntryHourDate, movementDate, idReason, "", true, true, Guid.Empty, false, "", true, true, out insertedAbsences);
                            }
                        }
                    }
                }
                else if (SharedUtils.IsExitMovement(movementType, false))
                {
                    // Ver se a hora de saída não passou. Se ainda não passou a hora de saída, verificar se existe um movimento posterior ao momento atual
                    DataTable dtMovsAfter = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployees, movementDate.AddSeconds(1), schedule.EndOfDay, false);
                    // Mirror of the entry case: there must be no later movement without a work
                    // code until the end of the day, and the exit must come before the scheduled
                    // exit. An exit at 16:30 with a scheduled exit at 18:00 records an absence
                    // from 16:30 to 18:00.
                    if (dtMovsAfter != null && dtMovsAfter.Rows.Count == 0 && movementDate < schedule.ExitHourDate)
                    {
                        DataTable dtAbs = _logic.DbMethods.GetEmployeeDatePeriodAbsencesWithInclude(idEmployees, movementDate, schedule.ExitHourDate);
                        if (dtAbs == null || dtAbs.Rows.Count == 0)
                        {
                            // Check to see if have a valid reason
                            string checkReasonsContingent = this.CheckReasonsContingent(idEmployees, "", idReason.ToString(), movementDate, schedule.ExitHourDate, false, true);
                            if (checkReasonsContingent == "")
                            {
                                // Insert fault from exit date scheudle to moviment date
                                ProcessAbsencesToDB(Guid.Parse(idEmployees), movementDate, schedule.ExitHourDate, idReason, "", true, true, Guid.Empty, false, "", true, true, out insertedAbsences);
                            }
                        }
                    }
                }
            }
            
            // Classification errors are logged and swallowed, so the movement id is still returned
            // after a failure here.
            try
            {
                // Stays 0 unless the third branch keeps the movement as a time movement. It is
                // only written by the call at the end of that branch.
                int differentParameter = 0;

                // The three branches are exclusive, and each needs an automatically classified
                // movement flagged as both time and access. The first matching parameter wins, so
                // TimeBetweenAccessMovs is ignored while AccessTimeMovimentWithWorkCode is on.
                if (!manualyClassified && isTimeMoviment && isAccessMoviment && _logic.Parameters.ParametersDto.AccessTimeMovimentWithWorkCode)
                {
                    // Work codes "0", "1", "-1" and empty leave the movement unchanged. Any other
                    // code makes it access-allowed, passing 0, false and true in the positions the
                    // third branch uses for differentParameter, the time flag and the access flag.
                    if (workCode != "0" && workCode != "1" && workCode != "" && workCode != "-1")
                    {
                        _logic.DbMethods.updateMovimentInsertType(idMoviment, 0, false, true, AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                    }
                }
                else if (!manualyClassified && isTimeMoviment && isAccessMoviment && _logic.Parameters.ParametersDto.TimeBetweenAccessMovs > 0)
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "TimeBetweenAccessMovs has value:" + _logic.Parameters.ParametersDto.TimeBetweenAccessMovs);
                    // We only update the access time mov to access allowed where the new moviment is an exit (not entry)
                    if (SharedUtils.IsExitMovement(movementType, false))
                    {
                        // The window starts one second after this exit and spans
                        // TimeBetweenAccessMovs minutes. With a value of 5 and an exit at
                        // 12:00:00, it covers 12:00:01 to 12:05:00.
                        DataTable dtAll = _logic.DbMethods.GetLastEmployeeMovimentsFromintervalAll(idEmployees, movementDate.AddSeconds(1), movementDate.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenAccessMovs), true, movementDate);
                        if (dtAll != null && dtAll.Rows.Count > 0)
                        {
                            bool foundOtherMovUnsupervisedInInterval = false;
                            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Employee has moviments in period of time access. Update moviments to access only");
                            // Look for a movement that is not manually classified; if one is found, both it and this movement become access movements
                            foreach (DataRow singleDataRowAll in dtAll.Rows)
                            {
                                // The loop breaks after the first match, so at most one later
                                // movement is converted along with this exit.
                                if (!Convert.ToBoolean(singleDataRowAll["manualyClassified"]))
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Movs are not manualyClassified");
                                    foundOtherMovUnsupervisedInInterval = true;
                                    _logic.DbMethods.updateMovimentInsertType(singleDataRowAll["idMoviments"].ToString(), 0, false, true, AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                                    break;
                                }
                            }

                            if (foundOtherMovUnsupervisedInInterval)
                                _logic.DbMethods.updateMovimentInsertType(idMoviment, 0, false, true, AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                            else
                                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "There are no movs not manualy classified in DataTable interval");
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Employee does not have moviments in the selected time, moviment will be time moviment");
                        }
                    }
                    else
                    {
                        AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Moviment is entry, don't check if is access mov");
                    }
                } 
                else if ((insertType == "1" || aprovmentLvl == "0") && !manualyClassified && isTimeMoviment && isAccessMoviment)
                {
                    try
                    {
                        if (isTimeMoviment && isAccessMoviment)
                        {
                            // The movement is treated as access-only until it is shown to lie at
                            // or beyond either end of the day's movements without a work code.
                            isTimeMoviment = false;
                            DataTable dtMovs = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployees, schedule.StartOfDay, schedule.EndOfDay, false);
                            if (dtMovs.Rows.Count > 0)
                            {
                                // The first and last rows of the result serve as the day's entry
                                // and exit boundaries.
                                DateTime entryDtMoviment = Convert.ToDateTime(dtMovs.Rows[0]["date"]);
                                DateTime exitDtMoviment = Convert.ToDateTime(dtMovs.Rows[dtMovs.Rows.Count - 1]["date"]);

                                // A movement at or before the first one stays a time movement. The
                                // old first row is demoted to access-allowed only if it has
                                // insertType "1", it differs from the last row, and its date
                                // differs from this movement's date.
                                if (movementDate <= entryDtMoviment)
                                {
                                    isTimeMoviment = true;
                                    differentParameter = 1;

                                    if (dtMovs.Rows[0]["insertType"].ToString() == "1" && entryDtMoviment != exitDtMoviment && movementDate != entryDtMoviment)
                                        _logic.DbMethods.updateMovimentInsertType(dtMovs.Rows[0]["idMoviments"].ToString(), 0, false, true, AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                                }
                                else if (movementDate >= exitDtMoviment)
                                {
                                    // Same rule at the other end: a movement at or after the last
                                    // one stays a time movement and may demote the old last row.
                                    isTimeMoviment = true;
                                    differentParameter = 1;

                                    if (dtMovs.Rows[dtMovs.Rows.Count - 1]["insertType"].ToString() == "1" && entryDtMoviment != exitDtMoviment && movementDate != exitDtMoviment)
                                        _logic.DbMethods.updateMovimentInsertType(dtMovs.Rows[dtMovs.Rows.Count - 1]["idMoviments"].ToString(), 0, false, true, AppIdentifiers.idMovimentsTypeAccessAllowed.ToString());
                                }
                            }
                            else
                            {
                                // With no other movements in the day, the movement counts as a
                                // time movement.
                                isTimeMoviment = true;
                                differentParameter = 1;
                            }

                            // A movement strictly between the first and last ones keeps
                            // isTimeMoviment false. It is stored with the access-allowed type and
                            // differentParameter 0.
                            if (!isTimeMoviment)
                                movementType = AppIdentifiers.idMovimentsTypeAccessAllowed;

                            _logic.DbMethods.updateMovimentInsertType(idMoviment, differentParameter, isTimeMoviment, isAccessMoviment, movementType.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("", ex);
                    }
                }
            }
            catch(Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
            
            return idMoviment;
        }

        /// <summary>
        /// Returns the employee's movements without a work code for the day of date, or null when
        /// any step throws. The passed start and stop are used only when no schedule exists for
        /// date.Date; otherwise that schedule's StartOfDay and EndOfDay replace them.
        /// </summary>
        public DataTable GetMovimentsFromDate(DateTime date, String idEmployees, bool needCheckSchedule, DateTime hourToChangeDaySchedule, DateTime start, DateTime stop, bool startPreviousDay, ref DataTable dtSchedule)
        {
            DataTable dt = null;

            try
            {
                // Schedules are fetched from two days before date to the end of two days after it,
                // but only the entry keyed by date.Date is read.
                DateTime start2 = date.AddDays(-2);
                DateTime stop2 = SharedUtils.GetEndDay(date.AddDays(2));

                Dictionary<DateTime, ScheduleDto> dicSchedules = GetSchedulesDictionary(Guid.Parse(idEmployees), start2, stop2, false);
                if(dicSchedules.ContainsKey(date.Date))
                {
                    start = dicSchedules[date.Date].StartOfDay;
                    stop = dicSchedules[date.Date].EndOfDay;
                }

                // Guarda os últimos movimentos
                dt = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployees, start, stop, false);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

            return dt;
        }

        /// <summary>
        /// Does nothing unless approved. It loads the schedule from the date when none is passed,
        /// and may add automatic movements stamped one second before date. Errors are logged with
        /// the client id, method name and stack trace, and are not rethrown.
        /// </summary>
        public void CheckMovementsParameters(String idEmployees, String workCode, DateTime date, String idDevices, String latitude, String longitude, ScheduleDto schedule, bool approved)
        {
            try
            {
                if (!approved)
                {
                    return;
                }

                if (schedule == null)
                {
                    schedule = GetScheduleFromMovementDate(Guid.Parse(idEmployees), date);
                }

                // Confirmed movements of the whole scheduled day are loaded once and then filtered
                // in memory by both checks below.
                List<MovementDto> lstMovements = _logic.Database.GetMovementListDto(new List<Guid>() { Guid.Parse(idEmployees) }, schedule.StartOfDay, schedule.EndOfDay, true, false, (int)SituationMovements.Confirmed, false);
                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "CheckMovementsParameters");
                if (_logic.Parameters.ParametersDto.AutomaticStartAssiduity && SharedUtils.IsWorkCodeMovement(workCode))
                {
                    // This list holds movements whose work code parses as an integer from -1 to 10
                    // and that fall between the start of the day and this movement. The next list
                    // holds those with non-numeric codes or codes above 10.
                    List<MovementDto> lstMovementsBefore = lstMovements.Where(x => Int32.TryParse(x.WorkCode, out int i) && i >= -1 && i <= 10 && x.Date >= schedule.StartOfDay && x.Date < date).ToList();
                    // With no movements of either kind earlier in the day, an automatic movement
                    // with work code "0" is added one second before this one. It is skipped if
                    // IsDuplicatedMoviment reports a movement already at that second.
                    if (lstMovementsBefore != null && lstMovementsBefore.Count == 0)
                    {
                        List<MovementDto> lstMovementsBeforeToCheckWork = lstMovements.Where(x => (!Int32.TryParse(x.WorkCode, out int i) || i > 10) && x.Date >= schedule.StartOfDay && x.Date < date).ToList();
                        if (lstMovementsBeforeToCheckWork != null && lstMovementsBeforeToCheckWork.Count == 0)
                        {
                            DateTime newDate = date.AddSeconds(-1);
                            if (!_logic.Core.IsDuplicatedMoviment(newDate, idEmployees, false))
                            {
                                AddMovementDto(newDate, Guid.Parse(idEmployees), MovementSource.Mobile, null, null, "", false, true, "Inicio de assiduidade automático", null, "0", 1, null, "", 0, SharedUtils.GetDouble(latitude, 0), SharedUtils.GetDouble(longitude, 0), 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "");
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the last of those earlier movements, in list order, decides.
                        // If it was an exit and no movement of the second kind followed it before
                        // this one, the same automatic movement is added one second earlier.
                        MovementDto lastEmpMov = lstMovementsBefore.LastOrDefault();
                        if (SharedUtils.IsExitMovement(lastEmpMov.MovimentType, false))
                        {
                            DateTime lastMovimentDate = lastEmpMov.Date;
                            List<MovementDto> lstMovementsWorking = lstMovements.Where(x => (!Int32.TryParse(x.WorkCode, out int i) || i > 10) && x.Date > lastMovimentDate && x.Date < date).ToList();
                            if (lstMovementsWorking != null && lstMovementsWorking.Count == 0)
                            {
                                DateTime newDate = date.AddSeconds(-1);
                                if (!_logic.Core.IsDuplicatedMoviment(newDate, idEmployees, false))
                                {
                                    AddMovementDto(newDate, Guid.Parse(idEmployees), MovementSource.Mobile, null, null, "", false, true, "Inicio de assiduidade automático", null, "0", 1, null, "", 0, SharedUtils.GetDouble(latitude, 0), SharedUtils.GetDouble(longitude, 0), 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "");
                                }
                            }
                        }
                    }
                }

                // Runs only for movements that are not work-code movements and only when the
                // device's first row says isTimeDevice. A null or empty device result skips it.
                if (_logic.Parameters.ParametersDto.AutomaticCloseTask && !SharedUtils.IsWorkCodeMovement(workCode))
                {
                    DataTable dtDevices = _logic.DbMethods.getDevicesById(idDevices);
                    if (dtDevices != null && dtDevices.Rows.Count > 0 && Convert.ToBoolean(dtDevices.Rows[0]["isTimeDevice"]))
                    {
                        // The last movement is chosen by DateAdd before date, in list order. If it
                        // is a task start or an exit to exterior work, a task stop with the same
                        // work code is added one second before date.
                        MovementDto lastMovement = lstMovements.Where(m => m.DateAdd < date).LastOrDefault();
                        if (lastMovement != null && SharedUtils.IsWorkCodeMovement(lastMovement.WorkCode))
                        {
                            if (lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");
                                AddMovementDto(date.AddSeconds(-1), Guid.Parse(idEmployees), MovementSource.Mobile, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, "Fecho de tarefa automático com movimento de assiduidade", null, lastMovement.WorkCode, 1, null, "", 0, SharedUtils.GetDouble(latitude, 0), SharedUtils.GetDouble(longitude, 0), 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "", false, "");
                            }
                        }

                        // Every running employee or machine task record for this employee is then
                        // closed at one second before date, regardless of the check above.
                        DataTable employeesOrMachinesRunningDT = _logic.DbMethods.GetEmployeesOrMachinesRunningByEmployeeToClose(idEmployees);
                        if (employeesOrMachinesRunningDT != null && employeesOrMachinesRunningDT.Rows.Count > 0)
                        {
                            foreach (DataRow singleDataRow in employeesOrMachinesRunningDT.Rows)
                            {
                                _logic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsDone(singleDataRow["idTaskManagementEmployeesOrMachinesMovements"].ToString(), idEmployees, date.AddSeconds(-1), false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String methodName = MethodBase.GetCurrentMethod().Name;
                String message = (_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Error on " + methodName + ": " + ex.Message + " | StackTrace: " + ex.StackTrace;
                AppLog.Log.Error(message, ex);
            }
        }

        //-------------------------
        //------Array Lists--------
        //-------------------------

        public ArrayList Operations { get; set; }

        //-------------------------
        //--------Variables--------
        //-------------------------

        public System.DateTime DateToday { get; set; }

        public ArrayList EmployeesIN { get; set; }

        public ArrayList EmployeesLATE { get; set; }

        public ArrayList EmployeesLATEOUT { get; set; }

        public ArrayList EmployeesFAULTS { get; set; }

        public ArrayList EmployeesONBREAK { get; set; }

        public ArrayList EmployeesEXTRAHOURS { get; set; }

        public ArrayList EmployeesOthers { get; set; }

        public ArrayList EmployeesVACANCIES { get; set; }

        public ArrayList EmployeesABCENSES { get; set; }

        /// <summary>
        /// Builds a DaysInformation for one date. When a holiday matches and IgnoreHolidays is off,
        /// only the holiday list is set. The vacation, absence, schedule and employee data then
        /// keep whatever the DaysInformation constructor gives them.
        /// </summary>
        public DaysInformation LoadDayInformation(DateTime date)
        {
            DaysInformation di = new DaysInformation(date);

            // Feriados
            di.HolidaysList = _logic.AuxiliarTables.Holidays
                                    .Where(x => x.Day == date.Day && x.Month == date.Month && (x.Year == date.Year || x.Fixed))
                                    .ToList();

            // A holiday matches on day and month, and also on year unless it is marked Fixed, so a
            // fixed holiday recurs every year.
            if (di.HolidaysList.Count == 0 || _logic.Parameters.ParametersDto.IgnoreHolidays)
            {
                //Dia com funcionários de férias
                DataTable employeesonvacations = _logic.DbMethods.GetEmployeesOnVacationsFromDate(date, _logic.EmployeeDetails.User.IdUsers.ToString());
                // The vacation and absence queries are both scoped by the current user's id. Only
                // the first column of each row is kept, as a string.
                if (employeesonvacations != null)
                {
                    ArrayList list = new ArrayList();

                    for (Int32 i = 0; i < employeesonvacations.Rows.Count; i++)
                    {
                        list.Add(employeesonvacations.Rows[i][0].ToString());
                    }

                    di.EmployeesOnVacations = list;
                }

                // Funcionários com ausências
                DataTable employeescomausencias = _logic.DbMethods.GetEmployeesOnAbsencesFromDate(date, _logic.EmployeeDetails.User.IdUsers.ToString());
                if (employeescomausencias != null)
                {
                    ArrayList listAbsences = new ArrayList();
                    ArrayList listFaults = new ArrayList();
                    for (int i = 0; i < employeescomausencias.Rows.Count; i++)
                    {
                        // Rows whose reason SharedUtils.IsSystemFault recognises go to the fault
                        // list, and all others go to absences. Each list holds an employee id
                        // once, even when several rows exist for it.
                        if (!SharedUtils.IsSystemFault(employeescomausencias.Rows[i]["reason"].ToString()))
                        {
                            if (!listAbsences.Contains(employeescomausencias.Rows[i][0].ToString()))
                                listAbsences.Add(employeescomausencias.Rows[i][0].ToString());
                        }
                        else
                        {
                            if (!listFaults.Contains(employeescomausencias.Rows[i][0].ToString()))
                                listFaults.Add(employeescomausencias.Rows[i][0].ToString());
                        }
                    }
                    di.EmployeesOnAbsences = listAbsences;
                    di.EmployeesFault = listFaults;
                }

                // Horários do dia
                DataTable dateschedules = _logic.DbMethods.GetDateIdSchedules(date);
                if (dateschedules != null)
                {
                    // LoadDateSchedulesInfo returns the object to keep, so its result replaces di.
                    di = LoadDateSchedulesInfo(dateschedules, di, date);
                }

                // This runs even when the schedule query returned null, using whatever
                // CoreSchedules the object already holds.
                di.Employees = LoadAllEmployeesOnSchedules(di.CoreSchedules);
            }

            return di;
        }
        #region Auxiliar Methods
        /// <summary>
        /// Concatenates each CoreSchedules entry's Employees list in order, without removing
        /// duplicates, so an employee in two schedules appears twice.
        /// </summary>
        private ArrayList LoadAllEmployeesOnSchedules(ArrayList coreSchedules)
        {
            ArrayList EmployeesWithSchedule = new ArrayList();

            for (int i = 0; i < coreSchedules.Count; i++)
            {
                CoreSchedules scheduleDayInfo = (CoreSchedules)coreSchedules[i];
                EmployeesWithSchedule.AddRange(scheduleDayInfo.Employees);
            }
            return EmployeesWithSchedule;
        }
        #endregion Auxiliar Methods
    }
}
