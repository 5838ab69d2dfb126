/*
 * Builds the rows of several employee reports (schedules, movements, personal details, data-change
 * history, closed days, birthdays, career functions, meal allowance and a custom export). Each
 * public method gathers its data through pLogic, from pLogic.Database queries, the cached
 * pLogic.EmployeeDetails.EmployeeList and the lookup lists in pLogic.AuxiliarTables. It then
 * projects that data into view model lists. Methods that take a date range first widen it to whole
 * days. Methods that take an employee list return an empty result for a null or empty list before
 * any query runs. No method writes to a field, so the methods are independent and can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// Every method reaches its data through pLogic, inherited from ReportBase, and returns freshly
    /// built view models or the list a query returned.
    /// </summary>
    public class EmployeeReport : ReportBase
    {
        /// <summary>
        /// Only forwards logic to ReportBase and does no setup of its own.
        /// </summary>
        public EmployeeReport(Logic logic) : base(logic)
        {
        }

        /// <summary>
        /// Produces one row per employee per distinct schedule id found in the range, with the
        /// number of days that schedule applied. An employee whose dictionary has no non-null day
        /// gets no row at all. Rows appear grouped by employee in the order of employeeReportList.
        /// </summary>
        public List<EmployeesSchedulesReportViewModel> GetEmployeesSchedulesReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // The range covers whole days: the start is truncated to midnight and the end is
            // pushed to the end of its day.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            List<EmployeesSchedulesReportViewModel> employeesSchedulesReport = new List<EmployeesSchedulesReportViewModel>();

            // The check comes after the range is normalised but before any of the five database
            // loads, so an empty request costs no queries.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return employeesSchedulesReport;
            }

            //Get all idEmployee Included
            List<Guid> idEmployeeList = employeeReportList.Select(x => x.IdEmployees).ToList();

            //Load employee profile schedules
            List<EmployeeProfileSchedulesDto> employeeProfileScheduleList = pLogic.Database.GetEmployeeProfileSchedulesListDto(idEmployeeList, startDate, endDate);

            //Load schedule changes
            List<ScheduleChangeDto> scheduleChangeList = pLogic.Database.GetScheduleChangeListDto(idEmployeeList, startDate, endDate);

            //Load schedule changes requests
            List<ScheduleChangeRequestDto> scheduleChangeRequestList = pLogic.Database.GetScheduleChangeRequestListDto(idEmployeeList, startDate, endDate);

            //Load scales
            List<ScaleDto> scaleList = pLogic.Database.GetScaleListDto(idEmployeeList, startDate, endDate);

            //Load AI schedules
            List<AiScheduleDto> aiScheduleList = pLogic.Database.GetAiSchedulesByEmployee(idEmployeeList);

            // The shared lists hold data for every employee, so GetSchedulesDictionary is expected
            // to pick out the entries for the IdEmployees passed to it. The null arguments are
            // passed as given.
            foreach (EmployeeReportDto employeeReport in employeeReportList)
            {
                // Everything is loaded once for all employees before the loop and passed in, so
                // each employee's dictionary is built without further database calls.
                Dictionary<DateTime, ScheduleDto> schedulesDict = pLogic.Core.GetSchedulesDictionary(employeeReport.IdEmployees, startDate, endDate, false, employeeProfileScheduleList, null, null, scheduleChangeList, scaleList, null, null, scheduleChangeRequestList, null, null, aiScheduleList);

                // Days with no schedule are skipped. The remaining days are grouped by schedule
                // id, so each output row is one distinct schedule with the number of days it
                // applied.
                var scheduleGroups = schedulesDict
                    .Where(entry => entry.Value != null)
                    .Select(entry => entry.Value)
                    .GroupBy(schedule => schedule.IdSchedules);

                // Groups come out in the order their first day appears while the dictionary is
                // enumerated, so row order inside one employee follows that enumeration, not a
                // sort.
                foreach (var scheduleGroup in scheduleGroups)
                {
                    // Hours, breaks and the name come from the first day of the group, on the
                    // assumption that every day with the same schedule id has the same definition.
                    ScheduleDto schedule = scheduleGroup.First();
                    // When EmployeeHasSchedule is false, the hours and work hours stay empty and
                    // the name falls back to Resx.WithoutSchedule. The days are still counted in
                    // ScheduleEfectiveDays.
                    string scheduleHours = schedule.EmployeeHasSchedule ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(schedule.EntryHour) + "-" + SharedUtils.DateTimeToStringOnlyHourAbbreviated(schedule.ExitHour) : string.Empty;
                    // Stays empty when the schedule has no breaks, so a row with no breaks shows a
                    // blank column rather than a zero duration.
                    string scheduleBreakHours = string.Empty;
                    // TsExpectedWorkHours is formatted by SharedUtils.TimeSpanToHourFormat, the
                    // same formatter used for the break total below.
                    string scheduleWorkHours = schedule.EmployeeHasSchedule ? SharedUtils.TimeSpanToHourFormat(schedule.TsExpectedWorkHours) : string.Empty;
                    // The number of days in the group is the count of days in the range that fell
                    // under this schedule.
                    string scheduleEfectiveDays = scheduleGroup.Count().ToString();

                    // The break total is computed whatever EmployeeHasSchedule says, so a day
                    // flagged as having no schedule can still show break hours if its BreaksList
                    // is filled.
                    if (schedule.BreaksList != null && schedule.BreaksList.Count > 0)
                    {
                        // The sum starts at zero and only the durations in BreaksList add to it.
                        TimeSpan tsBreaks = TimeSpan.Zero;

                        // Break durations are summed. For example, a 0:30 break and a 0:15 break
                        // give 0:45.
                        foreach (BreakDto br in schedule.BreaksList)
                        {
                            tsBreaks += br.TsDuration;
                        }

                        // Formatted only when at least one break exists, which is why the empty
                        // default set above matters.
                        scheduleBreakHours = SharedUtils.TimeSpanToHourFormat(tsBreaks);
                    }

                    //Add to list
                    employeesSchedulesReport.Add(new EmployeesSchedulesReportViewModel
                    {
                        IdEmployee = employeeReport.IdEmployees,
                        Number = employeeReport.Number,
                        Name = employeeReport.Name,
                        Department = employeeReport.DepartmentName,
                        RhEmployeeNumber = employeeReport.RhEmployeeNumber,
                        ScheduleName = schedule.EmployeeHasSchedule ? schedule.Name : Resx.WithoutSchedule,
                        ScheduleHours = scheduleHours,
                        ScheduleBreakHours = scheduleBreakHours,
                        ScheduleWorkHours = scheduleWorkHours,
                        ScheduleEfectiveDays = scheduleEfectiveDays,
                    });
                }
            }

            // Holds rows for all employees in sequence: the first employee's schedule groups, then
            // the next employee's, and so on.
            return employeesSchedulesReport;
        }

        /// <summary>
        /// Produces one row per movement returned for the listed employees, in the order the query
        /// returns them. Employee fields come from the input DTOs and movement fields come from the
        /// aggregate.
        /// </summary>
        public List<EmployeeMovimentsReportViewModel> GetEmployeeMovimentsReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            // Returned empty when the input is empty and when the query finds no movements.
            List<EmployeeMovimentsReportViewModel> employeeMovimentsReports = new List<EmployeeMovimentsReportViewModel>();

            // Returns before the lookup dictionary is built or the database is queried.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return employeeMovimentsReports;
            }

            //Create dictionary for fast lookup
            Dictionary<Guid, EmployeeReportDto> employeeDict = employeeReportList.ToDictionary(e => e.IdEmployees, e => e);

            //Get all idEmployee included
            List<Guid> idEmployeeList = employeeReportList.Select(x => x.IdEmployees).ToList();

            //Get movements data
            List<MovementAggregateDto> movementAggregateList = pLogic.Database.GetMovementAggregateListDto(idEmployeeList, startDate, endDate, "ASC", true, false, 0);

            // employeeDict, built above with ToDictionary, needs unique IdEmployees in
            // employeeReportList; a repeated id makes ToDictionary throw ArgumentException before
            // this loop runs.
            foreach (MovementAggregateDto movement in movementAggregateList)
            {
                // Movements for employees outside the requested list, or without an employee, are
                // skipped.
                if (movement?.Employee != null && employeeDict.TryGetValue(movement.Employee.IdEmployees, out EmployeeReportDto employeeDto))
                {
                    // Each optional part of the aggregate is read only when present. A missing
                    // MovimentType gives an empty type name, a missing Movement gives
                    // SharedUtils.GetMinimunDate() as the date and an empty justification, and a
                    // missing Device gives an empty device name.
                    EmployeeMovimentsReportViewModel employeeMoviment = new EmployeeMovimentsReportViewModel
                    {
                        IdEmployee = employeeDto.IdEmployees,
                        Number = employeeDto.Number,
                        Name = employeeDto.Name,
                        DepName = employeeDto.DepartmentName,
                        RhEmployeeNumber = employeeDto.RhEmployeeNumber,
                        MtName = movement.MovimentType != null ? movement.MovimentType.Name : string.Empty,
                        Date = movement.Movement != null ? movement.Movement.Date : SharedUtils.GetMinimunDate(),
                        Justification = movement.Movement != null ? movement.Movement.Justification : string.Empty,
                        DeviceName = movement.Device != null ? movement.Device.Name : string.Empty
                    };

                    // Every movement that passes the check adds exactly one row, so the count of
                    // rows equals the count of matched movements.
                    employeeMovimentsReports.Add(employeeMoviment);
                }
            }

            // No sorting is applied here, so callers see the query's order.
            return employeeMovimentsReports;
        }

        /// <summary>
        /// Filters the cached EmployeeList by the requested ids. Ids not in EmployeeList are
        /// ignored, and a repeated id in the input does not repeat a row, because the filter walks
        /// EmployeeList and asks Contains on the input. Output order follows EmployeeList, not
        /// idEmployeeList. Contains on a List is a linear scan, so the work grows with employees
        /// times ids.
        /// </summary>
        public List<EmployeeReportViewModel> GetEmployeeReport(List<Guid> idEmployeeList)
        {
            // Null and empty are treated alike and give an empty list.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                // A new empty list is returned, so callers never receive null.
                return new List<EmployeeReportViewModel>();
            }

            // ToList materialises the filtered employees before projecting, so the Decrypt
            // properties are read in memory.
            return pLogic.EmployeeDetails.EmployeeList
                .Where(x => idEmployeeList.Contains(x.IdEmployees))
                .ToList()
                .Select(x => new EmployeeReportViewModel
                {
                    IdEmployee = x.IdEmployees,
                    Number = x.Number,
                    Name = x.Name,
                    Department = x.DepartmentName,
                    RhEmployeeNumber = x.RhEmployeeNumber,
                    DateBirth = SharedUtils.DateTimeToStringOnlyDate(x.Employee.DateBirthDecrypt),
                    IdentityTicket = x.Employee.IdentityTicketDecrypt,
                    FiscalNumber = x.Employee.FiscalNumberDecrypt,
                    SocialSecurity = x.Employee.SocialSecurityDecrypt,
                    PersonalHousePhone = x.Employee.PersonalHousePhoneDecrypt,
                })
                .ToList();
        }

        /// <summary>
        /// Same filtering and ordering as GetEmployeeReport, with a wider set of fields. Gender 0
        /// maps to Resx.Male and any other value to Resx.Female. Nationality, country and city
        /// names come from FirstOrDefault on the auxiliary tables, so a null table or an unknown id
        /// gives an empty name. RfidCard and FingerPrint are always empty. Age and CompanyWorkYears
        /// are measured up to DateTime.Now at the moment of the call.
        /// </summary>
        public List<EmployeesDetailReportViewModel> GetEmployeesDetailReport(List<Guid> idEmployeeList)
        {
            // Used only for the empty-input return. A non-empty request returns the list built by
            // the query below instead.
            List<EmployeesDetailReportViewModel> listEmployees = new List<EmployeesDetailReportViewModel>();

            // Returns before any lookup into EmployeeList or the auxiliary tables.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return listEmployees;
            }

            // ToList runs the filter first, so the projection, with its several FirstOrDefault
            // scans per employee, runs in memory over only the matched employees.
            return pLogic.EmployeeDetails.EmployeeList
                .Where(x => idEmployeeList.Contains(x.IdEmployees))
                .ToList()
                .Select(x => new EmployeesDetailReportViewModel
                {
                    IdEmployee = x.IdEmployees,
                    Number = x.Number,
                    Name = x.Name,
                    Department = x.DepartmentName,
                    RhEmployeeNumber = x.RhEmployeeNumber,
                    Enable = x.Employee.Enable,
                    JoinDate = x.Employee.JoinDateDecrypt,
                    CompanyWorkYears = SharedUtils.CalculateYearsToDate(x.Employee.JoinDateDecrypt, DateTime.Now),
                    CompanyEmail = x.Employee.CompanyEmailDecrypt,
                    CompanyPhone = x.Employee.CompanyPhoneDecrypt,
                    CompanyMobilePhone = x.Employee.CompanyMobilePhoneDecrypt,
                    Gender = x.Employee.Gender == 0 ? Resx.Male : Resx.Female,
                    DateBirth = x.Employee.DateBirthDecrypt,
                    Age = SharedUtils.CalculateYearsToDate(x.Employee.DateBirthDecrypt, DateTime.Now),
                    NationalityName = pLogic.AuxiliarTables.Nationalities?.FirstOrDefault(y => y.IdNationality == x.Employee.Nationality)?.Name ?? string.Empty,
                    Address = x.Employee.AddressDecrypt,
                    PostalCode = x.Employee.PostalCodeDecrypt,
                    CityName = x.CityName,
                    CountryName = pLogic.AuxiliarTables.Countries?.FirstOrDefault(y => y.IdCountry == x.Employee.Country)?.Name ?? string.Empty,
                    PersonalHousePhone = x.Employee.PersonalHousePhoneDecrypt,
                    PersonalMobilePhone = x.Employee.PersonalMobilePhoneDecrypt,
                    PersonalEmail = x.Employee.PersonalEmailDecrypt,
                    FiscalNumber = x.Employee.FiscalNumberDecrypt,
                    IdentityTicket = x.Employee.IdentityTicketDecrypt,
                    IdentityTicketDate = x.Employee.IdentityTicketDateDecrypt,
                    IdentityTicketCityName = pLogic.AuxiliarTables.Cities?.FirstOrDefault(y => y.IdCity == x.Employee.IdentityTicketCity)?.Name ?? string.Empty,
                    PassportNumber = x.Employee.PassportNumberDecrypt,
                    PassportCountryName = pLogic.AuxiliarTables.Countries?.FirstOrDefault(y => y.IdCountry == x.Employee.PassportCountry)?.Name ?? string.Empty,
                    Password = x.Employee.Password,
                    RfidCard = string.Empty,
                    FingerPrint = string.Empty,
                    BloodType = x.Employee.BloodTypeDecrypt,
                    EmergencyName1 = x.Employee.EmergencyName1Decrypt,
                    EmergencyPhone1 = x.Employee.EmergencyPhone1Decrypt,
                    EmergencyName2 = x.Employee.EmergencyName2Decrypt,
                    EmergencyPhone2 = x.Employee.EmergencyPhone2Decrypt,
                    Notes = x.Employee.NotesDecrypt
                })
                .ToList();
        }

        /// <summary>
        /// Loads every recorded data change through the query, which is asked for "DESC" order. For
        /// a role with OnlyIsDataBool set, it keeps only the current employee's changes. Each row's
        /// NameField is then mapped to a localised label, and Guid-valued fields are resolved to
        /// names. Rows are changed in place, and that same list is returned.
        /// </summary>
        public List<EmployeesDataChangedHistoricReportViewModel> GetEmployeesDataChangedHistoricReport()
        {
            //Load employee data changes
            List<EmployeesDataChangedHistoricReportViewModel> employeeChangesList = pLogic.Database.GetEmployeesDataChanged(true, true, "DESC");

            // An empty or null result returns a new empty list before the role check and the
            // auxiliary tables are touched.
            if (employeeChangesList == null || !employeeChangesList.Any())
            {
                return new List<EmployeesDataChangedHistoricReportViewModel>();
            }

            // A role limited to its own data sees only the changes made to the current employee.
            if (pLogic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // The id is read once outside the lambda so the filter compares against one fixed
                // value.
                Guid idEmployee = pLogic.EmployeeDetails.Employee.IdEmployees;
                // The filtered copy replaces the loaded list, so everything below works only on
                // the current employee's rows.
                employeeChangesList = employeeChangesList.Where(x => x.IdEmployee == idEmployee).ToList();
            }

            //Load Auxiliar lists for better performance
            List<DepartmentDto> departments = pLogic.AuxiliarTables.Departments;
            // Cities serves both the identityTicketCity and the city cases.
            List<CityDto> cities = pLogic.AuxiliarTables.Cities;
            // Nationalities is read once here instead of once per row.
            List<NationalityDto> nationalities = pLogic.AuxiliarTables.Nationalities;
            // AcademicDegrees is used only by the idAcademicDegree case.
            List<AcademicDegreeDto> degrees = pLogic.AuxiliarTables.AcademicDegrees;

            //Process
            foreach (EmployeesDataChangedHistoricReportViewModel employeeChange in employeeChangesList)
            {
                // The raw values are the defaults. The cases below replace them with names only
                // when the value parses as a Guid and the id is found.
                employeeChange.ValueText = employeeChange.Value;
                // OldValue is handled the same way as Value, independently, so one side can
                // resolve to a name while the other stays raw.
                employeeChange.OldValueText = employeeChange.OldValue;
                // Reset for every row so a row with an unlisted field never carries a label from
                // elsewhere.
                employeeChange.NameType = string.Empty;

                // Unlisted field names keep an empty NameType and their raw values.
                switch (employeeChange.NameField)
                {
                    // Case labels are exact, case-sensitive matches on NameField, so a differently
                    // cased name falls to no case. For department changes, a Value holding a known
                    // department's Guid shows that department's name. A Value that is not a Guid,
                    // or a Guid not in Departments, keeps the raw text.
                    case "idDepartment":
                        employeeChange.NameType = Resx.Department;
                        // TryParse is used so a non-Guid value is left alone instead of throwing.
                        if (Guid.TryParse(employeeChange.Value, out Guid idDepNew))
                        {
                            // The ?? fallback keeps the raw string when the parsed id has no match
                            // in Departments.
                            employeeChange.ValueText = departments.FirstOrDefault(x => x.IdDepartment == idDepNew)?.Name ?? employeeChange.Value;
                        }
                        // The old value is resolved separately, so a change between two
                        // departments shows both names.
                        if (Guid.TryParse(employeeChange.OldValue, out Guid idDepOld))
                        {
                            employeeChange.OldValueText = departments.FirstOrDefault(x => x.IdDepartment == idDepOld)?.Name ?? employeeChange.OldValue;
                        }
                        break;

                    // Cases that only set NameType leave ValueText and OldValueText as the stored
                    // raw strings.
                    case "dateBirth":
                        employeeChange.NameType = Resx.Birthdate;
                        break;

                    case "gender":
                        employeeChange.NameType = Resx.Gender;
                        break;

                    case "maritalStatus":
                        employeeChange.NameType = Resx.MaritalStatus;
                        break;

                    case "identityTicket":
                        employeeChange.NameType = Resx.IdentityTicket;
                        break;

                    case "identityTicketDate":
                        employeeChange.NameType = Resx.DateOfIssue;
                        break;

                    // Uses the same Cities table as the city case below, with a different label,
                    // Resx.LocalEmission.
                    case "identityTicketCity":
                        employeeChange.NameType = Resx.LocalEmission;
                        // An unknown or unparsable city value stays as stored, as in the
                        // department case.
                        if (Guid.TryParse(employeeChange.Value, out Guid idCityNew))
                        {
                            employeeChange.ValueText = cities.FirstOrDefault(x => x.IdCity == idCityNew)?.Name ?? employeeChange.Value;
                        }
                        if (Guid.TryParse(employeeChange.OldValue, out Guid idCityOld))
                        {
                            employeeChange.OldValueText = cities.FirstOrDefault(x => x.IdCity == idCityOld)?.Name ?? employeeChange.OldValue;
                        }
                        break;

                    case "fiscalNumber":
                        employeeChange.NameType = Resx.FiscalNumber;
                        break;

                    case "socialSecurity":
                        employeeChange.NameType = Resx.SocialSecurity;
                        break;

                    case "passportNumber":
                        employeeChange.NameType = Resx.Passport;
                        break;

                    case "dependenceNumber":
                        employeeChange.NameType = Resx.DependenceNumber;
                        break;

                    // The field name "numberOfChilds" is matched as stored, and its label is
                    // Resx.NumberOfChildren.
                    case "numberOfChilds":
                        employeeChange.NameType = Resx.NumberOfChildren;
                        break;

                    // Nationality changes resolve through the Nationalities table by
                    // IdNationality.
                    case "nationality":
                        employeeChange.NameType = Resx.Nationality;
                        if (Guid.TryParse(employeeChange.Value, out Guid idNatNew))
                        {
                            employeeChange.ValueText = nationalities.FirstOrDefault(x => x.IdNationality == idNatNew)?.Name ?? employeeChange.Value;
                        }
                        if (Guid.TryParse(employeeChange.OldValue, out Guid idNatOld))
                        {
                            employeeChange.OldValueText = nationalities.FirstOrDefault(x => x.IdNationality == idNatOld)?.Name ?? employeeChange.OldValue;
                        }
                        break;

                    // Academic degree changes are labelled Resx.LiteraryAbilities and resolved by
                    // IdAcademicDegree.
                    case "idAcademicDegree":
                        employeeChange.NameType = Resx.LiteraryAbilities;
                        if (Guid.TryParse(employeeChange.Value, out Guid idDegreeNew))
                        {
                            employeeChange.ValueText = degrees.FirstOrDefault(x => x.IdAcademicDegree == idDegreeNew)?.Name ?? employeeChange.Value;
                        }
                        if (Guid.TryParse(employeeChange.OldValue, out Guid idDegreeOld))
                        {
                            employeeChange.OldValueText = degrees.FirstOrDefault(x => x.IdAcademicDegree == idDegreeOld)?.Name ?? employeeChange.OldValue;
                        }
                        break;

                    // The first "nib" gets the plain label, while nib2 to nib4 append " 2" to "
                    // 4", so the four fields stay distinguishable in the report.
                    case "nib":
                        employeeChange.NameType = Resx.NIB;
                        break;
                    case "nib2":
                        employeeChange.NameType = Resx.NIB + " 2";
                        break;
                    case "nib3":
                        employeeChange.NameType = Resx.NIB + " 3";
                        break;
                    case "nib4":
                        employeeChange.NameType = Resx.NIB + " 4";
                        break;

                    case "address":
                        employeeChange.NameType = Resx.Address;
                        break;

                    case "postalCode":
                        employeeChange.NameType = Resx.PostalCode;
                        break;

                    // The "city" field resolves through the same Cities table as
                    // identityTicketCity.
                    case "city":
                        employeeChange.NameType = Resx.City;
                        if (Guid.TryParse(employeeChange.Value, out Guid idCityValueNew))
                        {
                            employeeChange.ValueText = cities.FirstOrDefault(x => x.IdCity == idCityValueNew)?.Name ?? employeeChange.Value;
                        }
                        if (Guid.TryParse(employeeChange.OldValue, out Guid idCityValueOld))
                        {
                            employeeChange.OldValueText = cities.FirstOrDefault(x => x.IdCity == idCityValueOld)?.Name ?? employeeChange.OldValue;
                        }
                        break;

                    case "personalHousePhone":
                        employeeChange.NameType = Resx.PersonalPhone;
                        break;

                    case "personalMobilePhone":
                        employeeChange.NameType = Resx.PersonalMobilePhone;
                        break;

                    case "personalEmail":
                        employeeChange.NameType = Resx.PersonalEmail;
                        break;

                    // The emergency contact labels append " 1" or " 2" to the shared resource text
                    // so the two contacts can be told apart.
                    case "emergencyName1":
                        employeeChange.NameType = Resx.EmergencyContactName + " 1";
                        break;

                    case "emergencyPhone1":
                        employeeChange.NameType = Resx.EmergencyContactNumber + " 1";
                        break;

                    case "emergencyName2":
                        employeeChange.NameType = Resx.EmergencyContactName + " 2";
                        break;

                    case "emergencyPhone2":
                        employeeChange.NameType = Resx.EmergencyContactNumber + " 2";
                        break;
                }
            }

            // This is the loaded list itself, filtered by role when needed, with ValueText,
            // OldValueText and NameType filled on every row.
            return employeeChangesList;
        }

        /// <summary>
        /// Produces one row per work-resume aggregate the query returns for the listed employees
        /// and whole-day range. Closed and Date come from the WorkResume, and the department name
        /// comes from the aggregate's Department. Row order is the query's order.
        /// </summary>
        public List<EmployeesDaysClosedReportViewModel> GetEmployeesDaysClosedReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate, bool onlyValidatedDays)
        {
            startDate = startDate.Date;
            // The end is pushed to the end of its day, so records on the last requested day are
            // included.
            endDate = SharedUtils.GetEndDay(endDate);

            // Returned as is for empty input and when no aggregates are found.
            List<EmployeesDaysClosedReportViewModel> employeesDaysClosedReport = new List<EmployeesDaysClosedReportViewModel>();

            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                // Returns before the query, so an empty request does not reach the database.
                return employeesDaysClosedReport;
            }

            // The onlyValidatedDays flag is passed through to the query, which applies the filter.
            List<WorkResumeAggregateDto> workResumeList = pLogic.Database.GetWorkResumeAggregate(idEmployeeList, startDate, endDate, false, false, false, false, false, onlyValidatedDays, true);

            // With no records, the pre-built empty list is returned. Otherwise each aggregate
            // becomes exactly one row in the projection below.
            if (workResumeList.Count == 0)
            {
                return employeesDaysClosedReport;
            }

            //Fill rows
            return workResumeList.Select(x => new EmployeesDaysClosedReportViewModel
            {
                IdEmployee = x.Employee.IdEmployees,
                Number = x.Employee.Number,
                Name = x.Employee.Name,
                Department = x.Department.Name,
                RhEmployeeNumber = x.Employee.RhEmployeeNumber,
                Closed = x.WorkResume.Closed,
                Date = x.WorkResume.Date,
            }).ToList();
        }

        /// <summary>
        /// Selects employees whose birth month equals date's month. Year and day are ignored, so a
        /// date in March returns everyone born in any March. All of EmployeeList is considered,
        /// with no id filter. Rows keep EmployeeList order and are not sorted by day.
        /// </summary>
        public List<BirthdaysReportViewModel> GetBirthdaysReport(DateTime date)
        {
            //Employees with birthday in the month
            return pLogic.EmployeeDetails.EmployeeList
                .Select(e => new { EmployeeInfo = e, DateBirth = e.Employee.DateBirthDecrypt })
                .Where(e => e.DateBirth.Month == date.Month)
                .ToList()
                .Select(x => new BirthdaysReportViewModel
                {
                    IdEmployee = x.EmployeeInfo.IdEmployees,
                    Number = x.EmployeeInfo.Number,
                    Name = x.EmployeeInfo.Name,
                    DepName = x.EmployeeInfo.DepartmentName,
                    RhEmployeeNumber = x.EmployeeInfo.RhEmployeeNumber,
                    DateBirth = x.DateBirth,
                })
                .ToList();
        }

        /// <summary>
        /// Lists the career functions active on date, one row per function, so an employee with two
        /// overlapping active functions gets two rows. Both bounds are inclusive. date is compared
        /// as given, time of day included, so a function whose EndDate is midnight of a day is
        /// excluded for a later time on that day.
        /// </summary>
        public List<CareerFunctionReportViewModel> GetCareerFunctionReport(List<EmployeeReportDto> employeeReportList, DateTime date)
        {
            // Returned empty for empty input and when no function is active on date.
            List<CareerFunctionReportViewModel> careerFunctionReports = new List<CareerFunctionReportViewModel>();

            // Returns before the career-function query runs.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return careerFunctionReports;
            }

            //Get employee career functions for the specified date
            var activeCareerFunctions = pLogic.Database.GetEmployeeCareerFunctionListDto(employeeReportList.Select(x => x.IdEmployees).ToList())
                .Where(x => x.StartDate <= date && x.EndDate >= date);

            //Create dictionaries for faster lookups
            var careerFunctionDict = (pLogic.AuxiliarTables.CareerFunctions ?? new List<CareerFunctionDto>()).ToDictionary(cf => cf.IdCareerFunction, cf => cf);
            // employeeReportList must not repeat an IdEmployees, since ToDictionary throws on
            // duplicate keys.
            var employeeDict = employeeReportList.ToDictionary(e => e.IdEmployees, e => e);

            // activeCareerFunctions is a deferred Where over the loaded list, so the date filter
            // is evaluated here as the loop enumerates it.
            foreach (var cf in activeCareerFunctions)
            {
                // Functions belonging to employees outside employeeReportList are skipped.
                if (employeeDict.TryGetValue(cf.IdEmployee, out EmployeeReportDto employeeDto))
                {
                    // A missing career function is tolerated here, and the name falls back to
                    // empty below.
                    careerFunctionDict.TryGetValue(cf.IdCareerFunction, out CareerFunctionDto careerFunction);

                    // Employee fields come from the input DTO, while the dates come from the
                    // employee's career-function record.
                    careerFunctionReports.Add(new CareerFunctionReportViewModel
                    {
                        IdEmployee = employeeDto.IdEmployees,
                        Number = employeeDto.Number,
                        Name = employeeDto.Name,
                        DepName = employeeDto.DepartmentName,
                        RhEmployeeNumber = employeeDto.RhEmployeeNumber,
                        CareerFunction = careerFunction?.Name ?? string.Empty,
                        StartDate = cf.StartDate,
                        EndDate = cf.EndDate,
                    });
                }
            }

            // Rows follow the order of the loaded career-function list, not the employee list.
            return careerFunctionReports;
        }

        /// <summary>
        /// Returns the per-employee credit and discount counts plus one detail row per discount
        /// day. Both lists are always non-null, even when there is no input or no work days.
        /// </summary>
        public MealAllowanceReportViewModel GetMealAllowanceReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // Truncating to midnight makes the first day count in full, whatever time of day the
            // caller passed.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            // Both lists exist before any early return, which keeps the summary's promise that
            // they are never null.
            MealAllowanceReportViewModel mealAllowanceReport = new MealAllowanceReportViewModel
            {
                Employees = new List<MealAllowanceEmployeesReportViewModel>(),
                Rows = new List<MealAllowanceRowsReportViewModel>()
            };

            // Returns the empty report before any query.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return mealAllowanceReport;
            }

            //Get work days for employees
            List<WorkResumeDto> workResumeList = pLogic.Database.GetWorkResumeListDto(idEmployeeList, startDate, endDate);

            // With no work days, no employee appears in Employees either, since summary rows are
            // added only while walking work days.
            if (workResumeList == null || workResumeList.Count == 0)
            {
                return mealAllowanceReport;
            }

            //Create dictionaries for faster lookups
            var employeeDict = pLogic.EmployeeDetails.EmployeeList
                .Where(e => idEmployeeList.Contains(e.IdEmployees))
                .ToDictionary(e => e.IdEmployees, e => e);

            // ToDictionary throws if Schedules holds a duplicate IdSchedules. The same applies to
            // EmployeeList, but that filter is keyed by employee id.
            var scheduleDict = (pLogic.AuxiliarTables.Schedules ?? new List<ScheduleDto>())
                .ToDictionary(s => s.IdSchedules, s => s);

            //Get parameters
            bool parExtraHoursCountForEfective = pLogic.Parameters.ParametersDto.FullEffectiveHours;

            //Use dictionary to track totals per employee
            var employeeTotals = new Dictionary<Guid, (int Discounts, int Credit)>();
            // Records which employees already have a summary row, so each employee gets exactly
            // one, added at that employee's first work day in sorted order.
            var processedEmployees = new HashSet<Guid>();

            // Sorting by employee and then date makes each employee's rows contiguous and
            // chronological, which the running discount count in each row depends on.
            foreach (WorkResumeDto wr in workResumeList.OrderBy(w => w.IdEmployee).ThenBy(w => w.Date))
            {
                // Work days whose employee is not in employeeDict, that is, not both requested and
                // present in EmployeeList, are skipped entirely: they are neither counted nor
                // given a row.
                Guid idEmployee = wr.IdEmployee;

                // Fast lookup using dictionary
                if (employeeDict.TryGetValue(idEmployee, out EmployeeAggregateDto employee))
                {
                    // Add employee if not already processed
                    if (!processedEmployees.Contains(idEmployee))
                    {
                        // The summary row starts at zero. Its real totals are copied in after the
                        // loop from employeeTotals.
                        mealAllowanceReport.Employees.Add(new MealAllowanceEmployeesReportViewModel
                        {
                            IdEmployee = idEmployee,
                            Number = employee.Number,
                            Name = employee.Name,
                            DepName = employee.DepartmentName,
                            RhEmployeeNumber = employee.RhEmployeeNumber,
                            TotalDiscounts = 0,
                            TotalCredit = 0
                        });

                        // Seeds the tuple so the read below always finds an entry for this
                        // employee.
                        employeeTotals[idEmployee] = (0, 0);
                        processedEmployees.Add(idEmployee);
                    }

                    // The tuple is a value copy, so every increment below must be written back
                    // into employeeTotals or it is lost.
                    var totals = employeeTotals[idEmployee];

                    // Only Meal equal to 1 counts as a credit. Every other value, including 0 and
                    // any unexpected code, counts as a discount and produces a detail row.
                    if (wr.Meal == 1)
                    {
                        // A credit day only increments the counter and adds no detail row.
                        totals.Credit++;
                        // The write-back is what makes the credit count survive.
                        employeeTotals[idEmployee] = totals;
                    }
                    else
                    {
                        // Incremented before the row is built, so each row shows the running
                        // count. For example, an employee's first, second and third discount days
                        // show 1, 2 and 3, and TotalDiscounts ends at 3.
                        totals.Discounts++;

                        // Fast lookup for schedule info
                        string strScheduleInfo = string.Empty;
                        // The schedule matching AppIdentifiers.idSchedules gets no hour range, so
                        // its rows show an empty schedule column.
                        if (scheduleDict.TryGetValue(wr.IdSchedule, out ScheduleDto schedule) && schedule.IdSchedules != AppIdentifiers.idSchedules)
                        {
                            // Known schedules show their entry and exit hours in square brackets,
                            // separated by a hyphen. An IdSchedule missing from scheduleDict
                            // leaves the column empty.
                            strScheduleInfo = $"[{SharedUtils.DateTimeToStringOnlyHourAbbreviated(schedule.EntryHour)}-{SharedUtils.DateTimeToStringOnlyHourAbbreviated(schedule.ExitHour)}]";
                        }

                        // EfectiveWorkHoursTimeSpan is the starting value for the Effective
                        // column.
                        TimeSpan ts = wr.EfectiveWorkHoursTimeSpan;
                        // When FullEffectiveHours is off, extra hours are added to effective hours
                        // for display. For example, 7:30 effective plus 1:00 extra shows 8:30.
                        if (!parExtraHoursCountForEfective)
                        {
                            // Applied only when FullEffectiveHours is false.
                            ts += wr.ExtraHoursTimeSpan;
                        }

                        // The same formatter used in the schedules report renders the total.
                        string strEfective = SharedUtils.TimeSpanToHourFormat(ts);
                        // A punch equal to the minimum date means no punch was recorded, so it is
                        // shown as blank instead of a time.
                        string strM1 = (wr.M1 == SharedUtils.GetMinimunDate()) ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(wr.M1);
                        // M2, M3 and M4 follow the same minimum-date rule as M1, so each missing
                        // punch shows blank independently.
                        string strM2 = (wr.M2 == SharedUtils.GetMinimunDate()) ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(wr.M2);
                        string strM3 = (wr.M3 == SharedUtils.GetMinimunDate()) ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(wr.M3);
                        string strM4 = (wr.M4 == SharedUtils.GetMinimunDate()) ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(wr.M4);

                        // One detail row per discount day, keyed by IdEmployee so it can be
                        // matched to its summary row in Employees.
                        mealAllowanceReport.Rows.Add(new MealAllowanceRowsReportViewModel
                        {
                            IdEmployee = idEmployee,
                            Date = wr.Date,
                            M1 = strM1,
                            M2 = strM2,
                            M3 = strM3,
                            M4 = strM4,
                            Schedule = strScheduleInfo,
                            Effective = strEfective,
                            Discounts = totals.Discounts.ToString(),
                        });

                        // Written back after the row uses totals.Discounts, keeping the stored
                        // count equal to the last row's value.
                        employeeTotals[idEmployee] = totals;
                    }
                }
            }

            // Apply totals efficiently using the dictionary we built
            foreach (var employee in mealAllowanceReport.Employees)
            {
                // Every summary row had its totals seeded when it was added, so the lookup finds
                // an entry for each one.
                if (employeeTotals.TryGetValue(employee.IdEmployee, out var totals))
                {
                    // Replaces the zero set when the row was created with the final discount
                    // count.
                    employee.TotalDiscounts = totals.Discounts;
                    // The credit total is never shown per row, only here.
                    employee.TotalCredit = totals.Credit;
                }
            }

            // Employees is in employee-id order because the work days were sorted by IdEmployee.
            return mealAllowanceReport;
        }

        /// <summary>
        /// Returns the rows from GetEmployeesCustomExport with Age and YearsService computed on
        /// each one. The list returned is the query's own list, changed in place.
        /// </summary>
        public List<EmployeesCustomExportReportViewModel> GetEmployeesCustomExportReport(List<Guid> idEmployeeList)
        {
            //Cleanning the report
            List<EmployeesCustomExportReportViewModel> employeesDaysClosedReport = new List<EmployeesCustomExportReportViewModel>();

            // Returns before the export query runs.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return employeesDaysClosedReport;
            }

            // Replaces the empty list created above with the query result.
            employeesDaysClosedReport = pLogic.Database.GetEmployeesCustomExport(idEmployeeList);

            // Each row's calculation runs on its own, so a failure affects only that row.
            foreach (EmployeesCustomExportReportViewModel emp in employeesDaysClosedReport)
            {
                // An exception anywhere in this block sets both Age and YearsService to 0,
                // overwriting an Age already computed for the same row. Other rows are unaffected.
                try
                {
                    // Age calculation
                    if (!string.IsNullOrWhiteSpace(emp.DateBirth))
                    {
                        // DateBirthDecrypt is read only when the DateBirth string is non-blank. A
                        // blank string leaves Age as the query loaded it.
                        DateTime date = emp.DateBirthDecrypt;
                        emp.Age = SharedUtils.CalculateYearsToDate(date, DateTime.Now);
                    }

                    // Years calculation
                    if (!string.IsNullOrWhiteSpace(emp.JoinDate))
                    {
                        // JoinDateDecrypt is read only when JoinDate is non-blank, so a row with
                        // no join date keeps its loaded YearsService.
                        DateTime joinDate = emp.JoinDateDecrypt;
                        // Service is measured up to the exit date when one is present, otherwise
                        // up to now.
                        DateTime endDate = !string.IsNullOrWhiteSpace(emp.ExitDate)
                            ? emp.ExitDateDecrypt
                            : DateTime.Now;

                        // For example, with an exit date present, years are counted from joinDate
                        // to ExitDateDecrypt, so a former employee's service stops growing after
                        // leaving.
                        emp.YearsService = SharedUtils.CalculateYearsToDate(joinDate, endDate);
                    }
                }
                catch
                {
                    // Fallback to safe defaults
                    emp.Age = 0;
                    // Both values are reset together in the catch, whichever calculation threw.
                    emp.YearsService = 0;
                }
            }

            // Holds every row the query returned, none removed, with the computed fields filled
            // where possible.
            return employeesDaysClosedReport;
        }
    }
}
