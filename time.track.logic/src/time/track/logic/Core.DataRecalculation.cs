/*
 * Recalculates employees' daily time data over a date range. The RecalcData overloads reduce their
 * inputs to a list of employee Guids and a date range. The main overload loads work cities into
 * the shared auxiliary tables and deletes the range's system faults, extra hours and exceptions.
 * It then builds work resume information per employee and walks each employee day by day. For each
 * day it resumes work hours, then recalculates contingents and their reason values. Errors are
 * logged, with the client id first when cloud mode is on, and are not rethrown.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.domain;
using track.application.Dtos;
using track.infrastructure.logging;
using track.application.Dtos.Helpers;

#endregion Imports

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Returns an empty list when the employee has no schedule; otherwise it fills in the date
        /// and tolerance fields on each break of the schedule.
        /// </summary>
        private List<BreakDto> GetScheduleBreaks(ScheduleDto schedule)
        {
            var scheduleBreaks = new List<BreakDto>();

            if (schedule.EmployeeHasSchedule)
            {
                scheduleBreaks = _logic.AuxiliarTables.Breaks.Where(x => x.IdSchedules == schedule.IdSchedules).ToList()
                                 ?? new List<BreakDto>();

                foreach (var sBreak in scheduleBreaks)
                {
                    // Ajuste de fechas
                    sBreak.EntryHourDate = SharedUtils.CorrectDate(sBreak.EntryHour,
                        schedule.StartOfDay, schedule.EndOfDay);
                    sBreak.ExitHourDate = SharedUtils.CorrectDate(sBreak.ExitHour,
                        schedule.StartOfDay, schedule.EndOfDay);

                    // Intervalos con tolerancia
                    sBreak.StartEntryHourDate = sBreak.EntryHourDate.Add(-sBreak.StartEntryHour.TimeOfDay);
                    sBreak.StopEntryHourDate = sBreak.EntryHourDate.Add(sBreak.StopEntryHour.TimeOfDay);
                    sBreak.StartExitHourDate = sBreak.ExitHourDate.Add(-sBreak.StartExitHour.TimeOfDay);
                    sBreak.StopExitHourDate = sBreak.ExitHourDate.Add(sBreak.StopExitHour.TimeOfDay);
                    // TsInterval is the span from scheduled entry to exit (13:00 to 14:00 gives
                    // one hour), while TsDuration comes from the separate Duration field.
                    sBreak.TsInterval = sBreak.ExitHourDate - sBreak.EntryHourDate;
                    sBreak.TsDuration = sBreak.Duration.TimeOfDay;
                }
            }

            return scheduleBreaks;
        }

        /// <summary>
        /// Uses a new EmployeeParameters instance on each call, so no parameter state is shared
        /// between calls.
        /// </summary>
        public EmployeeParameterSettings GetEmployeeParametersDto(EmployeeDto employee)
        {
            var employeeParameters = new EmployeeParameters(_logic);
            employeeParameters.GetEmployeeParameters(employee);
            return employeeParameters.EmployeeParametersDto;
        }

        public void SaveEmployeeParametersDto(EmployeeParameterSettings employeeParametersDto, EmployeeDto employee)
        {
            var employeeParameters = new EmployeeParameters(_logic);
            // The DTO must be loaded into the instance before SaveEmployeeParameters, which saves
            // from that loaded state.
            employeeParameters.LoadParameters(employeeParametersDto);
            employeeParameters.SaveEmployeeParameters(employee);
        }

        /// <summary>
        /// Chooses the source of employees in order: an explicit idEmployeesList, then the
        /// DataTable's idEmployees column, then the single idEmployees string, then
        /// selectedIdEmployees.
        /// </summary>
        public void RecalcData(DataTable dtEmployees, string idEmployees, DateTime startDate, DateTime endDate, bool recalcMovements = false, System.Collections.ArrayList selectedIdEmployees = null, List<Guid> idEmployeesList = null)
        {
            if (idEmployeesList == null)
            {
                idEmployeesList = new List<Guid>();

                if (dtEmployees != null && dtEmployees.Rows.Count > 0)
                {
                    // Field<Guid> requires the idEmployees column to hold Guid values.
                    idEmployeesList = dtEmployees.AsEnumerable().Select(x => x.Field<Guid>("idEmployees")).ToList();
                }
                else if (!string.IsNullOrEmpty(idEmployees))
                {
                    idEmployeesList.Add(Guid.Parse(idEmployees));
                }
                else if (selectedIdEmployees.Count > 0)
                {
                    // Each selected entry is cast to string and parsed, so a value that is not a
                    // valid Guid throws FormatException.
                    idEmployeesList = selectedIdEmployees.Cast<string>().Select(Guid.Parse).ToList();
                }
            }

            RecalcData(idEmployeesList, startDate, endDate, recalcMovements);
        }

        public void RecalcData(Guid idEmployee, DateTime date, bool recalcMovements = false)
        {
            // A single day passes the same date as start and end; the main overload then widens
            // the end to cover that whole day.
            RecalcData(new List<Guid>{ idEmployee }, date, date, recalcMovements);
        }

        public void RecalcData(Guid idEmployee, DateTime startDate, DateTime endDate, bool recalcMovements = false)
        {
            RecalcData(new List<Guid> { idEmployee }, startDate, endDate, recalcMovements);
        }

        public void RecalcData(List<Guid> idEmployeesList, DateTime date, bool recalcMovements)
        {
            RecalcData(idEmployeesList, date, date, recalcMovements);
        }

        public void RecalcData(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool recalcMovements)
        {
            try
            {
                // Returns with no deletions when no employees are given.
                if (idEmployeesList == null || idEmployeesList.Count == 0)
                {
                    return;
                }

                // Start is cut to midnight so the day walk begins at a whole day.
                startDate = startDate.Date;
                endDate = SharedUtils.GetEndDay(endDate);

                // Cargar la información relacionada con las ciudades de trabajo, para evitar cálculos innecesarios en las siguientes funciones.
                _logic.AuxiliarTables.EmployeeWorkCities = _logic.Database.GetAllEmployeeWorkCityDto();

                // Faults, extra hours and exceptions in the range are deleted before rebuilding,
                // so the recalculation writes them again instead of adding duplicates.
                _logic.Database.DeleteAllEmployeesSystemFaultsDto(idEmployeesList, startDate, SharedUtils.GetEndDay(endDate));
                _logic.Database.DeleteExtraHoursFromEmployeeOnPeriodDto(idEmployeesList, startDate, endDate);
                _logic.Database.DeleteExceptionsDto(idEmployeesList, startDate, endDate);

                var employeesWorkResumeInformationList = BuildEmployeesDataToWorkResume(idEmployeesList, startDate, endDate, recalcMovements);

                // Each employee is handled inside its own try block, so one employee's error does
                // not stop the others.
                foreach (var employeesWorkResumeInformation in employeesWorkResumeInformationList)
                {
                    RecalcEmployeeData(employeesWorkResumeInformation, startDate, endDate);
                }
            }
            catch (Exception exception)
            {
                // The exception is only logged, so callers get no sign that the recalculation
                // failed.
                AppLog.Log.Error($@"{(_logic.UseCloud ? $@"{_logic.ClientId} " : "")}", exception);
            }
        }

        private void RecalcEmployeeData(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime startDate, DateTime endDate)
        {
            try
            {
                startDate = startDate.Date;
                // End becomes 23:59:59 of its day.
                endDate = endDate.Date.AddDays(1).AddSeconds(-1);

                // Start moves in whole days from midnight, and the one-minute margin does not add
                // a day, so a three-day range gives three passes.
                while (startDate <= endDate.Date.AddMinutes(1))
                {
                    // Days after today are never processed.
                    if (startDate > DateTime.Now.Date)
                        break;

                    ResumeWorkHours(employeesWorkResumeInformation, startDate); // Registos de ponto

                    // Contingentes
                    try
                    {
                        if (employeesWorkResumeInformation.EmployeeContingentList != null && employeesWorkResumeInformation.EmployeeContingentList.Count > 0)
                        {
                            CalcEmployeeContingent(employeesWorkResumeInformation.Employee, employeesWorkResumeInformation.EmployeeContingentList, startDate);

                            foreach (var contingent in employeesWorkResumeInformation.EmployeeContingentList)
                            {
                                // Reasons are read from the database for every contingent on every
                                // day of the range.
                                var reasonOfContingentList = _logic.Database.GetReasonContingentListDtoByContingent(contingent.IdContingent);

                                if (reasonOfContingentList != null && reasonOfContingentList.Count > 0)
                                {
                                    foreach (var reason in reasonOfContingentList)
                                    {
                                        RecalcEmployeeContingentValues(employeesWorkResumeInformation.Employee.IdEmployees, startDate, reason.IdReasons);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        AppLog.Log.Error($@"{(_logic.UseCloud ? $@"{_logic.ClientId} " : "")}", exception);
                    }

                    startDate = startDate.AddDays(1);
                }
            }
            catch (Exception exception)
            {
                AppLog.Log.Error($@"{(_logic.UseCloud ? $@"{_logic.ClientId} " : "")}", exception);
            }
        }

        // Faltas justificadas mensalizadas
        private void AddMonthAbsence(Guid idEmployees, DateTime date)
        {
            try
            {
                // Runs only on the first of a month, and only when the monthly absence parameter
                // is on; it then checks the previous month.
                if (_logic.Parameters.ParametersDto.AddMonthlyAbsence && (date.Day == 1))
                {
                    // For the first of March, this gives the first of February and a month end of
                    // 23:59:59 on the last day of February.
                    var dateMonthBefore = new DateTime(date.AddMonths(-1).Year, date.AddMonths(-1).Month, 1);
                    var dateEndMonth = dateMonthBefore.AddMonths(1).AddSeconds(-1);
                    var workResumeList = _logic.Database.GetWorkResumeListDto(new List<Guid> { idEmployees }, dateMonthBefore, dateEndMonth);

                    // Both totals are counted in minutes.
                    var expectedHours = 0;
                    var workHours = 0;

                    CalculateWorkAndExpectedHours(workResumeList, ref expectedHours, ref workHours);
                    AdjustWorkHoursForAbsences(idEmployees, dateMonthBefore, dateEndMonth, ref workHours);

                    // A negative diff means too few minutes were worked. For example, 9600
                    // expected and 9480 worked give -120.
                    var diff = (workHours - expectedHours);

                    if (diff < 0)
                    {
                        var diffTimeSpan = TimeSpan.FromMinutes(diff * (-1));

                        // Only a shortfall under one day (1440 minutes) becomes an absence; a
                        // larger one records nothing.
                        if (diffTimeSpan.Days < 1)
                        {
                            // The absence ends at the month's last second and starts diff minutes
                            // earlier. For 120 minutes, that is 21:59:59 to 23:59:59.
                            AddAbsence(idEmployees, AppIdentifiers.idReasonsMonthAbsence, dateEndMonth.Date, dateEndMonth.AddMinutes(diff), dateEndMonth, diffTimeSpan, "", _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults, true, "", true, "");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                AppLog.Log.Error($@"{(_logic.UseCloud ? $@"{_logic.ClientId} " : "")}", exception);
            }
        }

        /// <summary>
        /// Adds to the caller's totals rather than resetting them, and a null list leaves them
        /// unchanged. The int cast drops fractional minutes.
        /// </summary>
        private void CalculateWorkAndExpectedHours(List<WorkResumeDto> workResumeList, ref int expectedHours, ref int workHours)
        {
            if (workResumeList != null)
            {
                foreach (var workResume in workResumeList)
                {
                    expectedHours += (int)workResume.MinWorkHoursTimeSpan.TotalMinutes;
                    workHours += (int)workResume.EfectiveWorkHoursTimeSpan.TotalMinutes;

                    // Extra hours count as work unless FullEffectiveHours is set.
                    if (!_logic.Parameters.ParametersDto.FullEffectiveHours)
                    {
                        workHours += (int)workResume.ExtraHoursTimeSpan.TotalMinutes;
                    }
                }
            }
        }

        /// <summary>
        /// Only absences whose reason has CountToEffectiveHours add to the worked minutes, as
        /// Hours*60+Minutes.
        /// </summary>
        private void AdjustWorkHoursForAbsences(Guid idEmployees, DateTime dateMonthBefore, DateTime dateEndMonth, ref int workHours)
        {
            var absences = _logic.Database.GetAbsencesWithReasonListDto(new List<Guid> { idEmployees }, dateMonthBefore, dateEndMonth, null, 0, 1, false);

            if (absences != null)
            {
                foreach (var absence in absences)
                {
                    if (absence.Reason.CountToEffectiveHours)
                    {
                        workHours += (absence.Absence.Hours * 60) + absence.Absence.Minutes;
                    }
                }
            }
        }
        
        private void DiscountVacationsDayIfWork(Guid idEmployees, WorkResumeDto workResume, bool haveMovs, DateTime date, VacationDto vacationOfDay)
        {
            // All five conditions must hold: a vacation day, the parameter on, movements present,
            // and a vacation of at least one day.
            if (workResume.IsOnVacancies && _logic.Parameters.ParametersDto.DiscountVacationsIfWork && haveMovs && vacationOfDay != null && vacationOfDay.NumberDays >= 1)
            {
                // The vacation is deleted first, and its days are then returned to the yearly
                // resume.
                _logic.Database.DeleteVacationDto(vacationOfDay.IdVacations);

                var vacationResume = _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployees, date.Year);

                if (vacationResume != null)
                {
                    // For example, Used 10 with a one-day vacation becomes 9.
                    vacationResume.Used -= vacationOfDay.NumberDays;
                    _logic.Database.UpdateVacationResumeDto(vacationResume);
                }

                workResume.IsOnVacancies = false;
                vacationOfDay = null;
            }
        }
    }
}
