/*
 * Classifies employee clock movements that carry a work code or task code and stores them as work
 * entries and exits or as task starts and stops. ProcessTimeMovementsClassifiedWithWorkCode maps
 * the code's parity to an entry or exit and flags the stored row as manually classified.
 * ProcessTaskMovement reads the employee's latest exterior-work movement to decide whether to open
 * or close a task, and may close a previous task and mark close-together movements as ignored.
 * CheckIfTaskAsEmployee moves a recent employee movement onto a task code. All methods share
 * _logic's DbMethods and ParametersDto, and prefix log lines with ClientId when it is set.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Check if exists in task employee e update moviment
        /// </summary>
        /// <param name="enrollNumber"></param>
        /// <param name="movementDate"></param>
        /// <returns></returns>
        private bool CheckIfTaskAsEmployee(String enrollNumber, DateTime movementDate)
        {
            // With this parameter off, the method skips all lookups and ends at the warning and
            // false below.
            if (_logic.Parameters.ParametersDto.TasksAreExportedAsEmployees)
            {
                // enrollNumber is used as a task code here; the lookup must return at least one
                // row to continue.
                var selectTask = _logic.DbMethods.getTaskManagementByCode(enrollNumber);
                if (selectTask != null && selectTask.Rows.Count > 0)
                {
                    // The search window runs from movementDate minus the tolerance in seconds up
                    // to movementDate, e.g. tolerance 30 and 10:00:30 gives 10:00:00–10:00:30;
                    // only the first returned row is used.
                    var selectEmployeeLastMov = _logic.DbMethods
                        .GetLastMovimentsExclusiveOfTaskdevices(1, movementDate.AddSeconds(-_logic.Parameters.ParametersDto.ToleranceForAssigningTasksToEmployees), movementDate);
                    if (selectEmployeeLastMov != null && selectEmployeeLastMov.Rows.Count > 0)
                    {
                        // Any result of 0 or more counts as success, including 0. The movement is
                        // then passed again to NewMoviment with the row's device, date and number
                        // and the task code as its work code.
                        if (_logic.DbMethods.updateMovimentWorkCode(selectEmployeeLastMov.Rows[0]["idMoviments"].ToString(), enrollNumber) >= 0)
                        {
                            //is regular moviment
                            NewMoviment(selectEmployeeLastMov.Rows[0]["device"].ToString(),
                                0,
                                Convert.ToDateTime(selectEmployeeLastMov.Rows[0]["date"]),
                                Convert.ToInt32(selectEmployeeLastMov.Rows[0]["number"]),
                                0,           //isDeleted
                                false,       //isRead
                                enrollNumber,
                                true,
                                -1,
                                selectEmployeeLastMov.Rows[0]["idEmployees"].ToString(),
                                selectEmployeeLastMov.Rows[0]["name"].ToString());

                            // Success returns here, so the warning below runs only when a step
                            // failed.
                            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Moviment from employee " + selectEmployeeLastMov.Rows[0]["number"] + " updated to WorkCode " + enrollNumber + " on date " + selectEmployeeLastMov.Rows[0]["date"]);
                            return true;
                        }
                    }
                }
            }
            // Reached when the parameter is off, the task is unknown, no employee movement falls
            // in the window, or the update returns a negative value.
            AddLogInformation("Error selecting employee id from database in enrollNumber: " + enrollNumber, 1);
            return false;
        }

        /// <summary>
        /// Process time movements with work code
        /// </summary>
        /// <param name="enrollNumber"></param>
        /// <param name="workCode"></param>
        /// <param name="update"></param>
        /// <param name="movementDate"></param>
        /// <param name="idEmployees"></param>
        /// <param name="nameEmployee"></param>
        /// <param name="schedule"></param>
        /// <param name="idDevice"></param>
        /// <param name="tnaEvent"></param>
        /// <returns></returns>
        public bool ProcessTimeMovementsClassifiedWithWorkCode(String enrollNumber, string workCode, bool update, DateTime movementDate, string idEmployees, string nameEmployee, ScheduleDto schedule, string idDevice, int tnaEvent)
        {
            AppLog.Log.Debug("Movement (entry/exit) classified with work code " + enrollNumber);
            // Holds the id returned by UpdateMovement or AddMovement; it decides the result at the
            // end.
            string idMovimentOriginal;
            //1,3,5,7,9 -> ENTRADA de tarefa(trabalho exterior), ENTRADA 2, ENTRADA 3, ENTRADA 4 e ENTRADA 5
            if (workCode == "1" || workCode == "3" || workCode == "5" || workCode == "7" || workCode == "9")
            {
                // Only the exact strings "1", "3", "5", "7" and "9" count as entries.
                if (update)//update
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "classified with task scheduleIN");
                    idMovimentOriginal = UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule);
                }
                else
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "classified with task scheduleIN");
                    idMovimentOriginal = AddMovement(movementDate, idEmployees, nameEmployee,
                        schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice,
                        string.Empty, "Employee -" + nameEmployee + " task classified: " + movementDate.ToString(), workCode, tnaEvent);
                }
            }
            //2,4,6,8,10 -> SAIDA de tarefa(trabalho exterior), SAIDA 2, SAIDA 3, SAIDA 4 e SAIDA 5
            else
            {
                // Every other code lands in this branch, including "0", "11", an empty string or a
                // non-numeric value, and is stored as an exit.
                if (update)//update
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "classified with task scheduleOUT");
                    // The update path receives neither workCode, idDevice nor tnaEvent, so only
                    // the data passed here can change.
                    idMovimentOriginal = UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule);
                }
                else
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "classified with task scheduleOUT");
                    idMovimentOriginal = AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " task classified: " + movementDate.ToString(), workCode, tnaEvent);
                }
            }

            // "-1", "" and "0" are treated as failure. Only a real id is marked manually
            // classified and gives true.
            if (idMovimentOriginal != "-1" && idMovimentOriginal != "" && idMovimentOriginal != "0")
            {
                _logic.DbMethods.updateManualyClassified(idMovimentOriginal);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides between task start and task stop from the employee's latest exterior-work
        /// movement. It returns true on every path that does not throw.
        /// </summary>
        public bool ProcessTaskMovement(string idEmployees, string workCode, DateTime movementDate, string idDevice, string nameEmployee, ScheduleDto schedule, int tnaEvent, bool update)
        {
            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "workCode: " + workCode);
            bool isStart;
            // Only the first row of the result is read below. A task is treated as open when that
            // row's type is ExitToExteriorWork or TaskStart.
            DataTable lastMov = _logic.DbMethods.GetLastMovimentFromDateTimeExteriorWork(1, idEmployees, movementDate);

            if (lastMov.Rows.Count > 0)
            {
                DateTime lastMovDate = Convert.ToDateTime(lastMov.Rows[0]["date"]);
                // A last movement outside the schedule's day is dropped when the new movement
                // comes after StartOfDay. For example, with StartOfDay 08:00, last 17:00 the day
                // before and new 09:00, the rows are cleared and a task start follows. A new
                // movement at or before StartOfDay keeps the old row.
                if (lastMovDate < schedule.StartOfDay || lastMovDate > schedule.EndOfDay)
                {
                    if (movementDate > schedule.StartOfDay)
                    {
                        lastMov.Rows.Clear();//isto serve para que entre no if de abaixo porque n tem movimentos no dia de trabalho
                    }
                }
            }

            // With no usable previous movement, the movement always becomes a task start and the
            // method returns at once.
            if (lastMov.Rows.Count == 0)//1-> todos os movs são de fora ou nao há MOVIMENTOS
            {
                if (update)
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "updateMove(schedule.IdSchedules.ToString(), date, idEmployee, AppIdentifiers.idMovimentsTypeTaskStart);");
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeTaskStart, schedule);
                }
                else
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "workExteriorIN");
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeTaskStart, idDevice, string.Empty, "Employee -" + nameEmployee + " Work exterior IN on date: " + movementDate.ToString(), workCode, tnaEvent);
                }
                return true;
            }
            else//existe pelo menos um movimento
            {
                // Guid.Parse throws if movimentType is empty or not a GUID.
                Guid moviType = Guid.Parse(lastMov.Rows[0]["movimentType"].ToString());
                string tempWorkCode = lastMov.Rows[0]["workCode"].ToString();
                bool isSameCode = tempWorkCode == workCode;
                isStart = moviType == AppIdentifiers.idMovimentsTypeExitToExteriorWork || moviType == AppIdentifiers.idMovimentsTypeTaskStart;
                // The same code toggles: an open task is stopped and a closed one is started
                // again.
                if (isSameCode)
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + (isStart ? "task stop" : "task start"));
                    if (update)
                    {
                        UpdateMovement(movementDate, idEmployees, isStart ? AppIdentifiers.idMovimentsTypeTaskStop : AppIdentifiers.idMovimentsTypeTaskStart, schedule);
                    }
                    else
                    {
                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), isStart ? AppIdentifiers.idMovimentsTypeTaskStop : AppIdentifiers.idMovimentsTypeTaskStart, idDevice, string.Empty, string.Format("Employee - {0} Work exterior {1} on date: {2}", nameEmployee, isStart ? "OUT" : "IN", movementDate), workCode, tnaEvent);
                    }
                    // TimeIgnoreTaskMovs is in minutes. With 5 and a movement at 10:05, the window
                    // is 10:00–10:05. When it holds more than one work-code movement, every row in
                    // it is marked ignored.
                    if (_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
                    {
                        DataTable sametimemovs = _logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployees, movementDate.AddMinutes(-_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs), movementDate);
                        if (sametimemovs.Rows.Count > 1)
                        {
                            foreach (DataRow dataRow in sametimemovs.Rows)
                            {
                                _logic.DbMethods.setMovimentIgnored(dataRow["idMoviments"].ToString(), true);
                            }
                        }
                    }
                    // The same-code case returns here, so the task-start block at the end handles
                    // only a different code.
                    return true;
                }
                else if (isStart)
                {
                    // Subtracting one second keeps the stop strictly before the new start, so they
                    // do not share a timestamp.
                    DateTime exitDate = movementDate.AddSeconds(-1);
                    if (!_logic.Parameters.ParametersDto.AllowMultipleTasksSimultaneously)
                    {
                        AddMovement(exitDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeTaskStop, idDevice, string.Empty, string.Format("Employee - {0} Work exterior OUT on date: {1}", nameEmployee, movementDate), tempWorkCode, tnaEvent);
                    }
                    if (_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs > 0)
                    {
                        // This window ends at exitDate rather than movementDate, e.g. 10:04:59
                        // minus 5 minutes gives 10:00:59–10:04:59.
                        DataTable sametimemovs = _logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(idEmployees, exitDate.AddMinutes(-_logic.Parameters.ParametersDto.TimeIgnoreTaskMovs), exitDate);
                        if (sametimemovs.Rows.Count > 1)
                        {
                            foreach (DataRow dataRow in sametimemovs.Rows)
                            {
                                _logic.DbMethods.setMovimentIgnored(dataRow["idMoviments"].ToString(), true);
                            }
                        }
                    }
                }
            }
            // Reached when the code differs from the last movement's code, whether that task was
            // open or closed. The new code is always recorded as a task start.
            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Task Start");
            if (update)
            {
                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeTaskStart, schedule);
            }
            else
            {
                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeTaskStart, idDevice, string.Empty, string.Format("Employee - {0} Work exterior IN on date: {1}", nameEmployee, movementDate), workCode, tnaEvent);
            }
            return true;
        }

        /// <summary>
        /// type 0 logs at debug level, 1 at warn and 2 at error with no exception. Any other value,
        /// including the default 3, logs at info.
        /// </summary>
        public void AddLogInformation(String text, Int32 type = 3)
        {
            switch (type)
            {
                case 0:
                    AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text); break;
                case 1: AppLog.Log.Warn((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text); break;
                case 2: AppLog.Log.Error((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text, (Exception)null); break;
                default: AppLog.Log.Info((_logic.ClientId != "" ? _logic.ClientId + " " : "") + text); break;
            }
        }


        /// <summary>
        /// Returns true when date lies within TimeBetweenMovs minutes after the first row of
        /// lastMov or before the next movement. Both bounds are inclusive.
        /// </summary>
        public Boolean IgnoreMinInterval(String idEmployee, DateTime date, DataTable lastMov)
        {
            DataTable nextMov = _logic.DbMethods.GetNextMovimentFromDateTime(1, idEmployee, date);

            // If either table is null, both checks are skipped and the movement is not ignored.
            if (lastMov != null && nextMov != null)
            {
                if (lastMov.Rows.Count != 0)
                {
                    DateTime lastMovDate = Convert.ToDateTime(lastMov.Rows[0]["date"]);
                    // With TimeBetweenMovs 2 and a last movement at 10:00, any date up to and
                    // including 10:02 is ignored.
                    DateTime speculatedDate = lastMovDate.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenMovs);
                    if (date <= speculatedDate)
                    {
                        AppLog.Log.Debug("ApplicationCore (NewMoviment) - Ignored Moviment - time bettween movs(" + _logic.Parameters.ParametersDto.TimeBetweenMovs.ToString() + ") DateMOV ->" + date.ToString() + " || lastMovDate ->" + lastMovDate.ToString());
                        return true;
                    }
                }
                if (nextMov.Rows.Count != 0)
                {
                    DateTime nextMovDate = Convert.ToDateTime(nextMov.Rows[0]["date"]);
                    // With TimeBetweenMovs 2 and a next movement at 10:05, any date from 10:03
                    // onward is ignored.
                    DateTime speculatedDate = nextMovDate.AddMinutes(-_logic.Parameters.ParametersDto.TimeBetweenMovs);
                    if (date >= speculatedDate)
                    {
                        AppLog.Log.Debug("ApplicationCore (NewMoviment) - Ignored Moviment Next - time bettween movs(" + _logic.Parameters.ParametersDto.TimeBetweenMovs.ToString() + ") DateMOV ->" + date.ToString() + " || nextMovDate ->" + nextMovDate.ToString());
                        return true;
                    }
                }
            }
            return false;
        }


        public bool IsDuplicatedMoviment(DateTime date, string idEmployee, bool checkAll = false)
        {
            // Employee id "0" is never checked against the database and never counts as a
            // duplicate.
            if (idEmployee == "0")
                return false;

            DataTable dupm;
            // checkAll selects GetMovimentInDB instead of GetMoviment for the lookup at the same
            // employee and date.
            if (checkAll)
                dupm = _logic.DbMethods.GetMovimentInDB(idEmployee, date);
            else
                dupm = _logic.DbMethods.GetMoviment(idEmployee, date);

            // Any returned row counts as a duplicate. A null table or no rows means not
            // duplicated.
            if (dupm != null && dupm.Rows.Count > 0)
            {
                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "IsDuplicatedMoviment has return true");
                return true;
            }
            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "IsDuplicatedMoviment has return false");
            return false;
        }
    }
}
