/*
 * Resolves the effective attendance and hours-package settings for one employee by laying
 * per-employee database rows over the global values in _logic.Parameters. It also writes those
 * settings back as name/value string pairs. GetEmployeeParameters first resets
 * EmployeeParametersDto through InitialiseClassVariables, then applies the employee's parameter
 * rows. When the global hours package is on and the employee opts in, it also applies the
 * employee's package-hour rows. SaveEmployeeParameters does the reverse, turning the same object
 * into two key/value lists whose keys match the cases the loader reads, and LoadPackageHourDay
 * depends on HourPackageDayToUse having been filled by one of the loading paths first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    /// <summary>
    /// Keeps one settings object that every method reads, resets or replaces, so an instance
    /// describes one employee at a time. Loading a second employee overwrites the first.
    /// </summary>
    public class EmployeeParameters
    {
        /// <summary>
        /// Shared logic object. This class reads global settings from Parameters.ParametersDto,
        /// per-employee parameter and package-hour rows from Database, and role and function tables
        /// from DbMethods.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// The current settings. The property is public and settable, so callers read the result of
        /// GetEmployeeParameters here. Another object can be swapped in through LoadParameters or
        /// the setter, and later resets and loads then write into that object.
        /// </summary>
        public EmployeeParameterSettings EmployeeParametersDto { get; set; }

        public EmployeeParameters(Logic logic)
        {
            _logic = logic;
            // Starts with a fresh object whose members keep their type defaults until
            // InitialiseClassVariables or GetEmployeeParameters runs. The global parameters are
            // not read here, so _logic.Parameters need not be loaded at construction time.
            EmployeeParametersDto = new EmployeeParameterSettings();
        }

        /// <summary>
        /// Resets every setting in place on whichever object EmployeeParametersDto currently
        /// references, including one handed in through LoadParameters or the setter. Per-employee
        /// switches get fixed values, while the night-shift bounds, the outside-schedule rules, the
        /// zone requirement and all hours-package rules are copied from the global parameters.
        /// _logic.Parameters.ParametersDto must therefore be loaded before this runs.
        /// </summary>
        public void InitialiseClassVariables()
        {
            // Both movement-count requirements start off, and only a per-employee row can turn
            // them on.
            EmployeeParametersDto.MandatoryToMake2Movements = false;
            EmployeeParametersDto.MandatoryToMake4Movements = false;

            // These three flags are taken from the employee record in GetEmployeeParameters. False
            // is the value a null employee keeps, and it also stops the DifferentParameters-gated
            // keys and the package-hour rows from being applied.
            EmployeeParametersDto.DifferentTypeExtraHours = false;
            EmployeeParametersDto.DifferentParameters = false;
            EmployeeParametersDto.DifferentPackageHoursConfigurations = false;
            // The night-shift bounds start as the global ones. They are replaced only when
            // DifferentParameters is true and a matching row exists.
            EmployeeParametersDto.ExtraHourNightShift = _logic.Parameters.ParametersDto.ExtraHourNightShift;
            EmployeeParametersDto.ExtraHourNightShiftEnd = _logic.Parameters.ParametersDto.ExtraHourNightShiftEnd;
            // Zero matches the second argument used when a minExtraHoursToExport row is read.
            EmployeeParametersDto.MinExtraHoursToExport = 0;
            // Movement channels default to allowed, so an employee with no rows can register
            // movements from mobile, portal and telework, and offline movements are allowed too.
            EmployeeParametersDto.AllowMobileMovement = true;
            EmployeeParametersDto.AllowPortalMovement = true;
            EmployeeParametersDto.AllowTeleworkMovement = true;
            EmployeeParametersDto.AllowDrag = true;
            EmployeeParametersDto.NotAllowRemoveSendPosition = true;
            EmployeeParametersDto.NeedToSendDetails = false;
            // Time-zone identifier kept when no gmtTime row exists. A row replaces it with its
            // text unchanged, and nothing here checks the identifier.
            EmployeeParametersDto.GmtTime = "GMT Standard Time";
            EmployeeParametersDto.RequiredApprovalMovementsOutsideSchedule = false;
            // The outside-schedule rejection rule starts from the global value, while the approval
            // requirement just above starts from a fixed false. Both can be overridden only for
            // DifferentParameters employees.
            EmployeeParametersDto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule = _logic.Parameters.ParametersDto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule;
            EmployeeParametersDto.AllowOfflineMovements = true;
            EmployeeParametersDto.SendDriveStatus = false;
            EmployeeParametersDto.MandatoryChooseTask = false;
            EmployeeParametersDto.OneMoveADay = false;
            EmployeeParametersDto.TwoMovesADay = false;
            EmployeeParametersDto.FourMovesADay = false;
            EmployeeParametersDto.NotShowMap = false;

            // HoursPackage starts false and is set from the employee only when the global
            // UseHourPackage is on, so the package stays off for everyone while that global switch
            // is off.
            EmployeeParametersDto.HoursPackage = false;
            // Every package rule from here on starts as the global value. The values stay global
            // unless the employee has both HoursPackage and DifferentPackageHoursConfigurations
            // set and has matching package-hour rows.
            EmployeeParametersDto.HoursPackageAutomaticallyApproved = _logic.Parameters.ParametersDto.HoursPackageAutomaticallyApproved;
            EmployeeParametersDto.HoursPackageNegativeValues = _logic.Parameters.ParametersDto.HoursPackageNegativeValues;
            EmployeeParametersDto.HourPackageDayToUse = _logic.Parameters.ParametersDto.HourPackageDayToUse;
            EmployeeParametersDto.HourPackageDayToUseNegative = _logic.Parameters.ParametersDto.HourPackageDayToUseNegative;
            EmployeeParametersDto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = _logic.Parameters.ParametersDto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork;
            EmployeeParametersDto.HourPackageUseAutomaticallyAbsences = _logic.Parameters.ParametersDto.HourPackageUseAutomaticallyAbsences;
            EmployeeParametersDto.HourPackageUseAutomaticallyDelays = _logic.Parameters.ParametersDto.HourPackageUseAutomaticallyDelays;
            EmployeeParametersDto.HourPackagePermitDiscountFullDayOfAbsence = _logic.Parameters.ParametersDto.HourPackagePermitDiscountFullDayOfAbsence;
            EmployeeParametersDto.HourPackageMaxDayMinutes = _logic.Parameters.ParametersDto.HourPackageMaxDayMinutes;
            EmployeeParametersDto.HourPackageMaxMonthMinutes = _logic.Parameters.ParametersDto.HourPackageMaxMonthMinutes;
            EmployeeParametersDto.HourPackageMaxMonthPass = _logic.Parameters.ParametersDto.HourPackageMaxMonthPass;
            EmployeeParametersDto.HourPackageMinDayMinutes = _logic.Parameters.ParametersDto.HourPackageMinDayMinutes;
            EmployeeParametersDto.HourPackageFullDayHoliday = _logic.Parameters.ParametersDto.HourPackageFullDayHoliday;
            EmployeeParametersDto.HourPackageNotCountNightWork = _logic.Parameters.ParametersDto.HourPackageNotCountNightWork;
            EmployeeParametersDto.HourPackageFirstToExtraHours = _logic.Parameters.ParametersDto.HourPackageFirstToExtraHours;
            EmployeeParametersDto.HourPackageFirstToPackageHours = _logic.Parameters.ParametersDto.HourPackageFirstToPackageHours;
            EmployeeParametersDto.HoursPackagePercent = _logic.Parameters.ParametersDto.HoursPackagePercent;
            EmployeeParametersDto.HourPackageMaxQuarterPass = _logic.Parameters.ParametersDto.HourPackageMaxQuarterPass;
            EmployeeParametersDto.HourPackageMaxDayMinutesNegative = _logic.Parameters.ParametersDto.HourPackageMaxDayMinutesNegative;
            EmployeeParametersDto.HourPackageMaxMonthMinutesNegative = _logic.Parameters.ParametersDto.HourPackageMaxMonthMinutesNegative;
            EmployeeParametersDto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours = _logic.Parameters.ParametersDto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours;
            EmployeeParametersDto.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = _logic.Parameters.ParametersDto.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
            EmployeeParametersDto.HourPackageOnlyUnroundedTimeOfExtraHoursCounts = _logic.Parameters.ParametersDto.HourPackageOnlyUnroundedTimeOfExtraHoursCounts;
            EmployeeParametersDto.HourPackageFirstHourPercentage = _logic.Parameters.ParametersDto.HourPackageFirstHourPercentage;
            EmployeeParametersDto.HourPackageSecondHourPercentage = _logic.Parameters.ParametersDto.HourPackageSecondHourPercentage;
            EmployeeParametersDto.HourPackageThirdHourPercentage = _logic.Parameters.ParametersDto.HourPackageThirdHourPercentage;
            EmployeeParametersDto.HourPackageSaturdayPercentage = _logic.Parameters.ParametersDto.HourPackageSaturdayPercentage;
            EmployeeParametersDto.HourPackageSundayPercentage = _logic.Parameters.ParametersDto.HourPackageSundayPercentage;
            EmployeeParametersDto.HourPackageHolidayPercentage = _logic.Parameters.ParametersDto.HourPackageHolidayPercentage;
            EmployeeParametersDto.HourPackageNeedEmployeeJustification = _logic.Parameters.ParametersDto.HourPackageNeedEmployeeJustification;
            EmployeeParametersDto.HourPackageHolidayFixedValue = _logic.Parameters.ParametersDto.HourPackageHolidayFixedValue;
            EmployeeParametersDto.HourPackageHolidayMinTimeToUseFixedValue = _logic.Parameters.ParametersDto.HourPackageHolidayMinTimeToUseFixedValue;
            // PackageHourDay depends on a single date and is computed by LoadPackageHourDay. It is
            // reset here so a value from an earlier day or employee does not carry over into a new
            // load.
            EmployeeParametersDto.PackageHourDay = false;

            // The zone requirement also starts from the global value and is overridden only
            // through the gated needToBeInZoneForMovimentsBeAccepted row.
            EmployeeParametersDto.NeedToBeInZoneForMovimentsBeAccepted = _logic.Parameters.ParametersDto.NeedToBeInZoneForMovimentsBeAccepted;
        }

        /// <summary>
        /// Replaces the current settings with the given object as it is, with no
        /// InitialiseClassVariables call and no database read. It suits callers that already hold
        /// resolved settings and want LoadPackageHourDay or SaveEmployeeParameters to work on them.
        /// </summary>
        public void LoadParameters(EmployeeParameterSettings employeeParametersDto)
        {
            EmployeeParametersDto = employeeParametersDto;
        }

        public void LoadPackageHourDay(bool isHoliday, DateTime date)
        {
            // Asks SharedUtils.GetDayOhWeek for a day value from the holiday flag and the date,
            // then tests whether HourPackageDayToUse contains it. The result is only as current as
            // HourPackageDayToUse, so call this after GetEmployeeParameters or LoadParameters and
            // again for each new date.
            EmployeeParametersDto.PackageHourDay = EmployeeParametersDto.HourPackageDayToUse.Contains(SharedUtils.GetDayOhWeek(isHoliday, date));
        }

        /// <summary>
        /// Builds the effective settings for one employee in a fixed order: reset to the global
        /// values, copy three flags from the employee record, apply parameter rows, then apply
        /// package-hour rows. The flags must be set before the loops, because several switch cases
        /// test DifferentParameters and the package branch tests
        /// DifferentPackageHoursConfigurations.
        /// </summary>
        public void GetEmployeeParameters(EmployeeDto employee)
        {
            // Resetting first means no value from a previously loaded employee survives. Any field
            // that no row mentions keeps the value set here.
            InitialiseClassVariables();

            // A null employee leaves the settings at the defaults and global values just set,
            // rather than failing.
            if (employee == null)
            {
                return;
            }

            EmployeeParametersDto.DifferentTypeExtraHours = employee.DifferentTypeExtraHours;
            // DifferentTypeExtraHours is copied directly, while these two go through
            // SharedUtils.GetBool with false as the second argument, the same value the reset left
            // in place.
            EmployeeParametersDto.DifferentParameters = SharedUtils.GetBool(employee.DifferentParameters, false);
            EmployeeParametersDto.DifferentPackageHoursConfigurations = SharedUtils.GetBool(employee.DifferentPackageHoursConfigurations, false);

            // Rows are name/value pairs for this employee's id, and each recognised name sets
            // exactly one field.
            List<EmployeeParameterDto> employeeParameters = _logic.Database.GetEmployeeParameterListDto(
                employee.IdEmployees);

            // A null or empty list skips the loop, so all general settings stay as the reset left
            // them.
            if (employeeParameters != null && employeeParameters.Count > 0)
            {
                foreach (EmployeeParameterDto item in employeeParameters)
                {
                    // A switch on a string matches exact, case-sensitive text, and names with no
                    // case are ignored. When a name appears more than once, the later row in list
                    // order overwrites the earlier one. DifferentParameters is fixed before the
                    // loop, so row order does not change which rows are gated.
                    switch (item.Name)
                    {
                        case "initHourNightShift":
                            // Applied only for DifferentParameters employees. The second argument
                            // is the global start, not the current field, so an unusable value
                            // resolves against the global setting.
                            if(EmployeeParametersDto.DifferentParameters)
                                EmployeeParametersDto.ExtraHourNightShift = SharedUtils.GetDateTime(item.Value, _logic.Parameters.ParametersDto.ExtraHourNightShift, false);
                            break;
                        case "endHourNightShift":
                            if (EmployeeParametersDto.DifferentParameters)
                                EmployeeParametersDto.ExtraHourNightShiftEnd = SharedUtils.GetDateTime(item.Value, _logic.Parameters.ParametersDto.ExtraHourNightShiftEnd, false);
                            break;
                        case "minExtraHoursToExport":
                            // Any value the helper cannot use as an integer is handled with 0 as
                            // the second argument, matching the reset value.
                            EmployeeParametersDto.MinExtraHoursToExport = SharedUtils.GetInt(item.Value, 0);
                            break;
                        case "allowMobileMovement":
                            EmployeeParametersDto.AllowMobileMovement = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "allowPortalMovement":
                            EmployeeParametersDto.AllowPortalMovement = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "allowTeleworkMovement":
                            EmployeeParametersDto.AllowTeleworkMovement = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "allowDrag":
                            EmployeeParametersDto.AllowDrag = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "notAllowRemoveSendPosition":
                            EmployeeParametersDto.NotAllowRemoveSendPosition = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "needToSendDetails":
                            // True is passed as the second argument here and in the later boolean
                            // cases, although the reset sets several of these fields to false. The
                            // argument given for an unusable stored value can therefore differ
                            // from the value an employee with no row gets.
                            EmployeeParametersDto.NeedToSendDetails = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "gmtTime":
                            // Stored as the value's text with no parsing, so an empty or unknown
                            // time-zone name is kept unchanged.
                            EmployeeParametersDto.GmtTime = item.Value.ToString();
                            break;
                        case "requiredApprovalMovementsOutsideSchedule":
                            // Gated like the night-shift keys. Without DifferentParameters, the
                            // fixed false from the reset stays even when a row exists.
                            if (EmployeeParametersDto.DifferentParameters)
                                EmployeeParametersDto.RequiredApprovalMovementsOutsideSchedule = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "rejectedMovementsOutsideScheduleCreateMovementOnSchedule":
                            // Also gated. Without DifferentParameters, the global value copied by
                            // the reset is kept.
                            if (EmployeeParametersDto.DifferentParameters)
                                EmployeeParametersDto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "allowOfflineMovements":
                            EmployeeParametersDto.AllowOfflineMovements = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "mandatoryToMake2Movements":
                            // Nothing here makes the two- and four-movement flags exclusive, and
                            // the same holds for the one, two and four moves-a-day flags. Rows can
                            // set several of them true together.
                            EmployeeParametersDto.MandatoryToMake2Movements = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "mandatoryToMake4Movements":
                            EmployeeParametersDto.MandatoryToMake4Movements = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "sendDriveStatus":
                            EmployeeParametersDto.SendDriveStatus = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "mandatoryChooseTask":
                            EmployeeParametersDto.MandatoryChooseTask = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "oneMoveADay":
                            EmployeeParametersDto.OneMoveADay = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "twoMovesADay":
                            EmployeeParametersDto.TwoMovesADay = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "fourMovesADay":
                            EmployeeParametersDto.FourMovesADay = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "notShowMap":
                            EmployeeParametersDto.NotShowMap = SharedUtils.GetBool(item.Value, true);
                            break;
                        case "needToBeInZoneForMovimentsBeAccepted":
                            // The zone requirement is the fifth setting gated on
                            // DifferentParameters. A row for an employee without that flag has no
                            // effect, and the global value stays.
                            if (EmployeeParametersDto.DifferentParameters)
                            {
                                EmployeeParametersDto.NeedToBeInZoneForMovimentsBeAccepted = SharedUtils.GetBool(item.Value, true);
                            }
                            break;
                    }
                }
            }

            // The whole package branch runs only under the global UseHourPackage switch. Otherwise
            // HoursPackage stays false and the package rules stay global.
            if (_logic.Parameters.ParametersDto.UseHourPackage)
            {
                // The employee record decides whether this employee uses the package, with false
                // passed as the second argument.
                EmployeeParametersDto.HoursPackage = SharedUtils.GetBool(employee.HoursPackage, false);
                // Both flags are needed before package rows are read. An employee with
                // HoursPackage but without DifferentPackageHoursConfigurations uses the package
                // under the global rules.
                if (EmployeeParametersDto.HoursPackage && EmployeeParametersDto.DifferentPackageHoursConfigurations)
                {
                    // Package-hour rows are queried only in this case, so employees without their
                    // own package configuration cost no extra read.
                    List<EmployeePackageHourDto> employeePackageHour =
                        _logic.Database.GetEmployeePackageHourListDto(employee.IdEmployees);

                    if (employeePackageHour != null && employeePackageHour.Count > 0)
                    {
                        foreach (EmployeePackageHourDto item in employeePackageHour)
                        {
                            // Each numeric or boolean case passes the matching global value as the
                            // second argument, not the current field. The three string-valued
                            // cases take Value.ToString() unchanged, and as in the first loop,
                            // unknown names are skipped and later duplicates win.
                            switch (item.Name)
                            {
                                case "hoursPackageAutomaticallyApproved":
                                    EmployeeParametersDto.HoursPackageAutomaticallyApproved = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HoursPackageAutomaticallyApproved);
                                    break;
                                case "hoursPackageNegativeValues":
                                    EmployeeParametersDto.HoursPackageNegativeValues = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HoursPackageNegativeValues);
                                    break;
                                case "hourPackageDayToUse":
                                    // The day list that LoadPackageHourDay searches is replaced as
                                    // a whole by the row's text, not merged with the global list.
                                    EmployeeParametersDto.HourPackageDayToUse = item.Value.ToString();
                                    break;
                                case "hourPackageDayToUseNegative":
                                    EmployeeParametersDto.HourPackageDayToUseNegative = item.Value.ToString();
                                    break;
                                case "hourPackagePermitDiscountEffectiveWorkLessThanExpectedWork":
                                    EmployeeParametersDto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork);
                                    break;
                                case "hourPackageUseAutomaticallyAbsences":
                                    EmployeeParametersDto.HourPackageUseAutomaticallyAbsences = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackageUseAutomaticallyAbsences);
                                    break;
                                case "hourPackageUseAutomaticallyDelays":
                                    EmployeeParametersDto.HourPackageUseAutomaticallyDelays = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackageUseAutomaticallyDelays);
                                    break;
                                case "hourPackagePermitDiscountFullDayOfAbsence":
                                    EmployeeParametersDto.HourPackagePermitDiscountFullDayOfAbsence = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackagePermitDiscountFullDayOfAbsence);
                                    break;
                                // Unlike the other keys, this one starts with a capital H, as do
                                // HourPackageMaxMonthMinutes and HourPackageMaxMonthPass. Matching
                                // is case-sensitive, so stored rows must use exactly this
                                // spelling, which is also what BuildPackageHoursUpsert writes.
                                case "HourPackageMaxDayMinutes":
                                    EmployeeParametersDto.HourPackageMaxDayMinutes = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageMaxDayMinutes);
                                    break;
                                case "HourPackageMaxMonthMinutes":
                                    EmployeeParametersDto.HourPackageMaxMonthMinutes = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageMaxMonthMinutes);
                                    break;
                                case "HourPackageMaxMonthPass":
                                    EmployeeParametersDto.HourPackageMaxMonthPass = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageMaxMonthPass);
                                    break;
                                case "hourPackageMinDayMinutes":
                                    EmployeeParametersDto.HourPackageMinDayMinutes = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageMinDayMinutes);
                                    break;
                                case "hourPackageFullDayHoliday":
                                    EmployeeParametersDto.HourPackageFullDayHoliday = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackageFullDayHoliday);
                                    break;
                                case "hourPackageNotCountNightWork":
                                    EmployeeParametersDto.HourPackageNotCountNightWork = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackageNotCountNightWork);
                                    break;
                                case "hourPackageFirstToExtraHours":
                                    EmployeeParametersDto.HourPackageFirstToExtraHours = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageFirstToExtraHours);
                                    break;
                                case "hourPackageFirstToPackageHours":
                                    EmployeeParametersDto.HourPackageFirstToPackageHours = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageFirstToPackageHours);
                                    break;
                                case "hoursPackagePercent":
                                    EmployeeParametersDto.HoursPackagePercent = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HoursPackagePercent);
                                    break;
                                case "hourPackageMaxQuarterPass":
                                    EmployeeParametersDto.HourPackageMaxQuarterPass = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageMaxQuarterPass);
                                    break;
                                case "hourPackageMaxDayMinutesNegative":
                                    EmployeeParametersDto.HourPackageMaxDayMinutesNegative = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageMaxDayMinutesNegative);
                                    break;
                                case "hourPackageMaxMonthMinutesNegative":
                                    EmployeeParametersDto.HourPackageMaxMonthMinutesNegative = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageMaxMonthMinutesNegative);
                                    break;
                                case "hourPackageNumberOfMinutesToAccumulateForEachExtraHours":
                                    EmployeeParametersDto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours);
                                    break;
                                case "hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours":
                                    // A day list for the minutes-to-accumulate rule, stored as the
                                    // row's text just like the two hourPackageDayToUse lists.
                                    EmployeeParametersDto.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = item.Value.ToString();
                                    break;
                                case "hourPackageOnlyUnroundedTimeOfExtraHoursCounts":
                                    EmployeeParametersDto.HourPackageOnlyUnroundedTimeOfExtraHoursCounts = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackageOnlyUnroundedTimeOfExtraHoursCounts);
                                    break;
                                case "hourPackageFirstHourPercentage":
                                    EmployeeParametersDto.HourPackageFirstHourPercentage = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageFirstHourPercentage);
                                    break;
                                case "hourPackageSecondHourPercentage":
                                    EmployeeParametersDto.HourPackageSecondHourPercentage = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageSecondHourPercentage);
                                    break;
                                case "hourPackageThirdHourPercentage":
                                    EmployeeParametersDto.HourPackageThirdHourPercentage = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageThirdHourPercentage);
                                    break;
                                case "hourPackageSaturdayPercentage":
                                    EmployeeParametersDto.HourPackageSaturdayPercentage = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageSaturdayPercentage);
                                    break;
                                case "hourPackageSundayPercentage":
                                    EmployeeParametersDto.HourPackageSundayPercentage = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageSundayPercentage);
                                    break;
                                case "hourPackageHolidayPercentage":
                                    EmployeeParametersDto.HourPackageHolidayPercentage = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageHolidayPercentage);
                                    break;
                                case "hourPackageNeedEmployeeJustification":
                                    EmployeeParametersDto.HourPackageNeedEmployeeJustification = SharedUtils.GetBool(item.Value, _logic.Parameters.ParametersDto.HourPackageNeedEmployeeJustification);
                                    break;
                                case "hourPackageHolidayFixedValue":
                                    EmployeeParametersDto.HourPackageHolidayFixedValue = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageHolidayFixedValue);
                                    break;
                                case "hourPackageHolidayMinTimeToUseFixedValue":
                                    EmployeeParametersDto.HourPackageHolidayMinTimeToUseFixedValue = SharedUtils.GetInt(item.Value, _logic.Parameters.ParametersDto.HourPackageHolidayMinTimeToUseFixedValue);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the mobile functions a user may use. The administrator role gets every mobile
        /// function, and any other role gets only the functions assigned to it. Any exception is
        /// logged and yields null, while a role with no functions yields an empty list, so callers
        /// must handle both results.
        /// </summary>
        public List<FunctionDto> GetUserRolesAndParameters(string idUser)
        {
            try {
                List<FunctionDto> listPermissions = new List<FunctionDto>();
                DataTable dtPermissions = new DataTable();

                // Only the first row's idRoles is used. A user with no role row makes Rows[0]
                // throw, which the catch turns into a null result.
                DataTable dtUser = _logic.DbMethods.GetUserRoles(idUser);
                string idRoles = dtUser.Rows[0]["idRoles"].ToString();
                // Compares the text forms with ordinal, case-sensitive string equality. The stored
                // id and AppIdentifiers.idRolesAdmin must format identically for a user to be
                // treated as administrator.
                if (idRoles == AppIdentifiers.idRolesAdmin.ToString()) {
                    dtPermissions = _logic.DbMethods.GetAllFunctionsMobile();
                }
                else {
                    // Non-administrators get only the functions linked to their role id, read from
                    // the same first row.
                    dtPermissions = _logic.DbMethods.GetRoleFunctionsMobile(dtUser.Rows[0]["idRoles"].ToString());
                }

                // A null or empty permissions table skips the loop and returns the empty list
                // created above.
                if (dtPermissions != null && dtPermissions.Rows.Count > 0) {
                    for (int i = 0; i < dtPermissions.Rows.Count; i++) {
                        // Each row becomes one FunctionDto. Guid.Parse throws on text that is not
                        // a GUID, which sends the whole call to the catch and returns null rather
                        // than skipping that row.
                        listPermissions.Add(new FunctionDto {
                            IdFunctions = Guid.Parse(dtPermissions.Rows[i]["idFunctions"].ToString()),
                            Name = dtPermissions.Rows[i]["name"].ToString(),
                            Description = dtPermissions.Rows[i]["description"].ToString()
                        });
                    }
                }

                return listPermissions;
            }
            catch (Exception ex) {
                // Only the exception message is written to the log, and the caller sees null with
                // no further detail.
                AppLog.Log.Error("Error getting parameter value: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Writes the current settings for the employee as two upserts, general then package. Both
        /// lists have fixed entries, so every listed key is written on each save, including package
        /// rules when the package is unused and the DifferentParameters-gated keys. Those gated
        /// rows take effect on a later load only while DifferentParameters is true.
        /// </summary>
        public void SaveEmployeeParameters(EmployeeDto employee)
        {
            // A null employee writes nothing, mirroring the early return in GetEmployeeParameters.
            if (employee == null) return;

            // DifferentTypeExtraHours, DifferentParameters, DifferentPackageHoursConfigurations,
            // HoursPackage and PackageHourDay are not among the pairs, because the loader takes
            // them from the employee record or computes them per day.
            List<KeyValuePair<string, string>> parameters = BuildParametersUpsert(EmployeeParametersDto, employee);
            if (parameters.Count > 0)
            {
                _logic.Database.UpsertEmployeeParameters(employee.IdEmployees, parameters);
            }

            // Runs only after the general upsert returns. If that call throws, the package upsert
            // is not attempted.
            List<KeyValuePair<string, string>> packageHours = BuildPackageHoursUpsert(EmployeeParametersDto, employee);
            if (packageHours.Count > 0)
            {
                _logic.Database.UpsertEmployeePackageHours(employee.IdEmployees, packageHours);
            }
        }

        /// <summary>
        /// Turns the general settings into name/value text pairs. Each key matches a case in the
        /// first switch of GetEmployeeParameters, so a save followed by a load finds every name.
        /// Booleans become lowercase text, integers use invariant digits, dates use a fixed pattern
        /// and a null GmtTime becomes an empty string.
        /// </summary>
        private static List<KeyValuePair<string, string>> BuildParametersUpsert(EmployeeParameterSettings s, EmployeeDto employee)
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string,string>("initHourNightShift", ToStringDateTime(s.ExtraHourNightShift)),
                new KeyValuePair<string,string>("endHourNightShift", ToStringDateTime(s.ExtraHourNightShiftEnd)),
                new KeyValuePair<string,string>("requiredApprovalMovementsOutsideSchedule", ToStringBool(s.RequiredApprovalMovementsOutsideSchedule)),
                new KeyValuePair<string,string>("rejectedMovementsOutsideScheduleCreateMovementOnSchedule", ToStringBool(s.RejectedMovementsOutsideScheduleCreateMovementOnSchedule)),
                new KeyValuePair<string,string>("needToBeInZoneForMovimentsBeAccepted", ToStringBool(s.NeedToBeInZoneForMovimentsBeAccepted)),

                new KeyValuePair<string,string>("minExtraHoursToExport", ToStringInt(s.MinExtraHoursToExport)),

                new KeyValuePair<string,string>("allowMobileMovement", ToStringBool(s.AllowMobileMovement)),
                new KeyValuePair<string,string>("allowPortalMovement", ToStringBool(s.AllowPortalMovement)),
                new KeyValuePair<string,string>("allowTeleworkMovement", ToStringBool(s.AllowTeleworkMovement)),
                new KeyValuePair<string,string>("allowDrag", ToStringBool(s.AllowDrag)),
                new KeyValuePair<string,string>("notAllowRemoveSendPosition", ToStringBool(s.NotAllowRemoveSendPosition)),
                new KeyValuePair<string,string>("needToSendDetails", ToStringBool(s.NeedToSendDetails)),
                new KeyValuePair<string,string>("gmtTime", s.GmtTime ?? string.Empty),
                new KeyValuePair<string,string>("allowOfflineMovements", ToStringBool(s.AllowOfflineMovements)),

                new KeyValuePair<string,string>("mandatoryToMake2Movements", ToStringBool(s.MandatoryToMake2Movements)),
                new KeyValuePair<string,string>("mandatoryToMake4Movements", ToStringBool(s.MandatoryToMake4Movements)),

                new KeyValuePair<string,string>("sendDriveStatus", ToStringBool(s.SendDriveStatus)),
                new KeyValuePair<string,string>("mandatoryChooseTask", ToStringBool(s.MandatoryChooseTask)),
                new KeyValuePair<string,string>("oneMoveADay", ToStringBool(s.OneMoveADay)),
                new KeyValuePair<string,string>("twoMovesADay", ToStringBool(s.TwoMovesADay)),
                new KeyValuePair<string,string>("fourMovesADay", ToStringBool(s.FourMovesADay)),
                new KeyValuePair<string,string>("notShowMap", ToStringBool(s.NotShowMap))
            };
        }

        private static List<KeyValuePair<string, string>> BuildPackageHoursUpsert(EmployeeParameterSettings s, EmployeeDto employee)
        {
            // The package rules use the same encoding. Every key, including the three that start
            // with a capital H, matches a case in the package switch exactly. The three day-list
            // strings are written as they are, with null written as an empty string.
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string,string>("hoursPackageAutomaticallyApproved", ToStringBool(s.HoursPackageAutomaticallyApproved)),
                new KeyValuePair<string,string>("hoursPackageNegativeValues", ToStringBool(s.HoursPackageNegativeValues)),
                new KeyValuePair<string,string>("hourPackageDayToUse", s.HourPackageDayToUse ?? string.Empty),
                new KeyValuePair<string,string>("hourPackageDayToUseNegative", s.HourPackageDayToUseNegative ?? string.Empty),
                new KeyValuePair<string,string>("hourPackagePermitDiscountEffectiveWorkLessThanExpectedWork", ToStringBool(s.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork)),
                new KeyValuePair<string,string>("hourPackageUseAutomaticallyAbsences", ToStringBool(s.HourPackageUseAutomaticallyAbsences)),
                new KeyValuePair<string,string>("hourPackageUseAutomaticallyDelays", ToStringBool(s.HourPackageUseAutomaticallyDelays)),
                new KeyValuePair<string,string>("hourPackagePermitDiscountFullDayOfAbsence", ToStringBool(s.HourPackagePermitDiscountFullDayOfAbsence)),

                new KeyValuePair<string,string>("HourPackageMaxDayMinutes", ToStringInt(s.HourPackageMaxDayMinutes)),
                new KeyValuePair<string,string>("HourPackageMaxMonthMinutes", ToStringInt(s.HourPackageMaxMonthMinutes)),
                new KeyValuePair<string,string>("HourPackageMaxMonthPass", ToStringInt(s.HourPackageMaxMonthPass)),
                new KeyValuePair<string,string>("hourPackageMinDayMinutes", ToStringInt(s.HourPackageMinDayMinutes)),

                new KeyValuePair<string,string>("hourPackageFullDayHoliday", ToStringBool(s.HourPackageFullDayHoliday)),
                new KeyValuePair<string,string>("hourPackageNotCountNightWork", ToStringBool(s.HourPackageNotCountNightWork)),

                new KeyValuePair<string,string>("hourPackageFirstToExtraHours", ToStringInt(s.HourPackageFirstToExtraHours)),
                new KeyValuePair<string,string>("hourPackageFirstToPackageHours", ToStringInt(s.HourPackageFirstToPackageHours)),
                new KeyValuePair<string,string>("hoursPackagePercent", ToStringInt(s.HoursPackagePercent)),

                new KeyValuePair<string,string>("hourPackageMaxQuarterPass", ToStringInt(s.HourPackageMaxQuarterPass)),
                new KeyValuePair<string,string>("hourPackageMaxDayMinutesNegative", ToStringInt(s.HourPackageMaxDayMinutesNegative)),
                new KeyValuePair<string,string>("hourPackageMaxMonthMinutesNegative", ToStringInt(s.HourPackageMaxMonthMinutesNegative)),

                new KeyValuePair<string,string>("hourPackageNumberOfMinutesToAccumulateForEachExtraHours", ToStringInt(s.HourPackageNumberOfMinutesToAccumulateForEachExtraHours)),
                new KeyValuePair<string,string>("hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours", s.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours ?? string.Empty),

                new KeyValuePair<string,string>("hourPackageOnlyUnroundedTimeOfExtraHoursCounts", ToStringBool(s.HourPackageOnlyUnroundedTimeOfExtraHoursCounts)),
                new KeyValuePair<string,string>("hourPackageFirstHourPercentage", ToStringInt(s.HourPackageFirstHourPercentage)),
                new KeyValuePair<string,string>("hourPackageSecondHourPercentage", ToStringInt(s.HourPackageSecondHourPercentage)),
                new KeyValuePair<string,string>("hourPackageThirdHourPercentage", ToStringInt(s.HourPackageThirdHourPercentage)),
                new KeyValuePair<string,string>("hourPackageSaturdayPercentage", ToStringInt(s.HourPackageSaturdayPercentage)),
                new KeyValuePair<string,string>("hourPackageSundayPercentage", ToStringInt(s.HourPackageSundayPercentage)),
                new KeyValuePair<string,string>("hourPackageHolidayPercentage", ToStringInt(s.HourPackageHolidayPercentage)),
                new KeyValuePair<string,string>("hourPackageNeedEmployeeJustification", ToStringBool(s.HourPackageNeedEmployeeJustification)),
                new KeyValuePair<string,string>("hourPackageHolidayFixedValue", ToStringInt(s.HourPackageHolidayFixedValue)),
                new KeyValuePair<string,string>("hourPackageHolidayMinTimeToUseFixedValue", ToStringInt(s.HourPackageHolidayMinTimeToUseFixedValue))
            };
        }

        /// <summary>
        /// Lowercase literals rather than bool.ToString(), which would give "True" or "False".
        /// </summary>
        private static string ToStringBool(bool v) => v ? "true" : "false";
        /// <summary>
        /// Invariant culture fixes the sign and digits whatever the thread culture is. For example,
        /// -30 becomes "-30" with an ASCII hyphen-minus.
        /// </summary>
        private static string ToStringInt(int v) => v.ToString(CultureInfo.InvariantCulture);
        /// <summary>
        /// HH gives a 24-hour clock, and the invariant culture keeps the colon as the time
        /// separator. A time of 10:05 PM therefore comes out as "22:05:00" after the date, with
        /// seconds but no fraction or offset.
        /// </summary>
        private static string ToStringDateTime(DateTime v) =>
            v.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
