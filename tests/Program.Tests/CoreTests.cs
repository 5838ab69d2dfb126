/*
 * Tests for the logic core, each opening Logic through LogicTests.OpenLogic on the shared
 * "database" collection fixture and checking what lands in the database through DataLayerDtos. The
 * helpers build each scenario the way the program itself would: employees, schedules with one
 * break, a profile that gives a schedule for a whole month, parameter rows, and punches sent as
 * typed movements or as raw device punches. Every test stores its parameters before it opens
 * Logic, and opens Logic again after it changes an employee's own settings. Because all tests
 * write to one shared database, the static counter keeps employee numbers and schedule codes from
 * repeating, and tests use separate dates or separate employees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer;
using time.track.logic;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.resources.Resources.Localization;
using Xunit;

namespace Program.Tests
{
    /// <summary>The jobs of the logic's core, each through Logic as the programs build it, on data made through the program's own methods.</summary>
    [Collection("database")]
    public class CoreTests
    {
        /// <summary>
        /// Shared database fixture, which supplies the connection string and root path used by the
        /// DataLayerDtos and DataLayer instances built here.
        /// </summary>
        private readonly DatabaseFixture _db;
        private readonly DataLayerDtos _dtos;
        /// <summary>
        /// Static because xUnit creates a new instance of the class for every test, while the
        /// database keeps its rows between tests. Each NewEmployee and each default schedule code
        /// increments it, so the first employee of a run gets 8001.
        /// </summary>
        private static int _number = 8000;

        public CoreTests(DatabaseFixture db)
        {
            _db = db;
            _dtos = new DataLayerDtos(false, "", db.ConnectionString);
        }

        /// <summary>
        /// Adds an employee in AppIdentifiers.idDepartment and asserts that the add succeeded. The
        /// same DTO is returned, and later steps read IdEmployees and Number from it.
        /// </summary>
        private EmployeeDto NewEmployee(bool enable = true)
        {
            int number = ++_number;
            var employee = new EmployeeDto { Number = number, Name = "Employee " + number, IdDepartment = AppIdentifiers.idDepartment, Enable = enable };
            Assert.True(_dtos.AddEmployeeDto(employee));
            return employee;
        }

        /// <summary>Stores a parameter row as Logic.LoadParameters reads it.</summary>
        internal static void SetParameter(DataLayerDtos dtos, string name, object value)
        {
            // Looks the parameter up by name among all stored rows and updates the first match, or
            // adds a row if none exists, so calling it twice never creates duplicates. The value
            // is stored through ToString, so true becomes "True" and 22 becomes "22".
            var row = dtos.GetAllParameterDto().FirstOrDefault(p => p.Name == name);
            if (row == null)
                Assert.True(dtos.AddParameterDto(new ParameterDto { Name = name, Value = value.ToString() }));
            else
            {
                row.Value = value.ToString();
                Assert.True(dtos.UpdateParameterDto(row));
            }
        }

        /// <summary>
        /// Short aliases for the four movement types: work entry and exit, and break exit and
        /// return.
        /// </summary>
        private static readonly Guid In = AppIdentifiers.idMovimentsTypeEntryWork, Out = AppIdentifiers.idMovimentsTypeExitWork,
            BreakOut = AppIdentifiers.idMovimentsTypeExitForBreak, BreakIn = AppIdentifiers.idMovimentsTypeEntryAfterBreak;

        /// <summary>
        /// Builds a time of day on SharedUtils.GetMinimunDate. The same form serves as a clock time
        /// and as a duration: At(9) means 09:00, and At(0, 30) means thirty minutes. Hours of 24 or
        /// more fall on the following day, so At(26) is 02:00 on the next day.
        /// </summary>
        private static DateTime At(int hour, int minute = 0)
        {
            return SharedUtils.GetMinimunDate().AddHours(hour).AddMinutes(minute);
        }

        /// <summary>
        /// The default schedule is a day schedule. It is named after its hours, for example "Day
        /// 9-18", and its code comes from the shared counter so that codes stay unique.
        /// </summary>
        private ScheduleDto NewSchedule(int entryHour = 9, int exitHour = 18, bool exempt = false, int changeDayHour = 0)
        {
            return NewSchedule(_dtos, new ScheduleDto { Isento = exempt, Name = "Day " + entryHour + "-" + exitHour, Code = "D" + (++_number) }, entryHour, exitHour, changeDayHour);
        }

        /// <summary>
        /// Stores the schedule, under the name, code and looks the caller gives it, by default as a 09:00-18:00 day of
        /// eight hours with a 13:00-14:00 break (a one-hour break four hours after the entry), entries accepted 30
        /// minutes early and 15 late; the day starts at changeDayHour.
        /// </summary>
        internal static ScheduleDto NewSchedule(DataLayerDtos dtos, ScheduleDto schedule, int entryHour = 9, int exitHour = 18, int changeDayHour = 0)
        {
            schedule.Enabled = true;
            schedule.AvailableToAllDepartments = true;
            // At(changeDayHour) sets the hour at which the schedule's day begins. The night shift
            // test passes 12, so a shift from 22:00 to 06:00 stays on one day.
            schedule.HourToChangeDay = At(changeDayHour);
            schedule.EntryHour = At(entryHour);
            schedule.ExitHour = At(exitHour);
            // These four windows are durations, not clock times. At(0, 30) is thirty minutes and
            // At(2) is two hours.
            schedule.StartEntryHour = At(0, 30);
            schedule.StopEntryHour = At(0, 15);
            schedule.StartExitHour = At(0, 15);
            schedule.StopExitHour = At(2);
            // The hour span is taken modulo 24 so that a shift crossing midnight works, and one
            // hour is then removed. For 9 to 18: (9 + 24) % 24 = 9, minus 1, gives 8 hours. For 22
            // to 6: (6 - 22 + 24) % 24 = 8, minus 1, gives 7 hours. For 0 to 23 the result is 22
            // hours.
            schedule.MinWorkHours = At((exitHour - entryHour + 24) % 24 - 1);
            Assert.True(dtos.AddScheduleDto(schedule));
            // The break is read after AddScheduleDto, because it is linked through
            // schedule.IdSchedules. With entry at 22 it runs from At(26) to At(27), which is 02:00
            // to 03:00 on the next day. With entry at 0 it runs from 04:00 to 05:00.
            Assert.True(dtos.AddBreakDto(new BreakDto
            {
                IdSchedules = schedule.IdSchedules, EntryHour = At(entryHour + 4), ExitHour = At(entryHour + 5), Duration = At(1),
                StartEntryHour = At(0, 30), StopEntryHour = At(0, 30), StartExitHour = At(0, 30), StopExitHour = At(0, 30)
            }));
            return schedule;
        }

        /// <summary>A new employee who has the schedule (by default NewSchedule's) on every day of the given day's month.</summary>
        private EmployeeDto ScheduledEmployee(DateTime day, ScheduleDto schedule = null)
        {
            var employee = NewEmployee();
            // The month is always given as the first day of the day's month, whatever day the test
            // passes in.
            ScheduleTheMonth(_db, _dtos, employee, schedule ?? NewSchedule(), new DateTime(day.Year, day.Month, 1));
            return employee;
        }

        /// <summary>Gives the employee the schedule on every day of the month through a profile, as the imports give it.</summary>
        internal static void ScheduleTheMonth(DatabaseFixture db, DataLayerDtos dtos, EmployeeDto employee, ScheduleDto schedule, DateTime month)
        {
            // This DataLayer instance, built on the fixture's root path and connection string,
            // makes the calls on month schedules and profiles used below.
            var dbMethods = new DataLayer.DataLayer("", db.RootPath, db.ConnectionString, false, "");
            var profile = new ProfileDto { Name = "Profile " + schedule.Code, Code = schedule.Code, Enabled = true, AvailableToAllDepartments = true };
            Assert.True(dtos.AddProfileDto(profile));
            // There are 31 copies of the same schedule id, one for every day slot of the month
            // schedule, so that every day of any month, including a 31-day month, has the
            // schedule.
            var days = Enumerable.Repeat(schedule.IdSchedules.ToString(), 31).ToArray();
            string idMonth = dbMethods.addMonthSchedules(days[0], days[1], days[2], days[3], days[4], days[5], days[6], days[7], days[8], days[9],
                days[10], days[11], days[12], days[13], days[14], days[15], days[16], days[17], days[18], days[19], days[20], days[21],
                days[22], days[23], days[24], days[25], days[26], days[27], days[28], days[29], days[30]);
            // Links the profile to the year and month, using the month schedule id returned by
            // addMonthSchedules.
            dbMethods.addProfileMonthSchedule(month.Year, month.Month, profile.IdProfile.ToString(), idMonth);
            // The assignment runs from the first instant of the month to one second before the
            // next month. For April 2024 that is 2024-04-01 00:00:00 to 2024-04-30 23:59:59.
            dbMethods.addEmployeeProfile(employee.IdEmployees.ToString(), profile.IdProfile.ToString(), month, month.AddMonths(1).AddSeconds(-1));
        }

        /// <summary>Stores the punches (hour, minute, type; hours past 24 fall on the next day) as a device sends them.</summary>
        private static void Punch(Logic logic, EmployeeDto employee, DateTime day, params (int hour, int minute, Guid type)[] punches)
        {
            // Each punch is added as a device movement of the given type. Hour 26 on 2024-04-17
            // stores 2024-04-18 02:00. Every add must report Success.
            foreach (var (hour, minute, type) in punches)
                Assert.True(logic.Core.AddMovementDto(day.AddHours(hour).AddMinutes(minute), employee.IdEmployees, MovementSource.Device, type).Success);
        }

        /// <summary>Sends raw punches as a device's collector does, by the employee's number.</summary>
        private static void DevicePunch(Logic logic, EmployeeDto employee, params DateTime[] punches)
        {
            // A raw punch identifies the employee by Number, not by id, and the call gives no
            // movement type. Each call must return true.
            foreach (var punch in punches)
                Assert.True(logic.Core.NewMoviment(AppIdentifiers.idDevices.ToString(), 1, punch, employee.Number, 0, true, "0", false, 0));
        }

        private WorkResumeDto Resume(EmployeeDto employee, DateTime day)
        {
            // Assert.Single fails when the day has no work resume or more than one. Tests that
            // expect a recalculated day depend on exactly one row.
            return Assert.Single(_dtos.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()));
        }

        private List<MovementDto> Movements(EmployeeDto employee, DateTime day)
        {
            // Movements are sorted by date, so assertions can compare types and times in the order
            // they were punched.
            return _dtos.GetMovementListDto(new List<Guid> { employee.IdEmployees }, day.Date, day.GetEndDay()).OrderBy(m => m.Date).ToList();
        }

        [Fact]
        public void A_movement_is_added_as_the_portal_adds_it_and_refused_for_an_inactive_employee()
        {
            // Switched on so that adding a movement for the disabled employee is refused.
            SetParameter(_dtos, "ValidateEmployeeEnable", true);
            var active = NewEmployee();
            var inactive = NewEmployee(enable: false);
            var logic = LogicTests.OpenLogic(_db);
            var date = new DateTime(2024, 4, 2, 8, 55, 0);

            var added = logic.Core.CheckMovementToAdd(active.IdEmployees, MovementSource.Portal, date, AppIdentifiers.idMovimentsTypeEntryWork);
            Assert.True(added.Success, added.ErrorMessage);
            // The portal add stores exactly one movement, at the exact time given.
            Assert.Equal(date, Assert.Single(Movements(active, date)).Date);

            var refused = logic.Core.CheckMovementToAdd(inactive.IdEmployees, MovementSource.Portal, date, AppIdentifiers.idMovimentsTypeEntryWork);
            // The refusal comes back with the localized inactive-employee message, and no movement
            // is stored.
            Assert.Equal(Resx.TheEmployeeIsInactive, refused.ErrorMessage);
            Assert.Empty(Movements(inactive, date));

            // with approval required outside the schedule, an entry in the schedule is approved and a break exit outside the break is not
            var day = new DateTime(2024, 4, 9);
            var employee = ScheduledEmployee(day);
            // The employee is marked to use its own parameters, and Logic is then opened again
            // before those parameters are read and saved.
            employee.DifferentParameters = "true";
            Assert.True(_dtos.UpdateEmployeeDto(employee));
            logic = LogicTests.OpenLogic(_db);
            var settings = logic.Core.GetEmployeeParametersDto(employee);
            settings.RequiredApprovalMovementsOutsideSchedule = true;
            logic.Core.SaveEmployeeParametersDto(settings, employee);

            // 09:00 is the scheduled entry, so this movement is stored approved. 10:00 is three
            // hours before the 13:00 break, so the break exit is stored unapproved.
            Assert.True(logic.Core.CheckMovementToAdd(employee.IdEmployees, MovementSource.Portal, day.AddHours(9), In).Success);
            Assert.True(logic.Core.CheckMovementToAdd(employee.IdEmployees, MovementSource.Portal, day.AddHours(10), BreakOut).Success);

            // With approvedFilter 0 both movements are returned, approved and unapproved, as the
            // two-value assertion needs.
            var stored = _dtos.GetMovementListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay(), approvedFilter: 0).OrderBy(m => m.Date);
            Assert.Equal(new[] { true, false }, stored.Select(m => m.Approved));
        }

        [Fact]
        public void A_raw_punch_from_a_device_is_classified_by_the_automatic_analysis_into_entry_and_exit()
        {
            // With automatic analysis on, untyped device punches get their types from the
            // schedule.
            SetParameter(_dtos, "AutomaticAnalyseMovs", true);
            var day = new DateTime(2024, 4, 3);
            var employee = ScheduledEmployee(day);
            var logic = LogicTests.OpenLogic(_db);

            // 08:57 falls inside the entry window, which opens thirty minutes before 09:00. 18:04
            // comes after the 18:00 exit.
            DevicePunch(logic, employee, day.AddHours(8).AddMinutes(57), day.AddHours(18).AddMinutes(4));

            Assert.Equal(new[] { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitWork }, Movements(employee, day).Select(m => m.MovimentType));
        }

        [Fact]
        public void A_day_is_recalculated_into_worked_hours_lateness_and_extra_hours()
        {
            // With this parameter on, lateness counts from 09:00 itself rather than from the end
            // of the tolerance.
            SetParameter(_dtos, "ToleranceCountToLateEntry", true);
            var day = new DateTime(2024, 4, 4);
            var employee = ScheduledEmployee(day);
            var logic = LogicTests.OpenLogic(_db);
            Punch(logic, employee, day, (9, 25, In), (13, 0, BreakOut), (14, 0, BreakIn), (19, 30, Out));

            logic.Core.RecalcData(employee.IdEmployees, day, true);

            var resume = Resume(employee, day);
            // 09:25 to 13:00 is 3:35, and 14:00 to 19:30 is 5:30, for a full total of 9:05.
            // Effective hours are capped at the schedule's 8:00, lateness is 25 minutes counted
            // from 09:00, and extra hours are 9:05 minus 8:00, which is 1:05.
            Assert.Equal(new TimeSpan(9, 5, 0), resume.FullEfectiveWorkHoursTimeSpan);
            Assert.Equal(new TimeSpan(8, 0, 0), resume.EfectiveWorkHoursTimeSpan);
            Assert.Equal(new TimeSpan(0, 25, 0), resume.LateTimeTimeSpan);
            Assert.Equal(new TimeSpan(1, 5, 0), resume.ExtraHoursTimeSpan);
        }

        [Fact]
        public void Automatic_ins_and_outs_add_the_scheduled_entry_and_exit_on_each_past_day_and_remember_the_last_run()
        {
            SetParameter(_dtos, "AutomaticRecalcData", true);
            // The test uses yesterday because the run fills in past days up to the present.
            var yesterday = DateTime.Now.Date.AddDays(-1);
            var employee = ScheduledEmployee(yesterday);
            // DaysToRepeat covers every weekday digit. BeginDate is yesterday while LastRun is two
            // days earlier, so the day before yesterday is skipped and only yesterday gets
            // movements.
            var rule = new EmployeeAutomaticInOutDto
            {
                IdEmployee = employee.IdEmployees, Active = true, AccordingToSchedule = 1, AddEntryExitMovements = true, DaysToRepeat = "1234567",
                BeginDate = yesterday, LastRun = yesterday.AddDays(-2), EndDate = yesterday.AddYears(1), RandomTime = SharedUtils.GetMinimunDate(), Time = ""
            };
            Assert.True(_dtos.AddEmployeeAutomaticInOutDto(rule));
            var logic = LogicTests.OpenLogic(_db);

            Assert.True(logic.Core.CheckAutomaticInsOuts(employee.IdEmployees));

            Assert.Equal(new[] { (yesterday.AddHours(9), In), (yesterday.AddHours(18), Out) }, Movements(employee, yesterday).Select(m => (m.Date, m.MovimentType)));
            // Nothing is added before BeginDate, even though LastRun is earlier.
            Assert.Empty(Movements(employee, yesterday.AddDays(-1)));
            // After the run, LastRun advances to the end of yesterday.
            Assert.Equal(yesterday.GetEndDay(), _dtos.GetEmployeeAutomaticInOutDto(rule.IdEmployeesAutomaticInsOuts).LastRun);
            // with AutomaticRecalcData the day is recalculated at once
            Assert.Equal((yesterday.AddHours(9), yesterday.AddHours(18)), (Resume(employee, yesterday).M1, Resume(employee, yesterday).M2));

            // A rule whose time is not a time of day fails the run, and the caller is told.
            var unreadable = new EmployeeAutomaticInOutDto
            {
                IdEmployee = ScheduledEmployee(yesterday).IdEmployees, Active = true, AccordingToSchedule = 0, MovimentType = In, DaysToRepeat = "1234567",
                BeginDate = yesterday, LastRun = yesterday.AddDays(-2), EndDate = yesterday.AddYears(1), RandomTime = SharedUtils.GetMinimunDate(), Time = "nine:00"
            };
            Assert.True(_dtos.AddEmployeeAutomaticInOutDto(unreadable));
            Assert.False(logic.Core.CheckAutomaticInsOuts(unreadable.IdEmployee));
            // Switched off, so that the service's cycle in other tests does not stop at it.
            unreadable.Active = false;
            Assert.True(_dtos.UpdateEmployeeAutomaticInOutDto(unreadable));
        }

        [Fact]
        public void Task_scans_become_task_movements_and_a_scan_of_an_unknown_card_is_set_aside()
        {
            var employee = NewEmployee();
            // Only card 550000 plus the employee number is registered. The 990000 card from the
            // third scan belongs to nobody.
            Assert.True(_dtos.AddRfidCardDtoByEmployee(new RfidCardDto { Number = 550000 + employee.Number }, employee.IdEmployees));
            var day = new DateTime(2024, 4, 5);
            // Each scan has a card, a task number and an hour on the day. The first two scans use
            // the registered card, at 10:00 and 11:00.
            var scans = new[] { (550000 + employee.Number, 10), (550000 + employee.Number, 11), (990000 + employee.Number, 12) }
                .Select(s => new TaskManagementMovimentDto { CardNumber = s.Item1.ToString(), TaskNumber = "T-4711", Ip = "", Date = day.AddHours(s.Item2), Type = 1, State = 0 }).ToList();
            foreach (var scan in scans) Assert.True(_dtos.AddTaskManagementMovimentDto(scan));
            var logic = LogicTests.OpenLogic(_db);

            logic.Core.processTaskMoviments();

            var movements = Movements(employee, day);
            // The two scans become a task start and a task stop. By this assertion, WorkCode holds
            // "4711", without the "T-" in front of the task number.
            Assert.Equal(new[] { AppIdentifiers.idMovimentsTypeTaskStart, AppIdentifiers.idMovimentsTypeTaskStop }, movements.Select(m => m.MovimentType));
            Assert.All(movements, m => Assert.Equal("4711", m.WorkCode));
            // The two scans with the registered card end in state 1. The scan with the unknown
            // card ends in state 2 and produces no movement.
            Assert.Equal(new[] { 1, 1, 2 }, scans.Select(s => _dtos.GetTaskManagementMovimentDto(s.IdTaskManagementMoviments).State));
        }

        [Fact]
        public void Todays_statistics_put_each_employee_in_the_list_of_his_last_movement()
        {
            var now = DateTime.Now;
            // The punch is set two minutes back, or to midnight if it is less than two minutes
            // past midnight, so it always stays on today.
            var punch = now.TimeOfDay.TotalMinutes > 2 ? now.AddMinutes(-2) : now.Date;
            // The exempt employee uses a schedule with Isento set. onBreak has no schedule at all.
            // notArrived is scheduled from 00:00 to 23:00 and never punches.
            var exempt = ScheduledEmployee(now, NewSchedule(exempt: true));
            var onBreak = NewEmployee();
            var notArrived = ScheduledEmployee(now, NewSchedule(0, 23));
            var logic = LogicTests.OpenLogic(_db);
            Assert.True(logic.Core.AddMovementDto(punch, exempt.IdEmployees, MovementSource.Device, AppIdentifiers.idMovimentsTypeEntryWork).Success);
            Assert.True(logic.Core.AddMovementDto(punch, onBreak.IdEmployees, MovementSource.Device, AppIdentifiers.idMovimentsTypeExitForBreak).Success);

            logic.Core.calcStatistics();

            // The row holds ids joined with semicolons, one list for each state.
            var row = logic.DbMethods.GetStatisticsFromDate(now).Rows[0];
            Assert.Contains(exempt.IdEmployees.ToString(), row["employeesIn"].ToString().Split(';'));
            Assert.Contains(onBreak.IdEmployees.ToString(), row["employeesOnBreak"].ToString().Split(';'));
            // once the 00:00 entry and its 15 minutes of tolerance are past, one who has not come is missing
            if (now.TimeOfDay > TimeSpan.FromMinutes(16))
                Assert.Contains(notArrived.IdEmployees.ToString(), row["employeesLateOut"].ToString().Split(';'));
        }

        [Fact]
        public void An_absence_is_submitted_as_the_pages_submit_it_and_a_second_one_in_the_same_hours_is_refused()
        {
            var day = new DateTime(2024, 4, 8);
            var employee = ScheduledEmployee(day);
            var reason = new ReasonDto { Name = "Medical", Code = "MED" + employee.Number, BackColor = "#00FF00", TextColor = "#000000" };
            Assert.True(_dtos.AddReasonDto(reason));
            var logic = LogicTests.OpenLogic(_db);

            // A 09:00 to 11:00 absence on a scheduled day is stored as two hours and zero minutes.
            var added = logic.Core.CheckAbsencesToAddOrEdit(null, employee.IdEmployees, day.AddHours(9), day.AddHours(11), reason.IdReasons, "", false, "", "");
            Assert.True(added.Success, added.ErrorMessage);
            var absence = Assert.Single(_dtos.GetAbsencesWithReasonListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()).Where(a => a.Reason.IdReasons == reason.IdReasons));
            Assert.Equal((9, 11, 2, 0), (absence.Absence.StartDate.Hour, absence.Absence.EndDate.Hour, absence.Absence.Hours, absence.Absence.Minutes));

            // 10:00 to 12:00 overlaps the stored 10:00 to 11:00 stretch, so the check reports an
            // absence in the same period.
            var twice = logic.Core.CheckAbsencesToAddOrEdit(null, employee.IdEmployees, day.AddHours(10), day.AddHours(12), reason.IdReasons, "", false, "", "");
            Assert.Equal(ErrorType.ThereIsAnAbsenceInTheSameTimePeriod, twice.ErrorType);
        }

        [Fact]
        public void An_absence_over_two_separate_fixed_periods_is_stored_per_period_and_an_edit_changes_the_given_one()
        {
            var day = new DateTime(2024, 4, 15);
            // The schedule has two fixed periods, 09:00 to 13:00 and 14:00 to 18:00, around the
            // 13:00 to 14:00 break.
            var schedule = NewSchedule(_dtos, new ScheduleDto { Name = "Fixed", Code = "F" + (++_number), Fixed1 = true, FixedStart1 = At(9), FixedStop1 = At(13), Fixed2 = true, FixedStart2 = At(14), FixedStop2 = At(18) });
            var employee = ScheduledEmployee(day, schedule);
            // With both fixed-period flags set, an absence is fitted to the fixed periods and
            // stored once per period.
            var reason = new ReasonDto { Name = "Split", Code = "SPL" + employee.Number, BackColor = "#00FF00", TextColor = "#000000", AdjustFixedPeriod = 1, SeparateFixedPeriod = 1 };
            Assert.True(_dtos.AddReasonDto(reason));
            var logic = LogicTests.OpenLogic(_db);
            // Lists this reason's absences for the day as (start hour, end hour), sorted, so the
            // assertions do not depend on storage order.
            List<(int, int)> Stored() => _dtos.GetAbsencesWithReasonListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()).Where(a => a.Reason.IdReasons == reason.IdReasons)
                .Select(a => (a.Absence.StartDate.Hour, a.Absence.EndDate.Hour)).OrderBy(hours => hours).ToList();

            // An absence from 09:00 to 18:00 is stored as two rows. created receives their ids,
            // and by the later assertion created[0] is the 09:00 to 13:00 row.
            logic.Core.ProcessAbsencesToDB(employee.IdEmployees, day.AddHours(9), day.AddHours(18), reason.IdReasons, "", true, true, Guid.Empty, false, "", true, true, out var created);
            Assert.Equal(new[] { (9, 13), (14, 18) }, Stored());

            // Passing created[0] edits only that row, from 09:00–13:00 to 10:00–12:00, and leaves
            // 14:00–18:00 as it was.
            logic.Core.ProcessAbsencesToDB(employee.IdEmployees, day.AddHours(10), day.AddHours(12), reason.IdReasons, "", true, false, created[0], false, "", true, true, out _);
            Assert.Equal(new[] { (10, 12), (14, 18) }, Stored());
        }

        [Fact]
        public void A_change_of_an_absences_reason_refused_for_its_duration_leaves_both_reasons_quotas_as_they_were()
        {
            var day = new DateTime(2024, 4, 16);
            var employee = ScheduledEmployee(day);
            // A reason that needs a quota of ten hours in 2024.
            (Guid reason, Guid quota) Quota(string code, int minDurationMinutes)
            {
                var contingent = new ContingentDto { Name = code };
                Assert.True(_dtos.AddContingentDto(contingent));
                Assert.True(_dtos.AddEmployeeContingentDto(new EmployeeContingentDto { IdContingent = contingent.IdContingent, IdEmployees = employee.IdEmployees, CalcValues = 1, FixedValue = 10, Period = 5, StartDate = new DateTime(2024, 1, 1), EndDate = new DateTime(2025, 1, 1) }));
                // NeedContingent ties the reason to its quota through the ReasonContingentDto
                // below. MinDurationMinutes is the shortest absence the reason accepts.
                var reason = new ReasonDto { Name = code, Code = code + employee.Number, BackColor = "#00FF00", TextColor = "#000000", NeedContingent = 1, MinDurationMinutes = minDurationMinutes };
                Assert.True(_dtos.AddReasonDto(reason));
                Assert.True(_dtos.AddReasonContingentDto(new ReasonContingentDto { IdReasons = reason.IdReasons, IdContingent = contingent.IdContingent }));
                return (reason.IdReasons, contingent.IdContingent);
            }
            var training = Quota("TRN", 0);
            // The union reason needs at least 180 minutes, while the absence it replaces lasts
            // 120.
            var union = Quota("UNI", 180);
            var logic = LogicTests.OpenLogic(_db);
            // The quotas' values start the day before, as that day's recalculation makes them.
            logic.Core.RecalcData(employee.IdEmployees, day.AddDays(-1), false);
            // Reads usedHours from the row whose idContingent equals the quota. Single fails if
            // there is no such row or more than one.
            double UsedHours(Guid quota) => Convert.ToDouble(logic.DbMethods.getEmployeeContingentValuesByDate(employee.IdEmployees.ToString(), day.AddHours(9)).Select($"idContingent = '{quota}'").Single()["usedHours"]);

            var added = logic.Core.CheckAbsencesToAddOrEdit(null, employee.IdEmployees, day.AddHours(9), day.AddHours(11), training.reason, "", false, "", "");
            Assert.True(added.Success, added.ErrorMessage);
            // The 09:00 to 11:00 training absence uses 2 hours of its quota.
            Assert.Equal(2, UsedHours(training.quota));

            var absence = _dtos.GetAbsenceDto(Assert.Single(added.Data).IdAbsences);
            // Marking the loaded absence as not new makes the next call an edit of it rather than
            // a second absence.
            absence.IsNew = false;
            var changed = logic.Core.CheckAbsencesToAddOrEdit(absence, employee.IdEmployees, day.AddHours(9), day.AddHours(11), union.reason, "", false, "", "");
            // The change is refused because 120 minutes is less than 180. Both quotas keep their
            // values: training stays at 2 hours used and union at 0.
            Assert.Equal(ErrorType.NotHaveTheMinimumDurationToUseThisAbsenceReasonMinutes, changed.ErrorType);
            Assert.Equal((2, 0), (UsedHours(training.quota), UsedHours(union.quota)));
        }

        [Fact]
        public void A_vacation_request_is_submitted_as_the_pages_submit_it_and_uses_the_years_balance()
        {
            SetParameter(_dtos, "VacationsDays", 22);
            // Steps forward from June 1 of the current year to the first Monday, so the two
            // vacation days are always Monday and Tuesday.
            var monday = new DateTime(DateTime.Now.Year, 6, 1);
            while (monday.DayOfWeek != DayOfWeek.Monday) monday = monday.AddDays(1);
            var employee = ScheduledEmployee(monday);
            var logic = LogicTests.OpenLogic(_db);

            // A request from Monday 00:00 to the end of Tuesday is stored as one row per day, cut
            // to the scheduled 09:00 to 18:00.
            var result = logic.Core.CheckVacationsToAddOrEdit(null, employee.IdEmployees, monday, monday.AddDays(1).GetEndDay(), AppIdentifiers.idVacationsDay, "", "");

            Assert.True(result.Success, result.ErrorMessage);
            var stored = _dtos.GetVacationListDto(new List<Guid> { employee.IdEmployees }, monday, monday.AddDays(2)).OrderBy(v => v.StartDate).ToList();
            Assert.Equal(new[] { monday.AddHours(9), monday.AddDays(1).AddHours(9) }, stored.Select(v => v.StartDate));
            Assert.Equal(new[] { monday.AddHours(18), monday.AddDays(1).AddHours(18) }, stored.Select(v => v.EndDate));
            var balance = logic.Core.GetVacationResumeDto(employee.IdEmployees, monday.Year);
            // The year's total comes from the VacationsDays parameter, 22 days, and two of them
            // are used.
            Assert.Equal((22f, 2f), (balance.Total, balance.Used));
        }

        // ----- rules the jobs rest on -----

        [Fact]
        public void An_entry_inside_the_tolerance_is_not_late_and_a_later_one_is_late_from_the_end_of_the_tolerance()
        {
            // With tolerance not counted, lateness starts at the end of the 15-minute tolerance,
            // 09:15.
            SetParameter(_dtos, "ToleranceCountToLateEntry", false);
            var monday = new DateTime(2024, 4, 15);
            var employee = ScheduledEmployee(monday);
            var logic = LogicTests.OpenLogic(_db);
            Punch(logic, employee, monday, (9, 10, In), (13, 0, BreakOut), (14, 0, BreakIn), (18, 0, Out));
            Punch(logic, employee, monday.AddDays(1), (9, 25, In), (13, 0, BreakOut), (14, 0, BreakIn), (18, 0, Out));

            logic.Core.RecalcData(employee.IdEmployees, monday, monday.AddDays(1), true);

            // 09:10 is inside the tolerance, so the employee is not late. 09:25 is 10 minutes past
            // 09:15, so the employee is late by 10 minutes.
            Assert.Equal((false, TimeSpan.Zero), (Resume(employee, monday).Late, Resume(employee, monday).LateTimeTimeSpan));
            Assert.Equal((true, TimeSpan.FromMinutes(10)), (Resume(employee, monday.AddDays(1)).Late, Resume(employee, monday.AddDays(1)).LateTimeTimeSpan));
        }

        [Fact]
        public void A_night_shift_crossing_midnight_is_one_working_day_of_night_work()
        {
            // Night work runs from 22:00 to 07:00. Both bounds are stored as text through
            // DateTimeToString.
            SetParameter(_dtos, "initHourNightShift", At(22).DateTimeToString());
            SetParameter(_dtos, "endHourNightShift", At(7).DateTimeToString());
            var day = new DateTime(2024, 4, 17);
            var employee = ScheduledEmployee(day, NewSchedule(22, 6, changeDayHour: 12));
            var logic = LogicTests.OpenLogic(_db);
            // The punches are 21:55, then 02:00 and 03:00 for the break, then 06:05, all taken on
            // the 18th past midnight.
            Punch(logic, employee, day, (21, 55, In), (26, 0, BreakOut), (27, 0, BreakIn), (30, 5, Out));

            logic.Core.RecalcData(employee.IdEmployees, day, true);

            var resume = Resume(employee, day);
            Assert.Equal((day.AddHours(21).AddMinutes(55), day.AddHours(30).AddMinutes(5)), (resume.M1, resume.M4));
            // 21:55 to 02:00 is 4:05, and 03:00 to 06:05 is 3:05, which gives 7:10 in full. Night
            // work leaves out the five minutes before 22:00, which gives 7:05.
            Assert.Equal(new TimeSpan(7, 10, 0), resume.FullEfectiveWorkHoursTimeSpan);
            Assert.Equal(new TimeSpan(7, 5, 0), resume.NightWorkTimeSpan);
            Assert.False(resume.Late);
            // Since the day changes at 12:00, the hours after midnight belong to the 17th and the
            // 18th has no resume.
            Assert.Empty(_dtos.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day.AddDays(1), day.AddDays(1).GetEndDay()));
        }

        [Fact]
        public void An_absence_taken_from_the_vacation_days_is_refused_beyond_the_balance()
        {
            var monday = new DateTime(2024, 4, 22);
            var employee = ScheduledEmployee(monday);
            var reason = new ReasonDto { Name = "Personal", Code = "PER" + employee.Number, DiscountFromVacations = 1 };
            Assert.True(_dtos.AddReasonDto(reason));
            // The 2024 balance is set to one day and marked as classified by hand, so the absence
            // checks against this fixed total.
            Assert.True(_dtos.AddVacationResumeDto(new VacationResumeDto { IdEmployee = employee.IdEmployees, Year = 2024, Total = 1, ManualyClassified = true }));
            var logic = LogicTests.OpenLogic(_db);

            // Monday 09:00 to Tuesday 18:00 covers two scheduled days, more than the one-day
            // balance, so it is refused and nothing is stored.
            var refused = logic.Core.CheckAbsencesToAddOrEdit(null, employee.IdEmployees, monday.AddHours(9), monday.AddDays(1).AddHours(18), reason.IdReasons, "", false, "", "");

            Assert.Equal(ErrorType.ThereAreNotEnoughHolidaysForTheEmployee, refused.ErrorType);
            Assert.Empty(_dtos.GetAbsencesWithReasonListDto(new List<Guid> { employee.IdEmployees }, monday, monday.AddDays(1).GetEndDay()));
            // A single day from 09:00 to 18:00 fits the balance and is accepted.
            Assert.True(logic.Core.CheckAbsencesToAddOrEdit(null, employee.IdEmployees, monday.AddHours(9), monday.AddHours(18), reason.IdReasons, "", false, "", "").Success);
        }

        [Fact]
        public void A_morning_of_vacation_is_the_first_half_of_the_scheduled_hours()
        {
            SetParameter(_dtos, "VacationsDays", 22);
            var day = new DateTime(DateTime.Now.Year, 6, 10);
            var employee = ScheduledEmployee(day);
            var logic = LogicTests.OpenLogic(_db);

            Assert.True(logic.Core.CheckVacationsToAddOrEdit(null, employee.IdEmployees, day, day.GetEndDay(), AppIdentifiers.idVacationsMorning, "", "").Success);

            var vacation = Assert.Single(_dtos.GetVacationListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()));
            // The morning runs from the 09:00 entry to the 13:00 start of the break and counts as
            // half a day.
            Assert.Equal((day.AddHours(9), day.AddHours(13), 0.5f), (vacation.StartDate, vacation.EndDate, vacation.NumberDays));
            // hours inside the vacation find it too
            Assert.Equal(vacation.IdVacations, Assert.Single(_dtos.GetVacationListDto(new List<Guid> { employee.IdEmployees }, day.AddHours(10), day.AddHours(11))).IdVacations);
        }

        [Fact]
        public void On_the_days_chosen_for_the_hour_package_the_time_beyond_the_schedule_goes_to_the_package()
        {
            // Turns the hour package on for the listed days, and the employee is then flagged with
            // HoursPackage.
            SetParameter(_dtos, "UseHourPackage", true);
            SetParameter(_dtos, "HourPackageDayToUse", "2;3;4;5;6");
            var thursday = new DateTime(2024, 4, 25);
            var saturday = thursday.AddDays(2);
            var employee = ScheduledEmployee(thursday);
            employee.HoursPackage = "1";
            Assert.True(_dtos.UpdateEmployeeDto(employee));
            var logic = LogicTests.OpenLogic(_db);
            foreach (var day in new[] { thursday, saturday })
                Punch(logic, employee, day, (9, 0, In), (13, 0, BreakOut), (14, 0, BreakIn), (19, 5, Out));

            // Both days are worked 09:00–13:00 and 14:00–19:05, which is 9:05, or 65 minutes
            // beyond the 8 scheduled hours.
            logic.Core.RecalcData(employee.IdEmployees, thursday, saturday, true);

            var package = _dtos.GetHourPackageResumeListDto(new List<Guid> { employee.IdEmployees }, thursday, saturday.GetEndDay());
            // Only Thursday gets a package row, with 65 minutes, and only Thursday's resume is
            // flagged as a package day. Saturday's time stays outside the package.
            Assert.Equal(thursday, Assert.Single(package).Date);
            Assert.Equal(65f, package[0].Total);
            Assert.Equal((1, 0), (Resume(employee, thursday).IsPackageHoursDay, Resume(employee, saturday).IsPackageHoursDay));
        }

        [Fact]
        public void A_task_start_added_as_the_portal_adds_it_stays_one_task_start()
        {
            var employee = NewEmployee();
            var task = new TaskManagementDto { Code = "T" + employee.Number, Name = "Assembly" };
            Assert.True(_dtos.AddTaskManagementDto(task));
            var logic = LogicTests.OpenLogic(_db);
            var date = new DateTime(2024, 4, 9, 10, 0, 0);

            // The task start passes the task's Code as workCode. The stored movement must then
            // link to the task's id and remain a single task start.
            Assert.True(logic.Core.CheckMovementToAdd(employee.IdEmployees, MovementSource.Portal, date, AppIdentifiers.idMovimentsTypeTaskStart, workCode: task.Code).Success);

            var movement = Assert.Single(Movements(employee, date));
            Assert.Equal((AppIdentifiers.idMovimentsTypeTaskStart, task.IdTaskManagement), (movement.MovimentType, movement.IdTaskManagement));
        }

        [Fact]
        public void Before_the_entry_window_the_analysis_alternates_extra_hours_after_any_exit()
        {
            SetParameter(_dtos, "AutomaticAnalyseMovs", true);
            var day = new DateTime(2024, 4, 10);
            var employee = ScheduledEmployee(day);
            var logic = LogicTests.OpenLogic(_db);

            // The punches fall at 06:00, 07:00, 08:00, 08:10 and 08:20, all before the entry
            // window opens at 08:30. The first two become entry and exit, and the later ones
            // alternate extra-hours entry, exit, entry.
            DevicePunch(logic, employee, new[] { 360, 420, 480, 490, 500 }.Select(minutes => day.AddMinutes(minutes)).ToArray());

            Assert.Equal(new[] { In, Out, AppIdentifiers.idMovimentsTypeEntryExtraHours, AppIdentifiers.idMovimentsTypeExitExtraHours, AppIdentifiers.idMovimentsTypeEntryExtraHours },
                Movements(employee, day).Select(m => m.MovimentType));
        }

        [Fact]
        public void A_rotation_gives_its_schedule_on_a_day_without_a_profile_also_to_a_disabled_employee()
        {
            var day = new DateTime(2024, 4, 12);
            var schedule = NewSchedule();
            var logic = LogicTests.OpenLogic(_db);
            foreach (var employee in new[] { NewEmployee(), NewEmployee(enable: false) })
            {
                // A scale row gives the schedule for this one day. Neither employee has a profile,
                // and the second employee is disabled.
                Assert.True(_dtos.AddScaleDto(new ScaleDto { Date = day, IdEmployees = employee.IdEmployees, IdSchedules = schedule.IdSchedules }));
                Assert.Equal(schedule.IdSchedules, logic.Core.GetSchedulesDictionary(employee.IdEmployees, day, day)[day].IdSchedules);
            }
        }

        [Fact]
        public void By_the_devices_in_and_out_state_an_exit_in_the_exit_window_is_stored_at_the_schedule_exit_only_with_fixed_hours()
        {
            var day = new DateTime(2024, 4, 11);
            var schedule = NewSchedule();
            var logic = LogicTests.OpenLogic(_db);
            // These parameters are changed only in the opened Logic's memory, not in the database.
            // The switches on ScheduleEntryAndExitHourFixed below therefore take effect at once,
            // for this test alone.
            logic.Parameters.ParametersDto.AutomaticAnalyseMovs = false;
            logic.Parameters.ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule = false;
            // Each punch is (hour, minute, state): 0 in, 1 out, as the device sends it.
            List<(DateTime, Guid)> Punched(params (int hour, int minute, int state)[] punches)
            {
                // A new employee is created for each case, so the movements of one case never
                // affect the next.
                var employee = ScheduledEmployee(day, schedule);
                foreach (var (hour, minute, state) in punches)
                    Assert.True(logic.Core.NewMoviment(AppIdentifiers.idDevices.ToString(), 1, day.AddHours(hour).AddMinutes(minute), employee.Number, state, true, "0", false, 0));
                return Movements(employee, day).Select(m => (m.Date, m.MovimentType)).ToList();
            }

            logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed = true;
            // With fixed hours on, an exit at 18:10, inside the exit window, is stored at 18:00.
            // An exit at 13:00 becomes a break exit.
            Assert.Equal(new[] { (day.AddHours(9), In), (day.AddHours(18), Out) }, Punched((9, 0, 0), (18, 10, 1)));
            Assert.Equal(new[] { (day.AddHours(9), In), (day.AddHours(13), BreakOut), (day.AddHours(18), Out) }, Punched((9, 0, 0), (13, 0, 1), (18, 10, 1)));
            // An entry stored before the entry window, as a movement of a given type is stored.
            var early = ScheduledEmployee(day, schedule);
            // The 08:00 entry is stored with an explicit type, outside the window, and it still
            // moves the 18:10 exit to 18:00.
            Punch(logic, early, day, (8, 0, In));
            Assert.True(logic.Core.NewMoviment(AppIdentifiers.idDevices.ToString(), 1, day.AddHours(18).AddMinutes(10), early.Number, 1, true, "0", false, 0));
            Assert.Equal(new[] { (day.AddHours(8), In), (day.AddHours(18), Out) }, Movements(early, day).Select(m => (m.Date, m.MovimentType)));

            logic.Parameters.ParametersDto.ScheduleEntryAndExitHourFixed = false;
            // With fixed hours off, 18:10 is kept as it is, and an "in" at 18:30 becomes an
            // extra-hours entry.
            Assert.Equal(new[] { (day.AddHours(9), In), (day.AddHours(18).AddMinutes(10), Out), (day.AddHours(18).AddMinutes(30), AppIdentifiers.idMovimentsTypeEntryExtraHours) },
                Punched((9, 0, 0), (18, 10, 1), (18, 30, 0)));
            // Punches at 06:00 and 07:00 come before the entry window, so they become extra-hours
            // entry and exit. The 18:10 exit is then stored as an ordinary exit.
            Assert.Equal(new[] { (day.AddHours(6), AppIdentifiers.idMovimentsTypeEntryExtraHours), (day.AddHours(7), AppIdentifiers.idMovimentsTypeExitExtraHours), (day.AddHours(18).AddMinutes(10), Out) },
                Punched((6, 0, 0), (7, 0, 1), (18, 10, 1)));
        }
    }
}
