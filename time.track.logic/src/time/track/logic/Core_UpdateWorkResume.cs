/*
 * Recalculates per-day summary data for an employee and keeps the hour package in step with it.
 * UpdateAbsencesInfo turns a day's absences into display strings, colours and a fault flag, then
 * saves the day record. ResumePackageHours picks a daily, weekly or monthly computation from the
 * schedule and writes one period record to the database. Each path that gets that far then calls
 * UpdateHoursPackageTable, which rebuilds the month balance from those records, the capped balance
 * carried from the month before and manual adjustments. The holiday helpers supply the day-of-week
 * text and holiday checks used along the way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        #region Verify Absences Information

        /// <summary>
        /// Only absences that have a reason and are approved both ways (Approved and
        /// ApprovedBySuperior) appear in the four description strings, each joined with " | ". The
        /// fault flag instead looks at every absence with a reason, approved or not. The day record
        /// is saved last, so all fields are written together in one update.
        /// </summary>
        public void UpdateAbsencesInfo(WorkResumeDto workResume, DateTime date, List<AbsenceWithReasonDto> listAbsencesOfDay)
        {
            // Hours and minutes are padded to two digits, so two approved absences give "Name -
            // 01:05 | Other - 00:30"; an hours value of 100 or more shows all its digits.
            workResume.AbsenceDescription = string.Join(" | ", listAbsencesOfDay
                .Where(a => a.Reason != null && a.Absence.Approved && a.Absence.ApprovedBySuperior)
                .Select(a => string.Format("{0} - {1:D2}:{2:D2}",
                    a.Reason.Name,
                    a.Absence.Hours,
                    a.Absence.Minutes)));

            // Same entries as above with the absence comments added in parentheses, e.g. "Name -
            // 01:05 (text)".
            workResume.AbsenceDescriptionDetails = string.Join(" | ", listAbsencesOfDay
                .Where(a => a.Reason != null && a.Absence.Approved && a.Absence.ApprovedBySuperior)
                .Select(a => string.Format("{0} - {1:D2}:{2:D2} ({3})",
                    a.Reason.Name,
                    a.Absence.Hours,
                    a.Absence.Minutes,
                    a.Absence.Comments)));

            // Reason code and name only, without any time.
            workResume.AbsenceDescriptionCode = string.Join(" | ", listAbsencesOfDay
                .Where(a => a.Reason != null && a.Absence.Approved && a.Absence.ApprovedBySuperior)
                .Select(a => a.Reason.Code + " - " + a.Reason.Name));

            workResume.AbsenceDescriptionOnlyName = string.Join(" | ", listAbsencesOfDay
                .Where(a => a.Reason != null && a.Absence.Approved && a.Absence.ApprovedBySuperior)
                .Select(a => a.Reason.Name));

            // DetermineColors is given an empty movement list, so only the absences and the date
            // are supplied to it here.
            DetermineColors(listAbsencesOfDay, workResume, date, new List<MovementDto>());

            // IsSystemFault is called with false here but with true in the hour package code. The
            // day is a fault when at least one absence reason qualifies, whether or not it is
            // approved.
            workResume.Fault = listAbsencesOfDay.Where(x => x.Reason != null && SharedUtils.IsSystemFault(x.Reason.IdReasons, false)).Count() > 0;

            // Persists every field set above; nothing is written if an earlier step throws.
            _logic.Database.UpdateWorkResumeDto(workResume);
        }


        #endregion

        #region Verify HourPackage

        /// <summary>
        /// Returns the day-of-week text that the hour package code compares with
        /// HourPackageDayToUse. The holiday flag passed on is true only when holidays are not
        /// treated as normal days and the date is a holiday for the employee. When
        /// HolidayAsNormalDayIfEmployeeHasSchedule is set, VerifyHolidays is not called at all
        /// because of the short-circuit.
        /// </summary>
        public string GetDayOfWeek(Guid idEmployees, DateTime date)
        {
            return SharedUtils.GetDayOhWeek(!_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && VerifyHolidays(date, idEmployees), date);
        }

        /// <summary>
        /// Keeps the hour package after a day is recalculated. A schedule kept by week or by month
        /// is summed over that period; otherwise the day's record holds the minutes worked beyond
        /// the expected hours (or missing from them), within the day limits of the parameters.
        /// Returns false when the employee has no hour package.
        /// </summary>
        public bool ResumePackageHours(DateTime date, EmployeeDto employee, ScheduleDto schedule, WorkResumeDto workResume, EmployeeParameterSettings employeeParameters, List<AbsenceWithReasonDto> absences)
        {
            // Any missing argument, or a disabled package, returns false before anything is read
            // or written.
            if (employee == null || schedule == null || workResume == null || employeeParameters == null || !employeeParameters.HoursPackage)
                return false;

            // A monthly schedule takes priority over a weekly one. Both return their own result
            // and skip the daily record below.
            if (schedule.MonthIsento)
                return ResumePackageHoursMonth(employee, date, schedule, employeeParameters);
            if (schedule.WeekSchedule)
                return ResumePackageHoursWeek(employee, date, schedule, employeeParameters);

            // When PackageHourDay is off the total stays zero, so an existing day record is reset
            // to zero and no new one is added.
            int total = 0;
            if (employeeParameters.PackageHourDay)
            {
                TimeSpan worked = workResume.FullEfectiveWorkHoursTimeSpan;
                // Night work can be left out of the worked time, which lowers the surplus for the
                // day.
                if (employeeParameters.HourPackageNotCountNightWork)
                    worked -= workResume.NightWorkTimeSpan;

                // Absences that are not system faults excuse their time, unless the package is
                // to pay for them.
                TimeSpan expected = workResume.MinWorkHoursTimeSpan;
                if (!employeeParameters.HourPackageUseAutomaticallyAbsences && absences != null)
                {
                    // Each absence must carry a Reason, since its IdReasons is read without a null
                    // check.
                    foreach (var absence in absences.Where(x => !SharedUtils.IsSystemFault(x.Reason.IdReasons, true)))
                        expected -= new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                }

                // The int cast truncates fractions of a minute toward zero; e.g. worked 9:30
                // against an expected 8:00 gives 90.
                total = (int)(worked - expected).TotalMinutes;
                // Exactly zero skips both branches. In the negative branch, -120 with both
                // negative flags set and a limit of -60 becomes -60, and with either flag off it
                // becomes 0.
                if (total > 0)
                {
                    // Positive minutes are cut in order: below the minimum they count as nothing,
                    // then they are capped, then scaled. Example: 90 with minimum 30, maximum 60
                    // and percent 150 becomes 60, then 60*150/100 = 90. The integer division
                    // truncates, so 7 minutes at 50 percent give 3.
                    if (total < employeeParameters.HourPackageMinDayMinutes)
                        total = 0;
                    if (employeeParameters.HourPackageMaxDayMinutes > 0 && total > employeeParameters.HourPackageMaxDayMinutes)
                        total = employeeParameters.HourPackageMaxDayMinutes;
                    if (employeeParameters.HoursPackagePercent > 0)
                        total = total * employeeParameters.HoursPackagePercent / 100;
                }
                else if (total < 0)
                {
                    // Missing time is taken from the package only when negative values are allowed;
                    // a negative day limit is a floor.
                    if (!employeeParameters.HoursPackageNegativeValues || !employeeParameters.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork)
                        total = 0;
                    else if (employeeParameters.HourPackageMaxDayMinutesNegative < 0 && total < employeeParameters.HourPackageMaxDayMinutesNegative)
                        total = employeeParameters.HourPackageMaxDayMinutesNegative;
                }
            }

            // As for a week or a month: a record is added only for a non-zero total, and an existing
            // one is updated even back to zero.
            var hourPackageResume = _logic.Database.GetHourPackageResumeListDto(new List<Guid> { employee.IdEmployees }, date.Date, date.Date.AddDays(1).AddSeconds(-1)).FirstOrDefault();
            // Only the first record found between midnight and 23:59:59 of the day is used. A new
            // record takes its approval and justification flags from the parameters, and
            // UpdateHoursPackageTable counts it only when both are set.
            if (hourPackageResume == null)
            {
                if (total != 0)
                {
                    _logic.Database.AddHourPackageResumeDto(new HourPackageResumeDto
                    {
                        IdEmployee = employee.IdEmployees,
                        Total = total,
                        Date = date.Date,
                        Day = date.Day,
                        Month = date.Month,
                        Year = date.Year,
                        Approved = employeeParameters.HoursPackageAutomaticallyApproved,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = !employeeParameters.HourPackageNeedEmployeeJustification
                    });
                }
            }
            else if (hourPackageResume.Total != total)
            {
                hourPackageResume.Total = total;
                _logic.Database.UpdateHourPackageResumeDto(hourPackageResume);
            }

            // The month balance is rebuilt after every recalculation, even when the day record did
            // not change.
            UpdateHoursPackageTable(employee, date, employeeParameters);
            return true;
        }

        /// <summary>
        /// Computes the package for the Monday-to-Sunday week containing date and stores it as one
        /// record stamped with the week's last second. The weekly minimum is lowered for days on
        /// another schedule, vacations, weekday holidays and absences that are not system faults,
        /// and worked time is then compared with it. Returns false, writing nothing, when no
        /// schedules can be loaded.
        /// </summary>
        public bool ResumePackageHoursWeek(EmployeeDto employee, DateTime date, ScheduleDto schedule, EmployeeParameterSettings employeeParameters)
        {
            DateTime dateIni = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            DateTime dateEnd = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

            // DayOfWeek has exactly seven values, so the default case is not reached. A Wednesday
            // moves the start back two days and the end forward four, to Sunday 23:59:59.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    dateIni = dateIni.AddDays(0);
                    dateEnd = dateEnd.AddDays(6);
                    break;
                case DayOfWeek.Tuesday:
                    dateIni = dateIni.AddDays(-1);
                    dateEnd = dateEnd.AddDays(5);
                    break;
                case DayOfWeek.Wednesday:
                    dateIni = dateIni.AddDays(-2);
                    dateEnd = dateEnd.AddDays(4);
                    break;
                case DayOfWeek.Thursday:
                    dateIni = dateIni.AddDays(-3);
                    dateEnd = dateEnd.AddDays(3);
                    break;
                case DayOfWeek.Friday:
                    dateIni = dateIni.AddDays(-4);
                    dateEnd = dateEnd.AddDays(2);
                    break;
                case DayOfWeek.Saturday:
                    dateIni = dateIni.AddDays(-5);
                    dateEnd = dateEnd.AddDays(1);
                    break;
                case DayOfWeek.Sunday:
                    dateIni = dateIni.AddDays(-6);
                    dateEnd = dateEnd.AddDays(0);
                    break;
                default:
                    break;
            }

            TimeSpan minMonthWorkHours = TimeSpan.FromMinutes(schedule.MinutesMinWeekWorkHours);
            // Only the time-of-day part of the tolerance is used, so it is always under 24 hours.
            TimeSpan toleranceMonthIsento = schedule.ToleranceWeekIsento.TimeOfDay;
            List<Guid> idEmployeesList = new List<Guid> { employee.IdEmployees };

            // All three lists are read once for the whole week; each day is then matched against
            // them in memory by its exact date.
            List<HourPackageResumeDto> hourPackageResumeList = _logic.Database.GetHourPackageResumeListDto(idEmployeesList, dateIni, dateEnd);
            List<AbsenceWithReasonDto> listAbsences = _logic.Database.GetAbsencesWithReasonListDto(idEmployeesList, dateIni, dateEnd);
            List<WorkResumeDto> workResumeList = _logic.Database.GetWorkResumeListDto(idEmployeesList, dateIni, dateEnd);

            // The weekly minimum is shared evenly over five weekdays; e.g. 2400 minutes are 40
            // hours, which gives 8 hours per weekday.
            double hoursAWeekDay = minMonthWorkHours.TotalHours / 5d;

            //schedules optimization
            var allSchedules = GetSchedulesDictionary(employee.IdEmployees, dateIni, dateEnd, false);

            // Without a schedule dictionary nothing is written, not even the month balance.
            if (allSchedules == null)
            {
                return false;
            }
            //fim schedules optimization

            //DesconsiderarFeriasAntigas
            if (dateIni.Month < date.Month)
            {
                // Runs when the week's start has a lower month number than date. Leading days with
                // no schedule are dropped from the week, and each dropped weekday removes one
                // weekday share from the minimum. The loop stops once it reaches date. Moving
                // dateIni here also moves where the day loop below begins.
                while ((!allSchedules.ContainsKey(dateIni) || !allSchedules[dateIni].EmployeeHasSchedule) && dateIni < date)
                {
                    // Only Monday to Friday carry a share; skipped weekend days leave the minimum
                    // as it is.
                    if (dateIni.DayOfWeek == DayOfWeek.Monday || dateIni.DayOfWeek == DayOfWeek.Tuesday || dateIni.DayOfWeek == DayOfWeek.Wednesday || dateIni.DayOfWeek == DayOfWeek.Thursday || dateIni.DayOfWeek == DayOfWeek.Friday)
                    {
                        minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(hoursAWeekDay));
                    }

                    dateIni = dateIni.AddDays(1);
                }
            }
            //fim DesconsiderarFeriasAntigas

            //schedules optimization
            var auxDate = dateIni;
            // auxDate starts at midnight and dateEnd is 23:59:59, so every day through Sunday is
            // visited once. Days missing from the dictionary get no adjustment.
            while (auxDate < dateEnd)
            {
                if (allSchedules.ContainsKey(auxDate.Date))
                {
                    var schedules = allSchedules[auxDate.Date];

                    if (schedules.EmployeeHasSchedule)
                    {
                        // The ids are compared as strings. A day on another schedule is treated as
                        // outside this package: its weekday share leaves the minimum and the
                        // remaining checks are skipped, even on Saturday or Sunday.
                        if (schedules.IdSchedules.ToString() != schedule.IdSchedules.ToString())
                        {
                            minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(hoursAWeekDay));
                            auxDate = auxDate.AddDays(1);
                            continue;
                        }
                    }

                    HourPackageResumeDto hourPackageResumeDay = hourPackageResumeList.FirstOrDefault(x => x.Date == auxDate);

                    // Day records inside the week are reset to zero so that only the record
                    // stamped at the week's end carries the total. UpdateHoursPackageTable sums
                    // every qualifying record of the month, so a leftover day value would be added
                    // on top of the week total.
                    if (hourPackageResumeDay != null && hourPackageResumeDay.Total != 0)
                    {
                        hourPackageResumeDay.Total = 0;
                        _logic.Database.UpdateHourPackageResumeDto(hourPackageResumeDay);
                    }

                    string dayOfWeek = GetDayOfWeek(employee.IdEmployees, auxDate);

                    // Absences are matched by their process date falling within the day. Those
                    // that are not system faults lower the minimum by their hours and minutes, but
                    // only on days listed in HourPackageDayToUse.
                    foreach (AbsenceWithReasonDto absence in listAbsences.Where(x => auxDate <= x.Absence.DateOfProccess && x.Absence.DateOfProccess <= auxDate.AddDays(1).AddSeconds(-1)))
                    {
                        if (!SharedUtils.IsSystemFault(absence.Reason.IdReasons, true))
                        {
                            if (employeeParameters.HourPackageDayToUse.Contains(dayOfWeek))
                            {
                                minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(absence.Absence.Hours));
                                minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromMinutes(absence.Absence.Minutes));
                            }
                        }
                    }

                    var workResume = workResumeList.FirstOrDefault(x => x.Date == auxDate);

                    // A vacation day removes one weekday share, again only when the day is listed
                    // in HourPackageDayToUse.
                    if (workResume != null && workResume.IsOnVacancies && employeeParameters.HourPackageDayToUse.Contains(dayOfWeek))
                    {
                        minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(hoursAWeekDay));
                    }

                    // Weekday holidays remove one share whatever HourPackageDayToUse holds; e.g.
                    // one such holiday takes a 40-hour minimum down to 32.
                    if (auxDate.DayOfWeek != DayOfWeek.Sunday && auxDate.DayOfWeek != DayOfWeek.Saturday)
                    {
                        if (VerifyHolidays(auxDate, employee.IdEmployees))
                        {
                            minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(hoursAWeekDay));
                        }
                    }
                }

                auxDate = auxDate.AddDays(1);
            }
            //schedules optimization

            int totalWorkMinutes = 0;

            // Worked time is summed over every loaded day record of the week whose day text is in
            // HourPackageDayToUse, including days skipped above for another schedule.
            foreach (var x in workResumeList)
            {
                if (employeeParameters.HourPackageDayToUse.Contains(GetDayOfWeek(employee.IdEmployees, x.Date)))
                {
                    totalWorkMinutes += (int)x.FullEfectiveWorkHoursTimeSpan.TotalMinutes;
                }
            }

            // Example: 2500 minutes worked against a reduced minimum of 32 hours (1920 minutes)
            // gives 580. A negative result means missing time and is stored as it is.
            int hourPackageTotal = (int)(totalWorkMinutes - minMonthWorkHours.TotalMinutes);

            // A positive total loses the tolerance and stops at zero: 580 with a 30-minute
            // tolerance gives 550, while 20 gives 0. Negative totals are not touched.
            if (hourPackageTotal > 0 && toleranceMonthIsento.TotalMinutes > 0)
            {
                hourPackageTotal = (int)(hourPackageTotal - toleranceMonthIsento.TotalMinutes);
                if (hourPackageTotal < 0)
                {
                    hourPackageTotal = 0;
                }
            }

            // The week record is found by its exact end stamp, Sunday 23:59:59, so a record with
            // any other time is not matched.
            HourPackageResumeDto hourPackageResume = hourPackageResumeList.FirstOrDefault(x => x.Date == dateEnd);

            // As in the daily case, a zero total adds nothing, while an existing record is
            // updated, even back to zero.
            if (hourPackageResume == null)
            {
                if (hourPackageTotal != 0)
                {
                    hourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = employee.IdEmployees,
                        Total = hourPackageTotal,
                        Date = dateEnd,
                        Day = dateEnd.Day,
                        Month = dateEnd.Month,
                        Year = dateEnd.Year,
                        Approved = employeeParameters.HoursPackageAutomaticallyApproved,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = !employeeParameters.HourPackageNeedEmployeeJustification
                    };

                    _logic.Database.AddHourPackageResumeDto(hourPackageResume);
                }
            }
            else
            {
                if (hourPackageResume.Total != hourPackageTotal)
                {
                    hourPackageResume.Total = hourPackageTotal;
                    _logic.Database.UpdateHourPackageResumeDto(hourPackageResume);
                }
            }

            //Atualizar tabela bancoHoras
            UpdateHoursPackageTable(employee, date, employeeParameters);

            return true;
        }

        /// <summary>
        /// Same scheme as the week, over the calendar month. The minimum is shared over the month's
        /// business days. Absences and vacations lower it on every day, with no HourPackageDayToUse
        /// filter, and worked time is summed over all days. The result is stored in one record
        /// stamped with the month's last second.
        /// </summary>
        public bool ResumePackageHoursMonth(EmployeeDto employee, DateTime date, ScheduleDto schedule, EmployeeParameterSettings employeeParameters)
        {
            DateTime dateIni = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
            DateTime dateEnd = dateIni.AddMonths(1).AddSeconds(-1);

            DateTime defMonthWorkHours = schedule.MinMonthWorkHours;
            // The minimum is held as a DateTime, so its length is its distance from a base date
            // picked by the stored year.
            DateTime baseMonthWorkHours = schedule.MinMonthWorkHours.Year == 2000 ? SharedUtils.GetMinimunDate() : new DateTime(2001, 1, 1);
            TimeSpan minMonthWorkHours = defMonthWorkHours - baseMonthWorkHours;

            TimeSpan toleranceMonthIsento = schedule.ToleranceMonthIsento.TimeOfDay;

            DateTime[] holidays = new DateTime[] { };
            // An empty holiday array is passed, so the divisor counts holidays as business days;
            // they are taken off later, day by day.
            int businessDays = Utils.BusinessDaysUntil(dateIni, dateEnd, holidays);

            // e.g. 160 hours over 20 business days gives 8 hours a day.
            double hoursADay = minMonthWorkHours.TotalHours / businessDays;

            //schedules optimization
            var allSchedules = GetSchedulesDictionary(employee.IdEmployees, dateIni, dateEnd, false);

            if (allSchedules == null)
            {
                return false;
            }
            //fim schedules optimization

            List<Guid> idEmployeesList = new List<Guid> { employee.IdEmployees };

            List<HourPackageResumeDto> hourPackageResumeList = _logic.Database.GetHourPackageResumeListDto(idEmployeesList, dateIni, dateEnd);
            List<AbsenceWithReasonDto> listAbsences = _logic.Database.GetAbsencesWithReasonListDto(idEmployeesList, dateIni, dateEnd);
            List<WorkResumeDto> workResumeList = _logic.Database.GetWorkResumeListDto(idEmployeesList, dateIni, dateEnd);

            //schedules optimization
            var auxDate = dateIni;
            // Every day from the 1st to the last of the month is visited. The steps per day match
            // the weekly method, except that absences and vacations count on every day.
            while (auxDate < dateEnd)
            {
                if (allSchedules.ContainsKey(auxDate.Date))
                {
                    var schedules = allSchedules[auxDate.Date];

                    if (schedules.EmployeeHasSchedule)
                    {
                        // A day on another schedule drops one day share and skips the rest of its
                        // checks, weekends included.
                        if (schedules.IdSchedules.ToString() != schedule.IdSchedules.ToString())
                        {
                            minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(hoursADay));
                            auxDate = auxDate.AddDays(1);
                            continue;
                        }
                    }

                    HourPackageResumeDto hourPackageResumeDay = hourPackageResumeList.FirstOrDefault(x => x.Date == auxDate);

                    if (hourPackageResumeDay != null && hourPackageResumeDay.Total != 0)
                    {
                        hourPackageResumeDay.Total = 0;
                        _logic.Database.UpdateHourPackageResumeDto(hourPackageResumeDay);
                    }

                    var absencesOfDay = listAbsences.Where(x => auxDate <= x.Absence.DateOfProccess && x.Absence.DateOfProccess <= auxDate.AddDays(1).AddSeconds(-1));

                    foreach (var absence in absencesOfDay)
                    {
                        if (!SharedUtils.IsSystemFault(absence.Reason.IdReasons, true))
                        {
                            minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(absence.Absence.Hours));
                            minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromMinutes(absence.Absence.Minutes));
                        }
                    }

                    var workResume = workResumeList.FirstOrDefault(x => x.Date == auxDate);

                    if (workResume != null && workResume.IsOnVacancies)
                    {
                        minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(hoursADay));
                    }

                    if (auxDate.DayOfWeek != DayOfWeek.Sunday && auxDate.DayOfWeek != DayOfWeek.Saturday)
                    {
                        // The string overload is used here, which parses the id back to a Guid.
                        if (VerifyHolidays(auxDate, employee.IdEmployees.ToString()))
                        {
                            minMonthWorkHours = minMonthWorkHours.Subtract(TimeSpan.FromHours(hoursADay));
                        }
                    }
                }

                auxDate = auxDate.AddDays(1);
            }
            //schedules optimization

            int totalWorkMinutes = 0;

            // Unlike the weekly method, every loaded day record of the month counts, whatever its
            // day of the week.
            foreach (var x in workResumeList)
            {
                totalWorkMinutes += (int)x.FullEfectiveWorkHoursTimeSpan.TotalMinutes;
            }

            int hourPackageTotal = (int)(totalWorkMinutes - minMonthWorkHours.TotalMinutes);

            // e.g. 600 minutes over with a 60-minute tolerance becomes 540, and 45 over becomes 0.
            if (hourPackageTotal > 0 && toleranceMonthIsento.TotalMinutes > 0)
            {
                hourPackageTotal = (int)(hourPackageTotal - toleranceMonthIsento.TotalMinutes);
                if (hourPackageTotal < 0)
                {
                    hourPackageTotal = 0;
                }
            }

            // Matched on the exact end stamp, the last day of the month at 23:59:59.
            HourPackageResumeDto hourPackageResume = hourPackageResumeList.FirstOrDefault(x => x.Date == dateEnd);

            if (hourPackageResume == null)
            {
                if (hourPackageTotal != 0)
                {
                    hourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = employee.IdEmployees,
                        Total = hourPackageTotal,
                        Date = dateEnd,
                        Day = dateEnd.Day,
                        Month = dateEnd.Month,
                        Year = dateEnd.Year,
                        Approved = employeeParameters.HoursPackageAutomaticallyApproved,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = !employeeParameters.HourPackageNeedEmployeeJustification
                    };

                    _logic.Database.AddHourPackageResumeDto(hourPackageResume);
                }
            }
            else
            {
                if (hourPackageResume.Total != hourPackageTotal)
                {
                    hourPackageResume.Total = hourPackageTotal;
                    _logic.Database.UpdateHourPackageResumeDto(hourPackageResume);
                }
            }

            //Atualizar tabela bancoHoras
            UpdateHoursPackageTable(employee, date, employeeParameters);

            return true;
        }

        /// <summary>
        /// Rebuilds the month row of the package. It takes the previous month's balance, capped for
        /// carrying, and adds the month's approved, justified package-hours records. That sum is
        /// capped by HourPackageMaxMonthMinutes, and the month's manual adjustments are added after
        /// the cap. Example: 900 carried into May with a quarter cap of 600 and a month cap of 480
        /// gives 480. Records summing 300 bring it to 780, a month maximum of 720 gives 720, and an
        /// adjustment of -60 leaves 660.
        /// </summary>
        public void UpdateHoursPackageTable(EmployeeDto employee, DateTime date, EmployeeParameterSettings employeeParameters)
        {
            int totalMonth = 0;

            DateTime firstDay = new DateTime(date.Year, date.Month, 1);
            DateTime lastDay = firstDay.AddMonths(1).AddSeconds(-1);

            List<Guid> idEmployeesList = new List<Guid> { employee.IdEmployees };
            // All month rows of the employee are read, and the months wanted are picked in memory
            // by date range.
            List<HourPackageDto> hourPackageList = _logic.Database.GetHourPackageListDto(idEmployeesList);
            var hourPackageEmployeeManualAdjustment = _logic.Database.GetHourPackageManualAdjustmentListDto(idEmployeesList, firstDay, lastDay);

            //verifica passe do mes anterior
            int balanceLastMonth = 0;
            DateTime monthDateAux = date.AddMonths(-1);
            DateTime firstDayLastMonth = new DateTime(monthDateAux.Year, monthDateAux.Month, 1);
            DateTime lastDayLastMonth = firstDayLastMonth.AddMonths(1).AddSeconds(-1);

            // Only the first row dated within the previous month is used; with none, nothing is
            // carried.
            var hourPackageDtoLastMonth = hourPackageList.FirstOrDefault(x => firstDayLastMonth <= x.Date && x.Date <= lastDayLastMonth);

            if (hourPackageDtoLastMonth != null)
            {
                balanceLastMonth = (int)hourPackageDtoLastMonth.Balance;

                if (employeeParameters.HourPackageMaxQuarterPass > 0)
                {
                    // The quarter cap applies only when the month being updated is January, May or
                    // September. The month cap is checked after it, so the smaller positive cap
                    // wins.
                    if (date.Month == 1 || date.Month == 5 || date.Month == 9)
                    {
                        if (balanceLastMonth > employeeParameters.HourPackageMaxQuarterPass && employeeParameters.HourPackageMaxQuarterPass > 0)
                        {
                            balanceLastMonth = employeeParameters.HourPackageMaxQuarterPass;
                        }
                    }
                }

                // Both caps only limit positive carries; a negative balance passes through
                // unchanged.
                if (balanceLastMonth > employeeParameters.HourPackageMaxMonthPass && employeeParameters.HourPackageMaxMonthPass > 0)
                {
                    balanceLastMonth = employeeParameters.HourPackageMaxMonthPass;
                }
            }
            //fim verifica passe do mes anterior

            var hourPackageResumeMonthList = _logic.Database.GetHourPackageResumeListDto(idEmployeesList, firstDay, lastDay);

            if (hourPackageResumeMonthList != null && hourPackageResumeMonthList.Count > 0)
            {
                // A record counts only when approved, of the package-hours type and justified by
                // the employee. Manual records add TotalManual instead of Total.
                totalMonth = hourPackageResumeMonthList.Where(x => x.Approved && x.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealPackageHours && x.JustificationByEmployee).Sum(x => (int)(x.Manual ? x.TotalManual : x.Total));
            }

            totalMonth += balanceLastMonth;

            // Only an upper limit is applied here, so a negative month total is stored as
            // computed.
            if (totalMonth > employeeParameters.HourPackageMaxMonthMinutes && employeeParameters.HourPackageMaxMonthMinutes > 0)
            {
                totalMonth = employeeParameters.HourPackageMaxMonthMinutes;
            }

            // Adjustments come after the cap, so they can push the balance above
            // HourPackageMaxMonthMinutes.
            if (hourPackageEmployeeManualAdjustment != null && hourPackageEmployeeManualAdjustment.Count > 0)
            {
                foreach(var x in hourPackageEmployeeManualAdjustment)
                {
                    totalMonth += x.Balance;
                }
            }

            // The month row is kept on the first of the month. An existing row is rewritten only
            // when its balance differs, and its date fields are set to that month again.
            HourPackageDto hourPackage = hourPackageList.FirstOrDefault(x => firstDay <= x.Date && x.Date <= lastDay);

            if (hourPackage == null)
            {
                // a primeira vez que um mês de trabalho é introduzido
                hourPackage = new HourPackageDto
                {
                    IdEmployee = employee.IdEmployees,
                    Date = firstDay,
                    Month = date.Month,
                    Year = date.Year,
                    Balance = totalMonth
                };
                _logic.Database.AddHourPackageDto(hourPackage);
            }
            else
            {
                if (hourPackage.Balance != totalMonth)
                {
                    hourPackage.Balance = totalMonth;
                    hourPackage.Date = firstDay;
                    hourPackage.Month = firstDay.Month;
                    hourPackage.Year = firstDay.Year;
                    _logic.Database.UpdateHourPackageDto(hourPackage);
                }
            }
        }

        /// <summary>
        /// Returns the stored balance of date's month when a row exists; otherwise it computes the
        /// balance, inserts a new row and returns it. The computation follows
        /// UpdateHoursPackageTable, with three differences. The carried month and the quarter check
        /// come from the current clock rather than from date. The month records are supplied by the
        /// caller. A negative floor is applied. Any exception is logged and the value reached so
        /// far is returned.
        /// </summary>
        private int GetTotalHourPackage(EmployeeDto employee, DateTime date, List<HourPackageResumeDto> hourPackageResumeMonthList, int hourPackageMaxMonthMinutes, int hourPackageMaxMonthPass, int hourPackageMaxQuarterPass, int hourPackageMaxMonthMinutesNegative)
        {
            int totalMonth = 0;

            try
            {
                var idEmployeesList = new List<Guid> { employee.IdEmployees };
                List<HourPackageDto> hourPackageList = _logic.Database.GetHourPackageListDto(idEmployeesList);

                DateTime firstDay = new DateTime(date.Year, date.Month, 1);
                DateTime lastDay = firstDay.AddMonths(1).AddSeconds(-1);

                var hourPackage = hourPackageList.FirstOrDefault(x => firstDay <= x.Date && x.Date <= lastDay);

                if (hourPackage != null)
                {
                    totalMonth = (int)hourPackage.Balance;
                }
                else
                {
                    // Verificação passe mês anterior
                    int balanceLastMonth = 0;
                    DateTime monthDateAux = DateTime.Now.AddMonths(-1);
                    DateTime firstDayLastMonth = new DateTime(monthDateAux.Year, monthDateAux.Month, 1);
                    DateTime lastDayLastMonth = firstDay.AddMonths(1).AddSeconds(-1);

                    var hourPackageLastMonth = hourPackageList.FirstOrDefault(x => firstDayLastMonth <= x.Date && x.Date <= lastDayLastMonth);

                    if (hourPackageLastMonth != null)
                    {

                        balanceLastMonth = (int)hourPackageLastMonth.Balance;

                        if (hourPackageMaxQuarterPass > 0)
                        {
                            if (DateTime.Now.Month == 1 || DateTime.Now.Month == 5 || DateTime.Now.Month == 9)
                            {
                                if (balanceLastMonth > hourPackageMaxQuarterPass && hourPackageMaxQuarterPass > 0)
                                {
                                    balanceLastMonth = hourPackageMaxQuarterPass;
                                }
                            }
                        }

                        if (balanceLastMonth > hourPackageMaxMonthPass && hourPackageMaxMonthPass > 0)
                        {
                            balanceLastMonth = hourPackageMaxMonthPass;
                        }
                    }

                    // hourPackageResumeMonthList is filtered without a null check, so a null list
                    // ends in the logged exception.
                    totalMonth = hourPackageResumeMonthList.Where(
                            x => x.Approved && x.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealPackageHours && x.JustificationByEmployee
                        ).Sum(x => (int)(x.Manual ? x.TotalManual : x.Total));


                    totalMonth = totalMonth + balanceLastMonth;

                    if (totalMonth > hourPackageMaxMonthMinutes && hourPackageMaxMonthMinutes > 0)
                    {
                        totalMonth = hourPackageMaxMonthMinutes;
                    }

                    // A negative limit works as a floor; e.g. -700 with a limit of -600 becomes
                    // -600.
                    if (totalMonth < hourPackageMaxMonthMinutesNegative && hourPackageMaxMonthMinutesNegative < 0)
                    {
                        totalMonth = hourPackageMaxMonthMinutesNegative;
                    }

                    // a primeira vez que um mês de trabalho é introduzido
                    hourPackage = new HourPackageDto
                    {
                        IdEmployee = employee.IdEmployees,
                        Date = firstDay,
                        Month = DateTime.Now.Month,
                        Year = DateTime.Now.Year,
                        Balance = totalMonth
                    };
                    _logic.Database.AddHourPackageDto(hourPackage);
                }
            }
            catch (Exception exp)
            {
                // In cloud mode the client id is written before the exception so that log entries
                // can be told apart by client.
                AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", exp);
            }

            return totalMonth;
        }

        /// <summary>
        /// Guid.Parse throws on a malformed id. The employee is taken from the cached employee
        /// table, and the month balance is then rebuilt with that employee's parameters.
        /// </summary>
        public void updateHoursPackageTable(string idEmployee, DateTime date)
        {
            EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));

            UpdateHoursPackageTable(employee, date, GetEmployeeParametersDto(employee));
        }
        #endregion
        #region Verify Holidays
        //Dá update na Flag da Holiday apaerntemente
        public bool GetHolidayFromWorkResume(DataRow drWorkResume, DateTime date, string idEmployee)
        {
            // A stored isHoliday value that parses as a boolean is returned as it is. Otherwise,
            // for example with a database null, the holiday is computed and written back to the
            // row's record so later calls can read it. With no row, the result is computed and
            // nothing is saved.
            bool result;
            if (drWorkResume != null && bool.TryParse(drWorkResume["isHoliday"].ToString(), out result))
            {
                return result;
            }
            else
            {
                bool isHoliday = VerifyHolidays(date, idEmployee);

                if (drWorkResume != null)
                {
                    _logic.DbMethods.UpdateWorkResumeIsHoliday(drWorkResume["idWorkResume"].ToString(), isHoliday);
                }

                return isHoliday;
            }
        }

        /// <summary>
        /// Verify holidays in a date
        /// </summary>
        public bool VerifyHolidays(DateTime date, string idEmployee)
        {
            // Guid.Parse throws FormatException on a malformed id. Only Item1 of the result is
            // returned and the second item is dropped.
            return VerifyHolidaysWithHalfDay(date, Guid.Parse(idEmployee)).Item1;
        }

        /// <summary>
        /// Same as the string overload, without the parse.
        /// </summary>
        public bool VerifyHolidays(DateTime date, Guid idEmployees)
        {
            return VerifyHolidaysWithHalfDay(date, idEmployees).Item1;
        }

        #endregion

    }

}
