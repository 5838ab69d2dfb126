/*
 * Builds employees, schedules, punches, absences and vacations in the one database that the
 * "database" collection shares, using the data layer and the logic's core. It then feeds each
 * report's logic method into its report class and checks the text pulled from the exported PDF.
 * Employee, department and schedule codes come from a static counter, so tests that share the
 * database never collide. Several tests put a second, idle employee last, so the checks also show
 * that a day's cells are reset between rows. Each set of punches is recalculated before a report
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DataLayer;
using DevExpress.XtraReports.UI;
using time.track;
using time.track.logic;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The reports, each as the program produces it: on data made through the program's own
    /// methods, the logic method computes the report, the report class is filled with it and
    /// exported to PDF, and the PDF shows the computed values.
    /// </summary>
    [Collection("database")]
    public class ReportTests
    {
        /// <summary>
        /// Static so that it survives xUnit building a new class instance for each test. Each
        /// NewEmployee takes the next number, which keeps employee numbers, department codes and
        /// schedule codes unique across every test writing to the shared database.
        /// </summary>
        private static int _number = 9000;
        private readonly DatabaseFixture _db;
        private readonly DataLayerDtos _dtos;

        public ReportTests(DatabaseFixture db)
        {
            _db = db;
            // Writes the set-up rows (departments, employees, tasks) and reads stored extra hours
            // straight from the fixture's database, beside the Logic each test opens.
            _dtos = new DataLayerDtos(false, "", db.ConnectionString);
        }

        /// <summary>An employee of a department of his own, on a 09:00-18:00 schedule of eight hours with a 13:00-14:00 break every day of the month.</summary>
        private EmployeeDto NewEmployee(DateTime month)
        {
            int number = ++_number;
            // The name is built from the same number that Selection uses for DepartmentName
            // ("Department " + Number), and the by-department reports print it, so the two must
            // stay in step.
            var department = new DepartmentDto { Name = "Department " + number, Code = "D" + number, IdFather = AppIdentifiers.idDepartment };
            Assert.True(_dtos.AddDepartmentDto(department));
            var employee = new EmployeeDto { Number = number, Name = "Employee " + number, IdDepartment = department.IdDepartment, Enable = true };
            Assert.True(_dtos.AddEmployeeDto(employee));
            // The abbreviation "N" + number is the code the schedule reports print in each
            // scheduled day cell, and "Day " + number is the name their legend shows; the monthly
            // and yearly tests rebuild both from the number.
            var schedule = CoreTests.NewSchedule(_dtos, new ScheduleDto { Name = "Day " + number, Code = "S" + number, Abbreviation = "N" + number, Color = "#00FF00", TextColor = "#000000" });
            // Schedules every day of the month, so May gives the 31 scheduled days that the
            // employee schedule report counts.
            CoreTests.ScheduleTheMonth(_db, _dtos, employee, schedule, month);
            return employee;
        }

        /// <summary>Punches a working day (entry, break, exit) as a device does and recalculates it.</summary>
        private static void WorkDay(Logic logic, EmployeeDto employee, DateTime day, int exitHour, int exitMinute, int entryMinute = 0)
        {
            // Entry at 09:00 (moved by entryMinute), break 13:00 to 14:00, then exit at the given
            // time. With a 19:30 exit: 4h + 5h30 = 9h30 against the 8h schedule, so 01:30 extra;
            // with 18:45 it is 00:45. An entryMinute of -5 gives an entry at 08:55.
            var punches = new[] { (9, entryMinute, AppIdentifiers.idMovimentsTypeEntryWork), (13, 0, AppIdentifiers.idMovimentsTypeExitForBreak), (14, 0, AppIdentifiers.idMovimentsTypeEntryAfterBreak), (exitHour, exitMinute, AppIdentifiers.idMovimentsTypeExitWork) };
            foreach (var (hour, minute, type) in punches)
                Assert.True(logic.Core.AddMovementDto(day.AddHours(hour).AddMinutes(minute), employee.IdEmployees, MovementSource.Device, type).Success);
            // Runs only after all four punches are stored, so the day's summary is computed from
            // the whole day; the reports read these recalculated figures.
            logic.Core.RecalcData(employee.IdEmployees, day, true);
        }

        /// <summary>The employee as a report's selection lists him.</summary>
        private static List<EmployeeReportDto> Selection(EmployeeDto employee)
        {
            // DepartmentName repeats NewEmployee's naming, so the by-department headers match the
            // stored department. It is returned as a list so that tests can Concat a second
            // employee's selection after it.
            return new List<EmployeeReportDto> { new EmployeeReportDto { IdEmployees = employee.IdEmployees, IdDepartment = employee.IdDepartment, Number = employee.Number, Name = employee.Name, DepartmentName = "Department " + employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber } };
        }

        /// <summary>A month of the current year: vacations are booked against this year's allowance.</summary>
        private static DateTime ThisYearsJune => new DateTime(DateTime.Now.Year, 6, 1);

        /// <summary>
        /// The text of the report exported to PDF: the text of each line the PDF prints, joined by
        /// spaces (a long row is wrapped at a space).
        /// </summary>
        private static string Text(XtraReport report)
        {
            var stream = new MemoryStream();
            report.ExportToPdf(stream);
            // The PDF bytes are read through a single-byte code page, so each byte becomes exactly
            // one character for the pattern below.
            var pdf = Encoding.GetEncoding(28591).GetString(stream.ToArray());
            // Takes the operand of each literal string shown with Tj. Inside the parentheses, each
            // item is an escaped pair or any character other than a backslash or ")". The replace
            // then drops each escaping backslash, so "(a\)b) Tj" yields "a)b". Text shown any
            // other way is not collected.
            return string.Join(" ", Regex.Matches(pdf, @"\(((?:\\.|[^\\)])*)\) Tj").Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1")));
        }

        /// <summary>After the last row of each report, the day's value cell has the background of the day's column header.</summary>
        private static void AssertTheDayHasItsColumnsColour(int day, params XtraReport[] reports)
        {
            // FindControl with true also searches nested controls. The check runs after AddData,
            // so it sees each cell as the last row left it; a missing or non-table cell fails with
            // an exception rather than an assertion.
            foreach (var report in reports)
                Assert.Equal(((XRTableCell)report.FindControl("xrTableCellDay" + day, true)).BackColor, ((XRTableCell)report.FindControl("xrTableCellDayValue" + day, true)).BackColor);
        }

        /// <summary>The start of the employee's row: his number and name.</summary>
        private static string Row(EmployeeDto employee)
        {
            // Expected strings append one cell per day after this prefix.
            return employee.Number + " | " + employee.Name + " | ";
        }

        [Fact]
        public void The_working_days_report_marks_a_day_worked_with_extra_hours_and_counts_the_days()
        {
            // The reports cover May 1 to May 3 (month.AddDays(2)), and the day worked is May 2.
            var month = new DateTime(2024, 5, 1);
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            WorkDay(logic, employee, month.AddDays(1), 19, 30);
            // Has no punches; it is selected after the worker, so its blank row is the last one
            // filled.
            var absent = NewEmployee(month);

            var data = logic.ReportsManager.WorkResume.GetWorkingDaysReport(Selection(employee).Concat(Selection(absent)).ToList(), month, month.AddDays(2));
            var report = new EmployeesWorkHoursXtraReport(logic);
            report.AddData(data, month, month.AddDays(2), false);
            var byDepartment = new EmployeesWorkHoursWithDepartmentXtraReport(logic);
            byDepartment.AddData(data, month, month.AddDays(2), false);

            foreach (var text in new[] { Text(report), Text(byDepartment) })
            {
                // After the prefix: day 1 blank, day 2 "WE", day 3 blank.
                Assert.Contains(Row(employee) + " | WE |  | ", text);
                // Each of the three totals counts the single day worked.
                Assert.Contains("| 1 days | 1 days | 1 days", text);
            }
            // The worked day is blank in the next employee's row and has its column's colour.
            AssertTheDayHasItsColumnsColour(2, report, byDepartment);

            // Only the by-department report prints this header, with the name that Selection
            // supplies.
            Assert.Contains("Department:  Department " + employee.Number, Text(byDepartment));
        }

        [Fact]
        public void The_work_hours_report_shows_each_days_worked_hours_and_the_totals_and_leaves_the_days_of_the_next_employee_blank()
        {
            var month = new DateTime(2024, 5, 1);
            var employee = NewEmployee(month);
            var absent = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            WorkDay(logic, employee, month.AddDays(1), 19, 30);

            var data = logic.ReportsManager.WorkResume.GetWorkingHoursReport(Selection(employee).Concat(Selection(absent)).ToList(), month, month.AddDays(2));
            var report = new EmployeesWorkHoursXtraReportVh(logic);
            report.AddData(data, month, month.AddDays(2), false);
            var byDepartment = new EmployeesWorkHoursXtraReportVhWithDepartment(logic);
            byDepartment.AddData(data, month, month.AddDays(2), false);

            foreach (var text in new[] { Text(report), Text(byDepartment) })
            {
                // Day 2 shows 08:00, and days 1 and 3 are blank.
                Assert.Contains(Row(employee) + " | 08:00 |  | ", text);
                // The totals are two 08:00 figures and the 01:30 left from 9h30 worked less the 8h
                // schedule.
                Assert.Contains("| 08:00 | 08:00 | 01:30", text);
                // 31 blank day cells, one per day column of May even though only three days are
                // reported, followed by zero totals.
                Assert.Contains(Row(absent) + string.Join(" | ", Enumerable.Repeat("", 31)) + " | 00:00 | 00:00 | 00:00", text);
            }
            // The blank day of the last row has its column's colour, not the worked day's of the row before.
            AssertTheDayHasItsColumnsColour(2, report, byDepartment);
        }

        [Fact]
        public void The_extra_hours_report_shows_each_days_extra_hours_and_their_total()
        {
            var month = new DateTime(2024, 5, 1);
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            WorkDay(logic, employee, month.AddDays(1), 19, 30);
            // May 3 ends at 18:45, which adds 0h45min on top of May 2's 1h30min.
            WorkDay(logic, employee, month.AddDays(2), 18, 45);
            var absent = NewEmployee(month);

            var data = logic.ReportsManager.WorkResume.GetExtraHoursReport(Selection(employee).Concat(Selection(absent)).ToList(), month, month.AddDays(2));
            var report = new EmployeesExtraHoursXtraReport(logic);
            report.AddData(data, month, month.AddDays(2), false);
            var byDepartment = new EmployeesExtraHoursWithDepartmentXtraReport(logic);
            byDepartment.AddData(data, month, month.AddDays(2), false);

            foreach (var text in new[] { Text(report), Text(byDepartment) })
            {
                // May 2 shows 1h30min, May 3 shows 0h45min, and day 1 is blank.
                Assert.Contains(Row(employee) + " | 1h30min | 0h45min | ", text);
                // 90 + 45 = 135 minutes, printed as 2h15min.
                Assert.Contains("| 2h15min", text);
            }
            // The days of extra hours are blank in the next employee's row and have their column's colour.
            AssertTheDayHasItsColumnsColour(2, report, byDepartment);
        }

        [Fact]
        public void The_absences_report_shows_each_days_absence_and_vacation_and_the_totals_and_the_absenteeism_report_counts_the_fault()
        {
            var month = ThisYearsJune;
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            // A day worked (its summary is what the absenteeism rate counts) with a two-hour fault.
            WorkDay(logic, employee, month.AddDays(4), 18, 0);
            // A two-hour fault from 09:00 to 11:00 on June 5, the day worked just above.
            Assert.NotNull(logic.Core.AddAbsence(employee.IdEmployees, AppIdentifiers.idReasonsFault, month.AddDays(4), month.AddDays(4).AddHours(9), month.AddDays(4).AddHours(11), new TimeSpan(2, 0, 0)));
            // Books June 11 and 12 as vacation days against this year's allowance; the test
            // expects a return of 1.
            Assert.Equal(1, logic.Core.SaveNewVacations("", employee.IdEmployees.ToString(), employee.Number.ToString(), month.AddDays(10), month.AddDays(11), "", true, AppIdentifiers.idVacationsDay.ToString()));

            // AddMonths(1) reaches July 1, and stepping back a day gives June 30.
            var end = month.AddMonths(1).AddDays(-1);
            var present = NewEmployee(month);
            var data = logic.ReportsManager.Absence.GetAbsenceReport(Selection(employee).Concat(Selection(present)).ToList(), month, end);
            var report = new EmployeesAbsencesXtraReport(logic);
            report.AddData(data, month, end, "", false);
            var byDepartment = new EmployeesAbsencesWithDepartmentXtraReport(logic);
            byDepartment.AddData(data, month, end, "", false);

            foreach (var text in new[] { Text(report), Text(byDepartment) })
            {
                // Days 1 to 4 are blank, day 5 shows "FT - 02:00", days 6 to 10 are blank, and
                // days 11 and 12 show "F".
                Assert.Contains(Row(employee) + " |  |  |  | FT - 02:00 |  |  |  |  |  | F | F |  | ", text);
                // The 2 matches the two vacation days and 02:00 the fault's two hours.
                Assert.Contains("| 2 | 02:00 | 00:00", text);
            }
            // The day of the fault is blank in the next employee's row and has its column's colour.
            AssertTheDayHasItsColumnsColour(5, report, byDepartment);

            var absenteeism = Assert.Single(logic.ReportsManager.Absence.GetAbsenteeismReport(new List<Guid> { employee.IdEmployees }, month, end).Items);
            Assert.Equal(new[] { "00:00", "02:00" }, new[] { absenteeism.Absences, absenteeism.TotalFaults });
            // Two hours of fault out of the 8h expected for the day worked: 2 / 8 = 25%.
            Assert.Equal("25%", absenteeism.Absenteeism);
        }

        [Fact]
        public void The_vacation_map_shows_the_vacation_days_of_each_month_and_the_year_balance()
        {
            var month = ThisYearsJune;
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            Assert.Equal(1, logic.Core.SaveNewVacations("", employee.IdEmployees.ToString(), employee.Number.ToString(), month.AddDays(10), month.AddDays(11), "", true, AppIdentifiers.idVacationsDay.ToString()));

            var data = logic.ReportsManager.Absence.GetVacationReport(Selection(employee), month.Year, false, false);
            var report = new EmployeesVacacionsDepartmentXtraReport(logic);
            report.AddData(data, month.Year, "admin", "", false);

            var text = Text(report);
            // The cells after the prefix are months: January to May are blank, and June lists days
            // 11 and 12.
            Assert.Contains(Row(employee) + " |  |  |  |  | 11, 12 |  | ", text);
            // An allowance of 22.0 days less the 2.0 taken leaves 20.0.
            Assert.Contains("| 2.0 | 22.0 | 20.0 |", text);
        }

        [Fact]
        public void The_vacations_by_group_report_marks_each_vacation_day_and_counts_the_approved_ones()
        {
            var month = ThisYearsJune;
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            Assert.Equal(1, logic.Core.SaveNewVacations("", employee.IdEmployees.ToString(), employee.Number.ToString(), month.AddDays(10), month.AddDays(11), "", true, AppIdentifiers.idVacationsDay.ToString()));

            var data = logic.ReportsManager.Absence.GetVacationByGroupReport(Selection(employee), month.Year, 0, month.Month);
            var report = new XtraReportVacationsOverall(logic);
            report.AddData(data, false);
            var byDepartment = new XtraReportVacationsOverallWithDepartment(logic);
            byDepartment.AddData(data, false);

            // June's 30 days, with 1 on days 11 and 12 and 0 on every other day.
            var approved = "Approved | " + string.Join(" | ", Enumerable.Range(1, 30).Select(day => day == 11 || day == 12 ? "1" : "0")) + " | ";
            foreach (var text in new[] { Text(report), Text(byDepartment) })
            {
                // Exactly two cells end in " FA" followed by a separator, one for each vacation
                // day.
                Assert.Equal(2, Regex.Matches(text, @"\w+ FA(?= \|)").Count);
                Assert.Contains(approved, text);
            }
        }

        [Fact]
        public void The_monthly_schedule_reports_show_each_days_schedule_or_vacation_the_legend_and_the_vacation_days()
        {
            var month = ThisYearsJune;
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            Assert.Equal(1, logic.Core.SaveNewVacations("", employee.IdEmployees.ToString(), employee.Number.ToString(), month.AddDays(10), month.AddDays(11), "", true, AppIdentifiers.idVacationsDay.ToString()));

            var data = logic.ReportsManager.Schedule.GetScheduleByMonthReport(Selection(employee), month.Year, month.Month, false);
            var report = new EmployeesMonthlySchedulesXtraReport(logic);
            report.AddData(data, false);
            var withDaysOff = new EmployeesMonthlySchedulesWithDayOffVacationsXtraReport(logic);
            withDaysOff.AddData(data, false);

            string code = "N" + employee.Number;
            // 10 + 2 + 18 = 30 cells for June: the schedule code, then "F" on the 11th and 12th,
            // then the code again.
            var days = string.Join(" | ", Enumerable.Repeat(code, 10).Concat(new[] { "F", "F" }).Concat(Enumerable.Repeat(code, 18)));
            foreach (var text in new[] { Text(report), Text(withDaysOff) })
            {
                Assert.Contains(Row(employee) + days + " | ", text);
                // The legend pairs the code with the schedule's name.
                Assert.Contains(code + " | Day " + employee.Number + " | ", text);
                Assert.Contains(" | 09:00 - 18:00 | ", text);
            }

            // Only the days-off variant prints, after the days, a blank cell, a 0 and the 2
            // vacation days.
            Assert.Contains(days + " |  | 0 | 2 ", Text(withDaysOff));
        }

        [Fact]
        public void The_yearly_schedule_report_shows_each_month_with_its_day_numbers_and_schedules()
        {
            var month = new DateTime(2024, 5, 1);
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);

            var data = logic.ReportsManager.Schedule.GetScheduleByYearReport(Selection(employee), month.Year, false);
            var report = new EmployeesYearSchedulesXtraReport(logic);
            report.AddData(data, false);

            string code = "N" + employee.Number;
            var text = Text(report);
            // The May header lists day numbers 1 to 31.
            Assert.Contains("May  |  | " + string.Join(" | ", Enumerable.Range(1, 31)) + " | ", text);
            // The next row holds the schedule code on all 31 days that NewEmployee scheduled.
            Assert.Contains("|  | " + string.Join(" | ", Enumerable.Repeat(code, 31)) + " | ", text);
            Assert.Contains("Employee:  " + employee.Number + "  " + employee.Name, text);
        }

        [Fact]
        public void The_general_report_lists_each_day_worked_with_its_hours_and_extra_hours_by_type_and_fills_the_overtime_report_and_the_meal_allowance_and_timesheet_show_the_same_days()
        {
            var month = new DateTime(2024, 5, 1);
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            WorkDay(logic, employee, month.AddDays(1), 19, 30);
            // A morning worked, too short for the meal allowance.
            var halfDay = month.AddDays(2);
            foreach (var (hour, type) in new[] { (9, AppIdentifiers.idMovimentsTypeEntryWork), (13, AppIdentifiers.idMovimentsTypeExitWork) })
                Assert.True(logic.Core.AddMovementDto(halfDay.AddHours(hour), employee.IdEmployees, MovementSource.Device, type).Success);
            // Entry at 09:00 and exit at 13:00 with no break, so this day has 4h of work.
            logic.Core.RecalcData(employee.IdEmployees, halfDay, true);

            // Every table starts null and is filled by ConsultData through its ref parameter.
            DataTable result = null, movements1 = null, movements = null, hasMovements = null, hasMovementsNotJustified = null, movementsNotJustified = null;
            DataTable schedule = null, superiors = null, automatic = null, employees = null, holidays = null;
            Reporting.logicReportGeneral.ConsultData(logic, new System.Collections.ArrayList { employee.IdEmployees }, month, month.AddDays(2), true, false, false, true, false, false,
                ref result, ref movements1, ref movements, ref hasMovements, ref hasMovementsNotJustified, ref movementsNotJustified, ref schedule, ref superiors, ref automatic, ref employees, ref holidays,
                false, true, false, false, false, false, false, false);
            // The one employee's details row, filtered by number, supplies the report's header.
            var details = Utils.FilterTable(logic.DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false), "number = " + employee.Number);
            var report = new XtraReportExtraHoursNight(logic);
            report.addData(details, result, month, month.AddDays(2), "", "", false);

            // The first row marked as existing; the values asserted below are May 2's punches and
            // its 01:30 extra.
            var day = result.Rows.Cast<DataRow>().First(r => (bool)r["exists"]);
            Assert.Equal(new object[] { "09:00", "13:00", "14:00", "19:30", "01:30" }, new[] { day["movEntry1"], day["movExit1"], day["movEntry2"], day["movExit2"], day["extraHours"] });
            // The day's figures in minutes, and its extra hours by type (no night-work hours are set, so the day counts as night work).
            Assert.Equal(new object[] { "480", "480", "0", "90" }, new[] { day["HoursExpectedWork"], day["HoursEfectiveWork"], day["HoursLateTime"], day["HoursExtra"] });
            // The 90 minutes split into a first extra hour of 1.00 and a second of 0.50.
            Assert.Equal(new object[] { "1.00", "0.50" }, new[] { day["extraHoursFirstExtraHourNight"], day["extraHoursSecondExtraHourNight"] });
            // Ten minutes of overtime (0.17 h), split into night and day: 0.16 first-night and the day's 0.01 as a first hour (the nocturnal row is the day's night work).
            var shortDay = month.AddDays(5);
            // 08:55 to 18:05 is five minutes on each side of the schedule, 10 minutes in all.
            WorkDay(logic, employee, shortDay, 18, 5, entryMinute: -5);
            var stored = _dtos.GetAllExtraHourDto().Where(x => x.IdEmployees == employee.IdEmployees && x.Date == shortDay && x.IdTypeExtraHours != AppIdentifiers.idTypeExtraHoursNocturnal);
            // Ordering by quantity fixes the order that the sequence comparison needs.
            Assert.Equal(new[] { (AppIdentifiers.idTypeExtraHoursFirstExtraHourNight, 0.16m), (AppIdentifiers.idTypeExtraHoursFirstExtraHour, 0.01m) },
                stored.OrderByDescending(x => x.Quantity).Select(x => (x.IdTypeExtraHours, x.Quantity)));
            var text = Text(report);
            Assert.Contains("Number:  " + employee.Number + "  Name:  " + employee.Name + "  Department:  Department " + employee.Number, text);
            Assert.Contains(" | 09:00 | 13:00 | ", text);

            DataTable meal = null, mealEmployees = null;
            Reporting.logicReportMealAllowance.ConsultData(logic, employee.IdEmployees.ToString(), month, month.AddDays(2), ref meal, ref mealEmployees);
            // Only the 09:00 to 13:00 morning appears, with 04:00 effective time and one discount.
            var discount = Assert.Single(meal.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "09:00", "13:00", "04:00", "1" }, new[] { discount["m1"], discount["m2"], discount["effective"], discount["discounts"] });
            Assert.Equal(new object[] { "1", "1" }, new[] { mealEmployees.Rows[0]["totalDiscounts"], mealEmployees.Rows[0]["totalCredit"] });

            DataTable timesheet = null, timesheetEmployees = null, timesheetTotals = null;
            // The range is May 2 alone, so exactly one row is expected.
            Reporting.logicReportTimesheet.ConsultData(logic, new System.Collections.ArrayList { employee.IdEmployees }, month.AddDays(1), month.AddDays(1), ref timesheet, ref timesheetEmployees, ref timesheetTotals);
            var sheet = Assert.Single(timesheet.Rows.Cast<DataRow>());
            // Expected time is 08:00, and extra time is 01:30, from 9h30 worked less 8h.
            Assert.Equal(new object[] { "09:00", "19:30", "08:00", "01:30", "00:00", "01:30", "System", "General" },
                new[] { sheet["movEntry1"], sheet["movExit2"], sheet["expectedHours"], sheet["lessHours"], sheet["plusHours"], sheet["extraHours"], sheet["devices"], sheet["affectation"] });
        }

        [Fact]
        public void The_employee_reports_list_each_employees_schedule_and_movements()
        {
            var month = new DateTime(2024, 5, 1);
            var employee = NewEmployee(month);
            var logic = LogicTests.OpenLogic(_db);
            WorkDay(logic, employee, month.AddDays(1), 19, 30);

            var schedule = Assert.Single(logic.ReportsManager.Employee.GetEmployeesSchedulesReport(Selection(employee), month, month.AddMonths(1).AddDays(-1)));
            // 09:00-18:00 less the 01:00 break gives 08:00 of work, on the 31 days scheduled in
            // May.
            Assert.Equal(new[] { "Day " + employee.Number, "09:00-18:00", "01:00", "08:00", "31" }, new[] { schedule.ScheduleName, schedule.ScheduleHours, schedule.ScheduleBreakHours, schedule.ScheduleWorkHours, schedule.ScheduleEfectiveDays });
            var movements = logic.ReportsManager.Employee.GetEmployeeMovimentsReport(Selection(employee), month, month.AddDays(2));
            // May 2's four punches in time order, each with its movement type's stored name.
            Assert.Equal(new[] { "09:00 1 Entry work", "13:00 2 Exit for break", "14:00 3 Entry after break", "19:30 4 Exit work" }, movements.Select(m => m.Date.ToString("HH:mm") + " " + m.MtName));
        }

        [Fact]
        public void The_task_report_sums_the_time_of_each_days_task()
        {
            var month = new DateTime(2024, 5, 1);
            var employee = NewEmployee(month);
            var task = new TaskManagementDto { Code = "T" + employee.Number, Name = "Task " + employee.Number };
            Assert.True(_dtos.AddTaskManagementDto(task));
            var logic = LogicTests.OpenLogic(_db);
            var day = month.AddDays(1);
            foreach (var (at, type) in new[] { (day.AddHours(10), AppIdentifiers.idMovimentsTypeTaskStart), (day.AddHours(11).AddMinutes(30), AppIdentifiers.idMovimentsTypeTaskStop) })
                Assert.True(logic.Core.AddMovementDto(at, employee.IdEmployees, MovementSource.Device, type, workCode: task.Code).Success);
            // Comes after the task punches, so its RecalcData also covers them on the same day.
            WorkDay(logic, employee, day, 18, 0);

            var data = logic.ReportsManager.TaskManagement.GetEmployeeTaskManagementReport(new List<Guid> { employee.IdEmployees }, month, month.AddDays(2));

            var row = Assert.Single(data.Rows);
            // 10:00 to 11:30 is 01:30, and ExtraInfo carries the task's name.
            Assert.Equal(new[] { "10:00", "11:30", "01:30", task.Name }, new[] { row.MovEntry1, row.MovExit1, row.EfectiveHours, row.ExtraInfo });
            Assert.Equal(new TimeSpan(1, 30, 0), Assert.Single(data.TaskManagement).TotalEfectiveHours);
        }
    }
}
