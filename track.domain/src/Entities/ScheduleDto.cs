/*
 * Defines a schedule in the Schedules table: stored times of day and limits held as DateTime
 * values, flags that select how hours are counted, and display settings. Many NotMapped members
 * sit beside these and live only on the instance, such as the ...Date companions, BreaksList,
 * Date, IdEmployees and the Ts timespans. They are filled outside this class and hold their
 * defaults after loading. Two read-only members compute weekly limits from MinWeekWorkHours each
 * time they are read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Schedules")]
    public class ScheduleDto : EntityBase
    {
        [Key]
        public Guid IdSchedules { get; set; }
        public string Abbreviation { get; set; }
        public bool AvailableToAllDepartments { get; set; }
        /// <summary>
        /// Unmapped and not initialised, so it stays null until something assigns a list.
        /// </summary>
        [NotMapped]
        public List<BreakDto> BreaksList { get; set; }
        [NotMapped]
        public bool ChangedSchedule { get; set; }
        public string Code { get; set; }
        public string Color { get; set; }
        public bool CountAsNightHours { get; set; }
        [NotMapped]
        public DateTime Date { get; set; }
        [NotMapped]
        public bool EmployeeHasSchedule { get; set; }
        public bool Enabled { get; set; }
        [NotMapped]
        public DateTime EndOfDay { get; set; }
        /// <summary>
        /// Times of day such as EntryHour and ExitHour are stored as DateTime. The unmapped
        /// EntryHourDate, ExitHourDate and the other ...Date companions are separate properties,
        /// and nothing here keeps them in step with the stored values.
        /// </summary>
        public DateTime EntryHour { get; set; }
        [NotMapped]
        public DateTime EntryHourDate { get; set; }
        public DateTime ExitHour { get; set; }
        [NotMapped]
        public DateTime ExitHourDate { get; set; }
        public bool Fixed1 { get; set; }
        public bool Fixed2 { get; set; }
        public DateTime FixedStart1 { get; set; }
        [NotMapped]
        public DateTime FixedStart1Date { get; set; }
        public DateTime FixedStart2 { get; set; }
        [NotMapped]
        public DateTime FixedStart2Date { get; set; }
        public DateTime FixedStop1 { get; set; }
        [NotMapped]
        public DateTime FixedStop1Date { get; set; }
        public DateTime FixedStop2 { get; set; }
        [NotMapped]
        public DateTime FixedStop2Date { get; set; }
        public DateTime HourToChangeDay { get; set; }
        [NotMapped]
        public Guid IdEmployees { get; set; }
        public bool IgnoreBreakHours { get; set; }
        [NotMapped]
        public bool IsEmpty { get; set; }
        public bool Isento { get; set; }
        public DateTime IsentoBreakTime { get; set; }
        public int MaxEmpQuant { get; set; }
        public int MinEmpQuant { get; set; }
        public DateTime MinMonthWorkHours { get; set; }
        public DateTime MinWeekWorkHours { get; set; }
        /// <summary>
        /// Computed on each read as MinWeekWorkHours minus SharedUtils.GetMinimunDate(). If
        /// MinWeekWorkHours lies 40 hours after that base, this returns a 40-hour TimeSpan; an
        /// earlier value gives a negative span.
        /// </summary>
        [NotMapped]
        public TimeSpan MinWeekWorkHoursTimeSpan => MinWeekWorkHours - SharedUtils.GetMinimunDate();
        public DateTime MinWorkHours { get; set; }
        /// <summary>
        /// Takes the same difference as MinWeekWorkHoursTimeSpan, expressed in total minutes, so
        /// the 40-hour case gives 2400.0.
        /// </summary>
        [NotMapped]
        public double MinutesMinWeekWorkHours => (MinWeekWorkHours - SharedUtils.GetMinimunDate()).TotalMinutes;
        public bool MonthIsento { get; set; }
        public string Name { get; set; }
        public DateTime NotDiscountBreakIfWorkLessThan { get; set; }
        /// <summary>
        /// Settable on its own and not derived from NotDiscountBreakIfWorkLessThan, so code that
        /// sets one must set the other.
        /// </summary>
        [NotMapped]
        public int NotDiscountBreakIfWorkLessThanMinutes { get; set; }
        public bool ScaleSchedule { get; set; }
        public int ScheduleOrder { get; set; }
        public bool SchoolSchedule { get; set; }
        public DateTime StartEntryHour { get; set; }
        [NotMapped]
        public DateTime StartEntryHourDate { get; set; }
        public DateTime StartExitHour { get; set; }
        [NotMapped]
        public DateTime StartExitHourDate { get; set; }
        [NotMapped]
        public DateTime StartOfDay { get; set; }
        public bool StartPreviousDay { get; set; }
        public DateTime StopEntryHour { get; set; }
        [NotMapped]
        public DateTime StopEntryHourDate { get; set; }
        public DateTime StopExitHour { get; set; }
        [NotMapped]
        public DateTime StopExitHourDate { get; set; }
        public string TextColor { get; set; }
        public DateTime ToleranceMonthIsento { get; set; }
        public DateTime ToleranceWeekIsento { get; set; }
        [NotMapped]
        public TimeSpan TsExpectedWorkHours { get; set; }
        [NotMapped]
        public TimeSpan TsIsentoBreakTime { get; set; }
        public bool WeekSchedule { get; set; }
        public bool WeeklyComplementaryBreak { get; set; }
        public bool WeeklyRequiredBreak { get; set; }
    }
}
