/*
 * Builds the absence and vacation report rows for a set of employees: absenteeism percentages, a
 * day-by-day absence calendar, per-reason absence summaries, a yearly vacation map, a vacation
 * balance summary and a monthly vacation grid. Every public method returns an empty result for a
 * null or empty employee list. Otherwise it loads the rows it needs for all employees through
 * pLogic.Database in bulk and filters them in memory per employee. Reason flags on each absence
 * decide whether it counts toward expected hours, absenteeism, the current vacation balance or
 * next year's balance. The per-reason report relies on the private full-day helper, and the class
 * keeps no fields of its own between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.ReportViewModel;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic.Reporting {
    /// <summary>
    /// Report builder whose methods all work through the Logic instance handed to the base class,
    /// used here as pLogic for database reads, parameters and holiday checks.
    /// </summary>
    public class AbsenceReport : ReportBase {
        public AbsenceReport(Logic logic) : base(logic) { }

        /// <summary>
        /// Relatorio de Assiduidade
        /// </summary>
        public AbsenteeismReportResult GetAbsenteeismReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate) {
            // Clamps the period to whole days: startDate loses its time of day and endDate is
            // adjusted by SharedUtils.GetEndDay, so callers may pass any time of day.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            AbsenteeismReportResult result = new AbsenteeismReportResult();
            double totalAbsenceTime = 0;
            int totalEmployees = 0;

            // Checked before any database access, so an empty selection runs no query and returns
            // empty Items with default Totals.
            if (idEmployeeList == null || idEmployeeList.Count == 0) {
                return result;
            }


            // One query loads the daily work summaries for all employees, with only the last flag
            // set. The loop below relies on each row carrying Employee, WorkResume, Department and
            // an Absences list that may be null.
            List<WorkResumeAggregateDto> workResumeList = pLogic.Database.GetWorkResumeAggregate(idEmployeeList, startDate, endDate, false, false, false, false, false, false, true);

            foreach (Guid idEmployee in idEmployeeList) {
                // Employees with no summary rows in the period are skipped. They get no line and
                // are left out of the average in Totals.
                var currentWorkResumeList = workResumeList.Where(x => x.Employee.IdEmployees == idEmployee).ToList();
                if (currentWorkResumeList.Count == 0) {
                    continue;
                }

                // Per-employee accumulators: expected work time, counted non-fault absence time
                // and counted system-fault time, all reset for each employee.
                TimeSpan minHours = TimeSpan.Zero;
                TimeSpan absences = TimeSpan.Zero;
                TimeSpan totalFaults = TimeSpan.Zero;

                int record_count = 0;

                if (currentWorkResumeList != null && currentWorkResumeList.Count > 0) {
                    foreach (WorkResumeAggregateDto w in currentWorkResumeList) {
                        // Expected time accumulates for every summary day, whether or not that day
                        // has absences.
                        minHours += w.WorkResume.MinWorkHoursTimeSpan;

                        if (w.Absences != null && w.Absences.Count > 0) {
                            foreach (AbsenceWithReasonDto absence in w.Absences) {
                                // The TimeSpan constructor carries overflowing minutes into hours,
                                // so Hours 1 and Minutes 90 give 2:30.
                                TimeSpan absenceTimeSpan = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                                // For reasons flagged DiscountFromExpectedHours, the absence time
                                // is added to the expected hours, so the percentage is measured
                                // against the day's minimum plus that time. The same absence can
                                // still count as absenteeism below.
                                if (absence.Reason.DiscountFromExpectedHours == 1) {
                                    minHours += absenceTimeSpan;
                                }

                                // Only reasons with CountAbsenteeism equal to 1 enter the
                                // percentage. SharedUtils.IsSystemFault splits them into system
                                // faults and other absences, which go to separate columns.
                                if (absence.Reason.CountAbsenteeism == 1) {
                                    if (SharedUtils.IsSystemFault(absence.Reason.IdReasons, false)) {
                                        totalFaults += absenceTimeSpan;
                                    } else {
                                        absences += absenceTimeSpan;
                                    }

                                }
                            }
                        }

                        // A worked day is one with a non-zero expected time, so days expecting
                        // zero minutes add nothing to DaysWork.
                        if (w.WorkResume.MinWorkHoursTimeSpan.TotalMinutes > 0) {
                            record_count++;
                        }
                    }

                    var totalMinHours = minHours.TotalHours;
                    var totalAbsences = (absences + totalFaults).TotalHours;
                    // Share of expected time lost: with 160 expected hours, 6 hours of absences
                    // and 2 of faults it is 8 / 160 * 100 = 5, shown as "5%". Zero expected hours
                    // gives 0 instead of dividing by zero.
                    var absenteeism_percentage = totalMinHours > 0 ?
                        totalAbsences / totalMinHours * 100 : 0;

                    // Identity and department columns are taken from the employee's first summary
                    // row.
                    var employee = currentWorkResumeList.First();
                    // The percentage is written with at most two decimals, using the current
                    // culture's decimal separator.
                    result.Items.Add(new AbsenteeismReportViewModel() {
                        IdEmployee = employee.Employee.IdEmployees,
                        Number = employee.Employee.Number,
                        Name = employee.Employee.Name,
                        RhEmployeeNumber = employee.Employee.RhEmployeeNumber,
                        Department = employee.Department.Name,
                        DaysWork = $"{record_count} dia(s)",
                        MinWorkHours = SharedUtils.TimeSpanToHourFormat(minHours),
                        Absences = SharedUtils.TimeSpanToHourFormat(absences),
                        TotalFaults = SharedUtils.TimeSpanToHourFormat(totalFaults),
                        Absenteeism = absenteeism_percentage.ToString("0.##") + "%"
                    });

                    // Totals sum the three times across employees, but the total percentage is a
                    // mean of the per-employee percentages computed after the loop.
                    result.Totals.TotalMinHours += minHours;
                    result.Totals.TotalAbsences += absences;
                    result.Totals.TotalFault += totalFaults;
                    totalAbsenceTime += absenteeism_percentage;
                    totalEmployees++;
                }
            }

            // Unweighted mean: employees at 5% and 15% give "10%" however many hours each had.
            // When no employee was reported, TotalAbsenteeism keeps the result's default value.
            if (totalEmployees > 0) {
                result.Totals.TotalAbsenteeism = (totalAbsenceTime / totalEmployees).ToString("0.##") + "%";
            }

            return result;
        }


        /// <summary>
        /// Relatorio de Absentismo
        /// </summary>
        public List<AbsenceReportViewModel> GetAbsenceReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate) {
            // Same day-boundary normalisation as the absenteeism report. The day loop below walks
            // from startDate to endDate one date at a time.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            List<AbsenceReportViewModel> result = new List<AbsenceReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0) {
                return result;
            }

            List<Guid> idList = employeeReportList.Select(x => x.IdEmployees).ToList();


            // All absences and all vacations for the selected employees are read once, with the
            // remaining arguments passed as constants.
            List<AbsenceWithReasonDto> absenceList = pLogic.Database.GetAbsencesWithReasonListDto(idList, startDate, endDate, null, 0, 1, false);
            List<VacationDto> vacationList = pLogic.Database.GetVacationListDto(idList, startDate, endDate, 1);


            foreach (EmployeeReportDto employee in employeeReportList) {
                // One row is produced for every requested employee, even when the employee has no
                // absences or vacations in the period.
                AbsenceReportViewModel r = new AbsenceReportViewModel() {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                List<VacationDto> currentVacations = vacationList.Where(x => x.IdEmployees == employee.IdEmployees).ToList();

                List<AbsenceWithReasonDto> employeeAbsences = absenceList.Where(x => x.Absence.IdEmployees == employee.IdEmployees).ToList();

                // Vacation days come from the NumberDays of every vacation row returned for the
                // employee, not from the calendar cells built below.
                double total_vacations = currentVacations.Sum(x => x.NumberDays);

                TimeSpan totalJustAbsences = TimeSpan.Zero;
                TimeSpan totalInjustAbsences = TimeSpan.Zero;
                foreach (var item in employeeAbsences) {
                    TimeSpan absenceTimeSpan = new TimeSpan(item.Absence.Hours, item.Absence.Minutes, 0);

                    // Every absence goes into one of the two totals, with no reason flag checked.
                    // System-fault reasons count as unjustified and all other reasons as
                    // justified.
                    if (SharedUtils.IsSystemFault(item.Reason.IdReasons, false)) {
                        totalInjustAbsences = totalInjustAbsences.Add(absenceTimeSpan);
                    } else {

                        totalJustAbsences = totalJustAbsences.Add(absenceTimeSpan);
                    }
                }
                // One cell per calendar date, so a period from 1 to 31 March yields 31 cells whose
                // Day holds the day of the month.
                DateTime currentDate = startDate;
                while (currentDate <= endDate) {
                    AbsenceReportDaysViewModel d = new AbsenceReportDaysViewModel() {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // A vacation is marked only on the date it was processed or on its start date,
                    // not on every date of its range. Each matching vacation adds one "F" label.
                    var absencesvacations = currentVacations.Where(x => x.DateOfProccess.Date == currentDate.Date || x.StartDate.Date == currentDate.Date).ToList();
                    var absenceList_ = employeeAbsences.Where(x => x.Absence.DateOfProccess.Date == currentDate.Date).ToList();


                    // Labels go vacations first, then absences, and are joined with "; ". A date
                    // with one vacation and one absence reads "F; <abbreviation> - <hours>".
                    List<string> labels = new List<string>();
                    if (absencesvacations.Count > 0) {
                        labels.AddRange(absencesvacations.Select(v => "F"));
                    }

                    if (absenceList_.Count > 0) {
                        foreach (AbsenceWithReasonDto a in absenceList_) {
                            string absenceHours = SharedUtils.TimeSpanToHourFormat(new TimeSpan(a.Absence.Hours, a.Absence.Minutes, 0));
                            labels.Add($"{a.Reason.Abbreviation} - {absenceHours}");
                        }
                    }
                    if (labels.Count > 0) {
                        d.Value = string.Join("; ", labels);

                        // When the date has an absence, its first absence's reason colours are
                        // used, so an absence outranks a vacation on the same date. A
                        // vacation-only date uses the vacation colours from the parameters, and an
                        // empty date keeps the defaults set above.
                        if (absenceList_.Count > 0) {
                            var reason = absenceList_.First().Reason;
                            d.BackgroundColor = reason.BackColor;
                            d.ForegroundColor = reason.TextColor;
                        } else {
                            d.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                            d.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        }
                    }
                    r.Days.Add(d);
                    currentDate = currentDate.AddDays(1);
                }

                // Written with the invariant culture, so 2.5 days always appears as "2.5".
                r.Vacancies = total_vacations.ToString("0.##", CultureInfo.InvariantCulture);
                r.JustAbsences = SharedUtils.TimeSpanToHourFormat(totalJustAbsences);
                r.InjustAbsences = SharedUtils.TimeSpanToHourFormat(totalInjustAbsences);

                result.Add(r);
            }


            return result;
        }


        /// <summary>
        /// Relatorio por Tipo de Ausência
        /// </summary>
        public List<AbsenceTypeReportViewModel> GetAbsenceTypeReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate, List<Guid> reasonList, int option) {
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            List<AbsenceTypeReportViewModel> result = new List<AbsenceTypeReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0) {
                return result;
            }

            List<Guid> idList = employeeReportList.Select(x => x.IdEmployees).ToList();

            // reasonList and option go straight to the database query, which decides which reasons
            // are included. The work summaries are loaded only to judge full days.
            List<AbsenceWithReasonDto> absenceList = pLogic.Database.GetAbsencesWithReasonListDto(idList, startDate, endDate, reasonList, option, 1, false);
            List<WorkResumeAggregateDto> workResumeList = pLogic.Database.GetWorkResumeAggregate(idList, startDate, endDate, false, false, false, false, false, false, true);

            foreach (EmployeeReportDto employee in employeeReportList) {
                var employeeAbsences = absenceList.Where(x => x.Absence.IdEmployees == employee.IdEmployees).ToList();
                // Summaries are matched on WorkResume.IdEmployee here. GetAbsenceFullDay also
                // requires Employee.IdEmployees to match the absence's employee.
                var employeeWorkResumes = workResumeList.Where(x => x.WorkResume.IdEmployee == employee.IdEmployees).ToList();

                // Agrupando as ausencias por tipo e somando a quantidade de minutos
                var result1 = employeeAbsences.GroupBy(x => x.Reason.IdReasons)
                    .Select(g => {
                        // Each reason group becomes one output row, so an employee with no
                        // matching absences adds no rows.
                        TimeSpan totalAbsenceTime = TimeSpan.Zero;
                        double totalEntireDays = 0;

                        List<string> absenceDaysList = new List<string>();


                        foreach (AbsenceWithReasonDto item in g) {
                            // Adds 0 or 1 per absence record, so EntireDays counts the records
                            // that fill a whole working day, judged on the start date only.
                            totalEntireDays += GetAbsenceFullDay(item, employeeWorkResumes);

                            totalAbsenceTime = totalAbsenceTime.Add(new TimeSpan(item.Absence.Hours, item.Absence.Minutes, 0));

                            // Lists every date from StartDate to EndDate as "dd MMM" in the
                            // current culture. An EndDate one day before StartDate gives a count
                            // of zero and adds nothing; an earlier EndDate makes the count
                            // negative and Enumerable.Range throws.
                            IEnumerable<string> allDays = Enumerable.Range(0, (item.Absence.EndDate.Date - item.Absence.StartDate.Date).Days + 1)
                                                                     .Select(offset => item.Absence.StartDate.AddDays(offset).ToString("dd MMM"));
                            absenceDaysList.AddRange(allDays);
                        }

                        // The Reason column holds the Name of the group's first record's reason.
                        // All records in a group share the same reason id.
                        string reasonCode = g.First().Reason.Name;
                        string absenceTime = SharedUtils.TimeSpanToHourFormat(totalAbsenceTime);
                        // Dates repeated across overlapping absences appear once, and the labels
                        // are sorted as text.
                        string days = string.Join("; ", absenceDaysList.Distinct().OrderBy(x => x));

                        // AbsenceDays is the number of absence records in the group, not the
                        // number of dates listed in Days.
                        return new AbsenceTypeReportViewModel() {
                            IdEmployee = employee.IdEmployees,
                            Number = employee.Number,
                            EmployeeName = employee.Name,
                            Department = employee.DepartmentName,
                            RhEmployeeNumber = employee.RhEmployeeNumber,
                            Reason = reasonCode,
                            EntireDays = totalEntireDays.ToString("0.##", CultureInfo.InvariantCulture),
                            AbsenceDays = g.Count().ToString(),
                            AbsenceTime = absenceTime,
                            Days = days
                        };
                    }).ToList();

                result.AddRange(result1);
            }

            // The final order is by employee Number, then by reason name, across all employees.
            result = result.OrderBy(x => x.Number).ThenBy(x => x.Reason).ToList();

            return result;
        }


        /// <summary>
        /// Returns 1 when an absence fills a whole working day and 0 otherwise. The day is judged
        /// by the work summary whose StartOfDay to EndOfDay range contains the absence's StartDate.
        /// </summary>
        private int GetAbsenceFullDay(AbsenceWithReasonDto absence, List<WorkResumeAggregateDto> workResumeList) {
            int result = 0;

            try {
                DateTime absenceDay = absence.Absence.StartDate;
                // Only StartDate is tested, so a multi-day absence is judged by its first day
                // alone.
                WorkResumeAggregateDto workResume = workResumeList.FirstOrDefault(x => x.Employee.IdEmployees == absence.Absence.IdEmployees && x.WorkResume.StartOfDay <= absenceDay && x.WorkResume.EndOfDay >= absenceDay);

                if (workResume != null) {
                    TimeSpan workResumeDayTimeSpan = workResume.WorkResume.MinWorkHoursTimeSpan;

                    // Ausencias que trabalhador tem direito, mas vêm da jornada diária sem descontar do saldo total (Ex: UWU - Doenca aos ccs 100%)
                    if (absence.Reason.DiscountFromExpectedHours == 1) {
                        // For reasons flagged DiscountFromExpectedHours, the day is full only when
                        // its minimum work time is zero.
                        if (workResumeDayTimeSpan.TotalMinutes == 0) {
                            result = 1;
                        }
                    } else {
                        // Ausencia ocorre em dia de trabalho "normal"
                        TimeSpan ts = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                        // Otherwise the absence must last at least the day's minimum. With 8 hours
                        // expected, an 8 hour absence returns 1 and a 4 hour one returns 0; a day
                        // expecting zero minutes returns 1 for any absence.
                        if (ts.TotalMinutes >= workResumeDayTimeSpan.TotalMinutes) {
                            result = 1;
                        }
                    }
                } else {
                    // Nao foi encontrada jornada... Neste caso assume-se como dia inteiro de ausencia.
                    result = 1;
                }
            } catch (Exception ex) {
                // Exceptions are logged and not rethrown. result is set only after the lookup
                // succeeds, so a failure returns 0.
                AppLog.Log.Error("GetAbsenceFullDay: " + ex.Message, ex);
            }

            return result;
        }


        /// <summary>
        /// Relatorio de Mapa de férias
        /// </summary>
        public List<VacationReportViewModel> GetVacationReport(List<EmployeeReportDto> employeeReportList, int year, bool showPeriodTotal, bool groupConsecutivePeriods) {
            List<VacationReportViewModel> result = new List<VacationReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0) {
                return result;
            }


            // The period is the whole calendar year, from January 1 to December 31 at midnight.
            DateTime startDate = new DateTime(year, 01, 01);
            DateTime endDate = new DateTime(year, 12, 31);

            List<Guid> idList = employeeReportList.Select(x => x.IdEmployees).ToList();

            // Vacations are read with 1 and absences with the same constants as the other reports.
            // The expected totals come from a separate per-year resume query.
            List<VacationDto> vacationList = pLogic.Database.GetVacationListDto(idList, startDate, endDate, 1);
            List<AbsenceWithReasonDto> absencesList = pLogic.Database.GetAbsencesWithReasonListDto(idList, startDate, endDate, null, 0, 1, false);


            List<VacationResumeDto> vacationResumeList = pLogic.Database.GetVacationResumeListDtoByEmployeeAndYear(idList, year);


            // Employees are listed by Number, then Name, whatever order the caller gave.
            foreach (EmployeeReportDto employee in employeeReportList.OrderBy(x => x.Number).ThenBy(x => x.Name)) {
                VacationReportViewModel d = new VacationReportViewModel {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                var currentVacationList = vacationList.Where(v => v.IdEmployees == employee.IdEmployees).ToList();

                var absenceListAux = absencesList.Where(v => v.Absence.IdEmployees == employee.IdEmployees).ToList();

                // Per-employee counters, in days: approved days already past, unapproved days, the
                // total of approved vacation plus vacation-discounting absence days, and absence
                // units charged to the next year.
                double enjoyedVacation = 0;
                double notApprovedVacation = 0;
                double total_vacations = 0;

                double absencesNextYear = 0;

                // One pass per month. Each pass rewalks every vacation and absence but counts only
                // dates in month i of the report year, so no date is counted in two months and
                // dates outside the year are ignored.
                for (int i = 1; i <= 12; i++) {
                    var vacationDays = new List<int>();
                    double numVacations = 0;
                    foreach (var vacation in currentVacationList) {
                        bool approved = vacation.Approved;
                        // Each date of the range is one unit, or half a unit when the vacation's
                        // NumberDays is below 1. A half-day vacation on a single date therefore
                        // adds 0.5.
                        for (DateTime date = vacation.StartDate.Date; date <= vacation.EndDate.Date; date = date.AddDays(1)) {
                            // Se ja ocorreu
                            if (date.Year == year && date.Month == i) {
                                if (approved) {
                                    vacationDays.Add(date.Day);
                                    double res = vacation.NumberDays < 1 ? 0.5 : 1;
                                    numVacations += res;
                                    total_vacations += res;
                                    // Enjoyed means strictly before today's date, so a vacation
                                    // date falling today is not yet enjoyed.
                                    if (date.Date < DateTime.Now.Date) {
                                        enjoyedVacation += res;
                                    }
                                } else {
                                    // Unapproved dates are counted but are not placed among the
                                    // grid days.
                                    notApprovedVacation += vacation.NumberDays < 1 ? 0.5 : 1;
                                }
                            }
                        }
                    }

                    // Absences whose reason discounts from vacations also add to the total. Each
                    // date in the month adds 1 when the absence lasts over 300 minutes and 0.5
                    // otherwise, using the whole absence's duration for every date.
                    var absencesAux2 = absenceListAux.Where(a => a.Reason.DiscountFromVacations == 1).ToList();
                    foreach (var absence in absencesAux2) {
                        for (DateTime date = absence.Absence.StartDate.Date; date <= absence.Absence.EndDate.Date; date = date.AddDays(1)) {
                            if (date.Year == year && date.Month == i) {
                                TimeSpan ts = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                                double f = ts.TotalMinutes > 300 ? 1 : 0.5;
                                numVacations += f;
                                total_vacations += f;

                                if (date.Date < DateTime.Now.Date) {
                                    enjoyedVacation += f;
                                }
                            }
                        }
                    }


                    // Reasons flagged ShowInVacations put their dates in the grid without changing
                    // any count. A date already added by a vacation is added a second time.
                    var absencesAux = absenceListAux.Where(a => a.Reason.ShowInVacations == 1).ToList();
                    foreach (var absence in absencesAux) {
                        for (DateTime date = absence.Absence.StartDate.Date; date <= absence.Absence.EndDate.Date; date = date.AddDays(1)) {
                            if (date.Year == year && date.Month == i) {
                                vacationDays.Add(date.Day);
                            }
                        }
                    }

                    // Days are sorted ascending before Utils.BuildVacationsString builds the month
                    // text with the two display flags.
                    vacationDays.Sort();

                    var gridColumn = Utils.BuildVacationsString(pLogic, employee.IdEmployees, i, year, vacationDays, showPeriodTotal, groupConsecutivePeriods);
                    // Stores the month's text in the column numbered after that month.
                    switch (i) {
                        case 1: d.GridColumnEmployee1 = gridColumn; break;
                        case 2: d.GridColumnEmployee2 = gridColumn; break;
                        case 3: d.GridColumnEmployee3 = gridColumn; break;
                        case 4: d.GridColumnEmployee4 = gridColumn; break;
                        case 5: d.GridColumnEmployee5 = gridColumn; break;
                        case 6: d.GridColumnEmployee6 = gridColumn; break;
                        case 7: d.GridColumnEmployee7 = gridColumn; break;
                        case 8: d.GridColumnEmployee8 = gridColumn; break;
                        case 9: d.GridColumnEmployee9 = gridColumn; break;
                        case 10: d.GridColumnEmployee10 = gridColumn; break;
                        case 11: d.GridColumnEmployee11 = gridColumn; break;
                        case 12: d.GridColumnEmployee12 = gridColumn; break;
                        default: continue;
                    }
                }

                // Next-year charges count once per absence record, not per date: 1 when over 300
                // minutes, 0.5 otherwise.
                var absencesNextYearAux = absenceListAux.Where(a => a.Reason.DiscountFromVacationsNextYear > 0).ToList();
                foreach (var absence in absencesNextYearAux) {
                    TimeSpan ts = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
                    absencesNextYear += ts.TotalMinutes > 300 ? 1 : 0.5;
                }

                // With no resume row for the employee, the expected total stays 0, so the balance
                // turns negative as soon as any day is counted.
                double t_Total = 0, t_Older = 0, t_Expected = 0;
                var resume = vacationResumeList.FirstOrDefault(x => x.IdEmployee == employee.IdEmployees);
                if (resume != null) {
                    t_Total = SharedUtils.GetDouble(resume.Total);
                    t_Older = SharedUtils.GetDouble(resume.Older);
                    t_Expected = t_Total + t_Older;
                }

                // The balance subtracts approved and unapproved days from the expected total.
                // Total 22 and Older 3 give 25; 10 approved and 2 unapproved days leave 13.
                double balance = t_Expected - total_vacations - notApprovedVacation;

                // Vacancies
                d.Vacancies = total_vacations.ToString("#0.0", CultureInfo.InvariantCulture);
                // All figures use one decimal and the invariant culture, so 13 is shown as "13.0"
                // and 0.5 as "0.5".
                d.TotVacancies = t_Expected.ToString("#0.0", CultureInfo.InvariantCulture);
                d.Saldo = balance.ToString("#0.0", CultureInfo.InvariantCulture);
                d.Enjoyed = enjoyedVacation.ToString("#0.0", CultureInfo.InvariantCulture);
                d.NotApproved = notApprovedVacation.ToString("#0.0", CultureInfo.InvariantCulture);
                d.Older = t_Older.ToString("#0.0", CultureInfo.InvariantCulture);
                d.AbsencesNextYear = absencesNextYear.ToString("#0.0", CultureInfo.InvariantCulture);

                result.Add(d);
            }

            return result;
        }


        /// <summary>
        /// Relatorio de Resumo de férias
        /// </summary>
        public List<VacationResumeReportViewModel> GetVacationResumeReport(List<EmployeeReportDto> employeeReportList, int year) {
            var result = new List<VacationResumeReportViewModel>();

            if (employeeReportList == null || employeeReportList.Count == 0) {
                return result;
            }

            DateTime startDate = new DateTime(year, 01, 01);
            DateTime endDate = new DateTime(year, 12, 31);

            List<Guid> idList = employeeReportList.Select(x => x.IdEmployees).ToList();

            // Vacations are read with 0 here, while the vacation map passes 1.
            List<VacationDto> vacationList = pLogic.Database.GetVacationListDto(idList, startDate, endDate, 0);
            List<AbsenceWithReasonDto> absencesList = pLogic.Database.GetAbsencesWithReasonListDto(idList, startDate, endDate, null, 0, 1, false);

            List<VacationResumeDto> vacationResumeList = pLogic.Database.GetVacationResumeListDtoByEmployeeAndYear(idList, year);


            foreach (EmployeeReportDto employee in employeeReportList.OrderBy(x => x.Number).ThenBy(x => x.Name)) {
                List<VacationDto> currentVacationList = vacationList.Where(v => v.IdEmployees == employee.IdEmployees).ToList();

                List<AbsenceWithReasonDto> currentAbsencesList = absencesList.Where(a => a.Absence.IdEmployees == employee.IdEmployees).ToList();


                VacationResumeDto resume = vacationResumeList.FirstOrDefault(x => x.IdEmployee == employee.IdEmployees);
                // Employees without a resume row for the year get no output row.
                if (resume != null) {
                    double total_expected = resume.Total;
                    double total_older = resume.Older;
                    double total_available = total_expected + total_older;

                    // Only vacations approved both directly and by a superior count, taking their
                    // full NumberDays over the whole year.
                    double total_enjoyed = currentVacationList.Where(v => v.Approved && v.ApprovedBySuperior).Sum(v => v.NumberDays);

                    // Faltas que descontam do ano atual
                    double totFaltas = 0;
                    // Each absence whose reason discounts from the current year counts 1 day when
                    // over 300 minutes and 0.5 otherwise. The count is once per record, however
                    // many dates it spans.
                    var currentAbsencesCurrentYearList = currentAbsencesList.Where(a => a.Reason.DiscountFromVacations == 1).ToList();
                    foreach (var a in currentAbsencesCurrentYearList) {
                        TimeSpan ts = new TimeSpan(a.Absence.Hours, a.Absence.Minutes, 0);
                        totFaltas += ts.TotalMinutes > 300 ? 1 : 0.5;
                    }

                    // Faltas que descontam do ano seguinte
                    double totFaltasNextYear = 0;
                    // Same weighting for reasons whose DiscountFromVacationsNextYear equals 1.
                    // These feed only the AbsencesNextYear column.
                    var currentAbsencesNextYearList = currentAbsencesList.Where(a => a.Reason.DiscountFromVacationsNextYear == 1).ToList();
                    foreach (var a in currentAbsencesNextYearList) {
                        TimeSpan ts = new TimeSpan(a.Absence.Hours, a.Absence.Minutes, 0);
                        totFaltasNextYear += ts.TotalMinutes > 300 ? 1 : 0.5;
                    }


                    // The taken figures compare StartDate with the current date and time, so a
                    // vacation starting later today is excluded. A vacation that has started
                    // counts with its whole NumberDays.
                    double absences_enjoyed = currentVacationList.Where(v => v.Approved && v.ApprovedBySuperior && v.StartDate < DateTime.Now).Sum(v => v.NumberDays);
                    double absences_notenjoyed = currentAbsencesList.Where(a => a.Reason.DiscountFromVacations == 1 && a.Absence.StartDate < DateTime.Now).Sum(a => {
                        TimeSpan ts = new TimeSpan(a.Absence.Hours, a.Absence.Minutes, 0);
                        return ts.TotalMinutes > 300 ? 1 : 0.5;
                    });

                    // Example: Total 22 and Older 2 give 24 available. 10 approved vacation days,
                    // plus one 6 hour discounting absence (1) and one 3 hour absence (0.5), give
                    // 11.5 approved and a balance of 12.5.
                    double total_enjoyed_insert = absences_enjoyed + absences_notenjoyed;
                    double total_approved = total_enjoyed + totFaltas;
                    double total_balance = total_available - total_approved;
                    var r = new VacationResumeReportViewModel() {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name,
                        Department = employee.DepartmentName,
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        Expected = total_expected.ToString("#0.0", CultureInfo.InvariantCulture),
                        Older = total_older.ToString("#0.0", CultureInfo.InvariantCulture),
                        Total = total_available.ToString("#0.0", CultureInfo.InvariantCulture),

                        Approved = total_approved.ToString("#0.0", CultureInfo.InvariantCulture),
                        AbsencesYear = totFaltas.ToString("#0.0", CultureInfo.InvariantCulture),
                        Balance = total_balance.ToString("#0.0", CultureInfo.InvariantCulture),
                        Enjoyed = total_enjoyed_insert.ToString("#0.0", CultureInfo.InvariantCulture),
                        AbsencesNextYear = totFaltasNextYear.ToString("#0.0", CultureInfo.InvariantCulture)
                    };

                    result.Add(r);
                }
            }

            return result;
        }


        /// <summary>
        /// Builds a day grid of vacations and absences per employee and month for the months chosen
        /// by option and optionValue, plus per-day totals for each month.
        /// </summary>
        public VacationByGroupReportResult GetVacationByGroupReport(List<EmployeeReportDto> employeeReportList, int year, int option, int optionValue) {

            var result = new VacationByGroupReportResult();

            if (employeeReportList == null || employeeReportList.Count == 0) {
                return result;
            }

            //semestres e trimestres
            List<int> monthsAux = new List<int>();

            // Option 0 picks one month, clamped to 1..12, so 0 gives January and 13 gives
            // December. Option 1 picks a quarter: optionValue 0, 1 and 2 select the first three,
            // and any other value the last. Option 2 picks a half-year: 0 for the first, anything
            // else for the second. Any other option covers the whole year.
            switch (option) {
                case 0:
                    int month = optionValue;
                    if (month < 1) { month = 1; }
                    if (month > 12) { month = 12; }
                    monthsAux.Add(month);
                    break;
                case 1:
                    // trimestres
                    if (optionValue == 0) {
                        monthsAux.AddRange(new int[] { 1, 2, 3 });
                    } else if (optionValue == 1) {
                        monthsAux.AddRange(new int[] { 4, 5, 6 });
                    } else if (optionValue == 2) {
                        monthsAux.AddRange(new int[] { 7, 8, 9 });
                    } else {
                        monthsAux.AddRange(new int[] { 10, 11, 12 });
                    }
                    break;
                case 2:
                    // semestres
                    if (optionValue == 0) {
                        monthsAux.AddRange(new int[] { 1, 2, 3, 4, 5, 6 });
                    } else {
                        monthsAux.AddRange(new int[] { 7, 8, 9, 10, 11, 12 });
                    }
                    break;
                default:
                    // tudo 
                    monthsAux.AddRange(Enumerable.Range(1, 12));
                    break;
            }

            foreach (int month in monthsAux)
            {
                // Selected months are recorded in the order they were added, which is ascending
                // for every option.
                result.SelectedMonths.Add(new SelectedMonthViewModel
                {
                    Year = year,
                    Month = month,
                    MonthText = Utils.GetMonthText(month)
                });
            }

            List<Guid> idList = employeeReportList.Select(x => x.IdEmployees).ToList();

            // The query period runs from the first day of the earliest selected month to the last
            // day of the latest one, at midnight.
            DateTime startDate = new DateTime(year, monthsAux.Min(), 1);
            DateTime endDate = new DateTime(year, monthsAux.Max(), DateTime.DaysInMonth(year, monthsAux.Max()));

            // Vacations are read with 0. Absences are narrowed to those with a reason flagged
            // ShowInVacations, the only absences drawn in this grid.
            var vacationList = pLogic.Database.GetVacationListDto(idList, startDate, endDate, 0);

            var absencesList = pLogic.Database.GetAbsencesWithReasonListDto(idList, startDate, endDate, null, 0, 1, false)
                                              .Where(a => a.Reason != null && a.Reason.ShowInVacations == 1)
                                              .ToList();

            // One totals row per selected month. Its ApprovedByDay and NotApprovedByDay entries
            // are indexed by day minus 1 and accumulate across all employees.
            var totalsByMonth = new Dictionary<int, VacationByGroupTotalsRowViewModel>();
            foreach (int month in monthsAux)
            {
                totalsByMonth[month] = new VacationByGroupTotalsRowViewModel
                {
                    Year = year,
                    Month = month,
                    MonthText = Utils.GetMonthText(month)
                };
            }

            // cada funcionário, varrendo os meses selecionados
            foreach (EmployeeReportDto employee in employeeReportList.OrderBy(x => x.Number).ThenBy(x => x.Name))
            {
                // Each employee gets one row per selected month.
                foreach (int month in monthsAux)
                {
                    int daysInMonth = DateTime.DaysInMonth(year, month);
                    
                    var d = new VacationByGroupReportViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name,
                        Department = employee.DepartmentName,
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        Year = year,
                        Month = month,
                        MonthText = Utils.GetMonthText(month)
                    };

                    // dias do mes
                    for (int day = 1; day <= 31; day++)
                    {
                        // Every row has 31 cells. Dates past the month's end, such as 29 to 31
                        // February 2023, become greyed empty placeholders so the columns line up
                        // across months.
                        if (day <= daysInMonth)
                        {
                            DateTime date = new DateTime(year, month, day);
                            // Cell text starts with the weekday name and gains a marker for each
                            // check below that applies. Each later check overrides the earlier
                            // colours, ending with the vacation or absence.
                            string value = Utils.GetWeekDayName(date);
                            string textColor = "#000000";
                            string backgroundColor = "#FFFFFF";

                            // verifica o FDS
                            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                            {
                                textColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                                backgroundColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                            }

                            // verifica feriado
                            if (pLogic.Core.VerifyHolidays(date, employee.IdEmployees))
                            {
                                value += " H";
                                textColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                backgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                            }

                            // verifica ferias
                            var vacation = vacationList.FirstOrDefault(v =>
                                v.IdEmployees == employee.IdEmployees &&
                                v.StartDate.Date <= date &&
                                v.EndDate.Date >= date);

                            bool isVacation = vacation != null;
                            if (isVacation)
                            {
                                // marcacao de ferias aprovada ou nao aprovada
                                bool approved = vacation.Approved && vacation.ApprovedBySuperior;
                                bool isHalfDayWork = vacation.NumberDays < 1;
                                if (approved)
                                {
                                    value += isHalfDayWork ? " FA2" : " FA";
                                    totalsByMonth[month].ApprovedByDay[day - 1] += isHalfDayWork ? 0.5 : 1.0;
                                    textColor = "#000000";
                                    backgroundColor = "#93C949";
                                }
                                else
                                {
                                    value += isHalfDayWork ? " FM2" : " FM";
                                    totalsByMonth[month].NotApprovedByDay[day - 1] += isHalfDayWork ? 0.5 : 1.0;
                                    textColor = "#000000";
                                    backgroundColor = "#EFE15F";
                                }
                            }
                            else
                            {
                                // verifica as ausencias
                                var absence = absencesList.FirstOrDefault(a =>
                                    a.Absence.IdEmployees == employee.IdEmployees &&
                                    a.Absence.StartDate.Date <= date &&
                                    a.Absence.EndDate.Date >= date);

                                // Absences appear only on dates without a vacation, using the
                                // first covering one. Blank reason colours fall back to the
                                // default text and background.
                                if (absence != null)
                                {
                                    value += " " + absence.Reason.Code;
                                    textColor = string.IsNullOrWhiteSpace(absence.Reason.TextColor) ? "#000000" : absence.Reason.TextColor;
                                    backgroundColor = string.IsNullOrWhiteSpace(absence.Reason.BackColor) ? "#FFFFFF" : absence.Reason.BackColor;
                                }
                            }

                            d.Days.Add(new VacationByGroupDayViewModel
                            {
                                Day = day,
                                Value = value,
                                TextColor = textColor,
                                BackColor = backgroundColor
                            });
                        }
                        else
                        {
                            d.Days.Add(new VacationByGroupDayViewModel
                            {
                                Day = day,
                                Value = string.Empty,
                                TextColor = "#e3e3e3",
                                BackColor = "#e3e3e3"
                            });
                        }
                    }

                    result.Rows.Add(d);
                }
            }

            // Totals are returned in the order of the selected months.
            result.Totals = monthsAux.Select(month => totalsByMonth[month]).ToList();

            // Rows are regrouped by month, then Number, then Name, so the grid lists every
            // employee for one month before moving to the next month.
            result.Rows = result.Rows.OrderBy(r => r.Month).ThenBy(r => r.Number).ThenBy(r => r.Name).ToList();
            return result;
        }
    }
}
