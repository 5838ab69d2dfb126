/*
 * Validates and saves an employee's vacation requests, and also serves small lookups for tasks,
 * approvals, extra-hour codes and hour packages. CheckVacationsToAddOrEdit runs the request-wide
 * checks in a fixed order: employee, vacation type, overlapping vacations and absences, department
 * limit, day count and balance. It returns at the first failing check. It then either saves one
 * record through ProcessSingleDayVacation or splits a multi-day range into one new record per
 * calendar day. ProcessSingleDayVacation applies per-day restrictions, derives the real start and
 * end times from the day's schedule, inserts or updates the record, and hands off to
 * ProcessVacationsSuccess. The schedule dictionary, the restriction list and the approval flags
 * are computed once and shared by every day, so each saved day gets the same approval state.
 */
using DataLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Every failure comes back as a ResultDto with Success false, an ErrorType and a message,
        /// most of them ending with the employee's number and name. On success, Data holds the
        /// saved records: one for a single day, or one per saved day for a range.
        /// </summary>
        public ResultDto<List<VacationDto>> CheckVacationsToAddOrEdit(VacationDto vacationDto, Guid idEmployee, DateTime startDate, DateTime endDate,
            Guid idTypeVac, string observations, string portalUrl)
        {
            // The employee is looked up in the cached auxiliary employee list, not in the
            // database, so an employee missing from that cache is reported as not found.
            var employeeDto = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);

            if (employeeDto == null)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.EmployeeNotFound,
                    ErrorMessage = Resx.EmployeeNotFound
                };
            }

            // Only the full-day, morning and afternoon vacation types are accepted. Any other type
            // gets the generic error, which also keeps the later half-day branches from seeing an
            // unknown type.
            if (idTypeVac != AppIdentifiers.idVacationsDay && idTypeVac != AppIdentifiers.idVacationsMorning && idTypeVac != AppIdentifiers.idVacationsAfternoon)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.Error,
                    ErrorMessage = Resx.Error
                };
            }

            // Both conditions must hold, so a span from 09:00 on one day to 08:00 on the next,
            // which is 23 hours, is still handled on the single-day path. A span from 00:00 on one
            // day to 23:59 on the next is multi-day.
            var isMultipleDays = startDate.Date < endDate.Date && (endDate - startDate).TotalHours > 24;

            // For a new or missing DTO, a fresh DTO is built and the caller's object is ignored.
            // Only an existing record reaches the multi-day check below, so edits are limited to a
            // single day.
            if (vacationDto == null || vacationDto.IsNew)
            {
                vacationDto = new VacationDto
                {
                    IdEmployees = idEmployee,
                    DateOfProccess = startDate.Date,
                    StartDate = startDate,
                    EndDate = endDate,
                    TypeVacation = idTypeVac,
                    Observations = observations,
                    IsNew = true
                };
            }
            else if (isMultipleDays)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.EditVacationMoreThanOneDay,
                    ErrorMessage = $"{Resx.YouAreTryingToEditYourVacationToIncludeMoreThanOneDay} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Verificar se já existem férias no período indicado
            var existingVacations = _logic.Database.GetVacationListDto(new List<Guid> { idEmployee }, startDate.Date.AddDays(-1), endDate.AddDays(1), 0);

            // The query is padded by one day on each side, but the clash test below compares
            // against the exact requested times. The padding only widens which records are
            // fetched.
            foreach (var existingVacation in existingVacations)
            {
                if (vacationDto.IdVacations == existingVacation.IdVacations)
                    continue;

                // An existing vacation counts as a clash when its start or its end falls inside
                // the requested range, or when it covers the whole requested range. The record
                // being edited is skipped above, so it never clashes with itself.
                if ((existingVacation.StartDate >= startDate && existingVacation.StartDate <= endDate) ||
                    (existingVacation.EndDate >= startDate && existingVacation.EndDate <= endDate) ||
                    (existingVacation.StartDate <= startDate && existingVacation.EndDate >= endDate))
                {
                    return new ResultDto<List<VacationDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.AlreadyExistsInThisPeriod,
                        ErrorMessage = $"{Resx.ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployeeNumber} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // Verificar se já existem ausências no período indicado
            var absences = _logic.Database.GetAbsencesWithReasonListDto(new List<Guid> { idEmployee }, startDate.Date, endDate, null, 0, 0, false);

            // Any absence in the range blocks the request unless SharedUtils.IsSystemFault reports
            // its reason as a system fault. Those absences are ignored here.
            foreach (var absence in absences)
            {
                if (!SharedUtils.IsSystemFault(absence.Reason.IdReasons, true))
                {
                    return new ResultDto<List<VacationDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.AlreadyExistsInThisPeriod,
                        ErrorMessage = $"{Resx.AlreadyThereIsAnAbsenceInThisPeriodOfTimeForTheEmployeeNumber} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // Verificar o limite de colaboradores de férias no mesmo departamento
            if (_logic.Parameters.ParametersDto.LimitDepartmentVacations > 0)
            {
                // The department list includes the requesting employee, so their own records are
                // counted toward the limit.
                var idDepartmentEmployees = _logic.AuxiliarTables.Employees
                                                  .Where(x => x.IdDepartment == employeeDto.IdDepartment)
                                                  .Select(x => x.IdEmployees)
                                                  .ToList();

                // Unlike the overlap query, this one uses the exact requested start and end
                // without padding.
                var departmentVacations = _logic.Database.GetVacationListDto(idDepartmentEmployees, startDate, endDate, 1);

                // The request is rejected only when the number of department records in the range
                // reaches the limit and at least one of them belongs to another employee. Records
                // of this same employee alone never trigger the rejection.
                if (departmentVacations != null && departmentVacations.Count >= _logic.Parameters.ParametersDto.LimitDepartmentVacations)
                {
                    // For example, with a limit of 2, one record of this employee and one of a
                    // colleague reach the limit, and the colleague's record triggers the
                    // rejection.
                    foreach (var departmentVacation in departmentVacations)
                    {
                        if (departmentVacation.IdEmployees != idEmployee)
                        {
                            return new ResultDto<List<VacationDto>>
                            {
                                Success = false,
                                ErrorType = ErrorType.DepartmentVacationsLimitReached,
                                ErrorMessage = $"{Resx.ThereAreAlreadyScheduledVacationDaysForAnotherEmployeeInTheSameDepartmentEmployeeNumber} {employeeDto.Number} - {employeeDto.Name}"
                            };
                        }
                    }
                }
            }

            // Schedules are loaded once, keyed by date, from one day before the start to the end
            // of the day after the end. The same dictionary is then used by the day count and by
            // every per-day save.
            var schedulesDictionary = GetSchedulesDictionary(idEmployee, startDate.AddDays(-1), SharedUtils.GetEndDay(endDate.AddDays(1)), false,
                null, null, null, null, null, null, null, null, null, null, null, false, null, null);

            var numbDaysVacations = CalculateNumbDaysVacations(idEmployee, startDate, endDate, idTypeVac, schedulesDictionary);

            // Zero means no day in the range had a schedule and was not a holiday. This cannot
            // happen when VacationsWithoutSchedule is on, because that mode counts calendar days.
            if (numbDaysVacations <= 0)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.NoDaysSelected,
                    ErrorMessage = $"{Resx.YouHaveToSelectAtLeastOneDay} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Only the start date's year is checked, so a range that crosses into the next year is
            // checked against the first year's balance.
            var vacationResume = GetVacationResumeDto(idEmployee, startDate.Year);

            if (vacationResume == null)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.Error,
                    ErrorMessage = $"{Resx.Error} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Older days count only when approved. For example, Total 22, Older 3 and Used 10 give
            // 15 available days when approved and 12 when not.
            var olderDays = vacationResume.OlderApproved ? vacationResume.Older : 0f;
            double availableDays = vacationResume.Total + olderDays - vacationResume.Used;

            // For example, asking for 15.5 days when 15 are available is rejected, while exactly
            // 15 passes.
            if (numbDaysVacations > availableDays)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.NotEnoughVacationDaysAvailable,
                    ErrorMessage = $"{Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Restriction periods are loaded once for the employee and checked per day inside
            // ProcessSingleDayVacation.
            var employeesNotAllowVacations = _logic.Database.GetEmployeeNotAllowVacationListDto(new List<Guid> { idEmployee });

            // A user whose AdminApprovalBool is set gets automatic approval. Otherwise
            // CheckApprovedOrNot decides, using the acting employee, the target employee, the
            // user's AutomaticApproval flag and whether the record is new.
            var approved = true;
            if (!_logic.EmployeeDetails.User.AdminApprovalBool)
            {
                approved = _logic.Core.CheckApprovedOrNot("vacations", vacationDto.IdVacations, _logic.EmployeeDetails.Employee.IdEmployees, idEmployee,
                    _logic.EmployeeDetails.User.AutomaticApproval, vacationDto.IsNew, true, null);
            }

            // When superior approval is required, it is granted only to users with
            // AdminApprovalBool; otherwise it defaults to true.
            var approvedBySuperior = true;
            if (_logic.Parameters.ParametersDto.NeedApprovedBySuperior)
            {
                approvedBySuperior = _logic.EmployeeDetails.User.AdminApprovalBool;
            }

            // The range is widened to whole days, from midnight of the first day to the end of the
            // last day, so the loop visits each calendar day once.
            if (isMultipleDays)
            {
                startDate = startDate.Date;
                endDate = SharedUtils.GetEndDay(endDate);

                var processedVacations = new List<VacationDto>();
                var errorMessages = new List<string>();

                for (var dayOfProccess = startDate; dayOfProccess <= endDate; dayOfProccess = dayOfProccess.AddDays(1))
                {
                    // Each day starts with a new DTO whose start and end are both midnight.
                    // ProcessSingleDayVacation replaces those times with schedule-based ones.
                    var dayVacationDto = new VacationDto
                    {
                        IdEmployees = idEmployee,
                        DateOfProccess = dayOfProccess.Date,
                        StartDate = dayOfProccess,
                        EndDate = dayOfProccess,
                        TypeVacation = idTypeVac,
                        Observations = observations,
                        IsNew = true
                    };

                    // A failing day does not stop the loop, and nothing here undoes days that were
                    // already saved.
                    var dayResult = ProcessSingleDayVacation(dayVacationDto, idEmployee, dayOfProccess, dayOfProccess, idTypeVac, observations, portalUrl,
                        employeeDto, approved, approvedBySuperior, schedulesDictionary, employeesNotAllowVacations, vacationResume);

                    // A failure without a message is dropped silently. A success without Data is a
                    // skipped day, such as a holiday or a day without a schedule, and adds
                    // nothing.
                    if (!dayResult.Success)
                    {
                        if (!string.IsNullOrEmpty(dayResult.ErrorMessage))
                            errorMessages.Add(dayResult.ErrorMessage);
                    }
                    else if (dayResult.Data != null && dayResult.Data.Count > 0)
                    {
                        processedVacations.AddRange(dayResult.Data);
                    }
                }

                // One error message is enough to make the whole result a failure, with all
                // messages joined by newlines, even if other days were saved.
                if (errorMessages.Count > 0)
                {
                    return new ResultDto<List<VacationDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.Error,
                        ErrorMessage = string.Join(Environment.NewLine, errorMessages)
                    };
                }

                // ProcessVacationsSuccess already refreshes the resume for each saved day. This
                // call refreshes the start year once more after the whole range.
                if (processedVacations.Count > 0)
                {
                    _logic.Core.RefreshVacationsResume(idEmployee, startDate.Year);

                    return new ResultDto<List<VacationDto>> { Success = true, Data = processedVacations };
                }
            }
            else
            {
                // The single-day path passes the new or existing DTO with the original times,
                // which ProcessSingleDayVacation replaces when it saves.
                return ProcessSingleDayVacation(vacationDto, idEmployee, startDate, endDate, idTypeVac, observations, portalUrl, employeeDto,
                    approved, approvedBySuperior, schedulesDictionary, employeesNotAllowVacations, vacationResume);
            }

            // Reached only when the multi-day loop saved nothing and collected no error message.
            return new ResultDto<List<VacationDto>>
            {
                Success = false,
                ErrorType = ErrorType.Error,
                ErrorMessage = Resx.Error
            };
        }

        /// <summary>
        /// Handles exactly one calendar day, taken from vacationStart. The record is saved only on
        /// a working, non-holiday day, or on any day when VacationsWithoutSchedule is on. Otherwise
        /// it returns Success with no Data.
        /// </summary>
        private ResultDto<List<VacationDto>> ProcessSingleDayVacation(VacationDto vacationDto, Guid idEmployee, DateTime vacationStart,
            DateTime vacationEnd, Guid idTypeVac, string observations, string portalUrl, EmployeeDto employeeDto,
            bool approved, bool approvedBySuperior, Dictionary<DateTime, ScheduleDto> schedulesDictionary,
            List<EmployeeNotAllowVacationDto> employeesNotAllowVacations, VacationResumeDto vacationResume)
        {
            DateTime dayOfProccess = vacationStart.Date;

            // Null when the dictionary has no entry for the day. The null-conditional checks below
            // then treat the day as having no schedule.
            var currentDaySchedule = schedulesDictionary.ContainsKey(dayOfProccess) ? schedulesDictionary[dayOfProccess] : null;

            // Importante para o caso de haver importação para Vacations: Verificar se existe alguma restrição de não marcar férias em dias específicos
            if (employeesNotAllowVacations != null && employeesNotAllowVacations.Count > 0)
            {
                // Restriction periods are inclusive at both ends and are compared with midnight of
                // the day being processed.
                var result = employeesNotAllowVacations.FirstOrDefault(x => x.StartDate <= dayOfProccess && x.EndDate >= dayOfProccess);

                if (result != null)
                {
                    return new ResultDto<List<VacationDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.VacationsDaysNotAllowed,
                        ErrorMessage = $"{Resx.VactionsDaysNotAllowed} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // A locked (validated) day rejects the change before any time is computed or anything
            // is saved.
            if (CheckIfDayIsLocked(null, idEmployee, dayOfProccess))
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.ValidatedDayItIsNotPossibleToMakeChanges,
                    ErrorMessage = $"{Resx.ValidatedDayItIsNotPossibleToMakeChanges} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Without this branch the method skips the day and returns success with no record.
            if (_logic.Parameters.ParametersDto.VacationsWithoutSchedule ||
                    ((currentDaySchedule?.EmployeeHasSchedule == true) && !_logic.Core.VerifyHolidays(dayOfProccess, idEmployee)))
            {
                // Full-day vacations count as 1 day and both half-day types count as 0.5, matching
                // CalculateNumbDaysVacations.
                if (idTypeVac == AppIdentifiers.idVacationsDay)
                {
                    vacationDto.NumberDays = 1f;

                    // <summary>
                    // Define as horas correspondentes ao período de férias solicitado, mantendo a mesma estrutura que os Vacations de meio-dia.
                    // Caso tenha o horário do colaborador, assiga as horas referentes as horas das entrada e saída no horário.
                    // Caso contrário, define o início e o fim do dia como hora de entrada e de saída.
                    // </summary>
                    if (currentDaySchedule?.EmployeeHasSchedule == true && !currentDaySchedule.Isento)
                    {
                        vacationStart = currentDaySchedule.EntryHourDate;
                        vacationEnd = currentDaySchedule.ExitHourDate;
                    }
                    else
                    {
                        // An exempt (Isento) schedule and a day without a schedule both fall here,
                        // covering midnight to SharedUtils.GetEndDay of the same date.
                        vacationStart = vacationStart.Date;
                        vacationEnd = SharedUtils.GetEndDay(vacationStart);
                    }
                }
                else
                {
                    vacationDto.NumberDays = 0.5f;

                    // <summary>
                    // Define as horas correspondentes ao período de férias solicitado, mantendo a mesma estrutura que os Vacations de dia inteiro.
                    // Caso tenha o horário do colaborador, assiga as horas referentes as horas das entrada e saída no horário.
                    // Esta atribuição tem três situações:
                    //  1)  Se o horário for isento, atribui a metade do período diário como valor para as férias;
                    //  2)  Se o tipo de férias for manhã, assume como valor o início do horário em questão;
                    //  3)  Caso contrário, atribui a hora de saída.
                    // Caso não tenha o horário do colaborador, assiga 09:00 como hora de entrada e 18:00 como hora de saída.
                    // Esta atribuição leva em conta o tipo de férias:
                    //  1)  Se o tipo de férias for manhã, assume como valor o início normal de um horário, 09:00;
                    //  2)  Caso contrário, atribui 14:00.
                    // </summary>
                    if (currentDaySchedule?.EmployeeHasSchedule == true)
                    {
                        if (currentDaySchedule.Isento)
                        {
                            // Worked example: StartOfDay 00:00 and EndOfDay 23:59 give 24:00 after
                            // adding a minute, so the midpoint is 12:00. With MinWorkHours at
                            // 08:00, half the day is 4 hours, so morning is 08:00–12:00 and
                            // afternoon is 12:00–16:00.
                            var startPlusOneMinute = currentDaySchedule.EndOfDay.AddMinutes(1);
                            var middleDate = currentDaySchedule.StartOfDay.AddTicks((startPlusOneMinute - currentDaySchedule.StartOfDay).Ticks / 2);
                            // Only the time-of-day part of MinWorkHours is used, so the half-day
                            // length is at most just under 12 hours.
                            var halfOfDay = new TimeSpan(currentDaySchedule.MinWorkHours.TimeOfDay.Ticks / 2);

                            if (idTypeVac == AppIdentifiers.idVacationsMorning)
                            {
                                vacationStart = middleDate - halfOfDay;
                                vacationEnd = middleDate;
                            }
                            else if (idTypeVac == AppIdentifiers.idVacationsAfternoon)
                            {
                                vacationStart = middleDate;
                                vacationEnd = middleDate + halfOfDay;
                            }
                        }
                        else if (idTypeVac == AppIdentifiers.idVacationsMorning)
                        {
                            // For example, an entry at 09:00 with MinWorkHours 08:00 gives a
                            // morning of 09:00–13:00.
                            vacationStart = currentDaySchedule.EntryHourDate;
                            vacationEnd = vacationStart.Add(new TimeSpan(currentDaySchedule.MinWorkHours.TimeOfDay.Ticks / 2));
                        }
                        else if (idTypeVac == AppIdentifiers.idVacationsAfternoon)
                        {
                            // Counted back from the exit, so an exit at 18:00 with MinWorkHours
                            // 08:00 gives an afternoon of 14:00–18:00.
                            vacationEnd = currentDaySchedule.ExitHourDate;
                            vacationStart = vacationEnd.Add(-new TimeSpan(currentDaySchedule.MinWorkHours.TimeOfDay.Ticks / 2));
                        }
                    }
                    else
                    {
                        // <summary>
                        // Neste caso, não existindo horário a situação é semelhante, no entanto uma questão levantada é que, apesar de se assumir que entrariam 09:00
                        // e saíriam 18:00, no caso de Vacations parciais, a tarde, será 14:00 ás 19:00 e o valor de entrada na manhã será 09:00 ás 14:00, fazendo com que
                        // se conte como 5 horas de Vacations.
                        // Para evitar este caso, este trecho serve para garantir que as 4 horas de intervalo de Vacations parciais, é usufruido de forma a usar
                        // o intervalo de almoço padrão, começando as 14:00 em dias parciais da tarde e usando como hora de saída 18:00.
                        // </summary>
                        if (idTypeVac == AppIdentifiers.idVacationsMorning)
                        {
                            // A morning without a schedule is 09:00–13:00, and an afternoon is
                            // 14:00–18:00. Both are 4 hours.
                            vacationStart = vacationStart.Date.AddHours(9);
                            vacationEnd = vacationStart.AddHours(4);
                        }
                        else if (idTypeVac == AppIdentifiers.idVacationsAfternoon)
                        {
                            vacationStart = vacationStart.Date.AddHours(14);
                            vacationEnd = vacationStart.AddHours(4);
                        }
                    }
                }

                // These fields are overwritten for new and existing records alike, so an edit also
                // takes the approval flags computed for this request.
                vacationDto.IdEmployees = idEmployee;
                vacationDto.DateOfProccess = dayOfProccess;
                vacationDto.StartDate = vacationStart;
                vacationDto.EndDate = vacationEnd;
                vacationDto.TypeVacation = idTypeVac;
                vacationDto.Observations = observations;
                vacationDto.Approved = approved;
                vacationDto.ApprovedBySuperior = approvedBySuperior;

                bool addOrUpdateSuccess;

                // IsNew alone decides between insert and update.
                if (vacationDto.IsNew)
                    addOrUpdateSuccess = _logic.Database.AddVacationDto(vacationDto);
                else
                    addOrUpdateSuccess = _logic.Database.UpdateVacationDto(vacationDto);

                // When saving fails, no alerts, approvals or recalculation run, and the method
                // returns an error result.
                if (addOrUpdateSuccess)
                {
                    // The date list passed on holds only this one day, formatted with time.
                    ProcessVacationsSuccess(idEmployee, vacationDto.IdVacations, approved, dayOfProccess, SharedUtils.DateTimeToString(dayOfProccess, "yyyy-MM-dd HH:mm:ss"),
                        portalUrl);

                    return new ResultDto<List<VacationDto>> { Success = true, Data = new List<VacationDto> { vacationDto }};
                }

                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.Error,
                    ErrorMessage = $"{Resx.Error} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Success without data means the day was skipped. Callers add only
            // records returned in Data.
            return new ResultDto<List<VacationDto>> { Success = true };
        }

        /// <summary>
        /// With VacationsWithoutSchedule on, the method counts inclusive calendar days and ignores
        /// the type, so a morning-only request over three days counts 3. Otherwise it adds 1 or 0.5
        /// per scheduled, non-holiday day. For example, an afternoon request over five days of
        /// which two have no schedule counts 1.5.
        /// </summary>
        private double CalculateNumbDaysVacations(Guid idEmployee, DateTime startDate, DateTime endDate, Guid idTypeVac, Dictionary<DateTime, ScheduleDto> schedulesDictionary)
        {
            if (_logic.Parameters.ParametersDto.VacationsWithoutSchedule)
            {
                return (endDate.Date - startDate.Date).TotalDays + 1;
            }

            double numbEmployeeDaysVacations = 0;
            // Days are compared by date only, so the times of startDate and endDate do not change
            // the count.
            for (var dayOfProccess = startDate.Date; dayOfProccess <= endDate.Date; dayOfProccess = dayOfProccess.AddDays(1))
            {
                if (schedulesDictionary.ContainsKey(dayOfProccess) && schedulesDictionary[dayOfProccess].EmployeeHasSchedule == true && _logic.Core.VerifyHolidays(dayOfProccess, idEmployee) == false)
                {
                    if (idTypeVac == AppIdentifiers.idVacationsDay)
                    {
                        numbEmployeeDaysVacations += 1;
                    }
                    else
                    {
                        numbEmployeeDaysVacations += 0.5;
                    }
                }
            }

            return numbEmployeeDaysVacations;
        }

        /// <summary>
        /// Runs after a successful save. Alerts go out only for unapproved records, while
        /// approvals, tracking requests and the resume refresh always run, and recalculation runs
        /// only when AutomaticRecalcData is on.
        /// </summary>
        private void ProcessVacationsSuccess(Guid idEmployee, Guid idVacations, bool approved, DateTime dayOfProccess, string listOfDates, string portalUrl)
        {
            if (!approved)
            {
                // Both alerts link to the vacations page for the employee and the day, as a path
                // relative to portalUrl.
                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, dayOfProccess, "", "", "", "", "", idVacations, "",
                                $"AbsencesVacations/Vacations.aspx?idEmployee={idEmployee}&date={dayOfProccess.ToString("yyyy-MM-dd")}",
                                listOfDates, portalUrl, Resx.Vacations);
                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeMarkVacations, dayOfProccess, "", "", "", "", "", idVacations, "",
                                $"AbsencesVacations/Vacations.aspx?idEmployee={idEmployee}&date={dayOfProccess.ToString("yyyy-MM-dd")}",
                                listOfDates, portalUrl, Resx.Vacations);
            }
            // Invocar função para adicionar aprovações para férias
            AddOrUpdateApprovals("vacations", idVacations, _logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved, true);

            CheckTrackingRequests(idVacations, "vacations", idEmployee, approved, false, _logic.EmployeeDetails.Employee.IdEmployees);
            _logic.Core.RefreshVacationsResume(idEmployee, dayOfProccess.Year);

            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                RecalcData(idEmployee, dayOfProccess, false);
        }

        /// <summary>
        /// A stored resume for the employee and year is preferred. When none is found, it is
        /// calculated with CalcVacationsResume.
        /// </summary>
        public VacationResumeDto GetVacationResumeDto(Guid idEmployee, int year)
        {
            return _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, year) ?? CalcVacationsResume(idEmployee, year);
        }

        public List<TaskManagementDto> GetTaskManagementsWithTime()
        {
            // The fixed entry with code "0" always comes first, followed by any cached task
            // managements.
            var list = new List<TaskManagementDto>
            {
                new TaskManagementDto{Code = "0", Name = "Assiduidade"}
            };

            if (_logic.AuxiliarTables.TaskManagements != null && _logic.AuxiliarTables.TaskManagements.Count > 0)
            {
                list.AddRange(_logic.AuxiliarTables.TaskManagements);
            }

            return list;
        }

        /// <summary>
        /// Maps each approval's IdGeneral to the shortened names of the employees who approved it,
        /// and to whether the current employee is among them. Null or empty input, or no approvals
        /// found, gives an empty dictionary.
        /// </summary>
        public Dictionary<Guid, ApprovalInfoDto> GetApprovalsInfoByIdGeneralList(List<Guid> idGeneralList)
        {
            if (idGeneralList == null || idGeneralList.Count == 0)
                return new Dictionary<Guid, ApprovalInfoDto>();

            var approvalList = _logic.Database.GetApprovalDtoByIdGeneralList(idGeneralList);

            if (approvalList == null || approvalList.Count == 0)
                return new Dictionary<Guid, ApprovalInfoDto>();

            var currentEmployeeId = _logic.EmployeeDetails.IdEmployee;

            // Employees with a blank name are left out, so their ids add no name but still count
            // toward HasApproved.
            var employeeNameById = _logic.AuxiliarTables.Employees?
                                          .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                                          .ToDictionary(x => x.IdEmployees, x => x.Name)
                                      ?? new Dictionary<Guid, string>();

            var result = new Dictionary<Guid, ApprovalInfoDto>(approvalList.Count);

            foreach (var approval in approvalList)
            {
                var hasApprovedThisLine = false;
                var approvedByNames = new List<string>();

                if (!string.IsNullOrWhiteSpace(approval.IdEmployeesWhoApproved))
                {
                    // The approvers are stored as semicolon-separated ids, and any part that is
                    // not a valid Guid is skipped.
                    var idEmployeeStrings = approval.IdEmployeesWhoApproved.Split(';');

                    foreach (var idEmployeeString in idEmployeeStrings)
                    {
                        if (!Guid.TryParse(idEmployeeString, out var idEmployee))
                            continue;

                        if (idEmployee == currentEmployeeId)
                            hasApprovedThisLine = true;

                        if (employeeNameById.TryGetValue(idEmployee, out var name))
                        {
                            // A name is shortened to its first and last words, so "A B C" becomes
                            // "A C", while a single word is kept as is.
                            var words = name.Split(' ');
                            if (words.Length > 1)
                                approvedByNames.Add(words[0] + " " + words[words.Length - 1]);
                            else
                                approvedByNames.Add(name);
                        }
                    }
                }

                // When two approvals share an IdGeneral, the later one replaces the earlier entry.
                result[approval.IdGeneral] = new ApprovalInfoDto
                {
                    ApprovedByNames = string.Join("; ", approvedByNames),
                    HasApproved = hasApprovedThisLine
                };
            }

            return result;
        }

        public string GetCodeFromTypeExtraHours(Guid idTypeExtraHours)
        {
            var typeExtraHour = _logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == idTypeExtraHours);

            // An unknown id gives an empty string rather than null.
            return typeExtraHour != null ? typeExtraHour.Code : "";
        }

        public int GetMinExtraHoursToExport(EmployeeDto employee)
        {
            // Obter os parâmetros do colaborador e devolver o mínimo de horas extra a exportar
            return GetEmployeeParametersDto(employee).MinExtraHoursToExport;
        }

        public int GetTotalPackageHours(Guid idEmployee, DateTime date)
        {
            var employee = _logic.Database.GetEmployeeDto(idEmployee);
            var employeeParametersDto = GetEmployeeParametersDto(employee);

            // The window runs from the 1st at 00:00:00 to one second before the next month's 1st,
            // covering the whole month of the given date.
            var monthlyStart = new DateTime(date.Year, date.Month, 1);
            var monthlyEnd = monthlyStart.AddMonths(1).AddSeconds(-1);

            // The hour package resumes for that month go to GetTotalHourPackage together with the
            // employee's monthly and quarterly limits.
            var hpr = _logic.Database.GetHourPackageResumeListDto(new List<Guid> { employee.IdEmployees }, monthlyStart, monthlyEnd);

            return GetTotalHourPackage(employee, date, hpr, employeeParametersDto.HourPackageMaxMonthMinutes, employeeParametersDto.HourPackageMaxMonthPass, employeeParametersDto.HourPackageMaxQuarterPass, employeeParametersDto.HourPackageMaxMonthMinutesNegative);
        }

        /// <summary>
        /// Gathers the inputs for one day and delegates to the overload with the same name. These
        /// are the date's schedule, the work resume for the calendar day, and the absences within
        /// the schedule's StartOfDay and EndOfDay.
        /// </summary>
        public bool ResumePackageHours(Guid idEmployee, DateTime date)
        {
            var employeeDto = _logic.Database.GetEmployeeDto(idEmployee);
            var employeeParametersDto = GetEmployeeParametersDto(employeeDto);

            var idEmployees = new List<Guid> { idEmployee };

            var schedule = GetScheduleFromDate(idEmployee, date);
            // The work resume covers midnight to 23:59:59 of the date, and FirstOrDefault passes
            // null on to the overload when none exists.
            var workResume = _logic.Database.GetWorkResumeListDto(idEmployees, date.Date, date.Date.AddDays(1).AddSeconds(-1)).FirstOrDefault();
            var absencesWithReasonListDto = _logic.Database.GetAbsencesWithReasonListDto(idEmployees, schedule.StartOfDay, schedule.EndOfDay, null, 0, 1, false);

            return ResumePackageHours(date, employeeDto, schedule, workResume, employeeParametersDto, absencesWithReasonListDto);
        }
    }
}
