/*
 * Carries one visitor card requisition row, with its dates, its card number and a company value
 * kept encrypted.
 */
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;
using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Pages
{
    public sealed class ReturnCardDto
    {
        public Guid IdVisitor { get; set; }
        public Guid IdVisitorCardRequisition { get; set; }
        public int Number { get; set; }
        public string? Name { get; set; }
        public string? Company { get; set; }

        /// <summary>
        /// Not mapped to storage. Reading it decrypts Company and writing it encrypts into Company,
        /// both through CryptorEngine on every access, so Company is the field that holds the
        /// stored form.
        /// </summary>
        [NotMappedAttribute]
        public string? CompanyDecrypt { get => CryptorEngine.Decrypt(Company); set => Company = CryptorEngine.Encrypt(value); }
        public bool AllowMasterAssociation { get; set; }
        public int Master { get; set; }
        public string? CardNumber { get; set; }
        public string? Balance { get; set; }
        public DateTime RequisitionDate { get; set; }
        public DateTime ReturnDate { get; set; }
        public DateTime ExpiringDate { get; set; }

    }
}
