/*
 * Holds one employee's full detail row for a report, with personal, contact, identity, emergency
 * and credential fields as plain values. Dates default to DateTime.MinValue and counts default to
 * zero. Because of this, an unset date or age cannot be told apart from a real minimum or zero by
 * its type alone.
 */
using System;

namespace track.application.ReportViewModel
{
    public class EmployeesDetailReportViewModel
    {
        public Guid IdEmployee { get; set; }

        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        /// <summary>
        /// JoinDate and CompanyWorkYears are independent properties, and nothing here computes the
        /// years from the date.
        /// </summary>
        public DateTime JoinDate { get; set; } = DateTime.MinValue;
        public int CompanyWorkYears { get; set; } = 0;
        /// <summary>
        /// Enable defaults to false, so a row built without setting it reads as disabled.
        /// </summary>
        public bool Enable { get; set; } = false;
        public string CompanyEmail { get; set; } = string.Empty;
        public string CompanyPhone { get; set; } = string.Empty;
        public string CompanyMobilePhone { get; set; } = string.Empty;
        public string Gender { get; set; } = string.Empty;
        public DateTime DateBirth { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Age is likewise set on its own and is not derived from DateBirth.
        /// </summary>
        public int Age { get; set; } = 0;
        public string NationalityName { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string PostalCode { get; set; } = string.Empty;
        public string CityName { get; set; } = string.Empty;
        public string CountryName { get; set; } = string.Empty;
        public string PersonalHousePhone { get; set; } = string.Empty;
        public string PersonalMobilePhone { get; set; } = string.Empty;
        public string PersonalEmail { get; set; } = string.Empty;
        public string FiscalNumber { get; set; } = string.Empty;
        public string IdentityTicket { get; set; } = string.Empty;
        public DateTime IdentityTicketDate { get; set; } = DateTime.MinValue;
        public string IdentityTicketCityName { get; set; } = string.Empty;
        public string PassportNumber { get; set; } = string.Empty;
        public string PassportCountryName { get; set; } = string.Empty;
        /// <summary>
        /// Password, RfidCard and FingerPrint are strings here, unlike the boolean flags in
        /// RegisterEmployeesReportViewModel, which only record whether each method is registered.
        /// </summary>
        public string Password { get; set; } = string.Empty;
        public string RfidCard { get; set; } = string.Empty;
        public string FingerPrint { get; set; } = string.Empty;
        public string BloodType { get; set; } = string.Empty;
        public string EmergencyName1 { get; set; } = string.Empty;
        public string EmergencyPhone1 { get; set; } = string.Empty;
        public string EmergencyName2 { get; set; } = string.Empty;
        public string EmergencyPhone2 { get; set; } = string.Empty;
        public string Notes { get; set; } = string.Empty;
    }
}
