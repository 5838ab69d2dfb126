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
        private readonly DatabaseFixture _db;
        private readonly DataLayerDtos _dtos;
        private static int _number = 8000;

        public CoreTests(DatabaseFixture db)
        {
            _db = db;
            _dtos = new DataLayerDtos(false, "", db.ConnectionString);
        }

        private EmployeeDto NewEmployee(bool enable = true)
        {
            int number = ++_number;
            var employee = new EmployeeDto { Number = number, Name = "Employee " + number, IdDepartment = AppIdentifiers.idDepartment, Enable = enable };
            Assert.True(_dtos.AddEmployeeDto(employee));
            return employee;
        }

        /// <summary>Stores a parameter row as Logic.LoadParameters reads it.</summary>
        private void SetParameter(string name, object value)
        {
            var row = _dtos.GetAllParameterDto().FirstOrDefault(p => p.Name == name);
            if (row == null)
                Assert.True(_dtos.AddParameterDto(new ParameterDto { Name = name, Value = value.ToString() }));
            else
            {
                row.Value = value.ToString();
                Assert.True(_dtos.UpdateParameterDto(row));
            }
        }

        private static DateTime At(int hour, int minute = 0)
        {
            return SharedUtils.GetMinimunDate().AddHours(hour).AddMinutes(minute);
        }

        /// <summary>A 09:00-18:00 day of eight hours with a 13:00-14:00 break, entries accepted 30 minutes early and 15 late.</summary>
        private ScheduleDto NewSchedule(int entryHour = 9, int exitHour = 18, bool exempt = false)
        {
            var schedule = new ScheduleDto
            {
                Isento = exempt,
                Name = "Day " + entryHour + "-" + exitHour, Code = "D" + (++_number), Enabled = true, AvailableToAllDepartments = true,
                HourToChangeDay = At(0), EntryHour = At(entryHour), ExitHour = At(exitHour),
                StartEntryHour = At(0, 30), StopEntryHour = At(0, 15), StartExitHour = At(0, 15), StopExitHour = At(2),
                MinWorkHours = At(8)
            };
            Assert.True(_dtos.AddScheduleDto(schedule));
            Assert.True(_dtos.AddBreakDto(new BreakDto
            {
                IdSchedules = schedule.IdSchedules, EntryHour = At(entryHour + 4), ExitHour = At(entryHour + 5), Duration = At(1),
                StartEntryHour = At(0, 30), StopEntryHour = At(0, 30), StartExitHour = At(0, 30), StopExitHour = At(0, 30)
            }));
            return schedule;
        }

        /// <summary>Gives the employee the schedule on every day of the month through a profile, as the imports do.</summary>
        private void GiveSchedule(EmployeeDto employee, ScheduleDto schedule, DateTime month)
        {
            var dbMethods = new DataLayer.DataLayer("", _db.RootPath, _db.ConnectionString, false, "");
            var profile = new ProfileDto { Name = "Profile " + schedule.Code, Code = schedule.Code, Enabled = true, AvailableToAllDepartments = true };
            Assert.True(_dtos.AddProfileDto(profile));
            var days = Enumerable.Repeat(schedule.IdSchedules.ToString(), 31).ToArray();
            string idMonth = dbMethods.addMonthSchedules(days[0], days[1], days[2], days[3], days[4], days[5], days[6], days[7], days[8], days[9],
                days[10], days[11], days[12], days[13], days[14], days[15], days[16], days[17], days[18], days[19], days[20], days[21],
                days[22], days[23], days[24], days[25], days[26], days[27], days[28], days[29], days[30]);
            dbMethods.addProfileMonthSchedule(month.Year, month.Month, profile.IdProfile.ToString(), idMonth);
            dbMethods.addEmployeeProfile(employee.IdEmployees.ToString(), profile.IdProfile.ToString(), month, month.AddMonths(1).AddSeconds(-1));
        }

        private List<MovementDto> Movements(EmployeeDto employee, DateTime day)
        {
            return _dtos.GetMovementListDto(new List<Guid> { employee.IdEmployees }, day.Date, day.GetEndDay()).OrderBy(m => m.Date).ToList();
        }

        [Fact]
        public void A_movement_is_added_as_the_portal_adds_it_and_refused_for_an_inactive_employee()
        {
            SetParameter("ValidateEmployeeEnable", true);
            var active = NewEmployee();
            var inactive = NewEmployee(enable: false);
            var logic = LogicTests.OpenLogic(_db);
            var date = new DateTime(2024, 4, 2, 8, 55, 0);

            var added = logic.Core.CheckMovementToAdd(active.IdEmployees, MovementSource.Portal, date, AppIdentifiers.idMovimentsTypeEntryWork);
            Assert.True(added.Success, added.ErrorMessage);
            Assert.Equal(date, Assert.Single(Movements(active, date)).Date);

            var refused = logic.Core.CheckMovementToAdd(inactive.IdEmployees, MovementSource.Portal, date, AppIdentifiers.idMovimentsTypeEntryWork);
            Assert.Equal(Resx.TheEmployeeIsInactive, refused.ErrorMessage);
            Assert.Empty(Movements(inactive, date));
        }

        [Fact]
        public void A_raw_punch_from_a_device_is_classified_by_the_automatic_analysis_into_entry_and_exit()
        {
            SetParameter("AutomaticAnalyseMovs", true);
            var employee = NewEmployee();
            var day = new DateTime(2024, 4, 3);
            GiveSchedule(employee, NewSchedule(), new DateTime(2024, 4, 1));
            var logic = LogicTests.OpenLogic(_db);

            foreach (var punch in new[] { day.AddHours(8).AddMinutes(57), day.AddHours(18).AddMinutes(4) })
                Assert.True(logic.Core.NewMoviment(AppIdentifiers.idDevices.ToString(), 1, punch, employee.Number, 0, true, "0", false, 0));

            Assert.Equal(new[] { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitWork }, Movements(employee, day).Select(m => m.MovimentType));
        }
        [Fact]
        public void A_day_is_recalculated_into_worked_hours_lateness_and_extra_hours()
        {
            var employee = NewEmployee();
            var day = new DateTime(2024, 4, 4);
            GiveSchedule(employee, NewSchedule(), new DateTime(2024, 4, 1));
            var logic = LogicTests.OpenLogic(_db);
            var punches = new[] { (9, 25, AppIdentifiers.idMovimentsTypeEntryWork), (13, 0, AppIdentifiers.idMovimentsTypeExitForBreak), (14, 0, AppIdentifiers.idMovimentsTypeEntryAfterBreak), (19, 30, AppIdentifiers.idMovimentsTypeExitWork) };
            foreach (var (hour, minute, type) in punches)
                Assert.True(logic.Core.AddMovementDto(day.AddHours(hour).AddMinutes(minute), employee.IdEmployees, MovementSource.Device, type).Success);

            logic.Core.RecalcData(employee.IdEmployees, day, true);

            var resume = Assert.Single(_dtos.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()));
            Assert.Equal(new TimeSpan(9, 5, 0), resume.FullEfectiveWorkHoursTimeSpan);
            Assert.Equal(new TimeSpan(8, 0, 0), resume.EfectiveWorkHoursTimeSpan);
            Assert.Equal(new TimeSpan(0, 25, 0), resume.LateTimeTimeSpan);
            Assert.Equal(new TimeSpan(1, 5, 0), resume.ExtraHoursTimeSpan);
        }
        [Fact]
        public void Automatic_ins_and_outs_add_the_scheduled_entry_and_exit_on_each_past_day_and_remember_the_last_run()
        {
            var employee = NewEmployee();
            var yesterday = DateTime.Now.Date.AddDays(-1);
            var schedule = NewSchedule();
            GiveSchedule(employee, schedule, new DateTime(yesterday.Year, yesterday.Month, 1));
            var rule = new EmployeeAutomaticInOutDto
            {
                IdEmployee = employee.IdEmployees, Active = true, AccordingToSchedule = 1, AddEntryExitMovements = true, DaysToRepeat = "1234567",
                BeginDate = yesterday, LastRun = yesterday.AddDays(-2), EndDate = yesterday.AddYears(1), RandomTime = SharedUtils.GetMinimunDate(), Time = ""
            };
            Assert.True(_dtos.AddEmployeeAutomaticInOutDto(rule));
            var logic = LogicTests.OpenLogic(_db);

            Assert.True(logic.Core.CheckAutomaticInsOuts(employee.IdEmployees));

            Assert.Equal(new[] { yesterday.AddHours(9), yesterday.AddHours(18) }, Movements(employee, yesterday).Select(m => m.Date));
            Assert.Equal(new[] { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitWork }, Movements(employee, yesterday).Select(m => m.MovimentType));
            Assert.Equal(yesterday.GetEndDay(), _dtos.GetEmployeeAutomaticInOutDto(rule.IdEmployeesAutomaticInsOuts).LastRun);
        }
        [Fact]
        public void Task_scans_become_task_movements_and_a_scan_of_an_unknown_card_is_set_aside()
        {
            var employee = NewEmployee();
            Assert.True(_dtos.AddRfidCardDtoByEmployee(new RfidCardDto { Number = 550000 + employee.Number }, employee.IdEmployees));
            var day = new DateTime(2024, 4, 5);
            var scans = new[] { (550000 + employee.Number, 10), (550000 + employee.Number, 11), (990000 + employee.Number, 12) }
                .Select(s => new TaskManagementMovimentDto { CardNumber = s.Item1.ToString(), TaskNumber = "T-4711", Ip = "", Date = day.AddHours(s.Item2), Type = 1, State = 0 }).ToList();
            foreach (var scan in scans) Assert.True(_dtos.AddTaskManagementMovimentDto(scan));
            var logic = LogicTests.OpenLogic(_db);

            logic.Core.processTaskMoviments();

            var movements = Movements(employee, day);
            Assert.Equal(new[] { AppIdentifiers.idMovimentsTypeTaskStart, AppIdentifiers.idMovimentsTypeTaskStop }, movements.Select(m => m.MovimentType));
            Assert.All(movements, m => Assert.Equal("4711", m.WorkCode));
            Assert.Equal(new[] { 1, 1, 2 }, scans.Select(s => _dtos.GetTaskManagementMovimentDto(s.IdTaskManagementMoviments).State));
        }
        [Fact]
        public void Todays_statistics_put_each_employee_in_the_list_of_his_last_movement()
        {
            var now = DateTime.Now;
            var punch = now.TimeOfDay.TotalMinutes > 2 ? now.AddMinutes(-2) : now.Date;
            var exempt = NewEmployee();
            GiveSchedule(exempt, NewSchedule(exempt: true), new DateTime(now.Year, now.Month, 1));
            var onBreak = NewEmployee();
            var notArrived = NewEmployee();
            GiveSchedule(notArrived, NewSchedule(0, 23), new DateTime(now.Year, now.Month, 1));
            var logic = LogicTests.OpenLogic(_db);
            Assert.True(logic.Core.AddMovementDto(punch, exempt.IdEmployees, MovementSource.Device, AppIdentifiers.idMovimentsTypeEntryWork).Success);
            Assert.True(logic.Core.AddMovementDto(punch, onBreak.IdEmployees, MovementSource.Device, AppIdentifiers.idMovimentsTypeExitForBreak).Success);

            logic.Core.calcStatistics();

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
            var employee = NewEmployee();
            var day = new DateTime(2024, 4, 8);
            GiveSchedule(employee, NewSchedule(), new DateTime(2024, 4, 1));
            var reason = new ReasonDto { Name = "Medical", Code = "MED" + employee.Number, BackColor = "#00FF00", TextColor = "#000000" };
            Assert.True(_dtos.AddReasonDto(reason));
            var logic = LogicTests.OpenLogic(_db);

            var added = logic.Core.CheckAbsencesToAddOrEdit(null, employee.IdEmployees, day.AddHours(9), day.AddHours(11), reason.IdReasons, "", false, "", "");
            Assert.True(added.Success, added.ErrorMessage);
            var absence = Assert.Single(_dtos.GetAbsencesWithReasonListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()).Where(a => a.Reason.IdReasons == reason.IdReasons));
            Assert.Equal((9, 11, 2, 0), (absence.Absence.StartDate.Hour, absence.Absence.EndDate.Hour, absence.Absence.Hours, absence.Absence.Minutes));

            var twice = logic.Core.CheckAbsencesToAddOrEdit(null, employee.IdEmployees, day.AddHours(10), day.AddHours(12), reason.IdReasons, "", false, "", "");
            Assert.Equal(ErrorType.ThereIsAnAbsenceInTheSameTimePeriod, twice.ErrorType);
        }
        [Fact]
        public void A_vacation_request_is_submitted_as_the_pages_submit_it_and_uses_the_years_balance()
        {
            SetParameter("VacationsDays", 22);
            var employee = NewEmployee();
            var monday = new DateTime(DateTime.Now.Year, 6, 1);
            while (monday.DayOfWeek != DayOfWeek.Monday) monday = monday.AddDays(1);
            GiveSchedule(employee, NewSchedule(), new DateTime(monday.Year, 6, 1));
            var logic = LogicTests.OpenLogic(_db);

            var result = logic.Core.CheckVacationsToAddOrEdit(null, employee.IdEmployees, monday, monday.AddDays(1).GetEndDay(), AppIdentifiers.idVacationsDay, "", "");

            Assert.True(result.Success, result.ErrorMessage);
            var stored = _dtos.GetVacationListDto(new List<Guid> { employee.IdEmployees }, monday, monday.AddDays(2)).OrderBy(v => v.StartDate).ToList();
            Assert.Equal(new[] { monday.AddHours(9), monday.AddDays(1).AddHours(9) }, stored.Select(v => v.StartDate));
            Assert.Equal(new[] { monday.AddHours(18), monday.AddDays(1).AddHours(18) }, stored.Select(v => v.EndDate));
            var balance = logic.Core.GetVacationResumeDto(employee.IdEmployees, monday.Year);
            Assert.Equal((22f, 2f), (balance.Total, balance.Used));
        }
    }
}
