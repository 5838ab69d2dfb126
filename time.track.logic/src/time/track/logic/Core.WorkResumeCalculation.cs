/*
 * Recalculates one employee's daily work summary for a given date from preloaded movements,
 * absences, vacations and schedules, and passes the result to SaveWorkResume. ResumeWorkHours
 * picks or creates the day's single record and deletes any duplicates, stops early on closed days,
 * filters movements to the schedule's day window, and resets every computed field. It then derives
 * expected hours, break deductions, effective and extra hours, faults and lateness. There are two
 * main paths: a normal or scheduled day, and a vacation or holiday day where expected hours shrink
 * and most work done counts as extra. Any exception is logged and reported as false.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using time.track.logic;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Set to true when a day is skipped because its record is closed. This method only ever
        /// sets it to true and never clears it, so a caller reading it after several calls sees
        /// whether any of them skipped.
        /// </summary>
        public bool IgnoredRecalc { get; set; }
        /// <summary>
        /// Returns the result of SaveWorkResume on success, true when the record is closed, and
        /// false when any exception is caught. It mutates
        /// employeesWorkResumeInformation.EmployeeParameters.PackageHourDay as a side effect.
        /// </summary>
        public bool ResumeWorkHours(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date)
        {
            // The whole calculation is wrapped so that a failure for one employee and day is
            // logged instead of propagating to the caller.
            try
            {
                //só deve existir 1 por dia
                var workResumeList = employeesWorkResumeInformation.WorkResumesList.Where(x => x.Date == date).ToList();
                // Either the first stored record for the date or a fresh one. The rest of the
                // method fills this one instance in place.
                WorkResumeDto workResumeDto;
                if (workResumeList.Count > 0)
                {
                    // The first match is kept and updated. Any others for the same date are
                    // deleted from the database below, but they stay in the in-memory
                    // WorkResumesList.
                    workResumeDto = workResumeList.FirstOrDefault();
                    if (workResumeList.Count > 1)
                    {
                        //se tiver algum para apagar
                        foreach (var workResumeToDelete in workResumeList.Skip(1))
                        {
                            _logic.Database.DeleteWorkResumeDto(workResumeToDelete.IdWorkResume);
                        }
                    }
                }
                else
                {
                    // A new record is flagged IsNew. Its extra hours start approved only when the
                    // parameters do not require extra-hours approval.
                    workResumeDto = new WorkResumeDto() { IdEmployee = employeesWorkResumeInformation.Employee.IdEmployees, Date = date, Day = date.Day, Month = date.Month, Year = date.Year, IsNew = true, ExtraHoursAproved = !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired };
                }

                // Closed days are never recalculated. The caller gets true, as if the day
                // succeeded, and IgnoredRecalc records the skip.
                if (workResumeDto.Closed)
                {
                    IgnoredRecalc = true;
                    return true;
                }

                // Every log line in this method prefixes the ClientId only when running in cloud
                // mode.
                AppLog.Log.Info($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + $"CALCULATE WORK HOURS - employee ({employeesWorkResumeInformation.Employee.IdEmployees}, {employeesWorkResumeInformation.Employee.Number}, {employeesWorkResumeInformation.Employee.Name}) on date {Utils.DateTimeToStringOnlyDate(date)}");


                // Uses the preloaded schedule for the day. A null entry falls back to building a
                // Schedules object for the employee and date.
                var schedule = employeesWorkResumeInformation.SchedulesDictionary[date.Date] ?? new Schedules(_logic, $"{employeesWorkResumeInformation.Employee.IdEmployees}", date, true, true, false, false).SchedulesDto;


                //para ter aí as faltas por meses que nçao estão a ser usadas agora
                AddMonthAbsence(employeesWorkResumeInformation.Employee.IdEmployees, date);


                // Keeps movements whose WorkCode is blank, or parses to an integer from -1 to 10
                // inclusive. Their Date must also lie inside the schedule's StartOfDay..EndOfDay
                // window, so a night shift can include movements from the next calendar day.
                var generalMovementsList = employeesWorkResumeInformation.MovementsList.Where(x => (string.IsNullOrWhiteSpace(x.WorkCode) || (int.TryParse(x.WorkCode, out int workcode)) && (workcode >= -1 && workcode <= 10)) && (x.Date >= schedule.StartOfDay && x.Date <= schedule.EndOfDay)).ToList(); //em minutos
                // Called before the resets and break calculations below, on the same record.
                GetExpectedBreakTimeFromSchedule(schedule, workResumeDto);

                //reset Absences
                workResumeDto.IsOnAbsences = false;

                //reset Férias
                workResumeDto.IsOnVacancies = false;

                //reset métricas
                workResumeDto.Fault = false; //faltas
                workResumeDto.Late = false;//atrasos
                workResumeDto.LateTime = SharedUtils.GetMinimunDate(); //* para poder usar a ponte

                // From here on, every derived metric is reset. A reused record must not carry
                // values from an earlier calculation into this one.
                workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationDefault; //informação
                workResumeDto.EfectiveWorkHours = SharedUtils.GetMinimunDate();//horas de trabalho efetivo
                workResumeDto.FullEfectiveWorkHours = SharedUtils.GetMinimunDate();//horas de trabalho efetivo
                workResumeDto.ExtraHours = SharedUtils.GetMinimunDate();

                //verificar se há alguma exceção não tratada no gestor de autenticações
                workResumeDto.NotTratedExceptions = CheckExceptions($"{employeesWorkResumeInformation.Employee.IdEmployees}", date, generalMovementsList);

                // HasExceptions mirrors NotTratedExceptions as 1 or 0.
                workResumeDto.HasExceptions = workResumeDto.NotTratedExceptions ? 1 : 0;
                workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationDefault;//informação
                workResumeDto.Comments = String.Empty;
                workResumeDto.AbsenceHours = 0;
                workResumeDto.AbsenceMinutes = 0;
                workResumeDto.RemoveBreakHour = false;

                //testar se tem movimentos em dias ímpares, se tiver acrescentar um doidle para ser calculado no dia seguinte
                if (_logic.Parameters.ParametersDto.ShowBlankSpacesInOddMovements && generalMovementsList.Count % 2 != 0 && schedule.EmployeeHasSchedule && !schedule.Isento)
                {
                    FillWorkResumeDtoWithMovements(schedule, generalMovementsList, workResumeDto);
                }
                else
                {
                    // Otherwise the first ten movements go into properties M1..M10 in order, and
                    // unused slots get the minimum date. Movements beyond the tenth are not stored
                    // in any slot, and a missing property is skipped by the null-conditional call.
                    for (int index = 0; index < 10; index++)
                    {
                        typeof(WorkResumeDto).GetProperty($"M{index + 1}")?.SetValue(workResumeDto, index < generalMovementsList.Count ? generalMovementsList[index].Date : SharedUtils.GetMinimunDate());
                    }
                }

                workResumeDto.ExtraDiurnal = SharedUtils.GetMinimunDate();
                workResumeDto.ExtraStart = SharedUtils.GetMinimunDate();
                workResumeDto.ExtraEnd = SharedUtils.GetMinimunDate();

                workResumeDto.ExtraNight = SharedUtils.GetMinimunDate();
                workResumeDto.ExtraNightStart = SharedUtils.GetMinimunDate();
                workResumeDto.ExtraNightEnd = SharedUtils.GetMinimunDate();

                workResumeDto.WeeklyComplementaryBreakUntil8h = SharedUtils.GetMinimunDate();
                workResumeDto.WeeklyComplementaryBreakAfter8h = SharedUtils.GetMinimunDate();

                workResumeDto.HolidayUntil8h = SharedUtils.GetMinimunDate();
                workResumeDto.HolidayAfter8h = SharedUtils.GetMinimunDate();

                workResumeDto.CompensatoryBreak = SharedUtils.GetMinimunDate();

                workResumeDto.WeeklyRequiredBreakUntil8h = SharedUtils.GetMinimunDate();
                workResumeDto.WeeklyRequiredBreakAfter8h = SharedUtils.GetMinimunDate();

                workResumeDto.Meal = 0;
                workResumeDto.CompensatoryBreakSeconds = 0;
                workResumeDto.ExtraHoursToDisplay = "00:00";

                workResumeDto.TextColor = string.Empty;
                workResumeDto.BackColor = string.Empty;

                workResumeDto.AbsenceDescription = string.Empty;
                workResumeDto.AbsenceDescriptionDetails = string.Empty;
                workResumeDto.AbsenceDescriptionCode = string.Empty;
                workResumeDto.AbsenceDescriptionOnlyName = string.Empty;

                workResumeDto.NightWork = SharedUtils.GetMinimunDate();
                workResumeDto.ExtraHoursOriginalValue = SharedUtils.GetMinimunDate();

                //waiting approvals
                workResumeDto.HasMovementsToApprove = false;
                workResumeDto.HasAbsencesToApprove = false;
                workResumeDto.HasVacationsToApprove = false;
                workResumeDto.HasHoursPackageToApprove = false;

                // Expected work time starts at the schedule's value. Absences, partial vacations
                // and holidays later reduce it, never below zero.
                workResumeDto.MinWorkHoursTimeSpan = schedule.TsExpectedWorkHours;

                workResumeDto.Isento = schedule.Isento;
                workResumeDto.IdSchedule = schedule.IdSchedules;
                workResumeDto.ChangedSchedule = schedule.ChangedSchedule; //***** mudança do horário para a ponte

                workResumeDto.StartOfDay = schedule.StartOfDay;
                workResumeDto.EndOfDay = schedule.EndOfDay;

                // The observation is replaced only on new records, blank observations, or ones
                // still holding the no-schedule description. On a day without a schedule it
                // becomes that description. When the employee has a schedule, the existing text is
                // kept.
                if (workResumeDto.IsNew || string.IsNullOrWhiteSpace(workResumeDto.Observations) || workResumeDto.Observations == _logic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule)
                {
                    workResumeDto.Observations = schedule.EmployeeHasSchedule ? workResumeDto.Observations : _logic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                }

                // The day is a telework day if any filtered movement is flagged as telework.
                workResumeDto.IsTeleworkDay = generalMovementsList.Any(x => x.IsTelework);


                //preparação para os calculos (readapatado)
                TimeSpan tsTempAuxForAbsencesWithoutDiscountFromMonthlyHoursWorkInSchedule = TimeSpan.Zero;
                // Both lunch flags are stored as integers on the employee and treated as true only
                // when equal to 1.
                bool wsDiscountLunchBreakHour = employeesWorkResumeInformation.Employee.RemoveLunchHour == 1;
                bool wsDiscountLunchBreakHourIfNoMovements = employeesWorkResumeInformation.Employee.RemoveLunchHourWithoutMoviments == 1;
                TimeSpan totalHoliday = TimeSpan.Zero;
                bool anyMovements = generalMovementsList.Count > 0;
                // isHoliday marks the day as a holiday. hasHalfHoliday later halves expected time
                // instead of zeroing it.
                var (isHoliday, hasHalfHoliday) = VerifyHolidaysWithHalfDay(date, employeesWorkResumeInformation.Employee.IdEmployees);
                workResumeDto.IsHoliday = isHoliday;
                // PackageHourDay is written onto the shared EmployeeParameters. It depends on the
                // day of week, with holidays passed in, and is mirrored as 1 or 0 on the record.
                employeesWorkResumeInformation.EmployeeParameters.PackageHourDay = employeesWorkResumeInformation.EmployeeParameters.HourPackageDayToUse.Contains(SharedUtils.GetDayOhWeek(workResumeDto.IsHoliday, date));
                workResumeDto.IsPackageHoursDay = employeesWorkResumeInformation.EmployeeParameters.PackageHourDay ? 1 : 0;

                // Only absences that both start and end inside the schedule's day window count for
                // this day. An absence spanning several days is therefore excluded here.
                var employeeAbsences = employeesWorkResumeInformation.AbsencesList.Where(x => x.Absence.StartDate >= schedule.StartOfDay && x.Absence.StartDate <= schedule.EndOfDay &&
                                                                                         x.Absence.EndDate >= schedule.StartOfDay && x.Absence.EndDate <= schedule.EndOfDay).ToList();

                workResumeDto.IsOnAbsences = employeeAbsences.Count > 0;
                TimeSpan tsTotalAbsencesAntesExtraHours = TimeSpan.Zero;
                //AbsencesOnly
                bool anyFaults = false;

                if (workResumeDto.IsOnAbsences)
                {
                    AppLog.Log.Debug($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " is on absences on date:" + Utils.DateTimeToString(date));

                    //veriicar eventuais faltas na manha e na tarde para perder o dia todo
                    foreach (var absence in employeeAbsences)
                    {
                        // Absence length comes from its Hours and Minutes fields, not from its
                        // start and end dates.
                        TimeSpan timeAbsence = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);

                        // Absences that are not system faults feed the auxiliary total. Those
                        // whose reason has DiscountFromExpectedHours == 1 also lower expected
                        // time. For example, with 8h expected, a 3h discounting absence leaves 5h.
                        // System faults only set anyFaults.
                        if (!SharedUtils.IsSystemFault(absence.Absence.Reason, true))
                        {
                            if (absence.Reason.DiscountFromExpectedHours == 1)
                            {
                                workResumeDto.MinWorkHoursTimeSpan = workResumeDto.MinWorkHoursTimeSpan.Subtract(timeAbsence);
                            }

                            // This total is later used, when the day has no movements, to decide
                            // that the day is covered by an absence rather than a fault.
                            tsTempAuxForAbsencesWithoutDiscountFromMonthlyHoursWorkInSchedule = tsTempAuxForAbsencesWithoutDiscountFromMonthlyHoursWorkInSchedule.Add(timeAbsence);
                        }
                        else
                        {
                            anyFaults = true;
                        }
                    }
                    // Discounts can exceed the expected time; for example, 5h and 4h absences
                    // against 8h give -1h. The result is clamped to zero.
                    if (workResumeDto.MinWorkHoursTimeSpan.TotalMinutes < 0)
                    {
                        workResumeDto.MinWorkHoursTimeSpan = TimeSpan.Zero;
                    }
                }
                else
                {
                    AppLog.Log.Debug($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " isnt on absences on date:" + Utils.DateTimeToString(date));
                }

                // No break time is counted when there are no movements, the schedule ignores
                // breaks, or the employee registers a single movement per day.
                if (!anyMovements || schedule.IgnoreBreakHours || employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                {
                    workResumeDto.BreakHoursTimeSpan = TimeSpan.Zero;
                }
                else
                {
                    CalculateBreakHours(workResumeDto, generalMovementsList);
                }

                //startDATE PROCESSING
                VacationDto vacationDto = employeesWorkResumeInformation.VacationsList.FirstOrDefault(x => (x.StartDate >= date && x.StartDate <= SharedUtils.GetEndDay(date.Date)) || x.DateOfProccess == date);
                workResumeDto.IsOnVacancies = vacationDto != null;
                //Discounts from normal hours or inputs extra hours (shadows of the movements/schedule)
                if (workResumeDto.IsOnVacancies)
                {
                    AppLog.Log.Debug($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " is on vacations on date:" + Utils.DateTimeToString(date));

                    // On vacation days, DiscountVacationsDayIfWork adjusts the record before the
                    // vacation branch further down.
                    DiscountVacationsDayIfWork(employeesWorkResumeInformation.Employee.IdEmployees, workResumeDto, anyMovements, date, vacationDto);
                }
                else
                {
                    AppLog.Log.Debug($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " isnt on vacations on date:" + Utils.DateTimeToString(date));
                }

                // The normal calculation runs when the employee is not on vacation and either the
                // day is not a holiday or holidays count as normal days. That second case applies
                // because the parameter is set and the employee has a schedule. Every other case
                // goes to the vacation and holiday branch.
                if (!workResumeDto.IsOnVacancies && (!workResumeDto.IsHoliday || ((_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.EmployeeHasSchedule) && workResumeDto.IsHoliday)))
                {
                    if (schedule.EmployeeHasSchedule)
                    {
                        if (!schedule.Isento)
                        {
                            // Only non-exempt schedules process movements against breaks. That
                            // step can add to tsTotalAbsencesAntesExtraHours, which is passed on
                            // to SaveWorkResume.
                            ProccessTimeAndMovsFromBreaks(employeesWorkResumeInformation.Employee.IdEmployees, schedule, generalMovementsList, employeeAbsences, ref tsTotalAbsencesAntesExtraHours);
                        }
                        // Counts movements not flagged IgnoreToBreakTime. A count of exactly 2,
                        // meaning one entry and one exit, drives the lunch deduction rules below.
                        int movementsReads = generalMovementsList?.Count(x => x.IgnoreToBreakTime == false) ?? 0;
                        AppLog.Log.Debug($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - employee:" +
                                         employeesWorkResumeInformation.Employee.IdEmployees +
                                         " success selecting schedule details from scheduleID:" + schedule.IdSchedules);

                        if (anyMovements)
                        {
                            if (employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                            {
                                // Single-movement employees are credited with the expected time as
                                // worked, whatever the punches say.
                                workResumeDto.EfectiveWorkHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan = workResumeDto.MinWorkHoursTimeSpan;
                            }
                            else
                            {
                                // Worked time is computed from the movements, taking DriveHour
                                // into account. Effective and full effective start equal, and the
                                // lunch and extra-hour steps below split them.
                                workResumeDto.EfectiveWorkHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan = CalculateWorkHoursDto(generalMovementsList, schedule, workResumeDto.DriveHour);
                            }


                            //verifica em i 2 a presença de saídas de lunch break para dia de trabalho e 
                            var flagOutBreak = false;
                            bool flagInBreak = false;


                            // Safe indexing, since anyMovements guarantees at least one movement.
                            // With a single movement, the first and last dates are the same.
                            var fEntryDate = generalMovementsList[0].Date;
                            var lastOutDate = generalMovementsList[generalMovementsList.Count - 1].Date;

                            // flagInBreak is set when the first movement precedes any break's
                            // entry hour. flagOutBreak is set when the last movement follows any
                            // break's exit hour. The two may come from different breaks.
                            if (!schedule.Isento && schedule.BreaksList.Count > 0)
                            {
                                foreach (var breaks in schedule.BreaksList)
                                {
                                    if (fEntryDate < breaks.EntryHourDate)
                                    {
                                        flagInBreak = true;
                                    }
                                    if (lastOutDate > breaks.ExitHourDate)
                                    {
                                        flagOutBreak = true;
                                    }
                                }
                            }
                            if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                            {
                                // Lunch is deducted when the employee always has it removed. It is
                                // also deducted when removal without movements is enabled, no
                                // break was recorded, exactly two movements count, and the
                                // schedule is exempt or the day spans a break.
                                if (wsDiscountLunchBreakHour || (wsDiscountLunchBreakHourIfNoMovements && workResumeDto.BreakHoursTimeSpan.TotalMinutes == 0 && movementsReads == 2 && (schedule.Isento || (flagOutBreak && flagInBreak))))
                                {
                                    //estas situações não contam com saídas de lunch break no movimentos por seus passagens sejam entrada sejam saidas estejam contempladas nas horas do lunch break
                                    bool notRemoveBreakHours = true;
                                    // With a threshold of 360 minutes, a two-movement day of 300
                                    // worked minutes keeps its full time, because 300 is below the
                                    // threshold.
                                    if (schedule.NotDiscountBreakIfWorkLessThanMinutes > 0 && movementsReads == 2)
                                    {
                                        if (workResumeDto.EfectiveWorkHoursTimeSpan.TotalMinutes < schedule.NotDiscountBreakIfWorkLessThanMinutes)
                                        {
                                            notRemoveBreakHours = false;
                                        }
                                    }
                                    //se for necessário remover as horas do lunch break do dia em funcão do horário
                                    if (!schedule.Isento && wsDiscountLunchBreakHour && schedule.BreaksList.Count == 1)
                                    {
                                        var firstBreak = schedule.BreaksList[0];

                                        if (lastOutDate < firstBreak.StartEntryHourDate)
                                        {
                                            notRemoveBreakHours = false;
                                        }
                                        if (fEntryDate > firstBreak.StopExitHourDate)
                                        {
                                            notRemoveBreakHours = false;
                                        }
                                    }


                                    if (notRemoveBreakHours)
                                    {
                                        // Only the shortfall is removed. For example, with 60
                                        // minutes required and 20 recorded, 40 minutes come off,
                                        // so 7h worked becomes 6h20. When the shortfall reaches or
                                        // exceeds worked time, the result is zero.
                                        if (workResumeDto.BreakHoursTimeSpan < workResumeDto.BreakHoursToRemoveTimeSpan)
                                        {
                                            workResumeDto.RemoveBreakHour = true;

                                            //se for menor que o tempo mínimo de trabalho
                                            if (workResumeDto.EfectiveWorkHoursTimeSpan - (workResumeDto.BreakHoursToRemoveTimeSpan - workResumeDto.BreakHoursTimeSpan) <= TimeSpan.Zero)
                                            {
                                                workResumeDto.EfectiveWorkHoursTimeSpan = TimeSpan.Zero;
                                            }
                                            else
                                            {
                                                workResumeDto.EfectiveWorkHoursTimeSpan -= workResumeDto.BreakHoursToRemoveTimeSpan - workResumeDto.BreakHoursTimeSpan;
                                            }
                                        }
                                    }
                                }
                            }

                            #region verificações para sem horario
                            // Full effective time is fixed here, after the lunch deduction and
                            // before extra hours are split out of the effective time.
                            workResumeDto.FullEfectiveWorkHoursTimeSpan = workResumeDto.EfectiveWorkHoursTimeSpan;

                            // With zero expected hours from the schedule, no extra-hour split is
                            // made and the day is marked normal.
                            if (schedule.TsExpectedWorkHours == TimeSpan.Zero)//sem horário
                            {
                                AppLog.Log.Debug($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " doesnt have min work hours from schedule(" + schedule.IdSchedules + ") on date:" + Utils.DateTimeToString(date) + "!");

                                workResumeDto.Comments = workResumeDto.Comments + " || doesnt have min work hours";
                                workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;
                            }
                            else//com horário
                            {
                                AppLog.Log.Debug($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " have min work hours (" + schedule.TsExpectedWorkHours + ") from schedule(" + schedule.IdSchedules + ") on date:" + Utils.DateTimeToString(date) + "!");

                                workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;

                                #region horas extraordinárias -> horas extra ----  horas de trabalho
                                // Below the expected time, absences can make up the difference.
                                // GetAbsencesTotalTimeForDay returns the time to credit, outputs
                                // extra expected time from absences, and sets totalHoliday for
                                // SaveWorkResume.
                                if (workResumeDto.EfectiveWorkHoursTimeSpan < workResumeDto.MinWorkHoursTimeSpan)
                                {
                                    var tsAbsToAdd = GetAbsencesTotalTimeForDay(employeeAbsences, out TimeSpan tsAbsToMinWorkedHours, out totalHoliday); //ferias

                                    //processar casos de absencias que permite aumentar o minmo de horas de trabalho do dia, ou seja, não deve estar a incluir estas para o calculo de horas extraordinárias
                                    TimeSpan tsTotalTimeWorkedWithAbsToHrsExpected = workResumeDto.MinWorkHoursTimeSpan.Add(tsAbsToMinWorkedHours);

                                    //nota: para verificar que nao acrescenta mais hora pelo facto de ter ausencias
                                    if (tsAbsToAdd > tsTotalTimeWorkedWithAbsToHrsExpected)
                                    {
                                        tsAbsToAdd = tsTotalTimeWorkedWithAbsToHrsExpected;
                                    }

                                    // Example from the code's own note: expected 7h, worked 6h,
                                    // credited 1h30 gives 7h30 against 7h, so 0h30 is extra.
                                    // Effective then drops to 5h30, because effective (6h) exceeds
                                    // the extra.
                                    if (workResumeDto.EfectiveWorkHoursTimeSpan.Add(tsAbsToAdd) >= tsTotalTimeWorkedWithAbsToHrsExpected)
                                    {
                                        //4-> 7h30 - 7h -> 0h30
                                        workResumeDto.ExtraHoursTimeSpan = workResumeDto.EfectiveWorkHoursTimeSpan.Add(tsAbsToAdd).Subtract(tsTotalTimeWorkedWithAbsToHrsExpected);

                                        // Effective time is reduced only when it is larger than
                                        // the extra amount, so it never goes negative.
                                        if (workResumeDto.EfectiveWorkHoursTimeSpan > workResumeDto.ExtraHoursTimeSpan)
                                        {
                                            workResumeDto.EfectiveWorkHoursTimeSpan -= workResumeDto.ExtraHoursTimeSpan;
                                        }
                                        workResumeDto.Comments = workResumeDto.Comments + "|| Work Extra Hours";
                                        workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;
                                    }
                                    else
                                    {
                                        workResumeDto.Comments = workResumeDto.Comments + "|| not Work Expected Hours";
                                        workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationIncomplet;
                                    }
                                }
                                else if (workResumeDto.EfectiveWorkHoursTimeSpan > workResumeDto.MinWorkHoursTimeSpan)
                                {
                                    var tsAbsToAdd = GetAbsencesTotalTimeForDay(employeeAbsences, out TimeSpan tsAbsToMinWorkedHours, out totalHoliday);

                                    TimeSpan tsTotalTimeWorkedWithAbsToHrsExpected = workResumeDto.MinWorkHoursTimeSpan.Add(tsAbsToMinWorkedHours);

                                    // With a positive absence credit, extra is worked plus credit
                                    // minus raised expected time. For example, expected 7h, worked
                                    // 8h, credited 1h and no raise gives 2h extra, and effective
                                    // becomes 6h.
                                    if (tsAbsToAdd.TotalMinutes > 0 && workResumeDto.EfectiveWorkHoursTimeSpan.Add(tsAbsToAdd) >= tsTotalTimeWorkedWithAbsToHrsExpected)
                                    {
                                        workResumeDto.ExtraHoursTimeSpan = workResumeDto.EfectiveWorkHoursTimeSpan.Add(tsAbsToAdd).Subtract(tsTotalTimeWorkedWithAbsToHrsExpected);

                                        if (workResumeDto.EfectiveWorkHoursTimeSpan > workResumeDto.ExtraHoursTimeSpan)
                                        {
                                            workResumeDto.EfectiveWorkHoursTimeSpan -= workResumeDto.ExtraHoursTimeSpan;
                                        }
                                        workResumeDto.Comments = workResumeDto.Comments + "|| Work Extra Hours";
                                        workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;
                                    }
                                    else
                                    {
                                        workResumeDto.Comments = workResumeDto.Comments + "|| Work Extra Hours";
                                        workResumeDto.ExtraHoursTimeSpan = workResumeDto.EfectiveWorkHoursTimeSpan - workResumeDto.MinWorkHoursTimeSpan;
                                        workResumeDto.EfectiveWorkHoursTimeSpan -= workResumeDto.ExtraHoursTimeSpan;
                                        workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;
                                    }
                                }
                                else 
                                {
                                    workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationNormal;
                                }
                                #endregion
                            }
                            #endregion

                            //faltas
                            if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
                            {
                                VerifyFault(schedule, generalMovementsList, workResumeDto);

                                //atrasos
                                VerifyLate(employeeAbsences, generalMovementsList, schedule, workResumeDto);
                            }

                            // After VerifyLate, any non-zero late duration left on the record
                            // raises the Late flag.
                            if (TimeSpan.Zero != workResumeDto.LateTimeTimeSpan)
                            {
                                workResumeDto.Late = true;
                            }
                        }
                        else
                        {
                            //caso tenha ausencia maior
                            if (!schedule.WeekSchedule && !schedule.MonthIsento && tsTempAuxForAbsencesWithoutDiscountFromMonthlyHoursWorkInSchedule.TotalMinutes == 0)
                            {
                                workResumeDto.Fault = true;
                            }
                        }
                    }
                    else
                    {
                        // With no schedule for the day, any work done counts entirely as extra
                        // hours.
                        AppLog.Log.Info($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "CALCULATE WORK HOURS - Employee dont have any schedule selected");

                        //caso tenha movimentos
                        if (anyMovements)
                        {
                            //nota: como nao tem horario fica tudo como horas extra
                            workResumeDto.ExtraHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan = CalculateWorkHoursDto(generalMovementsList, schedule, workResumeDto.DriveHour);

                            // Only a positive total marks the day as extra hours. Zero worked time
                            // keeps the default information id.
                            if (workResumeDto.ExtraHoursTimeSpan.TotalMinutes > 0)
                            {
                                //8h -> extra hours
                                workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;//informação
                            }

                            workResumeDto.Comments += "|| employee work and dont have expected schedule";

                            // A fixed number of minutes is removed from work on days without a
                            // schedule, but only beyond the minimum. For example, with 30 to
                            // remove and a 360-minute minimum, 7h worked becomes 6h30 of full and
                            // extra time.
                            if (_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule > 0)
                            {
                                if (workResumeDto.FullEfectiveWorkHoursTimeSpan.TotalMinutes > _logic.Parameters.ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime)
                                {
                                    workResumeDto.FullEfectiveWorkHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan.Add(-TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule));

                                    workResumeDto.ExtraHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //nota: para contabilizar as horas de ausencias nas horas mensais, e não contabilizar em duplicado devido as férias
                    bool hasAbsenceWithReason = false;
                    if (vacationDto != null)
                    {
                        // A partial-day vacation (NumberDays below 1) reduces expected time by its
                        // own span. A full-day vacation sets expected time to zero.
                        if (vacationDto.NumberDays < 1)
                        {
                            hasAbsenceWithReason = true;
                            var tempStart = vacationDto.StartDate;
                            var tempEnd = vacationDto.EndDate;

                            TimeSpan tempTs = tempEnd - tempStart;

                            // A zero span or a span whose Hours component is 23 is treated as half
                            // of the schedule's expected time. For example, 8h expected gives 4h.
                            if (tempTs.TotalMinutes == 0 || tempTs.Hours == 23) //nota: flexilidade entre saídasde almoço entre calculos leva a 23:59 em vez de 12:00 etc
                            {
                                //meio dia do horário esperado
                                tempTs = new TimeSpan(schedule.TsExpectedWorkHours.Ticks / 2);
                            }
                            else if (schedule.BreaksList.Count > 1)
                            {
                                //só deduz se tiver mais que 1 lunch break
                                foreach (var pause in schedule.BreaksList)
                                {
                                    if (pause.ExitHourDate < tempEnd)
                                        tempTs -= (pause.ExitHourDate - pause.EntryHourDate);
                                }
                            }

                            // The deduction is applied and clamped. For example, 8h expected minus
                            // a 3h45 span leaves 4h15 expected.
                            workResumeDto.MinWorkHoursTimeSpan = workResumeDto.MinWorkHoursTimeSpan.Add(-tempTs);
                            if (workResumeDto.MinWorkHoursTimeSpan < TimeSpan.Zero)
                                workResumeDto.MinWorkHoursTimeSpan = TimeSpan.Zero;
                        }
                        else
                        {
                            workResumeDto.MinWorkHoursTimeSpan = TimeSpan.Zero;
                        }
                    }

                    //dar descanso de um dia completo caso seja feriado
                    if (workResumeDto.IsHoliday)
                    {
                        // On a half holiday, the remaining expected time is halved; for example,
                        // 8h becomes 4h. On a full holiday it becomes zero.
                        if (hasHalfHoliday)
                        {
                            //4horas de trabalho pago se tiver 1/2 dia na companhia
                            workResumeDto.MinWorkHoursTimeSpan = new TimeSpan(workResumeDto.MinWorkHoursTimeSpan.Ticks / 2);
                        }
                        else
                        {
                            //diminuir horário esperado do funcionário para não contabilizar mais horas
                            workResumeDto.MinWorkHoursTimeSpan = TimeSpan.Zero;
                        }
                    }

                    // Work done on these days is measured from the movements. How it splits
                    // depends on whether some expected time remains.
                    if (anyMovements)
                    {
                        workResumeDto.FullEfectiveWorkHoursTimeSpan = CalculateWorkHoursDto(generalMovementsList, schedule, workResumeDto.DriveHour);

                        // With a partial vacation or half holiday, worked time up to the remaining
                        // expected time is effective and the surplus is extra. For example, 4h
                        // expected and 5h30 worked give 1h30 extra.
                        if (hasAbsenceWithReason || hasHalfHoliday)
                        {
                            workResumeDto.EfectiveWorkHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan;
                            if (workResumeDto.EfectiveWorkHoursTimeSpan > workResumeDto.MinWorkHoursTimeSpan)
                            {
                                workResumeDto.ExtraHoursTimeSpan = workResumeDto.EfectiveWorkHoursTimeSpan - workResumeDto.MinWorkHoursTimeSpan;
                                workResumeDto.EfectiveWorkHoursTimeSpan -= workResumeDto.ExtraHoursTimeSpan;
                            }
                        }
                        else
                        {
                            // Otherwise all work, less the configured removal for days without a
                            // schedule, is extra, and effective time stays at its reset value.
                            if (_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule > 0)
                            {
                                if (workResumeDto.FullEfectiveWorkHoursTimeSpan.TotalMinutes > _logic.Parameters.ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime)
                                {
                                    workResumeDto.FullEfectiveWorkHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan.Add(-TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule));
                                }
                            }

                            workResumeDto.ExtraHoursTimeSpan = workResumeDto.FullEfectiveWorkHoursTimeSpan;
                        }

                        //8h -> extra hours
                        if (workResumeDto.ExtraHoursTimeSpan > TimeSpan.Zero)
                        {
                            workResumeDto.IdWorkInformation = AppIdentifiers.idWorkInformationExtraHours;//informação
                        }
                        workResumeDto.Comments += "|| employee work and is on vacations or in absences";
                    }
                }
                //EndDATE PROCESSING

                return SaveWorkResume(employeesWorkResumeInformation, employeeAbsences, workResumeDto, date, generalMovementsList, totalHoliday, hasHalfHoliday, schedule, tsTotalAbsencesAntesExtraHours, anyFaults);
            }
            catch (Exception e)
            {
                // Any failure is logged with the employee id and ends in false, and nothing is
                // saved for the day.
                AppLog.Log.Error($"{(_logic.UseCloud ? $"{_logic.ClientId} " : "")}" + "Error getting resumeWorkHours from employee with ID: " + employeesWorkResumeInformation.Employee.IdEmployees + "  message error: " + e.Message, e);
            }

            return false;
        }
    }
}
