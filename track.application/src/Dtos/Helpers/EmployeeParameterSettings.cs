/*
 * Flat set of per-employee rules for movement capture and the hours package, held as plain
 * properties with no logic or validation. Boolean flags switch movement sources and requirements
 * on or off. The DateTime pair holds the night-shift extra-hour bounds, and the HourPackage
 * integers hold minute limits and percentages as their names give them. Nothing here checks that
 * related values agree, so any consistency rule must be enforced by code that fills or reads this
 * object.
 */
using System;

namespace track.application.Dtos.Helpers
{
    public class EmployeeParameterSettings
    {
        public bool MandatoryToMake2Movements { get; set; }
        public bool MandatoryToMake4Movements { get; set; }
        /// <summary>
        /// Unset, this and ExtraHourNightShiftEnd hold DateTime.MinValue. Each is a full DateTime,
        /// not a time of day.
        /// </summary>
        public DateTime ExtraHourNightShift { get; set; }
        public DateTime ExtraHourNightShiftEnd { get; set; }
        public bool DifferentTypeExtraHours { get; set; }
        public bool DifferentParameters { get; set; }
        public bool DifferentPackageHoursConfigurations { get; set; }
        /// <summary>
        /// Integers default to 0 when not assigned, so an unloaded value cannot be told apart from
        /// an explicit zero.
        /// </summary>
        public int MinExtraHoursToExport { get; set; }
        public bool AllowMobileMovement { get; set; }
        public bool AllowPortalMovement { get; set; }
        public bool AllowTeleworkMovement { get; set; }
        public bool AllowDrag { get; set; }
        public bool NotAllowRemoveSendPosition { get; set; }
        public bool NeedToSendDetails { get; set; }
        /// <summary>
        /// No initializer: this and the other string properties stay null until assigned, even
        /// though they are declared non-nullable.
        /// </summary>
        public string GmtTime { get; set; }
        public bool RequiredApprovalMovementsOutsideSchedule { get; set; }
        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; }
        public bool AllowOfflineMovements { get; set; }
        public bool SendDriveStatus { get; set; }
        public bool MandatoryChooseTask { get; set; }
        /// <summary>
        /// OneMoveADay, TwoMovesADay and FourMovesADay are independent flags. Nothing here stops
        /// more than one being true, or stops them disagreeing with the Mandatory 2 and 4 movement
        /// flags.
        /// </summary>
        public bool OneMoveADay { get; set; }
        public bool TwoMovesADay { get; set; }
        public bool FourMovesADay { get; set; }
        public bool NotShowMap { get; set; }
        public bool HoursPackage { get; set; }
        public bool HoursPackageAutomaticallyApproved { get; set; }
        public bool HoursPackageNegativeValues { get; set; }
        public string HourPackageDayToUse { get; set; }
        public string HourPackageDayToUseNegative { get; set; }
        public bool HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork { get; set; }
        public bool HourPackageUseAutomaticallyAbsences { get; set; }
        public bool HourPackageUseAutomaticallyDelays { get; set; }
        public bool HourPackagePermitDiscountFullDayOfAbsence { get; set; }
        /// <summary>
        /// The Max and Min minute properties carry no range checks. A negative value, or a minimum
        /// above its maximum, is stored as given.
        /// </summary>
        public int HourPackageMaxDayMinutes { get; set; }
        public int HourPackageMaxMonthMinutes { get; set; }
        public int HourPackageMaxMonthPass { get; set; }
        public int HourPackageMinDayMinutes { get; set; }
        public bool HourPackageFullDayHoliday { get; set; }
        public bool HourPackageNotCountNightWork { get; set; }
        public int HourPackageFirstToExtraHours { get; set; }
        public int HourPackageFirstToPackageHours { get; set; }
        public int HoursPackagePercent { get; set; }
        public int HourPackageMaxQuarterPass { get; set; }
        public int HourPackageMaxDayMinutesNegative { get; set; }
        public int HourPackageMaxMonthMinutesNegative { get; set; }
        public int HourPackageNumberOfMinutesToAccumulateForEachExtraHours { get; set; }
        /// <summary>
        /// Held as a string, while the related minutes-per-extra-hour count is an int; no format is
        /// enforced for it here.
        /// </summary>
        public string HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours { get; set; }
        public bool HourPackageOnlyUnroundedTimeOfExtraHoursCounts { get; set; }
        /// <summary>
        /// The percentage properties are int, so a fractional value such as 50.5 cannot be held.
        /// </summary>
        public int HourPackageFirstHourPercentage { get; set; }
        public int HourPackageSecondHourPercentage { get; set; }
        public int HourPackageThirdHourPercentage { get; set; }
        public int HourPackageSaturdayPercentage { get; set; }
        public int HourPackageSundayPercentage { get; set; }
        public int HourPackageHolidayPercentage { get; set; }
        public bool HourPackageNeedEmployeeJustification { get; set; }
        public int HourPackageHolidayFixedValue { get; set; }
        public int HourPackageHolidayMinTimeToUseFixedValue { get; set; }
        public bool PackageHourDay { get; set; }
        public bool NeedToBeInZoneForMovimentsBeAccepted { get; set; }
    }
}
