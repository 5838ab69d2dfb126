/*
 * Turns one day of a requested absence into stored absence records for an employee.
 * ProcessSingleDayAbsence finds the day's schedule and rejects locked or unscheduled days. It then
 * clamps the interval to the working day and to any fixed periods, checks the vacation balance and
 * writes the record through AddAbsence or UpdateAbsence. Every successful write then goes through
 * ProcessAbsencesSuccess, which sends alerts for unapproved absences, recalculates contingents,
 * records approvals and tracking requests, and optionally recalculates data. The Add and Update
 * overloads persist the DTO and attach justification files taken from a semicolon-separated path
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources;
using Resources = track.resources.Resources;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Processes a single day absence for an employee
        /// </summary>
        private ResultDto<List<AbsenceDto>> ProcessSingleDayAbsence(AbsenceDto absenceDto,
                    Guid idEmployee,
                    DateTime absenceStart,
                    DateTime absenceEnd,
                    Guid idReason,
                    string comments,
                    bool consecutiveDays,
                    string absenceJustificationPath,
                    string portalUrl,
                    ReasonDto reasonDto,
                    EmployeeDto employeeDto,
                    bool approved,
                    bool approvedBySuperior,
                    List<VacationDto> allVacations,
                    Dictionary<DateTime, ScheduleDto> schedulesDictionary,
                    List<WorkResumeAggregateDto> workResumeList,
                    DateTime originalStartDate,
                    DateTime originalEndDate)
        {
            // get the schedule on the day of absence in existing schedules
            ScheduleDto schedule = absenceStart.TimeOfDay == TimeSpan.Zero && absenceEnd.Hour == 23 && absenceEnd.Minute == 59 ? schedulesDictionary.Values.FirstOrDefault(x => absenceStart.Date == x.Date) : schedulesDictionary.Values.FirstOrDefault(x => absenceStart >= x.StartOfDay && absenceStart <= x.EndOfDay);

            // get the day of absence
            DateTime dayOfProccess = schedule != null ? schedule.Date : absenceStart.Date;
            // The schedule above is matched by date alone only when the request covers a whole
            // calendar day (00:00 start, 23:59 end); otherwise it is the schedule whose
            // StartOfDay..EndOfDay window contains absenceStart, which lets a night shift own an
            // absence starting after midnight. With no match, the day falls back to
            // absenceStart.Date. This date string is later passed on as the list of processed
            // dates.
            string stringDatesProccessed = SharedUtils.DateTimeToStringOnlyDate(dayOfProccess);

            // get the work resume of dte proccessed
            WorkResumeAggregateDto workResumeAggregateDto = workResumeList.FirstOrDefault(x => x.WorkResume.Date == dayOfProccess);

            // The locked-day check runs before every other validation, so a locked day fails with
            // ValidatedDayItIsNotPossibleToMakeChanges even when the employee has no schedule. The
            // work resume is matched by exact equality with dayOfProccess.
            if (workResumeAggregateDto != null && workResumeAggregateDto.WorkResume != null && CheckIfDayIsLocked(workResumeAggregateDto.WorkResume, idEmployee, dayOfProccess))
            {
                return new ResultDto<List<AbsenceDto>> { Success = false, ErrorType = ErrorType.ValidatedDayItIsNotPossibleToMakeChanges, ErrorMessage = $"{Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges} {employeeDto.Number} - {employeeDto.Name}" };
            }

            // Without a schedule, the holiday check gets absenceStart with its time of day rather
            // than a bare date.
            bool isHoliday = VerifyHolidays(schedule != null ? schedule.Date : absenceStart, idEmployee);

            // A non-consecutive request is refused when there is no schedule, when the employee
            // has no schedule that day, or when the day is a holiday and the reason does not allow
            // absences on scheduled holidays. Consecutive requests are never refused here; they
            // continue to one of the two branches below.
            if (!consecutiveDays && (schedule == null || (!schedule.EmployeeHasSchedule || ((schedule.EmployeeHasSchedule && isHoliday) && !reasonDto.AddAbsencesOnHolidaysIfHaveSchedule))))
            {
                return new ResultDto<List<AbsenceDto>> { Success = false, ErrorType = ErrorType.EmployeeNotHaveSchedule, ErrorMessage = $"{Resources.Localization.Resx.TheEmployeeHasNoDefinedWorkSchedule} {employeeDto.Number} - {employeeDto.Name}" };
            }

            // Every non-consecutive request that passed the check above lands here, as does any
            // consecutive day whose schedule has working hours. Both get a timed absence.
            if (schedule != null && schedule.EmployeeHasSchedule)
            {
                // delete vacation day from the employee
                this.CheckIfReasonDeleteVacationDay(reasonDto.DeleteVacationDay, dayOfProccess, idEmployee, allVacations);

                DateTime minWorkHours = schedule.MinWorkHours;
                if (schedule.WeekSchedule && minWorkHours.Hour == 0 && minWorkHours.Minute == 0 && minWorkHours.Second == 0 && dayOfProccess.DayOfWeek != DayOfWeek.Saturday && dayOfProccess.DayOfWeek != DayOfWeek.Sunday && !isHoliday)
                {
                    double horasB = TimeSpan.FromMinutes(schedule.MinutesMinWeekWorkHours).TotalHours / 5.0;
                    minWorkHours = minWorkHours.AddHours(horasB);
                }

                // Sums the durations of breaks whose ProccessTimeAndMovs is false; e.g. breaks of
                // 30 and 15 minutes give 45 minutes, which CalculateAbsenceTime receives.
                TimeSpan breakTotalsTime = new TimeSpan(schedule.BreaksList.Where(x => !x.ProccessTimeAndMovs).Sum(x => x.TsDuration.Ticks));

                // must be between the clocks of the work day
                if (absenceStart < schedule.EntryHourDate)
                {
                    // Four independent checks clamp both ends into EntryHourDate..ExitHourDate.
                    // For a 09:00–18:00 day, a request of 07:00–20:00 becomes 09:00–18:00, and a
                    // request lying wholly after 18:00 collapses to zero length at 18:00.
                    absenceStart = schedule.EntryHourDate;
                }

                if (absenceStart > schedule.ExitHourDate)
                {
                    absenceStart = schedule.ExitHourDate;
                }

                if (absenceEnd < schedule.EntryHourDate)
                {
                    absenceEnd = schedule.EntryHourDate;
                }

                if (absenceEnd > schedule.ExitHourDate)
                {
                    absenceEnd = schedule.ExitHourDate;
                }

                // With AdjustFixedPeriod set, the interval is further limited to the schedule's
                // fixed periods, depending on which of Fixed1 and Fixed2 are set.
                if (reasonDto.AdjustFixedPeriod == 1)
                {
                    if (schedule.Fixed1 && schedule.Fixed2)
                    {
                        // With both periods and SeparateFixedPeriod set, one record is written per
                        // period, each holding the overlap of the clamped request with that
                        // period. A period with no overlap yields no record, and the result is
                        // still Success with a possibly empty list.
                        if (reasonDto.SeparateFixedPeriod == 1)
                        {
                            // Separar em duas ausências independentes: uma para o primeiro período e outra para o segundo
                            List<AbsenceDto> absences = new List<AbsenceDto>();

                            // An existing absence (not IsNew) is moved onto the first period by
                            // passing its id, so it is updated instead of a new record being
                            // added.
                            AbsenceDto firstAbsence = this.ProcessFixedPeriodAbsence(idEmployee, idReason, dayOfProccess, absenceStart, absenceEnd,
                                schedule.FixedStart1Date, schedule.FixedStop1Date, comments, approved, approvedBySuperior, absenceJustificationPath,
                                originalStartDate, originalEndDate, stringDatesProccessed, portalUrl, reasonDto.Name,
                                absenceDto.IsNew ? (Guid?)null : absenceDto.IdAbsences);

                            if (firstAbsence != null)
                            {
                                absences.Add(firstAbsence);
                            }

                            // The existing id goes to the second period only when the first period
                            // produced nothing. Otherwise the second period is always added as a
                            // new record.
                            AbsenceDto secondAbsence = this.ProcessFixedPeriodAbsence(idEmployee, idReason, dayOfProccess, absenceStart, absenceEnd,
                            schedule.FixedStart2Date, schedule.FixedStop2Date, comments, approved, approvedBySuperior, absenceJustificationPath,
                            originalStartDate, originalEndDate, stringDatesProccessed, portalUrl, reasonDto.Name,
                            absenceDto.IsNew || firstAbsence != null ? (Guid?)null : absenceDto.IdAbsences);

                            if (secondAbsence != null)
                            {
                                absences.Add(secondAbsence);
                            }

                            // This early return skips the vacation-balance check and the midday
                            // re-centring below. ProcessFixedPeriodAbsence has already run the
                            // success processing for each record.
                            return new ResultDto<List<AbsenceDto>> { Success = true, Data = absences };
                        }
                        else
                        {
                            // In combined mode the interval is clamped to FixedStart1..FixedStop2,
                            // and an end falling in the gap between the periods is pushed to the
                            // gap's edge. With periods 09–13 and 14–18, a request of 13:30–17:00
                            // becomes 14:00–17:00, and 10:00–13:30 becomes 10:00–13:00.
                            if (absenceStart < schedule.FixedStart1Date)
                            {
                                absenceStart = schedule.FixedStart1Date;
                            }

                            if (absenceEnd > schedule.FixedStop2Date)
                            {
                                absenceEnd = schedule.FixedStop2Date;
                            }

                            if (absenceStart > schedule.FixedStop1Date && absenceStart < schedule.FixedStart2Date)
                            {
                                absenceStart = schedule.FixedStart2Date;
                            }

                            if (absenceEnd < schedule.FixedStart2Date && absenceEnd > schedule.FixedStop1Date)
                            {
                                absenceEnd = schedule.FixedStop1Date;
                            }
                        }
                    }
                    else if (schedule.Fixed1)
                    {
                        // Only the first fixed period exists, so both ends are clamped into it.
                        if (absenceStart < schedule.FixedStart1Date)
                        {
                            absenceStart = schedule.FixedStart1Date;
                        }

                        if (absenceEnd > schedule.FixedStop1Date)
                        {
                            absenceEnd = schedule.FixedStop1Date;
                        }
                    }
                    else if (schedule.Fixed2)
                    {
                        // Only the second fixed period exists, so both ends are clamped into it.
                        if (absenceStart < schedule.FixedStart2Date)
                        {
                            absenceStart = schedule.FixedStart2Date;
                        }

                        if (absenceEnd > schedule.FixedStop2Date)
                        {
                            absenceEnd = schedule.FixedStop2Date;
                        }
                    }
                }

                // The duration comes from CalculateAbsenceTime, which receives the clamped
                // interval and the break total; only its Hours and Minutes components are stored
                // below.
                TimeSpan absenceTime = this.CalculateAbsenceTime(schedule, dayOfProccess, absenceStart, absenceEnd, breakTotalsTime);

                // verify discountFromVacations setting
                if (reasonDto.DiscountFromVacations == 1)
                {
                    // The balance is read for the year of the processed day. If no resume exists,
                    // no balance check takes place.
                    VacationResumeDto vacationResume = GetVacationResumeDto(idEmployee, dayOfProccess.Year);
                    if (vacationResume != null)
                    {
                        // The older balance counts only when approved; e.g. Total 22, Older 3
                        // approved and Used 20 give 5 available.
                        float more_older = vacationResume.OlderApproved ? vacationResume.Older : 0f;
                        float available_vacations = vacationResume.Total + more_older - vacationResume.Used;

                        // An absence counts as a full day when it spans a day or more, or lasts
                        // more than half the expected work hours, and then at least 1 day must be
                        // available. With 8 expected hours, a 5 h absence needs at least 1, while
                        // a 3 h absence passes with any positive balance, such as 0.5.
                        if (absenceTime.Days > 0 || absenceTime.TotalHours > schedule.TsExpectedWorkHours.TotalHours / 2)
                        {
                            if (available_vacations < 1)
                            {
                                return new ResultDto<List<AbsenceDto>> { Success = false, ErrorType = ErrorType.EmployeeNotEnoughResidualVacations, ErrorMessage = $"{Resources.Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable} {employeeDto.Number} - {employeeDto.Name}" };
                            }
                        }
                        else
                        {
                            if (available_vacations <= 0)
                            {
                                return new ResultDto<List<AbsenceDto>> { Success = false, ErrorType = ErrorType.EmployeeNotEnoughResidualVacations, ErrorMessage = $"{Resources.Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable} {employeeDto.Number} - {employeeDto.Name}" };
                            }
                        }
                    }
                }

                // if employee is exempt, the absence will be set to middle of the day
                if (schedule.Isento || schedule.WeekSchedule)
                {
                    // For Isento or week schedules the duration is kept but centred on the
                    // midpoint of StartOfDay..EndOfDay plus one minute. With 00:00–23:59 the
                    // midpoint is 12:00, so a 4 h absence becomes 10:00–14:00.
                    var middleDayFraction = schedule.StartOfDay.AddTicks(schedule.EndOfDay.AddMinutes(1).Subtract(schedule.StartOfDay).Ticks / 2);
                    var auxAbsenceTime = new TimeSpan(absenceTime.Ticks / 2);
                    absenceStart = middleDayFraction - auxAbsenceTime;
                    absenceEnd = middleDayFraction + auxAbsenceTime;
                }

                // The caller's DTO is filled in place, so the list returned below holds that same
                // object.
                absenceDto.IdEmployees = idEmployee;
                absenceDto.DateOfProccess = dayOfProccess;
                absenceDto.StartDate = absenceStart;
                absenceDto.EndDate = absenceEnd;
                absenceDto.Reason = idReason;
                absenceDto.Comments = comments;
                absenceDto.Approved = approved;
                // Hours and Minutes take the TimeSpan components, not totals, so any whole days in
                // absenceTime are not carried into these fields.
                absenceDto.Hours = absenceTime.Hours;
                absenceDto.Minutes = absenceTime.Minutes;
                absenceDto.ApprovedBySuperior = approvedBySuperior;
                absenceDto.SetBySoftware = false;

                bool res;
                // IsNew selects insert or update. Either returns null on failure, which falls
                // through to the generic Error result at the end.
                if (absenceDto.IsNew)
                {
                    res = this.AddAbsence(absenceDto, absenceJustificationPath) != null;
                }
                else
                {
                    res = this.UpdateAbsence(absenceDto, absenceJustificationPath) != null;
                }
                if (res)
                {

                    // The success processing receives the original requested start and end rather
                    // than the clamped values, so alerts and recalculation cover the whole
                    // request.
                    ProcessAbsencesSuccess(idEmployee, absenceDto.IdAbsences, idReason, approved, dayOfProccess, originalStartDate, originalEndDate, stringDatesProccessed, portalUrl, reasonDto.Name);

                    return new ResultDto<List<AbsenceDto>> { Success = true, Data = new List<AbsenceDto> { absenceDto } };
                }
            }
            else if (consecutiveDays)
            {
                // delete possible vacation day from the employee
                CheckIfReasonDeleteVacationDay(reasonDto.DeleteVacationDay, dayOfProccess, idEmployee, allVacations);

                DateTime finalAbsenceInstant;
                // This consecutive-day branch is reached only when there is no schedule or the
                // employee has no working schedule that day. The record becomes a zero-length
                // instant at the midpoint of StartOfDay..EndOfDay, e.g. 14:00 for a 06:00–22:00
                // day.
                if (schedule != null)
                {
                    finalAbsenceInstant = schedule.StartOfDay + TimeSpan.FromTicks((schedule.EndOfDay - schedule.StartOfDay).Ticks / 2);
                }
                else
                {
                    // Without a schedule, noon of the processed day is used as the instant.
                    finalAbsenceInstant = new DateTime(dayOfProccess.Year, dayOfProccess.Month, dayOfProccess.Day, 12, 0, 0);
                }

                // if it is a consecutive day set an entire day absence
                absenceDto.IdEmployees = idEmployee;
                absenceDto.DateOfProccess = dayOfProccess;
                absenceDto.StartDate = finalAbsenceInstant;
                absenceDto.EndDate = finalAbsenceInstant;
                absenceDto.Reason = idReason;
                absenceDto.Comments = comments;
                absenceDto.Approved = approved;
                // Zero hours and minutes together with NumberDays of 1 record a whole day instead
                // of a time span.
                absenceDto.Hours = 0;
                absenceDto.Minutes = 0;
                absenceDto.ApprovedBySuperior = approvedBySuperior;
                absenceDto.SetBySoftware = false;
                absenceDto.NumberDays = 1;

                bool res;
                if (absenceDto.IsNew)
                {
                    res = this.AddAbsence(absenceDto, absenceJustificationPath) != null;
                }
                else
                {
                    res = this.UpdateAbsence(absenceDto, absenceJustificationPath) != null;
                }
                if (res)
                {
                    ProcessAbsencesSuccess(idEmployee, absenceDto.IdAbsences, idReason, approved, dayOfProccess, originalStartDate, originalEndDate, stringDatesProccessed, portalUrl, reasonDto.Name);

                    return new ResultDto<List<AbsenceDto>> { Success = true, Data = new List<AbsenceDto> { absenceDto } };
                }
            }

            // Reached only when AddAbsence or UpdateAbsence returned null in one of the two
            // branches above.
            return new ResultDto<List<AbsenceDto>> { Success = false, ErrorType = ErrorType.Error, ErrorMessage = Resources.Localization.Resx.Error };
        }

        // Método auxiliar para validar os critérios dos motivos de ausência
        private DurationValidationResult ValidateAbsenceDuration(ReasonDto reasonDto, DateTime startDate, DateTime endDate, EmployeeDto employeeDto)
        {
            // The duration is simply end minus start. Monday 00:00 to Tuesday 23:59 is about 1.999
            // days, so it fails a MinDuration of 2.
            TimeSpan absenceDuration = endDate - startDate;

            // The checks run in a fixed order: minimum days, maximum days, minimum minutes,
            // maximum minutes. The first failure is returned, and a limit of 0 or less disables
            // that check.
            if (reasonDto.MinDuration > 0 && absenceDuration.TotalDays < reasonDto.MinDuration)
            {
                return new DurationValidationResult
                {
                    ErrorType = ErrorType.NotHaveTheMinimumDurationToUseThisAbsenceReason,
                    ErrorMessage = $"{Resources.Localization.Resx.NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            if (reasonDto.MaxDuration > 0 && absenceDuration.TotalDays > reasonDto.MaxDuration)
            {
                return new DurationValidationResult
                {
                    ErrorType = ErrorType.TheDurationIsMoreThanNecessaryToUseThisAbsenceReason,
                    ErrorMessage = $"{Resources.Localization.Resx.HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            if (reasonDto.MinDurationMinutes > 0 && absenceDuration.TotalMinutes < reasonDto.MinDurationMinutes)
            {
                return new DurationValidationResult
                {
                    ErrorType = ErrorType.NotHaveTheMinimumDurationToUseThisAbsenceReasonMinutes,
                    ErrorMessage = $"{Resources.Localization.Resx.DoNotHaveTheMinimumTimeSelectedSoYouCanUseThisAbsenceRatio} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            if (reasonDto.MaxDurationMinutes > 0 && absenceDuration.TotalMinutes > reasonDto.MaxDurationMinutes)
            {
                return new DurationValidationResult
                {
                    ErrorType = ErrorType.TheDurationIsMoreThanNecessaryToUseThisAbsenceReasonMinutes,
                    ErrorMessage = $"{Resources.Localization.Resx.SelectedLongerThanAllowedToBeAbleToUseThisAbsenceRatio} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Null means every enabled limit was met.
            return null;
        }

        // Método auxiliar para processar um período específico (primeiro ou segundo)
        // With idAbsenceToUpdate the existing absence is moved onto the period instead of a new one added.
        private AbsenceDto ProcessFixedPeriodAbsence(Guid idEmployee, Guid idReason, DateTime dayOfProccess,
            DateTime absenceStart, DateTime absenceEnd, DateTime fixedStart, DateTime fixedEnd,
            string comments, bool approved, bool approvedBySuperior, string absenceJustificationPath,
            DateTime originalStartDate, DateTime originalEndDate, string stringDatesProccessed,
            string portalUrl, string reasonName, Guid? idAbsenceToUpdate = null)
        {
            // Calcular o intervalo de interseção entre a ausência e o período fixo
            DateTime effectiveStart = fixedStart > absenceStart ? fixedStart : absenceStart;
            // The effective interval is the overlap of the absence with the fixed period; e.g. a
            // request of 08:00–16:00 and a period of 14:00–18:00 give 14:00–16:00 and a 2 h
            // duration.
            DateTime effectiveEnd = fixedEnd < absenceEnd ? fixedEnd : absenceEnd;

            // Verificar se há interseção válida
            if (effectiveStart < effectiveEnd)
            {
                // Only a positive overlap is written. An empty or inverted one returns null
                // without touching the database.
                TimeSpan duration = effectiveEnd - effectiveStart;

                // setBySoftware is always false and justify always empty here. The same
                // justification paths go to each call, so a split absence attaches the files to
                // every record written.
                var newAbsence = idAbsenceToUpdate != null
                    ? this.UpdateAbsence(idAbsenceToUpdate.Value, idEmployee, idReason, dayOfProccess, effectiveStart, effectiveEnd,
                        duration, comments, approved, false, "", approvedBySuperior, absenceJustificationPath)
                    : this.AddAbsence(
                    idEmployee,
                    idReason,
                    dayOfProccess,
                    effectiveStart,
                    effectiveEnd,
                    duration,
                    comments,
                    approved,
                    false,
                    "",
                    approvedBySuperior,
                    absenceJustificationPath
                );

                // Success processing runs only for a stored record. A failed write also returns
                // null, so the caller cannot tell it apart from a period with no overlap.
                if (newAbsence != null)
                {
                    ProcessAbsencesSuccess(idEmployee, newAbsence.IdAbsences, idReason, approved, dayOfProccess,
                        originalStartDate, originalEndDate, stringDatesProccessed, portalUrl, reasonName);
                }

                return newAbsence;
            }

            return null;
        }

        // Método auxiliar para processar o sucesso da criação de uma ausência
        private void ProcessAbsencesSuccess(Guid idEmployee, Guid idAbsence, Guid idReason, bool approved,
            DateTime dayOfProccess, DateTime startDate, DateTime endDate, string listOfDates,
            string portalUrl, string reasonName)
        {
            // Alerts go out only for unapproved absences, and two alert types are sent. Each link
            // carries the employee id and the start date formatted as yyyy-MM-dd.
            if (!approved)
            {
                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, startDate, "", "", "", "", "",
                    idAbsence, "", $"AbsencesVacations/FormConsultAbsences.aspx?idEmployee={idEmployee.ToString()}&date={startDate.ToString("yyyy-MM-dd")}", listOfDates,
                    portalUrl, Resources.Localization.Resx.Absence, reasonName);

                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeMarkAbsences, startDate, "", "", "", "", "",
                    idAbsence, "", $"AbsencesVacations/FormConsultAbsences.aspx?idEmployee={idEmployee.ToString()}&date={startDate.ToString("yyyy-MM-dd")}", listOfDates,
                    portalUrl, Resources.Localization.Resx.Absence, reasonName);
            }

            // Contingent values are recalculated for the processed day and the reason.
            this.RecalcEmployeeContingentValues(idEmployee, dayOfProccess, idReason);

            // The current EmployeeDetails employee id is passed alongside the absence owner's id
            // when the approval is recorded.
            this.AddOrUpdateApprovals("absences", idAbsence, _logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved, true, idReason);

            this.CheckTrackingRequests(idAbsence, "absences", idEmployee, approved, false, _logic.EmployeeDetails.Employee.IdEmployees);

            // The data recalculation over the requested range runs only when the
            // AutomaticRecalcData parameter is on.
            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                RecalcData(idEmployee, startDate, endDate);
            }
        }

        // delete vacation day if exist
        public void CheckIfReasonDeleteVacationDay(bool deleteVacationDay, DateTime date, Guid idEmployee, List<VacationDto> vacationList)
        {
            // Nothing happens unless the reason asks for deletion and the list has entries.
            if (deleteVacationDay && vacationList != null && vacationList.Count > 0)
            {
                // The first vacation matches when it starts between date and GetEndDay(date.Date),
                // or when its DateOfProccess equals date exactly.
                VacationDto vacation = vacationList.FirstOrDefault(x => (x.StartDate >= date && x.StartDate <= SharedUtils.GetEndDay(date.Date)) || x.DateOfProccess == date);

                // Only vacations of at least one day are removed. The employee link and the
                // balance change happen only after DeleteVacationDto succeeds.
                if (vacation != null && vacation.NumberDays >= 1 && _logic.Database.DeleteVacationDto(vacation.IdVacations))
                {
                    this._logic.DbMethods.delEmployeeVacations(idEmployee.ToString(), vacation.IdVacations.ToString());

                    var employeeVacations = _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, date.Year);

                    if (employeeVacations != null)
                    {
                        // The balance for the year of date gives back the deleted days; e.g. Used
                        // 10 minus NumberDays 1 leaves 9.
                        employeeVacations.Used -= vacation.NumberDays;
                        _logic.Database.UpdateVacationResumeDto(employeeVacations);
                    }
                }
            }
        }

        #region CRUD Operations to Absences
        public AbsenceDto AddAbsence(Guid idEmployees, Guid idReasons, DateTime date, DateTime startDate, DateTime endDate, TimeSpan ts, string comments = "", bool approved = true, bool setBySoftware = false, string justify = "", bool approvedBySuperior = true, string absenceJustificationPath = "")
        {
            // Hours and Minutes take the components of ts, so a 1 h 30 min span stores 1 and 30.
            AbsenceDto absenceDto = new AbsenceDto()
            {
                IdEmployees = idEmployees,
                DateOfProccess = date,
                StartDate = startDate,
                EndDate = endDate,
                Reason = idReasons,
                Comments = comments,
                Approved = approved,
                Hours = ts.Hours,
                Minutes = ts.Minutes,
                ApprovedBySuperior = approvedBySuperior,
                SetBySoftware = setBySoftware,
                Justify = justify
            };

            return AddAbsence(absenceDto, absenceJustificationPath);
        }

        public AbsenceDto AddAbsence(AbsenceDto absenceDto, string absenceJustificationPath = "")
        {
            // The database insert comes first. The employee link and the justification files
            // follow only if it succeeds, and they use absenceDto.IdAbsences.
            if (_logic.Database.AddAbsenceDto(absenceDto))
            {
                this._logic.DbMethods.AddEmployeesAbsences(absenceDto.IdEmployees.ToString(), absenceDto.IdAbsences.ToString());

                // An empty path string means no justification files are attached.
                if (absenceJustificationPath != "")
                {
                    try
                    {
                        // Paths are split on ';', and paths that do not exist are skipped without
                        // error.
                        var files = absenceJustificationPath.Split(';');
                        foreach (string fx in files)
                        {
                            if (System.IO.File.Exists(fx))
                            {
                                // Each file is read wholly into memory and stored as one
                                // justification row named after the file.
                                System.IO.FileStream fs = new System.IO.FileStream(fx, System.IO.FileMode.Open);
                                System.Byte[] FileBytes = new System.Byte[fs.Length];
                                fs.Read(FileBytes, 0, System.Convert.ToInt32(fs.Length));
                                fs.Close();

                                AbsencesJustificationDto absencesJustificationDto = new AbsencesJustificationDto()
                                {
                                    IdAbsences = absenceDto.IdAbsences,
                                    IdEmployees = absenceDto.IdEmployees,
                                    JustificationName = System.IO.Path.GetFileName(fx),
                                    JustificationBytes = FileBytes
                                };

                                _logic.Database.AddAbsencesJustificationDto(absencesJustificationDto);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception stops attaching the remaining files but is only logged,
                        // prefixed with ClientId when it is non-empty. The absence itself is still
                        // returned because the insert already succeeded.
                        var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        string errMsg = (_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Error on " + methodName + ": " + ex.Message + " | StackTrace: " + ex.StackTrace;
                        AppLog.Log.Error(errMsg, ex);
                    }
                }

                return absenceDto;
            }
            else
                return null;
        }

        public AbsenceDto UpdateAbsence(Guid idAbsences, Guid idEmployees, Guid idReasons, DateTime date, DateTime startDate, DateTime endDate, TimeSpan ts, string comments = "", bool approved = true, bool setBySoftware = false, string justify = "", bool approvedBySuperior = true, string absenceJustificationPath = "")
        {
            // The stored record is loaded first; null is returned when it does not exist.
            // Otherwise every field is overwritten from the arguments.
            AbsenceDto absenceDto = _logic.Database.GetAbsenceDto(idAbsences);

            if (absenceDto != null)
            {
                absenceDto.IdEmployees = idEmployees;
                absenceDto.DateOfProccess = date;
                absenceDto.StartDate = startDate;
                absenceDto.EndDate = endDate;
                absenceDto.Reason = idReasons;
                absenceDto.Comments = comments;
                absenceDto.Approved = approved;
                absenceDto.Hours = ts.Hours;
                absenceDto.Minutes = ts.Minutes;
                absenceDto.ApprovedBySuperior = approvedBySuperior;
                absenceDto.SetBySoftware = setBySoftware;
                absenceDto.Justify = justify;
                return UpdateAbsence(absenceDto, absenceJustificationPath);
            }
            else
                return null;
        }

        public AbsenceDto UpdateAbsence(AbsenceDto absenceDto, string absenceJustificationPath = "")
        {
            // A null DTO or a failed update returns null. Unlike AddAbsence, no employee link is
            // written here.
            if (absenceDto != null && _logic.Database.UpdateAbsenceDto(absenceDto))
            {
                // Justification files are added as new rows; this method removes none of the
                // existing ones.
                if (absenceJustificationPath != "")
                {
                    try
                    {
                        var files = absenceJustificationPath.Split(';');
                        foreach (string fx in files)
                        {
                            if (System.IO.File.Exists(fx))
                            {
                                System.IO.FileStream fs = new System.IO.FileStream(fx, System.IO.FileMode.Open);
                                System.Byte[] FileBytes = new System.Byte[fs.Length];
                                fs.Read(FileBytes, 0, System.Convert.ToInt32(fs.Length));
                                fs.Close();

                                AbsencesJustificationDto absencesJustificationDto = new AbsencesJustificationDto()
                                {
                                    IdAbsences = absenceDto.IdAbsences,
                                    IdEmployees = absenceDto.IdEmployees,
                                    JustificationName = System.IO.Path.GetFileName(fx),
                                    JustificationBytes = FileBytes
                                };

                                _logic.Database.AddAbsencesJustificationDto(absencesJustificationDto);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception while attaching files is only logged, and the updated
                        // absence is still returned.
                        var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        string errMsg = (_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Error on " + methodName + ": " + ex.Message + " | StackTrace: " + ex.StackTrace;
                        AppLog.Log.Error(errMsg, ex);
                    }
                }

                return absenceDto;
            }
            else
                return null;
        }

        #endregion
    }
}
