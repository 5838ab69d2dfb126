/*
 * Applies automatic side effects when an attendance or task movement is registered, and
 * reclassifies stored movements as time, access or unapproved. CheckMovementsParametersDto runs
 * three parameter-driven rules that can insert automatic movements and close open task records.
 * UpdateMovementsDto then sets a movement's type and approval, may create absences for a late
 * first entry or an early last exit, and may demote movements flagged as both time and access to
 * access only. The movementsOfDay list is changed in place: entries that stop counting as time
 * movements, or are unapproved, are removed so later steps and the caller stop seeing them. The
 * remaining methods build extra-hour, profile and device-command records through _logic.Database
 * and return null when the insert reports failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using System.Data;

namespace time.track.logic
{
    public partial class Core
    {
        #region Public methods

        /// <summary>
        /// Fills in a missing schedule and day list, then runs three independent rules in order:
        /// automatic attendance start, automatic task close, and the single-open-task rule. Any
        /// exception is logged and swallowed, so the caller sees no failure, and movements already
        /// added before the exception stay in place.
        /// </summary>
        public void CheckMovementsParametersDto(List<MovementDto> movementsOfDay, MovementDto movement, ScheduleDto schedule)
        {
            try
            {
                // The schedule must be resolved first, because the day-list query on the next
                // branch uses its StartOfDay and EndOfDay as the window.
                if (schedule == null)
                {
                    schedule = GetScheduleFromMovementDate(movement.IdEmployee, movement.Date);
                }
                if (movementsOfDay == null)
                {
                    movementsOfDay = _logic.Database.GetMovementListDto(new List<Guid> { movement.IdEmployee }, schedule.StartOfDay, schedule.EndOfDay, true);
                }
                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "CheckMovementsParametersDto");
                // The first rule runs only when the AutomaticStartAssiduity parameter is on and
                // the incoming movement has a work code according to IsWorkCodeMovement.
                if (_logic.Parameters.ParametersDto.AutomaticStartAssiduity && SharedUtils.IsWorkCodeMovement(movement.WorkCode))
                {
                    // Collects movements with numeric work codes from -1 to 10 dated from the
                    // start of the schedule day up to, but not including, the new movement. For
                    // example, with the day starting at 06:00, an earlier code 1 movement at 08:00
                    // and a task at 09:00, the list is not empty.
                    var tasklist = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out var workCode) && workCode >= -1 && workCode <= 10 && x.Date >= schedule.StartOfDay && x.Date < movement.Date).ToList();
                    // With no earlier such movement, an automatic start is added only if there is
                    // also no earlier movement with a code above 10 in the same window.
                    if (tasklist != null && tasklist.Count() == 0)
                    {
                        var assiduityList = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out var workCode) && workCode > 10 && x.Date >= schedule.StartOfDay && x.Date < movement.Date).ToList();
                        if (assiduityList != null && assiduityList.Count() == 0)
                        {
                            // It is placed one second before the task so that the attendance entry
                            // sorts ahead of it. It takes the task's coordinates, and a missing
                            // Latitude or Longitude is passed as 0.
                            AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, MovementSource.Automatic, null, null, "", false, true, "Inicio de assiduidade automático", null, "0", 1, null, "", 0, (double)(movement.Latitude ?? 0), (double)(movement.Longitude ?? 0), 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "");
                        }
                    }
                    else
                    {
                        // The last element is taken by position in movementsOfDay, so it is the
                        // latest by date only when the list is in date order.
                        var lastMovement = tasklist.LastOrDefault();
                        // After an exit, an automatic start is added only if no code-above-10
                        // movement lies strictly between that exit and the new movement. Example:
                        // exit at 12:00, task at 13:30, and nothing above 10 in between, so a
                        // start is added at 13:29:59.
                        if (SharedUtils.IsExitMovement(lastMovement.MovimentType))
                        {
                            var lastMovimentDate = lastMovement.Date;
                            var assiduityList = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out var workCode) && workCode > 10 && x.Date > lastMovimentDate && x.Date < movement.Date).ToList();
                            if (assiduityList != null && assiduityList.Count() == 0)
                            {
                                AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, MovementSource.Automatic, null, null, "", false, true, "Inicio de assiduidade automático", null, "0", 1, null, "", 0, (double)(movement.Latitude ?? 0), (double)(movement.Longitude ?? 0), 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "");
                            }
                        }
                    }
                    
                }

                // The second rule applies to movements without a work code. Rules two and three
                // test opposite results of IsWorkCodeMovement, so at most one of them runs for a
                // given movement.
                if (_logic.Parameters.ParametersDto.AutomaticCloseTask && !SharedUtils.IsWorkCodeMovement(movement.WorkCode))
                {
                    // This filter compares each movement's DateAdd, not its Date, with the new
                    // movement's Date.
                    var tasklist = movementsOfDay.Where(m => m.DateAdd < movement.Date);
                    var lastMovement = tasklist.LastOrDefault();

                    // A stop is added only when the last movement has a work code and is a task
                    // start or an exit to exterior work. The stop reuses that movement's work code
                    // and is dated one second before the new movement.
                    if (lastMovement != null && SharedUtils.IsWorkCodeMovement(lastMovement.WorkCode))
                    {
                        if (lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");
                            AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, MovementSource.Automatic, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, "Fecho de tarefa automático com movimento de assiduidade", null, lastMovement.WorkCode, 1, null, "", 0, (double)(movement.Latitude ?? 0), (double)(movement.Longitude ?? 0), 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "");
                        }
                    }

                    // Whether or not a stop was added, every task management record this query
                    // returns for the employee inside the schedule day is closed.
                    var tasksWithoutMov = _logic.Database.GetTaskManagementEmployeeOrMachineMovementListDtoToClose(new List<Guid> { movement.IdEmployee }, schedule.StartOfDay, schedule.EndOfDay);
                    if (tasksWithoutMov != null)
                    {
                        foreach (var task in tasksWithoutMov)
                        {
                            // Each record ends one second before the movement, is marked done and
                            // not on break, and gets its finishing employees copied from its
                            // assigned ones. Each record is saved separately.
                            task.EndDate = movement.Date.AddSeconds(-1);
                            task.Done = true;
                            task.OnBreak = false;
                            task.IdEmployeesThatFinished = task.IdEmployees;
                            _logic.Database.UpdateTaskManagementEmployeeOrMachineMovementDto(task);
                        }
                    }
                }

                // The third rule applies when multiple simultaneous tasks are not allowed and the
                // new movement is a work-code entry. The true argument is passed through to
                // IsEntryMovement unchanged.
                if (!_logic.Parameters.ParametersDto.AllowMultipleTasksSimultaneously && SharedUtils.IsWorkCodeMovement(movement.WorkCode) && SharedUtils.IsEntryMovement(movement.MovimentType, true))
                {
                    var tasklist = movementsOfDay.Where(m => m.DateAdd < movement.Date);
                    var lastMovement = tasklist.LastOrDefault();

                    if (lastMovement != null && SharedUtils.IsWorkCodeMovement(lastMovement.WorkCode))
                    {
                        if (lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStart || lastMovement.MovimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");
                            AddMovementDto(movement.Date.AddSeconds(-1), movement.IdEmployee, MovementSource.Automatic, AppIdentifiers.idMovimentsTypeTaskStop, null, "", false, true, "Fecho de tarefa automático", null, lastMovement.WorkCode, 1, null, "", 0, (double)(movement.Latitude ?? 0), (double)(movement.Longitude ?? 0), 0, true, "", null, null, -1, true, false, true, -1, "", "", "", "", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is prefixed with the client id when it is not empty, the same way as
                // the debug messages.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                AppLog.Log.Error((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Error on " + methodName + ": " + ex.Message + " | StackTrace: " + ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Runs four steps in a fixed order: movement type, approval, absence creation, and
        /// time/access reclassification. Each step may set updateMovement, and the movement is
        /// written once at the end only if some step changed it. Other movements touched in the
        /// access steps are written immediately.
        /// </summary>
        public void UpdateMovementsDto(List<MovementDto> movementsOfDay, MovementDto movement, Guid idMovimentType, ScheduleDto schedule, EmployeeParameterSettings employeeParameters, ReasonDto reasonDto, List<AbsenceWithReasonDto> employeeAbsences)
        {
            var updateMovement = false;


            // A type change counts as an update only when the new type differs from the stored
            // one.
            if (movement.MovimentType != idMovimentType)
            {
                movement.MovimentType = idMovimentType;
                updateMovement = true;
            }

            // Approval is evaluated only for movements at approval level 0 whose employee has a
            // schedule.
            if (movement.AprovmentLevel == 0 && schedule.EmployeeHasSchedule)
            {
                var movementIsApproved = true;

                var requiredApprovalMovementsOutsideSchedule = _logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
                // The employee-specific setting replaces the global one only when the employee is
                // marked as having different parameters.
                if (employeeParameters.DifferentParameters)
                {
                    requiredApprovalMovementsOutsideSchedule = employeeParameters.RequiredApprovalMovementsOutsideSchedule;
                }

                // Exempt (Isento) schedules skip the check. Otherwise a movement outside
                // StartEntryHourDate to StopExitHourDate is unapproved. For example, with a window
                // of 07:30 to 19:00, a movement at 19:05 is not approved.
                if (requiredApprovalMovementsOutsideSchedule && !schedule.Isento)
                {
                    if (movement.Date < schedule.StartEntryHourDate || movement.Date > schedule.StopExitHourDate)
                    {
                        movementIsApproved = false;
                    }
                    else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        // Break movements inside the daily window are then checked against the
                        // schedule's breaks. The breaks are loaded when the list is empty and
                        // stored back on the schedule, so later calls with the same schedule reuse
                        // them.
                        var movementIsInScheduleBreak = false;
                        if (schedule.BreaksList.Count == 0)
                        {
                            schedule.BreaksList = GetScheduleBreaks(schedule);
                        }
                        // Each break that does not contain the date clears approval, and each
                        // break that does contain it sets the inside flag, which restores approval
                        // afterwards. Example: breaks 10:00–10:15 and 12:30–13:30 with an exit for
                        // break at 12:40 end up approved. When no breaks exist, approval stays
                        // true.
                        foreach (var breakSchedule in schedule.BreaksList)
                        {
                            if (movement.Date < breakSchedule.StartEntryHourDate || movement.Date > breakSchedule.StopExitHourDate)
                            {
                                movementIsApproved = false;

                            }
                            else
                            {
                                movementIsInScheduleBreak = true;
                            }
                        }
                        if (movementIsInScheduleBreak && !movementIsApproved)
                        {
                            movementIsApproved = true;
                        }
                    }
                }
                // This runs for every level-0 movement that has a schedule, so the movement is
                // written even when its approval did not change.
                updateMovement = true;
                movement.AprovmentLevel = 0;
                movement.Approved = movementIsApproved;
                if (!movementIsApproved)
                {
                    // An unapproved movement is dropped from the day list so later steps and the
                    // caller ignore it. It is still saved, with Approved set to false.
                    movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
                }
            }

            // Absence creation needs a reason, a scheduled employee, a work-code movement and a
            // non-null absence list.
            if (reasonDto != null && schedule.EmployeeHasSchedule && SharedUtils.IsWorkCodeMovement(movement.WorkCode) && employeeAbsences != null)
            {
                if (SharedUtils.IsEntryMovement(movement.MovimentType))
                {
                    // For an entry, the case is a late first entry: no -1..10 movement earlier
                    // that day and an entry after EntryHourDate.
                    var tasklist = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out var workCode) && workCode >= -1 && workCode <= 10 && x.Date >= schedule.StartOfDay && x.Date < movement.Date).ToList();
                    if (tasklist != null && tasklist.Count == 0 && movement.Date > schedule.EntryHourDate)
                    {
                        // An existing absence blocks creation when it starts inside the scheduled
                        // entry to movement window, ends inside it, or covers all of it. Example:
                        // entry hour 09:00, movement at 09:40, and an absence from 09:00 to 09:30
                        // that ends inside, so no new absence is created.
                        var absensecesBetweenSchedule = employeeAbsences.Where(x => x.Absence.StartDate >= schedule.EntryHourDate && x.Absence.StartDate <= movement.Date ||
                                                                                   x.Absence.EndDate >= schedule.EntryHourDate && x.Absence.EndDate <= movement.Date ||
                                                                                   x.Absence.StartDate <= schedule.EntryHourDate && x.Absence.EndDate >= movement.Date).ToList();
                        if (absensecesBetweenSchedule == null || absensecesBetweenSchedule.Count == 0)
                        {
                            // Check if employee has active contingent
                            var messageError = CheckReasonsContingent(movement.IdEmployee.ToString(), "", reasonDto.IdReasons.ToString(), schedule.EntryHourDate, movement.Date, false);
                            if (messageError == "")
                            {
                                // An absence from the scheduled entry hour to the movement is
                                // created with the given reason only when the contingent check
                                // returned an empty message.
                                ProcessAbsencesToDB(movement.IdEmployee, schedule.EntryHourDate, movement.Date, reasonDto.IdReasons, "", true, true, Guid.Empty, false, "", true, true, out List<Guid> listIdAbsencesCreated, "", "");
                            }
                        }
                    }
                }
                else if (SharedUtils.IsExitMovement(movement.MovimentType))
                {
                    // For an exit, the case is an early last exit: no -1..10 movement after it up
                    // to the end of the day and an exit before ExitHourDate. Example: exit at
                    // 16:00 with the scheduled exit at 18:00 gives an absence from 16:00 to 18:00,
                    // if nothing overlaps and the contingent check passes.
                    var tasklist = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out var workCode) && workCode >= -1 && workCode <= 10 && x.Date > movement.Date && x.Date <= schedule.EndOfDay).ToList();
                    if (tasklist != null && tasklist.Count == 0 && movement.Date < schedule.ExitHourDate)
                    {
                        var absensecesBetweenSchedule = employeeAbsences.Where(x => x.Absence.StartDate >= movement.Date && x.Absence.StartDate <= schedule.ExitHourDate ||
                                                                                   x.Absence.EndDate >= movement.Date && x.Absence.EndDate <= schedule.ExitHourDate ||
                                                                                   x.Absence.StartDate <= movement.Date && x.Absence.EndDate >= schedule.ExitHourDate).ToList();
                        if (absensecesBetweenSchedule == null || absensecesBetweenSchedule.Count == 0)
                        {
                            // Check if employee has active contingent
                            var messageError = CheckReasonsContingent(movement.IdEmployee.ToString(), "", reasonDto.IdReasons.ToString(), movement.Date, schedule.ExitHourDate, false);
                            if (messageError == "")
                            {
                                ProcessAbsencesToDB(movement.IdEmployee, movement.Date, schedule.ExitHourDate, reasonDto.IdReasons, "", true, true, Guid.Empty, false, "", true, true, out List<Guid> listIdAbsencesCreated, "", "");
                            }
                        }
                    }
                }
            }

            // The three branches below apply only to movements flagged as both time and access,
            // except the last, which also depends on insert type or approval level. In the first
            // branch, any work code other than "0", "1", "" or "-1" turns the movement into access
            // only.
            if (_logic.Parameters.ParametersDto.AccessTimeMovimentWithWorkCode && movement.IsTimeMoviment && movement.IsAccessMoviment)
            {

                if (movement.WorkCode != "0" && movement.WorkCode != "1" && movement.WorkCode != "" && movement.WorkCode != "-1")
                {
                    // The access-only form sets InsertType to 0, clears the time flag, keeps the
                    // access flag, sets the access-allowed type and removes the movement from the
                    // day list. The same pattern recurs in the branches below.
                    movement.InsertType = 0;
                    movement.IsTimeMoviment = false;
                    movement.IsAccessMoviment = true;
                    movement.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                    updateMovement = true;
                    movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
                }

            }
            else if (_logic.Parameters.ParametersDto.TimeBetweenAccessMovs > 0 && movement.IsTimeMoviment && movement.IsAccessMoviment)
            {
                // The second branch runs when a positive TimeBetweenAccessMovs interval, in
                // minutes, is configured.
                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "TimeBetweenAccessMovs has value:" + _logic.Parameters.ParametersDto.TimeBetweenAccessMovs);

                // Only exits are checked, and entries keep their time classification.
                if (SharedUtils.IsExitMovement(movement.MovimentType))
                {
                    // The query window runs from one second after the exit to the configured
                    // number of minutes after it. For example, a value of 5 and an exit at
                    // 17:00:00 give a window of 17:00:01 to 17:05:00.
                    var movementsAfter = _logic.Database.GetMovementListDto(new List<Guid> { movement.IdEmployee }, movement.Date.AddSeconds(1), movement.Date.AddMinutes(_logic.Parameters.ParametersDto.TimeBetweenAccessMovs));
                    if (movementsAfter != null && movementsAfter.Count > 0)
                    {
                        var updateMov = false;
                        AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Employee has moviments in period of time access. Update moviments to access only");
                        // Manually classified movements are skipped. The loop stops after
                        // converting the first one that is not, so at most one following movement
                        // is demoted, and then the exit itself is demoted too.
                        foreach (var move in movementsAfter)
                        {
                            if (!move.ManualyClassified)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Movs are not manualyClassified");
                                updateMov = true;
                                move.InsertType = 0;
                                move.IsTimeMoviment = false;
                                move.IsAccessMoviment = true;
                                move.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                _logic.Database.UpdateMovementDto(move);
                                movementsOfDay.RemoveAll(x => x.IdMoviments == move.IdMoviments);
                                break;
                            }
                        }
                        if (updateMov)
                        {
                            movement.InsertType = 0;
                            movement.IsTimeMoviment = false;
                            movement.IsAccessMoviment = true;
                            movement.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                            updateMovement = true;
                            movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? _logic.ClientId + " " : "") + "There are no movs not manualy classified in interval");
                        }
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
            else if (movement.InsertType == 1 || movement.AprovmentLevel == 0)
            {

                // In the third branch the movement starts as not a time movement. It stays a time
                // movement only if it falls at or before the first, or at or after the last,
                // -1..10 movement in the day list.
                if (movement.IsTimeMoviment && movement.IsAccessMoviment)
                {
                    updateMovement = true;
                    movement.IsTimeMoviment = false;
                    // First and last come from list positions with no date filter. Example:
                    // entries at 08:00 and 17:00 and a movement at 12:00, so the movement becomes
                    // access only. At 18:00 it becomes a time movement, and a 17:00 movement with
                    // InsertType 1 is demoted.
                    var tasklist = movementsOfDay.Where(x => int.TryParse(x.WorkCode, out var workCode) && workCode >= -1 && workCode <= 10).ToList();
                    if (tasklist != null && tasklist.Count > 0)
                    {
                        var movementFirst = tasklist[0];
                        var movementLast = tasklist[tasklist.Count - 1];
                        var movementFirstDate = tasklist[0].Date;
                        var movementLastDate = tasklist[tasklist.Count - 1].Date;
                        if (movement.Date <= movementFirstDate)
                        {
                            movement.IsTimeMoviment = true;
                            movement.InsertType = 1;
                            // The previous boundary movement is demoted only when it has
                            // InsertType 1, the first and last dates differ, and it does not share
                            // the new movement's date.
                            if (movementFirst.InsertType == 1 && movementFirstDate != movementLastDate && movement.Date != movementFirstDate)
                            {
                                movementFirst.InsertType = 0;
                                movementFirst.IsTimeMoviment = false;
                                movementFirst.IsAccessMoviment = true;
                                movementFirst.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                _logic.Database.UpdateMovementDto(movementFirst);
                                movementsOfDay.RemoveAll(x => x.IdMoviments == movementFirst.IdMoviments);
                            }
                        }
                        else if (movement.Date >= movementLastDate)
                        {
                            movement.IsTimeMoviment = true;
                            movement.InsertType = 1;
                            if (movementLast.InsertType == 1 && movementFirstDate != movementLastDate && movement.Date != movementLastDate)
                            {
                                movementLast.InsertType = 0;
                                movementLast.IsTimeMoviment = false;
                                movementLast.IsAccessMoviment = true;
                                movementLast.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                                _logic.Database.UpdateMovementDto(movementLast);
                                movementsOfDay.RemoveAll(x => x.IdMoviments == movementLast.IdMoviments);
                            }
                        }
                    }
                    else
                    {
                        // With no -1..10 movements in the day, this movement becomes the time
                        // movement.
                        movement.IsTimeMoviment = true;
                        movement.InsertType = 1;
                    }

                    // A movement left without the time flag is treated as access allowed and
                    // leaves the day list.
                    if (!movement.IsTimeMoviment)
                    {
                        movement.MovimentType = AppIdentifiers.idMovimentsTypeAccessAllowed;
                        movementsOfDay.RemoveAll(x => x.IdMoviments == movement.IdMoviments);
                    }
                }
            }

            // This single write persists every change the steps above made to the movement.
            if (updateMovement)
            {
                _logic.Database.UpdateMovementDto(movement);
            }
        }

        /// <summary>
        /// The precedence is: the employee-specific list when differentTypeExtraHours is set, even
        /// if that list is empty; otherwise a non-empty list for a country other than
        /// AppIdentifiers.idCountry; otherwise the shared auxiliary table. Only types with a
        /// positive factor are kept, and the result is a new list, so the shared table is not
        /// changed.
        /// </summary>
        public List<TypeExtraHourDto> GetEmployeeTypeExtraHour(Guid idEmployees, Guid idCountry, bool differentTypeExtraHours)
        {
            var result = _logic.AuxiliarTables.TypeExtraHours;

            if (differentTypeExtraHours)
            {
                var employeeTypeExtraHours = _logic.Database.GetEmployeeTypeExtraHourListDto(new List<Guid> { idEmployees });
                result = DtoMapper.ToTypeExtraHourDtoList(employeeTypeExtraHours);
            }
            else if (idCountry != AppIdentifiers.idCountry)
            {
                var countryTypeExtraHours = _logic.Database.GetTypeExtraHourByCountryListDto(idCountry);
                if (countryTypeExtraHours != null && countryTypeExtraHours.Count > 0)
                {
                    result = DtoMapper.ToTypeExtraHourDtoList(countryTypeExtraHours);
                }
            }

            return result.Where(x => x.Factor > 0).ToList();
        }

        /// <summary>
        /// The filled DTO is returned only when the database insert reports success, and null
        /// otherwise.
        /// </summary>
        public ExtraHourDto AddExtraHoursDto(Guid idEmployees, DateTime date, DateTime dateOfProcess, decimal quantity, Guid idTypeExtraHour, Guid? idTypeExtraHourByCountry)
        {
            var newExtraHour = new ExtraHourDto()
            {
                IdEmployees = idEmployees,
                Date = date,
                DateOfProccess = dateOfProcess,
                Quantity = quantity,
                IdTypeExtraHours = idTypeExtraHour,
                IdTypeExtraHoursByCountry = idTypeExtraHourByCountry
            };

            if (_logic.Database.AddExtraHourDto(newExtraHour))
            {
                return newExtraHour;
            }

            return null;
        }

        /// <summary>
        /// On success the profile is appended to both in-memory profile lists, so they include it
        /// without a reload.
        /// </summary>
        public ProfileDto AddProfileDto(string name, string description = "", string workType = "", string code = "", bool availableToAllDepartments = true, bool enabled = true)
        {

            var newProfile = new ProfileDto()
            {
                Name = name,
                Description = description,
                WorkType = workType,
                Code = code,
                AvailableToAllDepartments = availableToAllDepartments,
                Enabled = enabled
            };

            if (_logic.Database.AddProfileDto(newProfile))
            {
                _logic.AuxiliarTables.Profiles.Add(newProfile);
                _logic.EmployeeDetails.ProfileList.Add(newProfile);
                return newProfile;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The command is stamped with the current user's id from EmployeeDetails. It is returned
        /// when the insert succeeds and null otherwise.
        /// </summary>
        public CommandsDeviceDto AddCommandsDeviceDto(Guid idDevices, Guid idCommandsDevicesType, string description = "", string command = "")
        {
            var newCommand = new CommandsDeviceDto
            {
                IdDevices = idDevices,
                IdCommandsDevicesType = idCommandsDevicesType,
                IdUsers = _logic.EmployeeDetails.User.IdUsers,
                Description = description,
                Command = command
            };

            if (_logic.Database.AddCommandsDeviceDto(newCommand))
            {
                return newCommand;
            }

            return null;
        }

        /// <summary>
        /// The command text is the employee number followed by each option, in parameter order,
        /// separated by pipes. Booleans render as True or False, so the defaults with number 12
        /// give "12|True|True|True|True|True|0|15|True|…". The created command is not returned.
        /// </summary>
        public void SendUsersCommand(Guid idDevices, int number, bool hasPassword = true, bool hasCard = true, bool hasFingerPrint = true, bool hasFace = true, bool hasAccess = true, int privilege = 0, int doorsInBio = 15, bool hasPalm = true, bool sendPassword = true, bool sendCard = true, bool sendFingerPrint = true, bool sendFace = true, bool sendPalm = true, bool sendVisibleLight = true, bool sendBioPhoto = true)
        {
            AddCommandsDeviceDto(idDevices, AppIdentifiers.idCommandsSendUser, $"Enviar utilizador número {number} para o terminal", $"{number}|{hasPassword}|{hasCard}|{hasFingerPrint}|{hasFace}|{hasAccess}|{privilege}|{doorsInBio}|{hasPalm}|{sendPassword}|{sendCard}|{sendFingerPrint}|{sendFace}|{sendPalm}|{sendVisibleLight}|{sendBioPhoto}");
        }


        #endregion
    }
}
