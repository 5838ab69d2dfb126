/*
 * Holds one employee's row for a custom export. Sensitive fields stay as stored encrypted strings,
 * and computed *Decrypt properties run CryptorEngine.Decrypt on every read. Date fields are
 * decrypted first and then converted by SharedUtils.GetDateTime into DateTime values. The computed
 * properties have no setters and cache nothing, so each access repeats the work, and the result
 * for an empty field depends on how CryptorEngine and SharedUtils handle that input.
 */
using System;
using track.domain.Helpers;

namespace track.application.ReportViewModel
{
    public class EmployeesCustomExportReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;

        // Personal
        public string Gender { get; set; } = string.Empty;
        public string MaritalStatus { get; set; } = string.Empty;
        public string DateBirth { get; set; } = string.Empty; // Encrypted
        /// <summary>
        /// Recomputed on every read: DateBirth is decrypted and then passed to
        /// SharedUtils.GetDateTime with false, the same call shape used by every date property
        /// here.
        /// </summary>
        public DateTime DateBirthDecrypt => SharedUtils.GetDateTime(CryptorEngine.Decrypt(this.DateBirth), false);
        /// <summary>
        /// Age is a plain settable value, not derived from DateBirthDecrypt, so it must be set
        /// separately and can disagree with the date.
        /// </summary>
        public int Age { get; set; }

        // Professional
        public string JoinDate { get; set; } = string.Empty; // Encrypted
        public DateTime JoinDateDecrypt => SharedUtils.GetDateTime(CryptorEngine.Decrypt(this.JoinDate), false);
        /// <summary>
        /// YearsService, like Age, is stored independently of JoinDateDecrypt and is not computed
        /// from it.
        /// </summary>
        public int YearsService { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;

        // Identification
        public string IdentityTicket { get; set; } = string.Empty;
        /// <summary>
        /// IdentityTicket has no encrypted marker comment but is still decrypted here, as are
        /// FiscalNumber and SocialSecurity below.
        /// </summary>
        public string IdentityTicketDecrypt => CryptorEngine.Decrypt(IdentityTicket);
        public string IdentityTicketDate { get; set; } = string.Empty; // Encrypted
        public DateTime IdentityTicketDateDecrypt => SharedUtils.GetDateTime(CryptorEngine.Decrypt(this.IdentityTicketDate), false);
        public string FiscalNumber { get; set; } = string.Empty;
        public string FiscalNumberDecrypt => CryptorEngine.Decrypt(FiscalNumber);
        public string SocialSecurity { get; set; } = string.Empty;
        public string SocialSecurityDecrypt => CryptorEngine.Decrypt(SocialSecurity);

        // Education
        public string AcademicDegreeName { get; set; } = string.Empty;
        public string NationalityName { get; set; } = string.Empty;

        // Address
        public string Address { get; set; } = string.Empty; // Encrypted
        public string AddressDecrypt => CryptorEngine.Decrypt(Address);
        public string PostalCode { get; set; } = string.Empty; // Encrypted
        public string PostalCodeDecrypt => CryptorEngine.Decrypt(PostalCode);
        public string CityName { get; set; } = string.Empty;

        // Contacts
        public string CompanyMobilePhone { get; set; } = string.Empty; // Encrypted
        public string CompanyMobilePhoneDecrypt => CryptorEngine.Decrypt(CompanyMobilePhone);
        public string CompanyEmail { get; set; } = string.Empty; // Encrypted
        public string CompanyEmailDecrypt => CryptorEngine.Decrypt(CompanyEmail);

        // Additional
        public string Training { get; set; } = string.Empty;

        // Contract
        public string ContractName { get; set; } = string.Empty;
        /// <summary>
        /// ContractDate is plain text with no decrypted counterpart, unlike the date fields marked
        /// as encrypted.
        /// </summary>
        public string ContractDate { get; set; } = string.Empty;

        // Financial
        public double Vacations { get; set; }
        public double HoursPackage { get; set; }
        public double Salary { get; set; }

        // Schedule
        public string Category { get; set; } = string.Empty;

        // Exit date
        public string ExitDate { get; set; } = string.Empty; // Encrypted
        public DateTime ExitDateDecrypt => SharedUtils.GetDateTime(CryptorEngine.Decrypt(this.ExitDate), false);
    }
}
