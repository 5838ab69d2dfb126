using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;
using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// Represents a report of access device movements for a visitor.
    /// </summary>
    public sealed class ReportAccessVisitorsMovementsDto
    {
        /// <summary>
        /// Gets or sets the unique identifier for the visitor.
        /// </summary>
        public Guid IdVisitors { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the visitor number.
        /// </summary>
        public int Number { get; set; } = 0;

        /// <summary>
        /// Gets or sets the name of the visitor.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the encrypted company of the visitor.
        /// </summary>
        public string Company { get; set; } = "";

        /// <summary>
        /// Gets or sets the decrypted company of the visitor.
        /// </summary>
        [NotMappedAttribute]
        public string CompanyDecrypt { get { return CryptorEngine.Decrypt(Company); } set { Company = CryptorEngine.Encrypt(value); } }

        /// <summary>
        /// Gets or sets the type of movements.
        /// </summary>
        public string MovimentsType { get; set; } = "";

        /// <summary>
        /// Gets or sets the movement direction.
        /// </summary>
        public string MovimentDirection { get; set; } = "";

        /// <summary>
        /// Gets or sets the info string.
        /// </summary>
        public string InfoString { get; set; } = "";

        /// <summary>
        /// Gets or sets the date of the movement.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        public string DeviceName { get; set; } = "";

        /// <summary>
        /// Gets or sets the location of the device.
        /// </summary>
        public string Location { get; set; } = "";
    }
}
