/*
 * Holds one flat, mutable set of application settings that callers read and assign directly. Each
 * member is a public auto-property, and the only logic is the initializer that gives some of them
 * a starting value. Nothing here checks ranges, keeps related properties in step or ties a flag to
 * its companion value, so those rules belong wherever the settings are loaded and used. The
 * Bitmap, Image and Color members make the class depend on System.Drawing.
 */
using System;
using System.Drawing;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one runs every property
    /// initializer. A new instance therefore starts with the defaults written here, and any
    /// object-initializer assignments run after them and replace them.
    /// </summary>
    public class ParameterSettings
    {
        /// <summary>
        /// The explicit "= 0" and "= false" initializers throughout the class equal the runtime
        /// defaults for int and bool, so removing them changes nothing. Only the initializers that
        /// give true, a non-zero number, a string or a date change what a new instance holds.
        /// </summary>
        public int VerifyDataBaseConnection { get; set; } = 0;

        /// <summary>
        /// This property has no initializer, so it starts at 0. Being an int, it also accepts
        /// negative values; nothing here rejects them.
        /// </summary>
        public int AuthenticationTryPermited { get; set; }

        /// <summary>
        /// This property, the Company text properties and ManageIRS have no initializer and start
        /// as null. That differs from the later nullable strings, which start as empty strings, so
        /// code reading these must handle null.
        /// </summary>
        public string? DefaultLookAndFeel { get; set; }

        /// <summary>
        /// CompanyLogo, CompanyLogoBytes, CompanyLogoBitmap and CompanyLogoImage are four
        /// independent properties. Setting one does not update the others, so whoever loads a logo
        /// must fill every form that later readers use.
        /// </summary>
        public string? CompanyLogo { get; set; }

        public byte[]? CompanyLogoBytes { get; set; }

        /// <summary>
        /// Bitmap derives from Image, so the same object may be assigned to both this property and
        /// CompanyLogoImage. Both types are disposable, and this class has no Dispose, so releasing
        /// them is up to the code that creates and owns the images.
        /// </summary>
        public Bitmap? CompanyLogoBitmap { get; set; }

        public Image? CompanyLogoImage { get; set; }

        public string? CompanyName { get; set; }

        public string? CompanyNIF { get; set; }

        public string? CompanyAddress { get; set; }

        public string? CompanyZipCode { get; set; }

        public string? CompanyCity { get; set; }

        public string? CompanyPhone { get; set; }

        public string? CompanyFax { get; set; }

        public string? CompanyCountry { get; set; }

        public string? CompanyEmail { get; set; }

        public string? ManageIRS { get; set; }

        /// <summary>
        /// With no initializer this starts at 0, like AuthenticationTryPermited above.
        /// </summary>
        public int TimeCheckBefore { get; set; }

        public int SyncDevicesDate { get; set; } = 0;

        public bool WebAccess { get; set; } = false;

        public bool DiscountExtraHoursOnWorkHours { get; set; } = false;

        /// <summary>
        /// FromArgb with three arguments sets alpha to 255, so the default is a fully opaque grey
        /// with red, green and blue all 227. Color is a value type, so each read of this property
        /// returns a copy.
        /// </summary>
        public Color DefaultBlankColor { get; set; } = Color.FromArgb(227, 227, 227);

        public bool IgnoreHolidays { get; set; } = false;

        public bool AutomaticAnalyseMovs { get; set; } = false;

        public bool AutomaticOutOnDayEnd { get; set; } = false;

        public bool SundayFaultsFD { get; set; } = false;

        public bool GprsModule { get; set; } = false;

        public bool GenerateExceptionsOnExtraHours { get; set; } = false;

        public bool ScheduleEntryAndExitHourFixed { get; set; } = false;

        public bool HiddeExtraHoursOnDayWithSchedule { get; set; } = false;

        public int TimeBetweenMovs { get; set; } = 5;

        public int VacationsDays { get; set; } = 22;

        /// <summary>
        /// Nullable strings initialized to "" start as empty rather than null. The setter still
        /// accepts null, so readers of these properties must handle both.
        /// </summary>
        public string? VacationsCode { get; set; } = "";

        /// <summary>
        /// Ports are stored as plain int with no check against the valid range of 0 to 65535.
        /// ServerPort and SmtpPort below work the same way.
        /// </summary>
        public int GprsPort { get; set; } = 4368;

        public bool RoundExtraHours { get; set; } = false;

        public bool RemoveLunchHour { get; set; } = false;

        public bool RemoveLunchHourIsent { get; set; } = false;

        public bool CheckMovsOnInit { get; set; } = false;

        public bool AutomaticRecalcData { get; set; } = false;

        public bool ShowOnlyOneMovDay { get; set; } = false;

        /// <summary>
        /// new DateTime(2000, 1, 1) is midnight with Kind Unspecified, so its TimeOfDay is zero.
        /// Every DateTime property here except DateOfNextProofOfLife uses this same default.
        /// </summary>
        public DateTime TimeCheckMovs { get; set; } = new DateTime(2000, 1, 1);

        public DateTime HourToChangeDay { get; set; } = new DateTime(2000, 1, 1);

        public bool AllVacationsMarked { get; set; } = false;

        public int NrTryConnectionDevices { get; set; } = 3;

        public int PreferenceTimeLimit { get; set; } = 0;

        /// <summary>
        /// This is one of the few int settings that defaults to 1 rather than 0. Code that assumes
        /// an unset value is zero would misread a new instance.
        /// </summary>
        public int ScalesPublishDay { get; set; } = 1;

        public int ServerPort { get; set; } = 8217;

        public int SwitchTimeLimit { get; set; } = 0;

        public bool DefaultHourPackage { get; set; } = false;

        public bool UseHourPackage { get; set; } = false;

        /// <summary>
        /// The day, month and quarter limits for the hour package are stored separately. Nothing
        /// stops a day maximum from exceeding the month maximum.
        /// </summary>
        public int HourPackageMaxDayMinutes { get; set; } = 0;

        public int HourPackageMaxMonthMinutes { get; set; } = 0;

        public int HourPackageMaxMonthPass { get; set; } = 0;

        public int HourPackageMaxQuarterPass { get; set; } = 0;

        public bool HourPackageUseAutomaticallyAbsences { get; set; } = false;

        public bool HourPackageUseAutomaticallyDelays { get; set; } = false;

        public bool HourPackageDifferentValueSunday { get; set; } = false;

        /// <summary>
        /// HourPackageFullDaySunday, HourPackageHalfDaySunday and HourPackageFixedValueSunday are
        /// separate booleans. The class allows any combination, including all three true, so the
        /// code that reads them decides which one wins.
        /// </summary>
        public bool HourPackageFullDaySunday { get; set; } = false;

        public bool HourPackageHalfDaySunday { get; set; } = false;

        public bool HourPackageFixedValueSunday { get; set; } = false;

        /// <summary>
        /// This value is kept even while HourPackageFixedValueSunday is false. A non-zero number
        /// here does not by itself switch the fixed value on.
        /// </summary>
        public int HourPackageFixedValueSundayMinutes { get; set; } = 0;

        public int HourPackageMinDayMinutes { get; set; } = 0;

        public bool HourPackageRoundValues { get; set; } = false;

        /// <summary>
        /// This block size goes with HourPackageRoundValues, HourPackageRoundLower and
        /// HourPackageRoundHigher, but it is stored on its own and starts at 0.
        /// </summary>
        public int HourPackageRoundValuesBlock { get; set; } = 0;

        /// <summary>
        /// HourPackageRoundLower and HourPackageRoundHigher are not mutually exclusive here, so
        /// both can be true at once. HourPackageRoundUp, further down, is yet another separate
        /// flag.
        /// </summary>
        public bool HourPackageRoundLower { get; set; } = false;

        public bool HourPackageRoundHigher { get; set; } = false;

        public bool HourPackagePermitDiscountFullDayOfAbsence { get; set; } = false;

        /// <summary>
        /// These day selections are free text. The class imposes no format, so their structure is
        /// defined only by the code that parses them.
        /// </summary>
        public string? HourPackageDayToUse { get; set; } = "";

        public string? HourPackageDayToUseNegative { get; set; } = "";

        public bool HourPackageShowExtraHours { get; set; } = false;

        public bool HourPackageFullDayHoliday { get; set; } = false;

        public string? BalanceType { get; set; } = "";

        public bool ExtraHoursDiscountTolerancePeriod { get; set; } = false;

        public bool AbsenceInNotFullWork { get; set; } = false;

        public bool IgnoreExtraHours { get; set; } = false;

        public bool FaultInCaseOfLateEntryOrEarlyExit { get; set; } = false;

        public bool FaultInCaseOfLateEntryOrEarlyExitBreaks { get; set; } = false;

        public bool FaultInCaseOfMissingFixedSchedule { get; set; } = false;

        /// <summary>
        /// Unlike most flags here, this one defaults to true. ToleranceCountToEarlyExit further
        /// down is its counterpart for exits and also defaults to true.
        /// </summary>
        public bool ToleranceCountToLateEntry { get; set; } = true;

        public bool BreakCountToLateTime { get; set; } = false;

        public string? NightWorkCode { get; set; } = "";

        public bool AllDaysInReports { get; set; } = false;

        public bool DiscountOneHourDinnerAfter20h { get; set; } = false;

        public bool DiscountAbsencesFromExpectedHours { get; set; } = false;

        public bool ShowAddMovimentsPage { get; set; } = false;

        public bool DiscountVacationsIfWork { get; set; } = false;

        public bool HoursPackageAutomaticallyApproved { get; set; } = false;

        public bool HoursPackageNegativeValues { get; set; } = false;

        public int MaxLateMonth { get; set; } = 0;

        public bool ShowAbsencesColor { get; set; } = false;

        public bool VacationsWithoutSchedule { get; set; } = false;

        public bool NeedApprovedBySuperior { get; set; } = false;

        /// <summary>
        /// The five extra-hours maxima, for work days, non-work days, week, month and year, are
        /// independent ints. No check makes the smaller periods fit inside the larger ones.
        /// </summary>
        public int MaxExtraHoursWorkDays { get; set; } = 0;

        public int MaxExtraHoursNotWorkDays { get; set; } = 0;

        public int MaxExtraHoursWeek { get; set; } = 0;

        public int MaxExtraHoursMonth { get; set; } = 0;

        public int MaxExtraHoursYear { get; set; } = 0;

        /// <summary>
        /// This starts at the shared midnight default, so any later moment compares as after it on
        /// a new instance.
        /// </summary>
        public DateTime DoNotCountExtraHoursBefore { get; set; } = new DateTime(2000, 1, 1);

        public bool ExtraHoursSundayFullTime { get; set; } = false;

        public int TaskManagementIndexType { get; set; } = 0;

        public int TaskManagementIndexValue { get; set; } = 0;

        public bool PlaySounds { get; set; } = false;

        public bool RoundParamExtraHours { get; set; } = false;

        /// <summary>
        /// ExtraHourNightShift and ExtraHourNightShiftEnd share the same default. On a new instance
        /// the start equals the end, which gives a span of zero length.
        /// </summary>
        public DateTime ExtraHourNightShift { get; set; } = new DateTime(2000, 1, 1);

        public DateTime ExtraHourNightShiftEnd { get; set; } = new DateTime(2000, 1, 1);

        /// <summary>
        /// The server is held as text and is not parsed. The default names the IPv4 loopback,
        /// meaning the local machine.
        /// </summary>
        public string IpServer { get; set; } = "127.0.0.1";

        public int TimeToCheckOnStart { get; set; } = 10;

        public bool AutoLoadUSBfingers { get; set; } = false;

        public bool AlwaysDiscountLateTime { get; set; } = false;

        public int MinTimeForExtraHours { get; set; } = 0;

        /// <summary>
        /// PathBackupDB and DBName are non-nullable strings that start empty, so they are never
        /// null unless something assigns null to them directly.
        /// </summary>
        public string PathBackupDB { get; set; } = "";

        public string DBName { get; set; } = "";

        /// <summary>
        /// The default is a Windows time zone identifier kept as text. Turning it into a
        /// TimeZoneInfo is left to the code that reads it.
        /// </summary>
        public string GmtTime { get; set; } = "GMT Standard Time";

        public string? DefaultSchedule { get; set; } = "";

        public int HourPackageFirstToExtraHours { get; set; } = 0;

        public int HourPackageFirstToPackageHours { get; set; } = 0;

        public int HoursPackagePercent { get; set; } = 0;

        public bool ExtraHoursOnSundayGoesNormal { get; set; } = false;

        public bool ExtraHoursOnSaturdayGoesNormal { get; set; } = false;

        public bool ExtraHoursOnHolidaysGoesNormal { get; set; } = false;

        public bool TasksAreExportedAsEmployees { get; set; } = false;

        public int ToleranceForAssigningTasksToEmployees { get; set; } = 0;

        public bool UseLocalTime { get; set; } = false;

        public bool AllowTaskMode { get; set; } = false;

        /// <summary>
        /// These negative-direction limits are separate ints from HourPackageMaxDayMinutes and
        /// HourPackageMaxMonthMinutes. Changing one pair does not affect the other.
        /// </summary>
        public int HourPackageMaxDayMinutesNegative { get; set; } = 0;

        public int HourPackageMaxMonthMinutesNegative { get; set; } = 0;

        public bool AllowMultiSelect { get; set; } = false;

        public bool CompensatoryBreakCalculatedThroughRestHoursBetweenShifts { get; set; } = false;

        public int ValueToDiscountFromExtraHours { get; set; } = 0;

        public bool IgnoreCoordinates { get; set; } = false;

        public bool RequiredApprovalMovementsOutsideSchedule { get; set; } = false;

        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; } = false;

        public int HourPackageNumberOfMinutesToAccumulateForEachExtraHours { get; set; } = 0;

        public string? HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours { get; set; } = "";

        public bool HourPackageOnlyUnroundedTimeOfExtraHoursCounts { get; set; } = false;

        /// <summary>
        /// The percentage settings are whole-number ints. No 0 to 100 range is enforced, so values
        /// above 100 or below zero are accepted.
        /// </summary>
        public int HourPackageFirstHourPercentage { get; set; } = 0;

        public int HourPackageSecondHourPercentage { get; set; } = 0;

        public int HourPackageThirdHourPercentage { get; set; } = 0;

        public int HourPackageSaturdayPercentage { get; set; } = 0;

        public int HourPackageSundayPercentage { get; set; } = 0;

        public int HourPackageHolidayPercentage { get; set; } = 0;

        public bool AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours { get; set; } = false;

        public bool HourPackageNeedEmployeeJustification { get; set; } = false;

        public int ToleranceNightWork { get; set; } = 0;

        public int TimeToRemoveOnDayWithoutSchedule { get; set; } = 0;

        public int MinWorkTimeOnDayWithoutScheduleToRemoveTime { get; set; } = 0;

        public bool MachinesSelectedInSectorsMovements { get; set; } = false;

        public int HourPackageHolidayFixedValue { get; set; } = 0;

        public int HourPackageHolidayMinTimeToUseFixedValue { get; set; } = 0;

        public bool RoundExtraHoursUp { get; set; } = false;

        public bool HolidayAsNormalDayIfEmployeeHasSchedule { get; set; } = false;

        public bool OnlyShowToRolesOnlyIsDataDaysWithErrors { get; set; } = false;

        public bool NeedTaskManagementSectorsMovementsApproval { get; set; } = false;

        public bool NeedMobileTaskManagementMovementsApproval { get; set; } = false;

        public int AutomaticallyApproveTaskManagementMovementsAfterXDays { get; set; } = 0;

        public bool TimeBeforeOrAfterScheduleAsDayOff { get; set; } = false;

        public bool RequiredObservationOnMobile { get; set; } = false;

        public bool AllowCanteenMode { get; set; } = false;

        public bool AddAbsenceIfNoBreakMovements { get; set; } = false;

        public bool AutomaticMovements { get; set; } = false;

        public bool AutomaticTaskMovements { get; set; } = false;

        public bool AutomaticMovementsInBackGround { get; set; } = false;

        public int MinimumDistanceCheckAutomaticMovements { get; set; } = 0;

        public int MinimumTimeCheckAutomaticMovements { get; set; } = 0;

        public int MinimumWokTimeToCountMeal { get; set; } = 0;

        public int MinimumWokTimeOnDayOffToCountMeal { get; set; } = 0;

        public bool AddAbsenceIfBreakLongerThanDuration { get; set; } = false;

        public bool ApprovalByLevels { get; set; } = false;

        public bool ApprovalByLevelsVacations { get; set; } = false;

        public bool ApprovalByLevelsAbsences { get; set; } = false;

        public bool ApprovalByLevelsMoviments { get; set; } = false;

        /// <summary>
        /// NumberDaysRaiseApprovalLevel, RequiredNumberOfApprovals and NumberOfApprovals are stored
        /// independently. A count in NumberOfApprovals stays even while RequiredNumberOfApprovals
        /// is false.
        /// </summary>
        public int NumberDaysRaiseApprovalLevel { get; set; } = 0;

        public bool RequiredNumberOfApprovals { get; set; } = false;

        public int NumberOfApprovals { get; set; } = 0;

        public bool ApprovalVacationsRequired { get; set; } = false;

        public bool ApprovalAbsencesRequired { get; set; } = false;

        public bool ApprovalMovimentsRequired { get; set; } = false;

        public bool ApprovalExtraHoursRequired { get; set; } = false;

        public bool ApprovalNewEmployeesRequired { get; set; } = false;

        public bool ApprovalEditEmployeesRequired { get; set; } = false;

        public bool ApprovalDeleteEmployeesRequired { get; set; } = false;

        public int TimeBetweenAccessMovs { get; set; } = 0;

        public bool AutomaticApproveSystemFaults { get; set; } = false;

        public bool WorkHoursOnlyInScheduleTime { get; set; } = false;

        public bool ApprovalLevelUp { get; set; } = false;

        public bool AbsenceInNotApprove { get; set; } = false;

        public bool AccessTimeMovimentWithWorkCode { get; set; } = false;

        /// <summary>
        /// Colours from here on are strings, unlike DefaultBlankColor, which is a Color. The class
        /// neither specifies nor checks their text format.
        /// </summary>
        public string? VacationsTextColor { get; set; } = "";

        public string? VacationsBackColor { get; set; } = "";

        public int TimeIgnoreTaskMovs { get; set; } = 0;

        public bool AutomaticCloseTask { get; set; } = false;

        public bool AutomaticStartAssiduity { get; set; } = false;

        public bool HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork { get; set; } = false;

        public bool FullEffectiveHours { get; set; } = false;

        public bool IgnoreMovimentsDateGreaterThanToday { get; set; } = false;

        public bool NeedToBeInZoneForMovimentsBeAccepted { get; set; } = false;

        public bool IgnoreSecondsOfMovements { get; set; } = false;

        public bool LoginAD { get; set; } = false;

        public bool SendToCloud { get; set; } = false;

        public bool UseMonitor { get; set; } = false;

        public bool HourPackageNotCountNightWork { get; set; } = false;

        /// <summary>
        /// This is non-nullable with an empty default, so readers get "" rather than null when it
        /// has not been set.
        /// </summary>
        public string DescriptionToAppearInDaysWithoutSchedule { get; set; } = "";

        public int MinExtraHoursWorkDays { get; set; } = 0;

        public int MaxAbsencesWorkDays { get; set; } = 0;

        public bool TypologyExtraHoursOnlyOnDaysWithoutSchedule { get; set; } = false;

        public bool AddMonthlyAbsence { get; set; } = false;

        public bool MovimentsDashboardShowOnlyLastMov { get; set; } = false;

        public int MovimentsDashBoardNumberDays { get; set; } = 0;

        public int StartDayOfPeriod { get; set; } = 0;

        public int NumberOfDaysToChangePeriod { get; set; } = 0;

        /// <summary>
        /// The weekend, holiday, exception and approval colours come in back and text pairs. Each
        /// string is set on its own, so one half of a pair can stay empty while the other is
        /// filled.
        /// </summary>
        public string? WeekendsBackColor { get; set; } = "";

        public string? WeekendsTextColor { get; set; } = "";

        public string? HolidaysBackColor { get; set; } = "";

        public string? HolidaysTextColor { get; set; } = "";

        public string? ExceptionsBackColor { get; set; } = "";

        public string? ExceptionsTextColor { get; set; } = "";

        public string? ApprovalsBackColor { get; set; } = "";

        public string? ApprovalsTextColor { get; set; } = "";

        public bool AllowEmployeesChangeBackVacations { get; set; } = false;

        /// <summary>
        /// 25 is the standard SMTP port. SmtpSsl and SmtpUseCredentials are separate flags and do
        /// not change this value.
        /// </summary>
        public int SmtpPort { get; set; } = 25;

        public string? SmtpServer { get; set; } = "";

        public bool SmtpSsl { get; set; } = false;

        public string? SmtpLogin { get; set; } = "";

        public string? SmtpPassword { get; set; } = "";

        public bool SmtpUseCredentials { get; set; } = false;

        public int SmtpTimeout { get; set; } = 0;

        public string? SmtpEmail { get; set; } = "";

        public string? SmtpName { get; set; } = "";

        /// <summary>
        /// Need2FA, Send2FAByEmail and Send2FABySMS are independent. With Need2FA true, the class
        /// allows both channels, one of them, or neither.
        /// </summary>
        public bool Need2FA { get; set; } = false;

        public int NumberMinutes2FA { get; set; } = 0;

        public bool Send2FAByEmail { get; set; } = false;

        public bool Send2FABySMS { get; set; } = false;

        public bool SmtpRelay { get; set; } = false;

        public bool SendEmailsInHtml { get; set; } = false;

        /// <summary>
        /// The pattern is kept as text and is neither compiled nor validated here. An invalid
        /// pattern only shows up where it is used.
        /// </summary>
        public string? PortalPasswordRegex { get; set; } = "";

        public bool PortalUseDemo { get; set; } = false;

        public bool PortalHideExtraHours { get; set; } = false;

        public bool PortalHalfDayVacations { get; set; } = false;

        public bool PortalUnmarkVacations { get; set; } = false;

        public bool PortalShowBirthdays { get; set; } = false;

        public bool PortalShow3NamesBirthday { get; set; } = false;

        public bool PortalOnlyViewPersonalData { get; set; } = false;

        /// <summary>
        /// Each AutomaticApprove flag in this run stands for one personal-data field. All of them
        /// start false and none depends on another.
        /// </summary>
        public bool PortalDateBirthAutomaticApprove { get; set; } = false;

        public bool PortalGenderAutomaticApprove { get; set; } = false;

        public bool PortalMaritalStatusAutomaticApprove { get; set; } = false;

        public bool PortalIdentityTicketAutomaticApprove { get; set; } = false;

        public bool PortalIdentityTicketDateAutomaticApprove { get; set; } = false;

        public bool PortalIdentityTicketCityAutomaticApprove { get; set; } = false;

        public bool PortalFiscalNumberAutomaticApprove { get; set; } = false;

        public bool PortalSocialSecurityAutomaticApprove { get; set; } = false;

        public bool PortalPassportNumberAutomaticApprove { get; set; } = false;

        public bool PortalDependenceNumberAutomaticApprove { get; set; } = false;

        public bool PortalNumberOfChildsAutomaticApprove { get; set; } = false;

        public bool PortalNationalityAutomaticApprove { get; set; } = false;

        public bool PortalAcademicDegreeAutomaticApprove { get; set; } = false;

        public bool PortalNibAutomaticApprove { get; set; } = false;

        public bool PortalAddressAutomaticApprove { get; set; } = false;

        public bool PortalPostalCodeAutomaticApprove { get; set; } = false;

        public bool PortalCityAutomaticApprove { get; set; } = false;

        public bool PortalPersonalHousePhoneAutomaticApprove { get; set; } = false;

        public bool PortalPersonalMobilePhoneAutomaticApprove { get; set; } = false;

        public bool PortalPersonalEmailAutomaticApprove { get; set; } = false;

        public bool PortalEmergencyName1AutomaticApprove { get; set; } = false;

        public bool PortalEmergencyPhone1AutomaticApprove { get; set; } = false;

        public bool PortalEmergencyName2AutomaticApprove { get; set; } = false;

        public bool PortalEmergencyPhone2AutomaticApprove { get; set; } = false;

        /// <summary>
        /// The widget visibility flags all start false, so a new instance shows none of these
        /// widgets until each one is set.
        /// </summary>
        public bool PortalShowInfoHumanResources { get; set; } = false;

        public bool PortalShowWidgetAlerts { get; set; } = false;

        public bool PortalShowWidgetNews { get; set; } = false;

        public bool PortalShowWidgetMoviments { get; set; } = false;

        public bool PortalShowWidgetOccupation { get; set; } = false;

        public bool PortalShowWidgetContingents { get; set; } = false;

        public bool PortalShowWidgetDevices { get; set; } = false;

        public bool PortalShowWidgetMail { get; set; } = false;

        public bool PortalShowWidgetAudit { get; set; } = false;

        public bool PortalShowWidgetComms { get; set; } = false;

        public bool PortalShowWidgetOccupationDevice { get; set; } = false;

        public bool PortalShowWidgetExceptions { get; set; } = false;

        public bool PortalShowWidgetOccupationZones { get; set; } = false;

        public bool PortalShowWidgetMonthResume { get; set; } = false;

        public bool PortalShowWidgetVacations { get; set; } = false;

        public bool PortalShowWidgetWeekSchedule { get; set; } = false;

        public bool PortalShowWidgetPerformance { get; set; } = false;

        public bool PortalShowWidgetBirthdays { get; set; } = false;

        public int LimitDepartmentVacations { get; set; } = 0;

        public bool TimeMovementsClassifiedWithWorkCode { get; set; } = false;

        public bool ApprovalOlderVacationsRequired { get; set; } = false;

        public bool VacationsDifferentColorsWhenMovements { get; set; } = false;

        public bool VacationsAlertsWhenMovements { get; set; } = false;

        public string? VacationsTextColorWhenMovements { get; set; } = "";

        public string? VacationsBackColorWhenMovements { get; set; } = "";

        public bool DontAllowCancelApprovedVacations { get; set; } = false;

        public bool ApprovalByLevelsExtraHours { get; set; } = false;

        public string? CustomReportHeaderText { get; set; } = "";

        public bool MovementsInToleranceCountToWork { get; set; } = false;

        public bool ShowExpectedHoursInAllReportDays { get; set; } = false;

        public bool MovementsInBreakToleranceCountToWork { get; set; } = false;

        public bool AllowSelectAllEmployeesInMobileMultipleMovements { get; set; } = false;

        public bool AddAbsencesAndExtraHoursInExemptSchedules { get; set; } = false;

        public int NumberOfMonthsToKeepInEticadataTasksIntegration { get; set; } = 0;

        public int IgnoreAllMovimentsBetweenSeconds { get; set; } = 0;

        public bool ShowDetailedInformationInOutMobileMovements { get; set; } = false;

        public bool UseScheduleTimeIfMovementsInTolerancePeriod { get; set; } = false;

        public bool RemoveToleranceTimeFromExtraHours { get; set; } = false;

        /// <summary>
        /// RoundEffectiveWork, RoundEffectiveWorkUp and RoundEffectiveWorkTime form one group, and
        /// the three RoundTaskWork properties form another. In each group the time starts at 0 and
        /// is stored whatever the flags say.
        /// </summary>
        public bool RoundEffectiveWork { get; set; } = false;

        public bool RoundEffectiveWorkUp { get; set; } = false;

        public int RoundEffectiveWorkTime { get; set; } = 0;

        public bool RoundTaskWork { get; set; } = false;

        public bool RoundTaskWorkUp { get; set; } = false;

        public int RoundTaskWorkTime { get; set; } = 0;

        public bool ShowActiveDirectoryLoginPage { get; set; } = false;

        /// <summary>
        /// Unlike the other DateTime defaults, this one lies far in the future. On a new instance,
        /// a comparison against the current date finds it still ahead.
        /// </summary>
        public DateTime DateOfNextProofOfLife { get; set; } = new DateTime(2999, 1, 1);

        public bool ShowRhNumberInsteadNumberOnReports { get; set; } = false;

        public bool AllowToSendWarningsToAll { get; set; } = false;

        public bool EmployeesOnlyEditWarningsCreatedByThem { get; set; } = false;

        public bool OnlyAppearWarningsCreatedAndSentToEmployee { get; set; } = false;

        public string? DefaultDomainName { get; set; } = "";

        public bool ToleranceTimeDoesNotCountToEffectiveHours { get; set; } = false;

        /// <summary>
        /// This flag and DefaultShowPopupsVacations default to true, so the features they control
        /// are on for a new instance.
        /// </summary>
        public bool ShowBirthdayInformation { get; set; } = true;

        public bool ShowEmployeesDepartmentInAllReports { get; set; } = false;

        public bool AllowMultipleTasksSimultaneously { get; set; } = false;

        public bool RequiredMaterialRequestOptions { get; set; } = false;

        public bool DefaultShowPopupsVacations { get; set; } = true;

        public int NumberDaysToJustifyAbsences { get; set; } = 0;

        public bool AddFullDayAbsenceOnMaxLate { get; set; } = false;

        public int FirstDayOfProcessingExtraHoursUntilAndAfterLimit { get; set; } = 1;

        public bool HourPackageRoundUp { get; set; } = false;

        public bool ToleranceCountToEarlyExit { get; set; } = true;

        public bool HoursOnSaturdayCountDouble { get; set; } = false;

        public bool ShowEmployeeNameOnWarningsOfDashboard { get; set; } = true;

        public bool ShowBlankSpacesInOddMovements { get; set; } = true;

        public bool ValidateEmployeeEnable { get; set; } = false;

        public bool ValidateEmployeeIdentityTicketDate { get; set; } = false;

        public bool ValidateEmployeeAptitudeExams { get; set; } = false;

        public bool ValidateEmployeeA1 { get; set; } = false;

        public int NumberOfDaysToCalcCapacity { get; set; } = 1;

        /// <summary>
        /// The minimum and maximum visitor intervals both start at 1. Nothing checks that the
        /// minimum stays at or below the maximum.
        /// </summary>
        public int MinIntervalVisitors { get; set; } = 1;

        public int MaxIntervalVisitors { get; set; } = 1;

        /// <summary>
        /// The three AllowAccessOn flags default to true, so access on absences, holidays and
        /// vacations is permitted until each flag is set false.
        /// </summary>
        public bool AllowAccessOnAbsences { get; set; } = true;

        public bool AllowAccessOnHolidays { get; set; } = true;

        public bool AllowAccessOnVacations { get; set; } = true;

        /// <summary>
        /// AntiPassbackEmployees, AntiPassback and AntiPassbackReset are separate flags.
        /// AntiPassbackTime, below, is stored whatever their values.
        /// </summary>
        public bool AntiPassbackEmployees { get; set; } = false;

        public bool AntiPassback { get; set; } = false;

        public bool AntiPassbackReset { get; set; } = false;

        public DateTime AntiPassbackTime { get; set; } = new DateTime(2000, 1, 1);

        /// <summary>
        /// ToleranceEntry and ToleranceOut are DateTime values, not durations. Both start at the
        /// shared midnight default.
        /// </summary>
        public DateTime ToleranceEntry { get; set; } = new DateTime(2000, 1, 1);

        public DateTime ToleranceOut { get; set; } = new DateTime(2000, 1, 1);

        /// <summary>
        /// string.Empty equals "", so this behaves like the other empty-string defaults.
        /// </summary>
        public string DefaultVisitorGroups { get; set; } = string.Empty;

        public bool OpenButtonsVisible { get; set; } = false;

        public bool ShowNameInDashboardEmployees { get; set; } = false;

        public bool DoNotDiscountInSameSchedule { get; set; } = false;

        public int TimeToAllowVisitorAccessMovements { get; set; } = 1;

        /// <summary>
        /// This also defaults to 1, so it is never 0 on a new instance. Code that divides by it or
        /// waits on it still sees any value assigned later.
        /// </summary>
        public int TimeInSecondsToRefreshCountPeopleDashboard { get; set; } = 1;
    }
}
