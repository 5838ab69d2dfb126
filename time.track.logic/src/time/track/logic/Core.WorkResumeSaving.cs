/*
 * Computes one employee's daily work resume from the day's movements, absences and schedule, and
 * persists it. It first rejects future dates. It then adjusts effective and extra hours according
 * to global and per-employee parameters. Next it runs a chain of absence handlers that share the
 * running absence total `tsTotalAbsences` by `ref`, and from it and the shortfall it decides
 * whether the day is a fault. Extra hours, night work, compensatory break and meal allowance are
 * processed afterwards, then descriptions and colors are built. Finally the record is added,
 * updated or deleted according to the `save` decision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track.logic
{
	public partial class Core
	{
        public bool SaveWorkResume(EmployeesWorkResumeInformation employeesWorkResumeInformation, List<AbsenceWithReasonDto> listAbsencesOfDay, WorkResumeDto workResume, DateTime date, List<MovementDto> todayTimeMovementsList, TimeSpan discountFromCompensatoryBreakTime, bool halfHoliday, ScheduleDto schedule, TimeSpan tsTotalAbsences, bool hasSystemFault)
        {
            // Future days are never processed: nothing is changed or written, and this is the only
            // path in the method that returns false.
            if (date > DateTime.Now)
            {
                AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + "Save work resume skiped because date (" + date.ToString() + ") > DateTime.Now (" + DateTime.Now.ToString() + ")");
                return false;
            }

            // Late time is only discounted when the employee worked exactly the minimum, and the
            // result is clamped at zero. Example: minimum 8h, effective 8h, late 15m gives 7h45.
            // With late 8h or more, effective becomes zero.
            if (_logic.Parameters.ParametersDto.AlwaysDiscountLateTime)
            {
                if (workResume.MinWorkHoursTimeSpan == workResume.EfectiveWorkHoursTimeSpan)
                {
                    if (workResume.LateTimeTimeSpan < workResume.EfectiveWorkHoursTimeSpan)
                    {
                        workResume.EfectiveWorkHoursTimeSpan -= workResume.LateTimeTimeSpan;
                    }
                    else
                    {
                        workResume.EfectiveWorkHoursTimeSpan = TimeSpan.Zero;
                    }
                }
            }

            // `save` is false only when the day has no minimum, effective or extra minutes and
            // none of the absence, vacation, exempt, late or fault flags. Even then it stays true
            // if any movement falls between the schedule's start and end of day. It is computed
            // before extra hours are trimmed below, so later trimming to zero does not stop an
            // existing record from being kept.
            var save =
                Math.Abs(workResume.MinWorkHoursTimeSpan.TotalMinutes) == 0 &&
                Math.Abs(workResume.EfectiveWorkHoursTimeSpan.TotalMinutes) == 0 &&
                Math.Abs(workResume.ExtraHoursTimeSpan.TotalMinutes) == 0 &&
                !workResume.IsOnAbsences &&
                !workResume.IsOnVacancies &&
                !schedule.Isento &&
                !workResume.Late &&
                !workResume.Fault
                    ? employeesWorkResumeInformation.MovementsList
                        .Where(x => x.Date >= schedule.StartOfDay && x.Date <= schedule.EndOfDay).Count() > 0
                    : true;

            if (employeesWorkResumeInformation.Employee.IgnoreExtraHours.Value)
            {
                workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
            }
            else if (_logic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule && schedule.EmployeeHasSchedule)
            {
                workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
            }
            else
            {
                // Employees with one movement a day skip all tolerance, minimum and flat-discount
                // rules, so their extra hours pass through unchanged here.
                if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                {
                    ApplyExtraHoursDiscountTolerance(workResume, halfHoliday, schedule, todayTimeMovementsList);

                    RemoveToleranceTimeFromExtraHours(workResume, halfHoliday, schedule, todayTimeMovementsList);

                    // Extra hours under the minimum are dropped entirely rather than reduced.
                    // Example: minimum 30 minutes and 20 minutes of extra gives zero, while 45
                    // minutes is kept.
                    if (_logic.Parameters.ParametersDto.MinExtraHoursWorkDays > 0)
                    {
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes < _logic.Parameters.ParametersDto.MinExtraHoursWorkDays)
                        {
                            workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
                        }
                    }

                    // A flat discount of N minutes is taken from every day's extra hours, never
                    // going below zero. Example: N=15 turns 50 minutes into 35, and 10 minutes
                    // into zero.
                    if (_logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours > 0)
                    {
                        if (workResume.ExtraHoursTimeSpan.TotalMinutes < _logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours)
                        {
                            workResume.ExtraHoursTimeSpan = TimeSpan.Zero;
                        }
                        else
                        {
                            workResume.ExtraHoursTimeSpan = workResume.ExtraHoursTimeSpan.Subtract(TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours));
                        }
                    }
                }
            }

            //encontra faltas se o colaborador nÃ£o assinalou chegada ou saida
            if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
            {
                // Each handler receives `tsTotalAbsences` by `ref`. The total they leave is
                // subtracted from the shortfall when faults are computed, and any positive value
                // marks the day as a fault near the end.
                HandleMandatoryMovements(employeesWorkResumeInformation.Employee.IdEmployees, employeesWorkResumeInformation.EmployeeParameters, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences);

                //EncontraFaltas caso exceda os minutos mÃ¡ximos mensais de atrasos
                HandleMaxLateMonth(employeesWorkResumeInformation.Employee.IdEmployees, date, workResume, schedule, todayTimeMovementsList, listAbsencesOfDay, ref tsTotalAbsences);

                //EncontraFaltas caso tenha sido assinalado entrada ou saida
                HandleLateEntryOrEarlyExit(employeesWorkResumeInformation.Employee.IdEmployees, workResume, schedule, todayTimeMovementsList, listAbsencesOfDay, ref tsTotalAbsences);

                //encontrar faltas de horÃ¡rio fixo
                HandleFixedSchedules(todayTimeMovementsList, date, workResume, schedule, employeesWorkResumeInformation.Employee.IdEmployees, listAbsencesOfDay, ref tsTotalAbsences);

                //Add absence if no break movements
                HandleAddAbsenceIfNoBreakMovements(employeesWorkResumeInformation.Employee.IdEmployees, todayTimeMovementsList, workResume, schedule, listAbsencesOfDay, ref tsTotalAbsences);

                //Add absence if break longer than duration
                HandleAddAbsenceIfBreakLongerThanDuration(todayTimeMovementsList, workResume, schedule);
            }

            // On a fault day `addFaultToAbsences` gets `!halfHoliday` as its flag. On a half
            // holiday it gets the minimum work hours as the duration, otherwise `TimeSpan.Zero`.
            if (workResume.Fault)
            {
                addFaultToAbsences(employeesWorkResumeInformation.Employee.IdEmployees, date, !halfHoliday, halfHoliday ? workResume.MinWorkHoursTimeSpan : TimeSpan.Zero, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences);
            }
            else if (workResume.EfectiveWorkHoursTimeSpan < workResume.MinWorkHoursTimeSpan)
            {
                // A shortfall only counts when partial work is treated as absence. The day must
                // also be a non-holiday, a holiday treated as a normal day because the employee
                // has a schedule, or a half holiday.
                if (_logic.Parameters.ParametersDto.AbsenceInNotFullWork && (!workResume.IsHoliday || 
                    (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule) || 
                    (workResume.IsHoliday && halfHoliday)))
                {
                    var absenceFault = true;

                    // The shortfall is net of absences already registered for the day and of those
                    // found by the handlers above. Example: minimum 8h, effective 6h, registered
                    // 1h and handlers 0 give 1h of faults.
                    TimeSpan faults = workResume.MinWorkHoursTimeSpan - workResume.EfectiveWorkHoursTimeSpan - GetTotalAbsencesForDay(listAbsencesOfDay) - tsTotalAbsences;
                    if (faults.TotalMinutes > 0)
                    {
                        // A shortfall up to `MaxAbsencesWorkDays` minutes is tolerated. Example:
                        // with 15, a 10-minute shortfall sets no fault, but a 20-minute one
                        // records the full 20 minutes.
                        if (_logic.Parameters.ParametersDto.MaxAbsencesWorkDays > 0) //se for maior que 0 descontar as faltas caso elas n atinjam o valor minimo definido
                        {
                            var maxAbsence = TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.MaxAbsencesWorkDays);
                            if (faults <= maxAbsence)
                            {
                                absenceFault = false;
                            }
                        }

                        if (absenceFault)
                        {
                            workResume.Fault = true;

                            addFaultToAbsences(employeesWorkResumeInformation.Employee.IdEmployees, date, false, faults, todayTimeMovementsList, schedule, listAbsencesOfDay, ref tsTotalAbsences);
                        }
                    }
                }
            }

            // These adjust extra hours before they are recorded below. The daily and monthly
            // limits are applied last, so they see the out-of-schedule and dinner adjustments.
            if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
            {
                // Caso o colaborador tenha movimentos Ã  noite ou de manhÃ£ muito cedo ou Ã  noite, serÃ£o considerados como horas extra
                HandleAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours(todayTimeMovementsList, schedule, workResume);
                HandleDiscountOneHourDinnerAfter20h(todayTimeMovementsList, workResume);


                //Calcular horas extra considerando o limite diÃ¡rio e principalmente o limite mensal
                HandleExtraHoursLimits(date, workResume, schedule, employeesWorkResumeInformation.Employee.IdEmployees);
            }

            // The extra-hour type is resolved once and shared by `AddExtraHours` and
            // `HandleNightWork`.
            var typeExtraHour = GetEmployeeTypeExtraHour(employeesWorkResumeInformation.Employee.IdEmployees, employeesWorkResumeInformation.Employee.Country, employeesWorkResumeInformation.EmployeeParameters.DifferentTypeExtraHours);

            if (!(_logic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule && schedule.EmployeeHasSchedule && !workResume.IsOnAbsences && !workResume.IsOnVacancies && (!workResume.IsHoliday || (workResume.IsHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule) || halfHoliday)))
            {
                var extraHours = workResume.ExtraHoursTimeSpan;
                // A manually entered extra-hours value replaces the computed one, and only a
                // positive result is recorded.
                if (workResume.ExtraHoursManual)
                {
                    extraHours = workResume.ExtraHoursManualValueTimeSpan;
                }
                if (extraHours > TimeSpan.Zero)
                {
                    AddExtraHours(employeesWorkResumeInformation.Employee.IdEmployees, date, extraHours, todayTimeMovementsList, employeesWorkResumeInformation.EmployeeParameters, schedule, typeExtraHour, workResume.IsHoliday);
                }
            }

            //se o dia estiver a null e nÃ£o for dia de semana, guarda as faltas e horas extra nesse dia na tabela da semana
            CheckAbsencesAndExtraHoursOnWeekSchedule(employeesWorkResumeInformation, date, schedule, listAbsencesOfDay);

            //trabalho nocturno
            HandleNightWork(date, employeesWorkResumeInformation.EmployeeParameters, schedule, employeesWorkResumeInformation.Employee.IdEmployees, typeExtraHour, todayTimeMovementsList, workResume);

            // The last movement's time is passed on, or the minimum date when the day has no
            // movements.
            CalculateDateTimes(workResume, schedule, date, employeesWorkResumeInformation.EmployeeParameters, todayTimeMovementsList.Count > 0 ? todayTimeMovementsList.Last().Date : SharedUtils.GetMinimunDate());

            // The minutes are computed first and then applied together with
            // `discountFromCompensatoryBreakTime`.
            var compensatoryBreakMinutes = CalculateCompensatoryBreakMinutes(workResume, schedule, date, employeesWorkResumeInformation);
            CalculateCompensatoryBreak(employeesWorkResumeInformation.EmployeeParameters, schedule, workResume, compensatoryBreakMinutes, discountFromCompensatoryBreakTime);

            

            //processar subsidios (refeiÃ§Ã£o)
            CalculateMeal(workResume, schedule);

            // Only approved absences whose reason says so are credited to effective hours,
            // converting hours and minutes to minutes. Example: 2h30 adds 150 minutes to both the
            // effective and full effective totals. The credit happens after fault evaluation, so
            // it does not undo a fault already set.
            if (listAbsencesOfDay.Count > 0)
            {
                foreach (AbsenceWithReasonDto absenceWithReason in listAbsencesOfDay)
                {
                    if (absenceWithReason.Reason != null)
                    {
                        if (absenceWithReason.Reason.AbsenceTimeIsAddedToTheEffectiveHoursColumn && absenceWithReason.Absence.Approved && absenceWithReason.Absence.ApprovedBySuperior)
                        {
                            TimeSpan auxAbsenceTime = TimeSpan.FromMinutes((absenceWithReason.Absence.Hours * 60) + absenceWithReason.Absence.Minutes);
                            workResume.EfectiveWorkHoursTimeSpan = workResume.EfectiveWorkHoursTimeSpan.Add(auxAbsenceTime);
                            workResume.FullEfectiveWorkHoursTimeSpan = workResume.FullEfectiveWorkHoursTimeSpan.Add(auxAbsenceTime);
                        }
                    }
                }
            }


            // A system fault or any minutes left in `tsTotalAbsences` force the fault flag even
            // when the shortfall check did not set it.
            if (!workResume.Fault)
            {
                if (hasSystemFault || tsTotalAbsences.TotalMinutes > 0)
                {
                    workResume.Fault = true;
                }
            }

            // A fault always implies the day is shown as on absences.
            if (!workResume.IsOnAbsences && workResume.Fault)
            {
                workResume.IsOnAbsences = true;
            }
            GetApprovalStatus(employeesWorkResumeInformation.Employee.IdEmployees, workResume, date);

            // Only absences with a reason that are approved both normally and by the superior are
            // described, joined with " | ". Hours and minutes are padded to two digits, for
            // example "Name - 02:30".
            workResume.AbsenceDescription = string.Join(" | ", listAbsencesOfDay.Where(a => a.Reason != null && (a.Absence.Approved && a.Absence.ApprovedBySuperior)).Select(a => string.Format("{0} - {1:D2}:{2:D2}", a.Reason.Name, a.Absence.Hours, a.Absence.Minutes)));
            workResume.AbsenceDescriptionDetails = string.Join(" | ", listAbsencesOfDay.Where(a => a.Reason != null && (a.Absence.Approved && a.Absence.ApprovedBySuperior)).Select(a => string.Format("{0} - {1:D2}:{2:D2} ({3})", a.Reason.Name, a.Absence.Hours, a.Absence.Minutes, a.Absence.Comments)));
            workResume.AbsenceDescriptionCode = string.Join(" | ", listAbsencesOfDay.Where(a => a.Reason != null && (a.Absence.Approved && a.Absence.ApprovedBySuperior)).Select(a => a.Reason.Code + " - " + a.Reason.Name));
            workResume.AbsenceDescriptionOnlyName = string.Join(" | ", listAbsencesOfDay.Where(a => a.Reason != null && (a.Absence.Approved && a.Absence.ApprovedBySuperior)).Select(a => a.Reason.Name));

            if (workResume.IsOnVacancies)
            {
                // Vacations are appended to any absence text, or become the whole description when
                // that text is blank.
                workResume.AbsenceDescription = workResume.AbsenceDescription.Trim() == "" ? Resx.Vacations : workResume.AbsenceDescription + " | " + Resx.Vacations;
            }

            //as cores são determinadas no final pq antes precisa-se saber se os dados são suficientes para determinar a cor correta.. a cor é determinada em função do W
            DetermineColors(listAbsencesOfDay.Where(a => a.Absence.Approved && a.Absence.ApprovedBySuperior).ToList(), workResume, date, todayTimeMovementsList);
            // Runs after colors and fault state are final, because it takes the employee's
            // ignore-extra-hours setting and parameters into account.
            DetermineExtraHoursToDisplay(workResume, employeesWorkResumeInformation.Employee.IgnoreExtraHours.Value, employeesWorkResumeInformation.EmployeeParameters);

            //tolerance time

            HandleToleranceTimeDoesNotCountToEffectiveHours(workResume, schedule, halfHoliday, todayTimeMovementsList, workResume.MinWorkHoursTimeSpan);

            //funcionalidade de preenchimento da folha de ponto para centros de custo diferentes

            HandleEmployeesCostCenterAllocation(employeesWorkResumeInformation, date, todayTimeMovementsList, employeesWorkResumeInformation.Employee.IdEmployees.ToString());

            // Snapshots the extra hours as they stand after display adjustments, tolerance
            // handling and cost-center allocation.
            workResume.ExtraHoursOriginalValue = workResume.ExtraHours;

            // A new record is added only when `save` is true; otherwise nothing is written. An
            // existing record is updated when `save` is true and deleted when it is false.
            if (workResume.IsNew)
            {
                if (save)
                {
                    _logic.Database.AddWorkResumeDto(workResume);
                }
            }
            else
            {
                if (save)
                {
                    _logic.Database.UpdateWorkResumeDto(workResume);
                }
                else
                {
                    _logic.Database.DeleteWorkResumeDto(workResume.IdWorkResume);
                }
            }

            // Receives `save` so the extra-hours details follow the same keep-or-drop decision as
            // the resume itself.
            SaveWorkResumeExtraHoursDetails(save, workResume, schedule, todayTimeMovementsList);

            ResumePackageHours(date, employeesWorkResumeInformation.Employee, schedule, workResume, employeesWorkResumeInformation.EmployeeParameters, listAbsencesOfDay);

            // True means the day was processed, not necessarily stored; `save` may have skipped or
            // deleted the record.
            return true;
        }
    }
}
