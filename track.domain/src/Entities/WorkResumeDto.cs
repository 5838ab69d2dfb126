/*
 * Holds one WorkResume row for an employee and a Date: absence, extra, night, holiday and break
 * figures, approval flags, texts and colours. Durations are stored as DateTime columns offset from
 * SharedUtils.GetMinimunDate, the base date 2000-01-01. Paired NotMapped TimeSpan properties
 * convert in both directions by subtracting that base date or adding the span back to it.
 * Read-only float properties then express some of those spans in minutes. NotMapped members are
 * not stored, and SharedUtils.GetModifiedProperties skips them, so a change made through a
 * TimeSpan view is reported under its DateTime column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("WorkResume")]
    public class WorkResumeDto : EntityBase
    {
        [Key]
        public Guid IdWorkResume { get; set; }
        public string AbsenceDescription { get; set; }
        public string AbsenceDescriptionCode { get; set; }
        public string AbsenceDescriptionDetails { get; set; }
        public string AbsenceDescriptionOnlyName { get; set; }
        public int AbsenceHours { get; set; }
        public int AbsenceMinutes { get; set; }
        public string BackColor { get; set; }
        /// <summary>
        /// The getter subtracts the base date from BreakHours, and the setter adds the span back to
        /// it, so the pair round-trips. For example, 1h30 is stored as 2000-01-01 01:30. A total of
        /// 26h is stored as 2000-01-02 02:00 and reads back as 1.02:00. A negative 30 minutes is
        /// stored as 1999-12-31 23:30. A BreakHours left at default(DateTime) reads as a large
        /// negative span, not zero.
        /// </summary>
        [NotMapped]
        public TimeSpan BreakHoursTimeSpan { get => BreakHours - SharedUtils.GetMinimunDate(); set => BreakHours = SharedUtils.GetMinimunDate().Add(value); }
        /// <summary>
        /// Has no DateTime column behind it, unlike the other TimeSpan views. It exists only in
        /// memory and starts at zero on every new instance.
        /// </summary>
        [NotMapped]
        public TimeSpan BreakHoursToRemoveTimeSpan { get; set; }
        public bool ChangedSchedule { get; set; }
        public bool Closed { get; set; }
        public bool ClosedToEmployees { get; set; }
        public string Comments { get; set; }
        public DateTime CompensatoryBreak { get; set; }
        public int CompensatoryBreakSeconds { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Day, Month and Year are separate columns; setting Date does not change them.
        /// </summary>
        public int Day { get; set; }
        public bool DriveHour { get; set; }
        public DateTime EfectiveWorkHours { get; set; }
        public bool EfectiveWorkHoursManual { get; set; }
        public DateTime EfectiveWorkHoursManualValue { get; set; }
        /// <summary>
        /// Uses the same base-date conversion as BreakHoursTimeSpan, applied to EfectiveWorkHours.
        /// HoursEfectiveWork reads this span in minutes.
        /// </summary>
        [NotMapped]
        public TimeSpan EfectiveWorkHoursTimeSpan { get => EfectiveWorkHours - SharedUtils.GetMinimunDate(); set => EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime EndOfDay { get; set; }
        /// <summary>
        /// Declared here but backed by ExpectedBreakHours, which sits near the end of the class
        /// next to BreakHours.
        /// </summary>
        [NotMapped]
        public TimeSpan ExpectedBreakHoursTimeSpan { get => ExpectedBreakHours - SharedUtils.GetMinimunDate(); set => ExpectedBreakHours = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime ExtraDiurnal { get; set; }
        /// <summary>
        /// Base-date view of ExtraDiurnal; 2000-01-01 01:45 reads as 1h45.
        /// </summary>
        [NotMapped]
        public TimeSpan ExtraDiurnalTimeSpan { get => ExtraDiurnal - SharedUtils.GetMinimunDate(); set => ExtraDiurnal = SharedUtils.GetMinimunDate().Add(value); }
        /// <summary>
        /// ExtraEnd, ExtraStart, ExtraNightStart and ExtraNightEnd have no TimeSpan view and are
        /// used as plain dates.
        /// </summary>
        public DateTime ExtraEnd { get; set; }
        public DateTime ExtraHours { get; set; }
        public bool ExtraHoursAproved { get; set; }
        public bool ExtraHoursManual { get; set; }
        public DateTime ExtraHoursManualValue { get; set; }
        /// <summary>
        /// The manual extra-hours value has its own view. EfectiveWorkHoursManualValue has none and
        /// is converted inline by HoursEfectiveWorkManualValue.
        /// </summary>
        [NotMapped]
        public TimeSpan ExtraHoursManualValueTimeSpan { get => ExtraHoursManualValue - SharedUtils.GetMinimunDate(); set => ExtraHoursManualValue = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime ExtraHoursOriginalValue { get; set; }
        /// <summary>
        /// Base-date view of ExtraHours; HoursExtra turns the same span into minutes.
        /// </summary>
        [NotMapped]
        public TimeSpan ExtraHoursTimeSpan { get => ExtraHours - SharedUtils.GetMinimunDate(); set => ExtraHours = SharedUtils.GetMinimunDate().Add(value); }
        public string ExtraHoursToDisplay { get; set; }
        /// <summary>
        /// Read-only, and parsed from the ExtraHoursToDisplay text by
        /// SharedUtils.GetTimeSpanFromString rather than taken from ExtraHours. For example,
        /// "10:30" gives 10h30, "26:15" gives 1.02:15, "5" gives five hours, and null, blank or
        /// unreadable text gives zero. To change it, change the string.
        /// </summary>
        [NotMapped]
        public TimeSpan ExtraHoursToDisplayTimeSpan => SharedUtils.GetTimeSpanFromString(ExtraHoursToDisplay);
        public DateTime ExtraNight { get; set; }
        public DateTime ExtraNightEnd { get; set; }
        public DateTime ExtraNightStart { get; set; }
        /// <summary>
        /// Base-date view of ExtraNight.
        /// </summary>
        [NotMapped]
        public TimeSpan ExtraNightTimeSpan { get => ExtraNight - SharedUtils.GetMinimunDate(); set => ExtraNight = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime ExtraStart { get; set; }
        public bool Fault { get; set; }
        public DateTime FullEfectiveWorkHours { get; set; }
        /// <summary>
        /// Base-date view of FullEfectiveWorkHours; FullEfectiveWorkHoursValue at the end of the
        /// class gives it in minutes.
        /// </summary>
        [NotMapped]
        public TimeSpan FullEfectiveWorkHoursTimeSpan { get => FullEfectiveWorkHours - SharedUtils.GetMinimunDate(); set => FullEfectiveWorkHours = SharedUtils.GetMinimunDate().Add(value); }
        public bool HasAbsencesToApprove { get; set; }
        /// <summary>
        /// An int, not a bool like the Has* flags around it.
        /// </summary>
        public int HasExceptions { get; set; }
        public bool HasHoursPackageToApprove { get; set; }
        public bool HasMovementsToApprove { get; set; }
        public bool HasVacationsToApprove { get; set; }
        public DateTime HolidayAfter8h { get; set; }
        /// <summary>
        /// HolidayAfter8h and HolidayUntil8h each have their own base-date view.
        /// </summary>
        [NotMapped]
        public TimeSpan HolidayAfter8hTimeSpan { get => HolidayAfter8h - SharedUtils.GetMinimunDate(); set => HolidayAfter8h = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime HolidayUntil8h { get; set; }
        [NotMapped]
        public TimeSpan HolidayUntil8hTimeSpan { get => HolidayUntil8h - SharedUtils.GetMinimunDate(); set => HolidayUntil8h = SharedUtils.GetMinimunDate().Add(value); }
        // The Hours* figures are the day's times in minutes, as the reports read them (8:00 is 480).
        [NotMapped]
        public float HoursEfectiveWork => (float)EfectiveWorkHoursTimeSpan.TotalMinutes;
        /// <summary>
        /// There is no TimeSpan view for this column, so the base date is subtracted here directly.
        /// A manual value of 2000-01-01 07:30 gives 450.
        /// </summary>
        [NotMapped]
        public float HoursEfectiveWorkManualValue => (float)(EfectiveWorkHoursManualValue - SharedUtils.GetMinimunDate()).TotalMinutes;
        /// <summary>
        /// The expected figure is taken from MinWorkHours through MinWorkHoursTimeSpan.
        /// </summary>
        [NotMapped]
        public float HoursExpectedWork => (float)MinWorkHoursTimeSpan.TotalMinutes;
        [NotMapped]
        public float HoursExtra => (float)ExtraHoursTimeSpan.TotalMinutes;
        /// <summary>
        /// Taken from LateTime; 2000-01-01 00:15 gives 15.
        /// </summary>
        [NotMapped]
        public float HoursLateTime => (float)LateTimeTimeSpan.TotalMinutes;
        public Guid IdEmployee { get; set; }
        public Guid IdSchedule { get; set; }
        public Guid IdWorkInformation { get; set; }
        public bool IsHoliday { get; set; }
        /// <summary>
        /// Not stored, so it starts false on each new instance and changes only when code sets it.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public bool IsOnAbsences { get; set; }
        public bool IsOnVacancies { get; set; }
        public int IsPackageHoursDay { get; set; }
        public bool IsTeleworkDay { get; set; }
        public bool Isento { get; set; }
        public bool Late { get; set; }
        public DateTime LateTime { get; set; }
        [NotMapped]
        public TimeSpan LateTimeTimeSpan { get => LateTime - SharedUtils.GetMinimunDate(); set => LateTime = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime M1 { get; set; }
        public DateTime M10 { get; set; }
        public DateTime M2 { get; set; }
        public DateTime M3 { get; set; }
        public DateTime M4 { get; set; }
        public DateTime M5 { get; set; }
        public DateTime M6 { get; set; }
        public DateTime M7 { get; set; }
        public DateTime M8 { get; set; }
        public DateTime M9 { get; set; }
        public int Meal { get; set; }
        public DateTime MinWorkHours { get; set; }
        /// <summary>
        /// Base-date view of MinWorkHours; HoursExpectedWork is built from it.
        /// </summary>
        [NotMapped]
        public TimeSpan MinWorkHoursTimeSpan { get => MinWorkHours - SharedUtils.GetMinimunDate(); set => MinWorkHours = SharedUtils.GetMinimunDate().Add(value); }
        public int Month { get; set; }
        public DateTime NightWork { get; set; }
        /// <summary>
        /// Base-date view of NightWork.
        /// </summary>
        [NotMapped]
        public TimeSpan NightWorkTimeSpan { get => NightWork - SharedUtils.GetMinimunDate(); set => NightWork = SharedUtils.GetMinimunDate().Add(value); }
        public bool NotTratedExceptions { get; set; }
        public string Observations { get; set; }
        public string ValidationObs { get; set; }
        public string Compensation { get; set; }
        public string Fundament { get; set; }
        public bool RemoveBreakHour { get; set; }
        public DateTime StartOfDay { get; set; }
        public string TextColor { get; set; }
        public DateTime WeeklyComplementaryBreakAfter8h { get; set; }
        /// <summary>
        /// The weekly complementary break columns each have a view. The weekly required break
        /// columns below have none.
        /// </summary>
        [NotMapped]
        public TimeSpan WeeklyComplementaryBreakAfter8hTimeSpan { get => WeeklyComplementaryBreakAfter8h - SharedUtils.GetMinimunDate(); set => WeeklyComplementaryBreakAfter8h = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime WeeklyComplementaryBreakUntil8h { get; set; }
        [NotMapped]
        public TimeSpan WeeklyComplementaryBreakUntil8hTimeSpan { get => WeeklyComplementaryBreakUntil8h - SharedUtils.GetMinimunDate(); set => WeeklyComplementaryBreakUntil8h = SharedUtils.GetMinimunDate().Add(value); }
        public DateTime WeeklyRequiredBreakAfter8h { get; set; }
        public DateTime WeeklyRequiredBreakUntil8h { get; set; }
        public int Year { get; set; }
        /// <summary>
        /// BreakHours and ExpectedBreakHours are the stored columns behind BreakHoursTimeSpan and
        /// ExpectedBreakHoursTimeSpan, which are declared higher up.
        /// </summary>
        public DateTime BreakHours { get; set; }
        public DateTime ExpectedBreakHours { get; set; }
        /// <summary>
        /// Minutes of FullEfectiveWorkHours, like the Hours* figures; 2000-01-01 09:15 gives 555.
        /// </summary>
        [NotMapped]
        public float FullEfectiveWorkHoursValue => (float)FullEfectiveWorkHoursTimeSpan.TotalMinutes;
    }
}
