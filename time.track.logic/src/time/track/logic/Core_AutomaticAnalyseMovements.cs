/*
 * Works out whether an employee's clock punch is an entry or an exit of some kind, and stores it
 * either as a new movement or as an update with that type. The type of the last movement comes
 * from row 0 of lastMovement. On a scheduled working day, movementDate is placed against the
 * schedule's entry and exit tolerance windows, and the new type follows from that window, the last
 * type and the parameters ScheduleEntryAndExitHourFixed and
 * TypologyExtraHoursOnlyOnDaysWithoutSchedule. Days without a schedule, vacation days and holidays
 * take a shorter path at the end that alternates work exits and extra-hours entries. Each path
 * that returns true records one movement, through UpdateMovement when update is set or AddMovement
 * otherwise, and each false return follows an AddLogInformation entry.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using track.application;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using time.track.logic;
using track.resources;
namespace time.track.logic
{
    public partial class Core
    {

        /// <summary>
        /// Returns true when a movement was recorded and false when the punch was rejected or the
        /// last type was not recognised. schedule is read before anything else. When lastMovement
        /// has rows, row 0 must hold a movimentType that Guid.Parse accepts and a date that
        /// Convert.ToDateTime accepts, or an exception leaves the method with nothing recorded.
        /// nameEmployee, idDevice, workCode and tnaEvent only reach AddMovement. UpdateMovement
        /// gets just the date, employee, chosen type, schedule and reasonDto.
        /// </summary>
        private bool ProccessAutomaticAnalyseMovements(ScheduleDto schedule, bool isEmployeeOnVacations, bool isHoliday, string idEmployees, DateTime movementDate, DataTable lastMovement, bool update, string nameEmployee, string idDevice, string workCode, int tnaEvent, ReasonDto reasonDto)
        {            
            // The window logic runs only when all three hold: the employee has a schedule, is not
            // on vacation and the day is not a holiday. If any one fails, control skips this whole
            // block and goes to the day-off logic at the end, which uses the schedule only for its
            // id.
            if (schedule.EmployeeHasSchedule && !isEmployeeOnVacations && !isHoliday)
            {
                // Each debug line in this method is prefixed with the client id and a space when
                // ClientId is not empty, and with nothing otherwise.
                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + " Employee has Schedule");

                // With no earlier movement there is nothing to pair against. The punch is recorded
                // as an ordinary EntryWork wherever it falls in the schedule, even after the exit
                // tolerance.
                if (lastMovement.Rows.Count == 0)
                {
                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "if (lastMov.Rows.Count == 0)");
                    // The update flag chooses between UpdateMovement and AddMovement for the same
                    // chosen type. Every branch below repeats this choice, so a change to the type
                    // chosen for a case has to be made in both arms.
                    if (update)
                    {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                    }
                    else
                    {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                        // The add path also passes the schedule id as text, the device, workCode,
                        // tnaEvent and a readable description built from the employee name and the
                        // punch date.
                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                    }
                    return true;
                }

                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "employee has moviments");
                // Only row 0 is read. If movimentType does not hold GUID text, Guid.Parse throws
                // FormatException and this punch is not processed.
                var lastMov = Guid.Parse(lastMovement.Rows[0]["movimentType"].ToString());
                // lastMovDate is compared with the entry window later on, to tell an earlier punch
                // inside or after that window from one before it.
                var lastMovDate = Convert.ToDateTime(lastMovement.Rows[0]["date"]);
                // The result is true when the query finds no movement for the employee from one
                // second after movementDate up to schedule.EndOfDay, that is, when no punch
                // follows this one on that day. The extra second keeps a punch at exactly
                // movementDate out of the interval. A null result gives false, because a null
                // count does not equal 0. Example: punches at 09:00, 13:00 and 14:00 make this
                // false for the 13:00 punch and true for the 14:00 one.
                var isFirstMovementOfTheDay = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployees, movementDate.AddSeconds(1), schedule.EndOfDay, false)?.Rows.Count == 0;

                #region Employee not have a schedule

                // When Isento is set, the time windows, the fixed-hour parameter and the typology
                // parameter are all ignored. Punches alternate: any entry kind is followed by
                // ExitWork and any exit kind by EntryWork, so 08:00, 12:00, 13:00 and 19:00 become
                // in, out, in, out.
                if (schedule.Isento)
                {
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryWork || lastMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak || lastMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                        if (update)
                        {
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                        }
                        else
                        {
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }

                    if (lastMov == AppIdentifiers.idMovimentsTypeExitWork || lastMov == AppIdentifiers.idMovimentsTypeExitForBreak || lastMov == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                        if (update)
                        {
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                        }
                        else
                        {
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }

                    // A last type that is none of the three entries or the three exits tested
                    // above records nothing and returns false.
                    AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMov + ") line 1773 . " + idEmployees, 1);
                    return false;
                }
                #endregion

                #region Employee have a schedule
                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "have schedule");

                // From here on, movementDate is tested against five windows in turn: before
                // StartEntryHourDate, inside the inclusive entry tolerance, strictly between
                // StopEntryHourDate and StartExitHourDate, inside the inclusive exit tolerance,
                // and after StopExitHourDate. With ascending bounds such as 08:45–09:15 and
                // 17:45–18:15, every time matches one window and that block returns. A punch that
                // matched none would carry on into the day-off logic.
                if (movementDate < schedule.StartEntryHourDate)
                {
                    #region Movement before tolerance on scheduleIn
                    // An open work or after-break entry followed by a punch before the entry
                    // tolerance is closed as a plain ExitWork. For example, an entry at 06:00 and
                    // a punch at 08:00, with StartEntryHourDate at 08:45, stores 08:00 as
                    // ExitWork.
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryWork || lastMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                    {
                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " work IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }

                    // SharedUtils.IsExitMovement decides which last types count as exits here, and
                    // such an exit before the entry tolerance opens an early extra-hours period.
                    // When TypologyExtraHoursOnlyOnDaysWithoutSchedule is set, scheduled days get
                    // no extra-hours types, and the punch is stored as EntryWork instead of
                    // EntryExtraHours.
                    if (SharedUtils.IsExitMovement(lastMov, false))
                    {
                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            UpdateMovement(movementDate, idEmployees, _logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule ? AppIdentifiers.idMovimentsTypeEntryWork : AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), _logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule ? AppIdentifiers.idMovimentsTypeEntryWork : AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, $"Employee -{nameEmployee} ExtraHours IN on date: {movementDate}", workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }

                    // An open extra-hours entry is closed before the entry window as
                    // ExitExtraHours. Under the typology parameter it is closed as ExitWork
                    // instead, and the update and add arms choose the same way.
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                            }
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                            else
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    // Reached only when the last type is neither an EntryWork, EntryAfterBreak or
                    // EntryExtraHours, nor a type that IsExitMovement accepts.
                    AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMov + ") line 1802 . " + idEmployees, 1);
                    return false;
                    #endregion
                }

                // Both bounds of the entry tolerance are inclusive. The result depends on the last
                // type, on whether lastMovDate lies in this same window, and on
                // ScheduleEntryAndExitHourFixed. Under that parameter, the add paths store
                // schedule.EntryHourDate instead of the punch time, while UpdateMovement still
                // receives movementDate.
                if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate)
                {
                    #region Movement in tolerance
                    // For an open work or after-break entry, the nested tests decide whether this
                    // punch is an early exit inside the window or a fresh entry.
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryWork || lastMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                    {
                        // A previous entry inside the same window means the employee entered and
                        // is punching again before the window closes. For example, with a window
                        // of 08:45–09:15, an entry at 08:50 and a punch at 09:05, the second punch
                        // is treated as an exit. An entry dated outside the window, such as 07:30,
                        // leads instead to a new EntryWork further down.
                        if (schedule.StartEntryHourDate <= lastMovDate && lastMovDate <= schedule.StopEntryHourDate)
                        {
                            // An exit inside the entry window is accepted only when entry and exit
                            // hours are not fixed. With fixed hours, the punch is logged and false
                            // is returned with nothing stored.
                            if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");

                                    //se for o primeiro move do schedule out pode ser normal ou break , se for a terceira ou mais entradas e saidas em que for altera se o anterior foi schedule out
                                    if (isFirstMovementOfTheDay)
                                    {
                                        // With no later punch on the day, the exit is a final
                                        // ExitWork. If a punch already follows it, it becomes
                                        // ExitForBreak instead, so in the sequence 08:50, 09:05,
                                        // 13:00 the 09:05 punch is stored as ExitForBreak.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    }
                                    else
                                    {
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    }
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");

                                    //se for o primeiro move do schedule out pode ser normal ou break , se for a terceira ou mais entradas e saidas em que for altera se o anterior foi schedule out
                                    if (isFirstMovementOfTheDay)
                                    {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                    }
                                    else
                                    {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                    }

                                    // Only the add arm writes this information log; the update arm
                                    // records the same type without it.
                                    AddLogInformation("Break, out of break time." + idEmployees, 1);
                                }
                                return true;
                            }
                            AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                            return false;
                        }

                        // Here the previous entry is dated outside the entry window, and the punch
                        // is stored as a new EntryWork. With fixed hours, an inserted record is
                        // dated schedule.EntryHourDate, and its description carries that hour. In
                        // an example with a 09:00 entry hour, a punch at 09:10 is stored at 09:00.
                        if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                // The date argument and the description both use EntryHourDate
                                // instead of movementDate; this is the only difference from the
                                // non-fixed insert below.
                                AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        else
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    // After a completed work or extra-hours exit, a punch in the entry tolerance
                    // opens the working period as EntryWork. The date handling under fixed hours
                    // is the same as in the branch above.
                    if (lastMov == AppIdentifiers.idMovimentsTypeExitWork || lastMov == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        else
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    // This handles a break exit followed by a punch in the entry tolerance. If the
                    // break exit itself lies inside the window (for example, out at 08:55 after
                    // entering at 08:47), the punch pairs with it as EntryAfterBreak. With fixed
                    // hours nothing is stored, and the method returns false.
                    if (lastMov == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        if (schedule.StartEntryHourDate <= lastMovDate && lastMovDate <= schedule.StopEntryHourDate)
                        {
                            if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                }
                                return true;
                            }
                            AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                        }
                        else
                        {
                            // A break exit dated outside the entry window, for instance at 08:30
                            // before the window opens, does not pair. The punch is stored as a
                            // fresh EntryWork, dated at EntryHourDate on a fixed-hours insert.
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto);
                                }
                            }
                            else
                            {
                                if (update)
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                }
                            }
                            return true;
                        }
                    }
                    else if (lastMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        // An open extra-hours entry is closed here as ExitWork, and the typology
                        // parameter is not read in this branch. With fixed hours, an inserted exit
                        // is dated EntryHourDate, so extra hours begun at 07:00 end at a 09:00
                        // entry hour in the example.
                        if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        else
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    // Reached when the last type is none of EntryWork, EntryAfterBreak, ExitWork,
                    // ExitExtraHours, ExitForBreak or EntryExtraHours.
                    AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMov + ") line 1871 . " + idEmployees, 1);
                    return false;
                    #endregion
                }

                // Both bounds are exclusive here: with the example windows, the range is after
                // 09:15 and before 17:45. ScheduleEntryAndExitHourFixed plays no part in this
                // window, and every call here stores movementDate.
                if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate)
                {
                    #region Movement in break
                    // Any open entry, including an extra-hours one, is closed. The exit is
                    // ExitWork when no punch follows it on the day and ExitForBreak otherwise, so
                    // with punches at 09:00, 13:00 and 14:00 the 13:00 punch becomes ExitForBreak.
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryWork ||
                        lastMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak ||
                        lastMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        if (update)
                        {
                            //se for o primeiro move do schedule out pode ser normal ou break
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                            if (isFirstMovementOfTheDay)
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                            }
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");

                            //se for o primeiro move do schedule out pode ser normal ou break
                            if (isFirstMovementOfTheDay)
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                            else
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    // After a completed work or extra-hours exit, a mid-day punch is stored as a
                    // plain EntryWork, not as a return from a break.
                    if (lastMov == AppIdentifiers.idMovimentsTypeExitWork ||
                        lastMov == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }


                    if (lastMov == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        // Only the lower bound is checked. A break exit at or after
                        // StartEntryHourDate, such as 13:00 with a window starting at 08:45, pairs
                        // with this punch as EntryAfterBreak. A break exit dated before
                        // StartEntryHourDate leads to EntryWork below.
                        if (schedule.StartEntryHourDate <= lastMovDate)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Break IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                            return true;
                        }

                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }

                    // Reached when the last type is none of the six entry and exit kinds tested in
                    // this window.
                    AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMov + ") line 1925 . " + idEmployees, 1);
                    return false;
                    #endregion
                }

                // Both bounds of the exit tolerance are inclusive. Under
                // ScheduleEntryAndExitHourFixed, the add paths store schedule.ExitHourDate instead
                // of the punch time, while UpdateMovement keeps movementDate.
                if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate)
                {
                    #region Movement in tolerance
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryWork || lastMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                    {
                        // Whatever lastMovDate is, an open work or after-break entry is closed
                        // here with ExitWork. In an example with an 18:00 exit hour, a punch at
                        // 17:50 is stored at 18:00 on a fixed-hours insert and at 17:50 otherwise.
                        if (schedule.StartEntryHourDate <= lastMovDate)
                        {
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                            {
                                if (update)
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto);
                                }
                            }
                            else
                            {
                                if (update)
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                }
                            }
                            return true;
                        }

                        if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        else
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }


                    // A break exit followed by a punch in the exit tolerance is answered with
                    // EntryAfterBreak, with no check on lastMovDate. A fixed-hours insert is dated
                    // ExitHourDate: in the example, 18:00 for a punch at 17:50.
                    if (lastMov == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                        {
                            if (update)
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                            else
                                AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto);
                        }
                        else
                        {
                            if (update)
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                            else
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }

                    if (lastMov == AppIdentifiers.idMovimentsTypeExitWork || lastMov == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        // An exit dated at or after StartEntryHourDate counts as closing the
                        // working period, so a new punch in the exit tolerance opens extra hours.
                        // Under the typology parameter, it is stored as EntryWork instead.
                        if (schedule.StartEntryHourDate <= lastMovDate)
                        {
                            // After a plain ExitWork, fixed hours forbid entering again inside the
                            // exit window: the punch is logged and false is returned. An earlier
                            // ExitExtraHours skips this check and always reaches the extra-hours
                            // entry below.
                            if (lastMov == AppIdentifiers.idMovimentsTypeExitWork)
                            {
                                if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                                {
                                    if (update)
                                    {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        }
                                        else
                                        {
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        }
                                    }
                                    else
                                    {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                        }
                                        else
                                        {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                        }
                                    }

                                    return true;
                                }
                                AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and the employee already exit and can entry on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                return false;
                            }

                            // Reached only for an ExitExtraHours dated at or after
                            // StartEntryHourDate; the fixed-hour parameter is not read on this
                            // path.
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                }
                                else
                                {
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                }
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                }
                            }
                            return true;
                        }

                        // Here the last exit is dated before StartEntryHourDate, for example 07:00
                        // against a window opening at 08:45. The punch is then stored as ExitWork,
                        // not as an entry, and a fixed-hours insert is dated ExitHourDate.
                        if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        else
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {

                        // An extra-hours entry dated at or after StartEntryHourDate is closed with
                        // ExitExtraHours, or with ExitWork under the typology parameter. The punch
                        // time is used even when hours are fixed.
                        if (schedule.StartEntryHourDate <= lastMovDate)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                }
                                else
                                {
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                }
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " extra hours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                }
                                else
                                {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " extra hours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                                }
                            }

                            return true;
                        }
                        // An extra-hours entry dated before StartEntryHourDate, such as 07:00, is
                        // closed as ExitWork instead, and the typology parameter is not read. A
                        // fixed-hours insert is dated ExitHourDate.
                        if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed)
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        else
                        {
                            if (update)
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    // Reached when the last type is none of the six entry and exit kinds tested in
                    // this window.
                    AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMov + ") line 2215 . " + idEmployees, 1);
                    return false;
                    #endregion
                }

                // After StopExitHourDate, ScheduleEntryAndExitHourFixed is not read and each call
                // stores movementDate. An open work or after-break entry is closed with ExitWork;
                // with StopExitHourDate at 18:15, an entry at 09:00 and a punch at 19:30 give
                // ExitWork at 19:30.
                if (movementDate > schedule.StopExitHourDate)
                {
                    #region Movement outside time
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryWork ||
                        lastMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                    {
                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                        }
                        return true;
                    }

                    // Any exit, including a break exit that was never followed by a return, leads
                    // to an extra-hours entry. Under the typology parameter it is stored as
                    // EntryWork instead.
                    if (lastMov == AppIdentifiers.idMovimentsTypeExitForBreak || lastMov == AppIdentifiers.idMovimentsTypeExitWork || lastMov == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            }
                            else
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                            }
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                            else
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }

                        return true;
                    }

                    // An open extra-hours entry is closed as ExitExtraHours, or as ExitWork under
                    // the typology parameter, the same rule as before the entry window.
                    if (lastMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        if (update)
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            }
                            else
                            {
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                            }
                        }
                        else
                        {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                            else
                            {
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto);
                            }
                        }
                        return true;
                    }

                    // This window tests all six entry and exit kinds, so this is reached only for
                    // a last type outside those six.
                    AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMov + ") line 2047 . " + idEmployees, 1);
                    return false;
                    #endregion
                }
                #endregion
            }

            #region Employee have schedule but ir's a day off or a holiday
            // Reached for days without a schedule, vacation days and holidays. Neither
            // ScheduleEntryAndExitHourFixed nor TypologyExtraHoursOnlyOnDaysWithoutSchedule is
            // read here, so extra-hours types are used whatever the typology setting. With no
            // earlier movement, the punch opens an extra-hours period rather than a work entry.
            if (lastMovement.Rows.Count == 0)
            {
                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                if (update)
                {
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                }
                else
                {
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate, workCode, tnaEvent, reasonDto);
                }
                return true;
            }

            // The last type is parsed again because lastMov is declared inside the scheduled block
            // above; the same FormatException applies to a value that is not a GUID.
            var lastMovement2 = Guid.Parse(lastMovement.Rows[0]["movimentType"].ToString());

            // An open work or after-break entry is closed with ExitWork, not ExitExtraHours, so
            // the closing type stays in the work family of the entry it closes.
            if (lastMovement2 == AppIdentifiers.idMovimentsTypeEntryWork || lastMovement2 == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
            {
                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                if (update)
                {
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                }
                else
                {
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty, "Employee -" + nameEmployee + " SCHEDULE OUT  on date: " + movementDate, workCode, tnaEvent, reasonDto);
                }
                return true;
            }

            // An open extra-hours entry gets the matching ExitExtraHours.
            if (lastMovement2 == AppIdentifiers.idMovimentsTypeEntryExtraHours)
            {

                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                if (update)
                {
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                }
                else
                {
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS OUT  on date: " + movementDate, workCode, tnaEvent, reasonDto);
                }
                return true;
            }

            // Any of the three exit kinds is followed by a new extra-hours entry. When
            // lastMovement reflects each earlier punch, holiday punches at 10:00, 12:00, 13:00 and
            // 16:00 become EntryExtraHours, ExitExtraHours, EntryExtraHours and ExitExtraHours.
            if (lastMovement2 == AppIdentifiers.idMovimentsTypeExitWork || lastMovement2 == AppIdentifiers.idMovimentsTypeExitForBreak || lastMovement2 == AppIdentifiers.idMovimentsTypeExitExtraHours)
            {
                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                if (update)
                {
                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                }
                else
                {
                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty, "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate, workCode, tnaEvent, reasonDto);
                }
                return true;
            }

            // A last type outside the six kinds tested above records nothing; it is logged and
            // false is returned.
            AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovement2 + ") line 2779 . " + idEmployees, 1);
            return false;
            #endregion
        }
        
    }
}
