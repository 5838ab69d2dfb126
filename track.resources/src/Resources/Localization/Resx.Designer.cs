// Strongly typed access to the English texts in Resx.resx. The resource is embedded as
// "track.resources.Resources.Localization.Resx.resources" (LogicalName in track.resources.csproj).
// Keep one property per <data> entry of Resx.resx, with the same name.
namespace track.resources.Resources.Localization
{
    public class Resx
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resx()
        {
        }

        /// <summary>
        /// The resource manager that reads the texts of this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("track.resources.Resources.Localization.Resx", typeof(Resx).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture used by the properties below; null means the current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Looks up a text like "Absence".
        /// </summary>
        public static string Absence
        {
            get { return ResourceManager.GetString("Absence", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Absences".
        /// </summary>
        public static string Absences
        {
            get { return ResourceManager.GetString("Absences", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Saved successfully.".
        /// </summary>
        public static string AddedSuccessfullyF
        {
            get { return ResourceManager.GetString("AddedSuccessfullyF", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Address".
        /// </summary>
        public static string Address
        {
            get { return ResourceManager.GetString("Address", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Administrator".
        /// </summary>
        public static string Administrator
        {
            get { return ResourceManager.GetString("Administrator", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "All even weeks".
        /// </summary>
        public static string AllEvenWeeks
        {
            get { return ResourceManager.GetString("AllEvenWeeks", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "All movements".
        /// </summary>
        public static string AllMovements
        {
            get { return ResourceManager.GetString("AllMovements", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "All odd weeks".
        /// </summary>
        public static string AllOddWeeks
        {
            get { return ResourceManager.GetString("AllOddWeeks", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "There is already a movement within the grace period.".
        /// </summary>
        public static string AlreadyHaveAMovementWithinTheGracePeriod
        {
            get { return ResourceManager.GetString("AlreadyHaveAMovementWithinTheGracePeriod", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "There is already an absence in this period of time for employee number".
        /// </summary>
        public static string AlreadyThereIsAnAbsenceInThisPeriodOfTimeForTheEmployeeNumber
        {
            get { return ResourceManager.GetString("AlreadyThereIsAnAbsenceInThisPeriodOfTimeForTheEmployeeNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Annual schedule".
        /// </summary>
        public static string AnnualScale
        {
            get { return ResourceManager.GetString("AnnualScale", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Approved vacation".
        /// </summary>
        public static string ApprovedVacation
        {
            get { return ResourceManager.GetString("ApprovedVacation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "April".
        /// </summary>
        public static string April
        {
            get { return ResourceManager.GetString("April", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Apr".
        /// </summary>
        public static string April3
        {
            get { return ResourceManager.GetString("April3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "August".
        /// </summary>
        public static string August
        {
            get { return ResourceManager.GetString("August", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Aug".
        /// </summary>
        public static string August3
        {
            get { return ResourceManager.GetString("August3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Automatic ins and outs".
        /// </summary>
        public static string AutomaticInsAndOuts
        {
            get { return ResourceManager.GetString("AutomaticInsAndOuts", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Back".
        /// </summary>
        public static string Back
        {
            get { return ResourceManager.GetString("Back", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Balance".
        /// </summary>
        public static string Balance
        {
            get { return ResourceManager.GetString("Balance", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Date of birth".
        /// </summary>
        public static string Birthdate
        {
            get { return ResourceManager.GetString("Birthdate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Break hours".
        /// </summary>
        public static string BreakHours
        {
            get { return ResourceManager.GetString("BreakHours", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Offline clock-ins are not allowed.".
        /// </summary>
        public static string CanNotMakeOfflineMarking
        {
            get { return ResourceManager.GetString("CanNotMakeOfflineMarking", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You cannot select more days than the days available for employee".
        /// </summary>
        public static string CannotSelectMoreDaysThanTheDaysYouHaveAvailable
        {
            get { return ResourceManager.GetString("CannotSelectMoreDaysThanTheDaysYouHaveAvailable", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Automatic check-out".
        /// </summary>
        public static string CheckOutAutomatically
        {
            get { return ResourceManager.GetString("CheckOutAutomatically", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "City".
        /// </summary>
        public static string City
        {
            get { return ResourceManager.GetString("City", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Search".
        /// </summary>
        public static string Consult
        {
            get { return ResourceManager.GetString("Consult", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Viewed {0} for {1}".
        /// </summary>
        public static string ConsultContacts
        {
            get { return ResourceManager.GetString("ConsultContacts", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Viewed {0} for {1} from {2} to {3}".
        /// </summary>
        public static string ConsultMoviments
        {
            get { return ResourceManager.GetString("ConsultMoviments", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Contact list".
        /// </summary>
        public static string ContactList
        {
            get { return ResourceManager.GetString("ContactList", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Contacts".
        /// </summary>
        public static string Contacts
        {
            get { return ResourceManager.GetString("Contacts", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The coordinates are not valid.".
        /// </summary>
        public static string CoordinatesNotValid
        {
            get { return ResourceManager.GetString("CoordinatesNotValid", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Create file".
        /// </summary>
        public static string CreateFile
        {
            get { return ResourceManager.GetString("CreateFile", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Date".
        /// </summary>
        public static string Date
        {
            get { return ResourceManager.GetString("Date", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Date/Time".
        /// </summary>
        public static string DateHour
        {
            get { return ResourceManager.GetString("DateHour", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Date of issue".
        /// </summary>
        public static string DateOfIssue
        {
            get { return ResourceManager.GetString("DateOfIssue", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Day".
        /// </summary>
        public static string Day
        {
            get { return ResourceManager.GetString("Day", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Days".
        /// </summary>
        public static string Days
        {
            get { return ResourceManager.GetString("Days", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Extra days".
        /// </summary>
        public static string DaysExtra
        {
            get { return ResourceManager.GetString("DaysExtra", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "December".
        /// </summary>
        public static string December
        {
            get { return ResourceManager.GetString("December", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Dec".
        /// </summary>
        public static string December3
        {
            get { return ResourceManager.GetString("December3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Delay".
        /// </summary>
        public static string Delay
        {
            get { return ResourceManager.GetString("Delay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Delete".
        /// </summary>
        public static string Delete
        {
            get { return ResourceManager.GetString("Delete", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Department".
        /// </summary>
        public static string Department
        {
            get { return ResourceManager.GetString("Department", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Departments".
        /// </summary>
        public static string Departments
        {
            get { return ResourceManager.GetString("Departments", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Number of dependants".
        /// </summary>
        public static string DependenceNumber
        {
            get { return ResourceManager.GetString("DependenceNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Description".
        /// </summary>
        public static string Description
        {
            get { return ResourceManager.GetString("Description", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Details".
        /// </summary>
        public static string Details
        {
            get { return ResourceManager.GetString("Details", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Device".
        /// </summary>
        public static string Device
        {
            get { return ResourceManager.GetString("Device", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The selected time is below the minimum required to use this absence reason for employee".
        /// </summary>
        public static string DoNotHaveTheMinimumTimeSelectedSoYouCanUseThisAbsenceRatio
        {
            get { return ResourceManager.GetString("DoNotHaveTheMinimumTimeSelectedSoYouCanUseThisAbsenceRatio", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "There is not enough quota to use this absence for employee".
        /// </summary>
        public static string DoesNotHaveNecessaryQuotaToUseAbsence
        {
            get { return ResourceManager.GetString("DoesNotHaveNecessaryQuotaToUseAbsence", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "There is no data for the selected employees and interval.".
        /// </summary>
        public static string DontExistDataForSelectedEmployeesAndInterval
        {
            get { return ResourceManager.GetString("DontExistDataForSelectedEmployeesAndInterval", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Duplicate movement.".
        /// </summary>
        public static string DoubleMovement
        {
            get { return ResourceManager.GetString("DoubleMovement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Effective".
        /// </summary>
        public static string Effective
        {
            get { return ResourceManager.GetString("Effective", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Effective hours".
        /// </summary>
        public static string EffectiveHours
        {
            get { return ResourceManager.GetString("EffectiveHours", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Emergency contact name".
        /// </summary>
        public static string EmergencyContactName
        {
            get { return ResourceManager.GetString("EmergencyContactName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Emergency contact number".
        /// </summary>
        public static string EmergencyContactNumber
        {
            get { return ResourceManager.GetString("EmergencyContactNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Employee".
        /// </summary>
        public static string Employee
        {
            get { return ResourceManager.GetString("Employee", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Employee not found.".
        /// </summary>
        public static string EmployeeNotFound
        {
            get { return ResourceManager.GetString("EmployeeNotFound", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Employees".
        /// </summary>
        public static string Employees
        {
            get { return ResourceManager.GetString("Employees", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "End date".
        /// </summary>
        public static string EndDate
        {
            get { return ResourceManager.GetString("EndDate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Error".
        /// </summary>
        public static string Error
        {
            get { return ResourceManager.GetString("Error", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Error adding the schedule.".
        /// </summary>
        public static string ErrorAddingScale
        {
            get { return ResourceManager.GetString("ErrorAddingScale", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Error creating the file.".
        /// </summary>
        public static string ErrorCreatingFile
        {
            get { return ResourceManager.GetString("ErrorCreatingFile", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Error saving to the database.".
        /// </summary>
        public static string ErrorSavingToDatabase
        {
            get { return ResourceManager.GetString("ErrorSavingToDatabase", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Error updating the service.".
        /// </summary>
        public static string ErrorUpdatingService
        {
            get { return ResourceManager.GetString("ErrorUpdatingService", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every day".
        /// </summary>
        public static string EveryDay
        {
            get { return ResourceManager.GetString("EveryDay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every Friday".
        /// </summary>
        public static string EveryFriday
        {
            get { return ResourceManager.GetString("EveryFriday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every Monday".
        /// </summary>
        public static string EveryMonday
        {
            get { return ResourceManager.GetString("EveryMonday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every Saturday".
        /// </summary>
        public static string EverySaturday
        {
            get { return ResourceManager.GetString("EverySaturday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every Sunday".
        /// </summary>
        public static string EverySunday
        {
            get { return ResourceManager.GetString("EverySunday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every Thursday".
        /// </summary>
        public static string EveryThursday
        {
            get { return ResourceManager.GetString("EveryThursday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every Tuesday".
        /// </summary>
        public static string EveryTuesday
        {
            get { return ResourceManager.GetString("EveryTuesday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every Wednesday".
        /// </summary>
        public static string EveryWednesday
        {
            get { return ResourceManager.GetString("EveryWednesday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every weekend".
        /// </summary>
        public static string EveryWeekend
        {
            get { return ResourceManager.GetString("EveryWeekend", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Every working day".
        /// </summary>
        public static string EveryWorkingDay
        {
            get { return ResourceManager.GetString("EveryWorkingDay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Expected".
        /// </summary>
        public static string Expected
        {
            get { return ResourceManager.GetString("Expected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Expected hours".
        /// </summary>
        public static string ExpectedHours
        {
            get { return ResourceManager.GetString("ExpectedHours", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Expected vacation".
        /// </summary>
        public static string ExpectedVacation
        {
            get { return ResourceManager.GetString("ExpectedVacation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Export extra fields".
        /// </summary>
        public static string ExportExtraFields
        {
            get { return ResourceManager.GetString("ExportExtraFields", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Exported the integration files of {0}".
        /// </summary>
        public static string ExportFilesIntegration
        {
            get { return ResourceManager.GetString("ExportFilesIntegration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Export type".
        /// </summary>
        public static string ExportType
        {
            get { return ResourceManager.GetString("ExportType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Export".
        /// </summary>
        public static string Exportation
        {
            get { return ResourceManager.GetString("Exportation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Extra".
        /// </summary>
        public static string Extra
        {
            get { return ResourceManager.GetString("Extra", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Extra hours".
        /// </summary>
        public static string ExtraHours
        {
            get { return ResourceManager.GetString("ExtraHours", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Extra hours".
        /// </summary>
        public static string ExtraHoursPlural
        {
            get { return ResourceManager.GetString("ExtraHoursPlural", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Absences".
        /// </summary>
        public static string Faults
        {
            get { return ResourceManager.GetString("Faults", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "February".
        /// </summary>
        public static string February
        {
            get { return ResourceManager.GetString("February", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Feb".
        /// </summary>
        public static string February3
        {
            get { return ResourceManager.GetString("February3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Female".
        /// </summary>
        public static string Female
        {
            get { return ResourceManager.GetString("Female", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "File created successfully.".
        /// </summary>
        public static string FileCreatedSuccess
        {
            get { return ResourceManager.GetString("FileCreatedSuccess", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Tax number".
        /// </summary>
        public static string FiscalNumber
        {
            get { return ResourceManager.GetString("FiscalNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Free".
        /// </summary>
        public static string Free
        {
            get { return ResourceManager.GetString("Free", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Friday".
        /// </summary>
        public static string Friday
        {
            get { return ResourceManager.GetString("Friday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Fri".
        /// </summary>
        public static string Friday3
        {
            get { return ResourceManager.GetString("Friday3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Gender".
        /// </summary>
        public static string Gender
        {
            get { return ResourceManager.GetString("Gender", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Gerhup presences".
        /// </summary>
        public static string GerhupPresences
        {
            get { return ResourceManager.GetString("GerhupPresences", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Taken".
        /// </summary>
        public static string Gozadas
        {
            get { return ResourceManager.GetString("Gozadas", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Exp. hours".
        /// </summary>
        public static string HExpected
        {
            get { return ResourceManager.GetString("HExpected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "More days were selected than this absence reason allows for employee".
        /// </summary>
        public static string HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason
        {
            get { return ResourceManager.GetString("HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Holiday".
        /// </summary>
        public static string Holiday
        {
            get { return ResourceManager.GetString("Holiday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Hour".
        /// </summary>
        public static string Hour
        {
            get { return ResourceManager.GetString("Hour", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Hours".
        /// </summary>
        public static string Hours
        {
            get { return ResourceManager.GetString("Hours", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Expected break hours".
        /// </summary>
        public static string HoursPausePredicted
        {
            get { return ResourceManager.GetString("HoursPausePredicted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Identity card".
        /// </summary>
        public static string IdentityTicket
        {
            get { return ResourceManager.GetString("IdentityTicket", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Import/Export".
        /// </summary>
        public static string ImportExport
        {
            get { return ResourceManager.GetString("ImportExport", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "On absence".
        /// </summary>
        public static string InAbsence
        {
            get { return ResourceManager.GetString("InAbsence", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "inconsistencies".
        /// </summary>
        public static string Inconsistencies
        {
            get { return ResourceManager.GetString("Inconsistencies", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Please enter a name.".
        /// </summary>
        public static string IntroduceName
        {
            get { return ResourceManager.GetString("IntroduceName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movements are not allowed in this area at this time.".
        /// </summary>
        public static string ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
        {
            get { return ResourceManager.GetString("ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movements are not permitted in this area at this time.".
        /// </summary>
        public static string ItIsNotPermittedToMoveInThisAreaAtThisTime
        {
            get { return ResourceManager.GetString("ItIsNotPermittedToMoveInThisAreaAtThisTime", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "January".
        /// </summary>
        public static string January
        {
            get { return ResourceManager.GetString("January", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Jan".
        /// </summary>
        public static string January3
        {
            get { return ResourceManager.GetString("January3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "July".
        /// </summary>
        public static string July
        {
            get { return ResourceManager.GetString("July", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Jul".
        /// </summary>
        public static string July3
        {
            get { return ResourceManager.GetString("July3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "June".
        /// </summary>
        public static string June
        {
            get { return ResourceManager.GetString("June", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Jun".
        /// </summary>
        public static string June3
        {
            get { return ResourceManager.GetString("June3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Justification".
        /// </summary>
        public static string Justification
        {
            get { return ResourceManager.GetString("Justification", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Just. abs.".
        /// </summary>
        public static string JustifiedAbsencesAbrev
        {
            get { return ResourceManager.GetString("JustifiedAbsencesAbrev", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Justified absences".
        /// </summary>
        public static string JustifiedFaults
        {
            get { return ResourceManager.GetString("JustifiedFaults", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Education level".
        /// </summary>
        public static string LiteraryAbilities
        {
            get { return ResourceManager.GetString("LiteraryAbilities", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Place of issue".
        /// </summary>
        public static string LocalEmission
        {
            get { return ResourceManager.GetString("LocalEmission", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Male".
        /// </summary>
        public static string Male
        {
            get { return ResourceManager.GetString("Male", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "March".
        /// </summary>
        public static string March
        {
            get { return ResourceManager.GetString("March", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Mar".
        /// </summary>
        public static string March3
        {
            get { return ResourceManager.GetString("March3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Marital status".
        /// </summary>
        public static string MaritalStatus
        {
            get { return ResourceManager.GetString("MaritalStatus", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Max. no. of employees".
        /// </summary>
        public static string MaxNoCollaborators
        {
            get { return ResourceManager.GetString("MaxNoCollaborators", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "May".
        /// </summary>
        public static string May
        {
            get { return ResourceManager.GetString("May", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "May".
        /// </summary>
        public static string May3
        {
            get { return ResourceManager.GetString("May3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Min. no. of employees".
        /// </summary>
        public static string MinNoOfEmployees
        {
            get { return ResourceManager.GetString("MinNoOfEmployees", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Missed work".
        /// </summary>
        public static string MissedWork
        {
            get { return ResourceManager.GetString("MissedWork", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Mobile".
        /// </summary>
        public static string Mobile
        {
            get { return ResourceManager.GetString("Mobile", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Monday".
        /// </summary>
        public static string Monday
        {
            get { return ResourceManager.GetString("Monday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Mon".
        /// </summary>
        public static string Monday3
        {
            get { return ResourceManager.GetString("Monday3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Month".
        /// </summary>
        public static string Month
        {
            get { return ResourceManager.GetString("Month", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Monthly schedule".
        /// </summary>
        public static string MonthlyScale
        {
            get { return ResourceManager.GetString("MonthlyScale", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movement".
        /// </summary>
        public static string Movement
        {
            get { return ResourceManager.GetString("Movement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movements".
        /// </summary>
        public static string Movements
        {
            get { return ResourceManager.GetString("Movements", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movements deleted successfully.".
        /// </summary>
        public static string MovesDeletedSuccessfully
        {
            get { return ResourceManager.GetString("MovesDeletedSuccessfully", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movements saved successfully.".
        /// </summary>
        public static string MovesSavedSuccessfully
        {
            get { return ResourceManager.GetString("MovesSavedSuccessfully", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Bank account number".
        /// </summary>
        public static string NIB
        {
            get { return ResourceManager.GetString("NIB", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Name".
        /// </summary>
        public static string Name
        {
            get { return ResourceManager.GetString("Name", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Nationality".
        /// </summary>
        public static string Nationality
        {
            get { return ResourceManager.GetString("Nationality", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You need to be inside the zone for movements to be accepted.".
        /// </summary>
        public static string NeedToBeInZoneForMovimentsBeAccepted
        {
            get { return ResourceManager.GetString("NeedToBeInZoneForMovimentsBeAccepted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "New".
        /// </summary>
        public static string New
        {
            get { return ResourceManager.GetString("New", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Night work".
        /// </summary>
        public static string NightWork
        {
            get { return ResourceManager.GetString("NightWork", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "No data to display. Check that the codes are set up.".
        /// </summary>
        public static string NoDataToDisplayCheckIfHaveCodesParameterized
        {
            get { return ResourceManager.GetString("NoDataToDisplayCheckIfHaveCodesParameterized", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Normal".
        /// </summary>
        public static string Normal
        {
            get { return ResourceManager.GetString("Normal", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movements from the mobile app are not allowed.".
        /// </summary>
        public static string NotAllowMobileMovement
        {
            get { return ResourceManager.GetString("NotAllowMobileMovement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Movements from the portal are not allowed.".
        /// </summary>
        public static string NotAllowPortalMovement
        {
            get { return ResourceManager.GetString("NotAllowPortalMovement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "not found.".
        /// </summary>
        public static string NotFoundF
        {
            get { return ResourceManager.GetString("NotFoundF", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Fewer days were selected than the minimum needed for this absence for employee".
        /// </summary>
        public static string NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence
        {
            get { return ResourceManager.GetString("NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "November".
        /// </summary>
        public static string November
        {
            get { return ResourceManager.GetString("November", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Nov".
        /// </summary>
        public static string November3
        {
            get { return ResourceManager.GetString("November3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Number".
        /// </summary>
        public static string Number
        {
            get { return ResourceManager.GetString("Number", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Number of children".
        /// </summary>
        public static string NumberOfChildren
        {
            get { return ResourceManager.GetString("NumberOfChildren", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Number of hours per working day".
        /// </summary>
        public static string NumberOfHoursPerWorkingDay
        {
            get { return ResourceManager.GetString("NumberOfHoursPerWorkingDay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "October".
        /// </summary>
        public static string October
        {
            get { return ResourceManager.GetString("October", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Oct".
        /// </summary>
        public static string October3
        {
            get { return ResourceManager.GetString("October3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Of".
        /// </summary>
        public static string Of
        {
            get { return ResourceManager.GetString("Of", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "On vacation".
        /// </summary>
        public static string OnVacation
        {
            get { return ResourceManager.GetString("OnVacation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Overtime (day/night)".
        /// </summary>
        public static string OvertimeDaytimeNight
        {
            get { return ResourceManager.GetString("OvertimeDaytimeNight", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Page {0} of {1}".
        /// </summary>
        public static string Page0Of1
        {
            get { return ResourceManager.GetString("Page0Of1", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Passport".
        /// </summary>
        public static string Passport
        {
            get { return ResourceManager.GetString("Passport", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Personal email".
        /// </summary>
        public static string PersonalEmail
        {
            get { return ResourceManager.GetString("PersonalEmail", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Personal mobile phone".
        /// </summary>
        public static string PersonalMobilePhone
        {
            get { return ResourceManager.GetString("PersonalMobilePhone", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Personal phone".
        /// </summary>
        public static string PersonalPhone
        {
            get { return ResourceManager.GetString("PersonalPhone", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Postal code".
        /// </summary>
        public static string PostalCode
        {
            get { return ResourceManager.GetString("PostalCode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Absence reason not found.".
        /// </summary>
        public static string ReasonForAbsenceNotFound
        {
            get { return ResourceManager.GetString("ReasonForAbsenceNotFound", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Report".
        /// </summary>
        public static string Report
        {
            get { return ResourceManager.GetString("Report", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Working days report".
        /// </summary>
        public static string ReportWorkingDays
        {
            get { return ResourceManager.GetString("ReportWorkingDays", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "request".
        /// </summary>
        public static string Request
        {
            get { return ResourceManager.GetString("Request", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Rules".
        /// </summary>
        public static string Rules
        {
            get { return ResourceManager.GetString("Rules", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Saturday".
        /// </summary>
        public static string Saturday
        {
            get { return ResourceManager.GetString("Saturday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Sat".
        /// </summary>
        public static string Saturday3
        {
            get { return ResourceManager.GetString("Saturday3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Save".
        /// </summary>
        public static string Save
        {
            get { return ResourceManager.GetString("Save", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Schedules".
        /// </summary>
        public static string Schedules
        {
            get { return ResourceManager.GetString("Schedules", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The selected time is longer than this absence reason allows for employee".
        /// </summary>
        public static string SelectedLongerThanAllowedToBeAbleToUseThisAbsenceRatio
        {
            get { return ResourceManager.GetString("SelectedLongerThanAllowedToBeAbleToUseThisAbsenceRatio", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "September".
        /// </summary>
        public static string September
        {
            get { return ResourceManager.GetString("September", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Sep".
        /// </summary>
        public static string September3
        {
            get { return ResourceManager.GetString("September3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Service".
        /// </summary>
        public static string Service
        {
            get { return ResourceManager.GetString("Service", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Service schedules".
        /// </summary>
        public static string ServiceScales
        {
            get { return ResourceManager.GetString("ServiceScales", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Services".
        /// </summary>
        public static string Services
        {
            get { return ResourceManager.GetString("Services", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Shifts".
        /// </summary>
        public static string Shifts
        {
            get { return ResourceManager.GetString("Shifts", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Social security number".
        /// </summary>
        public static string SocialSecurity
        {
            get { return ResourceManager.GetString("SocialSecurity", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Start date".
        /// </summary>
        public static string StartDate
        {
            get { return ResourceManager.GetString("StartDate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Legend".
        /// </summary>
        public static string Subtitle
        {
            get { return ResourceManager.GetString("Subtitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Sunday".
        /// </summary>
        public static string Sunday
        {
            get { return ResourceManager.GetString("Sunday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Sun".
        /// </summary>
        public static string Sunday3
        {
            get { return ResourceManager.GetString("Sunday3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "{0}".
        /// </summary>
        public static string SystemAuditAction
        {
            get { return ResourceManager.GetString("SystemAuditAction", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Application closed: {0}".
        /// </summary>
        public static string SystemAuditAppClose
        {
            get { return ResourceManager.GetString("SystemAuditAppClose", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Application started: {0}".
        /// </summary>
        public static string SystemAuditAppStart
        {
            get { return ResourceManager.GetString("SystemAuditAppStart", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Created: {0}".
        /// </summary>
        public static string SystemAuditCreate
        {
            get { return ResourceManager.GetString("SystemAuditCreate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Deleted: {0}".
        /// </summary>
        public static string SystemAuditDelete
        {
            get { return ResourceManager.GetString("SystemAuditDelete", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Viewed: {0}".
        /// </summary>
        public static string SystemAuditRead
        {
            get { return ResourceManager.GetString("SystemAuditRead", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Updated: {0}".
        /// </summary>
        public static string SystemAuditUpdate
        {
            get { return ResourceManager.GetString("SystemAuditUpdate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "User logged in: {0}".
        /// </summary>
        public static string SystemAuditUserLogin
        {
            get { return ResourceManager.GetString("SystemAuditUserLogin", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Login failed: {0}".
        /// </summary>
        public static string SystemAuditUserLoginError
        {
            get { return ResourceManager.GetString("SystemAuditUserLoginError", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "User logged out: {0}".
        /// </summary>
        public static string SystemAuditUserLogout
        {
            get { return ResourceManager.GetString("SystemAuditUserLogout", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Task not found.".
        /// </summary>
        public static string TaskNotFound
        {
            get { return ResourceManager.GetString("TaskNotFound", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The task is not in this zone.".
        /// </summary>
        public static string TaskNotInZone
        {
            get { return ResourceManager.GetString("TaskNotInZone", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "There is no balance left to use this absence for employee".
        /// </summary>
        public static string TheEmployeeHasNoBalanceToUseThisAbsence
        {
            get { return ResourceManager.GetString("TheEmployeeHasNoBalanceToUseThisAbsence", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "No work schedule is defined for employee".
        /// </summary>
        public static string TheEmployeeHasNoDefinedWorkSchedule
        {
            get { return ResourceManager.GetString("TheEmployeeHasNoDefinedWorkSchedule", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The employee is inactive.".
        /// </summary>
        public static string TheEmployeeIsInactive
        {
            get { return ResourceManager.GetString("TheEmployeeIsInactive", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The expiry date of the A1 form is invalid.".
        /// </summary>
        public static string TheExpirationDateForFieldA1IsInvalid
        {
            get { return ResourceManager.GetString("TheExpirationDateForFieldA1IsInvalid", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The id is not valid.".
        /// </summary>
        public static string TheIdIsNotValid
        {
            get { return ResourceManager.GetString("TheIdIsNotValid", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The start date may not be after the end date.".
        /// </summary>
        public static string TheStartDateMayNotExceedTheEndDate
        {
            get { return ResourceManager.GetString("TheStartDateMayNotExceedTheEndDate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The table has no data.".
        /// </summary>
        public static string TheTableHasNoData
        {
            get { return ResourceManager.GetString("TheTableHasNoData", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "There are already vacations in this period of time for employee number".
        /// </summary>
        public static string ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployeeNumber
        {
            get { return ResourceManager.GetString("ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployeeNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Vacation days are already scheduled for another employee of the same department, employee number".
        /// </summary>
        public static string ThereAreAlreadyScheduledVacationDaysForAnotherEmployeeInTheSameDepartmentEmployeeNumber
        {
            get { return ResourceManager.GetString("ThereAreAlreadyScheduledVacationDaysForAnotherEmployeeInTheSameDepartmentEmployeeNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Thursday".
        /// </summary>
        public static string Thursday
        {
            get { return ResourceManager.GetString("Thursday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Thu".
        /// </summary>
        public static string Thursday3
        {
            get { return ResourceManager.GetString("Thursday3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Time".
        /// </summary>
        public static string Time
        {
            get { return ResourceManager.GetString("Time", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "To".
        /// </summary>
        public static string To
        {
            get { return ResourceManager.GetString("To", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Total".
        /// </summary>
        public static string Total
        {
            get { return ResourceManager.GetString("Total", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Total days".
        /// </summary>
        public static string TotalDays
        {
            get { return ResourceManager.GetString("TotalDays", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Total hours".
        /// </summary>
        public static string TotalHours
        {
            get { return ResourceManager.GetString("TotalHours", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Tuesday".
        /// </summary>
        public static string Tuesday
        {
            get { return ResourceManager.GetString("Tuesday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Tue".
        /// </summary>
        public static string Tuesday3
        {
            get { return ResourceManager.GetString("Tuesday3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Type".
        /// </summary>
        public static string Type
        {
            get { return ResourceManager.GetString("Type", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Unj. abs.".
        /// </summary>
        public static string UnjAbsence
        {
            get { return ResourceManager.GetString("UnjAbsence", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Unjustified absences".
        /// </summary>
        public static string UnjustifiedAbsences
        {
            get { return ResourceManager.GetString("UnjustifiedAbsences", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "User".
        /// </summary>
        public static string User
        {
            get { return ResourceManager.GetString("User", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "User not found.".
        /// </summary>
        public static string UserNotFound
        {
            get { return ResourceManager.GetString("UserNotFound", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Vacations by group".
        /// </summary>
        public static string VacationByGroup
        {
            get { return ResourceManager.GetString("VacationByGroup", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Vacations".
        /// </summary>
        public static string Vacations
        {
            get { return ResourceManager.GetString("Vacations", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Vacation days not allowed for employee".
        /// </summary>
        public static string VactionsDaysNotAllowed
        {
            get { return ResourceManager.GetString("VactionsDaysNotAllowed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "The day is validated, changes are not possible".
        /// </summary>
        public static string ValidatedDayItIsNotPossibleToMakeChanges
        {
            get { return ResourceManager.GetString("ValidatedDayItIsNotPossibleToMakeChanges", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Wednesday".
        /// </summary>
        public static string Wednesday
        {
            get { return ResourceManager.GetString("Wednesday", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Wed".
        /// </summary>
        public static string Wednesday3
        {
            get { return ResourceManager.GetString("Wednesday3", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "No schedule".
        /// </summary>
        public static string WithoutSchedule
        {
            get { return ResourceManager.GetString("WithoutSchedule", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Work hours".
        /// </summary>
        public static string WorkHours
        {
            get { return ResourceManager.GetString("WorkHours", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Work summary".
        /// </summary>
        public static string WorkSummary
        {
            get { return ResourceManager.GetString("WorkSummary", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Working days".
        /// </summary>
        public static string WorkingDays
        {
            get { return ResourceManager.GetString("WorkingDays", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Year".
        /// </summary>
        public static string Year
        {
            get { return ResourceManager.GetString("Year", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You are not allowed to access this page.".
        /// </summary>
        public static string YouAreNotAllowedToAccessThisPage
        {
            get { return ResourceManager.GetString("YouAreNotAllowedToAccessThisPage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You are trying to extend an absence to more than one day for employee".
        /// </summary>
        public static string YouAreTryingToEditAnAbsenceToMoreThanOneDay
        {
            get { return ResourceManager.GetString("YouAreTryingToEditAnAbsenceToMoreThanOneDay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You are trying to extend a vacation to more than one day for employee".
        /// </summary>
        public static string YouAreTryingToEditYourVacationToIncludeMoreThanOneDay
        {
            get { return ResourceManager.GetString("YouAreTryingToEditYourVacationToIncludeMoreThanOneDay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You do not have a valid fitness record.".
        /// </summary>
        public static string YouDoNotHaveAValidFitnessRecord
        {
            get { return ResourceManager.GetString("YouDoNotHaveAValidFitnessRecord", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You have to choose a line to delete.".
        /// </summary>
        public static string YouHaveToChooseALineToDelete
        {
            get { return ResourceManager.GetString("YouHaveToChooseALineToDelete", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You have to select at least one day for employee".
        /// </summary>
        public static string YouHaveToSelectAtLeastOneDay
        {
            get { return ResourceManager.GetString("YouHaveToSelectAtLeastOneDay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "You must select at least one employee.".
        /// </summary>
        public static string YouMustSelectAtLeastOneEmployee
        {
            get { return ResourceManager.GetString("YouMustSelectAtLeastOneEmployee", resourceCulture); }
        }

        /// <summary>
        /// Looks up a text like "Your citizen card has expired.".
        /// </summary>
        public static string YourCitizenshipCardHasExpired
        {
            get { return ResourceManager.GetString("YourCitizenshipCardHasExpired", resourceCulture); }
        }
    }
}
