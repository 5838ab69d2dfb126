/*
 * Validates and books absence requests against a reason's rules, the employee's vacation balance
 * and the quota (contingent) rows, writing the consumed days or hours back. It also computes
 * task-management production averages and records approvals and tracking requests as
 * semicolon-joined lists of employee ids, with approval levels or approval counts. It writes
 * localized system audit rows, maps report cell text to colors and flags days with odd movement
 * counts. All work goes through the shared _logic object, which supplies DbMethods, Parameters,
 * the logged-in employee and the cloud client id. Most public methods catch any exception, log it
 * (prefixed with the client id when UseCloud is set) and return a default value instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    /// <summary>
    /// The core class is responsible to perform several perations on the database.
    /// The idea behind this class is to provide methods that can be re-used by several modules!
    /// </summary>
    public partial class Core
    {
        /// <summary>
        /// Returns an empty string when the request passes, or a localized message ending with the
        /// employee number when it fails. The checks run in order: vacation balance, then a per-day
        /// walk that counts days and hours, then min/max duration, then quota consumption. The
        /// quota step writes to the database, so a successful call has already charged the
        /// employee. Any exception is logged and the method returns "", the same value as success.
        /// </summary>
        public string CheckReasonsContingent(string idEmployee, string emplNumber, string idReasons, DateTime startDate, DateTime endDate, bool diasSeguidos, bool insert = true, bool reasonChanged = false, string idAbsences = "")
        {
            try
            {
                // Guid.Parse throws on a non-GUID idReasons, which lands in the catch below and
                // yields "". An unknown reason skips every check and also returns "".
                var reason = _logic.AuxiliarTables.Reasons.Where(x => x.IdReasons == Guid.Parse(idReasons)).FirstOrDefault();

                if (reason != null)
                {
                    var minDuration = reason.MinDuration;
                    var maxDuration = reason.MaxDuration;
                    // These reason flags are stored as integers, and only the value 1 counts as
                    // set.
                    var ajustFixedPeriod = reason.AdjustFixedPeriod == 1;
                    var separateFixedPeriod = reason.SeparateFixedPeriod;
                    var discountFromVacations = reason.DiscountFromVacations == 1;
                    var needContingent = reason.NeedContingent == 1;
                    int numberDaysAbsence = 0;

                    // difDays counts whole 24-hour spans, plus one more when the leftover is at
                    // least 7 hours. Example: Monday 09:00 to Wednesday 17:00 gives Days 2 and
                    // Hours 8, so difDays is 3. Monday 09:00 to Tuesday 09:00 gives exactly 1.
                    TimeSpan dateDif = endDate - startDate;
                    int difDays = dateDif.Days;
                    if (dateDif.Hours >= 7)
                    {
                        difDays++;
                    }

                    // The vacation balance is checked only on insert, because an edit would
                    // otherwise count the same days twice.
                    if (discountFromVacations && insert)
                    {
                        DataTable dt2 = _logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee, startDate.Year);
                        // When no yearly summary exists yet it is calculated and read again, so a
                        // first request of the year still gets a balance.
                        if (dt2.Rows.Count < 1)
                        {
                            _logic.Core.CalcVacationsResume(idEmployee, startDate.Year);
                            dt2 = _logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee, startDate.Year);
                        }

                        if (dt2 != null && dt2.Rows.Count > 0)
                        {
                            double currentTotal = SharedUtils.GetDouble(dt2.Rows[0]["total"], 0);
                            double transitOld = SharedUtils.GetDouble(dt2.Rows[0]["older"], 0);
                            // Days carried over from the previous year count only once they are
                            // approved.
                            if (!Convert.ToBoolean(dt2.Rows[0]["olderApproved"]))
                            {
                                transitOld = 0;
                            }
                            double used = SharedUtils.GetDouble(dt2.Rows[0]["used"], 0);
                            // Available days are this year's total plus approved carry-over minus
                            // used days. Example: total 22, carry-over 3 approved, used 10 gives
                            // 15, so a request with difDays 16 is rejected.
                            double cumm = currentTotal + transitOld - used;

                            if (difDays > cumm)
                            {
                                return global::track.resources.Resources.Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable + " " + emplNumber + "!";
                            }
                        }
                    }

                    double absenceTotalTime = 0;
                    DateTime current = startDate;
                    TimeSpan _7hours = new TimeSpan(7, 0, 0);
                    // Walks one calendar day at a time. current keeps startDate's time of day, so
                    // the last day is included only if that time is not later than endDate's.
                    // Example: start Monday 09:00, end Wednesday 08:00 visits Monday and Tuesday
                    // only.
                    while (current <= endDate)
                    {
                        // A schedule is loaded for each visited day so that working days, fixed
                        // periods and hours can be judged per day.
                        Schedules _schedules = new Schedules(_logic, idEmployee, current, true, true, false, false);
                        // In consecutive-days mode (diasSeguidos) every calendar day counts, even
                        // without a schedule. Otherwise only scheduled days count.
                        if (_schedules.SchedulesDto.EmployeeHasSchedule || diasSeguidos)
                        {
                            // Holidays are skipped, and so excluded from both the day count and
                            // the hours, unless consecutive-days mode is on.
                            if (VerifyHolidays(current, idEmployee) && !diasSeguidos)
                            {
                                current = current.AddDays(1);
                                continue;
                            }



                            numberDaysAbsence++;
                            // Each day's clipping window starts from the request's overall start
                            // and end, not from that day's bounds. CalculateAbsenceTime receives
                            // the current day separately.
                            DateTime currentDayStartTime = startDate;
                            DateTime currentDayEndTime = endDate;

                            // When the reason adjusts to fixed periods, the window is clamped to
                            // the fixed schedule. If both periods exist, it runs from the start of
                            // period 1 to the end of period 2. If only one exists, it uses that
                            // period's bounds.
                            if (ajustFixedPeriod)
                            {
                                if (_schedules.SchedulesDto.Fixed1 && _schedules.SchedulesDto.Fixed2)
                                {
                                    if (currentDayStartTime < _schedules.SchedulesDto.FixedStart1Date)
                                    {
                                        currentDayStartTime = _schedules.SchedulesDto.FixedStart1Date;
                                    }
                                    if (currentDayEndTime > _schedules.SchedulesDto.FixedStop2Date)
                                    {
                                        currentDayEndTime = _schedules.SchedulesDto.FixedStop2Date;
                                    }
                                }
                                else if (_schedules.SchedulesDto.Fixed1)
                                {
                                    if (currentDayStartTime < _schedules.SchedulesDto.FixedStart1Date)
                                    {
                                        currentDayStartTime = _schedules.SchedulesDto.FixedStart1Date;
                                    }
                                    if (currentDayEndTime > _schedules.SchedulesDto.FixedStop1Date)
                                    {
                                        currentDayEndTime = _schedules.SchedulesDto.FixedStop1Date;
                                    }
                                }
                                else if (_schedules.SchedulesDto.Fixed2)
                                {
                                    if (currentDayStartTime < _schedules.SchedulesDto.FixedStart2Date)
                                    {
                                        currentDayStartTime = _schedules.SchedulesDto.FixedStart2Date;
                                    }
                                    if (currentDayEndTime > _schedules.SchedulesDto.FixedStop2Date)
                                    {
                                        currentDayEndTime = _schedules.SchedulesDto.FixedStop2Date;
                                    }
                                }
                            }

                            TimeSpan difTime = new TimeSpan(0, 0, 0, 0);

                            // Multi-day requests always derive hours from the schedule. Single-day
                            // requests in consecutive-days mode use a flat 7 hours instead.
                            if (difDays > 1)
                            {
                                difTime = CalculateAbsenceTime(_schedules.SchedulesDto, current, currentDayStartTime, currentDayEndTime, TimeSpan.FromSeconds(0));
                            }
                            else
                            {
                                if (!diasSeguidos)
                                {
                                    difTime = CalculateAbsenceTime(_schedules.SchedulesDto, current, currentDayStartTime, currentDayEndTime, TimeSpan.FromSeconds(0));
                                }
                                else
                                {
                                    difTime = _7hours;
                                }
                            }
                            // Whole days are removed so that only the hours-and-minutes remainder
                            // is added. Example: 1 day 3 hours contributes 3 hours.
                            if (difTime.Days >= 1)
                            {
                                difTime = difTime.Subtract(new TimeSpan(difTime.Days, 0, 0, 0));
                            }
                            absenceTotalTime = absenceTotalTime + difTime.TotalHours;
                        }
                        current = current.AddDays(1);
                    }

                    // Rounding to two decimals here keeps the quota comparisons below from failing
                    // on tiny floating-point leftovers.
                    absenceTotalTime = Math.Round(absenceTotalTime, 2);
                    // The minimum and maximum are counted in days, and 0 means no limit. They are
                    // compared with numberDaysAbsence (the counted scheduled or consecutive days),
                    // not with difDays.
                    if (minDuration != 0)
                    {
                        if (numberDaysAbsence < minDuration)
                        {
                            return global::track.resources.Resources.Localization.Resx.NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence + " " + emplNumber + "!";
                        }
                    }
                    if (maxDuration != 0)
                    {
                        if (numberDaysAbsence > maxDuration)
                        {
                            return global::track.resources.Resources.Localization.Resx.HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason + " " + emplNumber + "!";
                        }
                    }

                    // The full quota is charged on insert, or on edit when the reason changed. In
                    // both cases the method returns here and never reaches the edit-only branch
                    // below.
                    if (needContingent)
                    {
                        if (insert || (!insert && reasonChanged))
                        {
                            // The employee's quota is recalculated for startDate before its values
                            // are read, so the balances reflect that date.
                            EmployeeDto employee = _logic.Database.GetEmployeeDto(Guid.Parse(idEmployee));
                            CalcEmployeeContingent(employee, null, startDate);

                            bool contingentExist = false;
                            bool contingentUsedOk = false;
                            var employeeContingentValues = _logic.DbMethods.getEmployeeContingentValuesByDate(idEmployee, startDate);
                            // Quotas linked to the reason are tried in the order the query returns
                            // them. The first value row with room is charged, and the search then
                            // stops.
                            foreach (DataRow reasonContingent in _logic.DbMethods.getReasonsContingent(idReasons).Rows)
                            {
                                // DataTable.Select filters the employee's quota rows down to those
                                // for this quota id.
                                DataRow[] slectedEmployeeContingentValues = employeeContingentValues.Select(string.Format("idContingent = '{0}' ", reasonContingent["idContingent"]));
                                if (slectedEmployeeContingentValues.Length != 0)
                                {
                                    contingentExist = true;

                                    foreach (DataRow row in slectedEmployeeContingentValues)
                                    {
                                        // When daysOrHours is "1", the row is tracked in days and
                                        // charged with the counted days. Example: balance 10, used
                                        // 7 and 4 requested gives 11, which is over 10, so the
                                        // next row is tried.
                                        if (row["daysOrHours"].ToString() == "1")
                                        {
                                            int employeeBalanceDays = Convert.ToInt32(row["balanceDays"]);
                                            int employeeUsedDays = Convert.ToInt32(row["usedDays"]);

                                            if (numberDaysAbsence + employeeUsedDays > employeeBalanceDays)
                                            {
                                                continue;
                                            }
                                            // The stored value is the new used total, not the
                                            // increment.
                                            _logic.DbMethods.updateEmployeeContingentValues(row["idEmployeesContingentValues"].ToString(), numberDaysAbsence + employeeUsedDays);
                                            contingentUsedOk = true;
                                            break;
                                        }
                                        else
                                        {
                                            double employeeBalanceHours = SharedUtils.GetDouble(row["balanceHours"], 0);
                                            double employeeUsedHours = SharedUtils.GetDouble(row["usedHours"], 0);
                                            // Hour-based rows are charged with the summed hours.
                                            // Example: balance 40, used 30 and 8.5 requested gives
                                            // 38.5, which fits, so 38.5 is written.
                                            if (absenceTotalTime + employeeUsedHours <= employeeBalanceHours)
                                            {
                                                _logic.DbMethods.updateEmployeeContingentValues(row["idEmployeesContingentValues"].ToString(), employeeUsedHours + absenceTotalTime);
                                                contingentUsedOk = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Leaves the outer loop too once a row has been charged, so
                                    // only one quota is ever consumed.
                                    if (contingentUsedOk)
                                    {
                                        break;
                                    }
                                }
                            }
                            // No linked quota row exists for the employee, which produces a
                            // different message from the one for an exhausted balance.
                            if (!contingentExist)
                            {
                                return global::track.resources.Resources.Localization.Resx.DoesNotHaveNecessaryQuotaToUseAbsence + " " + emplNumber + "!";
                            }
                            if (!contingentUsedOk)
                            {
                                return global::track.resources.Resources.Localization.Resx.TheEmployeeHasNoBalanceToUseThisAbsence + " " + emplNumber + "!";
                            }
                            return "";
                        }
                    }
                    // Edit path with an unchanged reason. It runs only when a real absence id is
                    // supplied ("-1" and non-GUID values are ignored).
                    if (needContingent && !string.IsNullOrEmpty(idAbsences) && idAbsences != "-1" && Guid.TryParse(idAbsences, out Guid oidAbs))
                    {
                        AbsenceDto occ = _logic.Database.GetAbsenceDto(oidAbs);
                        if (occ != null)
                        {
                            EmployeeDto employee = _logic.Database.GetEmployeeDto(Guid.Parse(idEmployee));
                            CalcEmployeeContingent(employee, null, startDate);

                            // The stored absence duration, in hours, from its hours and minutes.
                            double absenceTime = new TimeSpan(occ.Hours, occ.Minutes, 0).TotalHours;
                            // Only the increase over what was already booked is charged. Example:
                            // stored 4h30 (4.5) and a new total of 7.5 charges 3 hours. Equal or
                            // shorter edits charge nothing and refund nothing.
                            if (absenceTotalTime > absenceTime)
                            {
                                double usedHours = absenceTotalTime - absenceTime;
                                bool contingentUsedOk = false;
                                var employeeContingentValues = _logic.DbMethods.getEmployeeContingentValuesByDate(idEmployee, startDate);
                                foreach (DataRow reasonContingent in _logic.DbMethods.getReasonsContingent(idReasons).Rows)
                                {
                                    DataRow[] slectedEmployeeContingentValues = employeeContingentValues.Select(string.Format("idContingent = '{0}' ", reasonContingent["idContingent"]));
                                    if (slectedEmployeeContingentValues.Length != 0)
                                    {
                                        foreach (DataRow row in slectedEmployeeContingentValues)
                                        {
                                            // A day-based row is accepted here without writing
                                            // anything, since the day count of an edit is not
                                            // re-charged.
                                            if (row["daysOrHours"].ToString() == "1")
                                            {
                                                contingentUsedOk = true;
                                                break;
                                            }
                                            double employeeBalanceHours = SharedUtils.GetDouble(row["balanceHours"], 0);
                                            double employeeUsedHours = SharedUtils.GetDouble(row["usedHours"], 0);
                                            if (usedHours + employeeUsedHours <= employeeBalanceHours)
                                            {
                                                _logic.DbMethods.updateEmployeeContingentValues(row["idEmployeesContingentValues"].ToString(), usedHours + employeeUsedHours);
                                                contingentUsedOk = true;
                                                break;
                                            }
                                        }
                                        if (contingentUsedOk)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // Also reached when the reason has no matching quota rows at all,
                                // because the flag stays false.
                                if (!contingentUsedOk)
                                {
                                    return global::track.resources.Resources.Localization.Resx.TheEmployeeHasNoBalanceToUseThisAbsence + " " + emplNumber + "!";
                                }
                            }
                        }
                    }
                }
                return "";
            }
            catch (Exception ex) { AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex); }
            return "";
        }
        /// <summary>
        /// Returns the production index for an employee and task, or -1 if an exception occurs. An
        /// index type of -1 means the caller wants the type and value loaded from the task itself.
        /// </summary>
        public double RecalcTaskManagementProduction(string idEmployees, DateTime startDate, string idTaskManagement, int taskManagementIndexType, double taskManagementIndexValue)
        {
            try
            {
                if (taskManagementIndexType == -1)
                {
                    // Defaults used when the task row is missing: type 0 with value 0, which
                    // returns 0.
                    taskManagementIndexType = 0;
                    taskManagementIndexValue = 0;

                    DataTable taskManagement = _logic.DbMethods.getTaskManagementById(idTaskManagement);
                    if (taskManagement != null && taskManagement.Rows.Count > 0)
                    {
                        taskManagementIndexType = Convert.ToInt32(taskManagement.Rows[0]["taskManagementIndexType"]);
                        taskManagementIndexValue = SharedUtils.GetDouble(taskManagement.Rows[0]["taskManagementIndexValue"], 0);
                    }
                }
                // An employee-specific index, when present, overrides both the caller's values and
                // the task's values.
                DataTable employeeTaskManagement = _logic.DbMethods.getEmployeesTaskManagementIndexByTaskManagement(idEmployees, idTaskManagement);
                if (employeeTaskManagement != null && employeeTaskManagement.Rows.Count > 0)
                {
                    // Errors here are only logged. Whatever was assigned before the failure stays,
                    // and the rest keeps its earlier value.
                    try
                    {
                        taskManagementIndexType = Convert.ToInt32(employeeTaskManagement.Rows[0]["taskManagementIndexType"]);
                        taskManagementIndexValue = SharedUtils.GetDouble(employeeTaskManagement.Rows[0]["taskManagementIndexValue"], 0);
                    }
                    catch (Exception ex) { AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex); }
                }

                double average = 0;

                switch (taskManagementIndexType)
                {
                    // Type 0 uses the stored value directly as the average.
                    case 0:
                        average = taskManagementIndexValue;
                        break;
                    // Type 1 averages the rows in a window of taskManagementIndexValue days that
                    // ends one second before startDate's midnight. Example: value 7 and startDate
                    // Wednesday give endDateIn Tuesday 23:59:59 and a begin date of the previous
                    // Tuesday 00:00.
                    case 1:
                        {
                            int totalCount = 0;
                            double sum = 0;
                            DateTime endDateIn = startDate.Date.AddSeconds(-1);
                            DateTime beginDateIn = endDateIn.AddDays(-taskManagementIndexValue);
                            DataTable tasksList = _logic.DbMethods.getTaskManagementProductionByDateAndIdEmployees(beginDateIn.Date, endDateIn, idEmployees);
                            if (tasksList != null && tasksList.Rows.Count > 0)
                            {
                                foreach (DataRow row in tasksList.Rows)
                                {
                                    totalCount++;
                                    sum = sum + SharedUtils.GetDouble(row["average"], 0);
                                }
                            }
                            if (totalCount > 0)
                            {
                                // This is the plain mean of each row's average, with every row
                                // weighted equally, rounded to two places. With no rows the
                                // average stays 0.
                                average = Math.Round(sum / totalCount, 2);
                            }
                        }
                        break;
                    // Type 2 uses the N whole months before startDate's month, with the value
                    // truncated to an integer N. Example: N 2 and a date in month M query from the
                    // first day of month M-2 to the last second of month M-1.
                    case 2:
                        {
                            int totalCount = 0;
                            double sum = 0;

                            DateTime currentMonth = startDate.Date.AddMonths(-((int)taskManagementIndexValue));
                            DateTime begin = new DateTime(currentMonth.Year, currentMonth.Month, 1);

                            DateTime endDateIn = begin.AddMonths(((int)taskManagementIndexValue));

                            DataTable tasksList = _logic.DbMethods.getTaskManagementProductionByDateAndIdEmployees(begin, endDateIn.AddSeconds(-1), idEmployees);
                            if (tasksList != null && tasksList.Rows.Count > 0)
                            {
                                foreach (DataRow row in tasksList.Rows)
                                {
                                    totalCount++;
                                    sum = sum + SharedUtils.GetDouble(row["average"], 0);
                                }
                            }
                            if (totalCount > 0)
                            {
                                average = Math.Round(sum / totalCount, 2);
                            }
                        }
                        break;
                }

                // Any other index type falls through and returns 0.
                return average;

            }
            catch (Exception ex) { AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex); }
            return -1;

        }
        /// <summary>
        /// String adapter for the Guid overload. An idGeneral of "-1" becomes Guid.Empty, and an
        /// empty or invalid requester falls back to the logged-in employee's id as the default
        /// handed to SharedUtils.GetGuid.
        /// </summary>
        public bool CheckApprovedOrNot(string type, string idGeneral, string idEmployeeMakesRequest, string idEmployeeForWichIsRequest, bool automaticApproval, bool insert, bool isToApprove = true)
        {
            return CheckApprovedOrNot(type, idGeneral == "-1" ? Guid.Empty : SharedUtils.GetGuid(idGeneral, Guid.Empty), SharedUtils.GetGuid(idEmployeeMakesRequest, _logic.EmployeeDetails.IdEmployee), SharedUtils.GetGuid(idEmployeeForWichIsRequest, Guid.Empty), automaticApproval, insert, isToApprove);
        }
        /// <summary>
        /// Records one approver on the approval row of idGeneral, creating the row if needed. It
        /// returns -2 when the requester already appears in the approver list, and 1 otherwise,
        /// including after an exception.
        /// </summary>
        public int AddOrUpdateApprovals(string type, string idGeneral, string idEmployeeMakesRequest, string idEmployeeForWichIsRequest, bool approved, bool isToApprove = true)
        {
            try
            {
                string idApprovals = "";
                int numberOfApprovals = 0;
                int levelOfApproval = 0;
                string listIdEmployees = "";
                DataTable dt = _logic.DbMethods.GetApprovalsById(idGeneral);
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    idApprovals = row["idApprovals"].ToString();
                    listIdEmployees = row["idEmployeesWhoApproved"].ToString();
                    numberOfApprovals = Convert.ToInt32(row["numberOfApprovals"]);
                    levelOfApproval = Convert.ToInt32(row["levelOfApproval"]);

                    // This is a substring test on the semicolon-joined list, which blocks the same
                    // approver from being counted twice.
                    if (listIdEmployees.Contains(idEmployeeMakesRequest))
                    {
                        return -2;
                    }

                    // An existing row changes only for an actual approval. Other calls leave it
                    // untouched.
                    if (isToApprove)
                    {
                        UpdateApproval(ref listIdEmployees, idEmployeeMakesRequest, ref numberOfApprovals, ref levelOfApproval, type, idEmployeeForWichIsRequest, approved, idGeneral);
                        _logic.DbMethods.UpdateApprovals(idApprovals, listIdEmployees, numberOfApprovals, levelOfApproval, approved);
                    }
                }
                else
                {
                    // A new row starts with the requester and is then extended by UpdateApproval,
                    // so level or count logic also applies to the first approval.
                    if (isToApprove)
                    {
                        listIdEmployees = idEmployeeMakesRequest;
                        UpdateApproval(ref listIdEmployees, idEmployeeMakesRequest, ref numberOfApprovals, ref levelOfApproval, type, idEmployeeForWichIsRequest, approved, idGeneral);
                    }
                    else if (_logic.Parameters.ParametersDto.ApprovalByLevels && type == "absences" &&
                        _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences)
                    {
                        // cannot adjust this way because to adjust the level of approval it needs to know the employee make the approval!
                        AdjustLevelOfApproval(type, idGeneral, ref levelOfApproval, approved);
                    }
                    // The row is inserted even when isToApprove is false, carrying an empty
                    // approver list and whatever level the adjustment produced.
                    _logic.DbMethods.AddApprovals(type, idGeneral, listIdEmployees, numberOfApprovals, levelOfApproval, approved);
                }
            }
            catch (Exception ex) { AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex); }
            return 1;
        }
        /// <summary>
        /// Appends the approver with a ";" separator and then advances either the approval level or
        /// the approval count. The two branches exclude each other, so a row tracks progress only
        /// one way.
        /// </summary>
        private void UpdateApproval(ref string listIdEmployees, string idEmployeeMakesRequest, ref int numberOfApprovals, ref int levelOfApproval, string type, string idEmployeeForWichIsRequest, bool approved, string idGeneral)
        {
            if (!string.IsNullOrEmpty(listIdEmployees))
            {
                listIdEmployees = listIdEmployees + ";";
            }
            listIdEmployees = listIdEmployees + idEmployeeMakesRequest;

            if (IsApprovalByLevelsRequired(type, false))
            {
                AdjustLevelOfApproval(type, idGeneral, ref levelOfApproval, approved, idEmployeeMakesRequest, idEmployeeForWichIsRequest);
            }
            else if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals)
            {
                // one approval at the time
                numberOfApprovals++;
            }
        }
        /// <summary>
        /// Level-based approval applies only when the global flag is on and the flag for the given
        /// type is on. For "extraHours" the flag used is ApprovalExtraHoursRequired. Passing true
        /// for numberOfApprovals also treats a required approval count as multi-approval.
        /// </summary>
        private bool IsApprovalByLevelsRequired(string type, bool numberOfApprovals)
        {
            var parameters = _logic.Parameters.ParametersDto;
            bool byLevels = parameters.ApprovalByLevels &&
                ((type == "vacations" && parameters.ApprovalByLevelsVacations) ||
                 (type == "absences" && parameters.ApprovalByLevelsAbsences) ||
                 (type == "moviments" && parameters.ApprovalByLevelsMoviments) ||
                 (type == "extraHours" && parameters.ApprovalExtraHoursRequired));
            return byLevels || (numberOfApprovals && parameters.RequiredNumberOfApprovals);
        }
        /// <summary>
        /// Raises the level to the approver's superior level for the target employee, then, for
        /// unapproved absences, moves it past levels the absence does not require.
        /// </summary>
        private void AdjustLevelOfApproval(string type, string idGeneral, ref int levelOfApproval, bool approved, string idEmployeeMakesRequest = null, string idEmployeeForWichIsRequest = null)
        { 
            // to define the level of approval it needs to identify who is the employee making the approval (idEmployeeMakesRequest) compared with the employee for wich is making the request (idEmployeeForWichIsRequest) because from this relation the system identifies who is approving!
            if(!string.IsNullOrEmpty(idEmployeeMakesRequest) && !string.IsNullOrEmpty(idEmployeeForWichIsRequest)) 
            {
                DataTable superiorLevelsTable = _logic.DbMethods.GetEmployeeSuperior(idEmployeeForWichIsRequest);
                // Only a higher level is taken. The loop stops at the first match that raises the
                // level and keeps scanning when a match is not higher.
                foreach (DataRow rowsuperior in superiorLevelsTable.Rows)
                {
                    if (rowsuperior["idEmployeesSuperior"].ToString() == idEmployeeMakesRequest)
                    {
                        if (levelOfApproval < Convert.ToInt32(rowsuperior["level"]))
                        {
                            levelOfApproval = Convert.ToInt32(rowsuperior["level"]);
                            break;
                        }
                    }
                }
            }

            // validate personilized approval levels
            if (type == "absences" && idGeneral != "-1" && !approved)
            {
                DataTable absenceTable = _logic.DbMethods.GetAbsence(idGeneral);
                if (absenceTable != null && absenceTable.Rows.Count > 0)
                {
                    if (!Convert.ToBoolean(absenceTable.Rows[0]["allSuperiorLevels"]))
                    {
                        string customLevels = absenceTable.Rows[0]["customApprovalLevels"].ToString(); // this will have different approval levels for a certain type of absence! validate if the approve level has one of these numbers!
                        // Steps the level up until level+1 appears in the custom level text, with
                        // 20 as the upper bound. Example: custom "2;4" and level 0: "1" is absent
                        // so the level becomes 1, "2" is present so it stops at 1. The test is a
                        // substring match on the text.
                        while (!customLevels.Contains((levelOfApproval + 1).ToString()) && levelOfApproval < 20)
                        {
                            levelOfApproval++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Keeps one tracking row per idGeneral with semicolon lists of who approved and who
        /// deleted. When no acting employee is given, the logged-in employee is used.
        /// </summary>
        public void CheckTrackingRequests(string idGeneral, string type, string idEmployee, bool approved, bool delete = false, string idEmployeeApproveReject = "")
        {
            try
            {
                idEmployeeApproveReject = string.IsNullOrEmpty(idEmployeeApproveReject) ? _logic.EmployeeDetails.Employee.IdEmployees.ToString() : idEmployeeApproveReject;

                DataTable dt = _logic.DbMethods.getTrackingRequestsByIdGeneral(idGeneral);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string idTrackingRequests = dt.Rows[0]["idTrackingRequests"].ToString();
                    string listEmployeesApproved = dt.Rows[0]["idEmployeesApprovedRejected"].ToString();
                    string listEmployeesDeleted = dt.Rows[0]["idEmployeesDeleted"].ToString();

                    // An existing row changes only for an approval or a deletion. A plain
                    // rejection leaves it as is.
                    if (approved || delete)
                    {
                        UpdateApprovalAndDeletion(type, approved, delete, idEmployeeApproveReject, idTrackingRequests, ref listEmployeesApproved, ref listEmployeesDeleted);
                    }
                }
                else
                {
                    // A new row is created first, and its id is then used to set the approved and
                    // deleted state.
                    var idTrackingRequests = _logic.DbMethods.addTrackingRequests(type, idGeneral, idEmployee, DateTime.Now, idEmployeeApproveReject);
                    HandleNewTrackingRequest(idTrackingRequests, approved, delete, idEmployeeApproveReject);
                }
            }
            catch (Exception ex) { AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex); }
        }
        /// <summary>
        /// In multi-approval mode, each distinct id is appended (checked by substring). Otherwise
        /// only the first approver or deleter is ever recorded, and later ones are ignored because
        /// the list is no longer empty.
        /// </summary>
        private void UpdateApprovalAndDeletion(string type, bool approved, bool delete, string idEmployeeApproveReject, string idTrackingRequests, ref string listEmployeesApproved, ref string listEmployeesDeleted)
        {
            if (IsApprovalByLevelsRequired(type, true))
            {
                if (approved && !listEmployeesApproved.Contains(idEmployeeApproveReject))
                {
                    UpdateListAndDb(ref listEmployeesApproved, idEmployeeApproveReject, idTrackingRequests, approved, true);
                }
                if (delete && !listEmployeesDeleted.Contains(idEmployeeApproveReject))
                {
                    UpdateListAndDb(ref listEmployeesDeleted, idEmployeeApproveReject, idTrackingRequests, delete, false);
                }
            }
            else
            {
                if (approved && string.IsNullOrEmpty(listEmployeesApproved))
                {
                    UpdateListAndDb(ref listEmployeesApproved, idEmployeeApproveReject, idTrackingRequests, approved, true);
                }
                if (delete && string.IsNullOrEmpty(listEmployeesDeleted))
                {
                    UpdateListAndDb(ref listEmployeesDeleted, idEmployeeApproveReject, idTrackingRequests, delete, false);
                }
            }
        }
        /// <summary>
        /// For a new request the single acting id is written as the list. A deletion also marks the
        /// request as not approved.
        /// </summary>
        private void HandleNewTrackingRequest(string idTrackingRequests, bool approved, bool delete, string idEmployeeApproveReject)
        {
            if (approved)
            {
                _logic.DbMethods.updateTrackingRequestsApproved(idTrackingRequests, "true", idEmployeeApproveReject, DateTime.Now);
            }
            if (delete)
            {
                _logic.DbMethods.updateTrackingRequestsApproved(idTrackingRequests, "false", idEmployeeApproveReject, DateTime.Now);
                _logic.DbMethods.updateTrackingRequestsDeleted(idTrackingRequests, "true", idEmployeeApproveReject, DateTime.Now);
            }
        }
        /// <summary>
        /// Appends the id and writes the whole list. status.ToString() sends "True" or "False",
        /// which is the capitalized form from bool.ToString.
        /// </summary>
        private void UpdateListAndDb(ref string list, string idEmployeeApproveReject, string idTrackingRequests, bool status, bool isApproval)
        {
            if (!string.IsNullOrEmpty(list))
            {
                list = list + ";";
            }
            list = list + idEmployeeApproveReject;

            if (isApproval)
            {
                _logic.DbMethods.updateTrackingRequestsApproved(idTrackingRequests, status.ToString(), list, DateTime.Now);
            }
            else
            {
                _logic.DbMethods.updateTrackingRequestsDeleted(idTrackingRequests, status.ToString(), list, DateTime.Now);
            }
        }
        /// <summary>
        /// String adapter that converts both ids with SharedUtils.GetGuid before delegating.
        /// </summary>
        public void MailBox(string idEmployee, string idAlertsType, DateTime occurrenceDate, string strApprovedDeleted)
        {
            MailBox(SharedUtils.GetGuid(idEmployee), SharedUtils.GetGuid(idAlertsType), occurrenceDate, strApprovedDeleted);
        }
        /// <summary>
        /// String adapter that converts the employee, alert type and general ids to Guids and
        /// passes everything else through unchanged.
        /// </summary>
        public void needToSendAlert(string idEmployee, string idAlertsType, DateTime occurrenceDate, string movimentFailure, string alertLimit, string hoursTotal, string daysTotal, string documentType, string idGeneral, string strApprovedDeleted, string urlPath, string listOfDates, string timetrackPortalURL, string absencesVacationsMovements = "", string reasonName = "", int expenseLevel = -1)
        {
            NeedToSendAlert(SharedUtils.GetGuid(idEmployee), SharedUtils.GetGuid(idAlertsType), occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, SharedUtils.GetGuid(idGeneral), strApprovedDeleted, urlPath, listOfDates, timetrackPortalURL, absencesVacationsMovements, reasonName, expenseLevel);
        }
        /// <summary>
        /// Same as the adapter above, for callers that already hold the alert type as a Guid.
        /// </summary>
        public void needToSendAlert(string idEmployee, Guid idAlertsType, DateTime occurrenceDate, string movimentFailure, string alertLimit, string hoursTotal, string daysTotal, string documentType, string idGeneral, string strApprovedDeleted, string urlPath, string listOfDates, string timetrackPortalURL, string absencesVacationsMovements = "", string reasonName = "", int expenseLevel = -1)
        {
            NeedToSendAlert(SharedUtils.GetGuid(idEmployee), idAlertsType, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, SharedUtils.GetGuid(idGeneral), strApprovedDeleted, urlPath, listOfDates, timetrackPortalURL, absencesVacationsMovements, reasonName, expenseLevel);
        }
        /// <summary>
        /// Guid.Parse throws on a non-GUID user, and no handler here catches it, so the caller
        /// receives the exception.
        /// </summary>
        public void addSystemAudit(Guid oid, string descriptionPT, string descriptionEN, string descriptionFR, string descriptionES, string user, string app)
        {
            addSystemAudit(oid, descriptionPT, descriptionEN, descriptionFR, descriptionES, Guid.Parse(user), app);
        }
        /// <summary>
        /// Writes one audit row with the description in four languages, each inserted into the
        /// resource template for the audit type.
        /// </summary>
        public void addSystemAudit(Guid oid, string descriptionPT, string descriptionEN, string descriptionFR, string descriptionES, Guid user, string app)
        {
            try
            {
                // Actions by the user AppIdentifiers.idUsersLP are not audited.
                if (SharedUtils.GetGuid(user, AppIdentifiers.idUsers) == AppIdentifiers.idUsersLP)
                {
                    return;
                }
                // The audit type key is chosen by matching oid against the known identifiers. An
                // oid that matches none leaves the key empty.
                string type = "";
                if (oid == AppIdentifiers.idSystemAuditTypeAction)
                {
                    type = "SystemAuditAction";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeAppStart)
                {
                    type = "SystemAuditAppStart";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeAppClose)
                {
                    type = "SystemAuditAppClose";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeUserLogin)
                {
                    type = "SystemAuditUserLogin";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeUserLogout)
                {
                    type = "SystemAuditUserLogout";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeUserLoginError)
                {
                    type = "SystemAuditUserLoginError";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeCreate)
                {
                    type = "SystemAuditCreate";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeRead)
                {
                    type = "SystemAuditRead";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeUpdate)
                {
                    type = "SystemAuditUpdate";
                }
                else if (oid == AppIdentifiers.idSystemAuditTypeDelete)
                {
                    type = "SystemAuditDelete";
                }
                // Each description is substituted into that language's template with
                // string.Format. A template with malformed braces throws, and the catch below logs
                // the error.
                _logic.DbMethods.insertSystemAudit(user.ToString(), oid.ToString(), DateTime.Now, string.Format(Shared.Rm_GetString(type, "PT"), descriptionPT), string.Format(Shared.Rm_GetString(type, "EN"), descriptionEN), string.Format(Shared.Rm_GetString(type, "FR"), descriptionFR), string.Format(Shared.Rm_GetString(type, "ES"), descriptionES), app);
            }
            catch (Exception ex) { AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") + "Error add system audit: " + ex.Message, ex); }
        }
        /// <summary>
        /// Maps report cell text to a color. The text is lowercased and stripped of spaces, then
        /// matched by prefix in the order below. Example: " F. 8" becomes "f.8" and gets the
        /// configured vacation colors. A null cellText throws, since there is no handler.
        /// </summary>
        public System.Drawing.Color GetColorForCell(string cellText, bool backColor)
        {
            var text = cellText.ToLower();
            text = text.Replace(" ", "");

            if (text.StartsWith("f."))
            {
                if (backColor)
                {
                    // Vacation colors come from parameters as HTML color strings, so
                    // ColorTranslator.FromHtml must be able to parse them.
                    return System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
                }
                else
                {
                    return System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
                }
            }
            else if (text.StartsWith("j-"))
            {
                if (backColor)
                {
                    return System.Drawing.Color.FromArgb(255, 255, 255);
                }
                else
                {
                    return System.Drawing.Color.FromArgb(124, 146, 202);
                }
            }
            else if (text.StartsWith("i-"))
            {
                if (backColor)
                {
                    return System.Drawing.Color.FromArgb(255, 255, 255);
                }
                else
                {
                    return System.Drawing.Color.FromArgb(231, 78, 52);
                }
            }
            else if (text.StartsWith("h-"))
            {
                // These prefixes, and the exact text "e", return the same color for background and
                // text.
                return System.Drawing.Color.FromArgb(234, 132, 62);
            }
            else if (text.StartsWith("f-"))
            {
                return System.Drawing.Color.FromArgb(234, 216, 79);
            }
            else if (text.StartsWith("a-"))
            {
                return System.Drawing.Color.FromArgb(124, 146, 202);
            }
            else if (text == "e")
            {
                return System.Drawing.Color.FromArgb(176, 99, 168);
            }
            else
            {
                if (backColor)
                {
                    return System.Drawing.Color.White;
                }
                else
                {
                    return System.Drawing.Color.Black;
                }
            }
        }
        /// <summary>
        /// Guid.Parse throws on a non-GUID idEmployee, and that exception reaches the caller.
        /// </summary>
        public void RefreshVacationsResume(string idEmployee, int year, string notes = "")
        {
            RefreshVacationsResume(Guid.Parse(idEmployee), year, notes);
        }
        /// <summary>
        /// Returns true when the day's movements cannot be paired into in/out entries, recording an
        /// odd-movements exception against the first movement. An empty list has an even count and
        /// returns false, and a null list is caught and also returns false.
        /// </summary>
        public bool CheckExceptions(string idEmployee, DateTime date, List<MovementDto> todayTimeMovementsList)
        {
            try
            {
                if (todayTimeMovementsList.Count % 2 != 0)
                {
                    AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "ApplicationCore (resumeWorkHours) - unable to calculate work hours because exist exceptions not trated.");
                    _logic.DbMethods.addException(date, idEmployee, todayTimeMovementsList[0].IdMoviments.ToString(), AppIdentifiers.idExceptionTypeOddMoviments.ToString(), 1, "O funcionário tem movimentos ímpares!");
                    return true;
                }
            }
            catch (Exception ex) { AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex); }
            return false;
        }
        /// <summary>
        /// Each item is converted with ToString and Guid.Parse. One unparsable item aborts the
        /// whole recalculation, and the error is only logged.
        /// </summary>
        public void ReportRecalData(ArrayList selectedIdEmployees, DateTime startDate, DateTime endDate)
        {
            try
            {
                List<Guid> employeeNumbers = selectedIdEmployees
                .Cast<object>()
                .Select(x => Guid.Parse(x.ToString()))
                .ToList();

                RecalcData(null, "", startDate, endDate, true, null, employeeNumbers);
            }
            catch (Exception ex) { AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex); }
        }
    }
}
