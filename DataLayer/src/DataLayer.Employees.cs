/*
 * Reads and writes employees and the data linked to them: departments, dated profile periods,
 * career functions, superiors, RFID cards, cost-centre allocations, roles and functions, and zones
 * with their geofences. The personal columns named in EncryptedEmployeeColumns are encrypted with
 * CryptorEngine in AddOrUpdateEmployee. DecryptEmployeeColumns decrypts them in place after
 * getEmployee and getAllEmployeesDetails; the other employee queries select none of them. Soft
 * deletion is read from deletedAt and disabling from enable. Dated periods are compared by day,
 * with the time dropped through CAST AS date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace DataLayer
{
    /// <summary>
    /// Employees and what hangs on them: departments, profiles, careers, superiors, cards, cost
    /// centres, roles and zones.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>
        /// Employee columns stored encrypted (the *Decrypt properties of EmployeeDto). They are
        /// decrypted when read here and encrypted when written here.
        /// </summary>
        private static readonly string[] EncryptedEmployeeColumns =
        {
            "address", "bloodType", "companyEmail", "companyMobilePhone", "companyName", "companyPhone",
            "dateBirth", "dependenceNumber", "emergencyName1", "emergencyName2", "emergencyPhone1",
            "emergencyPhone2", "exitDate", "fiscalNumber", "identityTicketDate", "identityTicket",
            "joinDate", "notes", "numberProfessionalSituation", "passportNumber", "personalEmail",
            "personalHousePhone", "personalMobilePhone", "postalCode", "publicFunctionJoinDate", "socialSecurity"
        };

        #region Employees

        /// <summary>
        /// One employee with every column of Employees, the encrypted ones decrypted. With
        /// includeDisabled false a disabled employee is not returned.
        /// </summary>
        public DataTable getEmployee(string idEmployee, bool includeDisabled)
        {
            // e.* brings every column, including the encrypted ones. The @includeDisabled = 1 OR
            // e.enable = 1 test lets one statement serve both modes: with false only rows with
            // enable = 1 pass.
            DataTable table = Query(@"
                SELECT e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                    AND e.idEmployees = @idEmployees
                    AND (@includeDisabled = 1 OR e.enable = 1)",
                IdParam("@idEmployees", idEmployee),
                BitParam("@includeDisabled", includeDisabled));
            // Must run before the table leaves this method, because the stored text of those
            // columns is ciphertext and callers expect plain values.
            DecryptEmployeeColumns(table);
            return table;
        }

        /// <summary>
        /// Employees with their department name. includeDisabled keeps disabled employees;
        /// onlyUserDepartments limits the list to the departments linked to idUser in
        /// UsersDepartment.
        /// </summary>
        public DataTable getAllEmployeesDetails(string idUser, bool includeDisabled, bool onlyUserDepartments)
        {
            // The INNER JOIN drops employees whose idDepartment matches no Department row. With
            // onlyUserDepartments false the subquery is short-circuited and idUser has no effect.
            // Rows are ordered by employee number.
            DataTable table = Query(@"
                SELECT e.*, d.name AS depName
                FROM Employees e
                INNER JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.deletedAt IS NULL
                    AND (@includeDisabled = 1 OR e.enable = 1)
                    AND (@onlyUserDepartments = 0 OR e.idDepartment IN (
                        SELECT ud.idDepartment FROM UsersDepartment ud WHERE ud.deletedAt IS NULL AND ud.idUsers = @idUsers))
                ORDER BY e.number",
                IdParam("@idUsers", idUser),
                BitParam("@includeDisabled", includeDisabled),
                BitParam("@onlyUserDepartments", onlyUserDepartments));
            // Same in-place decryption as getEmployee, applied to every row of the list.
            DecryptEmployeeColumns(table);
            return table;
        }

        /// <summary>Live employees whose payroll number (rhEmployeeNumber) is the one given.</summary>
        public DataTable GetEmployeeFromRHNumber(string rhEmployeeNumber)
        {
            // The number is trimmed, and null becomes empty. Several employees can share a payroll
            // number, so enabled ones come first (enable 1 sorts before 0), then by number.
            return Query(@"
                SELECT e.idEmployees, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, e.idProfile, e.enable
                FROM Employees e
                WHERE e.deletedAt IS NULL AND e.rhEmployeeNumber = @rhEmployeeNumber
                ORDER BY e.enable DESC, e.number",
                TextParam("@rhEmployeeNumber", (rhEmployeeNumber ?? string.Empty).Trim()));
        }

        /// <summary>
        /// The employee with this number. Disabled employees are left out unless includeDisabled;
        /// with onlyWithUser only employees that have a live user account are returned.
        /// </summary>
        public DataTable GetEmployeeFromNumber(int number, bool includeDisabled = false, bool onlyWithUser = false)
        {
            // With onlyWithUser true, an employee passes only if at least one live Users row
            // points to it. Both flags default to false, so the plain call returns an enabled
            // employee with or without an account.
            return Query(@"
                SELECT e.idEmployees, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, e.idProfile, e.enable
                FROM Employees e
                WHERE e.deletedAt IS NULL
                    AND e.number = @number
                    AND (@includeDisabled = 1 OR e.enable = 1)
                    AND (@onlyWithUser = 0 OR EXISTS (SELECT 1 FROM Users u WHERE u.deletedAt IS NULL AND u.idEmployees = e.idEmployees))",
                IntParam("@number", number),
                BitParam("@includeDisabled", includeDisabled),
                BitParam("@onlyWithUser", onlyWithUser));
        }

        /// <summary>The employee enrolled on the devices with this number (deviceNumber).</summary>
        public DataTable GetEmployeeFromDeviceNumber(int deviceNumber, bool includeDisabled)
        {
            // deviceNumber is compared, not number. AddOrUpdateEmployee copies number into
            // deviceNumber only when inserting, so the two can differ after a number change.
            return Query(@"
                SELECT e.idEmployees, e.number, e.name, e.deviceNumber, e.idDepartment
                FROM Employees e
                WHERE e.deletedAt IS NULL
                    AND e.deviceNumber = @deviceNumber
                    AND (@includeDisabled = 1 OR e.enable = 1)",
                IntParam("@deviceNumber", deviceNumber),
                BitParam("@includeDisabled", includeDisabled));
        }

        /// <summary>
        /// The enabled employee holding the card with this number. Cards of employees that are
        /// also users are included; the name says the user account is not required.
        /// </summary>
        public DataTable GetEmployeeFromCardNumberWithoutUser(string cardNumber)
        {
            // Card, link and employee must all be live and the employee enabled; the card's own
            // enable flag is not tested. The card number is trimmed, and a number present on more
            // than one card gives more than one row.
            return Query(@"
                SELECT e.idEmployees, e.number, e.name, r.idRfidCards, r.number AS cardNumber
                FROM RfidCards r
                INNER JOIN EmployeesRfidCards er ON er.idRfidCards = r.idRfidCards
                INNER JOIN Employees e ON e.idEmployees = er.idEmployees
                WHERE r.deletedAt IS NULL AND er.deletedAt IS NULL AND e.deletedAt IS NULL
                    AND e.enable = 1
                    AND r.number = @cardNumber",
                TextParam("@cardNumber", (cardNumber ?? string.Empty).Trim()));
        }

        /// <summary>
        /// Live, enabled employees of exactly this department, ordered by number. Departments below
        /// it through idFather are not included.
        /// </summary>
        public DataTable GetEmployeesByDep(string idDepartment)
        {
            return Query(@"
                SELECT e.idEmployees, e.number, e.name, e.rhEmployeeNumber, e.idDepartment
                FROM Employees e
                WHERE e.deletedAt IS NULL AND e.enable = 1 AND e.idDepartment = @idDepartment
                ORDER BY e.number",
                IdParam("@idDepartment", idDepartment));
        }

        /// <summary>
        /// The employee's department with its code and idFather.
        /// </summary>
        public DataTable GetEmployeeDepartment(string idEmployee)
        {
            // Returns an empty table when the employee or its department is soft-deleted, or when
            // the id matches nothing.
            return Query(@"
                SELECT d.idDepartment, d.name, d.code, d.idFather
                FROM Employees e
                INNER JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE e.deletedAt IS NULL AND d.deletedAt IS NULL AND e.idEmployees = @idEmployees",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>
        /// Inserts the employee when id is "0" (or not an id), otherwise updates it. Returns the
        /// employee's id, or "-1" when the write fails (logged). The personal columns listed in
        /// EncryptedEmployeeColumns are stored encrypted. The second passportNumber,
        /// passportCountry and identityTicketCity slots and the last argument are accepted as the
        /// callers pass them (0, "1", 0, "") and are not stored.
        /// </summary>
        public string AddOrUpdateEmployee(int number, string name, int gender, int deficiency, DateTime dateBirth,
            string idDepartment, string fiscalNumber, string identityTicket, DateTime identityTicketDate,
            string identityTicketCity, string passportNumber, string passportCountry, DateTime joinDate,
            string nationality, string address, string postalCode, string companyMobilePhone, string city,
            string country, string personalHousePhone, string personalMobilePhone, string personalEmail,
            string companyPhone, string companyEmail, string password, string photo, string emergencyName1,
            string emergencyPhone1, string emergencyName2, string emergencyPhone2, string bloodType, bool active,
            string notes, string id, bool isAdmin, string idProfile, string socialSecurity, string idAcademicDegree,
            string workType, string deviceName, int devicePrivilege, string minWeekHours, string rhEmployeeNumber,
            string activeDirName, int hoursPackage, int maritalStatus, string vigilantNumber, string nib,
            int typeID1, int typeID2, int dependenceNumber, string initials, int passportNumberSlot,
            string passportCountrySlot, int identityTicketCitySlot, string nib2, string nib3, string nib4,
            string workCity, bool ignoreHolidays, DateTime publicFunctionJoinDate, string professionalSituation,
            string numberProfessionalSituation, bool ignoreExtraHours, bool disableHolidaysHours,
            int idTypeOrganismPublic, int nationalServices, int minWeekHoursIntermittent, bool isIntermittent,
            bool isResearcher, string prefix, bool getGettingMoreFoodSubsidy,
            bool calcVacationsExcessFromScheduleChange, string companyNumber, string idCostCenter,
            string pharmaceuticalAssociationRegistrationNumber, string pharmaceuticalAssociationProfessionalCard,
            string insuranceType, string insuranceCompany, string insurancePolicy, DateTime insuranceStartDate,
            DateTime insuranceEndDate, DateTime exitDate, DateTime a1, bool differentTypeExtraHours,
            bool dislocated, string measure, string measureDescription, string humanResourcesArea,
            string humanResourcesAreaDescription, string humanResourcesSubarea,
            string humanResourcesSubareaDescription, string employeeGroup, string employeeGroupDescription,
            string employeeSubgroup, string employeeSubgroupDescription, string processingArea,
            string processingAreaDescription, string position, string positionDescription, string profession,
            string professionDescription, bool isPensioner, bool isDeceased, bool isConvictedOffender,
            string ibanCompensation, bool convertRemainingVacationDays, bool validateRemainingVacationDays,
            string lastSlot)
        {
            // Everything runs in one try, so an exception from parameter building, encryption or
            // the write itself is logged below and reported as "-1".
            try
            {
                // An id that does not parse as a GUID, such as "0", or that parses to Guid.Empty,
                // creates a new employee. Any other valid GUID takes the update path, even when no
                // row has that key, and then zero rows give "-1".
                bool isNew = !Guid.TryParse((id ?? string.Empty).Trim(), out Guid idEmployees) || idEmployees == Guid.Empty;
                if (isNew)
                {
                    // The key is made here so the insert can use it and the method can return it.
                    idEmployees = Guid.NewGuid();
                }

                // Column name and value, in the order they are written.
                var values = new List<KeyValuePair<string, SqlParameter>>();
                // Keeping each column name with its parameter means the INSERT column list, the
                // VALUES list and the UPDATE SET list are all built from the same pairs and stay
                // in step.
                void Add(string column, SqlParameter parameter)
                {
                    values.Add(new KeyValuePair<string, SqlParameter>(column, parameter));
                }
                // A null becomes empty text before encryption, so these columns receive an
                // encrypted empty string rather than NULL.
                string Secret(string text) => CryptorEngine.Encrypt(text ?? string.Empty);
                // Dates are turned into text by SharedUtils.DateTimeToString and then encrypted,
                // so these columns hold text. Reading them back through DecryptEmployeeColumns
                // gives that text, not a DateTime.
                string SecretDate(DateTime date) => CryptorEngine.Encrypt(SharedUtils.DateTimeToString(date));

                Add("number", IntParam("@number", number));
                // deviceNumber is written only on insert. On update it is missing from the SET
                // list, so an existing device number is kept even when number changes.
                if (isNew)
                {
                    // A new employee is enrolled on the devices under the same number.
                    Add("deviceNumber", IntParam("@deviceNumber", number));
                }
                Add("name", TextParam("@name", name));
                Add("gender", IntParam("@gender", gender));
                Add("deficiency", IntParam("@deficiency", deficiency));
                Add("dateBirth", TextParam("@dateBirth", SecretDate(dateBirth)));
                Add("idDepartment", IdParam("@idDepartment", idDepartment));
                Add("fiscalNumber", TextParam("@fiscalNumber", Secret(fiscalNumber)));
                Add("identityTicket", TextParam("@identityTicket", Secret(identityTicket)));
                Add("identityTicketDate", TextParam("@identityTicketDate", SecretDate(identityTicketDate)));
                Add("identityTicketCity", IdParam("@identityTicketCity", identityTicketCity));
                Add("passportNumber", TextParam("@passportNumber", Secret(passportNumber)));
                Add("passportCountry", IdParam("@passportCountry", passportCountry));
                Add("joinDate", TextParam("@joinDate", SecretDate(joinDate)));
                Add("nationality", IdParam("@nationality", nationality));
                Add("address", TextParam("@address", Secret(address)));
                Add("postalCode", TextParam("@postalCode", Secret(postalCode)));
                Add("companyMobilePhone", TextParam("@companyMobilePhone", Secret(companyMobilePhone)));
                Add("city", TextParam("@city", city));
                Add("country", IdParam("@country", country));
                Add("personalHousePhone", TextParam("@personalHousePhone", Secret(personalHousePhone)));
                Add("personalMobilePhone", TextParam("@personalMobilePhone", Secret(personalMobilePhone)));
                Add("personalEmail", TextParam("@personalEmail", Secret(personalEmail)));
                Add("companyPhone", TextParam("@companyPhone", Secret(companyPhone)));
                Add("companyEmail", TextParam("@companyEmail", Secret(companyEmail)));
                Add("password", TextParam("@password", password));
                Add("photo", TextParam("@photo", photo));
                Add("emergencyName1", TextParam("@emergencyName1", Secret(emergencyName1)));
                Add("emergencyPhone1", TextParam("@emergencyPhone1", Secret(emergencyPhone1)));
                Add("emergencyName2", TextParam("@emergencyName2", Secret(emergencyName2)));
                Add("emergencyPhone2", TextParam("@emergencyPhone2", Secret(emergencyPhone2)));
                Add("bloodType", TextParam("@bloodType", Secret(bloodType)));
                Add("enable", BitParam("@enable", active));
                Add("notes", TextParam("@notes", Secret(notes)));
                Add("isAdmin", BitParam("@isAdmin", isAdmin));
                Add("idProfile", IdParam("@idProfile", idProfile));
                Add("socialSecurity", TextParam("@socialSecurity", Secret(socialSecurity)));
                Add("idAcademicDegree", IdParam("@idAcademicDegree", idAcademicDegree));
                Add("workType", TextParam("@workType", workType));
                Add("deviceName", TextParam("@deviceName", deviceName));
                Add("devicePrivilege", IntParam("@devicePrivilege", devicePrivilege));
                Add("minWeekHours", TextParam("@minWeekHours", minWeekHours));
                Add("rhEmployeeNumber", TextParam("@rhEmployeeNumber", rhEmployeeNumber));
                Add("activeDirName", TextParam("@activeDirName", activeDirName));
                // These two ints are stored as text, e.g. 40 is written as "40".
                Add("hoursPackage", TextParam("@hoursPackage", hoursPackage.ToString()));
                Add("maritalStatus", TextParam("@maritalStatus", maritalStatus.ToString()));
                // vigilantNumber arrives as text and is converted by SharedUtils.GetInt before
                // being written as an int.
                Add("vigilantNumber", IntParam("@vigilantNumber", SharedUtils.GetInt(vigilantNumber)));
                Add("nib", TextParam("@nib", nib));
                Add("typeID1", IntParam("@typeID1", typeID1));
                Add("typeID2", IntParam("@typeID2", typeID2));
                // The int is turned into text before encryption, e.g. 2 is encrypted as "2". The
                // column therefore decrypts to text.
                Add("dependenceNumber", TextParam("@dependenceNumber", Secret(dependenceNumber.ToString())));
                Add("initials", TextParam("@initials", initials));
                Add("nib2", TextParam("@nib2", nib2));
                Add("nib3", TextParam("@nib3", nib3));
                Add("nib4", TextParam("@nib4", nib4));
                Add("workCity", IdParam("@workCity", workCity));
                Add("ignoreHolidays", BitParam("@ignoreHolidays", ignoreHolidays));
                Add("publicFunctionJoinDate", TextParam("@publicFunctionJoinDate", SecretDate(publicFunctionJoinDate)));
                Add("professionalSituation", TextParam("@professionalSituation", professionalSituation));
                Add("numberProfessionalSituation", TextParam("@numberProfessionalSituation", Secret(numberProfessionalSituation)));
                Add("ignoreExtraHours", BitParam("@ignoreExtraHours", ignoreExtraHours));
                Add("disableHolidaysHours", BitParam("@disableHolidaysHours", disableHolidaysHours));
                Add("idTypeOrganismPublic", IntParam("@idTypeOrganismPublic", idTypeOrganismPublic));
                Add("nationalServices", IntParam("@nationalServices", nationalServices));
                Add("minWeekHoursIntermittent", IntParam("@minWeekHoursIntermittent", minWeekHoursIntermittent));
                Add("isIntermittent", BitParam("@isIntermittent", isIntermittent));
                Add("isResearcher", BitParam("@isResearcher", isResearcher));
                Add("prefix", TextParam("@prefix", prefix));
                Add("getGettingMoreFoodSubsidy", BitParam("@getGettingMoreFoodSubsidy", getGettingMoreFoodSubsidy));
                Add("calcVacationsExcessFromScheduleChange", BitParam("@calcVacationsExcessFromScheduleChange", calcVacationsExcessFromScheduleChange));
                Add("companyNumber", TextParam("@companyNumber", companyNumber));
                Add("idCostCenter", IdParam("@idCostCenter", idCostCenter));
                Add("pharmaceuticalAssociationRegistrationNumber", TextParam("@pharmaceuticalAssociationRegistrationNumber", pharmaceuticalAssociationRegistrationNumber));
                Add("pharmaceuticalAssociationProfessionalCard", TextParam("@pharmaceuticalAssociationProfessionalCard", pharmaceuticalAssociationProfessionalCard));
                Add("insuranceType", TextParam("@insuranceType", insuranceType));
                Add("insuranceCompany", TextParam("@insuranceCompany", insuranceCompany));
                Add("insurancePolicy", TextParam("@insurancePolicy", insurancePolicy));
                // The insurance dates and a1 go in as plain DateParam values. Only the dates
                // listed in EncryptedEmployeeColumns are encrypted.
                Add("insuranceStartDate", DateParam("@insuranceStartDate", insuranceStartDate));
                Add("insuranceEndDate", DateParam("@insuranceEndDate", insuranceEndDate));
                // exitDate is one of the encrypted columns, so it is stored as encrypted text like
                // dateBirth and joinDate.
                Add("exitDate", TextParam("@exitDate", SecretDate(exitDate)));
                Add("a1", DateParam("@a1", a1));
                Add("differentTypeExtraHours", BitParam("@differentTypeExtraHours", differentTypeExtraHours));
                Add("dislocated", BitParam("@dislocated", dislocated));
                Add("measure", TextParam("@measure", measure));
                Add("measureDescription", TextParam("@measureDescription", measureDescription));
                Add("humanResourcesArea", TextParam("@humanResourcesArea", humanResourcesArea));
                Add("humanResourcesAreaDescription", TextParam("@humanResourcesAreaDescription", humanResourcesAreaDescription));
                Add("humanResourcesSubarea", TextParam("@humanResourcesSubarea", humanResourcesSubarea));
                Add("humanResourcesSubareaDescription", TextParam("@humanResourcesSubareaDescription", humanResourcesSubareaDescription));
                Add("employeeGroup", TextParam("@employeeGroup", employeeGroup));
                Add("employeeGroupDescription", TextParam("@employeeGroupDescription", employeeGroupDescription));
                Add("employeeSubgroup", TextParam("@employeeSubgroup", employeeSubgroup));
                Add("employeeSubgroupDescription", TextParam("@employeeSubgroupDescription", employeeSubgroupDescription));
                Add("processingArea", TextParam("@processingArea", processingArea));
                Add("processingAreaDescription", TextParam("@processingAreaDescription", processingAreaDescription));
                Add("position", TextParam("@position", position));
                Add("positionDescription", TextParam("@positionDescription", positionDescription));
                Add("profession", TextParam("@profession", profession));
                Add("professionDescription", TextParam("@professionDescription", professionDescription));
                Add("isPensioner", BitParam("@isPensioner", isPensioner));
                Add("isDeceased", BitParam("@isDeceased", isDeceased));
                Add("isConvictedOffender", BitParam("@isConvictedOffender", isConvictedOffender));
                Add("ibanCompensation", TextParam("@ibanCompensation", ibanCompensation));
                Add("convertRemainingVacationDays", BitParam("@convertRemainingVacationDays", convertRemainingVacationDays));
                Add("validateRemainingVacationDays", BitParam("@validateRemainingVacationDays", validateRemainingVacationDays));

                // @idEmployees and @now are referenced by the fixed part of both statements rather
                // than by the pairs, so they are added first. Parameters are matched by name, so
                // their order does not affect the SQL.
                var parameters = new List<SqlParameter> { GuidParam("@idEmployees", idEmployees), NowParam() };
                var columns = new List<string>();
                foreach (var value in values)
                {
                    columns.Add(value.Key);
                    parameters.Add(value.Value);
                }

                // Column names come only from the literals above; every value travels as a
                // parameter.
                string sql;
                if (isNew)
                {
                    // e.g. "INSERT INTO Employees (idEmployees, createdAt, number, deviceNumber,
                    // name, …) VALUES (@idEmployees, @now, @number, @deviceNumber, @name, …)".
                    sql = "INSERT INTO Employees (idEmployees, createdAt, " + string.Join(", ", columns) + ") VALUES (@idEmployees, @now, "
                        + string.Join(", ", values.ConvertAll(v => v.Value.ParameterName)) + ")";
                }
                else
                {
                    // Every listed column is overwritten on each update. The caller must pass the
                    // employee's full current data, because a field left empty replaces the stored
                    // value.
                    sql = "UPDATE Employees SET updatedAt = @now, "
                        + string.Join(", ", values.ConvertAll(v => v.Key + " = " + v.Value.ParameterName))
                        + " WHERE idEmployees = @idEmployees";
                }

                // Execute returns the affected row count: 1 gives the id text, and 0, as for an
                // unknown key on update, gives "-1".
                int rows = Execute(sql, parameters.ToArray());
                return rows > 0 ? idEmployees.ToString() : "-1";
            }
            catch (Exception ex)
            {
                // The error is logged with the method name and the exception; callers only see
                // "-1".
                AppLog.Log.Error(LogPrefix() + "AddOrUpdateEmployee: " + ex.Message, ex);
                return "-1";
            }
        }

        /// <summary>Disables the employee (enable = 0).</summary>
        public void inactiveEmployee(string idEmployee)
        {
            // Only the flag changes, so the employee is still returned by the queries that take
            // includeDisabled true.
            Execute(@"
                UPDATE Employees SET enable = 0, updatedAt = @now
                WHERE idEmployees = @idEmployees AND deletedAt IS NULL",
                KeyParam("@idEmployees", idEmployee), NowParam());
        }

        /// <summary>
        /// Moves the employee to another department by key. A soft-deleted employee is not matched,
        /// and the row count is not returned.
        /// </summary>
        public void ChangeEmployeeDepartment(string idEmployee, string idDepartment)
        {
            // Only idDepartment and updatedAt change; profile and cost-centre rows are left as
            // they are.
            Execute(@"
                UPDATE Employees SET idDepartment = @idDepartment, updatedAt = @now
                WHERE idEmployees = @idEmployees AND deletedAt IS NULL",
                KeyParam("@idEmployees", idEmployee), KeyParam("@idDepartment", idDepartment), NowParam());
        }

        /// <summary>Sets the employee's current profile. Returns the rows changed, or -1 on failure.</summary>
        public int ChangeEmployeeProfile(string idEmployee, string idProfile)
        {
            // Both ids are parsed before any SQL runs, so "0" or empty text returns -1 without
            // touching the database.
            if (!Guid.TryParse(idEmployee, out _) || !Guid.TryParse(idProfile, out _))
            {
                return -1;
            }
            // Only Employees.idProfile changes. The dated EmployeeProfile periods that
            // GetEmployeeProfile reads are untouched, so a date lookup also needs a period added
            // with addEmployeeProfile.
            return TryExecute(@"
                UPDATE Employees SET idProfile = @idProfile, updatedAt = @now
                WHERE idEmployees = @idEmployees AND deletedAt IS NULL",
                IdParam("@idEmployees", idEmployee), IdParam("@idProfile", idProfile), NowParam());
        }

        #endregion

        #region Profiles

        /// <summary>
        /// The profile the employee has on that day (EmployeeProfile, days compared without
        /// time), or "-1" when there is none.
        /// </summary>
        public string GetEmployeeProfile(string idEmployee, DateTime date)
        {
            // Uses the dated periods, not Employees.idProfile.
            DataTable table = getEmployeeProfileByDate(idEmployee, date);
            // A null or empty table means no live period covers the day.
            if (table == null || table.Rows.Count == 0)
            {
                return "-1";
            }
            // The first row is the period with the latest dataInit, so when periods overlap the
            // most recently started one wins.
            return table.Rows[0]["idProfile"].ToString();
        }

        /// <summary>The employee's profile periods that cover the day, latest start first.</summary>
        public DataTable getEmployeeProfileByDate(string idEmployee, DateTime date)
        {
            // Both bounds are inclusive and compared by day. A period whose dataInit and dataEnd
            // fall on the same day covers that day at any hour. A soft-deleted Profile row also
            // hides the period.
            return Query(@"
                SELECT ep.idEmployeeProfile, ep.idEmployee, ep.idProfile, ep.dataInit, ep.dataEnd, p.name, p.code
                FROM EmployeeProfile ep
                INNER JOIN Profile p ON p.idProfile = ep.idProfile
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL
                    AND ep.idEmployee = @idEmployee
                    AND CAST(ep.dataInit AS date) <= CAST(@date AS date)
                    AND CAST(ep.dataEnd AS date) >= CAST(@date AS date)
                ORDER BY ep.dataInit DESC",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        /// <summary>
        /// Adds a profile period without checking for overlaps. Through GetEmployeeProfile an
        /// overlapping period only takes effect on days where its dataInit is later than the
        /// other's.
        /// </summary>
        public void addEmployeeProfile(string idEmployee, string idProfile, DateTime dataInit, DateTime dataEnd)
        {
            // A fresh key per call; the id text is passed through KeyParam.
            Execute(@"
                INSERT INTO EmployeeProfile (idEmployeeProfile, idEmployee, idProfile, dataInit, dataEnd, createdAt)
                VALUES (@id, @idEmployee, @idProfile, @dataInit, @dataEnd, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idEmployee", idEmployee), KeyParam("@idProfile", idProfile),
                DateParam("@dataInit", dataInit), DateParam("@dataEnd", dataEnd), NowParam());
        }

        /// <summary>
        /// Every profile period of the employee with the payroll number and the profile code, as
        /// the SAP scale-change file writes them (rhEmployeeNumber, dataInit, dataEnd, code).
        /// </summary>
        public DataTable GetEmployeeAllProfilesSAP(string idEmployee)
        {
            // Oldest period first, the reverse of getEmployeeProfileByDate, with the employee's
            // payroll number and the profile code on each row.
            return Query(@"
                SELECT e.rhEmployeeNumber, e.number, e.name, ep.idProfile, ep.dataInit, ep.dataEnd, p.code, p.name AS profileName
                FROM EmployeeProfile ep
                INNER JOIN Profile p ON p.idProfile = ep.idProfile
                INNER JOIN Employees e ON e.idEmployees = ep.idEmployee
                WHERE ep.deletedAt IS NULL AND p.deletedAt IS NULL AND e.deletedAt IS NULL
                    AND ep.idEmployee = @idEmployee
                ORDER BY ep.dataInit",
                IdParam("@idEmployee", idEmployee));
        }

        /// <summary>
        /// Looks up a live profile by code.
        /// </summary>
        public DataTable GetProfilebyCode(string code)
        {
            // The code is compared exactly as given, without the trimming the department and city
            // lookups apply.
            return Query(@"
                SELECT p.idProfile, p.name, p.code, p.description
                FROM Profile p
                WHERE p.deletedAt IS NULL AND p.code = @code",
                TextParam("@code", code));
        }

        /// <summary>
        /// The enabled employees that have the profile on the day, limited to the departments
        /// linked to idUser in UsersDepartment when the user has such links.
        /// </summary>
        public DataTable GetAllProfileEmployees(string idProfile, string idUser, DateTime date)
        {
            // UserDepartmentsCondition supplies SQL text built on e.idDepartment, and @idUsers is
            // given here for it. The other filters keep live, enabled employees whose period for
            // this profile covers the day.
            return Query(@"
                SELECT e.idEmployees, e.number, e.name, e.idDepartment
                FROM EmployeeProfile ep
                INNER JOIN Employees e ON e.idEmployees = ep.idEmployee
                WHERE ep.deletedAt IS NULL AND e.deletedAt IS NULL AND e.enable = 1
                    AND ep.idProfile = @idProfile
                    AND CAST(ep.dataInit AS date) <= CAST(@date AS date)
                    AND CAST(ep.dataEnd AS date) >= CAST(@date AS date)
                    AND " + UserDepartmentsCondition("e.idDepartment") + @"
                ORDER BY e.number",
                IdParam("@idProfile", idProfile), IdParam("@idUsers", idUser), DateParam("@date", date));
        }

        #endregion

        #region Departments, cities, careers

        /// <summary>
        /// Looks up a live department by code.
        /// </summary>
        public DataTable getDepartmentByCode(string code)
        {
            // The code is trimmed and null becomes empty, so " A1 " matches "A1". Case sensitivity
            // follows the database collation.
            return Query(@"
                SELECT d.idDepartment, d.name, d.code, d.idFather
                FROM Department d
                WHERE d.deletedAt IS NULL AND d.code = @code",
                TextParam("@code", (code ?? string.Empty).Trim()));
        }

        /// <summary>
        /// Looks up a live department by its exact trimmed name.
        /// </summary>
        public DataTable GetDepartmentDataTableByName(string name)
        {
            // Several departments may share a name, so more than one row can come back.
            return Query(@"
                SELECT d.idDepartment, d.name, d.code, d.idFather
                FROM Department d
                WHERE d.deletedAt IS NULL AND d.name = @name",
                TextParam("@name", (name ?? string.Empty).Trim()));
        }

        /// <summary>
        /// Looks up a live city by its exact trimmed name.
        /// </summary>
        public DataTable getCitiesByName(string name)
        {
            return Query(@"
                SELECT c.idCity, c.name
                FROM City c
                WHERE c.deletedAt IS NULL AND c.name = @name",
                TextParam("@name", (name ?? string.Empty).Trim()));
        }

        /// <summary>
        /// Looks up a live career function by its exact trimmed name; getCareerFunctionsByName and
        /// addCareerFunctions together form a find-or-add pair.
        /// </summary>
        public DataTable getCareerFunctionsByName(string name)
        {
            return Query(@"
                SELECT cf.idCareerFunction, cf.name
                FROM CareerFunction cf
                WHERE cf.deletedAt IS NULL AND cf.name = @name",
                TextParam("@name", (name ?? string.Empty).Trim()));
        }

        /// <summary>Adds a career function with this name and returns its id, or "-1" on failure.</summary>
        public string addCareerFunctions(string name)
        {
            // Made before the insert so it can be returned.
            Guid id = Guid.NewGuid();
            // Inserts without checking the name. Calling getCareerFunctionsByName first avoids two
            // functions with the same name.
            int rows = TryExecute(@"
                INSERT INTO CareerFunction (idCareerFunction, name, createdAt)
                VALUES (@id, @name, @now)",
                GuidParam("@id", id), TextParam("@name", (name ?? string.Empty).Trim()), NowParam());
            // A positive row count gives the new id text; otherwise "-1".
            return rows > 0 ? id.ToString() : "-1";
        }

        /// <summary>
        /// The employee's career periods with the function names, oldest startDate first.
        /// </summary>
        public DataTable GetEmployeeCareerFunction(string idEmployee)
        {
            return Query(@"
                SELECT ecf.idEmployeeCareerFunction, ecf.idEmployee, ecf.idCareerFunction, ecf.startDate, ecf.endDate, cf.name
                FROM EmployeeCareerFunction ecf
                INNER JOIN CareerFunction cf ON cf.idCareerFunction = ecf.idCareerFunction
                WHERE ecf.deletedAt IS NULL AND cf.deletedAt IS NULL AND ecf.idEmployee = @idEmployee
                ORDER BY ecf.startDate",
                IdParam("@idEmployee", idEmployee));
        }

        /// <summary>
        /// Adds one career period; dates are stored as given, and overlaps with earlier periods are
        /// not checked.
        /// </summary>
        public void addEmployeeCareerFunction(string idEmployee, string idCareerFunction, DateTime startDate, DateTime endDate)
        {
            Execute(@"
                INSERT INTO EmployeeCareerFunction (idEmployeeCareerFunction, idEmployee, idCareerFunction, startDate, endDate, createdAt)
                VALUES (@id, @idEmployee, @idCareerFunction, @startDate, @endDate, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idEmployee", idEmployee), KeyParam("@idCareerFunction", idCareerFunction),
                DateParam("@startDate", startDate), DateParam("@endDate", endDate), NowParam());
        }

        #endregion

        #region Superiors

        /// <summary>The employee's superiors (EmployeeSuperior rows of the employee).</summary>
        public DataTable GetEmployeeSuperior(string idEmployee)
        {
            // Ordered by level, so the lowest level comes first.
            return Query(@"
                SELECT es.idEmployeeSuperior, es.idEmployees, es.idEmployeesSuperior, es.level, es.typeOfLevel
                FROM EmployeeSuperior es
                WHERE es.deletedAt IS NULL AND es.idEmployees = @idEmployees
                ORDER BY es.level",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>
        /// Adds one superior link with its level and typeOfLevel.
        /// </summary>
        public void addEmployeeSuperior(string idEmployee, string idEmployeeSuperior, int level, string typeOfLevel)
        {
            // A fresh key per call, and no duplicate check: the same superior at the same level
            // can be added twice.
            Execute(@"
                INSERT INTO EmployeeSuperior (idEmployeeSuperior, idEmployees, idEmployeesSuperior, level, typeOfLevel, createdAt)
                VALUES (@id, @idEmployees, @idEmployeesSuperior, @level, @typeOfLevel, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idEmployees", idEmployee), KeyParam("@idEmployeesSuperior", idEmployeeSuperior),
                IntParam("@level", level), TextParam("@typeOfLevel", typeOfLevel), NowParam());
        }

        /// <summary>Removes every superior of the employee.</summary>
        public void DeleteEmployeeSuperior(string idEmployee)
        {
            // Soft-deletes all of the employee's superiors at once. Replacing the list means
            // calling this and then addEmployeeSuperior for each new superior.
            Execute(@"
                UPDATE EmployeeSuperior SET deletedAt = @now
                WHERE idEmployees = @idEmployees AND deletedAt IS NULL",
                KeyParam("@idEmployees", idEmployee), NowParam());
        }

        #endregion

        #region Cards

        /// <summary>The employee's cards; with onlyEnabled only those enabled.</summary>
        public DataTable GetEmployeeRfidCards(string idEmployee, bool onlyEnabled)
        {
            // With onlyEnabled false the card flag is ignored. Both the link and the card must be
            // live.
            return Query(@"
                SELECT r.idRfidCards, r.number, r.enable, r.notes, er.idEmployeesRfidCards, er.idEmployees
                FROM EmployeesRfidCards er
                INNER JOIN RfidCards r ON r.idRfidCards = er.idRfidCards
                WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL
                    AND er.idEmployees = @idEmployees
                    AND (@onlyEnabled = 0 OR r.enable = 1)
                ORDER BY r.number",
                IdParam("@idEmployees", idEmployee), BitParam("@onlyEnabled", onlyEnabled));
        }

        /// <summary>Adds a card and links it to the employee. Returns 1, or -1 on failure.</summary>
        public int addRfidCards(string idEmployee, string number, bool enable, string notes)
        {
            // A non-GUID employee id returns -1 before any SQL runs.
            if (!Guid.TryParse(idEmployee, out Guid idEmployees))
            {
                return -1;
            }
            // The card key is made here so the second insert can reference it.
            Guid idRfidCards = Guid.NewGuid();
            // Both inserts run in one batch. The link row reuses @idRfidCards, so the card and its
            // link share the same key, and @now stamps both.
            int rows = TryExecute(@"
                INSERT INTO RfidCards (idRfidCards, number, enable, notes, createdAt)
                VALUES (@idRfidCards, @number, @enable, @notes, @now);
                INSERT INTO EmployeesRfidCards (idEmployeesRfidCards, idEmployees, idRfidCards, createdAt)
                VALUES (@idLink, @idEmployees, @idRfidCards, @now);",
                GuidParam("@idRfidCards", idRfidCards), GuidParam("@idLink", Guid.NewGuid()), GuidParam("@idEmployees", idEmployees),
                TextParam("@number", (number ?? string.Empty).Trim()), BitParam("@enable", enable), TextParam("@notes", notes), NowParam());
            // Any positive count becomes 1; zero or a failure gives -1.
            return rows > 0 ? 1 : -1;
        }

        /// <summary>Changes a card. Returns the rows changed, or -1 on failure.</summary>
        public int UpdateRfidCard(string idRfidCards, string number, bool enable, string notes)
        {
            // A non-GUID card id returns -1 without running SQL.
            if (!Guid.TryParse(idRfidCards, out _))
            {
                return -1;
            }
            // The number is trimmed as in addRfidCards; a soft-deleted card matches nothing and
            // gives 0.
            return TryExecute(@"
                UPDATE RfidCards SET number = @number, enable = @enable, notes = @notes, updatedAt = @now
                WHERE idRfidCards = @idRfidCards AND deletedAt IS NULL",
                IdParam("@idRfidCards", idRfidCards), TextParam("@number", (number ?? string.Empty).Trim()),
                BitParam("@enable", enable), TextParam("@notes", notes), NowParam());
        }

        #endregion

        #region Cost centres

        /// <summary>The cost centres linked to the employee (EmployeesCostCenter), with name and code.</summary>
        public DataTable GetEmployeesCostCenter(string idEmployee)
        {
            // Live links to live cost centres, ordered by the centre's name.
            return Query(@"
                SELECT ecc.idEmployeesCostCenter, ecc.idEmployees, ecc.idCostCenter, cc.name, cc.code
                FROM EmployeesCostCenter ecc
                INNER JOIN CostCenter cc ON cc.idCostCenter = ecc.idCostCenter
                WHERE ecc.deletedAt IS NULL AND cc.deletedAt IS NULL AND ecc.idEmployees = @idEmployees
                ORDER BY cc.name",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>
        /// The employee's daily cost-centre allocations that start inside the period; the key is
        /// returned as id, the centre's code and name as costCenterCode and costCenter.
        /// </summary>
        public DataTable GetEmployeesCostCenterAllocation(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Only allocations whose startDate falls between startDate and endDate inclusive. One
            // that began before the period and runs into it is not returned. The LEFT JOIN keeps
            // allocations whose cost centre is missing or soft-deleted, with costCenterCode and
            // costCenter null.
            return Query(@"
                SELECT a.idEmployeesCostCenterAllocation AS id, a.idEmployees, a.idCostCenter, a.startDate, a.endDate,
                    a.percentage, a.manualChange, a.automatic, cc.code AS costCenterCode, cc.name AS costCenter
                FROM EmployeesCostCenterAllocation a
                LEFT JOIN CostCenter cc ON cc.idCostCenter = a.idCostCenter AND cc.deletedAt IS NULL
                WHERE a.deletedAt IS NULL
                    AND a.idEmployees = @idEmployees
                    AND a.startDate >= @startDate AND a.startDate <= @endDate
                ORDER BY a.startDate",
                IdParam("@idEmployees", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>
        /// Adds one allocation. percentage is stored as given; nothing here checks that an
        /// employee's allocations add up to 100.
        /// </summary>
        public void AddEmployeesCostCenterAllocation(string idEmployee, string idCostCenter, DateTime startDate, DateTime endDate, int percentage, bool manualChange, bool automatic)
        {
            Execute(@"
                INSERT INTO EmployeesCostCenterAllocation (idEmployeesCostCenterAllocation, idEmployees, idCostCenter, startDate, endDate, percentage, manualChange, automatic, createdAt)
                VALUES (@id, @idEmployees, @idCostCenter, @startDate, @endDate, @percentage, @manualChange, @automatic, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idEmployees", idEmployee), KeyParam("@idCostCenter", idCostCenter),
                DateParam("@startDate", startDate), DateParam("@endDate", endDate), IntParam("@percentage", percentage),
                BitParam("@manualChange", manualChange), BitParam("@automatic", automatic), NowParam());
        }

        /// <summary>
        /// Rewrites every field of one allocation by its key, including the employee and the cost
        /// centre.
        /// </summary>
        public void UpdateEmployeesCostCenterAllocation(string id, string idEmployee, string idCostCenter, DateTime startDate, DateTime endDate, int percentage, bool manualChange, bool automatic)
        {
            // A soft-deleted or unknown id matches nothing, and the count is not returned.
            Execute(@"
                UPDATE EmployeesCostCenterAllocation
                SET idEmployees = @idEmployees, idCostCenter = @idCostCenter, startDate = @startDate, endDate = @endDate,
                    percentage = @percentage, manualChange = @manualChange, automatic = @automatic, updatedAt = @now
                WHERE idEmployeesCostCenterAllocation = @id AND deletedAt IS NULL",
                KeyParam("@id", id), KeyParam("@idEmployees", idEmployee), KeyParam("@idCostCenter", idCostCenter),
                DateParam("@startDate", startDate), DateParam("@endDate", endDate), IntParam("@percentage", percentage),
                BitParam("@manualChange", manualChange), BitParam("@automatic", automatic), NowParam());
        }

        #endregion

        #region Roles and functions

        /// <summary>The roles of the user (UsersRoles).</summary>
        public DataTable GetUserRoles(string idUser)
        {
            // Live role links to live roles only.
            return Query(@"
                SELECT ur.idUsersRoles, ur.idUsers, ur.idRoles, r.name
                FROM UsersRoles ur
                INNER JOIN Roles r ON r.idRoles = ur.idRoles
                WHERE ur.deletedAt IS NULL AND r.deletedAt IS NULL AND ur.idUsers = @idUsers",
                IdParam("@idUsers", idUser));
        }

        /// <summary>Every function available in the mobile app.</summary>
        public DataTable GetAllFunctionsMobile()
        {
            // Only functions flagged mobile = 1, by name.
            return Query(@"
                SELECT f.idFunctions, f.name, f.description
                FROM Functions f
                WHERE f.deletedAt IS NULL AND f.mobile = 1
                ORDER BY f.name");
        }

        /// <summary>The mobile-app functions granted to the role (FunctionsRoles).</summary>
        public DataTable GetRoleFunctionsMobile(string idRoles)
        {
            // The mobile functions linked to the role, so this list is a subset of
            // GetAllFunctionsMobile.
            return Query(@"
                SELECT f.idFunctions, f.name, f.description
                FROM FunctionsRoles fr
                INNER JOIN Functions f ON f.idFunctions = fr.idFunctions
                WHERE fr.deletedAt IS NULL AND f.deletedAt IS NULL AND f.mobile = 1 AND fr.idRoles = @idRoles
                ORDER BY f.name",
                IdParam("@idRoles", idRoles));
        }

        #endregion

        #region Zones

        /// <summary>The zones the employee may use (EmployeesZones), with their hours.</summary>
        public DataTable GetEmployeesZones(string idEmployee)
        {
            // Disabled zones are left out, even when still linked to the employee.
            return Query(@"
                SELECT z.idZones, z.name, z.startHour, z.endHour, z.enable
                FROM EmployeesZones ez
                INNER JOIN Zones z ON z.idZones = ez.idZones
                WHERE ez.deletedAt IS NULL AND z.deletedAt IS NULL AND z.enable = 1 AND ez.idEmployees = @idEmployees
                ORDER BY z.name",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>
        /// Zones; an empty idZones gives all of them, onlyActive keeps the enabled ones.
        /// </summary>
        public DataTable GetZones(string idZones, bool onlyActive)
        {
            // Empty, whitespace or null means every zone. Otherwise only the zone with that id is
            // returned.
            bool all = string.IsNullOrWhiteSpace(idZones);
            // With @all = 1 the id test is short-circuited, so the value sent for an empty idZones
            // does not matter.
            return Query(@"
                SELECT z.idZones, z.name, z.startHour, z.endHour, z.enable
                FROM Zones z
                WHERE z.deletedAt IS NULL
                    AND (@all = 1 OR z.idZones = @idZones)
                    AND (@onlyActive = 0 OR z.enable = 1)
                ORDER BY z.name",
                BitParam("@all", all), IdParam("@idZones", idZones), BitParam("@onlyActive", onlyActive));
        }

        /// <summary>
        /// The geofence rows of a zone, one row per vertex (ZonesGeofences), grouped by polygon in
        /// the order they were stored.
        /// </summary>
        public DataTable GetPolygons(string idZones)
        {
            // Rows are grouped by idPolygons and kept in insert order inside each group, so the
            // vertices of one polygon come out in the order they were written.
            return Query(@"
                SELECT g.id, g.idPolygons, g.idZones, g.type, g.radius, g.coordinates
                FROM ZonesGeofences g
                WHERE g.deletedAt IS NULL AND g.idZones = @idZones
                ORDER BY g.idPolygons, g.createdAt",
                IdParam("@idZones", idZones));
        }

        #endregion

        /// <summary>
        /// Replaces ciphertext with plain text in the table's own cells. The callers return the
        /// same table they passed in.
        /// </summary>
        private static void DecryptEmployeeColumns(DataTable table)
        {
            // A null table is left alone.
            if (table == null)
            {
                return;
            }
            // Only the listed columns are touched; all others keep their stored values.
            foreach (string column in EncryptedEmployeeColumns)
            {
                // Columns missing from a result are skipped, as are columns whose DataType is not
                // string, because only text can hold the encrypted value.
                if (!table.Columns.Contains(column) || table.Columns[column].DataType != typeof(string))
                {
                    continue;
                }
                foreach (DataRow row in table.Rows)
                {
                    // DBNull values fail the pattern and stay NULL.
                    if (row[column] is string text)
                    {
                        // The decrypted text overwrites the cell, so calling this twice on the
                        // same table would try to decrypt plain text.
                        row[column] = CryptorEngine.Decrypt(text);
                    }
                }
            }
        }
    }
}
