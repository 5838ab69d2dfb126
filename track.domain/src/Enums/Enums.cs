/*
 * Declares shared enumerations for error kinds, movement sources, selection tree node kinds and
 * movement approval state, with no links between them. Each member without an explicit value takes
 * its position counting from 0, so inserting or reordering members changes the numbers of every
 * member after it.
 */
namespace track.domain.Enums
{
    /// <summary>
    /// Members are numbered 0 to 38 in the listed order, from AlreadyExistsInThisPeriod up to
    /// ValidatedDayItIsNotPossibleToMakeChanges.
    /// </summary>
    public enum ErrorType
    {
        AlreadyExistsInThisPeriod,
        CoordinatesNotValid,
        DepartmentVacationsLimitReached,
        EditVacationMoreThanOneDay,
        EmployeeNotEnoughResidualVacations,
        EmployeeNotFound,
        EmployeeNotHaveSchedule,
        EmployeeWithEmail,
        EmployeeWithInexistantUserNameOrWrongPassword,
        /// <summary>
        /// Error is 9, not 0, so default(ErrorType) is AlreadyExistsInThisPeriod rather than Error.
        /// </summary>
        Error,
        ExpiredPassword,
        InvalidA1ExpirationDate,
        InvalidAptitudeExam,
        ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime,
        ItIsNotPermittedToMoveInThisAreaAtThisTime,
        MovementCanNotBeDeleted,
        MovementMustNotBeIgnored,
        MovementNotUpdated,
        MovementToSave,
        NoDaysSelected,
        NotEnoughVacationDaysAvailable,
        NotHaveTheMinimumDurationToUseThisAbsenceReason,
        NotHaveTheMinimumDurationToUseThisAbsenceReasonMinutes,
        ReasonNotFound,
        RestrictedAccess,
        RestrictedApplicability,
        SaveToDatabaseFailed,
        TheDurationIsMoreThanNecessaryToUseThisAbsenceReason,
        TheDurationIsMoreThanNecessaryToUseThisAbsenceReasonMinutes,
        ThereAreNotEnoughHolidaysForTheEmployee,
        ThereIsAlreadyAVacationInTheTimePeriod,
        ThereIsAnAbsenceInTheSameTimePeriod,
        TransactionStatusError,
        TryingToEditAbsenceMoreThanOneDay,
        UserAddUnauthorized,
        UserGetUnauthorized,
        UserNotFound,
        VacationsDaysNotAllowed,
        ValidatedDayItIsNotPossibleToMakeChanges,
    }

    /// <summary>Where a movement (punch) came from.</summary>
    public enum MovementSource
    {
        /// <summary>
        /// Automatic is 0 and so is the default value; Manual is 7 and SourceManual is 11.
        /// </summary>
        Automatic,
        AutomaticCheckOut,
        Coletor,
        Computer,
        Device,
        FromAbsenceCheck,
        FrontOffice,
        Manual,
        Mobile,
        Portal,
        PortalRequest,
        SourceManual,
    }

    /// <summary>Kind of a node of the selection trees.</summary>
    public enum TreeChildType
    {
        /// <summary>
        /// Department is 0, Employee 1, CostCenter 2 and Task 3.
        /// </summary>
        Department,
        Employee,
        CostCenter,
        Task
    }

    /// <summary>Approval state of movements, as stored in their approved column.</summary>
    public enum SituationMovements
    {
        /// <summary>
        /// No member has the value 0, so default(SituationMovements) and any number other than 1
        /// cast to this type have no name.
        /// </summary>
        Confirmed = 1
    }
}
