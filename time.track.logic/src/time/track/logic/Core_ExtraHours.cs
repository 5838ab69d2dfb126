/*
 * Computes and stores the overtime intervals for one day's work resume, and applies the tolerance,
 * late and early-exit rules that adjust overtime or record absences.
 * SaveWorkResumeExtraHoursDetails loads the stored extra-hour rows and walks the day's movements
 * against the schedule to split the overtime minutes into start/end intervals. It inserts
 * intervals not yet stored, keeps matching rows by clearing their toDelete column, and then
 * deletes the rows still flagged. ApplyExtraHoursDiscountTolerance and
 * RemoveToleranceTimeFromExtraHours reduce workResume.ExtraHoursTimeSpan in place, based on
 * movements near the entry and exit tolerance windows. HandleMaxLateMonth and
 * HandleLateEntryOrEarlyExit turn late arrivals and early departures into absences through
 * CheckIfCanAddAbsence or addFaultToAbsences, adding to the caller's tsTotalAbsences, while
 * AdjustForFixedSchedule clamps movement times that fall inside fixed blocks.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using System.Linq;
using static track.domain.AppIdentifiers;
using System.Data;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Reconciles the stored overtime intervals of workResume with the day's movements, and
        /// does nothing unless haveInfo is true and workResume is not null. The whole-minute
        /// overtime is used up interval by interval. Each interval either matches an existing row,
        /// which is then kept, or is inserted, and afterwards rows whose toDelete column still
        /// reads 1 are removed. When there is no positive overtime, all stored rows for the resume
        /// are deleted at once.
        /// </summary>
        public void SaveWorkResumeExtraHoursDetails(bool haveInfo, WorkResumeDto workResume, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList)
        {
            if (haveInfo && workResume != null)
            {
                // The existing rows are the match set: each computed interval is looked up by its
                // extraStart/extraEnd text, and the toDelete column decides which rows survive the
                // final cleanup.
                DataTable dt = _logic.DbMethods.GetWorkResumeExtraHoursDetails(workResume.IdWorkResume.ToString());
                // TotalMinutes is truncated to an int, so 90.9 minutes of overtime counts as 90,
                // and leftover seconds never produce an interval of their own.
                int minutes = (int)workResume.ExtraHoursTimeSpan.TotalMinutes;
                if (minutes > 0)
                {
                    // A new resume starts approved only when the parameters do not require
                    // approval; an existing resume keeps its stored approval flag, and every
                    // interval inserted below inherits it.
                    bool approved = workResume.IsNew ? !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired : workResume.ExtraHoursAproved;
                    // Scheduled, non-holiday days place overtime around the schedule boundaries
                    // and breaks; otherwise the else branch simply fills entry/exit pairs in
                    // order.
                    if (schedule.EmployeeHasSchedule && !workResume.IsHoliday)
                    {
                        // When the list is null no interval is computed, but the cleanup below
                        // still runs, so any row flagged for deletion is removed.
                        if (todayTimeMovementsList != null)
                        {
                            // The last movement anchors any minutes left over after the loop;
                            // reading index Count - 1 needs the list to hold at least one
                            // movement.
                            DateTime lastMovementDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, todayTimeMovementsList[todayTimeMovementsList.Count - 1]);
                            // Several branches advance i one extra step to consume the paired
                            // movement, so in those cases the loop visits pairs rather than single
                            // movements.
                            for (int i = 0; i < todayTimeMovementsList.Count; i++)
                            {
                                var mov = todayTimeMovementsList[i];
                                DateTime currentMovDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);
                                bool isLastMov = i == todayTimeMovementsList.Count - 1;
                                if (SharedUtils.IsEntryMovement(mov.MovimentType))
                                {
                                    // Early entry: the movement must have a successor and fall
                                    // before StartEntryHourDate, or before EntryHourDate when the
                                    // tolerance discount parameter is off, in which case the
                                    // tolerance window also counts as overtime.
                                    if (i + 1 < todayTimeMovementsList.Count && (currentMovDate < schedule.StartEntryHourDate || (currentMovDate < schedule.EntryHourDate && !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)))
                                    {
                                        MovementDto nextMov = todayTimeMovementsList[i + 1];
                                        DateTime nextMovDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMov);
                                        // If the next movement is already past the scheduled
                                        // entry, only the part before EntryHourDate is overtime;
                                        // e.g. entry 07:30, scheduled 08:00 and next movement
                                        // 12:00 give a 30-minute interval 07:30-08:00.
                                        if (nextMovDate > schedule.EntryHourDate)
                                        {
                                            int diff = (int)(schedule.EntryHourDate - currentMovDate).TotalMinutes;
                                            // When the remaining minutes cover the whole interval,
                                            // it is stored as is and the budget shrinks; otherwise
                                            // the interval is cut to the remaining minutes from
                                            // its start and the loop ends.
                                            if (minutes >= diff)
                                            {
                                                // Durations are encoded as a DateTime on 2000-01-01
                                                // plus the minutes, so 30 minutes becomes 2000-01-01
                                                // 00:30.
                                                DateTime dd = new DateTime(2000, 1, 1);
                                                DateTime res = dd.AddMinutes(diff);

                                                // A stored row with the same start and end is kept
                                                // by clearing toDelete instead of inserting a
                                                // duplicate; only the first match is touched.
                                                DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(currentMovDate), Utils.DateTimeToString(schedule.EntryHourDate)));
                                                if (dr.Length == 0)
                                                    _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), currentMovDate, schedule.EntryHourDate, res, approved);
                                                else
                                                    dr[0]["toDelete"] = 0;

                                                minutes -= diff;
                                            }
                                            else
                                            {
                                                // Fewer minutes remain than the interval holds, so
                                                // it is shortened to start at the movement; e.g. 20
                                                // minutes left from 07:30 give 07:30-07:50.
                                                DateTime end = currentMovDate.AddMinutes(minutes);
                                                DateTime dd = new DateTime(2000, 1, 1);
                                                DateTime res = dd.AddMinutes(minutes);
                                                DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(currentMovDate), Utils.DateTimeToString(end)));
                                                if (dr.Length == 0)
                                                    _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), currentMovDate, end, res, approved);
                                                else
                                                    dr[0]["toDelete"] = 0;

                                                minutes = 0;
                                                break;
                                            }
                                        }
                                        else if (SharedUtils.IsExitMovement(nextMov.MovimentType))
                                        {
                                            // The whole early entry/exit pair lies before the
                                            // scheduled entry, so the full span of the pair is
                                            // overtime.
                                            int diff = (int)(nextMovDate - currentMovDate).TotalMinutes;
                                            if (minutes >= diff)
                                            {
                                                DateTime dd = new DateTime(2000, 1, 1);
                                                DateTime res = dd.AddMinutes(diff);
                                                DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(currentMovDate), Utils.DateTimeToString(nextMovDate)));
                                                if (dr.Length == 0)
                                                    _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), currentMovDate, nextMovDate, res, approved);
                                                else
                                                    dr[0]["toDelete"] = 0;

                                                minutes -= diff;
                                            }
                                            else
                                            {
                                                DateTime end = currentMovDate.AddMinutes(minutes);
                                                DateTime dd = new DateTime(2000, 1, 1);
                                                DateTime res = dd.AddMinutes(minutes);
                                                DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(currentMovDate), Utils.DateTimeToString(end)));
                                                if (dr.Length == 0)
                                                    _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), currentMovDate, end, res, approved);
                                                else
                                                    dr[0]["toDelete"] = 0;

                                                minutes = 0;
                                                break;
                                            }
                                            // Skips the exit just used as the end of this
                                            // interval.
                                            i++;
                                        }
                                    }
                                }
                                else if (mov.MovimentType == idMovimentsTypeExitWork || mov.MovimentType == idMovimentsTypeExitExtraHours)
                                {
                                    // Late exit: the movement needs a predecessor and must fall
                                    // after StopExitHourDate, or after ExitHourDate when the
                                    // tolerance discount parameter is off.
                                    if (i > 0 && (currentMovDate > schedule.StopExitHourDate || (currentMovDate > schedule.ExitHourDate && !_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)))
                                    {
                                        MovementDto prevMov = todayTimeMovementsList[i - 1];
                                        DateTime prevMovDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, prevMov);
                                        // When the previous movement is before the scheduled exit,
                                        // the worked time straddles ExitHourDate.
                                        if (prevMovDate < schedule.ExitHourDate)
                                        {
                                            // On the day's last movement, all remaining minutes
                                            // are placed as one interval ending at that movement.
                                            if (isLastMov)
                                            {
                                                // start is derived from minutes, so diff equals
                                                // minutes, the whole remainder is stored and minutes
                                                // drops to zero.
                                                DateTime start = currentMovDate.AddMinutes(-minutes);
                                                int diff = (int)(currentMovDate - start).TotalMinutes;
                                                if (minutes >= diff)
                                                {
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(diff);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(start), Utils.DateTimeToString(currentMovDate)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), start, currentMovDate, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes -= diff;
                                                }
                                                else
                                                {
                                                    DateTime newStart = currentMovDate.AddMinutes(-minutes);
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(minutes);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(newStart), Utils.DateTimeToString(currentMovDate)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), newStart, currentMovDate, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes = 0;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Not the last movement: overtime runs from the
                                                // scheduled exit to this movement; e.g. exit 17:00
                                                // and movement 18:15 give 75 minutes.
                                                int diff = (int)(currentMovDate - schedule.ExitHourDate).TotalMinutes;
                                                if (minutes >= diff)
                                                {
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(diff);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(schedule.ExitHourDate), Utils.DateTimeToString(currentMovDate)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), schedule.ExitHourDate, currentMovDate, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes -= diff;
                                                }
                                                else
                                                {
                                                    // Too few minutes left: the interval is anchored at
                                                    // the exit movement and extends backwards by the
                                                    // remainder.
                                                    DateTime newStart = currentMovDate.AddMinutes(-minutes);
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(minutes);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(newStart), Utils.DateTimeToString(currentMovDate)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), newStart, currentMovDate, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes = 0;
                                                    break;
                                                }
                                            }
                                        }
                                        else if (SharedUtils.IsEntryMovement(prevMov.MovimentType))
                                        {
                                            // Both movements of the pair are after the scheduled
                                            // exit, so the whole span of the pair is overtime.
                                            int diff = (int)(currentMovDate - prevMovDate).TotalMinutes;
                                            if (minutes >= diff)
                                            {
                                                DateTime dd = new DateTime(2000, 1, 1);
                                                DateTime res = dd.AddMinutes(diff);
                                                DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(prevMovDate), Utils.DateTimeToString(currentMovDate)));
                                                if (dr.Length == 0)
                                                    _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), prevMovDate, currentMovDate, res, approved);
                                                else
                                                    dr[0]["toDelete"] = 0;

                                                minutes -= diff;
                                            }
                                            else
                                            {
                                                DateTime newStart = currentMovDate.AddMinutes(-minutes);
                                                DateTime dd = new DateTime(2000, 1, 1);
                                                DateTime res = dd.AddMinutes(minutes);
                                                DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(newStart), Utils.DateTimeToString(currentMovDate)));
                                                if (dr.Length == 0)
                                                    _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), newStart, currentMovDate, res, approved);
                                                else
                                                    dr[0]["toDelete"] = 0;

                                                minutes = 0;
                                                break;
                                            }
                                            // Advances i once more on top of the loop increment,
                                            // so the movement after this exit is not visited.
                                            i++;
                                        }
                                    }
                                }
                                else if (mov.MovimentType == idMovimentsTypeExitForBreak && !workResume.RemoveBreakHour && i + 1 < todayTimeMovementsList.Count)
                                {
                                    // Break exits are considered only when the break hour is not
                                    // removed from the resume and a return movement follows.
                                    // GetCorrectBreak picks the schedule break for this time, and
                                    // without one no interval is produced.
                                    BreakDto nearestBreak = GetCorrectBreak(schedule, currentMovDate);

                                    if (nearestBreak != null)
                                    {
                                        MovementDto nextMov = todayTimeMovementsList[i + 1];
                                        DateTime nextMovDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMov);

                                        // breakWork is the actual time away; intervals are
                                        // produced only when it exceeds the configured break
                                        // duration, which is built from the hour, minute and
                                        // second of Duration.
                                        TimeSpan breakWork = nextMovDate - currentMovDate;
                                        TimeSpan breakDuration = new TimeSpan(nearestBreak.Duration.Hour, nearestBreak.Duration.Minute, nearestBreak.Duration.Second);
                                        if (breakWork > breakDuration)
                                        {
                                            // Leaving after the break's scheduled start counts the
                                            // time from the break's EntryHourDate to this exit as
                                            // overtime; e.g. break at 12:00 and exit at 12:20 give
                                            // 20 minutes.
                                            if (currentMovDate > nearestBreak.EntryHourDate)
                                            {
                                                int diff = (int)(currentMovDate - nearestBreak.EntryHourDate).TotalMinutes;
                                                if (minutes >= diff)
                                                {
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(diff);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(nearestBreak.EntryHourDate), Utils.DateTimeToString(currentMovDate)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), nearestBreak.EntryHourDate, currentMovDate, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes -= diff;
                                                }
                                                else
                                                {
                                                    // The remaining minutes are placed backwards from
                                                    // the exit movement.
                                                    DateTime start = currentMovDate.AddMinutes(-minutes);
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(minutes);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(start), Utils.DateTimeToString(currentMovDate)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), start, currentMovDate, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes = 0;
                                                    break;
                                                }
                                            }
                                            // Returning before the break's scheduled end counts
                                            // the time from the return to the break's
                                            // ExitHourDate; this check and the previous one can
                                            // both apply to the same break.
                                            if (nextMovDate < nearestBreak.ExitHourDate)
                                            {
                                                int diff = (int)(nearestBreak.ExitHourDate - nextMovDate).TotalMinutes;
                                                if (minutes >= diff)
                                                {
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(diff);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(nextMovDate), Utils.DateTimeToString(nearestBreak.ExitHourDate)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), nextMovDate, nearestBreak.ExitHourDate, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes -= diff;
                                                }
                                                else
                                                {
                                                    // The remaining minutes are placed forwards from the
                                                    // return movement.
                                                    DateTime end = nextMovDate.AddMinutes(minutes);
                                                    DateTime dd = new DateTime(2000, 1, 1);
                                                    DateTime res = dd.AddMinutes(minutes);
                                                    DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(nextMovDate), Utils.DateTimeToString(end)));
                                                    if (dr.Length == 0)
                                                        _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), nextMovDate, end, res, approved);
                                                    else
                                                        dr[0]["toDelete"] = 0;

                                                    minutes = 0;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Skips the return movement, whether or not a break was found
                                    // or an interval created.
                                    i++;
                                }
                                // Stops the walk as soon as the overtime budget is used up.
                                if (minutes <= 0)
                                    break;
                            }
                            // Minutes not assigned to any boundary are stored as one interval
                            // ending at the day's last movement; e.g. 15 minutes left and a last
                            // movement at 18:40 give 18:25-18:40.
                            if (minutes > 0)
                            {
                                DateTime start = lastMovementDate.AddMinutes(-minutes);
                                DateTime dd = new DateTime(2000, 1, 1);
                                DateTime res = dd.AddMinutes(minutes);
                                DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(start), Utils.DateTimeToString(lastMovementDate)));
                                if (dr.Length == 0)
                                    _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), start, lastMovementDate, res, approved);
                                else
                                    dr[0]["toDelete"] = 0;
                            }
                        }
                        // Rows not reclaimed by a matching interval are removed; the check
                        // compares the column's string form with "1".
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr["toDelete"].ToString() == "1")
                                _logic.DbMethods.DeleteWorkResumeExtraHoursById(dr["idWorkResumeExtraHours"].ToString());
                        }
                    }
                    else
                    {
                        // No schedule, or a holiday: overtime fills entry/exit pairs in the order
                        // they occur, and no leftover interval is added at the end.
                        if (todayTimeMovementsList != null)
                        {
                            for (int i = 0; i < todayTimeMovementsList.Count; i++)
                            {
                                MovementDto mov = todayTimeMovementsList[i];
                                DateTime movDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);
                                // An entry counts only when an exit follows it; an entry followed
                                // by another entry produces nothing.
                                if (SharedUtils.IsEntryMovement(mov.MovimentType) && i + 1 < todayTimeMovementsList.Count)
                                {
                                    MovementDto nextMov = todayTimeMovementsList[i + 1];
                                    DateTime nextMovDate = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, nextMov);
                                    if (SharedUtils.IsExitMovement(nextMov.MovimentType))
                                    {
                                        int diff = (int)(nextMovDate - movDate).TotalMinutes;
                                        // e.g. 120 minutes with pairs 09:00-10:30 and 14:00-15:00:
                                        // the first pair takes 90 minutes and the second is cut to
                                        // 14:00-14:30.
                                        if (minutes >= diff)
                                        {
                                            DateTime dd = new DateTime(2000, 1, 1);
                                            DateTime res = dd.AddMinutes(diff);
                                            DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(movDate), Utils.DateTimeToString(nextMovDate)));
                                            if (dr.Length == 0)
                                                _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), movDate, nextMovDate, res, approved);
                                            else
                                                dr[0]["toDelete"] = 0;

                                            minutes -= diff;
                                        }
                                        else
                                        {
                                            DateTime end = movDate.AddMinutes(minutes);
                                            DateTime dd = new DateTime(2000, 1, 1);
                                            DateTime res = dd.AddMinutes(minutes);
                                            DataRow[] dr = dt.Select(string.Format("extraStart = '{0}' AND extraEnd = '{1}' ", Utils.DateTimeToString(movDate), Utils.DateTimeToString(end)));
                                            // Both paths end the walk here, since the remainder is
                                            // used up.
                                            if (dr.Length == 0)
                                            {
                                                _logic.DbMethods.AddWorkResumeExtraHours(workResume.IdWorkResume.ToString(), movDate, end, res, approved);
                                                break;
                                            }
                                            else
                                            {
                                                dr[0]["toDelete"] = 0;
                                                break;
                                            }
                                        }
                                        // Skips the exit used as the end of this pair.
                                        i++;
                                    }
                                }
                                if (minutes <= 0)
                                    break;
                            }
                        }
                        // Same cleanup as in the scheduled branch: rows still flagged for deletion
                        // are removed.
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr["toDelete"].ToString() == "1")
                                _logic.DbMethods.DeleteWorkResumeExtraHoursById(dr["idWorkResumeExtraHours"].ToString());
                        }
                    }
                }
                else if (dt.Rows.Count > 0)
                {
                    // No positive overtime: all stored rows for the resume are deleted in one
                    // call.
                    _logic.DbMethods.DeleteWorkResumeExtraHours(workResume.IdWorkResume.ToString());
                }
            }
        }


        /// <summary>
        /// Subtracts from workResume.ExtraHoursTimeSpan the time of movements inside the entry and
        /// exit tolerance windows, so arriving early or leaving late within tolerance does not
        /// count as overtime. It returns without change when the discount parameter is off, the
        /// schedule is Isento, overtime is exactly zero, or the day is a full holiday not treated
        /// as a normal scheduled day; half holidays go ahead.
        /// </summary>
        private void ApplyExtraHoursDiscountTolerance(WorkResumeDto workResume, bool halfHoliday, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList)
        {
            if (!_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod || schedule.Isento || workResume.ExtraHoursTimeSpan.TotalSeconds == 0 || (workResume.IsHoliday && !halfHoliday && !(_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule)))
            {
                return;
            }
            else
            {
                if (schedule.EmployeeHasSchedule)
                {
                    foreach (var mov in todayTimeMovementsList)
                    {
                        DateTime dateMoviment = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);
                        // The bounds are strict, so a movement exactly on StartEntryHourDate or
                        // EntryHourDate is ignored; e.g. a window of 08:45-09:00 and a movement at
                        // 08:50 subtract 10 minutes.
                        if (schedule.StartEntryHourDate < dateMoviment && dateMoviment < schedule.EntryHourDate)
                        {
                            workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(schedule.EntryHourDate - dateMoviment);
                        }
                        // Likewise after the exit: exit 17:00, window end 17:15 and a movement at
                        // 17:05 subtract 5 minutes; each movement inside a window subtracts on its
                        // own.
                        if (schedule.ExitHourDate < dateMoviment && dateMoviment < schedule.StopExitHourDate)
                        {
                            workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(dateMoviment - schedule.ExitHourDate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the full length of a tolerance window from overtime for each movement beyond it.
        /// A movement at or before StartEntryHourDate subtracts EntryHourDate - StartEntryHourDate,
        /// and one at or after StopExitHourDate subtracts StopExitHourDate - ExitHourDate. Only
        /// positive overtime is touched, and the skip conditions match the discount method except
        /// for the zero-overtime check.
        /// </summary>
        private void RemoveToleranceTimeFromExtraHours(WorkResumeDto workResume, bool halfHoliday, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList)
        {
            if (!_logic.Parameters.ParametersDto.RemoveToleranceTimeFromExtraHours || schedule.Isento || (workResume.IsHoliday && !halfHoliday && !(_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule)))
            {
                return;
            }
            else
            {
                if (schedule.EmployeeHasSchedule)
                {
                    if (workResume.ExtraHoursTimeSpan.TotalSeconds > 0)
                    {
                        foreach (var mov in todayTimeMovementsList)
                        {
                            DateTime dateMoviment = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);
                            // e.g. entry 09:00, window start 08:45 and a movement at 08:30
                            // subtract 15 minutes, not the 30 minutes of early arrival.
                            if (dateMoviment <= schedule.StartEntryHourDate)
                            {
                                workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(schedule.EntryHourDate - schedule.StartEntryHourDate);
                            }
                            // Both checks run for every movement, so each movement beyond a window
                            // subtracts the window length again.
                            if (dateMoviment >= schedule.StopExitHourDate)
                            {
                                workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(schedule.StopExitHourDate - schedule.ExitHourDate);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the monthly cap on late minutes when MaxLateMonth is positive and the day is
        /// marked late. Late minutes from the first of the month up to the previous day are summed
        /// from stored aggregates and added to today's late time. If the total exceeds the cap, the
        /// method either adds a full-day fault on the day the cap is first crossed or records
        /// today's late entry as an absence.
        /// </summary>
        private void HandleMaxLateMonth(Guid idEmployees, DateTime date, WorkResumeDto workResume, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            if (_logic.Parameters.ParametersDto.MaxLateMonth > 0 && workResume.Late)
            {
                DateTime dateStart = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
                // The window ends one second before midnight of date, so today's stored resume is
                // left out and today's late time comes from workResume instead.
                DateTime dateEnd = date.Date.AddSeconds(-1);
                var lstWorkResumePreviewsDay = _logic.Database.GetWorkResumeAggregate(idEmployeesList: new List<Guid>() { idEmployees }, startDate: dateStart, endDate: dateEnd);
                double CountMinutesLateUntilPreviewsDay = lstWorkResumePreviewsDay.Sum(x => x.WorkResume.LateTimeTimeSpan.TotalMinutes);
                double totalMinutesLate = CountMinutesLateUntilPreviewsDay + workResume.LateTimeTimeSpan.TotalMinutes;
                if (totalMinutesLate > _logic.Parameters.ParametersDto.MaxLateMonth)
                {
                    if (_logic.Parameters.ParametersDto.AddFullDayAbsenceOnMaxLate)
                    {
                        // Subtracting today's late time recovers the prior total, so the full-day
                        // fault is added only on the day the cap is crossed. E.g. with cap 60,
                        // prior 50 and today 15, the total is 65 > 60 and 50 < 60, so a fault is
                        // added; the next late day sees a prior 65 and adds none. A prior total
                        // exactly at the cap also adds none.
                        if (totalMinutesLate - workResume.LateTimeTimeSpan.TotalMinutes < _logic.Parameters.ParametersDto.MaxLateMonth)
                        {
                            addFaultToAbsences(idEmployees, date, true, schedule.TsExpectedWorkHours, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                        }
                    }
                    else
                    {
                        // Only the first entry movement is examined: the loop breaks after it
                        // whether or not an absence is added.
                        foreach (var mov in todayTimeMovementsList)
                        {
                            if (SharedUtils.IsEntryMovement(mov.MovimentType))
                            {
                                DateTime dateMoviment = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);
                                // An entry at or before the scheduled entry is not late, so
                                // nothing is recorded.
                                if (dateMoviment <= schedule.EntryHourDate)
                                {
                                    break;
                                }
                                // The absence spans from EntryHourDate to the actual entry, under
                                // the late reason.
                                CheckIfCanAddAbsence(idEmployees, schedule.EntryHourDate, dateMoviment, idReasonsLate, true, false, schedule: schedule, listAbsencesOfDay: listAbsencesOfDay, tsTotalAbsences: ref tsTotalAbsences);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records late-entry, early-exit and break absences when either fault parameter is on, the
        /// employee has a schedule, the day is not a holiday (or is a holiday treated as normal),
        /// the schedule is not Isento, the employee is not on vacancies and at least one movement
        /// exists. Any exception in the movement walk is logged and swallowed, so absences added
        /// before the failure remain.
        /// </summary>
        private void HandleLateEntryOrEarlyExit(Guid idEmployee, WorkResumeDto workResume, ScheduleDto schedule, List<MovementDto> todayTimeMovementsList, List<AbsenceWithReasonDto> listAbsencesOfDay, ref TimeSpan tsTotalAbsences)
        {
            if (_logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExit || _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks)
            {
                if (schedule.EmployeeHasSchedule)
                {
                    if (!workResume.IsHoliday || (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule))
                    {
                        if (!schedule.Isento && !workResume.IsOnVacancies && todayTimeMovementsList.Count > 0)
                        {
                            try
                            {
                                foreach (var mov in todayTimeMovementsList)
                                {
                                    DateTime dateMoviment = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, mov);
                                    // Only the first movement of the day counts as the day's
                                    // entry; IndexOf returns the first position of a movement
                                    // equal to mov.
                                    if (SharedUtils.IsEntryMovement(mov.MovimentType) && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExit && todayTimeMovementsList.IndexOf(mov) == 0)
                                    {
                                        AdjustForFixedSchedule(schedule, ref dateMoviment, true);

                                        // Entries within the entry tolerance, up to
                                        // StopEntryHourDate, are not late.
                                        if (dateMoviment > schedule.StopEntryHourDate)
                                        {
                                            // The absence starts at EntryHourDate when
                                            // ToleranceCountToLateEntry is set, otherwise at
                                            // StopEntryHourDate; e.g. entry 09:00, tolerance end
                                            // 09:10 and arrival 09:25 give 25 or 15 minutes.
                                            TimeSpan ts = CheckIfCanAddAbsence(idEmployee, _logic.Parameters.ParametersDto.ToleranceCountToLateEntry ? schedule.EntryHourDate : schedule.StopEntryHourDate, dateMoviment, idReasonsLate, true, false, schedule: schedule, listAbsencesOfDay: listAbsencesOfDay, tsTotalAbsences: ref tsTotalAbsences);
                                            // Late time is added only if the resume was not
                                            // already marked late, so an earlier late mark is not
                                            // increased here.
                                            if (!workResume.Late && ts.TotalMinutes > 0)
                                            {
                                                workResume.Late = true;
                                                workResume.LateTimeTimeSpan = workResume.LateTimeTimeSpan.Add(ts);
                                            }
                                        }
                                    }
                                    else if (SharedUtils.IsExitMovement(mov.MovimentType) && todayTimeMovementsList.IndexOf(mov) == todayTimeMovementsList.Count - 1 && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExit)
                                    {
                                        AdjustForFixedSchedule(schedule, ref dateMoviment, false);

                                        // Only the last movement, when it is an exit, is checked.
                                        // It is early when before StartExitHourDate, and the
                                        // absence runs to ExitHourDate or StartExitHourDate
                                        // depending on ToleranceCountToEarlyExit.
                                        if (dateMoviment < schedule.StartExitHourDate)
                                        {
                                            CheckIfCanAddAbsence(idEmployee, dateMoviment, _logic.Parameters.ParametersDto.ToleranceCountToEarlyExit ? schedule.ExitHourDate : schedule.StartExitHourDate, idReasonsEarlyExit, false, true, schedule: schedule, listAbsencesOfDay: listAbsencesOfDay, tsTotalAbsences: ref tsTotalAbsences);
                                        }
                                    }
                                    else if (mov.MovimentType == idMovimentsTypeEntryAfterBreak && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks)
                                    {
                                        // Break checks need only the breaks parameter and are
                                        // handed off per movement.
                                        HandleBreakEntry(idEmployee, schedule, dateMoviment, mov, todayTimeMovementsList, workResume, listAbsencesOfDay, ref tsTotalAbsences);
                                    }
                                    else if (mov.MovimentType == idMovimentsTypeExitForBreak && _logic.Parameters.ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks)
                                    {
                                        HandleBreakExit(idEmployee, schedule, dateMoviment, listAbsencesOfDay, ref tsTotalAbsences);
                                    }
                                }
                            }
                            catch (Exception exc1)
                            {
                                // Cloud deployments prefix the log line with the client id.
                                AppLog.Log.Error($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}Error extraHoursDiscountTolerancePeriod, for employee(id):  {idEmployee}", exc1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When FaultInCaseOfMissingFixedSchedule is on, a movement strictly inside an enabled
        /// fixed block is moved to that block's start for entries (isStart) or to its stop for
        /// exits; e.g. block 10:00-12:00 and entry 10:30 give 10:00. Block 2 is tested with the
        /// value possibly already changed by block 1, and movements exactly on a block edge stay as
        /// they are.
        /// </summary>
        private void AdjustForFixedSchedule(ScheduleDto schedule, ref DateTime dateMoviment, bool isStart)
        {
            if (_logic.Parameters.ParametersDto.FaultInCaseOfMissingFixedSchedule)
            {
                if (schedule.Fixed1 && dateMoviment > schedule.FixedStart1Date && dateMoviment < schedule.FixedStop1Date)
                {
                    dateMoviment = isStart ? schedule.FixedStart1Date : schedule.FixedStop1Date;
                }
                if (schedule.Fixed2 && dateMoviment > schedule.FixedStart2Date && dateMoviment < schedule.FixedStop2Date)
                {
                    dateMoviment = isStart ? schedule.FixedStart2Date : schedule.FixedStop2Date;
                }
            }
        }
    }
}
