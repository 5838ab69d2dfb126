/*
 * Maps the Visitors table. The Cellphone, Email and Phone columns hold text produced by
 * CryptorEngine.Encrypt, and three unmapped properties convert to and from plain text on every
 * access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Visitors")]
    public class VisitorDto : EntityBase
    {
        [Key]
        public Guid IdVisitors { get; set; }
        /// <summary>
        /// Not mapped. Each read runs CryptorEngine.Decrypt on the stored Cellphone, and each
        /// assignment encrypts the value into Cellphone, so only the encrypted form reaches the
        /// column.
        /// </summary>
        [NotMapped]
        public string CellphoneDecrypt { get => CryptorEngine.Decrypt(Cellphone); set => Cellphone = CryptorEngine.Encrypt(value); }
        [NotMapped]
        public string EmailDecrypt { get => CryptorEngine.Decrypt(Email); set => Email = CryptorEngine.Encrypt(value); }
        public string Name { get; set; }
        public int Number { get; set; }
        [NotMapped]
        public string PhoneDecrypt { get => CryptorEngine.Decrypt(Phone); set => Phone = CryptorEngine.Encrypt(value); }
        public Guid IdEmployees { get; set; }
        public string Company { get; set; }
        public bool Enable { get; set; }
        public string TypeOfApproval { get; set; }
        public bool Active { get; set; }
        public bool AllowMasterAssociation { get; set; }
        public string Master { get; set; }
        /// <summary>
        /// Holds the encrypted form written through CellphoneDecrypt; assigning it directly skips
        /// encryption, as do Email and Phone below.
        /// </summary>
        public string Cellphone { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
    }
}
