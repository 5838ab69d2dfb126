/*
 * Chooses the movement type for one manual clocking, inserts it through AddMovement or rewrites
 * the stored row through UpdateMovement, and returns whether a type was chosen. On a scheduled day
 * that is neither vacation nor holiday, it routes by attState, by whether lastMovement has a row,
 * by the band around the entry and exit windows that movementDate falls in, and by the previous
 * type and date. Whatever that branch leaves unsettled drops to shorter rules that read only
 * attState and the previous type. The only shared state is _logic, read for its client id, a
 * later-movement lookup and two parameters that reshape the scheduled outcomes.
 */
using DataLayer;
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO.Ports;
using track.application;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic {
    public partial class Core {
        /// <summary>
        /// Works out the movement type for one hand-entered or corrected clocking and stores it.
        /// With update false it inserts through AddMovement; with update true it rewrites the
        /// stored movement through UpdateMovement with the chosen type. attState 0 or 2 is read as
        /// an IN and 1 or 3 as an OUT. lastMovement is read only through its first row, whose
        /// movimentType and date columns give the previous movement. idDevice, workCode, tnaEvent
        /// and nameEmployee reach only AddMovement, and enrollNumber only the final debug line.
        /// True means a type was chosen and the store call made. Nothing returned by AddMovement or
        /// UpdateMovement is checked, so true does not show that a row was written. False means no
        /// type fits this clocking and previous movement.
        /// </summary>
        private bool ProccessManualMovements(ScheduleDto schedule,
            bool isEmployeeOnVacations,
            bool isHoliday,
            string idEmployees,
            DateTime movementDate,
            DataTable lastMovement,
            bool update,
            string nameEmployee,
            string idDevice,
            string workCode,
            int tnaEvent,
            int attState,
            int enrollNumber,
            ReasonDto reasonDto) {

            // Only the scheduled branch assigns this, right after the debug line below, and only
            // the first-clocking OUT between the windows reads it. The no-schedule rules never
            // touch it. True means the lookup returned a table with no rows, and that is the case
            // in which that OUT is stored as a work exit rather than a break exit. Changing what
            // the lookup returns therefore swaps those two types.
            bool nextMovementIsWorkMoviment;
            
            // The schedule rules apply only on a scheduled day that is neither vacation nor
            // holiday. Anything else drops through to the no-schedule rules after this block,
            // where every IN becomes an extra-hours entry. Being on vacation or on a holiday
            // therefore outweighs having a schedule.
            if (schedule.EmployeeHasSchedule
                && !isEmployeeOnVacations
                && !isHoliday) {
                // Each debug line in this method builds the same prefix: the client id and a space
                // when _logic.ClientId differs from the empty string, and nothing otherwise. The
                // text after the prefix names the branch taken, not the type finally stored, so
                // the trail shows the route through the rules. Where a parameter picks between two
                // types, the tag is written before that parameter is read.
                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + " Employee has Schedule");

                // True only when the lookup returns a table with no rows, meaning it found no
                // movement for this employee from one second after movementDate up to
                // schedule.EndOfDay. A null table makes the comparison null == 0, which is false,
                // so a failed or empty-handed lookup counts the same as a later movement being
                // present. The one-second offset keeps a movement stored at exactly movementDate,
                // such as the one being corrected, out of the range. Example: a clocking at
                // 12:30:00 searches from 12:30:01 to EndOfDay; a clocking at 13:30 that day makes
                // this false.
                nextMovementIsWorkMoviment = _logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployees,
                        movementDate.AddSeconds(1), schedule.EndOfDay, false)
                        ?.Rows.Count == 0;

                // First clocking: with nothing to pair against, the type comes from attState and
                // from where movementDate falls against the schedule windows.
                if (lastMovement.Rows.Count == 0) {
                    // lastMovement must not be null, because its Rows are read in the test just
                    // above. That test runs after the later-movement lookup has already queried
                    // the database, so every scheduled clocking makes that query whether or not
                    // this first-clocking branch needs it.
                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "if (lastMov.Rows.Count == 0)");

                    // attState 2 and 3 count the same as 0 and 1 in the scheduled rules. A value
                    // outside 0 to 3 matches neither test here and leaves the schedule block
                    // without returning. It then meets the no-schedule rules with lastMovement
                    // still empty, where it is neither 0 nor 1, so it ends at the closing debug
                    // line with false. Example: attState 5 on a scheduled working day stores
                    // nothing and returns false.
                    if (attState == 0 || attState == 2) {
                        // With schedule.Isento set, no window is consulted, and an IN with no
                        // previous movement is stored as a work entry at movementDate.
                        if (schedule.Isento) {
                            // update true changes the stored movement for this employee and
                            // movementDate to the chosen type, carrying the schedule and reason.
                            // update false inserts a new movement with device, work code, event
                            // and a text description. Every pair of branches like this one returns
                            // true right after the call.
                            if (update) {
                                // The update and the add path write the same scheduleIN tag, so
                                // the debug trail alone does not show whether a row was rewritten
                                // or added. Only the update flag passed in tells them apart.
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                            } else {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                // Every AddMovement call in this method passes the schedule id as
                                // text, string.Empty in the seventh position, workCode, tnaEvent
                                // and reasonDto unchanged, and an empty final string. The
                                // description is built by string concatenation, which turns
                                // movementDate into text with DateTime.ToString in the current
                                // culture. The date format inside the description therefore
                                // follows the running thread's culture.
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                    AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                            }
                            return true;
                        } else {
                            // The five tests below form one chain over StartEntryHourDate,
                            // StopEntryHourDate, StartExitHourDate and StopExitHourDate. Each
                            // else-if only sees times past the bound tested before it, so one of
                            // them always matches whatever the four values are, and this branch
                            // never falls out. With windows 08:30–09:30 and 17:30–18:30: 08:00 is
                            // before entry, 09:00 is in the entry window, 13:00 is between the
                            // windows, 18:00 is in the exit window and 19:00 is after.
                            if (movementDate < schedule.StartEntryHourDate) {
                                // The band tests compare full DateTime values, date part included,
                                // so the window dates must be on movementDate's calendar day for
                                // the bands to act as times of day. Example: with windows set on
                                // the 10th and a clocking at 10:00 on the 9th, movementDate is
                                // earlier than StartEntryHourDate and lands here. A clocking
                                // exactly at StartEntryHourDate is not earlier, so it goes to the
                                // entry-window band.
                                if (update) {
                                    // The extraHoursIN tag is logged before the typology flag is
                                    // read, so it appears even when the flag makes the stored type
                                    // a plain work entry.
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    // With TypologyExtraHoursOnlyOnDaysWithoutSchedule on, a
                                    // clocking outside the working windows of a scheduled day is
                                    // still stored as a plain work entry or exit. Every extra-hour
                                    // type in the scheduled branch sits behind this same test.
                                    // With the flag on, extra-hour types therefore come only from
                                    // the no-schedule rules further down. With it off, this is an
                                    // extra-hours entry.
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    // On the add path both flag outcomes carry the ExtraHours IN
                                    // description. With the flag on, a stored work entry still
                                    // reads as overtime in its text, so the description cannot be
                                    // used to tell which type was stored.
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                // Reached after either store call, so the flag changes only the
                                // stored type, not the return value. Example: a first IN at 08:00
                                // against an entry window opening at 08:30 returns true, as an
                                // extra-hours entry with the flag off and as a work entry with it
                                // on.
                                return true;
                            } else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate) {
                                // With ScheduleEntryAndExitHourFixed on, the add path stores the
                                // movement at schedule.EntryHourDate instead of the clocked time,
                                // and the description carries that time too. Example:
                                // EntryHourDate 09:00 and a clocking at 08:52 inside the entry
                                // window is stored at 09:00. The update path passes movementDate
                                // in both cases.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        // The update calls under both settings pass movementDate,
                                        // so with fixed hours on, adding and correcting the same
                                        // clocking send different times. Example: a clocking at
                                        // 08:52 added fresh is stored at 09:00. An update for that
                                        // same clocking is called with 08:52 and only sets the
                                        // type to work entry.
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        // movementDate is not passed to this call at all, so
                                        // neither the stored date nor the description carries the
                                        // clocked time. EntryHourDate is used as the schedule
                                        // holds it and is not checked against the entry window.
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        // Without fixed hours the added entry keeps the clocked
                                        // time in both the date and the description. Example:
                                        // 08:52 inside 08:30–09:30 is added at 08:52.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate) {
                                // Both ends of this band are strict: a clocking exactly at
                                // StopEntryHourDate stays in the entry-window band, and one
                                // exactly at StartExitHourDate goes to the exit-window band.
                                // Example: with windows 08:30–09:30 and 17:30–18:30, a first IN at
                                // 13:00 is a work entry at 13:00 whatever the typology flag. The
                                // fixed-hours parameter is not read here, so no snap to
                                // EntryHourDate happens.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate) {
                                // A first IN inside the exit window, such as 18:00 against
                                // 17:30–18:30, is treated like one before the entry window. It
                                // becomes an extra-hours entry with the typology flag off and a
                                // work entry with it on. Of the five bands, only the entry window
                                // and the gap between the windows store a first IN as a work entry
                                // whatever the flag says.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (movementDate > schedule.StopExitHourDate) {
                                // Past StopExitHourDate, for example a first IN at 19:00 when the
                                // exit window closes at 18:30, the same typology choice applies. A
                                // clocking exactly at StopExitHourDate is not later than it, so it
                                // belongs to the exit-window band above, with the same outcome.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            }
                        }
                    } else if (attState == 1 || attState == 3) {
                        // With Isento set, an OUT with no previous movement is a work exit at
                        // movementDate, whatever the time.
                        if (schedule.Isento) {
                            // On an exempt schedule a first OUT is a work exit and a first IN a
                            // work entry. With Isento set, a first clocking therefore never
                            // produces a break or extra-hours type, and neither the windows nor
                            // the typology flag are read.
                            if (update) {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                            } else {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                    AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                            }
                            return true;
                        }

                        // Before the entry window or inside it, a first OUT lies outside working
                        // time, so it follows the typology rule: a work exit when the flag is on,
                        // an extra-hours exit when it is off.
                        if (movementDate < schedule.StartEntryHourDate) {
                            // Example: a first OUT at 07:50 against an entry window opening at
                            // 08:30 has no entry to close. It becomes an extra-hours exit with the
                            // typology flag off and a work exit with it on. As on the IN side, the
                            // extraHoursOUT tag is logged before the flag is read.
                            if (update) {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");

                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                            } else {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");

                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                else {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                            }
                            return true;
                        }
                        else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate) {
                            if (update) {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");

                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                            } else {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");

                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                    // Here the description reads Schedule OUT for both flag
                                    // outcomes, while the band before the window writes Extra
                                    // Hours OUT. Both bands choose between the same two types, so
                                    // the text varies by band, not by the stored type.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                    AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                else {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                    AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                            }
                            return true;
                        } else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate) {
                            if (update) {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                // Between the windows, an OUT with nothing before it is a break
                                // exit unless no later movement was found up to EndOfDay. In that
                                // case no break return follows, so it is stored as a work exit
                                // instead. Example: OUT at 12:30 with a clocking at 13:30 gives a
                                // break exit; with nothing after 12:30 it gives a work exit. The
                                // update path applies the same lookup.
                                if (nextMovementIsWorkMoviment)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                            } else {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                // Both choices in this band carry the Break OUT description, so a
                                // work exit stored because no later movement was found is still
                                // described as a break. Only this first-clocking band reads
                                // nextMovementIsWorkMoviment; every other band decides without the
                                // lookup.
                                if (nextMovementIsWorkMoviment) {     
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                    AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                else {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(), 
                                        AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                            }
                            return true;
                        } else if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate) {
                            // In the exit window a first OUT is the scheduled work exit. With
                            // fixed hours on, the add path stores it at schedule.ExitHourDate.
                            // Example: ExitHourDate 18:00 and a clocking at 18:12 is stored at
                            // 18:00.
                            if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    // On update the fixed-hours parameter changes nothing in this
                                    // band. Both settings call UpdateMovement with movementDate,
                                    // whereas an add with fixed hours on is stored at ExitHourDate
                                    // instead.
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    // movementDate is not passed here, so neither the stored date
                                    // nor the description carries the clocked time. ExitHourDate
                                    // is used as the schedule holds it, without being checked
                                    // against the exit window.
                                    AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                    AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto, "");
                                }
                            } else {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                            }
                            return true;
                        } else if (movementDate > schedule.StopExitHourDate) {
                            // Example: a first OUT at 19:10 against an exit window closing at
                            // 18:30 follows the typology rule. Of the five bands, only the exit
                            // window and the gap between the windows decide a first OUT without
                            // reading the typology flag. Before the entry window, inside it and
                            // after the exit window, the flag chooses between a work exit and an
                            // extra-hours exit.
                            if (update) {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                else
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                            } else {
                                AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                else {
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Extra Hours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }

                            }
                            // With attState 1 or 3, the Isento test and the five bands together
                            // cover every time, so each first-clocking OUT has returned by here.
                            // Only an attState outside 0 to 3 leaves this first-clocking branch
                            // without returning.
                            return true;
                        }
                    }
                } else {
                    // Employee has moviments
                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "employee has moviments");

                    // Row 0 is taken as the previous movement. movimentType must hold a GUID
                    // string, otherwise Guid.Parse throws FormatException, and nothing in this
                    // method catches it.
                    var lastMovId = Guid.Parse(lastMovement.Rows[0]["movimentType"].ToString());
                    // dateLastMov is only compared with the schedule windows, to tell whether the
                    // previous movement falls in the same window or after StartEntryHourDate. It
                    // never becomes the stored date.
                    var dateLastMov = Convert.ToDateTime(lastMovement.Rows[0]["date"]);

                    // IN with a previous movement. The window of movementDate is tested first,
                    // then the previous type. In several windows the previous date then decides
                    // between a break return and a new work entry.
                    if (attState == 0 || attState == 2) {   // IN
                        // With Isento set, every known previous type leads to a work entry at
                        // movementDate. Only an unrecognised type is refused.
                        if (schedule.Isento) {
                            // Guid.Parse and Convert.ToDateTime have both run before this test. A
                            // row whose date column is null or not a date throws before it, even
                            // though the exempt branch never reads dateLastMov. Two entries in a
                            // row are accepted here: a work entry at 08:00 followed by an IN at
                            // 08:05 stores a second work entry.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;

                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // After a work exit, break exit or extra-hours exit, an exempt IN
                                // is again a work entry, so under Isento a break exit is never
                                // closed by a break return. Example: a break exit at 12:30 and an
                                // IN at 13:15 store a work entry at 13:15.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE IN  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else {
                                // The previous type matches none of the six known ones, so nothing
                                // is stored and false is returned after the log line.
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2109 . " + idEmployees);
                                // Nothing is stored and only false comes back. Fixed hours return
                                // the same value when they drop a clocking, so a caller cannot
                                // tell a refused type from a dropped repeat by the result alone.
                                // The logged GUID and employee id are what separate them.
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (movementDate < schedule.StartEntryHourDate) {
                            // Before the entry window an IN is overtime under the typology rule
                            // whatever came before it. The previous type only decides whether the
                            // clocking is accepted at all.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                // Example: with the previous row a work entry at 06:30 and an IN
                                // at 07:15, before an entry window opening at 08:30, a second
                                // entry is stored. It is an extra-hours entry with the flag off
                                // and a work entry with it on, so two entries in a row are
                                // accepted in this band.
                                return true;
                            }
                            else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;

                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // Example: a work exit the previous evening and an IN at 07:45
                                // today, with the entry window opening at 08:30, store an
                                // extra-hours entry with the typology flag off and a work entry
                                // with it on. dateLastMov is not compared in this band.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2379 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate) {
                            // IN inside the entry window after a work entry or a break return.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                // Previous entry also lies inside this entry window, so the
                                // employee already came in during the same window. With fixed
                                // hours off, this second IN is taken as the return from a break.
                                // With fixed hours on it is dropped and false returned. Example:
                                // window 08:30–09:30, entry at 08:40, IN at 09:10: a break return
                                // if not fixed, nothing stored if fixed.
                                if (schedule.StartEntryHourDate <= dateLastMov && dateLastMov <= schedule.StopEntryHourDate) {
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                            // The stored break return follows an entry-type row
                                            // with no break exit between them. Example: a work
                                            // entry at 08:40 and an IN at 09:10 inside 08:30–09:30
                                            // leave a work entry followed by a break return.
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Break IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        return true;
                                    }

                                    // The clocking is dropped: nothing is stored or updated, and
                                    // false tells the caller no type was chosen.
                                    AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed " +
                                                      "is active and the employee already entry and can exit on the schedule entry hour. " +
                                                      "Employee(" + idEmployees + ")", -1);
                                    // The fixed-hours drops in the entry-window and exit-window
                                    // bands log this same message with -1 as a second argument.
                                    // The second-exit drop in the exit window logs a shorter
                                    // message without it, and so do the unidentified-type
                                    // refusals.
                                    return false;

                                } else {
                                    // The previous entry lies outside this entry window, for
                                    // example a work entry left from an earlier day. This IN
                                    // therefore opens a new working period as a work entry instead
                                    // of a break return. Example: an entry on the previous day and
                                    // an IN at 08:52 today add a work entry at 09:00 with fixed
                                    // hours on, and at 08:52 with them off.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            // Fixed hours on: stored at schedule.EntryHourDate
                                            // instead of the clocked time.
                                            AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    } else {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                // After an extra-hours entry, an IN inside the entry window is the
                                // start of regular work, and dateLastMov is not compared. Example:
                                // an extra-hours entry at 07:00 and an IN at 08:52 add a work
                                // entry at 09:00 with fixed hours on, because EntryHourDate
                                // replaces the clocked time on add. With fixed hours off it is
                                // added at 08:52.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;

                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // After a work exit or an extra-hours exit, the outcome matches
                                // the extra-hours entry case above. The break exit is tested
                                // separately next because only that case looks at where the
                                // previous movement lies.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        // Example: a work exit the previous evening and an IN at
                                        // 08:52 today add a work entry at 09:00 when EntryHourDate
                                        // is 09:00 and fixed hours are on. An update for the same
                                        // clocking is called with 08:52.
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak) {
                                // Example: a break exit at 08:50 inside 08:30–09:30 followed by an
                                // IN at 09:15 is closed as a break return with fixed hours off.
                                // With fixed hours on, the IN is dropped with a log line and
                                // false, the same outcome as a second entry in the window.
                                if (schedule.StartEntryHourDate <= dateLastMov && dateLastMov <= schedule.StopEntryHourDate) {
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                            // The description here says Schedule IN although the
                                            // stored type is a break return, while the matching
                                            // branch for a previous entry uses Break IN. The text
                                            // does not identify the type.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        return true;
                                    }

                                    AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and " +
                                                      "the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                    return false;
                                } else {
                                    // A break exit outside the entry window, for example one left
                                    // from the previous day, is not paired with this IN. The IN
                                    // becomes a fresh work entry, placed at EntryHourDate on add
                                    // when fixed hours are on.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    } else {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2247 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate) {
                            // IN between the windows after a work entry or a break return.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                // StartEntryHourDate <= dateLastMov means the previous entry is at
                                // or after the start of this schedule's entry window, so an IN
                                // between the windows is the return from a break. An earlier
                                // previous entry makes this a fresh work entry instead, such as
                                // one left open before StartEntryHourDate. Example: with the
                                // window starting 08:30, entry 08:45 then IN 13:00 gives a break
                                // return; an entry from the day before followed by IN 13:00 gives
                                // a work entry.
                                if (schedule.StartEntryHourDate <= dateLastMov) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Break IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                } else {
                                    // The previous entry predates StartEntryHourDate, so this IN
                                    // is a fresh work entry. With fixed hours on, the add path
                                    // stores it at EntryHourDate, which lies before the clocking.
                                    // Example: an IN at 13:00 with EntryHourDate 09:00 is added at
                                    // 09:00, while an update is called with 13:00.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    } else {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // After a work exit or an extra-hours exit, an IN between the
                                // windows is a new work entry at the clocked time. The fixed-hours
                                // parameter is not read here, unlike the extra-hours entry case
                                // next. Example: a work exit at 12:00 and an IN at 12:45 add a
                                // work entry at 12:45.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                // Example: an extra-hours entry at 07:00 and an IN at 13:00 with
                                // fixed hours on add a work entry at EntryHourDate, say 09:00,
                                // earlier than the clocking itself. With fixed hours off it is
                                // added at 13:00. dateLastMov is not compared here.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        AddMovement(schedule.EntryHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule IN on date: " + schedule.EntryHourDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak) {
                                // After a break exit at or after StartEntryHourDate, this IN
                                // closes the break as a break return. An older break exit makes it
                                // a new work entry instead.
                                if (schedule.StartEntryHourDate <= dateLastMov) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryAfterBreak, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakIN");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryAfterBreak, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Break IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                } else {
                                    // Example: a break exit from the previous evening and an IN at
                                    // 13:00 today give a work entry at 13:00. No fixed-hours snap
                                    // applies in this branch on either path.
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleIN");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                }
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2308 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate) {
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                // An IN in the exit window after a work entry or break return is
                                // overtime under the typology rule, whatever the previous entry's
                                // date. Only the log line below depends on that date.
                                if (schedule.StartEntryHourDate <= dateLastMov) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        else {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }

                                        // Written only on the add path, and only when the previous
                                        // entry is at or after StartEntryHourDate. An IN in the
                                        // exit window straight after an entry means no exit was
                                        // clocked between the two.
                                        AddLogInformation("Employee forgot clock OUT SCHEDULE EMPLOYEE-" + idEmployees);
                                    }
                                    return true;
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        else {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // Previous exit lies inside the exit window. With fixed hours off,
                                // a further IN there is overtime under the typology rule. With
                                // fixed hours on the clocking is dropped: nothing is stored and
                                // false is returned with a log line.
                                if (schedule.StartExitHourDate <= dateLastMov && dateLastMov <= schedule.StopExitHourDate) {
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                            else
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                                "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                            }
                                            else {
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                                "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                            }
                                        }
                                        return true;
                                    }

                                    AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is active and " +
                                                      "the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                    return false;
                                } else {
                                    // The previous exit lies outside the exit window, for example
                                    // a break exit at 12:30 followed by an IN at 18:00 against
                                    // 17:30–18:30. The IN is then overtime under the typology
                                    // rule, and the fixed-hours parameter is not read.
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        else {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                // After an extra-hours entry, an IN in the exit window is overtime
                                // again under the typology rule, whether or not that entry lay in
                                // the exit window.
                                if (schedule.StartExitHourDate <= dateLastMov && dateLastMov <= schedule.StopExitHourDate) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        else {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        else {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2369 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (movementDate > schedule.StopExitHourDate) {
                            // After the exit window, an IN that follows a work entry or break
                            // return is overtime under the typology rule on both sides of the date
                            // test.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                // Example: an IN at 19:30 against an exit window closing at 18:30,
                                // after either a work entry at 08:40 or one from the previous day,
                                // stores the same type on both sides of this test. No
                                // forgot-clock-OUT line is logged in this band, unlike the
                                // exit-window band above.
                                if (schedule.StartEntryHourDate <= dateLastMov) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        else {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                        else
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                        if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        else {
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // After the exit window, an IN that follows any exit is overtime
                                // under the typology rule.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                // With this last test, the six known types are all handled in this
                                // band. An unknown type leaves the band without returning and
                                // falls to the log call after it.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours IN on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            }
                        }
                        // Reached only from the after-exit-window test, with a previous type other
                        // than the six known ones. Every other IN path above returns before this
                        // line, including the Isento branch and the other four windows.
                        AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2402 . " + idEmployees);
                        return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                    } else if (attState == 1 || attState == 3) {  // OUT
                        // With Isento set, every known previous type leads to a work exit at
                        // movementDate. Only an unrecognised type is refused.
                        if (schedule.Isento) {
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork) {
                                // An OUT after a work entry is stored as a work exit at
                                // movementDate whether or not the entry was on the same calendar
                                // day. The day test compares short-date strings in the current
                                // culture, not DateTime values.
                                if (string.Compare(dateLastMov.ToShortDateString(), movementDate.ToShortDateString()) == 0) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork || lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak) {
                                // Under Isento, even an OUT straight after another exit is a work
                                // exit. Example: a break exit at 12:30 and an OUT at 12:40 store a
                                // work exit at 12:40, so an exempt schedule can hold two exits in
                                // a row.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                // An exempt OUT after an extra-hours entry closes it as a work
                                // exit. In the exempt branch every accepted OUT becomes a work
                                // exit, never a break or extra-hours exit.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " SCHEDULE OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2458 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (movementDate < schedule.StartEntryHourDate) {
                            // Before the entry window, an OUT after a work entry or break return
                            // closes it as a work exit, not as overtime.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                // Example: a work entry at 06:00 and an OUT at 07:30, with the
                                // entry window opening at 08:30, store a work exit at 07:30.
                                // Neither the typology flag nor fixed hours are read in this
                                // branch.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // Before the entry window, an OUT after any exit or after an
                                // extra-hours entry is overtime under the typology rule.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                } else {
                                    // Example: a work exit at 17:00 the day before and an OUT at
                                    // 07:40 today, before an entry window at 08:30, give an
                                    // extra-hours exit with the flag off and a work exit with it
                                    // on.
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2948 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (schedule.StartEntryHourDate <= movementDate && movementDate <= schedule.StopEntryHourDate) {
                            // OUT inside the entry window after a work entry.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork) {
                                // Whichever side of the entry window the previous entry lies on,
                                // the outcome is the same. Fixed hours on drops the clocking with
                                // a log line and false; fixed hours off stores a break exit at
                                // movementDate.
                                if (schedule.StartEntryHourDate <= dateLastMov && dateLastMov <= schedule.StopEntryHourDate) {
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                            // Example: a work entry at 08:35 and an OUT at 09:05
                                            // inside 08:30–09:30 add a break exit with fixed hours
                                            // off. With fixed hours on, nothing is stored and
                                            // false is returned.
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        return true;
                                    } else {
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is " +
                                                          "active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        return false;
                                    }
                                } else if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    // Example: a work entry left from the previous day and an OUT
                                    // at 09:00 inside the entry window add a break exit with fixed
                                    // hours off, the same as for an entry made inside the window.
                                    return true;
                                } else {
                                    AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is " +
                                                      "active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                    return false;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork || lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // After any exit, an OUT inside the entry window is stored as a
                                // work exit at movementDate.
                                if (update) {
                                    // Example: a work exit at 08:40 and an OUT at 09:10 inside
                                    // 08:30–09:30 store a second work exit. Unlike the entry-type
                                    // cases around it, this branch reads neither fixed hours nor
                                    // dateLastMov.
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                // After a break return, the rule matches the one for a work entry.
                                // Fixed hours on drop the clocking; fixed hours off make it a
                                // break exit, wherever the previous entry lies.
                                if (schedule.StartEntryHourDate <= dateLastMov && dateLastMov <= schedule.StopEntryHourDate) {
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        return true;
                                    } else {
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is " +
                                                          "active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        return false;
                                    }
                                } else {
                                    if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        return true;
                                    } else {
                                        AddLogInformation("Application Core (NewMoviment) - Moviment ignored because parameter ScheduleEntryHourFixed is " +
                                                          "active and the employee already entry and can exit on the schedule entry hour. Employee(" + idEmployees + ")", -1);
                                        return false;
                                    }
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                // After an extra-hours entry, an OUT inside the entry window is
                                // overtime under the typology rule.
                                if (update) {
                                    // Example: an extra-hours entry at 07:00 and an OUT at 09:00
                                    // inside the entry window give an extra-hours exit with the
                                    // typology flag off and a work exit with it on. Fixed hours
                                    // play no part here.
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                // Any other previous type returns false here, and no log line is
                                // written.
                                return true;
                            } else return false;    //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                        } else if (movementDate > schedule.StopEntryHourDate && movementDate < schedule.StartExitHourDate) {
                            // Between the windows every recognised previous type gives a break
                            // exit, even after a work exit or a break exit. The tests on
                            // dateLastMov below lead to the same type on both sides. Unlike the
                            // first-clocking case, the later-movement lookup is not consulted
                            // here.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                if (schedule.StartEntryHourDate <= dateLastMov) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        // Example: a work entry at 08:40 and an OUT at 12:30,
                                        // between 09:30 and 17:30, add a break exit whether or not
                                        // any later clocking exists that day.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork || lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // Example: a work exit at 12:00 and an OUT at 12:10 between the
                                // windows store a break exit, so a work exit can be followed
                                // directly by a break exit.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                    "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak) {
                                if (schedule.StartEntryHourDate <= dateLastMov) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitForBreak, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "breakOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitForBreak, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Break OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                }
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2579 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (schedule.StartExitHourDate <= movementDate && movementDate <= schedule.StopExitHourDate) {
                            // In the exit window, an OUT after a work entry or break return is the
                            // scheduled work exit on both sides of the date test.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                if (schedule.StartEntryHourDate <= dateLastMov) {
                                    // Fixed hours are tested inside the date test, and both date
                                    // outcomes repeat the same pair of choices, so dateLastMov
                                    // never changes this result. Example: a work entry at 08:40
                                    // and an OUT at 18:10 with ExitHourDate 18:00 add a work exit
                                    // at 18:00 with fixed hours on, and at 18:10 with them off.
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    } else {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                } else {
                                    if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    } else {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                    }
                                    return true;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork) {
                                // A second work exit inside the exit window is accepted only with
                                // fixed hours off. With fixed hours on the clocking is dropped and
                                // false returned.
                                if (!_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    // Example: a work exit at 17:45 and another OUT at 18:05
                                    // inside 17:30–18:30 add a second work exit with fixed hours
                                    // off. It is described as extraHours OUT though the type is a
                                    // work exit. dateLastMov is not read in this branch.
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                } else {
                                    // This drop passes a single argument and a shorter message
                                    // than the other fixed-hours drops, so a search for their
                                    // longer text will not find it.
                                    AddLogInformation("Application Core (NewMoviment) - moviment ignored because parameter scheduleEntryAndExitHourFixed!!");
                                    return false;
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // After an extra-hours exit, fixed hours on turns this OUT into a
                                // work exit, stored on the add path at schedule.ExitHourDate.
                                // Fixed hours off lets the previous exit's date decide: inside the
                                // exit window the clocking stays overtime under the typology rule,
                                // otherwise it becomes a work exit.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        // Fixed hours on: the add path stores the exit at
                                        // schedule.ExitHourDate. Example: ExitHourDate 18:00 and
                                        // OUT at 18:20 is stored at 18:00.
                                        AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    return true;
                                } else {
                                    // The previous extra-hours exit lies inside the exit window,
                                    // so this OUT stays overtime under the typology rule.
                                    if (schedule.StartExitHourDate <= dateLastMov && dateLastMov <= schedule.StopExitHourDate) {
                                        // Example: an extra-hours exit at 17:35 and an OUT at
                                        // 18:10 give an extra-hours exit with the typology flag
                                        // off. If the previous extra-hours exit was at 07:00
                                        // instead, the OUT at 18:10 becomes a work exit.
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                            else
                                                UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                            if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                                "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                            }
                                            else {
                                                AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                                "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                            }
                                        }
                                        return true;
                                    } else {
                                        if (update) {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                        } else {
                                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                                AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                        }
                                        return true;
                                    }
                                }
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak) {
                                // After a break exit, an OUT in the exit window is a work exit, so
                                // the break is not closed by a break return.
                                if (_logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed) {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        // Example: a break exit at 12:30 and an OUT at 18:10 with
                                        // ExitHourDate 18:00 add a work exit at 18:00 with fixed
                                        // hours on, and at 18:10 with them off. No break return is
                                        // recorded between the two.
                                        AddMovement(schedule.ExitHourDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " schedule OUT on date: " + schedule.ExitHourDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                } else {
                                    if (update) {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    } else {
                                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                // Example: an extra-hours entry at 07:00 and an OUT at 18:00 in
                                // the exit window give an extra-hours exit with the typology flag
                                // off. Neither fixed hours nor dateLastMov are read, so no snap to
                                // ExitHourDate happens here.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " extraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2678 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        } else if (movementDate > schedule.StopExitHourDate) {
                            // After the exit window, an OUT following a work entry or break return
                            // is a work exit at the clocked time. No fixed-hours snapping happens
                            // here.
                            if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork || lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                                    // Example: a work entry at 08:40 and an OUT at 19:30, after an
                                    // exit window closing at 18:30, add a work exit at 19:30
                                    // whatever the typology flag.
                                    AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " Schedule OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                                       lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                                // After the exit window, an OUT following any exit or an
                                // extra-hours entry is overtime under the typology rule.
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        // Example: a work exit at 18:00 and an OUT at 19:30 after
                                        // the exit window give an extra-hours exit with the flag
                                        // off, and a second work exit with it on.
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                            AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                            "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                                if (update) {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule)
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                                    else
                                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                                } else {
                                    AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                                    if (_logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule) {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                    else {
                                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                        AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                                        "Employee -" + nameEmployee + " ExtraHours OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                                    }
                                }
                                return true;
                            } else {
                                AddLogInformation("UNABLE TO IDENTIFY MOVIMENT TYPE (" + lastMovId + ") line 2707 . " + idEmployees);
                                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
                            }
                        }
                    }
                }
            }

            // No-schedule rules. These run for a day without a schedule, on vacation or on a
            // holiday, and also for a scheduled clocking whose attState is outside 0 to 3, because
            // the block above does not return for such values. Neither
            // TypologyExtraHoursOnlyOnDaysWithoutSchedule nor ScheduleEntryAndExitHourFixed is
            // read here, no window is consulted, and every time is stored as clocked.
            if (lastMovement.Rows.Count == 0) {
                // With no previous movement only attState 0 and 1 are handled here, although 2 and
                // 3 count as IN and OUT elsewhere. Any other value reaches the debug line at the
                // end and returns false.
                if (attState == 0) {   //IN
                    // schedule is still passed to UpdateMovement, and its IdSchedules to
                    // AddMovement, in these rules. It must therefore be a non-null object even on
                    // a day without a schedule, and its id is sent whatever EmployeeHasSchedule
                    // holds. Example: a first IN at 10:00 on a holiday is an extra-hours entry at
                    // 10:00, even when the employee has a schedule that day.
                    if (update) {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                    } else {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                        AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                        "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                    }
                    return true;
                } else if (attState == 1) {   //OUT
                    if (update) {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                        UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                    } else {
                        AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                        AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                            AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                            "Employee -" + nameEmployee + " EXTRA HOURS OUT on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                    }
                    return true;
                }
            } else {
                // Only the previous type matters in these rules; its date is not read.
                var lastMovId = Guid.Parse(lastMovement.Rows[0]["movimentType"].ToString());

                // Any IN after a known previous type is an extra-hours entry, even straight after
                // a work entry.
                if (attState == 0 || attState == 2) {   //IN   
                    if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork ||
                        lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                        if (update) {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                        } else {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                            AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                            "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                        }
                        return true;
                    } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                        // Example: an extra-hours entry at 10:00 and another IN at 10:20 on a day
                        // off add a second extra-hours entry instead of being refused.
                        if (update) {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                        } else {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                        }
                        return true;
                    } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                               lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                               lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                        if (update) {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeEntryExtraHours, schedule, reasonDto);
                        } else {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursIN");
                            // Example: a work exit on the eve of a holiday and an IN at 09:00 on
                            // the holiday add an extra-hours entry. The previous exit's date is
                            // not read.
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                                AppIdentifiers.idMovimentsTypeEntryExtraHours, idDevice, string.Empty,
                                "Employee -" + nameEmployee + " EXTRA HOURS IN  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                        }
                        return true;
                    }
                } else if (attState == 1 || attState == 3) {   //OUT
                    // An OUT after a work entry or break return closes it as a work exit. After an
                    // exit or an extra-hours entry it is an extra-hours exit. Example: on a
                    // holiday, IN at 10:00 then OUT at 14:00 stores an extra-hours entry and then
                    // an extra-hours exit.
                    if (lastMovId == AppIdentifiers.idMovimentsTypeEntryWork ||
                        lastMovId == AppIdentifiers.idMovimentsTypeEntryAfterBreak) {
                        // This is the only branch in the no-schedule rules that stores a work
                        // type. Example: a work entry at 17:00 on the eve of a holiday and an OUT
                        // at 01:00 on the holiday give a work exit, since no dates are compared
                        // here.
                        if (update) {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitWork, schedule, reasonDto);
                        } else {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "scheduleOUT");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                            AppIdentifiers.idMovimentsTypeExitWork, idDevice, string.Empty,
                            "Employee -" + nameEmployee + " SCHEDULE OUT  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                        }
                        return true;
                    } else if (lastMovId == AppIdentifiers.idMovimentsTypeExitWork ||
                               lastMovId == AppIdentifiers.idMovimentsTypeExitForBreak ||
                               lastMovId == AppIdentifiers.idMovimentsTypeExitExtraHours) {
                        // Example: an extra-hours exit at 14:00 and another OUT at 14:30 on a day
                        // off add a second extra-hours exit.
                        if (update) {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                        } else {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                            AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                            "Employee -" + nameEmployee + " EXTRA HOURS OUT  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                        }
                        return true;
                    } else if (lastMovId == AppIdentifiers.idMovimentsTypeEntryExtraHours) {
                        if (update) {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            UpdateMovement(movementDate, idEmployees, AppIdentifiers.idMovimentsTypeExitExtraHours, schedule, reasonDto);
                        } else {
                            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "extraHoursOUT");
                            AddMovement(movementDate, idEmployees, nameEmployee, schedule.IdSchedules.ToString(),
                            AppIdentifiers.idMovimentsTypeExitExtraHours, idDevice, string.Empty,
                            "Employee -" + nameEmployee + " EXTRA HOURS OUT  on date: " + movementDate, workCode, tnaEvent, reasonDto, "");
                        }
                        return true;
                    }

                }
                // Reached when a previous movement exists but its type is unrecognised, or
                // attState is outside 0 to 3. Nothing is stored.
                AddLogInformation("ERROR FINDING MOVIMENT TYPE... " + attState + " OR LAST moviment type " + lastMovId);
                // The message joins attState and the previous type's GUID, so the log shows both
                // inputs, but it does not say which of the two failed to match.
                return false;  //NÃO É POSSIVEL IDENTIFICAR O TIPO DE MOVIMENTO
            }
            // Reached only when there is no previous movement and attState is neither 0 nor 1,
            // which includes 2 and 3. Every other path has already returned. From a scheduled day
            // this takes an attState outside 0 to 3; from the no-schedule rules it takes anything
            // but 0 or 1.
            AppLog.Log.Debug((_logic.ClientId != "" ? $"{_logic.ClientId} " : "") + "New ProccessManualMovements end: idDevice: " +
                             idDevice + "; enrollNumber: " + enrollNumber + "; date: " + movementDate);
            // Only this fall-through path writes the closing debug line, so a clocking stored or
            // refused earlier leaves no end-of-method trace carrying enrollNumber.
            return false;
        }
    }
}
