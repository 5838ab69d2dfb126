/*
 * Works out one day's work-resume figures for an employee inside the partial Core class. It splits
 * effective hours into "until 8h / after 8h" buckets or into diurnal and night extra hours, flags
 * pending approvals, picks display colours, formats extra hours, records night, holiday and
 * weekend extra-hour entries, resolves the extra-hour type list and allocates a cost center.
 * GetApprovalStatus fills the Has*ToApprove flags that DetermineColors reads, so it has to run
 * first for the colours to reflect pending items. GetCostCenterAllocation computes the cost center
 * that HandleEmployeesCostCenterAllocation stores for the day.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.application.Dtos.Helpers;
using track.application.Dtos.Enums.MovementGenerationStatus;
using track.application.Dtos.Aggregates;

namespace time.track.logic
{
    public partial class Core
    {
        #region Public Methods

        /// <summary>
        /// Exactly one branch runs, in priority order: weekly required break, weekly complementary
        /// break, holiday, then extra hours above the minimum. If none applies and effective hours
        /// do not exceed the minimum, nothing is written. Durations are stored as offsets from
        /// SharedUtils.GetMinimunDate() rather than as TimeSpans.
        /// </summary>
        public void CalculateDateTimes(WorkResumeDto workResume, ScheduleDto schedule, DateTime date, EmployeeParameterSettings employeeParameters, DateTime lastMove)
        {
            if (schedule.WeeklyRequiredBreak == true)
            {
                // 480 minutes is the 8-hour split. For example, 9h30 effective gives Until8h = 8h
                // and After8h = 1h30. Exactly 8h goes to the else branch, which sets only Until8h
                // and leaves After8h untouched.
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > 480)
                {
                    workResume.WeeklyRequiredBreakUntil8h = SharedUtils.GetMinimunDate().AddHours(8);
                    workResume.WeeklyRequiredBreakAfter8h = SharedUtils.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(8)));
                }
                else
                {
                    workResume.WeeklyRequiredBreakUntil8h = SharedUtils.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan);
                }
            }
            else if (schedule.WeeklyComplementaryBreak == true)
            {
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > 480)
                {
                    workResume.WeeklyComplementaryBreakUntil8h = SharedUtils.GetMinimunDate().AddHours(8);
                    workResume.WeeklyComplementaryBreakAfter8h = SharedUtils.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(8)));
                }
                else
                {
                    workResume.WeeklyComplementaryBreakUntil8h = SharedUtils.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan);
                }
            }
            else if (workResume.IsHoliday == true)
            {
                if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > 480)
                {
                    workResume.HolidayUntil8h = SharedUtils.GetMinimunDate().AddHours(8);
                    workResume.HolidayAfter8h = SharedUtils.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan.Subtract(TimeSpan.FromHours(8)));
                }
                else
                {
                    workResume.HolidayUntil8h = SharedUtils.GetMinimunDate().Add(workResume.FullEfectiveWorkHoursTimeSpan);
                }
            }
            else if (workResume.FullEfectiveWorkHoursTimeSpan.TotalMinutes > workResume.MinWorkHoursTimeSpan.TotalMinutes)
            {
                // The extra time is whatever exceeds the minimum; for example, 10h worked against
                // a 8h minimum gives 2h extra.
                var effectiveExtraHoursTimeSpan = workResume.FullEfectiveWorkHoursTimeSpan - workResume.MinWorkHoursTimeSpan;
                // Builds the night-shift boundary on this day's calendar date, taking only the
                // time of day from the employee setting.
                DateTime extraHoursNightShift = date.Date.Add(employeeParameters.ExtraHourNightShift.TimeOfDay);
                // A boundary at or before the schedule's start of day is moved to the next day.
                // For example, a 02:00 boundary with an 08:00 start becomes 02:00 of the following
                // day, so it lands after the working period.
                if (extraHoursNightShift <= schedule.StartOfDay)
                {
                    extraHoursNightShift = extraHoursNightShift.AddDays(1);
                }

                // The extra hours are treated as ending at the last movement, so only the part
                // after the boundary counts as night.
                if (lastMove > extraHoursNightShift)
                {
                    var diferrenceOfLastMoveAndNight = lastMove - extraHoursNightShift;
                    // For example, with 2h extra and a 22:00 boundary, a last move at 01:00 gives
                    // a 3h difference, so all 2h are night (23:00–01:00). A last move at 23:00
                    // gives 1h, which falls to the else branch.
                    if (diferrenceOfLastMoveAndNight.TotalMinutes > effectiveExtraHoursTimeSpan.TotalMinutes)
                    {
                        workResume.ExtraNight = SharedUtils.GetMinimunDate().Add(effectiveExtraHoursTimeSpan);
                        workResume.ExtraNightEnd = lastMove;
                        workResume.ExtraNightStart = lastMove.Add(-effectiveExtraHoursTimeSpan);
                    }
                    else
                    {
                        workResume.ExtraNight = SharedUtils.GetMinimunDate().Add(diferrenceOfLastMoveAndNight);
                        workResume.ExtraNightStart = extraHoursNightShift;
                        workResume.ExtraNightEnd = lastMove;

                        // Continuing the 23:00 case: 1h is night (22:00–23:00) and the remaining
                        // 1h is diurnal, ending at the boundary (21:00–22:00).
                        effectiveExtraHoursTimeSpan = effectiveExtraHoursTimeSpan.Subtract(diferrenceOfLastMoveAndNight);

                        workResume.ExtraDiurnalTimeSpan = effectiveExtraHoursTimeSpan;
                        workResume.ExtraEnd = extraHoursNightShift;
                        workResume.ExtraStart = extraHoursNightShift.Add(-effectiveExtraHoursTimeSpan);
                    }

                }
                else
                {
                    // The last move is not after the boundary, so all extra time is diurnal and
                    // ends at the last move.
                    workResume.ExtraDiurnalTimeSpan = effectiveExtraHoursTimeSpan;
                    workResume.ExtraEnd = lastMove;
                    workResume.ExtraStart = workResume.ExtraEnd.Add(-effectiveExtraHoursTimeSpan);
                }
            }
        }

        /// <summary>
        /// Movements, absences and vacations are searched within the resume's StartOfDay–EndOfDay
        /// window, while hour packages use the calendar day from midnight to SharedUtils.GetEndDay.
        /// Each flag is true only for a non-null, non-empty result.
        /// </summary>
        public void GetApprovalStatus(Guid idEmployees, WorkResumeDto workResume, DateTime date)
        {
            var employees = new List<Guid>() { idEmployees };
            var listMovementsToApprove = _logic.Database.GetMovementListDtoNotApproved(employees, workResume.StartOfDay, workResume.EndOfDay);
            var listAbsencesToApprove = _logic.Database.GetAbsencesWithReasonListDto(employees, workResume.StartOfDay, workResume.EndOfDay, approvedFilter: MovementGenerationStatus.ToApprove);
            var listVacationsToApprove = _logic.Database.GetVacationListDto(employees, workResume.StartOfDay, workResume.EndOfDay, MovementGenerationStatus.ToApprove);
            var listHourPackagesToApprove = _logic.Database.GetHourPackageResumeListDtoNotApproved(employees, date.Date, SharedUtils.GetEndDay(date));

            workResume.HasMovementsToApprove = (listMovementsToApprove != null && listMovementsToApprove.Count > 0);
            workResume.HasAbsencesToApprove = (listAbsencesToApprove != null && listAbsencesToApprove.Count > 0);
            workResume.HasVacationsToApprove = (listVacationsToApprove != null && listVacationsToApprove.Count > 0);
            workResume.HasHoursPackageToApprove = (listHourPackagesToApprove != null && listHourPackagesToApprove.Count > 0);
        }

        /// <summary>
        /// The first match wins, in this order: pending movements, absences or vacations; absence
        /// colours; vacation colours; untreated exceptions; pending hour packages; holiday;
        /// weekend. If nothing matches, the existing colours are left as they were. Any exception,
        /// for example from a null movement list or reason, clears both colours to empty strings.
        /// </summary>
        public void DetermineColors(List<AbsenceWithReasonDto> listAbsencesOfDay, WorkResumeDto workResume, DateTime date, List<MovementDto> todayTimeMovementsList)
        {
            try
            {
                if (workResume.HasMovementsToApprove || workResume.HasAbsencesToApprove || workResume.HasVacationsToApprove)
                {
                    workResume.BackColor = _logic.Parameters.ParametersDto.ApprovalsBackColor;
                    workResume.TextColor = _logic.Parameters.ParametersDto.ApprovalsTextColor;
                }
                else
                {
                    // Absence and vacation colours are used only when the ShowAbsencesColor
                    // parameter is on. Otherwise the checks continue to exceptions, hour packages,
                    // holidays and weekends.
                    if (_logic.Parameters.ParametersDto.ShowAbsencesColor && listAbsencesOfDay != null && listAbsencesOfDay.Count > 0)
                    {
                        bool usedDifferentColor = false;
                        if (todayTimeMovementsList.Count > 0)
                        {
                            // The first absence whose reason has DifferentColorsWhenMovements
                            // equal to 1 supplies the colours, and the loop stops there.
                            foreach (var absenceWithReasonDto in listAbsencesOfDay)
                            {
                                usedDifferentColor = absenceWithReasonDto.Reason.DifferentColorsWhenMovements == 1;
                                if (usedDifferentColor)
                                {
                                    workResume.BackColor = absenceWithReasonDto.Reason.BackColorWhenMovements;
                                    workResume.TextColor = absenceWithReasonDto.Reason.TextColorWhenMovements;
                                    break;
                                }
                            }
                        }

                        // This fallback also covers days with no movements, and it always uses the
                        // first absence in the list.
                        if (!usedDifferentColor)
                        {
                            workResume.BackColor = listAbsencesOfDay[0].Reason.BackColor;
                            workResume.TextColor = listAbsencesOfDay[0].Reason.TextColor;
                        }
                    }
                    else if (_logic.Parameters.ParametersDto.ShowAbsencesColor && workResume.IsOnVacancies == true)
                    {
                        // The alternative vacation colours need both movements on the day and the
                        // VacationsDifferentColorsWhenMovements parameter.
                        if (todayTimeMovementsList.Count > 0 && _logic.Parameters.ParametersDto.VacationsDifferentColorsWhenMovements)
                        {
                            workResume.BackColor = _logic.Parameters.ParametersDto.VacationsBackColorWhenMovements;
                            workResume.TextColor = _logic.Parameters.ParametersDto.VacationsTextColorWhenMovements;
                        }
                        else
                        {
                            workResume.BackColor = _logic.Parameters.ParametersDto.VacationsBackColor;
                            workResume.TextColor = _logic.Parameters.ParametersDto.VacationsTextColor;
                        }
                    }
                    else if (workResume.NotTratedExceptions == true)
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.ExceptionsBackColor;
                        workResume.TextColor = _logic.Parameters.ParametersDto.ExceptionsTextColor;
                    }
                    else if (workResume.HasHoursPackageToApprove == true)
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.ApprovalsBackColor;
                        workResume.TextColor = _logic.Parameters.ParametersDto.ApprovalsTextColor;
                    }
                    else if (workResume.IsHoliday == true)
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.HolidaysBackColor;
                        workResume.TextColor = _logic.Parameters.ParametersDto.HolidaysTextColor;
                    }
                    else if (Utils.IsWeekend(date))
                    {
                        workResume.BackColor = _logic.Parameters.ParametersDto.WeekendsBackColor;
                        workResume.TextColor = _logic.Parameters.ParametersDto.WeekendsTextColor;
                    }
                }
            }
            catch
            {
                workResume.BackColor = "";
                workResume.TextColor = "";
            }

        }

        /// <summary>
        /// A manual value takes precedence and skips both the ignore rules and the work-information
        /// reset below.
        /// </summary>
        public void DetermineExtraHoursToDisplay(WorkResumeDto workResume, bool ignoreExtraHours, EmployeeParameterSettings employeeParameters)
        {

            if (workResume.ExtraHoursManual)
            {
                workResume.ExtraHoursToDisplay = Utils.DateTimeToStringOnlyHourAbbreviated(workResume.ExtraHoursManualValue);
            }
            else
            {
                // Extra hours show as "00:00" when the caller asks to ignore them, or on an
                // hour-package day when parameters hide extra hours for hour packages.
                if (ignoreExtraHours || (!_logic.Parameters.ParametersDto.HourPackageShowExtraHours && employeeParameters.PackageHourDay))
                {
                    workResume.ExtraHoursToDisplay = "00:00";
                }
                else
                {
                    // When RoundExtraHours is set, the span is rounded using MinTimeForExtraHours
                    // and the RoundExtraHoursUp direction before formatting; otherwise the raw
                    // span is formatted.
                    workResume.ExtraHoursToDisplay = SharedUtils.TimeSpanToHourFormat(_logic.Parameters.ParametersDto.RoundExtraHours ? SharedUtils.RoundTimeSpan(workResume.ExtraHoursTimeSpan, _logic.Parameters.ParametersDto.MinTimeForExtraHours, _logic.Parameters.ParametersDto.RoundExtraHoursUp) : workResume.ExtraHoursTimeSpan);
                }
                // Compares the displayed text, so rounding that produces "00:00" also moves an
                // extra-hours work-information id back to the default.
                if (workResume.ExtraHoursToDisplay == "00:00" && workResume.IdWorkInformation == AppIdentifiers.idWorkInformationExtraHours)
                {
                    workResume.IdWorkInformation = AppIdentifiers.idWorkInformationDefault;
                }
            }
        }

        /// <summary>
        /// Adds one extra-hour entry per matching configured type, then stores the night time on
        /// the resume. The early return leaves NightWork unchanged and adds no entries.
        /// </summary>
        public void HandleNightWork(DateTime date, EmployeeParameterSettings employeeParameters, ScheduleDto schedule, Guid idEmployees, List<TypeExtraHourDto> typeExtraHoursList, List<MovementDto> todayTimeMovementsList, WorkResumeDto workResume)
        {
            if(employeeParameters.OneMoveADay || todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
            {
                return;
            }
            DateTime[] nightWorkPeriods = CalculateNightWorkPeriods(date, employeeParameters, schedule);
            
            double nightHours;

            // With CountAsNightHours, all worked time counts as night, capped at the expected
            // hours. For example, 8h expected with 9h worked gives 8, and 6h worked gives 6.
            // Otherwise only the overlap of the movements with the computed night periods counts.
            if (schedule.CountAsNightHours)
            {
                nightHours = schedule.TsExpectedWorkHours <= workResume.FullEfectiveWorkHoursTimeSpan ? schedule.TsExpectedWorkHours.TotalHours : workResume.FullEfectiveWorkHoursTimeSpan.TotalHours;
            }
            else
            {
                nightHours = CalculateNightHours(todayTimeMovementsList, nightWorkPeriods).TotalHours;
            }

            // ToleranceNightWork is in minutes. For example, 20 minutes of night work with a
            // tolerance of 30 becomes 0, which also suppresses the nocturnal entry below.
            if (_logic.Parameters.ParametersDto.ToleranceNightWork > 0 && nightHours > 0)
            {
                var ts = TimeSpan.FromHours(nightHours);
                if (ts.TotalMinutes < _logic.Parameters.ParametersDto.ToleranceNightWork)
                {
                    nightHours = 0;
                }
            }

            // Each matching list item adds its own entry, so a type that appears twice is recorded
            // twice. Holiday, Sunday and Saturday entries use the full effective hours, not the
            // night hours.
            foreach (var typeExtraHour in typeExtraHoursList)
            {
                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal && nightHours > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, Convert.ToDecimal(nightHours), typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                }

                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnHolidays && workResume.IsHoliday)
                {
                    AddExtraHoursDto(idEmployees, date, date, Convert.ToDecimal(workResume.FullEfectiveWorkHoursTimeSpan.TotalHours), typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                }

                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSundays && date.DayOfWeek == DayOfWeek.Sunday)
                {
                    AddExtraHoursDto(idEmployees, date, date, Convert.ToDecimal(workResume.FullEfectiveWorkHoursTimeSpan.TotalHours), typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                }

                if (typeExtraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays && date.DayOfWeek == DayOfWeek.Saturday)
                {
                    AddExtraHoursDto(idEmployees, date, date, Convert.ToDecimal(workResume.FullEfectiveWorkHoursTimeSpan.TotalHours), typeExtraHour.IdTypeExtraHours, typeExtraHour.IdTypeExtraHoursByCountry);
                }
            }

            // Stored as an offset from the minimum date, after any tolerance zeroing.
            workResume.NightWork = SharedUtils.GetMinimunDate().AddHours(nightHours);
        }

        /// <summary>
        /// The returned flag is true only when country-specific types were found. Per-employee
        /// types and the all-types fallback both return false.
        /// </summary>
        public (bool, DataTable) GetExtraHoursType(Guid idEmployees, EmployeeParameterSettings employeeParameters, string idCountry)
        {
            bool isConfigured = false;
            DataTable typeExtraHoursList;

            if (employeeParameters.DifferentTypeExtraHours)
            {
                typeExtraHoursList = _logic.DbMethods.GetEmployeesTypeExtraHours(idEmployees.ToString());
            }
            else
            {
                // The country id is compared as text against AppIdentifiers.idCountry.ToString(),
                // so the caller's string must use that same format to match.
                if (idCountry == AppIdentifiers.idCountry.ToString())
                {
                    typeExtraHoursList = _logic.DbMethods.GetAllTypeExtraHours();
                }
                else
                {
                    // A country with no rows of its own falls back to the full type list.
                    typeExtraHoursList = _logic.DbMethods.GetTypeExtraHoursByCountry(idCountry);
                    if (typeExtraHoursList == null || typeExtraHoursList.Rows.Count == 0)
                    {
                        typeExtraHoursList = _logic.DbMethods.GetAllTypeExtraHours();
                    }
                    else
                    {
                        isConfigured = true;
                    }
                }
            }

            return (isConfigured, typeExtraHoursList);
        }

        /// <summary>
        /// A null schedule is built here and passed back through ref, so the caller can reuse it on
        /// later calls.
        /// </summary>
        public bool EmployeeHasScheduleAndIsNotHolidaysVacationOrAbsence(DateTime date, string idEmployees, ref Schedules schedule)
        {
            if (schedule == null)
            {
                schedule = new Schedules(_logic, idEmployees, date, true, false, false, false);
            }

            if (schedule == null || schedule.SchedulesDto.EmployeeHasSchedule == false)
            {
                return false;
            }
            // All three lookups run before combining. The result is true only when the day is
            // neither a holiday nor a vacation day nor an absence. The absence check uses the
            // schedule's day window and its Isento value.
            bool isHoliday = VerifyHolidays(date, idEmployees);
            bool isOnVacancies = IsEmployeeOnVacations(idEmployees, date, out int _);
            bool employeeIsEmployeeOnAbsenceForDate = IsEmployeeOnAbsenceForDate(idEmployees, date, out DataTable _, schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay, schedule.SchedulesDto.Isento);


            return !isHoliday && !isOnVacancies && !employeeIsEmployeeOnAbsenceForDate;
        }

        /// <summary>
        /// Stores the day's cost center, writing a new allocation only if none exists for the
        /// calendar day.
        /// </summary>
        public void HandleEmployeesCostCenterAllocation(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, List<MovementDto> todayTimeMovementsList, string idEmployee)
        {

            DataTable costCenterList = _logic.DbMethods.GetEmployeesCostCenterAllocation(idEmployee, date.Date, SharedUtils.GetEndDay(date));

            if (costCenterList == null || costCenterList.Rows.Count == 0)
            {
                _logic.DbMethods.AddEmployeesCostCenterAllocation(idEmployee, GetCostCenterAllocation(employeesWorkResumeInformation, todayTimeMovementsList), date.Date, SharedUtils.GetEndDay(date), 0, false, true);
                return;
            }

            // Only the first allocation row for the day is considered. A row marked as a manual
            // change is left as it is, so recalculation does not overwrite manual edits.
            DataRow ccRow = costCenterList.Rows[0];
            // The false passed to SharedUtils.GetBool is the value used when manualChange cannot
            // be read.
            bool manualChange = SharedUtils.GetBool(ccRow["manualChange"], false);
            if (manualChange == false)
            {
                _logic.DbMethods.UpdateEmployeesCostCenterAllocation(ccRow["id"].ToString(), idEmployee, GetCostCenterAllocation(employeesWorkResumeInformation, todayTimeMovementsList), date.Date, SharedUtils.GetEndDay(date), 0, false, true);
            }
        }

        /// <summary>
        /// Priority is the employee's fixed cost center, then the cost center most used by the
        /// day's devices, then the employee's stored cost center. AppIdentifiers.idCostCenter is
        /// returned when none of these applies.
        /// </summary>
        public string GetCostCenterAllocation(EmployeesWorkResumeInformation employeesWorkResumeInformation, List<MovementDto> todayTimeMovementsList)
        {
            string idCostCenter = AppIdentifiers.idCostCenter.ToString();
            try
            {
                if (employeesWorkResumeInformation.Employee.FixedCostCenter)
                {//fixed cost center
                    idCostCenter = employeesWorkResumeInformation.Employee.IdCostCenter.ToString();
                }
                else if (todayTimeMovementsList.Count > 0) //calculate by devices
                {
                    Dictionary<Guid, int> devicesCounter = new Dictionary<Guid, int>();
                    foreach (var row in todayTimeMovementsList)
                    {
                        // Movements from the AppIdentifiers.idDevices device are skipped, and so
                        // are devices not found in the auxiliary device list.
                        if (row.Device != AppIdentifiers.idDevices)
                        {
                            DeviceDto device = _logic.AuxiliarTables.Devices.FirstOrDefault(x => x.IdDevices == row.Device);
                            if (device != null)
                            {
                                // The device's affectation cost center wins unless it equals the
                                // AppIdentifiers.idCostCenter value; in that case the device's own
                                // cost center is counted.
                                Guid key = device.IdCostCenterAffectation == AppIdentifiers.idCostCenter ? device.IdCostCenter : device.IdCostCenterAffectation;
                                if (!devicesCounter.ContainsKey(key))
                                {
                                    devicesCounter[key] = 0;
                                }
                                devicesCounter[key]++;
                            }
                        }
                    }

                    if (devicesCounter.Count > 0)
                    {
                        // The cost center with the most movements wins; for example, three
                        // movements mapping to A, A and B give A. Ties go to the tied key the
                        // dictionary yields first, because OrderByDescending keeps input order
                        // among equal counts.
                        idCostCenter = devicesCounter.OrderByDescending(kv => kv.Value).First().Key.ToString();
                    }
                }
                else
                {
                    // This branch runs only when the day has no movements at all. If movements
                    // exist but none map to a known device, the default id is kept.
                    DataTable dtCostCenter = _logic.DbMethods.GetEmployeesCostCenter(employeesWorkResumeInformation.Employee.IdEmployees.ToString());
                    if (dtCostCenter != null && dtCostCenter.Rows.Count > 0)
                    {
                        idCostCenter = dtCostCenter.Rows[0]["idCostCenter"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                _logic.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);

            }

            return idCostCenter;

        }
        #endregion Public Methods
    }
}
