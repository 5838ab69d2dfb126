/*
 * Holds one employee's day in the work summary report. It covers identity, five entry and exit
 * pairs, expected, effective, late and extra hours in many breakdowns, package hour balances,
 * status flags and raw DateTime slots. Most values are preformatted strings that default to empty,
 * and only four hour totals are floats.
 */
using static track.application.Helpers.DayOfWeekTextHelper;
using track.resources.Resources.Localization;

namespace track.application.ReportViewModel
{
    public class WorkResumeDayViewModel
    {
        public System.Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string DateStr { get; set; } = string.Empty;
        /// <summary>
        /// WeekCalc is the only integer besides Number. WeekDayName and DateStr are display text
        /// that sit alongside the DateTime Date.
        /// </summary>
        public int WeekCalc{ get; set; }
        public string WeekDayName{ get; set; } = string.Empty;
        /// <summary>
        /// Has no initializer, so it starts as Guid.Empty, the same default that
        /// IdHoursPackageResume sets explicitly.
        /// </summary>
        public System.Guid IdWorkResume { get; set; }
        public System.DateTime Date { get; set; }
        /// <summary>
        /// Holds five fixed entry and exit pairs as strings, and any pair that is never set stays
        /// an empty string.
        /// </summary>
        public string MovEntry1{ get; set; }= string.Empty;
        public string MovExit1{ get; set; }= string.Empty;
        public string MovEntry2{ get; set; }= string.Empty;
        public string MovExit2{ get; set; }= string.Empty;
        public string MovEntry3{ get; set; }= string.Empty;
        public string MovExit3{ get; set; }= string.Empty;
        public string MovEntry4{ get; set; }= string.Empty;
        public string MovExit4{ get; set; }= string.Empty;
        public string MovEntry5{ get; set; }= string.Empty;
        public string MovExit5{ get; set; }= string.Empty;
        public string ExpectedHours{ get; set; }= string.Empty;
        public string EfectiveHoursOriginal{ get; set; }= string.Empty;
        public string ExtraHours{ get; set; }= string.Empty;
        public string Late{ get; set; }= string.Empty;
        public string ExtraInfo{ get; set; }= string.Empty;
        public string AbsenceInfo{ get; set; }= string.Empty;
        /// <summary>
        /// HasErrors, Faults, Closed, ClosedToEmployees, Exists and EfectiveWorkHoursManual are the
        /// boolean flags, and all of them are false until set.
        /// </summary>
        public bool HasErrors { get; set; } = false;
        public string TextColor{ get; set; }= string.Empty;
        public string BackColor{ get; set; }= string.Empty;
        public string RhEmployeeNumber{ get; set; }= string.Empty;
        public string ScheduleInfo{ get; set; }= string.Empty;
        /// <summary>
        /// Holds the package hour balances for the month before, the day, the month and the
        /// accumulated month, each as text.
        /// </summary>
        public string PackageHoursMonthBefore{ get; set; } = string.Empty;
        public string PackageHoursBalanceDay{ get; set; } = string.Empty;
        public string PackageHoursBalanceMonth{ get; set; } = string.Empty;
        public string PackageHoursBalanceMonthAccumulated{ get; set; } = string.Empty;
        public string NightWork{ get; set; } = string.Empty;
        /// <summary>
        /// The extra hour values and the daily package balance come in paired strings named
        /// Original and Manual, and no logic here links the two values of either pair.
        /// </summary>
        public string ExtraHoursOriginalValue{ get; set; } = string.Empty;
        public string ExtraHoursManualValue{ get; set; } = string.Empty;
        public string PackageHoursBalanceDayManual{ get; set; } = string.Empty;
        public string PackageHoursBalanceDayOriginal{ get; set; } = string.Empty;
        public System.Guid IdHoursPackageResume { get; set; } = System.Guid.Empty;
        public string MovementsDetails{ get; set; } = string.Empty;
        /// <summary>
        /// Holds the extra hour breakdown by category, one string each; nothing in this class sums
        /// them or ties them to ExtraHours.
        /// </summary>
        public string ExtraHoursDefault{ get; set; } = string.Empty;
        public string ExtraHoursFirstExtraHour{ get; set; } = string.Empty;
        public string ExtraHoursSecondExtraHour{ get; set; } = string.Empty;
        public string ExtraHoursThirdExtraHour{ get; set; } = string.Empty;
        public string ExtraHoursSaturdays{ get; set; } = string.Empty;
        public string ExtraHoursSundays{ get; set; } = string.Empty;
        public string ExtraHoursHolidays{ get; set; } = string.Empty;
        public string ExtraHoursDay{ get; set; } = string.Empty;
        public string ExtraHoursNight{ get; set; } = string.Empty;
        public string ExtraHoursNocturnal{ get; set; } = string.Empty;
        public string ExtraHoursUntilLimit{ get; set; } = string.Empty;
        public string ExtraHoursAfterLimit{ get; set; } = string.Empty;
        public string ExtraHoursOnDayOff{ get; set; } = string.Empty;
        public string ExtraHoursWorkOnHolidays{ get; set; } = string.Empty;
        public string ExtraHoursWorkOnSundays{ get; set; } = string.Empty;
        public string ExtraHoursWorkOnSaturdays{ get; set; } = string.Empty;
        public string ExtraHoursFirstExtraHourNight{ get; set; } = string.Empty;
        public string ExtraHoursSecondExtraHourNight{ get; set; } = string.Empty;
        public string ExtraHoursOnDayOffNight{ get; set; } = string.Empty;
        public string Zones{ get; set; } = string.Empty;
        public bool EfectiveWorkHoursManual{ get; set; } = false;
        public string EfectiveWorkHoursManualValue{ get; set; } = string.Empty;
        public string EfectiveHours{ get; set; } = string.Empty;
        public string FullEfectiveWorkHours{ get; set; } = string.Empty;
        public bool ClosedToEmployees{ get; set; } = false;
        public bool Closed{ get; set; } = false;
        public bool Exists{ get; set; } = false;
        public string Observations{ get; set; } = string.Empty;
        /// <summary>
        /// These four hour totals are floats that start at 0. They are the only numeric hour values
        /// in the class, and every other hour value is a string.
        /// </summary>
        public float HoursExpectedWork{ get; set; } = 0.0f;
        public float HoursEfectiveWork{ get; set; } = 0.0f;
        public float HoursLateTime{ get; set; } = 0.0f;
        public float HoursExtra{ get; set; } = 0.0f;
        public string DiurnalWork{ get; set; } = string.Empty;
        public bool Faults{ get; set; } = false;
        /// <summary>
        /// HasVacations, HasAbsences and IsDayOff are strings, not booleans, so callers compare
        /// text rather than test a flag.
        /// </summary>
        public string HasVacations{ get; set; } = string.Empty;
        public string HasAbsences{ get; set; } = string.Empty;
        public string IsDayOff { get; set; } = string.Empty;
        /// <summary>
        /// M1 to M10 have no initializer, so each starts as DateTime.MinValue until assigned.
        /// </summary>
        public System.DateTime M1{ get; set; }
        public System.DateTime M2{ get; set; }
        public System.DateTime M3{ get; set; }
        public System.DateTime M4{ get; set; }
        public System.DateTime M5{ get; set; }
        public System.DateTime M6{ get; set; }
        public System.DateTime M7{ get; set; }
        public System.DateTime M8{ get; set; }
        public System.DateTime M9{ get; set; }
        public System.DateTime M10{ get; set; }
        /// <summary>
        /// StartOfDay and EndOfDay also default to DateTime.MinValue, as does Date above.
        /// </summary>
        public System.DateTime StartOfDay{ get; set; }
        public System.DateTime EndOfDay{ get; set; }
    }
}
