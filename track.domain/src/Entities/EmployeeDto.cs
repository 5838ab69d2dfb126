/*
 * Employees table row in which most personal and contact fields are stored as encrypted strings.
 * Each [NotMapped] property ending in Decrypt is a view over one stored column. Its getter runs
 * CryptorEngine.Decrypt on every read, and its setter writes CryptorEngine.Encrypt of the value
 * back into that column, so the mapped column is the only state. Date and count fields are kept as
 * encrypted text and converted through SharedUtils in both directions. Id and IdEmployee are
 * aliases of the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// An employee. A new one starts in the base rows of city, country, nationality, academic degree
    /// and profile, which the employee lists join on.
    /// </summary>
    [Table("Employees")]
    public class EmployeeDto : EntityBase
    {
        [Key]
        public Guid IdEmployees { get; set; }
        public DateTime? A1 { get; set; }
        public string ActiveDirName { get; set; }
        /// <summary>
        /// Nothing is cached: each read decrypts Address again, and assigning AddressDecrypt
        /// overwrites Address, so the two never drift apart.
        /// </summary>
        [NotMapped]
        public string AddressDecrypt { get => CryptorEngine.Decrypt(Address); set => Address = CryptorEngine.Encrypt(value); }
        public bool AllowAllDocumentsType { get; set; }
        public int AllowAllZones { get; set; }
        [NotMapped]
        public string BloodTypeDecrypt { get => CryptorEngine.Decrypt(BloodType); set => BloodType = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string CompanyEmailDecrypt { get => CryptorEngine.Decrypt(CompanyEmail); set => CompanyEmail = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string CompanyMobilePhoneDecrypt { get => CryptorEngine.Decrypt(CompanyMobilePhone); set => CompanyMobilePhone = CryptorEngine.Encrypt(value); }
        public string CompanyName { get; set; }
        /// <summary>
        /// CompanyName is both a mapped column and the backing store of CompanyNameDecrypt. After a
        /// set through this property, reading CompanyName directly yields the encrypted text, not
        /// the name.
        /// </summary>
        [NotMapped]
        public string CompanyNameDecrypt { get => CryptorEngine.Decrypt(CompanyName); set => CompanyName = CryptorEngine.Encrypt(value); }
        public string CompanyNumber { get; set; }
        [NotMapped]
        public string CompanyPhoneDecrypt { get => CryptorEngine.Decrypt(CompanyPhone); set => CompanyPhone = CryptorEngine.Encrypt(value); }
        public Guid Country { get; set; } = AppIdentifiers.idCountry;
        /// <summary>
        /// On set, a date goes from DateTime through SharedUtils.DateTimeToString to Encrypt. On
        /// get it goes back through Decrypt and SharedUtils.GetDateTime, so the stored format is
        /// whatever those two helpers agree on. If one of them changes, rows saved earlier may no
        /// longer read back the same.
        /// </summary>
        [NotMapped]
        public DateTime DateBirthDecrypt { get => SharedUtils.GetDateTime(CryptorEngine.Decrypt(DateBirth)); set => DateBirth = CryptorEngine.Encrypt(SharedUtils.DateTimeToString(value)); }
        /// <summary>
        /// The count is stored as encrypted text. Setting 3 stores Encrypt("3"), and a read
        /// decrypts the string and hands it to SharedUtils.GetInt.
        /// </summary>
        [NotMapped]
        public int DependenceNumberDecrypt { get => SharedUtils.GetInt(CryptorEngine.Decrypt(DependenceNumber)); set => DependenceNumber = CryptorEngine.Encrypt(value.ToString()); }
        public string DifferentPackageHoursConfigurations { get; set; }
        public string DifferentParameters { get; set; }
        public bool DifferentTypeExtraHours { get; set; }
        public bool Dislocated { get; set; }
        [NotMapped]
        public string EmergencyName1Decrypt { get => CryptorEngine.Decrypt(EmergencyName1); set => EmergencyName1 = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string EmergencyName2Decrypt { get => CryptorEngine.Decrypt(EmergencyName2); set => EmergencyName2 = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string EmergencyPhone1Decrypt { get => CryptorEngine.Decrypt(EmergencyPhone1); set => EmergencyPhone1 = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string EmergencyPhone2Decrypt { get => CryptorEngine.Decrypt(EmergencyPhone2); set => EmergencyPhone2 = CryptorEngine.Encrypt(value); }
        public string Employee { get; set; }
        /// <summary>
        /// New instances start enabled unless a caller sets Enable to false.
        /// </summary>
        public bool Enable { get; set; } = true;
        /// <summary>
        /// ExitDateDecrypt always yields a DateTime; what an empty or unparsable stored exit date
        /// turns into is decided by SharedUtils.GetDateTime.
        /// </summary>
        [NotMapped]
        public DateTime ExitDateDecrypt { get => SharedUtils.GetDateTime(CryptorEngine.Decrypt(ExitDate)); set => ExitDate = CryptorEngine.Encrypt(SharedUtils.DateTimeToString(value)); }
        [NotMapped]
        public string FiscalNumberDecrypt { get => CryptorEngine.Decrypt(FiscalNumber); set => FiscalNumber = CryptorEngine.Encrypt(value); }
        public bool FixedCostCenter { get; set; }
        public int Gender { get; set; }
        public string HoursPackage { get; set; }
        /// <summary>
        /// Id and IdEmployee both read and write IdEmployees, the only stored key, so assigning
        /// either one changes this row's primary key.
        /// </summary>
        [NotMapped]
        public Guid Id { get => IdEmployees; set => IdEmployees = value; }
        public Guid? IdCostCenter { get; set; }
        public Guid IdDepartment { get; set; }
        [NotMapped]
        public Guid IdEmployee { get => IdEmployees; set => IdEmployees = value; }
        /// <summary>
        /// Although nullable, it starts at AppIdentifiers.idCity, the same default as City, and
        /// becomes null only when null is assigned.
        /// </summary>
        public Guid? IdentityTicketCity { get; set; } = AppIdentifiers.idCity;
        [NotMapped]
        public DateTime IdentityTicketDateDecrypt { get => SharedUtils.GetDateTime(CryptorEngine.Decrypt(IdentityTicketDate)); set => IdentityTicketDate = CryptorEngine.Encrypt(SharedUtils.DateTimeToString(value)); }
        [NotMapped]
        public string IdentityTicketDecrypt { get => CryptorEngine.Decrypt(IdentityTicket); set => IdentityTicket = CryptorEngine.Encrypt(value); }
        /// <summary>
        /// Nullable but false on new instances, like IgnoreExtraHours; null appears only by
        /// assignment.
        /// </summary>
        public bool? IgnoreHolidays { get; set; } = false;
        public string Initials { get; set; }
        [NotMapped]
        public DateTime JoinDateDecrypt { get => SharedUtils.GetDateTime(CryptorEngine.Decrypt(JoinDate)); set => JoinDate = CryptorEngine.Encrypt(SharedUtils.DateTimeToString(value)); }
        public string Name { get; set; }
        public Guid? Nationality { get; set; } = AppIdentifiers.idNationality;
        [NotMapped]
        public string NotesDecrypt { get => CryptorEngine.Decrypt(Notes); set => Notes = CryptorEngine.Encrypt(value); }
        public int Number { get; set; }
        public string NumberProfessionalSituation { get; set; }
        /// <summary>
        /// Like CompanyNameDecrypt, this wraps a column that is also exposed directly, here as
        /// NumberProfessionalSituation.
        /// </summary>
        [NotMapped]
        public string NumberProfessionalSituationDecrypt { get => CryptorEngine.Decrypt(NumberProfessionalSituation); set => NumberProfessionalSituation = CryptorEngine.Encrypt(value); }
        /// <summary>
        /// The passport country starts at the same default Guid as Country.
        /// </summary>
        public Guid? PassportCountry { get; set; } = AppIdentifiers.idCountry;
        [NotMapped]
        public string PassportNumberDecrypt { get => CryptorEngine.Decrypt(PassportNumber); set => PassportNumber = CryptorEngine.Encrypt(value); }
        public string Password { get; set; }
        [NotMapped]
        public string PersonalEmailDecrypt { get => CryptorEngine.Decrypt(PersonalEmail); set => PersonalEmail = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string PersonalHousePhoneDecrypt { get => CryptorEngine.Decrypt(PersonalHousePhone); set => PersonalHousePhone = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string PersonalMobilePhoneDecrypt { get => CryptorEngine.Decrypt(PersonalMobilePhone); set => PersonalMobilePhone = CryptorEngine.Encrypt(value); }
        public string PhotoUrl { get; set; }
        [NotMapped]
        public string PostalCodeDecrypt { get => CryptorEngine.Decrypt(PostalCode); set => PostalCode = CryptorEngine.Encrypt(value); }
        public string Profession { get; set; }
        [NotMapped]
        public DateTime PublicFunctionJoinDateDecrypt { get => SharedUtils.GetDateTime(CryptorEngine.Decrypt(PublicFunctionJoinDate)); set => PublicFunctionJoinDate = CryptorEngine.Encrypt(SharedUtils.DateTimeToString(value)); }
        public string RhEmployeeNumber { get; set; }
        [NotMapped]
        public string SocialSecurityDecrypt { get => CryptorEngine.Decrypt(SocialSecurity); set => SocialSecurity = CryptorEngine.Encrypt(value); }
        public int TypeOfApproval { get; set; }
        public string MaritalStatus { get; set; }
        public Guid City { get; set; } = AppIdentifiers.idCity;
        public int DeviceNumber { get; set; }
        /// <summary>
        /// Each string column from Address to PublicFunctionJoinDate is the backing store of a
        /// Decrypt property. Writing plaintext into one directly makes the matching getter pass
        /// that plaintext to CryptorEngine.Decrypt.
        /// </summary>
        public string Address { get; set; }
        public string CompanyEmail { get; set; }
        public string CompanyMobilePhone { get; set; }
        /// <summary>
        /// Dates are strings here so they can hold ciphertext. When they are written through the
        /// Decrypt setters, sorting or filtering on them in a query compares encrypted text, not
        /// dates.
        /// </summary>
        public string DateBirth { get; set; }
        public string ExitDate { get; set; }
        public string FiscalNumber { get; set; }
        public Guid IdAcademicDegree { get; set; } = AppIdentifiers.idAcademicDegree;
        public string IdentityTicket { get; set; }
        public string IdentityTicketDate { get; set; }
        public Guid IdProfile { get; set; } = AppIdentifiers.idProfile;
        public string JoinDate { get; set; }
        public string PostalCode { get; set; }
        public string SocialSecurity { get; set; }
        public string BloodType { get; set; }
        public string CompanyPhone { get; set; }
        public string DependenceNumber { get; set; }
        public string EmergencyName1 { get; set; }
        public string EmergencyName2 { get; set; }
        public string EmergencyPhone1 { get; set; }
        public string EmergencyPhone2 { get; set; }
        public string Notes { get; set; }
        public string PassportNumber { get; set; }
        public string PersonalEmail { get; set; }
        public string PersonalHousePhone { get; set; }
        public string PersonalMobilePhone { get; set; }
        public string PublicFunctionJoinDate { get; set; }
        public int? RemoveLunchHour { get; set; }
        public int? RemoveLunchHourWithoutMoviments { get; set; }
        public bool? IgnoreExtraHours { get; set; } = false;
    }
}
