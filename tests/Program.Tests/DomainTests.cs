/*
 * Checks the shared date, hour-format and movement-type helpers and the merge of employee display
 * fields, without a database. Each fact calls the helpers directly with fixed inputs and compares
 * them to values worked out by hand. A change in any helper's rounding, wrapping or classification
 * therefore fails here first.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Program.Tests
{
    public class DomainTests
    {
        [Fact]
        public void Date_rules_give_the_end_of_day_the_working_day_and_whole_years()
        {
            // Any time of the day moves to 23:59:59 on the same date; the leap day also checks
            // that the date itself is not rolled.
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), new DateTime(2024, 2, 29, 8, 0, 0).GetEndDay());
            // A night shift from 22:00: an hour of 02:00 belongs to the next calendar day.
            var start = new DateTime(2024, 5, 10, 22, 0, 0);
            // The hour arrives on the minimum date, and the shift window runs from 22:00 on 10 May
            // to 21:59 on 11 May, so 02:00 can only fall on 11 May.
            Assert.Equal(new DateTime(2024, 5, 11, 2, 0, 0), SharedUtils.CorrectDate(SharedUtils.GetMinimunDate().AddHours(2), start, start.AddHours(23).AddMinutes(59)));
            // 23:00 lies before midnight in the same window, so it stays on 10 May.
            Assert.Equal(new DateTime(2024, 5, 10, 23, 0, 0), SharedUtils.CorrectDate(SharedUtils.GetMinimunDate().AddHours(23), start, start.AddHours(23).AddMinutes(59)));
            // The span is one day short of four years, so only three whole years are counted.
            Assert.Equal(3, SharedUtils.CalculateYearsToDate(new DateTime(2020, 6, 15), new DateTime(2024, 6, 14)));
        }

        [Fact]
        public void Hour_formats_and_conversions_read_what_the_pages_and_database_hold()
        {
            // Hours are not wrapped at 24: 26 h 05 min prints as 26:05.
            Assert.Equal("26:05", TimeSpan.FromMinutes(26 * 60 + 5).TimeSpanToHourFormat());
            // A negative count keeps its sign in front: -90 minutes is -01:30.
            Assert.Equal("-01:30", SharedUtils.MinutesToHourFormat(-90));
            // Decimal hours become minutes: 0.25 h × 60 = 15, so 2.25 prints as 02:15.
            Assert.Equal("02:15", 2.25.HoursToHourFormat());
            Assert.Equal(new TimeSpan(26, 30, 0), SharedUtils.GetTimeSpanFromString("26:30"));
            // With 15-minute steps, 44 minutes goes up to 45 when the flag is true and down to 30
            // when it is false.
            Assert.Equal(TimeSpan.FromMinutes(45), SharedUtils.RoundTimeSpan(TimeSpan.FromMinutes(44), 15, true));
            Assert.Equal(TimeSpan.FromMinutes(30), SharedUtils.RoundTimeSpan(TimeSpan.FromMinutes(44), 15, false));
        }

        [Fact]
        public void Movement_types_are_told_apart_as_the_day_analysis_needs()
        {
            // Extra-hours entry counts as an entry even with the second argument false, while task
            // start only counts with the default.
            Assert.True(SharedUtils.IsEntryMovement(AppIdentifiers.idMovimentsTypeEntryExtraHours, false));
            Assert.True(SharedUtils.IsEntryMovement(AppIdentifiers.idMovimentsTypeTaskStart));
            Assert.False(SharedUtils.IsEntryMovement(AppIdentifiers.idMovimentsTypeTaskStart, false));
            Assert.True(SharedUtils.IsExitMovement(AppIdentifiers.idMovimentsTypeExitForBreak.ToString()));
            Assert.False(SharedUtils.IsExitMovement(AppIdentifiers.idMovimentsTypeEntryWork));
            // A plain "3" is not a work code, while "OT1234" is.
            Assert.False(SharedUtils.IsWorkCodeMovement("3"));
            Assert.True(SharedUtils.IsWorkCodeMovement("OT1234"));
            // The late reason is a system fault by default but not when the second argument is
            // false.
            Assert.True(SharedUtils.IsSystemFault(AppIdentifiers.idReasonsLate));
            Assert.False(SharedUtils.IsSystemFault(AppIdentifiers.idReasonsLate, false));
        }

        [Fact]
        public void EmployeeInfoMerger_fills_the_display_fields_of_matching_rows_only()
        {
            // The rows are matched on IdEmployee against the aggregate's Employee.IdEmployees; the
            // department name comes from the aggregate's Department, and a row with no match keeps
            // what it had.
            var ana = new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 42, Name = "Ana", PhotoUrl = "ana.png" };
            var rows = new List<EmployeViewModel> { new EmployeViewModel { IdEmployee = ana.IdEmployees }, new EmployeViewModel { IdEmployee = Guid.NewGuid(), Name = "kept" } };
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(rows, new[] { new EmployeeAggregateDto { Employee = ana, Department = new DepartmentDto { Name = "Finance" } } });
            Assert.Equal(42, rows[0].Number);
            Assert.Equal("Ana", rows[0].Name);
            Assert.Equal("Finance", rows[0].DepartmentName);
            Assert.Equal("kept", rows[1].Name);
        }
    }
}
